using System;

namespace VCDiff
{
	/// <summary>
	/// CRC-32 (IEEE 802.3, as in zip) that runs on: computing it window by window, starting from 0 and
	/// handing the value of one window to the next, gives the CRC-32 of the whole data.
	/// </summary>
	public static class CRCEngine
	{
		private static readonly uint[] Table = CreateTable();

		private static uint[] CreateTable()
		{
			uint[] table = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++)
				{
					c = ((c & 1) != 0) ? (0xEDB88320 ^ (c >> 1)) : (c >> 1);
				}
				table[n] = c;
			}
			return table;
		}

		/// <summary>
		/// Adds <paramref name="length"/> bytes of <paramref name="buffer"/> from <paramref name="position"/>
		/// to the running <paramref name="crc"/> (0 before the first byte).
		/// </summary>
		public static void Compute(byte[] buffer, ulong position, ulong length, ref uint crc)
		{
			uint c = ~crc;
			for (ulong i = position; i < position + length; i++)
			{
				c = Table[(c ^ buffer[i]) & 0xFF] ^ (c >> 8);
			}
			crc = ~c;
		}
	}
}
