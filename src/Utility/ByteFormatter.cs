using System;
using System.Text;
using System.Text.RegularExpressions;

namespace AlraLio.BCP.Utility {

	/// <summary> Help class used by AlraLio.BCP to format data for the protocol.</summary>
	public class ByteFormatter {

		/// <summary>
		/// Formats an unsigned integer as 4 bytes
		/// </summary>
		/// <param name="ui">the unsigned integer to format</param>
		/// <returns>An array of 4 bytes</returns>
		public static byte[] GetBytes(uint ui) {
			// Little-endian, low byte first: 0x01020304 gives 04 03 02 01.
			return new byte[] {
								(byte)ui,
								(byte)(ui >> 8),
								(byte)(ui >> 16),
								(byte)(ui >> 24)
							};
		}

		/// <summary>IEEE single precision floating point</summary>
		/// <param name="f"></param>
		/// <returns>Array of 4 bytes</returns>
		public static unsafe byte[] GetBytes(float f) {
			// Reinterprets the float's bits with no numeric conversion, so 1.0f (0x3F800000) gives
			// 00 00 80 3F.
			uint* ptr = (uint*)(&f);
			return GetBytes(*ptr);
		}

		///	<summary>Fixed point bytes with 2 bytes in the result.
		/// Generalized to allow variable point methodology</summary>
		/// <param name="fValue">Value of floating point to be converted</param>
		/// <param name="fBitWeight">Weight of least significant bit</param>
		/// <param name="byResultBytes">Number of bytes in the output.</param>
		/// <returns>(byResultBytes)bytes in the converted signed or unsigned fixed point number </returns>
		public static byte[] GetBytesFixedPt(
			float fValue,
			float fBitWeight,
			byte byResultBytes) {
			
			// Only two-byte results are accepted.
			if(byResultBytes != 2) {
				// For now only handle a single precision case.
				throw new System.ArgumentException("Unsupported number of bytes specified for result");
			}
			
			// Turns the value into a count of bit weights, so 2.5 with weight 0.01 gives 250.
			float fFloatInt = fValue / fBitWeight;
			
			if (fFloatInt > UInt16.MaxValue) {
				throw new ArgumentOutOfRangeException("fValue","Value generated is to large for resultant type");
			}
			
			// Convert.ToUInt16 rounds to the nearest whole number, halves to even. A result below
			// -0.5 makes it throw OverflowException.
			return ByteFormatter.GetBytes(Convert.ToUInt16(fFloatInt));
		}

		/// <summary>
		/// Formats an unsigned short (2 bytes) into 2 bytes
		/// </summary>
		/// <param name="sh"></param>
		/// <returns></returns>
		public static byte[] GetBytes(ushort sh) {
			// Little-endian: 0x1234 gives 34 12.
			return new byte[] {
								(byte)sh,
								(byte)(sh >> 8)
							};
		}

		///	<summary>Formats a signed short (2 bytes) into 2 bytes</summary>
		/// <param name="sh"></param>
		/// <returns></returns>
		public static unsafe byte[] GetBytes(short sh) {
			// Keeps the same bits as the ushort, so -2 (0xFFFE) gives FE FF.
			ushort* ptr = (ushort*)(&sh);
			return GetBytes(*ptr);
		}

		///	<summary>Formats an unsigned long (8 bytes) into 8 bytes</summary>
		/// <param name="lg"></param>
		/// <returns></returns>
		public static byte[] GetBytes(ulong lg) {
            // Little-endian, least significant byte first.
            return new byte[]{
                                    (byte) lg,
                                    (byte) (lg >> 8),
                                    (byte) (lg >> 16),
                                    (byte) (lg >> 24),
                                    (byte) (lg >> 32),
                                    (byte) (lg >> 40),
                                    (byte) (lg >> 48),
                                    (byte) (lg >> 56)
                                    };

		}

