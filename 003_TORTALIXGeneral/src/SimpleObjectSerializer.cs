/*
 * Turns an object into "Name=Value" pairs by reflection and rebuilds an object of type T from such
 * pairs. ToStrings and FromStrings do the work. ToString/FromString join and split the pairs on a
 * delimiter character, and ToBinary/FromBinary store them as UTF-8 with a zero byte after each
 * pair. Reading starts from a new T, so any property missing from the input keeps its constructor
 * value. Property names are matched without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace TORTALIX.General
{
    /// <summary>
    /// Provides a way to store select values of a System.Object of least significance.
    /// Public and non-public properties that are Simple Objects are stored.
    /// Recommendation: use simple types for properties that are to be serialized.
    ///    Use of Type other than scalar or string will result in the value of Type.ToString();
    /// </summary>
    public class SimpleObjectSerializer<T> where T : new()
    {
        /// <summary>
        /// Reads every public and non-public instance property of the runtime type. Properties that
        /// are null, or whose text is empty, are left out, so after a round trip they keep whatever
        /// new T() gives them.
        /// </summary>
        public string[] ToStrings(T SimpleObject)
        {
            List<string> Result = new List<string>();
            foreach (PropertyInfo SimpleProperty in SimpleObject.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public))
            {
                Object Value = SimpleProperty.GetValue(SimpleObject, null);
                if (Value != null)
                {
                    string PropertyValue;
                    // DateTime is written with ToStandardString so that FromStandardString can
                    // read it back; every other value uses its own ToString.
                    if (Value is DateTime)
                        PropertyValue = ((DateTime)Value).ToStandardString();
                    else
                        PropertyValue = Value.ToString();
                    if (PropertyValue != string.Empty)
                        Result.Add(SimpleProperty.Name + "=" + PropertyValue);
                }
            }
            return Result.ToArray();
        }

        public T FromStrings(string[] SourceStrings)
        {
            T Result = new T();
            foreach (string SourceString in SourceStrings)
            {
                // The name is the text before the first '='. It is lowercased so that it matches
                // the property names, which are also lowercased below.
                string PropertyName = SourceString.Split('=')[0].ToLower();
                // The value is everything after the first '=', so it may itself contain '='. For
                // "Note=a=b", the name has length 4, so the value starts at 5 and takes 8-4-1=3
                // characters, giving "a=b". A string with no '=' puts the start past the end, and
                // Substring throws.
                string PropertyValue = SourceString.Substring(PropertyName.Length + 1, SourceString.Length - PropertyName.Length - 1);
                // Only the first property whose name matches is set; pairs with unknown names are
                // ignored.
                foreach (PropertyInfo ResultProperty in Result.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public))
                {
                    if (ResultProperty.Name.ToLower() == PropertyName)
                    {
                        // The types are checked for exact matches, so only DateTime has a nullable
                        // branch here. Types such as int? or bool reach the final branch, where
                        // Convert.ChangeType converts the text to the underlying type; a type it
                        // cannot convert to throws.
                        if ((ResultProperty.PropertyType == typeof(DateTime)) || (ResultProperty.PropertyType == typeof(DateTime?)))
                            ResultProperty.SetValue(Result, PropertyValue.FromStandardString(), null);
                        else if (ResultProperty.PropertyType == typeof(TimeSpan))
                            ResultProperty.SetValue(Result, TimeSpan.Parse(PropertyValue), null);
                        else if (ResultProperty.PropertyType == typeof(int))
                            ResultProperty.SetValue(Result, int.Parse(PropertyValue), null);
                        else if (ResultProperty.PropertyType == typeof(uint))
                            ResultProperty.SetValue(Result, uint.Parse(PropertyValue), null);
                        else if (ResultProperty.PropertyType == typeof(long))
                            ResultProperty.SetValue(Result, long.Parse(PropertyValue), null);
                        else if (ResultProperty.PropertyType == typeof(double))
                            ResultProperty.SetValue(Result, double.Parse(PropertyValue), null);
                        else if (ResultProperty.PropertyType == typeof(decimal))
                            ResultProperty.SetValue(Result, StrTools.ParseCurrency(PropertyValue, 30, 0), null);
                        else if (ResultProperty.PropertyType.IsEnum)
                        {
                            // Picks the enum member whose name equals the text without regard to
                            // case; if none matches, the property keeps its current value.
                            foreach (object enumValue in Enum.GetValues(ResultProperty.PropertyType))
                                if (enumValue.ToString().ToLower() == PropertyValue.ToLower())
                                    ResultProperty.SetValue(Result, enumValue, null);
                        }
                        else
                            ResultProperty.SetValue(Result, Convert.ChangeType(PropertyValue, Nullable.GetUnderlyingType(ResultProperty.PropertyType) ?? ResultProperty.PropertyType), null);
                        break;
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Puts the delimiter after every pair, including the last: with ';', the pairs "A=1" and
        /// "B=x" give "A=1;B=x;".
        /// </summary>
        public string ToString(T SimpleObject, char Delimter)
        {
            StringBuilder Result = new StringBuilder();
            foreach (string SimpleProperty in ToStrings(SimpleObject))
                Result.Append(SimpleProperty + Delimter.ToString());
            return Result.ToString();
        }

        public T FromString(string SourceString, char Delimter)
        {
            // RemoveEmptyEntries drops the empty piece after the trailing delimiter. A value that
            // contains the delimiter would be split into two pieces, so values must not contain
            // it.
            string[] Split = SourceString.Split(new char[] { Delimter }, StringSplitOptions.RemoveEmptyEntries);
            return FromStrings(Split);
        }

        /// <summary>
        /// Combines all property names and values into an array of bytes.
        /// </summary>
        public byte[] ToBinary(T SimpleObject)
        {
            // Encodes each pair as UTF-8 and sums the byte counts, so the output array can be
            // sized once.
            List<byte[]> EncodedStrings = new List<byte[]>();
            byte[] EncodedString;
            int Length = 0;
            foreach (string SimpleProperty in ToStrings(SimpleObject))
            {
                EncodedString = Encoding.UTF8.GetBytes(SimpleProperty);
                EncodedStrings.Add(EncodedString);
                Length = Length + EncodedString.Length;
            }
            // Adds one byte per pair for the zero terminator: "A=1" and "B=2" need 3+3 bytes plus
            // 2, so 8 bytes.
            byte[] BinaryStrings = new byte[Length + EncodedStrings.Count];
            int Index = 0;
            foreach (byte[] X in EncodedStrings)
            {
                for (int i = 0; i < X.Length; i++)
                {
                    BinaryStrings[Index] = X[i];
                    Index++;
                }
                BinaryStrings[Index] = 0;
                Index++;
            }
            return BinaryStrings;
        }

        /// <summary>
        /// Separates name-value pairs from array of bytes to be able to parse result.
        /// </summary>
        public T FromBinary(byte[] Bytes)
        {
            List<string> Strings = new List<string>();
            int Start = 0;
            int Position = 0;
            // Position counts the bytes since Start, terminator included. In the 8-byte example,
            // the zero at index 3 gives Position 4, so the pair is read from 0 with length 3 and
            // Start becomes 4. The zero at index 7 then reads from 4 with length 3. Bytes after
            // the last zero are dropped. UTF-8 produces a zero byte only for the character U+0000.
            foreach (byte Next in Bytes)
            {
                Position++;
                if (Next == 0)
                {
                    Strings.Add(Encoding.UTF8.GetString(Bytes, Start, Position - 1));
                    Start = Start + Position;
                    Position = 0;
                }
            }
            return FromStrings(Strings.ToArray());
        }

    }
}
