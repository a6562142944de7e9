namespace AlraLio.BCP
{
	/// <summary>
	/// In BCPPacket the payload excludes the start, length and end bytes.
	/// </summary>
	public interface IBCPPacket
	{
		///	<summary>Returns the payload of the packet</summary>
		byte[] GetPayload();
		
		///	<summary>Returns the entire packet</summary>
		byte[] GetPacket();

	}
}
