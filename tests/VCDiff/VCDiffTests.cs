using System;
using System.IO;
using System.Text;
using VCDiff;
using Xunit;

namespace SelsaRen.Tests.VCDiff
{
	public class VCDiffTests
	{
		#region Helpers

		private static byte[] RandomBytes(int seed, int length)
		{
			byte[] data = new byte[length];
			new Random(seed).NextBytes(data);
			return data;
		}

		// encodes target window by window (against source when given) and decodes each window at once
		private static byte[] RoundTrip(byte[] target, byte[] source, out ulong deltaLength, out uint crc)
		{
			VCDiffAccessor targetIn  = new VCDiffStreamAccessor(new MemoryStream(target));
			// With no source, the encoder can only copy from the target bytes already encoded.
			VCDiffAccessor sourceIn  = source != null ? new VCDiffStreamAccessor(new MemoryStream(source)) : null;
			MemoryStream   decoded   = new MemoryStream();
			VCDiffAccessor targetOut = new VCDiffStreamAccessor(decoded);

			deltaLength = 0;
			crc = 0;
			ulong position = 0;
			while (position < (ulong)target.Length)
			{
				VCDiffWindow window = new VCDiffWindow();
				VCDiffWindowEncoder encoder = new VCDiffWindowEncoder(window, null, targetIn, sourceIn);
				ulong size;
				// Create reports how many target bytes this window covered, and the loop advances
				// by that amount until the whole target is consumed.
				Assert.True(encoder.Create(position, out size), encoder.ErrorMessage);
				deltaLength += window.DeltaLength;

				VCDiffWindowDecoder decoder = new VCDiffWindowDecoder(window, null, targetOut, sourceIn);
				// The same crc is passed to every window, so the CRC builds up over all decoded
				// windows rather than restarting.
				Assert.True(decoder.Apply(ref crc), decoder.ErrorMessage);
				position += size;
			}
			return decoded.ToArray();
		}

		private class FailingReadAccessor : VCDiffStreamAccessor
		{
			public FailingReadAccessor(Stream stream) : base(stream)
			{
			}

			public override bool Read(ref byte[] dataBytes, ulong position, ulong length)
			{
				ErrorMessage = "target read failed";
				return false;
			}
		}

		#endregion

		[Fact]
		public void RoundTripAgainstSourceGivesTargetFromSmallDelta()
		{
			byte[] source = RandomBytes(1, 30000);
			MemoryStream edited = new MemoryStream();
			edited.Write(source, 0, 5000);
			edited.Write(RandomBytes(2, 300), 0, 300);              // inserted
			// Source bytes 5000 to 5999 are skipped.
			edited.Write(source, 6000, 12000);                      // 1000 bytes deleted
			edited.Write(new byte[700], 0, 700);                     // a run
			edited.Write(source, 18000, 12000);
			byte[] target = edited.ToArray();

			ulong deltaLength;
			uint crc;
			byte[] decoded = RoundTrip(target, source, out deltaLength, out crc);

			Assert.Equal(target, decoded);
			// The target is 5000 + 300 + 12000 + 700 + 12000 = 30000 bytes, so the delta must be
			// under 3000.
			Assert.True(deltaLength < (ulong)target.Length / 10, "delta of " + deltaLength + " bytes");
			uint whole = 0;
			CRCEngine.Compute(target, 0, (ulong)target.Length, ref whole);
			Assert.Equal(whole, crc);
		}

		[Fact]
		public void RoundTripWithoutSourceCopiesFromTheTargetItself()
		{
			byte[] block = RandomBytes(3, 1500);
			MemoryStream repeated = new MemoryStream();
			for (int i = 0; i < 16; i++)
			{
				repeated.Write(block, 0, block.Length);
				repeated.WriteByte((byte)i);
			}
			repeated.Write(new byte[] { 7, 7, 7, 7, 7, 7, 1, 2 }, 0, 8);   // a run, then a tail shorter than a key
			byte[] target = repeated.ToArray();

			ulong deltaLength;
			uint crc;
			byte[] decoded = RoundTrip(target, null, out deltaLength, out crc);

			Assert.Equal(target, decoded);
			// The target is 16 × 1501 + 8 = 24024 bytes, so the delta must be under 8008.
			Assert.True(deltaLength < (ulong)target.Length / 3, "delta of " + deltaLength + " bytes");
		}

