/*
 * Reads a network-adapter value for the surrounding licensing code and provides unsigned multiword
 * arithmetic for it. GetMacAddress asks the IP helper library for adapter data, reads the first
 * record into ProcessInfo and formats its Digest bytes into a string, falling back to an empty
 * string when the call fails. DiskSerialReader only declares the Kernel32 entry points for opening
 * a device, sending it a control code and closing the handle. BigNumOps treats each BigNumber as a
 * little-endian array of 32-bit words (words[0] least significant) with its own length, and passes
 * most results through Normalize. DivRem builds on Compare, the small-divisor helpers and the
 * shift operators, and ModInverse chains DivRem with a ModularReducer.
 */
using System;
using System.Runtime.InteropServices;

namespace Licensing
{
	internal sealed partial class LegacyCollections
	{
		internal class MacAddressProvider
		{
			/// <summary>
			/// The size is passed by reference so the native call can write back the buffer size it
			/// needs.
			/// </summary>
			[DllImport("iphlpapi.dll", EntryPoint = "GetAdaptersInfo", CharSet = CharSet.Ansi)]
			public static extern int GetAdaptersInfo(nint adapterInfo, ref long size);

			internal static string GetMacAddress()
			{
				string result = string.Empty;
				try
				{
					// Starts with room for one ProcessInfo record; a larger adapter list makes the
					// first call report a bigger size instead of filling the buffer.
					long size = (long)Marshal.SizeOf(typeof(ProcessInfo));
					nint buffer = Marshal.AllocHGlobal(new IntPtr(size));
					int status = GetAdaptersInfo(buffer, ref size);
					// Status 111 is the only result that triggers a single resize and retry, using
					// the size the first call wrote back; any other nonzero status goes to the
					// branch that frees the buffer and leaves result empty.
					bool needsResize = status == 111;
					if (needsResize)
					{
						buffer = Marshal.ReAllocHGlobal(buffer, new IntPtr(size));
						status = GetAdaptersInfo(buffer, ref size);
					}
					bool succeeded = status == 0;
					if (succeeded)
					{
						// Only the first record at the start of the buffer is read. DigestLength
						// sets how many Digest bytes are formatted, each with a format string from
						// the string table, appended in order.
						ProcessInfo processInfo = (ProcessInfo)Marshal.PtrToStructure(buffer, typeof(ProcessInfo));
						for (int i = 0; i < (long)(ulong)processInfo.DigestLength; i++)
						{
							result += processInfo.Digest[i].ToString(StringResources.StringLookup.GetString(2710));
						}
						Marshal.FreeHGlobal(buffer);
					}
					else
					{
						Marshal.FreeHGlobal(buffer);
					}
				}
				catch
				{
				}
				// The empty catch swallows any exception, so the caller gets whatever was appended
				// before it, possibly nothing.
				bool isEmpty = result == string.Empty;
				if (isEmpty)
				{
					result = "";
				}
				return result;
			}
		}

		internal partial class DiskSerialReader
		{
			/// <summary>
			/// Only DeviceIoControl records the last Win32 error. A handle opened with CreateFile
			/// must be released with CloseHandle by whoever opened it.
			/// </summary>
			[DllImport("Kernel32.dll", EntryPoint = "CreateFile", SetLastError = false)]
			private static extern nint CreateFile(string fileName, uint desiredAccess, int shareMode, nint securityAttributes, int creationDisposition, int flagsAndAttributes, nint templateFile);

			[DllImport("Kernel32.dll", EntryPoint = "CloseHandle", SetLastError = false)]
			private static extern bool CloseHandle(nint handle);

			[DllImport("Kernel32.dll", EntryPoint = "DeviceIoControl", SetLastError = true)]
			[return: MarshalAs(UnmanagedType.Bool)]
			internal static extern bool DeviceIoControl(nint device, uint ioControlCode, nint inBuffer, uint inBufferSize, [Out] nint outBuffer, uint outBufferSize, ref uint bytesReturned, nint overlapped);
		}

