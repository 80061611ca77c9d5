using antimalware;
using eka;

namespace Enterprise.AmPDK.Interop
{
	/// <summary>
	/// Provides methods to send detect data to the statistics server.
	/// </summary>
	public interface IKsnStatisticsSender
	{
		/// <summary>
		/// Sends detect data to the statistics server.
		/// </summary>
		/// <param name="data">Detect data, which will be sent to the server.</param>
		/// <param name="io">Pointer to the IO instance.</param>
		/// <param name="userContext">Pointer to the UserContext instance.</param>
		unsafe void SendStatistics(RawDetectData* data, NativeIio* io, IObject* userContext);
	}
}
