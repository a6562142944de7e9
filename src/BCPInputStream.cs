using System;
using System.IO;
using AlraLio.BCP.Utility;

namespace AlraLio.BCP {
	
	/// <summary>
	/// A simple BCP stream.  Can be used with a file stream, memory stream, or any other stream
	/// that extends the given Stream class.
	/// </summary>
	public class BCPInputStream : IBCPInputStream {
		/// <summary>
		/// Lets subclasses that override ReadNextBCPPacket be built without a stream.
		/// </summary>
		protected BCPInputStream() {
		}

		private Stream m_stream;
		
		/// <summary>
		/// Constructor that takes a given stream
		/// </summary>
		/// <param name="stream">the stream to use</param>
		public BCPInputStream(Stream stream) {
			if ( stream == null )
				throw new ArgumentNullException("stream");
      
			m_stream = stream;
		}

		/// <summary>
		/// Can be called directly or through Dispose which is the preferred method.
		/// </summary>
		public void Close() {
			m_stream.Close();
		}

		/// <summary>
		/// Read an BCP packet from the BCP stream.  Blocks until fully read.
		/// </summary>
		/// <returns>A BCP packet</returns>
		public virtual IBCPPacket ReadNextBCPPacket() {
			// Find the start of the BCP packet
			int b = m_stream.ReadByte();
			// Skips any bytes before the start byte, so noise between packets is dropped.
			while ( b != -1 && b != BCPPacket.START_BYTE )
				b = m_stream.ReadByte();
			if ( b == -1 )
			// No more BCP packets is the stream
				return null;
      
			// Find out how many bytes make up the payload
			byte[] buffer = new byte[4];    
			ReadBuffer(buffer.Length, 0, buffer);
			// The length is big-endian on the wire. GetUInt reads it low byte first and Swap
			// reverses it, so 00 00 01 00 gives 256.
			uint payloadLength = SwapBytes.Swap(ByteFormatter.GetUInt(buffer));
			// A larger length cannot be used as an int count, so it is treated as no packet.
			if ( payloadLength > int.MaxValue )
				return null;
			
			// read the payload into a byte array
			buffer = ReadPayload((int)payloadLength);
			// Null means the stream ended before the whole payload arrived.
			if ( buffer == null )
				return null;
			
			// Check the end byte
			if ( m_stream.ReadByte() != BCPPacket.END_BYTE)
				return null;
				
			// Rebuilds the frame from the payload, so GetPacket returns new bytes rather than the
			// ones read.
			return new BCPPacket(buffer);
		}

		/// <summary>
		/// Returns exactly iLength bytes, or null if the stream ends first. The chunk is capped at
		/// 81920, so a large declared length only costs memory as data arrives. A length of zero
		/// gives an empty array.
		/// </summary>
		private byte[] ReadPayload(int iLength) {
			byte[] chunk = new byte[Math.Min(iLength, 81920)];
			using (MemoryStream payload = new MemoryStream()) {
				int iRemaining = iLength;
				while (iRemaining > 0) {
					int n = m_stream.Read(chunk, 0, Math.Min(iRemaining, chunk.Length));
					if ( n == 0 )
						return null;
					payload.Write(chunk, 0, n);
					iRemaining -= n;
				}
				return payload.ToArray();
			}
		}

		/// <summary>
		/// Loops because Stream.Read may return fewer bytes than asked for.
		/// </summary>
		private void ReadBuffer(int iNumOfBytesToRead, int iNumOfBytesRead, byte[] buffer) {
			
			while (iNumOfBytesToRead > 0)
			{
				int n = m_stream.Read(buffer,
					iNumOfBytesRead,
					iNumOfBytesToRead);
				if ( n == 0 )
					break;
				iNumOfBytesToRead -= n;
				iNumOfBytesRead += n;
			}
		}
				
		#region IDisposable Members

		public void Dispose()
		{
			Close();
		}

		#endregion
	}
}
