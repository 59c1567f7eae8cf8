/*
 * Indexes positions of a window buffer by a hash of the four bytes starting there, and finds the
 * longest earlier run of matching bytes for a new position. Add pushes a position onto the chain
 * for its hash, and FindMatch walks that chain newest first, comparing bytes forward. Hash values
 * must come from Hash, which reduces them modulo the table size.
 */
using System;

namespace VCDiff
{
	internal class VCDiffHash
	{
		private byte[] WindowBuffer;
		private ulong Size;
		private VCDiffHashBucket[] Buckets;

		public String ErrorMessage = "no error";

		public ulong GoodEnoughMatchSize = 256;     /// hash matches larger than this should be matched immediately - they are safe
		public uint MaxMatchCount = 20;             /// maximum number of hash matches to check looking for largest len match

		public VCDiffHash(ref byte[] windowBuffer)
		{
			WindowBuffer = windowBuffer;
			// One chain head per three buffer bytes, e.g. 12288 bytes give 4096 chains.
			Size = (ulong)WindowBuffer.Length / 3;
			Buckets = new VCDiffHashBucket[Size];
		}

		public bool Add(uint hash, ulong position)
		{
			VCDiffHashBucket thisBucket = new VCDiffHashBucket();
			thisBucket.Position = position;
			thisBucket.Next   = Buckets[hash];
			Buckets[hash]  = thisBucket;
			return true;
		}

		public bool FindMatch(uint hash, ulong position, out ulong bestPosition, out ulong bestSize)
		{
			VCDiffHashBucket foundBucket;
			ulong compareSize;
			ulong bufferLength = (ulong)WindowBuffer.Length;
			uint  matches;

			bestPosition = 0;
			bestSize     = 0;

			foundBucket = Buckets[hash];
			// Stops after MaxMatchCount candidates or once a match reaches GoodEnoughMatchSize; an
			// empty chain leaves size 0.
			for (matches = 0; foundBucket != null && matches < MaxMatchCount; foundBucket = foundBucket.Next, matches++)
			{
				compareSize = this.CompareForward(position, foundBucket.Position, bufferLength);
				if (compareSize > bestSize)
				{
					bestPosition = foundBucket.Position;
					bestSize     = compareSize;
				}
				if (bestSize >= GoodEnoughMatchSize)
				{
					break;
				}
			}
			return true;
		}

		/// <summary>
		/// Counts equal bytes walking both positions forward until a mismatch or until positionOne
		/// reaches the buffer end.
		/// </summary>
		private ulong CompareForward(ulong positionOne, ulong positionTwo, ulong bufferLength)
		{
			ulong totalMatches = positionOne;
			while (positionOne < bufferLength && WindowBuffer[positionOne] == WindowBuffer[positionTwo])
			{
				positionOne++;
				positionTwo++;
			}
			return positionOne - totalMatches;
		}

		public uint Hash(ref byte[] key)
		{
			if (key.Length == 4)
			{
				// Base-33 polynomial of the four bytes, e.g. bytes 1,2,3,4 give 35937+2178+99+4 =
				// 38218, then taken modulo Size.
				return ((uint)((key[0] * 33 * 33 * 33) + (key[1] * 33 * 33) + (key[2] * 33) + key[3])) % ((uint)Size);
			}

			uint sum = 0;
			uint keyLength = (uint)key.Length;
			for (uint i = 0; i < keyLength; i++)
			{
				sum *= 33;
				sum += key[i];
			}
			return (sum) % ((uint)Size);
		}
	}

	internal class VCDiffHashBucket
	{
		public ulong Position = 0;
		public VCDiffHashBucket Next = null;
	}
}
