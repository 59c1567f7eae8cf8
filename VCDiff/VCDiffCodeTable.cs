using System;

namespace VCDiff
{
	/// <summary>
	/// The default instruction code table of RFC 3284 (section 5.6) and the address cache of one
	/// window (section 5.3): <see cref="NearSize"/> near addresses and <see cref="SameSize"/> * 256 same addresses.
	/// </summary>
	public class VCDiffCodeTable
	{
		/// <summary>
		/// The instruction types.
		/// </summary>
		public enum Type : byte
		{
			NoOp = 0,
			Add  = 1,
			Run  = 2,
			Copy = 3
		}

		#region Search tables of the default code table

		/// <summary>Indexed by type: the largest size a single instruction of the table holds.</summary>
		public static readonly byte[] MaxSize            = { 0, 17, 0, 18 };
		/// <summary>Indexed by type + mode: the first code of the single instructions of that type and mode.</summary>
		public static readonly byte[] StartSearch        = { 0, 2, 0, 19, 35, 51, 67, 83, 99, 115, 131, 147 };
		/// <summary>Indexed by type: the number of codes to search from StartSearch.</summary>
		public static readonly byte[] SearchLength       = { 0, 17, 0, 16 };
		/// <summary>Indexed by type + mode: the code with size 0 (size given as an integer).</summary>
		public static readonly byte[] UnsizedInstruction = { 0, 1, 0, 19, 35, 51, 67, 83, 99, 115, 131, 147 };
		/// <summary>Indexed by the first type: the largest size that a double instruction holds for it.</summary>
		public static readonly byte[] SquashLastSize     = { 0, 4, 0, 4 };
		/// <summary>Indexed by the second type: the largest size that a double instruction holds for it.</summary>
		public static readonly byte[] SquashNextSize     = { 0, 1, 0, 6 };
		/// <summary>Indexed by the second type + mode: the first double instruction ending with that type and mode.</summary>
		public static readonly byte[] SquashStartSearch  = { 0, 247, 0, 163, 175, 187, 199, 211, 223, 235, 239, 243 };
		/// <summary>Indexed by the second type: the number of codes to search from SquashStartSearch.</summary>
		public static readonly byte[] SquashSearchLength = { 0, 9, 0, 12 };

		#endregion

		/// <summary>
		/// The address mode VCD_SELF: the address as it is.
		/// </summary>
		public readonly byte SelfMode = 0;

		/// <summary>
		/// The address mode VCD_HERE: the distance back from the current position.
		/// </summary>
		public readonly byte HereMode = 1;

		/// <summary>
		/// The number of near addresses (modes 2 to NearSize + 1).
		/// </summary>
		public readonly uint NearSize = 4;

		/// <summary>
		/// The number of 256-address blocks of same addresses (the modes after the near modes).
		/// </summary>
		public readonly uint SameSize = 3;

		/// <summary>
		/// The near cache: the last <see cref="NearSize"/> addresses used.
		/// </summary>
		public readonly ulong[] Near;

		/// <summary>
		/// The same cache: each address used, at its position modulo <see cref="SameSize"/> * 256.
		/// </summary>
		public readonly ulong[] Same;

		private uint NextSlot = 0;

		/// <summary>
		/// The first and second instruction of each code: type, size (0: an integer follows) and mode.
		/// </summary>
		public readonly byte[] Type1 = new byte[256];
		public readonly byte[] Size1 = new byte[256];
		public readonly byte[] Mode1 = new byte[256];
		public readonly byte[] Type2 = new byte[256];
		public readonly byte[] Size2 = new byte[256];
		public readonly byte[] Mode2 = new byte[256];

		/// <summary>
		/// Creates the default code table with an empty address cache.
		/// </summary>
		public VCDiffCodeTable()
		{
			Near = new ulong[NearSize];
			Same = new ulong[SameSize * 256];

			uint code = 0;
			// RUN size 0
			Set(code++, Type.Run, 0, 0, Type.NoOp, 0, 0);
			// ADD size 0, 1-17
			Set(code++, Type.Add, 0, 0, Type.NoOp, 0, 0);
			for (byte size = 1; size <= 17; size++)
			{
				Set(code++, Type.Add, size, 0, Type.NoOp, 0, 0);
			}
			// COPY size 0, 4-18 for each mode
			for (byte mode = 0; mode < 2 + NearSize + SameSize; mode++)
			{
				Set(code++, Type.Copy, 0, mode, Type.NoOp, 0, 0);
				for (byte size = 4; size <= 18; size++)
				{
					Set(code++, Type.Copy, size, mode, Type.NoOp, 0, 0);
				}
			}
			// ADD size 1-4 + COPY size 4-6 for modes 0-5, COPY size 4 for modes 6-8
			for (byte mode = 0; mode < 2 + NearSize + SameSize; mode++)
			{
				for (byte addSize = 1; addSize <= 4; addSize++)
				{
					for (byte copySize = 4; copySize <= (mode < 2 + NearSize ? 6 : 4); copySize++)
					{
						Set(code++, Type.Add, addSize, 0, Type.Copy, copySize, mode);
					}
				}
			}
			// COPY size 4 + ADD size 1 for each mode
			for (byte mode = 0; mode < 2 + NearSize + SameSize; mode++)
			{
				Set(code++, Type.Copy, 4, mode, Type.Add, 1, 0);
			}
		}

		private void Set(uint code, Type type1, byte size1, byte mode1, Type type2, byte size2, byte mode2)
		{
			Type1[code] = (byte)type1;
			Size1[code] = size1;
			Mode1[code] = mode1;
			Type2[code] = (byte)type2;
			Size2[code] = size2;
			Mode2[code] = mode2;
		}

		/// <summary>
		/// Records <paramref name="address"/> as used by a COPY, in the near and the same cache.
		/// </summary>
		public void UpdateCache(ulong address)
		{
			Near[NextSlot] = address;
			NextSlot = (NextSlot + 1) % NearSize;
			Same[address % (SameSize * 256)] = address;
		}

		/// <summary>
		/// Finds a cheaper way than VCD_SELF to write <paramref name="address"/>: a same mode (one byte)
		/// or the near mode with the smallest distance. False when the cache holds none.
		/// </summary>
		public bool CheckCache(ulong address, out byte mode, out ulong encodedAddress)
		{
			ulong slot = address % (SameSize * 256);
			if (Same[slot] == address)
			{
				mode           = (byte)(2 + NearSize + slot / 256);
				encodedAddress = slot % 256;
				return true;
			}

			bool found = false;
			mode           = SelfMode;
			encodedAddress = address;
			for (uint i = 0; i < NearSize; i++)
			{
				if (address >= Near[i] && address - Near[i] < encodedAddress)
				{
					mode           = (byte)(2 + i);
					encodedAddress = address - Near[i];
					found          = true;
				}
			}
			return found;
		}
	}
}
