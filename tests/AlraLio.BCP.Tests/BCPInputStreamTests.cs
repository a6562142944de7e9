/*
 * Checks that framed packets come back from the input stream in the order they were written, that
 * bytes before a frame are skipped, that a long payload arrives whole, and that empty, truncated
 * or badly ended input yields null instead of a packet.
 */
using System.IO;
using Xunit;

namespace AlraLio.BCP.Tests {

	public class BCPInputStreamTests {

		[Fact]
		public void FactoryReadsPacketsFromFileInOrder() {
			BCPPacket first = new BCPPacket(new byte[] { 1, 2, 3 });
			BCPPacket second = new BCPPacket(new byte[] { 0x7F, 0x7E });
			string filename = Path.GetTempFileName();
			try {
				using (FileStream file = File.Create(filename)) {
					file.Write(first.GetPacket());
					file.Write(second.GetPacket());
				}
				using (IBCPInputStream stream = new BCPInputStreamFactory().OpenStream(filename)) {
					Assert.Equal(first, stream.ReadNextBCPPacket());
					Assert.Equal(second, stream.ReadNextBCPPacket());
					Assert.Null(stream.ReadNextBCPPacket());
				}
			}
			finally {
				File.Delete(filename);
			}
		}

		[Fact]
		public void StreamSkipsStrayBytesAndReadsLongPayloadWhole() {
			byte[] payload = new byte[200000];
			for (int i = 0; i < payload.Length; i++) {
				payload[i] = (byte)(i * 7);
			}
			MemoryStream data = new MemoryStream();
			// The bytes 0x00, 0x7F and 0x41 come before the 0x7E start byte, so the reader has to
			// scan past them to find the frame.
			data.Write(new byte[] { 0x00, 0x7F, 0x41 });
			data.Write(new BCPPacket(payload).GetPacket());
			data.Position = 0;

			using (BCPInputStream stream = new BCPInputStream(data)) {
				Assert.Equal(payload, stream.ReadNextBCPPacket().GetPayload());
				Assert.Null(stream.ReadNextBCPPacket());
			}
			// Disposing the BCPInputStream also closes the MemoryStream it wraps.
			Assert.False(data.CanRead);
		}

		[Theory]
		[InlineData(new byte[0])]
		[InlineData(new byte[] { 0x7E, 0, 0, 0, 5, 1, 2 })]
		[InlineData(new byte[] { 0x7E, 0, 0, 0, 1, 0xAA, 0x00 })]
		public void StreamAnswersNullOnEmptyTruncatedOrBadEnd(byte[] data) {
			using (BCPInputStream stream = new BCPInputStream(new MemoryStream(data))) {
				Assert.Null(stream.ReadNextBCPPacket());
			}
		}
	}
}