		/// <summary>Format bytes into an unsigned long</summary>
		/// <param name="bytes">Contains 8 bytes</param>
		/// <returns></returns>
		public static ulong GetULong(byte[] bytes) {
			ByteCheck(bytes, 8);
			// The first four bytes form the low half, so 01 00 00 00 02 00 00 00 gives
			// 0x0000000200000001.
			uint l2 = GetUInt(bytes[0], bytes[1], bytes[2], bytes[3]);
			uint l1 = GetUInt(bytes[4], bytes[5], bytes[6], bytes[7]);

			ulong ll2 = Convert.ToUInt64(l2);
			ulong ll1 = Convert.ToUInt64(l1);

			return ll2 | (ll1 << 32);
		}


		/// <summary>Format bytes into an unsigned long</summary>
		/// <param name="b1">first byte</param>
		/// <param name="b2">second byte</param>
		/// <param name="b3">third byte</param>
		/// <param name="b4">fourth byte</param>
		/// <param name="b5">fifth byte</param>
		/// <param name="b6">sixth byte</param>
		/// <param name="b7">seventh byte</param>
		/// <param name="b8">eighth byte</param>
		/// <returns></returns>
		public static ulong GetULong(byte b1, byte b2, byte b3, byte b4, byte b5, byte b6, byte b7, byte b8) {
			return GetULong(new byte[] { b1, b2, b3, b4, b5, b6, b7, b8 });
		}
		/// <summary>
		/// Formats 4 bytes into an unsigned integer
		/// </summary>
		/// <param name="bytes">4 bytes to format</param>
		/// <returns>An unsigned integer</returns>
		public static uint GetUInt(byte[] bytes) {
			// Throws unless exactly four bytes are given. Byte 0 is the least significant.
			ByteCheck(bytes, 4);			
			return (bytes[0] |
				((uint)bytes[1] << 8) |
				((uint)bytes[2] << 16) |
				((uint)bytes[3] << 24));
		}


		/// <summary>
		/// Formats 4 bytes into an unsigned integer
		/// </summary>
		/// <param name="b1">first byte</param>
		/// <param name="b2">second byte</param>
		/// <param name="b3">third byte</param>
		/// <param name="b4">fourth byte</param>
		/// <returns></returns>
		public static uint GetUInt(byte b1, byte b2, byte b3, byte b4) {
			return GetUInt(new byte[] { b1, b2, b3, b4 });
		}

		private static void ByteCheck(byte[] bytes, int iLength) {
			if ( bytes == null ) {
				throw new ArgumentNullException("bytes");
			}
			if ( bytes.Length != iLength ) {
				throw new ArgumentException("Wrong number of bytes");
			}
		}

		/// <summary>
		/// Formats 2 bytes into an unsigned short
		/// </summary>
		/// <param name="bytes"></param>
		/// <returns></returns>
		public static ushort GetUShort(byte[] bytes) {			
			ByteCheck(bytes, 2);			
			return (ushort)(bytes[0] | (bytes[1] << 8));
		}

		/// <summary>
		/// Formats 2 bytes into a signed short
		/// </summary>
		/// <param name="bytes">Array size two</param>
		/// <returns>A signed short</returns>
		public static short GetShort(byte[] bytes) {
			ByteCheck(bytes, 2);			
			// The short cast keeps the sign bit, so FF FF gives -1 here but 65535 from GetUShort.
			return (short)(bytes[0] | (bytes[1] << 8));
		}

		/// <summary>
		/// Formats 2 bytes into an unsigned short
		/// </summary>
		/// <param name="b1">first byte</param>
		/// <param name="b2">second byte</param>
		/// <returns></returns>
		public static ushort GetUShort(byte b1, byte b2) {
			return GetUShort(new byte[] { b1, b2 });
		}

