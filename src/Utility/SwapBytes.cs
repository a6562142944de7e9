using System;


namespace AlraLio.BCP.Utility {

	/// <summary>
	/// Utility class to swap byte order
	/// </summary>
	public class SwapBytes {

		/// <summary>
		/// Swaps an array of unsigned shorts (2 bytes)
		/// </summary>
		/// <param name="shorts">Array to swap</param>
		/// <returns>The swapped array</returns>
		public static ushort[] Swap(ushort[] shorts) {
			var swapped = new ushort[shorts.Length];
			for ( int i = 0; i < shorts.Length; i++ ) {
				byte[] b = ByteFormatter.GetBytes(shorts[i]);
				// GetBytes puts the low byte first, so making b[0] the high byte reverses the
				// order: 0x1234 becomes 0x3412.
				swapped[i] = (ushort)((b[0] << 8) | b[1]);
			}
			return swapped;
		}

		/// <summary>
		/// Swaps an array of signed shorts (2 bytes)
		/// </summary>
		/// <param name="shorts">Array to swap</param>
		/// <returns>The swapped array</returns>
		public static unsafe short[] Swap(short[] shorts) {
			var swapped = new short[shorts.Length];
			for ( int i = 0; i < shorts.Length; i++ ) {
				var b = ByteFormatter.GetBytes(shorts[i]);
				var sh = (ushort)((b[0] << 8) | b[1]);
				// Reads the swapped bits back as signed, so 255 (0x00FF) becomes 0xFF00, which is
				// -256.
				var ptr = (short*)(&sh);
				swapped[i] = (*ptr);
			}
			return swapped;
		}

		/// <summary>
		/// Swaps an array of unsigned integers
		/// </summary>
		/// <param name="ints">Array to swap</param>
		/// <returns>The swapped array</returns>
		public static uint[] Swap(uint[] ints) {
			var swapped = new uint[ints.Length];
			for ( int i = 0; i < ints.Length; i++ ) {
				var b = ByteFormatter.GetBytes(ints[i]);
				// 0x01020304 becomes 0x04030201. Swapping twice restores the value, which is how
				// the packet length round-trips.
				swapped[i] = (uint)(b[0] << 24) |
							 (uint)(b[1] << 16) |
							 (uint)(b[2] << 8) |
							 b[3];

			}
			return swapped;
		}

		/// <summary>IEEE single precision floating point.</summary>
		/// <param name="floats">Floats to swap</param>
		public static unsafe float[] Swap(float[] floats) {
			var swapped = new float[floats.Length];
			for ( int i = 0; i < floats.Length; i++ ) {
				var b = ByteFormatter.GetBytes(floats[i]);
				// Reverses the raw bit pattern, so the resulting float is only meaningful as
				// bytes.
				uint UI = (uint)(b[0] << 24) |
					(uint)(b[1] << 16) |
					(uint)(b[2] << 8) |
					b[3];
				var floatPtr = (float*)(&UI);
				swapped[i] = (*floatPtr);
			} // end for each float
				
			return swapped;
		}

		/// <summary>Reverse the byte order of the passed array</summary>
		/// <param name="bytes">bytes to swap</param>
		/// <returns>a copy of the reversed array</returns>
		public static byte[] Swap(byte[] bytes) {

			// Returns a new array and leaves the input unchanged. An empty input gives an empty
			// result.
			var swapped = new byte[bytes.Length];
			for ( int i = 0; i < bytes.Length; i++ ) {
				swapped[i] = bytes[bytes.Length - 1 - i];
			}
			return swapped;
		}

		/// <summary>The index and length cover the region where the bytes need to reversed.</summary>
		/// <param name="bytes">Bytes to swap</param>
		/// <param name="startIndex">index to start at</param>
		/// <param name="length">how far from start index to swap(including start index)</param>
		public static byte[] Swap(byte[] bytes, int startIndex, int length) {
			// Copies just the range first, so only that range is reversed. It throws if the range
			// runs past the end.
			var swapped = new byte[length];
			for ( int i = 0; i < length; i++ ) {
				swapped[i] = bytes[startIndex + i];
			}

			return Swap(swapped);
		}

		/// <summary>
		/// Swaps an array of unsigned longs (8 bytes)
		/// </summary>
		/// <param name="lgs">Array to swap</param>
		/// <returns>The swapped array</returns>
		public static ulong[] Swap(ulong[] lgs) {
			var swapped = new ulong[lgs.Length];
			for ( int i = 0; i < lgs.Length; i++ ) {
				var b = ByteFormatter.GetBytes(lgs[i]);
				// Each half is reversed and the halves trade places, so 0x0102030405060708 becomes
				// 0x0807060504030201.
				var ints = Swap(new uint[]
								 {
									 ByteFormatter.GetUInt(b[0], b[1], b[2], b[3]),
                                     ByteFormatter.GetUInt(b[4], b[5], b[6], b[7])
							    });
				var ll2 = Convert.ToUInt64(ints[0]);
				var ll1 = Convert.ToUInt64(ints[1]);
				swapped[i] = (ll2 << 32) | ll1;
			}
			return swapped;
		}

		/// <summary>Swap the bytes of a four byte unsigned integer</summary>
		/// <param name="ui">source to swap</param>
		public static uint Swap(uint ui) {
			// Wraps the array form, so the single-value and array swaps always agree.
			return SwapBytes.Swap(new uint[1] { ui })[0];
		}

		/// <summary>Swap the bytes of a four byte floating point value </summary>
		/// <param name="f">IEEE single precision floating point.</param>
		public static float Swap(float f) {
			return SwapBytes.Swap(new float[1] { f })[0];
		}

		/// <summary>Swap the bytes of a two byte unsigned short</summary>
		/// <param name="us">source to swap</param>
		public static ushort Swap(ushort us) {
			return SwapBytes.Swap(new ushort[1] { us })[0];
		}

		/// <summary>Swap the bytes of a two byte signed short</summary>
		/// <param name="s">source to swap</param>
		public static short Swap(short s) {
			return SwapBytes.Swap(new short[1] { s })[0];
		}
		/// <summary>Swap the bytes of a eight byte unsigned long</summary>
		/// <param name="lg">source to swap</param>
		public static ulong Swap(ulong lg) {
			return SwapBytes.Swap(new ulong[1] { lg })[0];
		}



	}
}