		private sealed partial class BigNumOps
		{
			/// <summary>
			/// Adds addend into target, writing every digit into target.words, so that array needs
			/// room for the longer operand plus one carry word. array/num2 refer to the longer
			/// operand and array2/num to the shorter one. The do-while runs at least once, so both
			/// operands need at least one word.
			/// </summary>
			public static void AddInPlace(BigNumber target, BigNumber addend)
			{
				uint[] array;
				uint[] array2;
				uint num;
				uint num2;
				bool swapped = false;
				if (target.length < addend.length)
				{
					swapped = true;
					array = addend.words;
					num2 = addend.length;
					array2 = target.words;
					num = target.length;
				}
				else
				{
					array = target.words;
					num2 = target.length;
					array2 = addend.words;
					num = addend.length;
				}
				uint num3 = 0U;
				uint[] array3 = target.words;
				ulong num4 = 0UL;
				do
				{
					num4 += (ulong)array[(int)num3] + (ulong)array2[(int)num3];
					array3[(int)num3] = (uint)num4;
					num4 >>= 32;
					num3 += 1U;
				}
				while (num3 < num);
				// A leftover carry ripples through the longer operand's upper words, and flag
				// stays true while an incremented word wraps to zero. Example: {0xFFFFFFFF,
				// 0xFFFFFFFF} plus {1} leaves 0 and a carry, then word 1 wraps to 0, so 1 is
				// stored at index 2 and length becomes 3.
				bool flag = num4 != 0UL;
				if (flag)
				{
					bool flag2 = num3 < num2;
					if (flag2)
					{
						uint num5;
						do
						{
							flag = ((array3[(int)num3] = array[(int)num3] + 1U) == 0U);
							num5 = num3 + 1U;
							num3 = num5;
						}
						while (num5 < num2 && flag);
					}
					if (flag)
					{
						array3[(int)num3] = 1U;
						target.length = ++num3;
						return;
					}
				}
				// When the operands were swapped, target's own array held the shorter value, so
				// the addend's remaining upper words are copied across.
				if (swapped && num3 < num2 - 1U)
				{
					uint num6;
					do
					{
						array3[(int)num3] = array[(int)num3];
						num6 = num3 + 1U;
						num3 = num6;
					}
					while (num6 < num2);
				}
				target.length = num2 + 1U;
				target.Normalize();
			}

			/// <summary>
			/// Compares magnitudes only and returns Negative, Zero or Positive for left below,
			/// equal to or above right. Leading zero words are skipped first, so a shorter trimmed
			/// length decides at once. Example: {5, 2} against {7, 1} has equal lengths and top
			/// words 2 &gt; 1, so the result is Positive.
			/// </summary>
			public static SeedMarker Compare(BigNumber left, BigNumber right)
			{
				uint num = left.length;
				uint num2 = right.length;
				while (num > 0U && left.words[(int)(num - 1U)] == 0U)
				{
					num -= 1U;
				}
				while (num2 > 0U && right.words[(int)(num2 - 1U)] == 0U)
				{
					num2 -= 1U;
				}
				bool flag = num == 0U && num2 == 0U;
				SeedMarker result;
				if (flag)
				{
					result = SeedMarker.Zero;
				}
				else
				{
					bool flag2 = num < num2;
					if (flag2)
					{
						result = SeedMarker.Negative;
					}
					else
					{
						bool flag3 = num > num2;
						if (flag3)
						{
							result = SeedMarker.Positive;
						}
						else
						{
							uint num3 = num - 1U;
							// The scan stops at index 0, so the lowest word is still compared when
							// every higher word matched.
							while (num3 > 0U && left.words[(int)num3] == right.words[(int)num3])
							{
								num3 -= 1U;
							}
							bool flag4 = left.words[(int)num3] < right.words[(int)num3];
							if (flag4)
							{
								result = SeedMarker.Negative;
							}
							else
							{
								bool flag5 = left.words[(int)num3] > right.words[(int)num3];
								if (flag5)
								{
									result = SeedMarker.Positive;
								}
								else
								{
									result = SeedMarker.Zero;
								}
							}
						}
					}
				}
				return result;
			}

			/// <summary>
			/// Long division from the top word down. The running remainder is shifted up 32 bits
			/// and joined with the next word. It fits in a ulong because it stays below divisor.
			/// The quotient overwrites value's words and the final remainder is returned. Example:
			/// {0, 1} (2^32) divided by 3 gives 0 remainder 1 at the top, then 4294967296 / 3 =
			/// 1431655765 remainder 1. A zero divisor throws DivideByZeroException.
			/// </summary>
			public static uint DivideInPlaceBySmall(BigNumber value, uint divisor)
			{
				ulong num = 0UL;
				uint num2 = value.length;
				while (num2-- > 0U)
				{
					num <<= 32;
					num |= (ulong)value.words[(int)num2];
					value.words[(int)num2] = (uint)(num / (ulong)divisor);
					num %= (ulong)divisor;
				}
				value.Normalize();
				return (uint)num;
			}

