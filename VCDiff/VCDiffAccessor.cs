/*
 * Gives the delta coder one read/write interface over two backings: a caller-supplied byte array
 * written in sequence from an index, and a Stream to which each call is forwarded. Integers go
 * through both in the variable-length base-128 form from VCDiffUtil.EncodeNumber, and the stream
 * side can read that form back. Each accessor keeps its own position, so callers seek before
 * reading or writing a region. Reads report failure by returning false.
 */
using System;
using System.IO;

namespace VCDiff
{
	/// <summary>
	/// Abstracts accessing a file or the tofile in memory.
	/// </summary>
	public abstract class VCDiffAccessor
	{
		/// <summary>
		/// Set by a failed integer read on a stream; the window decoder copies it into its own
		/// error text.
		/// </summary>
		public String ErrorMessage = "no error";

		public abstract bool   Read(out byte dataByte);
		public abstract bool   Read(out byte[] dataBytes, ulong length);
		public abstract bool   Read(ref byte[] dataBytes, ulong position, ulong length);
		public abstract bool   Read(out ulong dataInt);

		public abstract void   Write(byte dataByte);
		public abstract void   Write(byte[] dataBytes, ulong length);
		public abstract void   Write(byte[] dataBytes, ulong position, ulong length);
		public abstract void   Write(ulong dataInt);

		public abstract ulong  GetPosition();
		public abstract ulong  GetLength();
		public abstract ulong  SetLength(ulong dataLen);
		public abstract void   Seek(ulong offset, SeekOrigin origin);
		public abstract void   Flush();
		public abstract void   Close();
	}

	/// <summary>
	/// Accesses an array given a pointer to it.
	/// </summary>
	public class VCDiffArrayAccessor : VCDiffAccessor
	{
		private byte[] DataArray;
		private ulong DataIdx;
		/// <summary>
		/// Counts bytes written since construction or Reset, separately from DataIdx, so seeking
		/// back and rewriting raises it again.
		/// </summary>
		private ulong DataLength;

		/// <summary>
		/// Keeps a reference to the caller's array, so writes land in the caller's buffer. Writes
		/// never grow it, and writing past its end throws IndexOutOfRangeException.
		/// </summary>
		public VCDiffArrayAccessor(ref byte[] dataArray)
		{
			DataArray  = dataArray;
			DataIdx    = 0;
			DataLength = 0;
		}

		/// <summary>
		/// Rewinds to the start and zeroes the count so the same array can be refilled; old bytes
		/// stay until overwritten.
		/// </summary>
		public void Reset()
		{
			DataIdx    = 0;
			DataLength = 0;
		}

		public override bool Read(out byte dataByte)
		{
			Console.Out.Write("READ NOT IMPLEMENTED\n");
			dataByte = 0;;
			return false;
		}

		public override bool Read(out byte[] dataBytes, ulong length)
		{
			Console.Out.Write("READ NOT IMPLEMENTED\n");
			dataBytes = new byte[0];
			return false;
		}

		public override bool Read(ref byte[] dataBytes, ulong position, ulong length)
		{
			Console.Out.Write("READ NOT IMPLEMENTED\n");
			dataBytes = new byte[0];
			return false;
		}

		public override bool Read(out ulong dataInt)
		{
			Console.Out.Write("READ NOT IMPLEMENTED\n");
			dataInt = 0;;
			return false;
		}

		public override void Write(byte dataByte)
		{
			DataArray[DataIdx++] = dataByte;
			DataLength++;
		}

		public override void Write(byte[] dataBytes, ulong length)
		{
			for (ulong i = 0; i < length; i++)
			{
				DataArray[DataIdx++] = dataBytes[i];
				DataLength++;
			}
		}

		public override void Write(byte[] dataBytes, ulong position, ulong length)
		{
			throw new Exception("THIS IS UNSAFE");
		}

		/// <summary>
		/// Writes the number in VCDiffUtil's base-128 form and counts each byte, e.g. 128 becomes
		/// the two bytes 0x81 0x00.
		/// </summary>
		public override void Write(ulong dataInt)
		{
			byte[] encoded;
			uint   encodedLength;

			if (VCDiffUtil.EncodeNumber(dataInt, out encodedLength, out encoded))
			{
				for (ulong i = 0; i < encodedLength; i++)
				{
					DataArray[DataIdx++] = encoded[i];
					DataLength++;
				}
			}
		}

		public override ulong GetPosition()
		{
			return DataIdx;
		}

		public override ulong GetLength()
		{
			return DataLength;
		}

		/// <summary>
		/// Only overwrites the counter; the array and DataIdx are untouched.
		/// </summary>
		public override ulong SetLength(ulong newLen)
		{
			return DataLength = newLen;
		}

