/*
 * Writes and reads a stream of items, each starting with one ObjectBinarySerializerIndicator byte.
 * An item is a section start with its zero-terminated name, a section end, or a name/value pair
 * whose text is zero-terminated; a byte-array value is followed by that many raw bytes. The
 * deserializer keeps one item read ahead in _CurrentItem, which Peek and Read share. It reaches
 * the end at end of stream or on a Terminator byte.
 */
using System;
using System.IO;

namespace TORTALIX.General
{
	// Binary Serializer/DeSerializer, basicly just a faster version of the normal Serializer/DeSerializer, with support
	// for binary data, non-ascii characters in strings and unicode strings

	public class ObjectBinaryDeSerializer : ObjectGenericDeSerializer
	{
		private Stream _InputStream;
		private bool _AtEnd;
		private ObjectGenericDeSerializerItem _CurrentItem;

		/// <summary>
		/// The first item is read at once, so Peek and AtEnd are valid before any Read.
		/// </summary>
		public ObjectBinaryDeSerializer(Stream InputStream)
		{
			_InputStream = InputStream;
			ReadNextItem();
		}

		protected override ObjectGenericDeSerializerItem OnReadItem()
		{
			ObjectGenericDeSerializerItem res = _CurrentItem;
			ReadNextItem();
			return res;
		}

		protected override ObjectGenericDeSerializerItem OnPeekItem()
		{
			return _CurrentItem;
		}

		protected override bool GetAtEnd()
		{
			return _AtEnd;
		}

		private void ReadNextItem()
		{
			_CurrentItem = null;
			int b = _InputStream.ReadByte();
			if(b < 0)
			{
				_AtEnd = true;
				return;
			}

			// Bytes above NameValueBinary's value are rejected before the cast to the enum.
			const int MaxByte = (int)ObjectBinarySerializerIndicator.NameValueBinary;
			if(b > MaxByte)
				throw new Exception("Deserializing invalid binary data");
			var I = (ObjectBinarySerializerIndicator)b;
			switch (I)
			{
				case ObjectBinarySerializerIndicator.Terminator:
					_AtEnd = true;
					return;
				case ObjectBinarySerializerIndicator.StartSection:
					_CurrentItem = new ObjectGenericDeSerializerItem(ObjectGenericDeSerializerItemType.StartSection,
						ArchiveFormatter.ReadSectionString(_InputStream, null));
					return;
				case ObjectBinarySerializerIndicator.EndSection:
					_CurrentItem = new ObjectGenericDeSerializerItem(ObjectGenericDeSerializerItemType.EndSection);
					return;
				case ObjectBinarySerializerIndicator.NameValue:
				{
					string Nm, Val;
					ArchiveFormatter.ReadVariable(_InputStream, out Nm, out Val, null);
					_CurrentItem = new ObjectGenericDeSerializerItem(ObjectGenericDeSerializerItemType.NameValue, Nm, Val);
					return;
				}
				// The text part is "Name=Length". A 3-byte value named Data is written as the
				// indicator, "Data=3", a zero byte, then the 3 bytes; it is read back by parsing 3
				// and reading that many bytes.
				case ObjectBinarySerializerIndicator.NameValueBinary:
				{
					string Nm, Len;
					ArchiveFormatter.ReadVariable(_InputStream, out Nm, out Len, null);
					int L = int.Parse(Len); // Won't be big, no need for "long"
					byte[] Bytes = ReadBinaryValue(L);
					_CurrentItem = new ObjectGenericDeSerializerItem(ObjectGenericDeSerializerItemType.NameValue, Nm, Bytes);
					return;
				}
				default: // Not supposed to happen
					throw new Exception("Invalid binary data");
			}
		}

		/// <summary>
		/// Negative lengths are rejected before anything is read, and so are lengths past the
		/// remaining bytes on seekable streams. Reads loop because Read may return fewer bytes than
		/// asked: 200,000 bytes come in chunks of 81,920, 81,920 and 36,160. A Read of 0 before the
		/// end means the data was cut short. Length 0 gives an empty array.
		/// </summary>
		private byte[] ReadBinaryValue(int Length)
		{
			if(Length < 0 || (_InputStream.CanSeek && Length > _InputStream.Length - _InputStream.Position))
				throw new Exception("Deserializing invalid binary data");
			using(var Buffer = new MemoryStream())
			{
				var Chunk = new byte[Math.Min(Length, 81920)];
				int Remaining = Length;
				while(Remaining > 0)
				{
					int Read = _InputStream.Read(Chunk, 0, Math.Min(Remaining, Chunk.Length));
					if(Read <= 0)
						throw new Exception("Deserializing invalid binary data");
					Buffer.Write(Chunk, 0, Read);
					Remaining -= Read;
				}
				return Buffer.ToArray();
			}
		}
	}

	public class ObjectBinarySerializer : ObjectGenericSerializer
	{
		private Stream _OutputStream;

		public ObjectBinarySerializer(Stream OutputStream)
		{
			_OutputStream = OutputStream;
		}

		protected override void OnStartSection(string Name)
		{
			_OutputStream.WriteByte((byte)ObjectBinarySerializerIndicator.StartSection);
			var N = StrTools.StringToBytes(Name);
			_OutputStream.Write(N, 0, N.Length);
			_OutputStream.WriteByte(0);
		}

		protected override void OnEndSection()
		{
			_OutputStream.WriteByte((byte)ObjectBinarySerializerIndicator.EndSection);
		}

		/// <summary>
		/// Byte arrays take the length-prefixed binary form; any other value is written as its
		/// ToString() text.
		/// </summary>
		protected override void OnNameValue(string Name, object Value)
		{
			if(Value is byte[])
			{
				var Bytes = (byte[])Value;
				_OutputStream.WriteByte((byte)ObjectBinarySerializerIndicator.NameValueBinary);
				var N = StrTools.StringToBytes(Name + "=" + Bytes.Length.ToString());
				_OutputStream.Write(N, 0, N.Length);
				_OutputStream.WriteByte(0); // Terminator
				_OutputStream.Write(Bytes, 0, Bytes.Length);
			}
			else
			{
				_OutputStream.WriteByte((byte)ObjectBinarySerializerIndicator.NameValue);
				var N = StrTools.StringToBytes(Name + "=" + Value.ToString());
				_OutputStream.Write(N, 0, N.Length);
				_OutputStream.WriteByte(0); // Terminator
			}

		}
	}
}