			/// <summary>
			/// Same walk as DivideInPlaceBySmall, but it keeps only the remainder and leaves value
			/// unchanged.
			/// </summary>
			public static uint RemainderBySmall(BigNumber value, uint divisor)
			{
				ulong num = 0UL;
				uint num2 = value.length;
				while (num2-- > 0U)
				{
					num <<= 32;
					num |= (ulong)value.words[(int)num2];
					num %= (ulong)divisor;
				}
				return (uint)num;
			}

			/// <summary>
			/// Same walk, but the quotient goes into a new BigNumber of value's length and value is
			/// left unchanged.
			/// </summary>
			public static BigNumber DivideBySmall(BigNumber value, uint divisor)
			{
				BigNumber quotient = new BigNumber(SeedMarker.Positive, value.length);
				ulong num = 0UL;
				uint num2 = value.length;
				while (num2-- > 0U)
				{
					num <<= 32;
					num |= (ulong)value.words[(int)num2];
					quotient.words[(int)num2] = (uint)(num / (ulong)divisor);
					num %= (ulong)divisor;
				}
				quotient.Normalize();
				return quotient;
			}

			/// <summary>
			/// Returns {quotient, remainder}, with the remainder converted from the final uint.
			/// </summary>
			public static BigNumber[] DivRemBySmall(BigNumber value, uint divisor)
			{
				BigNumber quotient = new BigNumber(SeedMarker.Positive, value.length);
				ulong num = 0UL;
				uint num2 = value.length;
				while (num2-- > 0U)
				{
					num <<= 32;
					num |= (ulong)value.words[(int)num2];
					quotient.words[(int)num2] = (uint)(num / (ulong)divisor);
					num %= (ulong)divisor;
				}
				quotient.Normalize();
				BigNumber remainder = (BigNumber)((uint)num);
				return new BigNumber[]
				{
					quotient,
					remainder
				};
			}

