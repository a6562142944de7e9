using System;

namespace AlraLio.BCP.Example {

	/// <summary> Prints each packet of a BCP file as hex, one packet a line </summary>
	public class Program {

		public static void Main(string[] args) {
			using (IBCPInputStream stream = new BCPInputStreamFactory().OpenStream(args[0])) {
				IBCPPacket packet;
				// ReadNextBCPPacket answers null once no further packet can be read, which ends
				// the loop.
				while ( (packet = stream.ReadNextBCPPacket()) != null )
					Console.WriteLine(packet.ToString());
			}
		}
	}
}