		public override void Seek(ulong offset, SeekOrigin origin)
		{
			if (origin == SeekOrigin.Begin) 
			{
				DataIdx    = offset;
			}
			else if (origin == SeekOrigin.End)
			{
				// Measures from the end of the whole array, not from DataLength.
				DataIdx    = ((ulong)DataArray.Length) - offset;
			}
			else if (origin == SeekOrigin.Current)
			{
				DataIdx    += offset;
			}
		}

		public override void Flush()
		{
			Console.Out.Write("FLUSH NOT IMPLEMENTED\n");
		}

		public override void Close()
		{
			Console.Out.Write("CLOSE NOT IMPLEMENTED\n");
		}
	}

	/// <summary>
	/// Accesses a file given an open FileStream.
	/// </summary>
	public class VCDiffStreamAccessor : VCDiffAccessor
	{
		private Stream DataStream;

		public VCDiffStreamAccessor(Stream dataStream)
		{
			DataStream = dataStream;
		}

		/// <summary>
		/// Returns false at the end of the stream, with dataByte then 0 from the fresh buffer.
		/// </summary>
		public override bool Read(out byte dataByte)
		{
			byte[] buffer = new byte[1];
			int amountRead = DataStream.Read(buffer, 0, 1);
			dataByte = buffer[0];
			return (amountRead == 1);
		}

		/// <summary>
		/// Allocates exactly length bytes; one Stream.Read may return fewer, which reports false.
		/// </summary>
		public override bool Read(out byte[] dataBytes, ulong length)
		{
			dataBytes = new byte[length];
			ulong bytesRead = (ulong)DataStream.Read(dataBytes, 0, (int)length);
			return bytesRead == length;
		}

		/// <summary>
		/// Fills dataBytes from index position onward, so the array needs room for position +
		/// length bytes.
		/// </summary>
		public override bool Read(ref byte[] dataBytes, ulong position, ulong length)
		{
			ulong bytesRead = (ulong)DataStream.Read(dataBytes, (int)position, (int)length);
			return bytesRead == length;
		}

		/// <summary>
		/// Rebuilds a number written by Write(ulong): each byte appends its low seven bits below
		/// the earlier ones, and a set high bit means another byte follows, e.g. 0x82 0x2C gives
		/// 2*128+44 = 300.
		/// </summary>
		public override bool Read(out ulong dataInt)
		{
			byte[] dataByte = new byte[1];

			dataInt    = 0;
			ulong totalBytesRead = 0;
			do
			{
				// Reaching the end of the stream and needing a sixth byte both stop here with the
				// same message.
				if (totalBytesRead >= VCDiffUtil.EncodeMaxBytes || DataStream.Read(dataByte, 0, 1) < 1)
				{
					ErrorMessage = "end of file";
					return false;
				}
				dataInt = (dataInt << 7) + (ulong)(dataByte[0] & 0x7F);
				totalBytesRead++;
			}
			while ((dataByte[0] & 0x80) == 0x80);

			if (totalBytesRead > VCDiffUtil.EncodeMaxBytes)
			{
				ErrorMessage = "could not read integer from stream - integer > 32 bits";
				return false;
			}
			return true;
		}

		public override void Write(byte dataByte)
		{
			byte[] buffer = new byte[1];
			buffer[0] = dataByte;
			DataStream.Write(buffer, 0, 1);
		}

		public override void Write(byte[] dataBytes, ulong length)
		{
			DataStream.Write(dataBytes, 0, (int)length);
		}

		public override void Write(byte[] dataBytes, ulong position, ulong length)
		{
			DataStream.Write(dataBytes, (int)position, (int)length);
		}

		/// <summary>
		/// Same encoding as the array accessor, sent with one Stream.Write.
		/// </summary>
		public override void Write(ulong dataInt)
		{
			byte[] encoded;
			uint   encodedLength;
			if (VCDiffUtil.EncodeNumber(dataInt, out encodedLength, out encoded))
			{
				DataStream.Write(encoded, 0, (int)encodedLength);
			}
		}

		public override ulong GetPosition()
		{
			return (ulong)DataStream.Position;
		}

		public override ulong GetLength()
		{
			return (ulong)DataStream.Length;
		}

		public override ulong SetLength(ulong dataLen)
		{
			DataStream.SetLength((long)dataLen);
			return (ulong)DataStream.Length;
		}

		public override void Seek(ulong offset, SeekOrigin origin)
		{
			// Ends with the stream at offset relative to origin; because offset is unsigned, a
			// Current seek can only move forward.
			DataStream.Seek(0, origin);
			DataStream.Seek((long)offset, origin);
		}

		public override void Flush()
		{
			DataStream.Flush();
		}

		public override void Close()
		{
			DataStream.Close();
		}
	}
}