			/// <summary>
			/// Returns {quotient, remainder}. If the dividend is below the divisor, the result is 0
			/// and a copy of the dividend. Both inputs are normalized in place before dividing. A
			/// one-word divisor goes to DivRemBySmall. Otherwise schoolbook long division runs with
			/// both operands shifted until the divisor's top bit is set.
			/// </summary>
			public static BigNumber[] DivRem(BigNumber dividend, BigNumber divisor)
			{
				bool flag = LegacyCollections.BigNumOps.Compare(dividend, divisor) == SeedMarker.Negative;
				BigNumber[] result;
				if (flag)
				{
					result = new BigNumber[]
					{
						(BigNumber)0,
						new BigNumber(dividend)
					};
				}
				else
				{
					dividend.Normalize();
					divisor.Normalize();
					bool flag2 = divisor.length == 1U;
					if (flag2)
					{
						result = LegacyCollections.BigNumOps.DivRemBySmall(dividend, divisor.words[0]);
					}
					else
					{
						uint num = dividend.length + 1U;
						int num2 = (int)divisor.length + 1;
						uint num3 = 2147483648U;
						uint num4 = divisor.words[(int)(divisor.length - 1U)];
						int num5 = 0;
						int num6 = (int)(dividend.length - divisor.length);
						// num5 counts the leading zero bits of the divisor's top word; for example
						// 0x00010000 gives 15.
						while (num3 != 0U && (num4 & num3) == 0U)
						{
							num5++;
							num3 >>= 1;
						}
						BigNumber quotient = new BigNumber(SeedMarker.Positive, dividend.length - divisor.length + 1U);
						// Shifting both operands by the same amount leaves the quotient unchanged,
						// so only the remainder is shifted back at the end. ShiftLeft allocates
						// one extra word, which gives the remainder the top word the first digit
						// step reads.
						BigNumber remainder = dividend << num5;
						uint[] remainderWords = remainder.words;
						divisor <<= num5;
						// num7 is the number of quotient digits to produce, and num8 indexes the
						// current top word of the remainder window.
						int num7 = (int)(num - divisor.length);
						int num8 = (int)num - 1;
						uint num9 = divisor.words[(int)(divisor.length - 1U)];
						ulong num10 = (ulong)divisor.words[(int)(divisor.length - 2U)];
						while (num7 > 0)
						{
							// Estimates the digit from the top two remainder words over the
							// divisor's top word. The inner loop lowers the estimate while it
							// equals 2^32 or its product with the second divisor word exceeds the
							// partial remainder extended by the third remainder word, and stops
							// once that partial remainder reaches 2^32.
							ulong num11 = ((ulong)remainderWords[num8] << 32) + (ulong)remainderWords[num8 - 1];
							ulong num12 = num11 / (ulong)num9;
							ulong num13 = num11 % (ulong)num9;
							bool flag3;
							do
							{
								flag3 = (num12 != 4294967296UL && num12 * num10 <= (num13 << 32) + (ulong)remainderWords[num8 - 2]);
								if (flag3)
								{
									break;
								}
								num12 -= 1UL;
								num13 += (ulong)num9;
							}
							while (num13 < 4294967296UL);
							// Subtracts digit times divisor from the window starting at num15.
							// num16 carries the high product word plus one more whenever a
							// subtraction wraps, detected by the word growing.
							uint num14 = 0U;
							int num15 = num8 - num2 + 1;
							ulong num16 = 0UL;
							uint num17 = (uint)num12;
							do
							{
								num16 += (ulong)divisor.words[(int)num14] * (ulong)num17;
								uint num18 = remainderWords[num15];
								remainderWords[num15] -= (uint)num16;
								num16 >>= 32;
								bool flag4 = remainderWords[num15] > num18;
								if (flag4)
								{
									num16 += 1UL;
								}
								num14 += 1U;
								num15++;
							}
							while ((long)(ulong)num14 < (long)num2);
							num15 = num8 - num2 + 1;
							num14 = 0U;
							// A leftover borrow means the digit was one too large, so it is
							// decremented and the divisor is added back once; the final carry of
							// that addition is dropped.
							bool flag5 = num16 != 0UL;
							if (flag5)
							{
								num17 -= 1U;
								ulong num19 = 0UL;
								do
								{
									num19 = (ulong)remainderWords[num15] + (ulong)divisor.words[(int)num14] + num19;
									remainderWords[num15] = (uint)num19;
									num19 >>= 32;
									num14 += 1U;
									num15++;
								}
								while ((long)(ulong)num14 < (long)num2);
							}
							// Digits are stored from the highest quotient index downward, one per
							// step.
							quotient.words[num6--] = num17;
							num8--;
							num7--;
						}
						quotient.Normalize();
						remainder.Normalize();
						BigNumber[] array = new BigNumber[]
						{
							quotient,
							remainder
						};
						bool flag6 = num5 != 0;
						if (flag6)
						{
							BigNumber[] array2 = array;
							array2[1] = array2[1] >> num5;
						}
						result = array;
					}
				}
				return result;
			}

			/// <summary>
			/// Returns a new value shifted left by shift bits, allocated with one spare word; a
			/// shift of 0 returns a copy with that spare word. shift &gt;&gt; 5 gives whole words
			/// and shift &amp; 31 gives bits. Example: a shift of 36 moves one word and 4 bits, so
			/// 0xF0000001 becomes 0x00000010 and spills 0xF into the next word.
			/// </summary>
			public static BigNumber ShiftLeft(BigNumber value, int shift)
			{
				bool flag = shift == 0;
				BigNumber result;
				if (flag)
				{
					result = new BigNumber(value, value.length + 1U);
				}
				else
				{
					int num = shift >> 5;
					shift &= 31;
					BigNumber shifted = new BigNumber(SeedMarker.Positive, value.length + 1U + (uint)num);
					uint num2 = 0U;
					uint length = value.length;
					bool flag2 = shift != 0;
					if (flag2)
					{
						uint num3;
						uint num4 = 0U;
						while (num2 < length)
						{
							num3 = value.words[(int)num2];
							shifted.words[(int)((long)(ulong)num2 + (long)num)] = (num3 << shift | num4);
							num4 = num3 >> 32 - shift;
							num2 += 1U;
						}
						shifted.words[(int)((long)(ulong)num2 + (long)num)] = num4;
					}
					else
					{
						while (num2 < length)
						{
							shifted.words[(int)((long)(ulong)num2 + (long)num)] = value.words[(int)num2];
							num2 += 1U;
						}
					}
					shifted.Normalize();
					result = shifted;
				}
				return result;
			}

