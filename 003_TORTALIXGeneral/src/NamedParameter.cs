/*
 * NamedParameter pairs a name with an ordered list of NamedParameterValue entries and renders
 * itself as text such as name=v1,"v2". Each value keeps its raw text and a data type, and only
 * values typed String are wrapped in double quotes when rendered. ValueInt reads the text as an
 * integer, and assigning it switches the type to Int.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TORTALIX.General
{
    public class NamedParameter
    {
        private string _Name;
        /// <summary>
        /// Exposed directly, so callers such as NamedParameterListParser append values to this list
        /// in place.
        /// </summary>
        private List<NamedParameterValue> _Values = new List<NamedParameterValue>();

        public NamedParameter(string Name)
        {
            _Name = Name;
        }

        public string Name
        {
            get
            {
                return _Name;
            }
        }

        public List<NamedParameterValue> Values
        {
            get
            {
                return _Values;
            }
        }

        public override string ToString()
        {
            StringBuilder Result = new StringBuilder(Name);
            // With no values the result is just the name, without any "=".
            if (Values.Count > 0)
            {
                Result.Append("=");

                foreach (NamedParameterValue NamedParameterValue in Values)
                {
                    if (NamedParameterValue.IsString)
                    {
                        Result.Append('"');
                    }

                    Result.Append(NamedParameterValue.Value);

                    if (NamedParameterValue.IsString)
                    {
                        Result.Append('"');
                    }

                    // Every value gets a trailing comma; the last one is removed below, so values
                    // a and "b" (String) render as name=a,"b".
                    Result.Append(',');
                }

                Result.Length -= 1;
            }

            return Result.ToString();
        }
    }

    public class NamedParameterValue
    {
        private NamedParameterDataType _DataType;
        private string _Value = string.Empty;

        public NamedParameterValue(string Value, NamedParameterDataType DataType)
        {
            _Value = Value;
            _DataType = DataType;
        }

        /// <summary>
        /// DataType keeps the enum's default here, so IsString is true only if that default is
        /// String.
        /// </summary>
        public NamedParameterValue(string Value)
        {
            _Value = Value;
        }

        public string Value
        {
            get
            {
                return _Value;
            }

            set
            {
                _Value = value;
            }
        }

        public int ValueInt
        {
            get
            {
                // An empty text reads as 0; any other text that isn't a valid integer makes
                // Convert.ToInt32 throw.
                if(_Value == string.Empty)
                {
                    return 0;
                }

                return Convert.ToInt32(Value);
            }

            set
            {
                // Marking the value as Int also means ToString will not quote it.
                DataType = NamedParameterDataType.Int;
                _Value = value.ToString();
            }
        }

        public NamedParameterDataType DataType
        {
            get
            {
                return _DataType;
            }
            set
            {
                _DataType = value;
            }
        }

        public bool IsString
        {
            get
            {
                return (DataType == NamedParameterDataType.String);
            }
        }
    }
}
