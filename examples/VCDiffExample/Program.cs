using System;
using System.IO;
using VCDiff;

namespace VCDiffExample
{
	/// <summary>
	/// Encodes a target file against a source file into a VCDIFF file (RFC 3284: header, then for each
	/// window its header and its three sections) and decodes it back; prints whether the bytes match.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Win_Indicator bits of a window header; when either is set, the source segment size and
		/// position follow, in that order, in both WriteWindow and ReadWindow.
		/// </summary>
		private const byte VCD_SOURCE = 0x01;
		private const byte VCD_TARGET = 0x02;
		private static readonly byte[] Magic = { 0xD6, 0xC3, 0xC4, 0x00 };

		/// <summary>
		/// VCDiffExample &lt;target&gt; &lt;delta file&gt; [&lt;source&gt;]: the decoded file is written beside the delta file.
		/// </summary>
		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Out.WriteLine("usage: VCDiffExample <target> <delta file> [<source>]");
				// Exit code 2 marks a usage error; 1 marks a failed encode, decode or comparison.
				return 2;
			}
			string targetFile  = args[0];
			string deltaFile   = args[1];
			string sourceFile  = args.Length > 2 ? args[2] : null;
			string decodedFile = deltaFile + ".decoded";

			string error;
			uint decodedCrc = 0;
			// Decode runs only after Encode succeeded, so error holds the message of whichever
			// step failed.
			if (!Encode(targetFile, sourceFile, deltaFile, out error) || !Decode(deltaFile, sourceFile, decodedFile, out decodedCrc, out error))
			{
				Console.Out.WriteLine("error: " + error);
				return 1;
			}

			byte[] target  = File.ReadAllBytes(targetFile);
			byte[] decoded = File.ReadAllBytes(decodedFile);
			uint crc = 0;
			CRCEngine.Compute(target, 0, (ulong)target.Length, ref crc);
			// The lengths are compared first, so the loop never indexes past the end of decoded.
			bool same = target.Length == decoded.Length;
			for (int i = 0; same && i < target.Length; i++)
			{
				same = target[i] == decoded[i];
			}
			Console.Out.WriteLine("target {0} bytes{1}, delta {2} bytes, decoded {3} bytes",
				target.Length, sourceFile != null ? " against source " + new FileInfo(sourceFile).Length + " bytes" : "",
				new FileInfo(deltaFile).Length, decoded.Length);
			Console.Out.WriteLine("CRC-32 of the target {0:X8}, of the decoded windows {1:X8}", crc, decodedCrc);
			Console.Out.WriteLine(same ? "bytes match" : "bytes differ");
			// Success needs both the byte comparison and the CRC-32 of the target to agree with
			// what the decoder computed.
			return same && crc == decodedCrc ? 0 : 1;
		}

		/// <summary>
		/// Writes the VCDIFF file of <paramref name="targetFile"/>, against <paramref name="sourceFile"/> when given.
		/// </summary>
		public static bool Encode(string targetFile, string sourceFile, string deltaFile, out string error)
		{
			error = null;
			using (FileStream targetStream = File.OpenRead(targetFile))
			using (FileStream sourceStream = sourceFile != null ? File.OpenRead(sourceFile) : null)
			using (FileStream deltaStream = File.Create(deltaFile))
			{
				VCDiffAccessor target = new VCDiffStreamAccessor(targetStream);
				VCDiffAccessor source = sourceStream != null ? new VCDiffStreamAccessor(sourceStream) : null;
				VCDiffAccessor delta  = new VCDiffStreamAccessor(deltaStream);

				// header: magic and Hdr_Indicator (no secondary compressor, default code table)
				delta.Write(Magic, (ulong)Magic.Length);
				// Hdr_Indicator 0 means no secondary compressor and no code table follow, so the
				// file header is exactly the 5 bytes that Decode reads.
				delta.Write((byte)0);

				ulong targetPosition = 0;
				// An empty target gives no windows, and the delta file is then just the 5-byte
				// header.
				while (targetPosition < target.GetLength())
				{
					VCDiffWindow window = new VCDiffWindow();
					VCDiffWindowEncoder encoder = new VCDiffWindowEncoder(window, delta, target, source);
					ulong windowSize;
					if (!encoder.Create(targetPosition, out windowSize))
					{
						error = encoder.ErrorMessage;
						return false;
					}
					WriteWindow(delta, window);
					targetPosition += windowSize;
				}
				delta.Flush();
			}
			return true;
		}

		private static void WriteWindow(VCDiffAccessor delta, VCDiffWindow window)
		{
			byte indicator = (byte)((window.UsesSource ? VCD_SOURCE : 0) | (window.UsesTarget ? VCD_TARGET : 0));
			delta.Write(indicator);
			if (indicator != 0)
			{
				delta.Write(window.SourceSize);
				delta.Write(window.SourcePosition);
			}
			// the delta encoding: target window length, Delta_Indicator, the three lengths and sections
			ulong deltaLength = EncodedLength(window.TargetWinSize) + 1
				+ EncodedLength(window.AddRunLength) + EncodedLength(window.InstrLength) + EncodedLength(window.CopyAddrLength)
				+ window.AddRunLength + window.InstrLength + window.CopyAddrLength;
			// Delta length counts the bytes after itself. For a 10-byte target window with 10 add
			// bytes, 2 instruction bytes and 0 address bytes, it is 1 + 1 + 1 + 1 + 1 + 10 + 2 + 0
			// = 17, because each number below 128 encodes in one byte.
			delta.Write(deltaLength);
			delta.Write(window.TargetWinSize);
			// Delta_Indicator 0 means none of the three sections is compressed.
			delta.Write((byte)0);
			delta.Write(window.AddRunLength);
			delta.Write(window.InstrLength);
			delta.Write(window.CopyAddrLength);
			delta.Write(window.AddRunData, window.AddRunLength);
			delta.Write(window.InstrData, window.InstrLength);
			delta.Write(window.CopyAddrData, window.CopyAddrLength);
		}

		/// <summary>
		/// Only the byte count of the number's encoding is needed here; the encoded bytes
		/// themselves are discarded.
		/// </summary>
		private static ulong EncodedLength(ulong number)
		{
			uint length;
			byte[] encoded;
			VCDiffUtil.EncodeNumber(number, out length, out encoded);
			return length;
		}

		/// <summary>
		/// Decodes <paramref name="deltaFile"/> into <paramref name="decodedFile"/>, reading <paramref name="sourceFile"/> when given;
		/// <paramref name="crc"/> is the CRC-32 of what was decoded, computed window by window.
		/// </summary>
		public static bool Decode(string deltaFile, string sourceFile, string decodedFile, out uint crc, out string error)
		{
			error = null;
			crc = 0;
			using (FileStream deltaStream = File.OpenRead(deltaFile))
			using (FileStream sourceStream = sourceFile != null ? File.OpenRead(sourceFile) : null)
			using (FileStream targetStream = new FileStream(decodedFile, FileMode.Create, FileAccess.ReadWrite))
			{
				VCDiffAccessor delta  = new VCDiffStreamAccessor(deltaStream);
				VCDiffAccessor source = sourceStream != null ? new VCDiffStreamAccessor(sourceStream) : null;
				VCDiffAccessor target = new VCDiffStreamAccessor(targetStream);

				byte[] header;
				// Only the header that Encode writes is accepted, with Hdr_Indicator 0, because no
				// optional header fields are parsed here.
				if (!delta.Read(out header, 5) || header[0] != Magic[0] || header[1] != Magic[1] || header[2] != Magic[2] || header[4] != 0)
				{
					error = "not a VCDIFF file with the default code table";
					return false;
				}

				while (delta.GetPosition() < delta.GetLength())
				{
					VCDiffWindow window;
					if (!ReadWindow(delta, out window))
					{
						error = "window header or sections truncated: " + delta.ErrorMessage;
						return false;
					}
					VCDiffWindowDecoder decoder = new VCDiffWindowDecoder(window, delta, target, source);
					// The CRC is passed by ref, so it accumulates over all windows rather than
					// restarting per window.
					if (!decoder.Apply(ref crc))
					{
						error = decoder.ErrorMessage;
						return false;
					}
				}
				target.Flush();
			}
			return true;
		}

		private static bool ReadWindow(VCDiffAccessor delta, out VCDiffWindow window)
		{
			window = new VCDiffWindow();
			byte indicator, deltaIndicator;
			ulong deltaLength;
			if (!delta.Read(out indicator))
			{
				return false;
			}
			window.UsesSource = (indicator & VCD_SOURCE) != 0;
			window.UsesTarget = (indicator & VCD_TARGET) != 0;
			// Source size and position are present only when one of the two bits is set, mirroring
			// WriteWindow.
			if ((window.UsesSource || window.UsesTarget) && (!delta.Read(out window.SourceSize) || !delta.Read(out window.SourcePosition)))
			{
				return false;
			}
			// The fields are read in exactly the order WriteWindow writes them.
			if (!delta.Read(out deltaLength) || !delta.Read(out window.TargetWinSize) || !delta.Read(out deltaIndicator) ||
				!delta.Read(out window.AddRunLength) || !delta.Read(out window.InstrLength) || !delta.Read(out window.CopyAddrLength))
			{
				return false;
			}
			return delta.Read(out window.AddRunData, window.AddRunLength) &&
				delta.Read(out window.InstrData, window.InstrLength) &&
				delta.Read(out window.CopyAddrData, window.CopyAddrLength);
		}
	}
}