			/// <summary>
			/// Returns a new value shifted right. Each output word takes its source word's bits
			/// moved down plus the low bits of the next higher word, walking from the top. The raw
			/// shift gives the same result as its low five bits because C# masks uint shift counts,
			/// so 36 acts as 4 and 32 - 36 acts as 28.
			/// </summary>
			public static BigNumber ShiftRight(BigNumber value, int shift)
			{
				bool flag = shift == 0;
				BigNumber result;
				if (flag)
				{
					result = new BigNumber(value);
				}
				else
				{
					int num = shift >> 5;
					int num2 = shift & 31;
					BigNumber shifted = new BigNumber(SeedMarker.Positive, value.length - (uint)num + 1U);
					uint num3 = (uint)(shifted.words.Length - 1);
					bool flag2 = num2 != 0;
					if (flag2)
					{
						uint num4;
						uint num5 = 0U;
						while (num3-- > 0U)
						{
							num4 = value.words[(int)((long)(ulong)num3 + (long)num)];
							shifted.words[(int)num3] = (num4 >> shift | num5);
							num5 = num4 << 32 - shift;
						}
					}
					else
					{
						while (num3-- > 0U)
						{
							shifted.words[(int)num3] = value.words[(int)((long)(ulong)num3 + (long)num)];
						}
					}
					shifted.Normalize();
					result = shifted;
				}
				return result;
			}

			/// <summary>
			/// Returns a new value with one extra word for the final carry; the do-while needs
			/// value to have at least one word.
			/// </summary>
			public static BigNumber MultiplyBySmall(BigNumber value, uint multiplier)
			{
				BigNumber product = new BigNumber(SeedMarker.Positive, value.length + 1U);
				uint num = 0U;
				ulong num2 = 0UL;
				uint num3;
				do
				{
					num2 += (ulong)value.words[(int)num] * (ulong)multiplier;
					product.words[(int)num] = (uint)num2;
					num2 >>= 32;
					num3 = num + 1U;
					num = num3;
				}
				while (num3 < value.length);
				product.words[(int)num] = (uint)num2;
				product.Normalize();
				return product;
			}

			/// <summary>
			/// Adds the product of the source range and the multiplier range into destination, one
			/// row per source word. Each row starts one word further along and skips zero source
			/// words. num holds product plus existing word plus carry, at most 2^64 - 1. Each row's
			/// final carry is stored rather than added into a word no earlier row wrote, so
			/// destination must start zeroed.
			/// </summary>
			public unsafe static void MultiplyAccumulate(uint[] source, uint sourceOffset, uint sourceLength, uint[] multiplier, uint multiplierOffset, uint multiplierLength, uint[] destination, uint destinationOffset)
			{
				fixed (uint* sourceStart = source, multiplierStart = multiplier, destinationStart = destination)
				{
					uint* ptr = sourceStart + sourceOffset;
					uint* ptrEnd = ptr + sourceLength;
					uint* ptr2 = multiplierStart + multiplierOffset;
					uint* ptr2End = ptr2 + multiplierLength;
					uint* ptr3 = destinationStart + destinationOffset;
					while (ptr < ptrEnd)
					{
						bool flag = *ptr != 0U;
						if (flag)
						{
							ulong num = 0UL;
							uint* ptr4 = ptr3;
							for (uint* ptr5 = ptr2; ptr5 < ptr2End; ptr5++, ptr4++)
							{
								num += (ulong)(*ptr) * (ulong)(*ptr5) + (ulong)(*ptr4);
								*ptr4 = (uint)num;
								num >>= 32;
							}
							bool flag2 = num != 0UL;
							if (flag2)
							{
								*ptr4 = (uint)num;
							}
						}
						ptr++;
						ptr3++;
					}
				}
			}

