using System.Security;
using System.Runtime.InteropServices;
using System;
using System.Runtime.ExceptionServices;
using Enterprise.AmPDK.Interfaces;
using Enterprise.Common.Interop.Interfaces;
using Enterprise.Eka.Interfaces;

namespace Enterprise.AmPDK.Interop
{
	/// <summary>
	/// Provides facade for the antivirus scanner.
	/// </summary>
	public class ScannerFacade : IAntivirusScanner, IDisposable
	{
		#region Constants
		#endregion

		#region Fields
		private AntivirusInfrastructure  m_infrastructure;
		private IAntivirusExclusionChecker m_antivirusExclusionChecker;
		private IAntivirusExclusionChecker m_contentFilteringExclusionChecker;

		private IEkaTracer m_tracer;
		private unsafe eka.IServiceLocator* m_serviceLocator;

		private readonly MemoryCacheManagerHandle m_memoryCacheManager;

		readonly AvScannerHandle m_avScanner;

		#endregion

		#region Events
		#endregion

		#region Constructors
		#endregion

		#region Methods

		public void Initialize()
		{
		}

		#endregion

		#region IDisposable

		/// <summary>
		/// Releases all unmanaged and managed resources used by the current <see cref="ScannerFacade"/> instance.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The HandleProcessCorruptedStateExceptions attribute lets this method catch
			// corrupted-state exceptions, such as access violations, raised from native code.
			// Handles are released only when disposing is true; with false this method does
			// nothing.
			if (disposing)
			{
				// The scanner is disposed before the memory cache manager, and the finally block
				// still disposes the cache manager if disposing the scanner throws.
				try
				{
					m_avScanner.Dispose();
				}
				finally
				{
					m_memoryCacheManager.Dispose();
				}
			}
		}

		/// <summary>
		/// Releases all unmanaged and managed resources used by the current <see cref="ScannerFacade"/> instance.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
