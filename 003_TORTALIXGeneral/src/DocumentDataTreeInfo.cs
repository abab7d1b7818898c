/*
 * Describes one field in a document's data tree, giving its name, the type details taken from a
 * ClassSafeWrapper definition and the output format chosen for it, and lists the formats offered
 * for each kind of type. DocumentDataTypeFormat pairs a format command with a description and a
 * preview example built by formatting a sample value. Its ToString text is what FormatAsText
 * returns and matches against, and the first format yielded by GetFormats becomes the default in
 * the constructor.
 */
using System.Collections.Generic;
using System.Text;


namespace TORTALIX.General
{
	public class DocumentDataTreeInfo
	{
		private string							 _Name;
		private ClassSafeWrapper.ObjectDefinition _ObjectDef;
		private DocumentDataTypeFormat			 _Format;

		public DocumentDataTreeInfo(string Name, System.Type DataType)
		{
            _Name		= Name;
			// DataType, IsArray, IsClass and IsNullable are all read from this definition.
			_ObjectDef	= ClassSafeWrapper.Definition(DataType);

            // Set first default
            foreach (DocumentDataTypeFormat Format in GetFormats())
            {
                _Format = Format;
                break;
            }
        }

		public string Name
		{
			get { return _Name; }
		}

		public string UseageSyntax
		{
			get
			{
				// Example: an array field named Lines shows as Lines[]; DocumentDataTree uses this
				// text as the node's display value.
				StringBuilder Text = new StringBuilder(Name);
				if (IsArray)
				{
					 Text.Append("[]");
				}
				return Text.ToString();
			}
		}

		public System.Type DataType
		{
			get { return _ObjectDef.DataType; }
		}

		public string DataTypeDisplay
		{
			get { return StrTools.TextAfterLastItem(StrTools.TextAfterLastItem(DataType.ToString(), ".", true), "+", true); }
		}

		public bool IsArray
		{
			get { return _ObjectDef.IsArray; }
		}

		public bool IsClass
		{
			get { return _ObjectDef.IsClass; }
		}

		public bool IsNullable
		{
			get { return _ObjectDef.IsNullable; }
		}

		public DocumentDataTypeFormat Format
		{
			get { return _Format; }

			set { _Format = value; }
		}

        public string FormatAsText
        {
            get { return Format.ToString(); }

            set
            {
                // GetFormats builds new objects on each call, so the match is made on ToString
                // text rather than on identity; a value that matches none leaves Format unchanged.
                foreach (DocumentDataTypeFormat Format in GetFormats())
                {
                    if (Format.ToString() == value)
                    {
                        this.Format = Format;
                        return;
                    }
                }
            }
        }

