using System.IO;

namespace AlraLio.BCP {
	/// <summary> The class to open a BCP file for reading packets</summary>
	public class BCPInputStreamFactory : IBCPInputStreamFactory {

		/// <summary>
		/// Constructor
		/// </summary>
		public BCPInputStreamFactory() {
		}

		/// <summary> Opens the BCP file and returns the object used for reading the file</summary>
		/// <param name="filename">name of the file to open</param>
		/// <returns>BCP InputStream.  Should be called with the BCP Document is file</returns>
		public IBCPInputStream OpenStream(string filename) {
			// FileMode.Open throws if the file does not exist. The returned stream holds the
			// FileStream and closes it on Close or Dispose.
			return new BCPInputStream(new FileStream(filename, FileMode.Open));
		}
	}
}
