using System;
using System.Runtime.Serialization;

namespace i
{
    /// <summary>
    /// The C++ runtime's report of a module that failed to load.
    /// </summary>
    [Serializable]
    internal class ModuleLoadException : Exception
    {
        public ModuleLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected ModuleLoadException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
