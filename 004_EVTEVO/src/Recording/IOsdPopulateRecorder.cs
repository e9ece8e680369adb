namespace EVTEVO.Recording
{
	/// <summary>
	/// Coordinates and length are passed as is; this interface sets no units or ranges.
	/// </summary>
	public interface IOsdPopulateRecorder
	{
		/// <summary>
		/// Add a date overlay
		/// </summary>
		void AddDate(int x, int y, int length, RecorderDateFormats format);
		/// <summary>
		/// Add a time overlay
		/// </summary>
		void AddTime(int x, int y, int length, RecorderTimeFormats format);
		/// <summary>
		/// Add a text overlay
		/// </summary>
		void AddText(int x, int y, int length, string text);
		/// <summary>
		/// Add a dynamic Inputs overlay
		/// </summary>
		void AddDynamicInputs(int x, int y, int length, string text);
	}
}
