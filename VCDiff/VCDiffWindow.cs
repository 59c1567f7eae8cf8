using System;

namespace VCDiff
{
	/// <summary>
	/// One VCDIFF window (RFC 3284, section 4.2): the source segment it copies from, the size of the
	/// target window it produces, and its three sections (data for ADDs and RUNs, instructions and
	/// sizes, addresses for COPYs) with the number of bytes used in each.
	/// </summary>
	public class VCDiffWindow
	{
		/// <summary>
		/// The window copies from a segment of the source file (VCD_SOURCE).
		/// </summary>
		public bool UsesSource = false;

		/// <summary>
		/// The window copies from a segment of the target already decoded (VCD_TARGET).
		/// </summary>
		public bool UsesTarget = false;

		/// <summary>
		/// The position of the source segment in the source (or target) file.
		/// </summary>
		public ulong SourcePosition = 0;

		/// <summary>
		/// The length of the source segment.
		/// </summary>
		public ulong SourceSize = 0;

		/// <summary>
		/// The length of the target window.
		/// </summary>
		public ulong TargetWinSize = 0;

		/// <summary>
		/// The number of bytes of the three sections together.
		/// </summary>
		public ulong DeltaLength = 0;

		/// <summary>
		/// The data section for ADDs and RUNs.
		/// </summary>
		public byte[] AddRunData = new byte[0];

		/// <summary>
		/// The number of bytes used in <see cref="AddRunData"/>.
		/// </summary>
		public ulong AddRunLength = 0;

		/// <summary>
		/// The instructions and sizes section.
		/// </summary>
		public byte[] InstrData = new byte[0];

		/// <summary>
		/// The number of bytes used in <see cref="InstrData"/>.
		/// </summary>
		public ulong InstrLength = 0;

		/// <summary>
		/// The addresses section for COPYs.
		/// </summary>
		public byte[] CopyAddrData = new byte[0];

		/// <summary>
		/// The number of bytes used in <see cref="CopyAddrData"/>.
		/// </summary>
		public ulong CopyAddrLength = 0;
	}
}
