using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace TorteNor
{
    /// <summary>
    /// Reader for the INI files of old-format projects. Read loads every [Section] with its
    /// Key=Value lines; names are matched without regard to case, as Windows does for INI files.
    /// </summary>
    public class IniFile
    {
        private string _FileName;
        private Dictionary<string, IniFileSection> _Sections = new Dictionary<string, IniFileSection>(StringComparer.OrdinalIgnoreCase);

        public IniFile(string FileName)
        {
            _FileName = FileName;
        }

        public Dictionary<string, IniFileSection> Sections
        {
            get { return _Sections; }
        }

        /// <summary>
        /// Lines before the first section and lines starting with ';' are skipped. A line without
        /// '=' is a key with an empty value; a repeated section or key adds to or replaces the
        /// earlier one. Values are trimmed but otherwise kept as written, quotes included.
        /// </summary>
        public void Read()
        {
            _Sections.Clear();
            IniFileSection Section = null;

            foreach (string RawLine in File.ReadAllLines(_FileName, Encoding.Default))
            {
                string Line = RawLine.Trim();
                if (Line == string.Empty || Line.StartsWith(";"))
                    continue;

                if (Line.StartsWith("[") && Line.EndsWith("]"))
                {
                    string Name = Line.Substring(1, Line.Length - 2).Trim();
                    if (!_Sections.TryGetValue(Name, out Section))
                    {
                        Section = new IniFileSection();
                        _Sections.Add(Name, Section);
                    }
                    continue;
                }

                if (Section == null)
                    continue;

                int Pos = Line.IndexOf('=');
                if (Pos < 0)
                    Section[Line] = string.Empty;
                else
                    Section[Line.Substring(0, Pos).Trim()] = Line.Substring(Pos + 1).Trim();
            }
        }
    }

    /// <summary>
    /// The keys and values of one INI section, in file order.
    /// </summary>
    public class IniFileSection : Dictionary<string, string>
    {
        public IniFileSection()
            : base(StringComparer.OrdinalIgnoreCase)
        {
        }
    }
}