		/// <summary>
		/// Formats 4 bytes into a float
		/// </summary>
		/// <param name="bytes">use GetBytes for proper ordering</param>
		/// <returns></returns>
		public static unsafe float GetFloat(byte[] bytes) {
			ByteCheck(bytes, 4);
			
			// Same byte order as GetUInt. The bits are then read as a float, which reverses
			// GetBytes(float).
			var UI = (bytes[0] |
				((uint)bytes[1] << 8) |
				((uint)bytes[2] << 16) |
				((uint)bytes[3] << 24));
			
			var floatPtr = (float*)(&UI);
			
			return (*floatPtr);
		}

		/// <summary>Formats 4 bytes into a float</summary>
		public static float GetFloat(byte b1, byte b2, byte b3, byte b4) {
			return GetFloat(new byte[] { b1, b2, b3, b4 });
		}

		/// <summary>Reinterprets the bits of an unsigned integer as a float</summary>
		/// <param name="UI"></param>
		/// <returns></returns>
		public static unsafe float GetFloat(uint UI) {			
			var floatPtr = (float*)(&UI);			
			return (*floatPtr);
		}

		/// <summary>Get a floating point value from fixed point bytes</summary>
		/// <param name="fBitWeight">Bit weight of the value of the FixedPt input.</param>
		/// <param name="b1">Two bytes of fixed pt value</param>
		/// <param name="b2">Two bytes of fixed pt value</param>
		/// <returns></returns>
		public static float GetFloatFixedPt(float fBitWeight, byte b1, byte b2) {
			
			// The value is scaled, then rounded to the places the weight implies. E8 03 is 1000
			// counts; with weight 0.01 that gives 10.0 at two places.
			double dblResult = Convert.ToDouble(GetUShort(b1, b2)) * fBitWeight;
			//Track the number of decimal places the result should be presented = the bit
			//weight.
			//The bitweight is converted to a pwr of ten and the .Log10 function 
			// is used.
			int iPlaces = Convert.ToInt32(Math.Log10(Convert.ToDouble(1.0f/fBitWeight)));
			
			return (float) Math.Round(dblResult,iPlaces);
		}

		/// <summary>Return the floating point value represented by fixed pt hex </summary>
		/// <param name="bytes">two bytes of fixed point value</param>
		/// <param name="fBitWeight">floating point value per count</param>
		public static float GetFloatFixedPt(float fBitWeight, byte[] bytes) {
			ByteCheck(bytes, 2);
			return GetFloatFixedPt(fBitWeight, bytes[0], bytes[1]);
		}

		/// <summary>Get a double from two bytes of fixed point</summary>
		/// <param name="dblBitWeight">Bit weight of byte number (b2*256 + b1)</param>
		/// <param name="b1"></param>
		/// <param name="b2"></param>
		/// <returns></returns>
		public static double GetDoubleFixedPt(double dblBitWeight, byte b1, byte b2) {			
			// The double form of GetFloatFixedPt, with the same rounding rule. For example, 1000
			// counts at 0.001 gives 1.0 at three places.
			double dblResult = Convert.ToDouble(GetUShort(b1, b2)) * dblBitWeight;
			
			//Track the number of decimal places the result should be presented = the bit
			//weight.
			//The bitweight is converted to a pwr of ten and the .Log10 function 
			// is used.
			
			int iPlaces = Convert.ToInt32(Math.Log10(1.0/dblBitWeight));
			return Math.Round(dblResult,iPlaces);
		}

		/// <summary>Get a double from two bytes of fixed point, within a byte array</summary>
		/// <param name="dblBitWeight">Bit weight of byte number (b2*256 + b1)</param>
		/// <param name="bytes">contains the two bytes which form the fixed point value to convert</param>
		/// <returns></returns>
		public static double GetDoubleFixedPt(double dblBitWeight, byte[] bytes) {
			ByteCheck(bytes, 2);
			return GetDoubleFixedPt(dblBitWeight, bytes[0], bytes[1]);
		}


