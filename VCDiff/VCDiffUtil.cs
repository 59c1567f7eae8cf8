/*
 * Encodes and decodes unsigned integers as big-endian seven-bit groups, one group per byte, with
 * the high bit set on every byte but the last, in at most five bytes.
 */
namespace VCDiff
{
	public class VCDiffUtil
	{
		// max number of bytes used to encode any number
		public static uint  EncodeMaxBytes = 5;

		public static bool EncodeNumber(ulong number, out uint dataLength, out byte[] dataBytes)
		{
			dataLength = 0;
			dataBytes = new byte[EncodeMaxBytes];

			for (uint i = 0; i < EncodeMaxBytes; i++)
			{
				// Takes groups from most significant down and skips leading zero groups, so 300
				// gives 0x82 0x2C; bits above 35 are dropped.
				byte byteVal = (byte)((number >> (int)(7*(EncodeMaxBytes - (i + 1)))) & 0x7F);

				if (byteVal > 0 || dataLength > 0)
				{
					dataBytes[dataLength] = byteVal;
					if (dataLength > 0)
					{
						dataBytes[dataLength-1] |= 0x80;
					}
					dataLength++;
				}
			}

			// Zero has no nonzero group, so it becomes a single 0 byte.
			if (dataLength == 0)
			{
				dataBytes[dataLength++] = 0;
			}

			return true;
		}

		/// <summary>
		/// Writes at dataPtr; five free bytes there cover any output.
		/// </summary>
		public static bool EncodeNumber(ulong number, out uint dataLength, byte[] dataBytes, ulong dataPtr)
		{
			dataLength = 0;

			for (uint i = 0; i < EncodeMaxBytes; i++)
			{
				byte byteVal = (byte)((number >> (int)(7*(EncodeMaxBytes - (i + 1)))) & 0x7F);

				if (byteVal > 0 || dataLength > 0)
				{
					dataBytes[dataPtr + dataLength] = byteVal;
					if (dataLength > 0)
					{
						dataBytes[dataPtr + dataLength - 1] |= 0x80;
					}
					dataLength++;
				}
			}

			if (dataLength == 0)
			{
				dataBytes[dataPtr + dataLength++] = 0;
			}

			return true;
		}

		public static bool DecodeNumber(byte[] dataBytes, ulong position, out ulong number, out uint dataLength)
		{
			number     = 0;
			dataLength = 0;
			do
			{
				// Fails when the bytes run out or a sixth byte would be needed; dataLength returns
				// the bytes consumed.
				if (position + dataLength >= (ulong)(dataBytes.Length) || dataLength >= EncodeMaxBytes)
				{
					return false;
				}
				number = (number << 7) + (ulong)(dataBytes[position + dataLength] & 0x7F);
			}
			while ((dataBytes[position + dataLength++] & 0x80) == 0x80);
			return true;
		}
	}
}
