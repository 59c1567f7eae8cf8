/*
 * Rebuilds one target window from a parsed delta window. A buffer holds the window's source
 * segment, read from the source accessor or from target bytes already written, followed by room
 * for the new target bytes. Each instruction byte is looked up in the default code table, and each
 * of its halves runs as an add, run or copy that appends at BufferPointer. Adds and runs consume
 * AddRunData in order, while copies consume CopyAddrData and update the address cache as the
 * encoder does. The target part then gets a running CRC unless that is turned off, and is written
 * at the target accessor's position.
 */
using System;
using System.IO;

namespace VCDiff
{
	internal class VCDiffWindowDecoder
	{
		private VCDiffWindow Window;
		private VCDiffCodeTable CodeTable;

		private VCDiffAccessor DeltaAccessor;
		private VCDiffAccessor TargetAccessor;
		private VCDiffAccessor SourceAccessor;

		/// <summary>
		/// Read positions in the window's three sections; Apply resets only InstrPointer, so the
		/// other two start at zero only on a new decoder.
		/// </summary>
		private ulong InstrPointer;
		private ulong CopyAddrPointer;
		private ulong AddRunPointer;
		private ulong TargetWindowPosition;

		private byte[] WindowBuffer;
		/// <summary>
		/// Next free index in WindowBuffer; everything before it is source segment or already
		/// decoded target.
		/// </summary>
		private ulong BufferPointer;

		private bool _turnoffCRC = false;

		public String ErrorMessage = "no error";

		public VCDiffWindowDecoder(VCDiffWindow window,
		                    VCDiffAccessor deltaAccessor,
		                    VCDiffAccessor targetAccessor,
		                    VCDiffAccessor sourceAccessor)
		{
			this.Window         = window;
			this.DeltaAccessor  = deltaAccessor;
			this.TargetAccessor = targetAccessor;
			this.SourceAccessor = sourceAccessor;
			this.CodeTable      = new VCDiffCodeTable();
		}

		public void TurnOffRunningCRC()
		{
			_turnoffCRC = true;
		}

		/// <summary>
		/// targetCRC carries the running checksum across windows and is updated in place. On a bad
		/// instruction the method returns false with ErrorMessage set, before anything is written.
		/// </summary>
		public bool Apply(ref uint targetCRC)
		{
			uint bytesDecoded;
			byte type1, type2;
			ulong size1, size2;
			byte mode1, mode2;

			TargetWindowPosition = TargetAccessor.GetPosition();

			// initialize window buffer
			if (!InitWindowBuffer())
			{
				return false;
			}

			// run through instruction stream and apply
			InstrPointer = 0;
			ulong instrCount = 0;
			while (InstrPointer < Window.InstrLength)
			{
				// decode opcode
				byte instr = Window.InstrData[InstrPointer++];
				type1 = CodeTable.Type1[instr];
				size1 = CodeTable.Size1[instr];
				mode1 = CodeTable.Mode1[instr];
				type2 = CodeTable.Type2[instr];
				size2 = CodeTable.Size2[instr];
				mode2 = CodeTable.Mode2[instr];

				// decode args if necessary
				if (type1 != 0 && size1 == 0)
				{
					if (!VCDiffUtil.DecodeNumber(Window.InstrData, InstrPointer, out size1, out bytesDecoded))
					{
						ErrorMessage = "instruction/size data truncated during window application";
						return false;
					}
					InstrPointer += bytesDecoded;
				}
				if (type2 != 0 && size2 == 0)
				{
					if (!VCDiffUtil.DecodeNumber(Window.InstrData, InstrPointer, out size2, out bytesDecoded))
					{
						ErrorMessage = "instruction/size data truncated during window application";
						return false;
					}
					Console.Out.Write("read size from pointer {0} length={2} value={1} [2]\n", InstrPointer, size2, bytesDecoded);
					InstrPointer += bytesDecoded;
				}

				// check instruction output validity
				if (!ApplyInstruction(type1, size1, mode1) || !ApplyInstruction(type2, size2, mode2))
				{
					return false;
				}
				instrCount++;
			}

			// compute running CRC
			if (!_turnoffCRC)
			    CRCEngine.Compute(WindowBuffer, Window.SourceSize, Window.TargetWinSize, ref targetCRC);

			// write decoded data
			if (!WriteWindowBuffer())
			{
				return false;
			}

			return true;
		}

