/*
 * Reads and writes a simple stream format made of nul-terminated text sections. These sections
 * store name=value pairs as lists, each closed by a terminator section. StrTools converts text to
 * bytes and back. Every read can also copy the raw bytes it consumes to an optional PassThrough
 * stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TORTALIX.General
{
    public static class ArchiveFormatter
    {
        static void UnexpectedEnd()
        {
            throw new Exception("Unexpected end of archive");
        }

        public static byte[] ReadSection(Stream Archive, Stream PassThrough = null)
        {
            List<byte> Bytes = new List<byte>();
            // Starting at -1 makes the loop run at least once; it stops after the 0 terminator.
            int i = -1;
            while (i != 0)
            {
                // We would like to read less than one byte at a time if possible,
                // but strings aren't stored with length prefixes, and nul is used
                // as a terminating character.
                // We could potentially read in chunks if we can read from the stream
                // as byte[] then search for nuls, but for now lets just go with 1 byte at a time
                i = (int)Archive.ReadByte();
                // Reaching the end of the stream before a 0 byte throws, so a truncated section is
                // never returned.
                if (i < 0)
                    UnexpectedEnd();
                if (i > 0)
                    Bytes.Add((byte)i);
                // The terminator is copied to PassThrough but not kept: input bytes 5, 7, 0 return
                // {5, 7} and write all three bytes.
                if (PassThrough != null)
                    PassThrough.WriteByte((byte)i);
            }
            return Bytes.ToArray();
        }

        public static string ReadSectionString(Stream Archive, Stream PassThrough = null)
        {
            return StrTools.BytesToString(ReadSection(Archive, PassThrough));
        }

        public static void WriteSectionString(Stream Archive, string Text)
        {
            byte[] b = StrTools.StringToBytes(Text);
            Archive.Write(b, 0, b.Length);
            Archive.WriteByte((byte)0);
        }

        public static void ReadVariable(Stream Archive, out string Name, out string Value, Stream PassThrough = null)
        {
            string str = ReadSectionString(Archive, PassThrough);
            // Splits on the first '=', so "a=b=c" gives Name "a" and Value "b=c". Without an '=',
            // the whole text becomes the Name and the Value is empty.
            int i = str.IndexOf('=');
            if (i < 0)
            {
                Name = str;
                Value = string.Empty;
                return;
            }
            Name = str.Substring(0, i);
            Value = str.Substring(i+1, str.Length - i - 1);
        }

        public static void WriteVariable(Stream Archive, string Name, string Value)
        {
            if (Value == null)
                Value = string.Empty;
            // Names are not escaped: writing Name "a=b" with Value "c" reads back as Name "a" with
            // Value "b=c".
            WriteSectionString(Archive, Name + "=" + Value);
        }

        public static List<KeyValuePair<string, string>> ReadVariableList(Stream Archive, string Terminator = "*end*", Stream PassThrough = null)
        {
            string k, v;
            List<KeyValuePair<string, string>> Result = new List<KeyValuePair<string, string>>();
            while (true)
            {
                ReadVariable(Archive, out k, out v, PassThrough);
                // The key is lowercased before the comparison, so "*END*" also ends the default
                // list. Only the name is checked, so "*end*=x" ends it too.
                if (k.ToLower() == Terminator)
                    return Result;
                Result.Add(new KeyValuePair<string, string>(k, v));
            }
        }

        public static void WriteVariableList(Stream Archive, List<KeyValuePair<string, string>> Variables, string Terminator = "*end*")
        {
            // An empty terminator would be matched by any variable whose name is empty, such as a
            // section "=v".
            if (string.IsNullOrEmpty(Terminator))
                throw new Exception("You must specify a Terminator");

            if (Variables != null)
                foreach (KeyValuePair<string, string> var in Variables)
                    WriteVariable(Archive, var.Key, var.Value);

            // The terminator is written as a bare section, which ReadVariable reads back as that
            // name with an empty value.
            WriteSectionString(Archive, Terminator);
        }
    }
}
