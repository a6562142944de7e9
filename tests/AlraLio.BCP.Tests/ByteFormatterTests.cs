/*
 * Tests ByteFormatter conversions between values and byte arrays. Little-endian integers, floats
 * and scaled fixed-point values round-trip, reading ASCII stops at a zero byte, and IP octet
 * conversion refuses malformed or out-of-range input.
 */
using System;
using AlraLio.BCP.Utility;
using Xunit;

namespace AlraLio.BCP.Tests {

	public class ByteFormatterTests {

		[Fact]
		public void ValuesConvertToBytesAndBack() {
			byte[] bytes = ByteFormatter.GetBytes(0x12345678u);
			Assert.Equal(new byte[] { 0x78, 0x56, 0x34, 0x12 }, bytes);
			Assert.Equal(0x12345678u, ByteFormatter.GetUInt(bytes));
			Assert.Equal(-2.75f, ByteFormatter.GetFloat(ByteFormatter.GetBytes(-2.75f)));
			// 12.34 at scale 0.01 is stored as 1234 in two bytes and reads back as 12.34.
			Assert.Equal(12.34f, ByteFormatter.GetFloatFixedPt(0.01f, ByteFormatter.GetBytesFixedPt(12.34f, 0.01f, 2)));
			Assert.Equal("78 56 34 12", ByteFormatter.ToString(bytes));
		}

		[Fact]
		public void RefusesWrongByteCountAndFixedPointOutOfRange() {
			Assert.Throws<ArgumentException>(() => ByteFormatter.GetUInt(new byte[3]));
			Assert.Throws<ArgumentException>(() => ByteFormatter.GetBytesFixedPt(1f, 0.01f, 4));
			// 70000 at scale 1 needs more than two bytes can hold.
			Assert.Throws<ArgumentOutOfRangeException>(() => ByteFormatter.GetBytesFixedPt(70000f, 1f, 2));
		}

		[Fact]
		public void AsciiStringStopsAtTerminatorAndHonoursOffset() {
			byte[] bytes = new byte[] { (byte)'A', (byte)'B', 0, (byte)'C' };
			Assert.Equal("AB", ByteFormatter.GetAsciiString(bytes));
			Assert.Equal("B", ByteFormatter.GetAsciiString(bytes, 1));
		}

		[Fact]
		public void IPAddressConvertsAndRefusesBadInput() {
			byte[] octets = ByteFormatter.GetIPOctets("192.168.0.7");
			Assert.Equal(new byte[] { 192, 168, 0, 7 }, octets);
			// Offset 1 takes the four bytes starting at index 1, so the leading 1 is skipped.
			Assert.Equal("168.0.7.9", ByteFormatter.GetIPDottedDecimalString(new byte[] { 1, 168, 0, 7, 9 }, 1));
			Assert.Throws<ArgumentException>(() => ByteFormatter.GetIPOctets("192.168.0"));
			Assert.Throws<ArgumentException>(() => ByteFormatter.GetIPOctets("192.168.0.256"));
			// From offset 1, a four-byte array has only three bytes left, so the call is refused.
			Assert.Throws<ArgumentException>(() => ByteFormatter.GetIPDottedDecimalString(octets, 1));
			Assert.Throws<ArgumentException>(() => ByteFormatter.GetIPDottedDecimalString(octets, -1));
		}
	}
}
