/*
 * Checks that SwapBytes reverses the byte order of a scalar and of each array element. It also
 * checks that the region overload returns only the reversed slice: offset 1 and count 3 give 4, 3,
 * 2.
 */
using AlraLio.BCP.Utility;
using Xunit;

namespace AlraLio.BCP.Tests {

	public class SwapBytesTests {

		[Fact]
		public void SwapsScalarAndArray() {
			Assert.Equal(0x78563412u, SwapBytes.Swap(0x12345678u));
			Assert.Equal(new ushort[] { 0x3412, 0xCDAB }, SwapBytes.Swap(new ushort[] { 0x1234, 0xABCD }));
		}

		[Fact]
		public void SwapsRegionOfBytesAndUnsignedLong() {
			Assert.Equal(new byte[] { 4, 3, 2 }, SwapBytes.Swap(new byte[] { 1, 2, 3, 4, 5 }, 1, 3));
			Assert.Equal(0x0807060504030201UL, SwapBytes.Swap(0x0102030405060708UL));
		}
	}
}
