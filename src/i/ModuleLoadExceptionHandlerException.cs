/*
 * An exception that carries two exceptions: a primary one as InnerException and a second one as
 * NestedException. The nested exception is serialized under the key "NestedException", which the
 * serialization constructor reads back. ToString prints the type, the message and both exceptions
 * in separate delimited sections.
 */
using System;
using System.Runtime.Serialization;
using System.Security;

namespace i
{
	[Serializable]
	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		/// <summary>
		/// The placeholders take, in order, the type, the message, the primary exception text and
		/// the nested exception text.
		/// </summary>
		private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

		private System.Exception nestedException;

		public Exception NestedException
		{
			get
			{
				return nestedException;
			}
			set
			{
				nestedException = value;
			}
		}

		protected ModuleLoadExceptionHandlerException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			string name = "NestedException";
			Type exceptionType = typeof(Exception);
			// Reads the value that GetObjectData stored, so the name and type here must match it.
			NestedException = (Exception)info.GetValue(name, exceptionType);
		}

		public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
			: base(message, innerException)
		{
			NestedException = nestedException;
		}

		public override string ToString()
		{
			var innerExceptionString = (InnerException == null) ? string.Empty : InnerException.ToString();
			// A null exception prints as an empty section instead of causing a failure.
			var nestedExceptionString = (NestedException == null) ? string.Empty : NestedException.ToString();
			return string.Format(formatString, new object[] { GetType(), ((Message == null) ? string.Empty : Message), ((innerExceptionString == null) ? string.Empty : innerExceptionString), ((nestedExceptionString == null) ? string.Empty : nestedExceptionString) });
		}

		[SecurityCritical]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			string name = "NestedException";
			var value = (NestedException);
			Type exceptionType = typeof(Exception);
			info.AddValue(name, value, exceptionType);
		}

	}
}
