/*
 * Reads a disk serial string, manages a key pair made of 32 key bytes plus RSA XML, computes
 * table-driven CRC-32 checksums, and parses line-based settings and sectioned configuration text.
 * GetDiskSerialNumber tries up to sixteen numbered device paths and returns the first non-empty
 * serial, or a fixed fallback string. HashProvider keeps keyBytes, keyXml and a lazily created
 * CustomRsa in step, loading them from a file or string and writing them back out as base64 plus
 * XML. Crc32 must be initialized once before any checksum call, because its table is shared static
 * state. ConfigDocument drives a ConfigLexer token by token into sections and comments, and writes
 * them back through ConfigWriter.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
namespace Licensing
{
	internal sealed partial class LegacyCollections
	{
		internal partial class DiskSerialReader
		{
			/// <summary>
			/// Any exception, including one from marshalling, is swallowed and the method falls
			/// back to the string from lookup 4284. Reaching the end of the sixteen tries with no
			/// serial gives the same fallback.
			/// </summary>
			internal static string GetDiskSerialNumber()
			{
				try
				{
					for (int i = 0; i < 16; i++)
					{
						// The lookup string with the index appended, so i = 3 yields that prefix
						// followed by "3".
						string devicePath = StringResources.StringLookup.L3hoFlcqP6(4218) + i;
						IntPtr handle;
						if (Environment.OSVersion.Platform == PlatformID.Win32NT)
						{
							handle = DiskSerialReader.pcGpaJNgpk(devicePath, 0u, 3, IntPtr.Zero, 3, 0, IntPtr.Zero);
						}
						else
						{
							// On platforms other than Win32NT the same fixed path is used on every
							// pass, so all sixteen passes query one target.
							handle = DiskSerialReader.pcGpaJNgpk(StringResources.StringLookup.L3hoFlcqP6(4256), 0u, 0, IntPtr.Zero, 1, 0, IntPtr.Zero);
						}
						// A handle value of -1 means the call failed, so the query is skipped and
						// the loop moves to the next index.
						if (handle.ToInt32() != -1)
						{
							LegacyCollections.ModuleRecord query = default(LegacyCollections.ModuleRecord);
							query.Entry2 = LegacyCollections.StorageQueryType.PropertyStandardQuery;
							query.Info = LegacyCollections.StorageQueryId.StorageDeviceProperty;
							uint querySize = (uint)Marshal.SizeOf(typeof(LegacyCollections.ModuleRecord));
							IntPtr queryBuffer = Marshal.AllocHGlobal((int)querySize);
							// The struct is copied into unmanaged memory because DeviceIoControl
							// takes a raw input pointer and a size.
							Marshal.StructureToPtr(query, queryBuffer, true);
							IntPtr outputBuffer = Marshal.AllocHGlobal(1024);
							uint bytesReturned = 0u;
							if (DiskSerialReader.DeviceIoControl(handle, 2954240u, queryBuffer, querySize, outputBuffer, 1024u, ref bytesReturned, IntPtr.Zero))
							{
								LegacyCollections.FileHeader header = (LegacyCollections.FileHeader)Marshal.PtrToStructure(outputBuffer, typeof(LegacyCollections.FileHeader));
								long bufferAddress = outputBuffer.ToInt64();
								string serial = string.Empty;
								// header.Modified holds a byte offset from the start of
								// outputBuffer; zero means no serial was reported, so serial stays
								// empty.
								if (header.Modified != 0u)
								{
									// The address is the buffer base plus the offset, so an offset
									// of 40 reads an ANSI string starting 40 bytes into the
									// 1024-byte buffer.
									serial = Marshal.PtrToStringAnsi((IntPtr)(bufferAddress + (long)((ulong)header.Modified)));
								}
								if (serial != null && serial.Length > 0)
								{
									// Both buffers and the handle are released before the early
									// return, because the cleanup further down is skipped on this
									// path.
									Marshal.FreeHGlobal(outputBuffer);
									Marshal.FreeHGlobal(queryBuffer);
									DiskSerialReader.PSopqNsxF4(handle);
									return serial;
								}
							}
							Marshal.FreeHGlobal(outputBuffer);
							Marshal.FreeHGlobal(queryBuffer);
						}
						DiskSerialReader.PSopqNsxF4(handle);
					}
				}
				catch
				{
				}
				return StringResources.StringLookup.L3hoFlcqP6(4284);
			}
		}
		internal sealed class HashProvider
		{
			/// <summary>
			/// Created on demand by GetSigner if still null, so callers should read it through
			/// GetSigner.
			/// </summary>
			private LegacyCollections.CustomRsa signer;
			private byte[] keyBytes;
			private string keyXml;
			/// <summary>
			/// True only when the key came from a 32-byte file or a 96-digit string, that is, bytes
			/// without RSA XML.
			/// </summary>
			private bool isRaw;
			public HashProvider()
			{
				this.keyBytes = new byte[0];
				this.keyXml = "";
				try
				{
					// Starts with 32 random bytes and a fresh signer, so an object that is never
					// loaded still holds a usable key.
					RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
					this.keyBytes = new byte[32];
					rng.GetBytes(this.keyBytes);
					this.signer = new LegacyCollections.CustomRsa();
					this.isRaw = false;
				}
				catch
				{
				}
			}
			internal void LoadFromFile(string path)
			{
				try
				{
					Stream input = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
					BinaryReader binaryReader = new BinaryReader(input);
					bool loadedRaw = false;
					// A file of exactly 32 bytes is taken as raw key bytes; any other length is
					// read as text in base64|XML form.
					if (binaryReader.BaseStream.Length == 32L)
					{
						this.SetKeyBytes(new byte[binaryReader.BaseStream.Length]);
						this.SetKeyBytes(binaryReader.ReadBytes((int)binaryReader.BaseStream.Length));
						loadedRaw = true;
						this.isRaw = true;
					}
					binaryReader.Close();
					input.Close();
					if (!loadedRaw)
					{
						this.isRaw = false;
						using (StreamReader streamReader = new StreamReader(path))
						{
							string[] parts = streamReader.ReadLine().Split(new char[]
							{
								'|'
							});
							this.keyBytes = Convert.FromBase64String(parts[0]);
							this.keyXml = parts[1];
							this.signer = new LegacyCollections.CustomRsa();
							this.GetSigner().FromXmlString(this.keyXml);
							// Whenever the stored XML differs in length from the public-only
							// export, keyXml is replaced by the export that includes private
							// parameters.
							if (this.keyXml.Length != this.GetSigner().ToXmlString(false).Length)
							{
								this.keyXml = this.GetSigner().ToXmlString(true);
							}
						}
					}
				}
				catch
				{
				}
			}
			internal void SetKeyFromString(string key)
			{
				try
				{
					// Dispatch is by trimmed length. An empty string gives a fresh random key, 32
					// characters are used as bytes, and 96 characters are read as decimal triples;
					// anything else must be base64|XML.
					key = key.Trim();
					try
					{
						if (key == string.Empty || key.Length == 0)
						{
							RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
							this.keyBytes = new byte[32];
							rng.GetBytes(this.keyBytes);
							this.signer = new LegacyCollections.CustomRsa();
							this.isRaw = false;
						}
						else if (key.Length == 32)
						{
							this.keyBytes = new byte[32];
							for (int i = 0; i < 32; i++)
							{
								// Each char is cast to byte, keeping only its low 8 bits, so 'A'
								// becomes 65.
								this.keyBytes[i] = (byte)key.ToCharArray()[i];
							}
						}
						else if (key.Length == 96)
						{
							this.keyBytes = new byte[32];
							for (int i = 0; i < 32; i++)
							{
								// Every three digits form one byte, so "065066..." gives 65, 66
								// and so on. A triple above 255, such as "300", throws and lands
								// in the fallback below.
								this.keyBytes[i] = Convert.ToByte(key.Substring(i * 3, 3));
							}
							this.isRaw = true;
						}
						else
						{
							this.isRaw = false;
							string[] parts = key.Split(new char[]
							{
								'|'
							});
							this.keyBytes = Convert.FromBase64String(parts[0]);
							this.keyXml = parts[1];
							this.signer = new LegacyCollections.CustomRsa();
							this.GetSigner().FromXmlString(this.keyXml);
							if (this.keyXml.Length != this.GetSigner().ToXmlString(false).Length)
							{
								this.keyXml = this.GetSigner().ToXmlString(true);
							}
						}
					}
					catch
					{
						// Any failure in the branches above replaces the key with 32 new random
						// bytes, so a bad key string never leaves partly parsed bytes behind.
						RNGCryptoServiceProvider fallbackRng = new RNGCryptoServiceProvider();
						this.keyBytes = new byte[32];
						fallbackRng.GetBytes(this.keyBytes);
						this.signer = new LegacyCollections.CustomRsa();
						this.GetSigner().FromXmlString(this.keyXml);
						this.isRaw = false;
					}
				}
				catch
				{
				}
			}
			internal void SaveToFile(string path)
			{
				try
				{
					using (StreamWriter streamWriter = new StreamWriter(path))
					{
						// Key bytes and keyXml are joined by the separator from lookup 4302, the
						// same layout that ToString returns.
						streamWriter.Write(Convert.ToBase64String(this.keyBytes) + StringResources.StringLookup.L3hoFlcqP6(4302) + this.keyXml);
					}
				}
				catch
				{
				}
			}
			public override string ToString()
			{
				return Convert.ToBase64String(this.keyBytes) + StringResources.StringLookup.L3hoFlcqP6(4302) + this.keyXml;
			}
			/// <summary>
			/// Unlike ToString, this writes only the public RSA parameters. If the signer throws,
			/// the result is just the base64 key bytes with no separator.
			/// </summary>
			public string ExportKey()
			{
				try
				{
					return Convert.ToBase64String(this.keyBytes) + StringResources.StringLookup.L3hoFlcqP6(4302) + this.GetSigner().ToXmlString(false);
				}
				catch
				{
				}
				return Convert.ToBase64String(this.keyBytes);
			}
			public byte[] GetKeyBytes()
			{
				return this.keyBytes;
			}
			public void SetKeyBytes(byte[] value)
			{
				this.keyBytes = value;
			}
			public bool GetIsRaw()
			{
				return this.isRaw;
			}
			public void SetIsRaw(bool value)
			{
				this.isRaw = value;
			}
			/// <summary>
			/// Returns an empty array on any failure, so callers cannot tell a missing file from an
			/// empty one.
			/// </summary>
			private static byte[] ReadAllBytes(string path)
			{
				try
				{
					byte[] result;
					using (FileStream fileStream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						result = new byte[fileStream.Length];
						fileStream.Read(result, 0, result.Length);
					}
					return result;
				}
				catch
				{
				}
				return new byte[0];
			}
			public HashProvider(LegacyCollections.CustomRsa rsa)
			{
				this.keyBytes = new byte[0];
				this.keyXml = "";
				try
				{
					// The exception is caught right below, so a null rsa leaves signer null;
					// GetSigner will later create a new CustomRsa in its place.
					if (rsa == null)
					{
						throw new ArgumentNullException(StringResources.StringLookup.L3hoFlcqP6(4308));
					}
					this.SetSigner(rsa);
					this.isRaw = false;
				}
				catch
				{
				}
			}
			public LegacyCollections.CustomRsa GetSigner()
			{
				try
				{
					if (this.signer == null)
					{
						this.signer = new LegacyCollections.CustomRsa();
					}
				}
				catch
				{
				}
				return this.signer;
			}
			public void SetSigner(LegacyCollections.CustomRsa value)
			{
				this.signer = value;
			}
			internal static bool VerifySignature(LegacyCollections.CustomRsa rsa, byte[] data, byte[] signature)
			{
				try
				{
					// Any exception thrown during verification is treated as a failed signature.
					return rsa.lyKN0Pelgu(data, signature);
				}
				catch
				{
				}
				return false;
			}
		}
		internal sealed class Crc32
		{
			/// <summary>
			/// Shared by all callers and filled only by the first Initialize call.
			/// </summary>
			private static uint[] table = new uint[256];
			private static uint polynomial = 3988292384u;
			private static bool isInitialized;
			private Crc32()
			{
			}
			public static bool GetIsInitialized()
			{
				return Crc32.isInitialized;
			}
			[CLSCompliant(false)]
			public static uint Polynomial
			{
				get
				{
					return Crc32.polynomial;
				}
			}
			[CLSCompliant(false)]
			public static void Initialize(uint value)
			{
				// Only the first call builds the table; later calls with a different polynomial
				// are ignored and the Polynomial property keeps the first value.
				if (!Crc32.isInitialized)
				{
					Crc32.polynomial = value;
					uint index = 0u;
					uint bit = 0u;
					uint entry = 0u;
					index = 0u;
					while ((ulong)index < 256uL)
					{
						// Each entry is built by eight reflected shift steps. For index 128 the
						// low bit is zero for seven shifts, leaving 1, and the eighth shift XORs
						// in the polynomial, so table[128] equals the polynomial itself.
						entry = index;
						bit = 8u;
						while (bit > 0u)
						{
							if ((entry & 1u) != 0u)
							{
								entry = (entry >> 1 ^ Crc32.polynomial);
							}
							else
							{
								entry >>= 1;
							}
							bit -= 1u;
						}
						Crc32.table[(int)index] = entry;
						index += 1u;
					}
					Crc32.isInitialized = true;
				}
			}
			public static void InitializeFromInt(int value)
			{
				// Reinterprets the int's bits as a uint, so -1 becomes uint.MaxValue.
				byte[] bytes = BitConverter.GetBytes(value);
				uint init = BitConverter.ToUInt32(bytes, 0);
				Crc32.Initialize(init);
			}
			public static void InitializeFromLong(long value)
			{
				// Keeps only the low 32 bits, so 4294967301 becomes 5.
				uint init = (uint)(value & 4294967295L);
				Crc32.Initialize(init);
			}
			public static void InitializeDefault()
			{
				Crc32.Initialize(3988292384u);
			}
			public static byte[] ComputeChecksum(byte[] data)
			{
				// Throws until one of the Initialize methods has run, since the table would still
				// be all zeros.
				if (!Crc32.isInitialized)
				{
					throw new InvalidOperationException(StringResources.StringLookup.L3hoFlcqP6(4318));
				}
				uint value = 0u;
				uint length = (uint)data.Length;
				uint index = 0u;
				// The register starts at all ones and is inverted at the end. For empty input it
				// stays uint.MaxValue, and the final XOR turns it into 0, giving four zero bytes.
				uint crc = uint.MaxValue;
				index = 0u;
				while (index < length)
				{
					crc = (crc >> 8 ^ Crc32.table[(int)(data[(int)index] ^ (byte)(crc & 255u))]);
					index += 1u;
				}
				value = (crc ^ uint.MaxValue);
				// The byte order follows BitConverter, that is, the machine's endianness.
				return BitConverter.GetBytes(value);
			}
			public static byte[] ComputeAsciiChecksum(string text)
			{
				// Encoding.ASCII replaces characters above 127 with '?', so different non-ASCII
				// strings can share a checksum.
				return Crc32.ComputeEncodedChecksum(text, Encoding.ASCII);
			}
			public static string ComputeAsciiHex(string text)
			{
				string hex = "";
				byte[] checksum = Crc32.ComputeEncodedChecksum(text, Encoding.ASCII);
				for (int i = 0; i < checksum.Length; i++)
				{
					// Each of the four checksum bytes is formatted with the lookup 2710 format
					// string and appended in array order.
					hex += checksum[i].ToString(StringResources.StringLookup.L3hoFlcqP6(2710));
				}
				return hex;
			}
			public static byte[] ComputeEncodedChecksum(string text, Encoding encoding)
			{
				byte[] bytes = encoding.GetBytes(text);
				return Crc32.ComputeChecksum(bytes);
			}
		}
		internal sealed class SettingsTable
		{
			private Hashtable values;
			public SettingsTable(string[] lines)
			{
				this.values = new Hashtable();
				Regex splitRegex = new Regex(StringResources.StringLookup.L3hoFlcqP6(4488), RegexOptions.Compiled);
				Regex valueRegex = new Regex(StringResources.StringLookup.L3hoFlcqP6(4520), RegexOptions.Compiled);
				// Holds a key that was seen without a value on the same line, waiting to take the
				// next single-part line as its value.
				string currentKey = null;
				string[] parts;
				foreach (string line in lines)
				{
					// A limit of 3 means anything after the second split match stays inside the
					// value part.
					parts = splitRegex.Split(line, 3);
					switch (parts.Length)
					{
					// A line that does not split continues the pending key; its text is cleaned
					// with valueRegex and becomes that key's value.
					case 1:
						if (currentKey != null && !this.values.Contains(currentKey))
						{
							parts[0] = valueRegex.Replace(parts[0], StringResources.StringLookup.L3hoFlcqP6(4558));
							this.values.Add(currentKey, parts[0]);
						}
						currentKey = null;
						break;
					// A key with no value. Any earlier pending key first gets the default from
					// lookup 4566.
					case 2:
						if (currentKey != null && !this.values.Contains(currentKey))
						{
							this.values.Add(currentKey, StringResources.StringLookup.L3hoFlcqP6(4566));
						}
						currentKey = parts[1];
						break;
					case 3:
						if (currentKey != null && !this.values.Contains(currentKey))
						{
							this.values.Add(currentKey, StringResources.StringLookup.L3hoFlcqP6(4566));
						}
						currentKey = parts[1];
						// The first occurrence of a key wins; later duplicates are dropped.
						if (!this.values.Contains(currentKey))
						{
							parts[2] = valueRegex.Replace(parts[2], StringResources.StringLookup.L3hoFlcqP6(4558));
							this.values.Add(currentKey, parts[2]);
						}
						currentKey = null;
						break;
					}
				}
				// A key on the last line with no following value still gets the default.
				if (currentKey != null && !this.values.Contains(currentKey))
				{
					this.values.Add(currentKey, StringResources.StringLookup.L3hoFlcqP6(4566));
				}
			}
			public string GetValue(string key)
			{
				// The Hashtable indexer returns null for an unknown key, so this returns null
				// rather than throwing.
				return (string)this.values[key];
			}
		}
		internal sealed class ConfigDocument
		{
			private LegacyCollections.SectionCollection sections;
			private ArrayList comments;
			public ConfigDocument(TextReader reader) : this(reader, LegacyCollections.ReadMode.None)
			{
			}
			public ConfigDocument(TextReader reader, LegacyCollections.ReadMode mode)
			{
				this.sections = new LegacyCollections.SectionCollection();
				this.comments = new ArrayList();
				this.Load(this.CreateLexer(reader, mode));
			}
			public ConfigDocument(LegacyCollections.ConfigLexer lexer)
			{
				this.sections = new LegacyCollections.SectionCollection();
				this.comments = new ArrayList();
				this.Load(lexer);
			}
			public ConfigDocument()
			{
				this.sections = new LegacyCollections.SectionCollection();
				this.comments = new ArrayList();
			}
			public LegacyCollections.SectionCollection GetSections()
			{
				return this.sections;
			}
			public void Write(TextWriter textWriter)
			{
				LegacyCollections.ConfigWriter writer = new LegacyCollections.ConfigWriter(textWriter);
				LegacyCollections.ConfigEntry entry = null;
				LegacyCollections.ConfigSection section = null;
				// Comments that came before the first section are written first, then each section
				// with its entries in stored order.
				foreach (string comment in this.comments)
				{
					writer.fFhh4UOKEw(comment);
				}
				for (int i = 0; i < this.sections.Count; i++)
				{
					section = this.sections.P7ahfMV7wi(i);
					writer.Qqwhl7EFNn(section.Name, section.rKwhSrqP0R());
					for (int j = 0; j < section.X7yhkgTpgi(); j++)
					{
						entry = section.N67DUt21SO(j);
						// Only Attribute and Text entries are written; entries of any other kind
						// are skipped.
						switch (entry.GetKind())
						{
						case LegacyCollections.EntryKind.Attribute:
							writer.WKZhKqMZwe(entry.Name, entry.GetValue(), entry.GetComment());
							break;
						case LegacyCollections.EntryKind.Text:
							writer.fFhh4UOKEw(entry.GetComment());
							break;
						}
					}
				}
				writer.dighLmaI0q();
			}
			public void Save(string path)
			{
				// Closing the writer after Write flushes the text to the file.
				StreamWriter streamWriter = new StreamWriter(path);
				this.Write(streamWriter);
				streamWriter.Close();
			}
			private void Load(LegacyCollections.ConfigLexer lexer)
			{
				lexer.C3yDFP5fJI(false);
				bool inSection = false;
				LegacyCollections.ConfigSection section = null;
				while (lexer.EPQ8Hep8Uy())
				{
					switch (lexer.Je2Djb5HTh())
					{
					case LegacyCollections.EntryKind.Text:
						if (!inSection)
						{
							// Text before any StartTag belongs to the document, while text after
							// one goes to the current section.
							this.comments.Add(lexer.wl4DuL9Dtc());
						}
						else
						{
							section.vSZhZRQq8X(lexer.wl4DuL9Dtc());
						}
						break;
					case LegacyCollections.EntryKind.StartTag:
					{
						inSection = true;
						// When gY5hdOvaog finds an entry for this name, fCOhhgvNJx is called with
						// the name before the new section is added.
						if (this.sections.gY5hdOvaog(lexer.Name) != null)
						{
							this.sections.fCOhhgvNJx(lexer.Name);
						}
						section = new LegacyCollections.ConfigSection(lexer.Name, lexer.wl4DuL9Dtc());
						this.sections.OKDhDA8UJX(section);
						break;
					}
					case LegacyCollections.EntryKind.Attribute:
						// Relies on a StartTag having already set section; an Attribute token
						// before any section has none to add to.
						section.NafDcWZXfE(lexer.Name, lexer.GetValue(), lexer.wl4DuL9Dtc());
						break;
					}
				}
				lexer.nl589vw5oN();
			}
			private LegacyCollections.ConfigLexer CreateLexer(TextReader reader, LegacyCollections.ReadMode mode)
			{
				LegacyCollections.ConfigLexer lexer = new LegacyCollections.ConfigLexer(reader);
				LegacyCollections.ReadMode selectedMode = mode;
				// DTD and Html modes change the lexer's settings before loading, and None leaves
				// its defaults.
				switch (selectedMode)
				{
				case LegacyCollections.ReadMode.DTD:
					lexer.yRyDa4UvMJ(false);
					lexer.osOD2gTsfk(new char[]
					{
						':'
					});
					break;
				case LegacyCollections.ReadMode.Html:
					lexer.yRyDa4UvMJ(false);
					lexer.HHmDPeDaTp(true);
					break;
				case LegacyCollections.ReadMode.None:
					break;
				}
				return lexer;
			}
		}
		[Serializable]
		internal sealed class ConfigParseException : SystemException
		{
			private LegacyCollections.ConfigLexer lexer;
			private string message;
			public int GetLine()
			{
				if (this.lexer != null)
				{
					return this.lexer.xZDDVG24TE();
				}
				return 0;
			}
			public int GetColumn()
			{
				if (this.lexer != null)
				{
					return this.lexer.Lu3D14YuDi();
				}
				return 0;
			}
			public override string Message
			{
				get
				{
					// Without a lexer there is no position to report, so the base message is
					// returned unchanged.
					if (this.lexer == null)
					{
						return base.Message;
					}
					return string.Format(CultureInfo.InvariantCulture, StringResources.StringLookup.L3hoFlcqP6(4578), new object[]
					{
						base.Message,
						this.GetColumn(),
						this.GetLine()
					});
				}
			}
			public ConfigParseException()
			{
				this.message = "";
				this.message = StringResources.StringLookup.L3hoFlcqP6(4644);
			}
			public ConfigParseException(string message, Exception innerException) : base(message, innerException)
			{
				this.message = "";
			}
			public ConfigParseException(string message) : base(message)
			{
				this.message = "";
				this.message = message;
			}
			internal ConfigParseException(LegacyCollections.ConfigLexer lexer, string message) : this(message)
			{
				this.lexer = lexer;
				this.message = message;
			}
			/// <summary>
			/// The lexer is not restored here, so a deserialized instance reports line and column
			/// 0.
			/// </summary>
			protected ConfigParseException(SerializationInfo info, StreamingContext context) : base(info, context)
			{
				this.message = "";
			}
			public override void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				base.GetObjectData(info, context);
				// Column and line are stored only when a lexer is present.
				if (this.lexer != null)
				{
					info.AddValue(StringResources.StringLookup.L3hoFlcqP6(4690), this.lexer.Lu3D14YuDi());
					info.AddValue(StringResources.StringLookup.L3hoFlcqP6(4714), this.lexer.xZDDVG24TE());
				}
			}
		}
		internal class TokenAttribute : Attribute
		{
			/// <summary>
			/// The value is accepted but not stored.
			/// </summary>
			public TokenAttribute(ulong value)
			{
			}
		}
		[LegacyCollections.TokenAttribute(9223372036854775908uL)]
		internal class ConfigEntry
		{
			private LegacyCollections.EntryKind kind;
			private string name;
			private string value;
			private string comment;
			public LegacyCollections.EntryKind GetKind()
			{
				return this.kind;
			}
			public void SetKind(LegacyCollections.EntryKind value)
			{
				this.kind = value;
			}
			public string GetValue()
			{
				return this.value;
			}
			public void SetValue(string value)
			{
				this.value = value;
			}
			public string Name
			{
				get
				{
					return this.name;
				}
			}
			public string GetComment()
			{
				return this.comment;
			}
			public void SetComment(string value)
			{
				this.comment = value;
			}
			protected internal ConfigEntry(string name, string value, LegacyCollections.EntryKind kind, string comment)
			{
				// The default values are overwritten right away by the arguments; Name cannot
				// change after construction.
				this.kind = LegacyCollections.EntryKind.Text;
				this.name = "";
				this.value = "";
				this.name = name;
				this.value = value;
				this.kind = kind;
				this.comment = comment;
			}
		}
		internal partial class ConfigLexer : IDisposable
		{
			private int lineNumber;
			private int columnNumber;
			private LegacyCollections.EntryKind entryKind;
			private TextReader reader;
			private bool hasComment;
			private StringBuilder nameBuilder;
			private StringBuilder valueBuilder;
			private StringBuilder commentBuilder;
			private LegacyCollections.TokenBuffer tokenBuffer;
			private bool ignoreComments;
			private bool acceptCommentAfterKey;
			private bool acceptNoAssignmentOperator;
			private bool consumeAllKeyText;
			private char[] commentDelimiters;
			private char[] assignDelimiters;
			public string Name
			{
				// Builds a new string from nameBuilder on each call, so it reflects the token the
				// lexer is currently on.
				get
				{
					return this.nameBuilder.ToString();
				}
			}
			public string GetValue()
			{
				return this.valueBuilder.ToString();
			}
		}
	}
}
