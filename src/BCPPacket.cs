using System;
using System.Text;
using AlraLio.BCP.Utility;

namespace AlraLio.BCP
{
	///	<summary> A payloaded BCP packet read from a stream </summary>
	public class BCPPacket : IBCPPacket
	{
		/// <summary>Start of packet byte</summary>
		public const byte START_BYTE = 0x7E;
		/// <summary>End of packet byte</summary>
		public const byte END_BYTE = 0x7F;

		/// <summary>
		/// The whole frame: start byte, 4-byte big-endian length, payload, end byte.
		/// </summary>
		private byte[] m_packet;
		/// <summary>
		/// This is the caller's array, not a copy. Later changes to it show here but not in
		/// m_packet.
		/// </summary>
		private byte[] m_payload;


		/// <summary>
		/// Constructor supplying just the payload
		/// </summary>
		/// <param name="payload">The bytes of the BCP payload</param>
		public BCPPacket(byte[] payload) {			
			if (payload == null) {
				throw new ArgumentNullException("payload");
			}			
			
			Init(payload);
		}
		
		/// <summary>
		/// For subclasses, which must call Init before the packet is used.
		/// </summary>
		protected BCPPacket() {
		}
		
		protected void Init(byte[] payload) {
			m_payload = payload;
			uint payloadLength = (uint)payload.Length;												
			// One start byte, four length bytes, the payload and one end byte, so a 3-byte payload
			// gives 9 bytes.
			m_packet = new byte[5 +(int)payloadLength + 1];
	      
			// Start byte
			m_packet[0] = START_BYTE;
	      
			// 4 byte int for the length of the payload
			
			ByteFormatter.GetBytes(SwapBytes.Swap(payloadLength)).CopyTo(m_packet, 1);
							
			// Then the payload
			m_payload.CopyTo(m_packet, 5);
	      
			// BCP packet end byte
			m_packet[m_packet.Length - 1] = END_BYTE;	
		}
		
		/// <summary>
		/// The bytes of the entire packet
		/// </summary>
		/// <returns></returns>
		public virtual byte[] GetPacket() {
			return m_packet;
		}
		
		/// <summary>
		/// Returns the payload of the packet
		/// </summary>
		/// <returns></returns>
		public virtual byte[] GetPayload() {
			return m_payload;
		}

		/// <summary>
		/// Each byte is written as two uppercase hex digits separated by spaces, so an empty
		/// payload gives "7E 00 00 00 00 7F".
		/// </summary>
		public override string ToString() {
			StringBuilder sb = new StringBuilder();
			byte[] arBytePacket = GetPacket();

			for (int i = 0; i < arBytePacket.Length; i++) {
				if (i > 0) {
					sb.Append(" ");
				}
				sb.Append(GetByteString(arBytePacket[i]));
			}

			return sb.ToString();
		}

		/// <summary>
		/// Pads single digits, so 0x7 becomes "07".
		/// </summary>
		private static string GetByteString(byte b) {
			string s = String.Format("{0:X}", b);
			if (s.Length == 1) {
				s = "0" + s;
			}
			return s;
		}

		/// <summary>
		/// Tests whether a packet matches another byte for byte
		/// </summary>
		public override bool Equals(object obj) {
			// Compares the framed bytes, so packets with equal payloads are equal. An object that
			// is not a BCPPacket never is.
			BCPPacket other = obj as BCPPacket;
			if (other == null) {
				return false;
			}
			byte[] arByteFirst = other.GetPacket();
			byte[] arByteSecond = GetPacket();

			if (arByteFirst.Length != arByteSecond.Length) {
				return false;
			}

			for (var i = 0; i < arByteFirst.Length; i++) {
				if (arByteFirst[i] != arByteSecond[i]) {
					return false;
				}
			}

			return true;
		}

	}

}