		private bool InitWindowBuffer()
		{
			ulong targetSize = Window.TargetWinSize;
			ulong sourceSize = Window.SourceSize;
			VCDiffAccessor windowAccessor;
			ulong originalTargetPosition = 0;

			if (Window.UsesSource && SourceAccessor == null)
			{
				ErrorMessage = "window encoded with source but no source file specified";
				return false;
			}
			
			if (Window.UsesSource)
			{
				windowAccessor = SourceAccessor;
			}
			else
			{
				windowAccessor = TargetAccessor;
				// Without a source file the segment comes from earlier output, so the target
				// position is saved and restored to keep appending at the same place.
				originalTargetPosition = windowAccessor.GetPosition();
			}

			// Source segment first, target after; when sourceSize is 0, BufferPointer is not set
			// here.
			WindowBuffer = new Byte[sourceSize + targetSize];
			if (sourceSize > 0)
			{
				windowAccessor.Seek(Window.SourcePosition, SeekOrigin.Begin);
				if (!windowAccessor.Read(ref WindowBuffer, 0, sourceSize))
				{
					ErrorMessage = windowAccessor.ErrorMessage;
					return false;
				}
				if (Window.UsesSource == false)
				{
					windowAccessor.Seek(originalTargetPosition, SeekOrigin.Begin);
				}
				BufferPointer = sourceSize;
			}

			return true;
		}

		private bool WriteWindowBuffer()
		{
			TargetAccessor.Write(WindowBuffer, Window.SourceSize, Window.TargetWinSize);
			return true;
		}

		private bool ApplyInstruction(byte type, ulong size, byte mode)
		{
			switch ((VCDiffCodeTable.Type)type)
			{
				case VCDiffCodeTable.Type.NoOp:
					return true;
				case VCDiffCodeTable.Type.Add:
					return this.ApplyAddInstruction(size, mode);
				case VCDiffCodeTable.Type.Run:
					return this.ApplyRunInstruction(size, mode);
				case VCDiffCodeTable.Type.Copy:
					return this.ApplyCopyInstruction(size, mode);
				default:
					ErrorMessage = "unknown instruction type";
					return false;
			}
		}

		private bool ApplyRunInstruction(ulong size, byte mode)
		{
			// A run needs one fill byte of add/run data and room for size bytes; mode is not used.
			if (AddRunPointer + 1 > Window.AddRunLength)
			{
				ErrorMessage = String.Format("out of add/run data (ptr={0}, size={1}, len={2})", AddRunPointer, size, Window.AddRunLength);
				return false;
			}

			if (size > (ulong)WindowBuffer.Length - BufferPointer)
			{
				ErrorMessage = String.Format("run exceeds target window (ptr={0}, size={1}, len={2})", BufferPointer, size, WindowBuffer.Length);
				return false;
			}

			byte val = Window.AddRunData[AddRunPointer++];
			for (ulong j = 0; j < size; j++)
			{
				WindowBuffer[BufferPointer++] = val;
			}
			return true;
		}

		private bool ApplyAddInstruction(ulong size, byte mode)
		{
			// Both limits are checked before copying, so a failed add leaves the buffer and
			// pointers unchanged.
			if (AddRunPointer + size > Window.AddRunLength)
			{
				ErrorMessage = String.Format("out of add/run data (ptr={0}, size={1}, datalength={2})", AddRunPointer, size, Window.AddRunLength);
				return false;
			}
			if (size > (ulong)WindowBuffer.Length - BufferPointer)
			{
				ErrorMessage = String.Format("add exceeds target window (ptr={0}, size={1}, len={2})", BufferPointer, size, WindowBuffer.Length);
				return false;
			}
			for (ulong j = 0; j < size; j++)
			{
				WindowBuffer[BufferPointer++] = Window.AddRunData[AddRunPointer + j];
			}
			AddRunPointer += size;
			return true;
		}

