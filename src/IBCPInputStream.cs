using System;

namespace AlraLio.BCP {
	///	<summary> Interface onto the Stream that contains the BCP packets</summary>
	public interface IBCPInputStream : IDisposable {
		
		///	<summary> Closes the stream </summary>
		///	<remarks> Dispose methods of implementations should call this method</remarks>
		void Close();
		
		///	<summary> Read the next BCP packet</summary>
		///	<returns>BCP packet</returns>
		///	<remarks>Returns null if there are no more BCP packets</remarks>
		IBCPPacket ReadNextBCPPacket();
	}
}
