using System;
using System.IO;

namespace VCDiff
{
	public class VCDiffWindowEncoder
	{
		public const ulong TargetWindowSize = 8192L;
		public const ulong SourcePadding    = 2048L;
		public const ulong KeySize          = 4;

		private VCDiffWindow Window;
		private VCDiffCodeTable CodeTable;

		private VCDiffAccessor DeltaAccessor;
		private VCDiffAccessor TargetAccessor;
		private VCDiffAccessor SourceAccessor;

		private byte[]       WindowBuffer;
		private VCDiffHash WindowHash;

		private ulong LastInstructionPointer;

		public String ErrorMessage = "no error";

		public bool FastEncoderHack = false;

		public VCDiffWindowEncoder(VCDiffWindow window,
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

		public bool Create(ulong targetPosition, out ulong targetSize)
		{
			targetSize = 0;
			if (targetPosition >= TargetAccessor.GetLength())
			{
				// target position is at EOF - nothing else to encode
				return true;
			}
			Window.TargetWinSize = (ulong)(TargetAccessor.GetLength() - targetPosition < TargetWindowSize ? (TargetAccessor.GetLength() - targetPosition) : TargetWindowSize);

			VCDiffAccessor windowAccessor;
			if (SourceAccessor != null)
			{
				if (targetPosition < SourcePadding)
				{
					Window.SourcePosition = 0;
				}
				else if (targetPosition - SourcePadding > SourceAccessor.GetLength())
				{
					if (SourceAccessor.GetLength() >= SourcePadding)
					{
						Window.SourcePosition = SourceAccessor.GetLength() - SourcePadding;
					}
					else
					{
						Window.SourcePosition = 0;
					}
				}
				else
				{
					Window.SourcePosition = targetPosition - SourcePadding;
				}
					
				Window.SourceSize     = (Window.SourcePosition + Window.TargetWinSize + SourcePadding*2 > SourceAccessor.GetLength() ? (SourceAccessor.GetLength() - Window.SourcePosition) : Window.TargetWinSize + SourcePadding*2);
				Window.UsesSource     = (Window.SourcePosition == 0 && Window.SourceSize == 0) ? false : true;
				windowAccessor        = SourceAccessor;
			}
			else
			{
				if (targetPosition > SourcePadding)
				{
					Window.SourcePosition = targetPosition - SourcePadding;
					Window.SourceSize     = SourcePadding;
					Window.UsesTarget     = true;
				}
				else
				{
					Window.UsesTarget = false;
				}
				windowAccessor        = TargetAccessor;
			}

			// initialize hash of source+target window buffer
			if (!InitWindowBuffer(windowAccessor, targetPosition))
			{
				return false;
			}

			// run through cleaning up diffs
			if (!ProcessWindowBuffer())
			{
				return false;
			}

			targetSize = Window.TargetWinSize;
			return true;
		}

		private bool InitWindowBuffer(VCDiffAccessor sourceAccessor, ulong targetPosition)
		{
			WindowBuffer = new Byte[Window.SourceSize + Window.TargetWinSize];
			if (Window.UsesSource || Window.UsesTarget)
			{
				sourceAccessor.Seek(Window.SourcePosition, SeekOrigin.Begin);
				if (!sourceAccessor.Read(ref WindowBuffer, 0, Window.SourceSize))
				{
					ErrorMessage = sourceAccessor.ErrorMessage;
					return false;
				}
			}
			TargetAccessor.Seek(targetPosition, SeekOrigin.Begin);
			if (!TargetAccessor.Read(ref WindowBuffer, Window.SourceSize, Window.TargetWinSize))
			{
				ErrorMessage = TargetAccessor.ErrorMessage;
				return false;
			}

			WindowHash = new VCDiffHash(ref WindowBuffer);

			Window.AddRunData  = new byte[Window.TargetWinSize * 2];
			Window.InstrData   = new byte[Window.TargetWinSize * 2];
			Window.CopyAddrData= new byte[Window.TargetWinSize * 4];
			return true;
		}

		private bool ProcessWindowBuffer()
		{
			bool   pendingAdd    = false;
			ulong  pendingAddPos = 0;
			byte[] key           = new byte[4];

			// compute the size of the window in bytes
			ulong winSize = (ulong)WindowBuffer.Length;

			// a quick hack to not bother looking for redundancies
			if (FastEncoderHack)
			{
				Array.ConstrainedCopy(WindowBuffer, (int)Window.SourceSize, Window.AddRunData, (int)Window.AddRunLength, (int)(winSize - Window.SourceSize));
				Window.DeltaLength        += winSize - Window.SourceSize;
				Window.AddRunLength       += winSize - Window.SourceSize;
				if (WriteInstruction(VCDiffCodeTable.Type.Add, (winSize - Window.SourceSize), 0) == false)
				{
					return false;
				}
				return true;
			}

			ulong i = 0;
			while (i < winSize)
			{
				ulong bestHashMatchAddress, bestHashMatchSize;

				// bytes remaining is less than 4 - drop to add-only case
				if (winSize - i < KeySize)
				{
					if (i < Window.SourceSize)
					{
						i = Window.SourceSize;
					}
					// copy remaining bytes to add/run data buffer
					for (ulong k = i; k < winSize; k++)
					{
						Window.AddRunData[Window.AddRunLength++] = WindowBuffer[k];
						Window.DeltaLength += 1;
					}

					// compute integer length to add
					ulong addInt = (pendingAdd ? winSize - pendingAddPos : winSize - i);
					if (WriteInstruction(VCDiffCodeTable.Type.Add, addInt, 0) == false)
					{
						return false;
					}
					break;
				}

				// extract 4-byte key
				key[0] = WindowBuffer[i + 0];
				key[1] = WindowBuffer[i + 1];
				key[2] = WindowBuffer[i + 2];
				key[3] = WindowBuffer[i + 3];
				// hash window buffer
				uint hashValue   = WindowHash.Hash(ref key);

				// compare contents of source (in hash) to target at the given positions
				if (i < Window.SourceSize)
				{
					// hash each position in the source part of the buffer
					WindowHash.Add(hashValue, i);
					i += 1;
				}
				else if (key[0] == key[1] && key[1] == key[2] && key[2] == key[3])
				{
					// we've got a run, yippee!
					ulong runLength = 4;
					if (pendingAdd)
					{
						pendingAdd = false;  // reset the pending add flag as we output pending adds as necessary
						if (!WriteInstruction(VCDiffCodeTable.Type.Add, (i - pendingAddPos), 0))
						{
							return false;
						}
					}

					while (i + runLength < winSize && WindowBuffer[i + runLength] == key[0])
					{
						runLength += 1;
					}

					if (!WriteInstruction(VCDiffCodeTable.Type.Run, runLength, 0))
					{
						return false;
					}
					Window.AddRunData[Window.AddRunLength++] = key[0];
					Window.DeltaLength += 1;

					i += runLength;
				}
				else if (WindowHash.FindMatch(hashValue, i, out bestHashMatchAddress, out bestHashMatchSize) && bestHashMatchSize >= KeySize)
				{
					ulong addr = bestHashMatchAddress;
					uint  encodedSize;
					byte  bestMode = 0;

					if (pendingAdd)
					{
						pendingAdd = false;  // reset the pending add flag as we output pending adds as necessary
						// output all additions up until our copy
						if (!WriteInstruction(VCDiffCodeTable.Type.Add, (i - pendingAddPos), 0))
						{
							return false;
						}
					}

					// write copy
					if (!CodeTable.CheckCache(bestHashMatchAddress, out bestMode, out addr))
					{
						if ((i - bestHashMatchAddress) < bestHashMatchAddress)
						{
							bestMode = CodeTable.HereMode;
							addr     = i - bestHashMatchAddress;
						}
						else
						{
							bestMode = CodeTable.SelfMode;
							addr     = bestHashMatchAddress;
						}
					}
					if (!WriteInstruction(VCDiffCodeTable.Type.Copy, bestHashMatchSize, bestMode))
					{
						return false;
					}
					// write copy parameters
					if (bestMode < CodeTable.NearSize + 2)
					{
						VCDiffUtil.EncodeNumber(addr, out encodedSize, Window.CopyAddrData, Window.CopyAddrLength);
						Window.CopyAddrLength += encodedSize;
						Window.DeltaLength += encodedSize;
					}
					else
					{
						Window.CopyAddrData[Window.CopyAddrLength++] = (byte)addr;
						Window.DeltaLength += 1;
					}
					CodeTable.UpdateCache(bestHashMatchAddress);

					// hash the start position of the copy
					WindowHash.Add(hashValue, i);
					i += bestHashMatchSize;
				}
				else
				{
					// write a byte into the add/run data buffer for later flushing
					WindowHash.Add(hashValue, i);
					if (!pendingAdd)
					{
						pendingAdd = true;
						pendingAddPos = i;
					}
					Window.AddRunData[Window.AddRunLength++] = WindowBuffer[i];
					Window.DeltaLength += 1;
					i += 1;
				}
			}

			return true;
		}

		private bool WriteInstruction(VCDiffCodeTable.Type type, ulong size, byte mode)
		{
			bool   found            = false;
			uint   instruction      =  0;
			uint   encodedSize;

			// check if we can squash this instruction with the last instruction
			if (SquashInstruction(type, size, mode))
			{
				return true;
			}

			// search only range of codes that contain this instruction and the right size and mode
			if (size <= VCDiffCodeTable.MaxSize[(byte)type])
			{
				uint startRange = VCDiffCodeTable.StartSearch[(byte)((byte)type+mode)];
				uint endRange   = startRange + VCDiffCodeTable.SearchLength[(byte)type];

				for (uint i = startRange; i < endRange; i++)
				{
					if (CodeTable.Type1[i] == ((byte)type) &&
						CodeTable.Size1[i] == size         &&
						CodeTable.Mode1[i] == mode         &&
						CodeTable.Type2[i] == 0) // only single instructions - no double instrs
					{
						instruction = i;
						found       = true;
						break;
					}
				}
			}

			// if we don't find an appropriate single instruction, encode with generic (size = 0) instr
			if (!found)
			{
				instruction = VCDiffCodeTable.UnsizedInstruction[(byte)((byte)type + mode)];
				found       = true;
			}

			// write raw instruction byte
			LastInstructionPointer                      = Window.InstrLength;
			Window.InstrData[Window.InstrLength++]      = (byte)instruction;
			Window.DeltaLength += 1;

			// instruction did not specify size - encode as integer
			if (CodeTable.Size1[instruction] == 0)
			{
				VCDiffUtil.EncodeNumber(size, out encodedSize, Window.InstrData, Window.InstrLength);
				Window.InstrLength += encodedSize;
				Window.DeltaLength += encodedSize;
			}

			return true;
		}

		// squash 2 instructions into one iff:
		// 1. there's an instruction before this one or we'll just write the instruction
		// 2. the last instruction has no second operation
		// 3. the last instruction's size and mode fit in the "type"
		// 4. the new instruction's size and mode fit in the "type"
		// at this point there always be enough space in the instructions buffer
		private bool SquashInstruction(VCDiffCodeTable.Type type, ulong size, byte mode)
		{
			if (Window.InstrLength == 0)
			{
				return false;
			}

			byte lastInstruction = Window.InstrData[LastInstructionPointer];

			// the last instruction can't have a second operation in the code table
			if (CodeTable.Type2[lastInstruction] != 0)
			{
				return false;
			}
			byte lastType = CodeTable.Type1[lastInstruction];
			byte lastSize = CodeTable.Size1[lastInstruction];
			byte lastMode = CodeTable.Mode1[lastInstruction];
			// both sizes must be small enough to fit a squashed instruction
			if (lastSize <= VCDiffCodeTable.SquashLastSize[lastType] && size <= VCDiffCodeTable.SquashNextSize[(byte)type])
			{
				// search only range of codes that contain these instructions and the right size and mode
				byte   squashedInstruction = 0;
				uint startRange = VCDiffCodeTable.SquashStartSearch[(byte)((byte)type+mode)];
				uint endRange   = startRange + VCDiffCodeTable.SquashSearchLength[(byte)type];
				bool found      = false;

				for (uint i = startRange; i < endRange; i++)
				{
					if (CodeTable.Type1[i] == lastType &&
						CodeTable.Size1[i] == lastSize &&
						CodeTable.Mode1[i] == lastMode &&
						CodeTable.Type2[i] == ((byte)type) &&
						CodeTable.Size2[i] == size &&
						CodeTable.Mode2[i] == mode)
					{
						squashedInstruction = (byte)i;
						found               = true;
						break;
					}
				}
				// found a match - squash away
				if (found)
				{
					// we always set the instrucion to the last instruction
					Window.InstrData[Window.InstrLength - 1] = squashedInstruction;
					return true;
				}
			}
			return false;
		}

	}
}