		[Fact]
		public void CodeTableIsTheRfc3284DefaultAndTheEncoderSearchesFindEveryCode()
		{
			VCDiffCodeTable table = new VCDiffCodeTable();
			// code, type1, size1, mode1, type2, size2, mode2 (RFC 3284, section 5.6)
			int[,] expected =
			{
				{   0, 2,  0, 0, 0, 0, 0 }, {   1, 1,  0, 0, 0, 0, 0 }, {  18, 1, 17, 0, 0, 0, 0 },
				{  19, 3,  0, 0, 0, 0, 0 }, {  20, 3,  4, 0, 0, 0, 0 }, {  34, 3, 18, 0, 0, 0, 0 },
				{  35, 3,  0, 1, 0, 0, 0 }, { 162, 3, 18, 8, 0, 0, 0 }, { 163, 1,  1, 0, 3, 4, 0 },
				{ 165, 1,  1, 0, 3, 6, 0 }, { 166, 1,  2, 0, 3, 4, 0 }, { 234, 1,  4, 0, 3, 6, 5 },
				{ 235, 1,  1, 0, 3, 4, 6 }, { 246, 1,  4, 0, 3, 4, 8 }, { 247, 3,  4, 0, 1, 1, 0 },
				{ 255, 3,  4, 8, 1, 1, 0 },
			};
			for (int row = 0; row < expected.GetLength(0); row++)
			{
				int code = expected[row, 0];
				Assert.Equal(new int[] { expected[row, 1], expected[row, 2], expected[row, 3], expected[row, 4], expected[row, 5], expected[row, 6] },
					new int[] { table.Type1[code], table.Size1[code], table.Mode1[code], table.Type2[code], table.Size2[code], table.Mode2[code] });
			}

			for (int code = 0; code < 256; code++)
			{
				int type1 = table.Type1[code], type2 = table.Type2[code];
				// Each unsized single instruction has exactly one code for its type and mode.
				if (type2 == 0 && table.Size1[code] == 0)
				{
					Assert.Equal(code, VCDiffCodeTable.UnsizedInstruction[type1 + table.Mode1[code]]);
				}
				else if (type2 == 0)
				{
					// A sized single instruction is searched for in a range that starts at its
					// type and mode, with a size no larger than MaxSize.
					int start = VCDiffCodeTable.StartSearch[type1 + table.Mode1[code]];
					Assert.InRange(code, start, start + VCDiffCodeTable.SearchLength[type1] - 1);
					Assert.True(table.Size1[code] <= VCDiffCodeTable.MaxSize[type1]);
				}
				else
				{
					// A paired code is searched for in the squash range of its second instruction,
					// with both sizes within the squash limits.
					int start = VCDiffCodeTable.SquashStartSearch[type2 + table.Mode2[code]];
					Assert.InRange(code, start, start + VCDiffCodeTable.SquashSearchLength[type2] - 1);
					Assert.True(table.Size1[code] <= VCDiffCodeTable.SquashLastSize[type1] && table.Size2[code] <= VCDiffCodeTable.SquashNextSize[type2]);
				}
			}
		}