			/// <summary>
			/// Same row-by-row multiply-add, but writes stop at destinationLength words, so product
			/// words or carries past that end are dropped and only the low part is kept.
			/// </summary>
			public unsafe static void MultiplyAccumulateRange(uint[] source, int sourceOffset, int sourceLength, uint[] multiplier, int multiplierOffset, int multiplierLength, uint[] destination, int destinationOffset, int destinationLength)
			{
				fixed (uint* sourceStart = source, multiplierStart = multiplier, destinationStart = destination)
				{
					uint* ptr = sourceStart + sourceOffset;
					uint* ptrEnd = ptr + sourceLength;
					uint* ptr2 = multiplierStart + multiplierOffset;
					uint* ptr2End = ptr2 + multiplierLength;
					uint* ptr3 = destinationStart + destinationOffset;
					uint* ptr3End = ptr3 + destinationLength;
					while (ptr < ptrEnd)
					{
						bool flag = *ptr != 0U;
						if (flag)
						{
							ulong num = 0UL;
							uint* ptr4 = ptr3;
							uint* ptr5 = ptr2;
							while (ptr5 < ptr2End && ptr4 < ptr3End)
							{
								num += (ulong)(*ptr) * (ulong)(*ptr5) + (ulong)(*ptr4);
								*ptr4 = (uint)num;
								num >>= 32;
								ptr5++;
								ptr4++;
							}
							bool flag2 = num != 0UL;
							if (flag2)
							{
								bool flag3 = ptr4 < ptr3End;
								if (flag3)
								{
									*ptr4 = (uint)num;
								}
							}
						}
						ptr++;
						ptr3++;
					}
				}
			}

			/// <summary>
			/// Squares value by swapping arrays: workspace's array becomes value.words and receives
			/// the square, and the old words array is handed back through workspace. The new array
			/// is cleared first and must hold at least 2 × length words. The first pass sums the
			/// cross products a[i]·a[j] for j &gt; i at index i + j, for example starting a[0]·a[1]
			/// at index 1.
			/// </summary>
			public unsafe static void SquareInto(BigNumber value, ref uint[] workspace)
			{
				uint[] array = workspace;
				workspace = value.words;
				uint[] array2 = value.words;
				uint length = value.length;
				value.words = array;
				fixed (uint* source = array2, target = array)
				{
					uint* targetEnd = target + array.Length;
					for (uint* ptr = target; ptr < targetEnd; ptr++)
					{
						*ptr = 0U;
					}
					uint* ptr2 = source;
					uint* ptr3 = target;
					uint num = 0U;
					while (num < length)
					{
						bool flag = *ptr2 != 0U;
						if (flag)
						{
							ulong num2 = 0UL;
							uint num3 = *ptr2;
							uint* ptr4 = ptr2 + 1;
							uint* ptr5 = ptr3 + 2U * num + 1;
							uint num4 = num + 1U;
							while (num4 < length)
							{
								num2 += (ulong)num3 * (ulong)(*ptr4) + (ulong)(*ptr5);
								*ptr5 = (uint)num2;
								num2 >>= 32;
								num4++;
								ptr5++;
								ptr4++;
							}
							bool flag2 = num2 != 0UL;
							if (flag2)
							{
								*ptr5 = (uint)num2;
							}
						}
						num++;
						ptr2++;
					}
					// Doubling the cross-product sum with a one-bit left shift over every word
					// gives 2·Σa[i]a[j].
					ptr3 = target;
					uint num5;
					uint num6 = 0U;
					for (; ptr3 < targetEnd; ptr3++)
					{
						num5 = *ptr3;
						*ptr3 = (num5 << 1 | num6);
						num6 = num5 >> 31;
					}
					bool flag3 = num6 != 0U;
					if (flag3)
					{
						*ptr3 = num6;
					}
					// Each square a[i]² is added at index 2i, and any carry out of index 2i + 1
					// ripples upward until a word stops wrapping to zero.
					ptr2 = source;
					ptr3 = target;
					uint* sourceEnd = ptr2 + length;
					while (ptr2 < sourceEnd)
					{
						ulong num7 = (ulong)(*ptr2) * (ulong)(*ptr2) + (ulong)(*ptr3);
						*ptr3 = (uint)num7;
						num7 >>= 32;
						ptr3++;
						*ptr3 += (uint)num7;
						bool flag4 = *ptr3 < (uint)num7;
						if (flag4)
						{
							uint* ptr6 = ptr3;
							ptr6++;
							*ptr6 += 1U;
							while (*ptr6++ == 0U)
							{
								*ptr6 += 1U;
							}
						}
						ptr2++;
						ptr3++;
					}
					// The length doubles, then leading zero words are trimmed while keeping at
					// least one word.
					value.length <<= 1;
					while (target[value.length - 1U] == 0U && value.length > 1U)
					{
						value.length -= 1U;
					}
				}
			}

