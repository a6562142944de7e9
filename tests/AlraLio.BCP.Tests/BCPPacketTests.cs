/*
 * Checks how a packet is framed: 0x7E, then the payload length as four big-endian bytes, then the
 * payload, then 0x7F. It also checks that the payload array is kept by reference and that equality
 * compares payload contents.
 */
using Xunit;

namespace AlraLio.BCP.Tests {

	public class BCPPacketTests {

		[Fact]
		public void PacketFramesPayloadWithBigEndianLength() {
			byte[] payload = new byte[] { 0x0A, 0xB1 };
			BCPPacket packet = new BCPPacket(payload);

			Assert.Equal(new byte[] { 0x7E, 0, 0, 0, 2, 0x0A, 0xB1, 0x7F }, packet.GetPacket());
			Assert.Same(payload, packet.GetPayload());
			Assert.Equal("7E 00 00 00 02 0A B1 7F", packet.ToString());
			Assert.True(packet.Equals(new BCPPacket(new byte[] { 0x0A, 0xB1 })));
			Assert.False(packet.Equals(new BCPPacket(new byte[] { 0x0A, 0xB2 })));
		}
	}
}