		private bool ApplyCopyInstruction(ulong size, byte mode)
		{
			ulong addr = 0;
			ulong copyStart;
			ulong sameIndex, nearIndex;
			uint bytesDecoded;

			// Self, here and near modes store the address as a base-128 number; same modes store
			// one byte that indexes the same cache.
			if (mode == CodeTable.SelfMode || mode == CodeTable.HereMode || (mode >= 2 && mode - 2 < CodeTable.NearSize))
			{
				if (!VCDiffUtil.DecodeNumber(Window.CopyAddrData, CopyAddrPointer, out addr, out bytesDecoded))
				{
					ErrorMessage = "copy address data truncated in window application";
					return false;
				}
				CopyAddrPointer += bytesDecoded;
			}
			else if (mode - CodeTable.NearSize - 2 < CodeTable.SameSize)
			{
				if (CopyAddrPointer >= (ulong)Window.CopyAddrData.Length)
				{
					ErrorMessage = "copy address data truncated in window application";
					return false;
				}
				addr = (Window.CopyAddrData[CopyAddrPointer++]);
			}

			if (mode != CodeTable.SelfMode)
			{
				if (mode == CodeTable.HereMode)
				{
					if (addr > BufferPointer)
					{
						ErrorMessage = "copy address out of range in window application";
						return false;
					}
					// Here addresses count back from the write position, e.g. BufferPointer 100
					// and addr 30 give 70.
					addr = (BufferPointer - addr);
				}
				else if (mode - 2 >= 0 && mode - 2 < CodeTable.NearSize)
				{
					// Near modes add the stored value to a cached recent address.
					addr += CodeTable.Near[mode - 2];
				}
				else  unchecked
				{
					if ((mode - CodeTable.NearSize - 2) >= 0 && (mode - CodeTable.NearSize - 2) < CodeTable.SameSize)
					{
						// Picks from 256-entry blocks, one block per same mode.
						addr = CodeTable.Same[(mode - CodeTable.NearSize - 2) * 256 + addr];
					}
					else
					{
						ErrorMessage = "unknown copy mode number";
						return false;
					}
				}
			}
			// The start must be a byte already in the buffer, though the copy itself may run past
			// BufferPointer.
			if (addr >= BufferPointer)
			{
				ErrorMessage = "copy address out of range in window application";
				return false;
			}
			if (size > (ulong)WindowBuffer.Length - BufferPointer)
			{
				ErrorMessage = String.Format("copy exceeds target window (ptr={0}, size={1}, len={2})", BufferPointer, size, WindowBuffer.Length);
				return false;
			}
			// Updated with the final absolute address, as the encoder does, so both caches stay in
			// step.
			CodeTable.UpdateCache(addr);

			// Copies byte by byte so an overlapping copy repeats freshly written data, e.g. addr =
			// BufferPointer - 1 with size 5 writes the last byte five times.
			for (ulong j = 0; j < size; j++)
			{
				WindowBuffer[BufferPointer++] = WindowBuffer[addr + j];
			}
			return true;
		}

		/// <summary>
		/// Prints carriage return and newline escaped, other non-printable bytes as a backslash and
		/// decimal value, and the rest as characters.
		/// </summary>
		private void DebugWrite(byte[] buffer, ulong position, ulong size)
		{
			Console.Out.Write("  --> '");
			for (ulong i = 0; i < size; i++)
			{
				if (buffer[position + i] == 0x0D)
				{
					Console.Out.Write("\\r");
				}
				else if (buffer[position + i] == 0x0A)
				{
					Console.Out.Write("\\n");
				}
				else if (buffer[position + i] < 32 || buffer[position + i] > 126)
				{
					Console.Out.Write("\\{0}", buffer[position + i]);
				}
				else
				{
					Console.Out.Write("{0}", (char)buffer[position + i]);
				}
			}
			Console.Out.Write("'\n");
		}

	}
}