		/// <summary>Format the bytes into a null terminated ascii string</summary>
		/// <param name="bytes">The bytes to convert into a string</param>
		/// <param name="iOffset">number of characters to offset the string by</param>
		/// <returns>the string</returns>
		public static string GetAsciiString(byte[] bytes, int iOffset) {
			
			int i;
			// Sized to the whole array, so an offset only skips leading bytes.
			char[] strc = new char[bytes.Length];

			// Copies from iOffset up to a zero byte or the end. The zero byte is not included, so
			// 41 42 00 43 gives "AB". Each byte maps straight to one char.
			for ( i = 0; i + iOffset < bytes.Length; i++ ) {				
				strc[i] = (char)bytes[i + iOffset];
				if ( strc[i] == (char)0 ) break;
			}
			//force last character to null when no terminator was found
			if ( i == bytes.Length ) strc[bytes.Length - 1] = (char)0;

			return new string(strc, 0, i);
		}

		/// <summary>Format the bytes into a null-terminated ascii string</summary>
		/// <param name="bytes">The bytes to convert into a string</param>
		/// <returns>returns string</returns>
		public static string GetAsciiString(byte[] bytes) {
			return GetAsciiString(bytes, 0);
		}

		///	<summary>Takes a string containing the IP Address in dotted decimal form and
		///	converts it to an array of 4 bytes. Does not order the bytes.  Determining
		///	network vs host byte ordering is up to user.</summary>
		/// <param name="strDottedDecimalInput">string formmated as "192.168.250.193".
		///	Expects a string with 4 tokens contained within.</param>
		/// <returns>byte array of four bytes</returns>
		public static byte[] GetIPOctets(string strDottedDecimalInput) {
			
			byte[] bytes = new byte[4];
			
			char[] delimiter = new char[]{'.'};
			int i = 0;
			
			Regex ipRe = new Regex(@"^(\d{1,3})\.(\d{1,3})\.(\d{1,3})\.(\d{1,3})$");
			// The pattern allows exactly four groups of 1 to 3 digits, so the split below yields
			// four tokens and i stays within 0 to 3.
			if(!ipRe.Match(strDottedDecimalInput).Success) {
				throw new ArgumentException("Address input of wrong format");
			}

			foreach (string s in strDottedDecimalInput.Split(delimiter)) {				
				// The pattern allows up to 999, so "256" is rejected here before Byte.Parse sees
				// it.
				if ((Int32.Parse(s) > 255) || (Int32.Parse(s) < 0)) {
					throw new ArgumentException("Octet value is outside of 0-255 bounds");
				}
				
				bytes[i] = Byte.Parse(s);								
				i++;
			}
			return bytes;
		}

		/// <summary>Takes a byte[] and an offset to calculate the IP Address as a
		///	dotted decimal string.</summary>
		/// <param name="bytes">byte array with source address.</param>
		/// <param name="iOffset">Number of character spaces to shift by</param>
		/// <returns></returns>
		public static string GetIPDottedDecimalString(byte[] bytes, int iOffset) {
			// At least four bytes must follow iOffset, so a 6-byte array takes an offset of at
			// most 2.
			if ((bytes.Length - iOffset) < 4) {
				throw new ArgumentException("Address byte array subset contains too few bytes");
			}
			// Any negative offset passes the check above, so this is what rejects it.
			if (iOffset < 0) {
				throw new ArgumentException("iOffset is negative");
			}
			else {
				return String.Format("{0}.{1}.{2}.{3}",
					bytes[(0 + iOffset)],
					bytes[1 + iOffset],
					bytes[2 + iOffset],
					bytes[3 + iOffset]);
            }
        }

		///<summary>a new string in the form "XX XX XX XX" with each byte seperated by a space</summary>
		/// <param name="data">the bytes to convert into a string</param>
		public static string ToString(byte[] data) {
			// Same format as BCPPacket.ToString. An empty array gives an empty string.
			string s = "";
			for (int i = 0; i < data.Length; i++) {
				if (i != 0) s += " ";
				s += data[i].ToString("X2");
			}
			return s;
		}

	}
}