		/// <summary>
		/// Formats are created lazily each time this is enumerated; the third argument is the
		/// sample from which the preview text is made.
		/// </summary>
		public IEnumerable<DocumentDataTypeFormat> GetFormats()
		{
            if (DataType == typeof(string))
            {
                yield return new DocumentDataTypeFormat("Default"	, ""			, "");
                yield return new DocumentDataTypeFormat("Upper case"	, "upper"		, "");
                yield return new DocumentDataTypeFormat("Lower case"	, "lower"		, "");
            }

            else if ((DataType == typeof(short)) || (DataType == typeof(int)) || (DataType == typeof(long)))
            {
                // With 1234 and a current culture that groups digits with commas, "#,0" previews
                // as 1,234, "#0;(#0)" on -1234 as (1234), "-#0;#0" as -1234 and "0000000" as
                // 0001234.
                int EgInt = 1234;
                yield return new DocumentDataTypeFormat("Default"			, ""			, EgInt);
                yield return new DocumentDataTypeFormat("Comma separator"	, "#,0"			, EgInt);
                yield return new DocumentDataTypeFormat("Negative brackets"	, "#0;(#0)"		, 0 - EgInt);
                yield return new DocumentDataTypeFormat("Swap sign"			, "-#0;#0"		, EgInt);
                yield return new DocumentDataTypeFormat("Swap sign brackets", "(#0);#0"		, EgInt);
                // An empty-string sample gives a blank preview, because the constructor copies
                // string samples as they are.
                yield return new DocumentDataTypeFormat("Blank if zero"		, "#0;; "		, "");
                yield return new DocumentDataTypeFormat("Leading zeros"		, "0000000"		, EgInt);
            }

            else if ((DataType == typeof(decimal)) || (DataType == typeof(double)) || (DataType == typeof(float)))
            {
                // This constructor builds 12345678 with a scale of four, that is 1234.5678, so
                // "#0.00" previews as 1234.57 and "#0" as 1235; double and float fields get the
                // same decimal sample.
                decimal EgDecimal = new decimal(12345678, 0, 0, false, 4);
                yield return new DocumentDataTypeFormat("Default"			, ""			, EgDecimal);
                yield return new DocumentDataTypeFormat("2 decimal places"	, "#0.00"		, EgDecimal);
                yield return new DocumentDataTypeFormat("2 decimal places comma", "#,0.00",	EgDecimal);
                yield return new DocumentDataTypeFormat("Negative brackets"	, "#,0.00;(#0.00)",	decimal.Zero - EgDecimal);
                yield return new DocumentDataTypeFormat("Swap sign"		, "-#0.00;#0.00",	EgDecimal);
                yield return new DocumentDataTypeFormat("Swap sign brackets", "(#0.00);#0.00",	EgDecimal);
                yield return new DocumentDataTypeFormat("Whole number"		, "#0"			, EgDecimal);
                yield return new DocumentDataTypeFormat("Whole number comma", "#,0"			, EgDecimal);
            }

            else if (DataType == typeof(System.DateTime))
            {
                System.DateTime EgDateTime = new System.DateTime(2008, 3, 7, 09, 08, 05);
                yield return new DocumentDataTypeFormat("Regional short date"        , "d"        	, EgDateTime);
                yield return new DocumentDataTypeFormat("Regional long date"	, "D"           , EgDateTime);
                yield return new DocumentDataTypeFormat("Regional short date short time"	, "g"		, EgDateTime);
                yield return new DocumentDataTypeFormat("Regional short date long time"	, "G"       	, EgDateTime);
                yield return new DocumentDataTypeFormat("Regional long date short time"	, "f"       	, EgDateTime);
                yield return new DocumentDataTypeFormat("Regional long date long time"	, "F"       	, EgDateTime);
                yield return new DocumentDataTypeFormat("Regional short time"	, "t"       	, EgDateTime);
                yield return new DocumentDataTypeFormat("Regional long time"	, "T"       	, EgDateTime);
                // These entries have no description, so their display text is the pattern, " - ",
                // then the example.
                yield return new DocumentDataTypeFormat("", "dd/MM/yyyy"				, EgDateTime);
                yield return new DocumentDataTypeFormat("", "dd MMM yyyy"				, EgDateTime);
                yield return new DocumentDataTypeFormat("", "dd MMMM yyyy"				, EgDateTime);
                yield return new DocumentDataTypeFormat("", "ddd, d MMMM yyyy"				, EgDateTime);
                yield return new DocumentDataTypeFormat("", "dddd, d MMMM yyyy"				, EgDateTime);
                yield return new DocumentDataTypeFormat("", "dd/MM/yyyy HH:mm:ss"				, EgDateTime);
                yield return new DocumentDataTypeFormat("", "dd/MM/yyyy h:mm:ss tt"				, EgDateTime);
            }

            else if (DataType == typeof(bool))
            {
                // Previews here are fixed strings, since bool does not implement IFormattable.
                yield return new DocumentDataTypeFormat("Yes or No"       , "Yes/No"     , "Yes");
                yield return new DocumentDataTypeFormat("Y or N"	, "Y/N"         , "Y");
                yield return new DocumentDataTypeFormat("True or False"	, "True/False"  , "True");
            }

			else  // "Object" or anything else
			{
				yield return new DocumentDataTypeFormat("Default"		, ""	, "");
			}
		}
	}

	/// <summary>
	/// One selectable output format: the command written into OUTPUT commands, a description, and a
	/// preview example computed once in the constructor.
	/// </summary>
	public class DocumentDataTypeFormat
	{
		private string _Description;
		private string _Command;
		private string _Example;

		public DocumentDataTypeFormat(string Description, string Command, object Example)
		{
			_Description = Description;
			_Command	 = Command;
			if (Example is string)
			{
				_Example = (string)Example;
			}
			else if (Example is System.IFormattable)
			{
				// The command serves as the format string with a null provider, so the preview
				// follows the current culture; an example that is neither a string nor
				// IFormattable leaves _Example null.
				_Example = ((System.IFormattable)Example).ToString(Command, null);
			}
		}

		public string Description
		{
			get { return _Description; }
		}

		public string Command
		{
			get { return _Command; }
		}

		public string Example
		{
			get { return _Example; }
		}

		public override string ToString()
		{
			// Example: command "#,0", description "Comma separator" and example "1,234" give "#,0
			// - Comma separator  e.g. 1,234"; the string "Default" entry gives just "Default".
			StringBuilder Text = new StringBuilder(Command);
			if (Command != string.Empty)
			{
				Text.Append(" - ");
			}
			if (Description != string.Empty)
			{
				Text.Append(Description);
			}
			if (Example != string.Empty)
			{
				Text.Append("  e.g. " + Example);
			}
			return Text.ToString();
		}
	}
}