			/// <summary>
			/// Runs Euclid's algorithm with % until the current value fits in one word, then
			/// finishes with binary GCD on 32-bit words. Example: 12 and 18 skip the loop, giving
			/// num = 12 and num2 = 18 % 12 = 6. One shared factor of two leaves 6 and 3 with num3 =
			/// 1, and the loop ends with 3, so the result is 3 &lt;&lt; 1 = 6.
			/// </summary>
			public static BigNumber Gcd(BigNumber left, BigNumber right)
			{
				BigNumber current = left;
				BigNumber previous = right;
				BigNumber result = previous;
				while (current.length > 1U)
				{
					result = current;
					current = previous % current;
					previous = result;
				}
				// A zero remainder means the last divisor, held in result, is the GCD; when left
				// is zero this returns right.
				bool isZero = current == 0U;
				if (isZero)
				{
					return result;
				}
				uint num = current.words[0];
				uint num2 = previous % num;
				int num3 = 0;
				while (((num2 | num) & 1U) == 0U)
				{
					num2 >>= 1;
					num >>= 1;
					num3++;
				}
				while (num2 != 0U)
				{
					while ((num2 & 1U) == 0U)
					{
						num2 >>= 1;
					}
					while ((num & 1U) == 0U)
					{
						num >>= 1;
					}
					bool flag = num2 >= num;
					if (flag)
					{
						num2 = num2 - num >> 1;
					}
					else
					{
						num = num - num2 >> 1;
					}
				}
				return (BigNumber)(num << num3);
			}

			/// <summary>
			/// Extended Euclid on uint values, with coefficients kept non-negative and alternating
			/// in sign. It returns num4 when num2 reaches 1, modulus - num3 when num reaches 1, and
			/// 0 when no inverse exists. Example: 3 mod 7 gives num3 = 7 / 3 × 1 = 2 and num = 1,
			/// so 7 - 2 = 5, and 3 × 5 = 15 ≡ 1.
			/// </summary>
			public static uint ModInverseSmall(BigNumber value, uint modulus)
			{
				uint num = modulus;
				uint num2 = value % modulus;
				uint num3 = 0U;
				uint num4 = 1U;
				while (num2 != 0U)
				{
					bool flag = num2 == 1U;
					if (flag)
					{
						return num4;
					}
					num3 += num / num2 * num4;
					num %= num2;
					bool flag2 = num == 0U;
					if (flag2)
					{
						break;
					}
					bool flag3 = num == 1U;
					if (flag3)
					{
						return modulus - num3;
					}
					num4 += num2 / num * num3;
					num2 %= num;
				}
				return 0U;
			}

			/// <summary>
			/// Extended Euclid over BigNumber. array holds the last two coefficients, array2 the
			/// last two quotients and array3 the last two remainders. Each coefficient is array[0]
			/// minus array[1] times the quotient from two steps back, computed through
			/// reducer.Difference. Coefficient updates start only after two divisions, so one
			/// pending update is applied after the loop.
			/// </summary>
			public static BigNumber ModInverse(BigNumber value, BigNumber modulus)
			{
				bool flag = modulus.length == 1U;
				if (flag)
				{
					return (BigNumber)LegacyCollections.BigNumOps.ModInverseSmall(value, modulus.words[0]);
				}
				BigNumber[] array = new BigNumber[]
				{
					(BigNumber)0,
					(BigNumber)1
				};
				BigNumber[] array2 = new BigNumber[2];
				BigNumber[] array3 = new BigNumber[]
				{
					(BigNumber)0,
					(BigNumber)0
				};
				int num = 0;
				BigNumber dividend = modulus;
				BigNumber divisor = value;
				ModularReducer reducer = new ModularReducer(modulus);
				while (divisor != 0U)
				{
					bool flag2 = num > 1;
					if (flag2)
					{
						BigNumber difference = reducer.Difference(array[0], array[1] * array2[0]);
						array[0] = array[1];
						array[1] = difference;
					}
					BigNumber[] array4 = LegacyCollections.BigNumOps.DivRem(dividend, divisor);
					array2[0] = array2[1];
					array2[1] = array4[0];
					array3[0] = array3[1];
					array3[1] = array4[1];
					dividend = divisor;
					divisor = array4[1];
					num++;
				}
				// When the loop ends, array3[0] is the last nonzero remainder, the GCD; anything
				// other than 1 means no inverse exists, so an exception is thrown.
				bool flag3 = array3[0] != 1U;
				if (flag3)
				{
					throw new ArithmeticException(StringResources.StringLookup.GetString(4192));
				}
				return reducer.Difference(array[0], array[1] * array2[0]);
			}
		}
	}
}
