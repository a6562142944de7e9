namespace AlraLio.BCP {
	///	<summary> Defines an object that creates an IBCPInputStream.</summary>
	public interface IBCPInputStreamFactory {
		
		/// <summary> Open a stream given the stream name (for instance the file name in the case
		/// of a file stream) </summary>
		/// <param name="filename">name of the BCP stream, i.e., the file name to open</param>
		///	<returns>A BCPInputStram</returns>
		IBCPInputStream OpenStream(string filename);  
	}
}
