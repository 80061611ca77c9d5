using System;

namespace Enterprise.AmPDK.Interop
{
    /// <summary>
    /// The engine objects behind a ScannerFacade.
    /// </summary>
    internal class AntivirusInfrastructure
    {
    }

    /// <summary>
    /// Owns the engine's scanner for a facade. The default value owns nothing, so disposing it
    /// releases nothing.
    /// </summary>
    internal struct AvScannerHandle : IDisposable
    {
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Owns the engine's memory cache manager for a facade. The default value owns nothing, so
    /// disposing it releases nothing.
    /// </summary>
    internal struct MemoryCacheManagerHandle : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