		[Fact]
		public void AddressCacheGivesSameAndNearModes()
		{
			VCDiffCodeTable table = new VCDiffCodeTable();
			byte mode;
			ulong address;
			// An empty cache matches no address.
			Assert.False(table.CheckCache(5000, out mode, out address));

			table.UpdateCache(5000);
			// same: mode 2 + NearSize + (5000 % 768) / 256, one byte 5000 % 256
			Assert.True(table.CheckCache(5000, out mode, out address));
			// 5000 % 768 = 392 and 392 / 256 = 1, so the mode is 2 + 4 + 1 = 7, and 5000 % 256 =
			// 136.
			Assert.Equal(new ulong[] { 7, 136 }, new ulong[] { mode, address });
			// near: the smallest distance up from one of the last four addresses
			table.UpdateCache(5100);
			Assert.True(table.CheckCache(5110, out mode, out address));
			// 5100 sits in near slot 1, so the mode is 2 + 1 = 3 and the distance is 10.
			Assert.Equal(new ulong[] { 3, 10 }, new ulong[] { mode, address });
			// the near cache keeps four addresses: the fifth takes the slot of the first
			table.UpdateCache(1);
			table.UpdateCache(2);
			table.UpdateCache(3);
			Assert.True(table.CheckCache(5010, out mode, out address));
			// 3 overwrote 5000 in slot 0. 5100 is above 5010, so the smallest distance is 5010 − 3
			// = 5007, giving mode 2 + 0.
			Assert.Equal(new ulong[] { 2, 5007 }, new ulong[] { mode, address });
		}

		[Fact]
		public void CrcComputedWindowByWindowEqualsTheCrcOfTheWhole()
		{
			byte[] data = Encoding.ASCII.GetBytes("123456789");
			uint crc = 0;
			CRCEngine.Compute(data, 0, 4, ref crc);
			CRCEngine.Compute(data, 4, 5, ref crc);
			// Splitting the nine digits 4 + 5 must give the same value as one pass over all nine.
			Assert.Equal(0xCBF43926u, crc);
		}

		[Fact]
		public void ErrorsReachTheCallerThroughTheBaseTypeAndTheRightSource()
		{
			// an accessor's error is seen through VCDiffAccessor
			VCDiffAccessor truncated = new VCDiffStreamAccessor(new MemoryStream(new byte[] { 0x81 }));
			ulong number;
			// 0x81 has its continuation bit set, so the integer needs another byte, but the stream
			// ends first.
			Assert.False(truncated.Read(out number));
			Assert.Equal("end of file", truncated.ErrorMessage);

			// the encoder reports the target's error, not the source's
			byte[] data = RandomBytes(4, 100);
			VCDiffWindowEncoder encoder = new VCDiffWindowEncoder(new VCDiffWindow(), null,
				new FailingReadAccessor(new MemoryStream(data)), new VCDiffStreamAccessor(new MemoryStream(data)));
			ulong size;
			Assert.False(encoder.Create(0, out size));
			Assert.Equal("target read failed", encoder.ErrorMessage);

			// a window that copies from a source can't be decoded without one
			VCDiffWindow window = new VCDiffWindow();
			Assert.True(new VCDiffWindowEncoder(window, null, new VCDiffStreamAccessor(new MemoryStream(data)),
				new VCDiffStreamAccessor(new MemoryStream(data))).Create(0, out size));
			uint crc = 0;
			VCDiffWindowDecoder decoder = new VCDiffWindowDecoder(window, null, new VCDiffStreamAccessor(new MemoryStream()), null);
			// The window holds copies from the source, and the decoder was given none.
			Assert.False(decoder.Apply(ref crc));
			Assert.Equal("window encoded with source but no source file specified", decoder.ErrorMessage);

			// a copy from past what is decoded is refused
			window = new VCDiffWindow();
			window.TargetWinSize = 4;
			window.InstrData     = new byte[] { 20 };    // COPY size 4, mode VCD_SELF
			window.InstrLength   = 1;
			// A self copy must read below the current position, which is still 0 here.
			window.CopyAddrData  = new byte[] { 0 };
			decoder = new VCDiffWindowDecoder(window, null, new VCDiffStreamAccessor(new MemoryStream()), null);
			Assert.False(decoder.Apply(ref crc));
			Assert.Equal("copy address out of range in window application", decoder.ErrorMessage);
		}
	}
}
