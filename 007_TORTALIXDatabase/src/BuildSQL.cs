using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using TORTALIX.General;
using System.Globalization;

namespace TORTALIX.Database
{
  /// <summary>
  /// Methods for building sql for the generic database classes
  /// </summary>
  public static class BuildSQL
  {

    /// <summary>
    /// Builds the 'create primary key' phrase
    /// </summary>
    /// <param name="TableName"></param>
    /// <param name="FieldNames">Comma delimited list of field names</param>
    /// <param name="AutoInc">Has auto increment</param>
    public static string CreatePrimaryKey(string TableName, string FieldNames, bool AutoInc=false)
    {
      // Stays empty unless auto increment is wanted, so the phrase then has only two arguments,
      // e.g. $CreatePrimaryKey("T", "A,B").
      string _AutoInc=string.Empty;
      if (AutoInc)
      {
        _AutoInc=", true";
      }
      // Names are put between double quotes unescaped, so a table or field name holding a double
      // quote would split the argument.
      return @"$CreatePrimaryKey(""" + TableName + @""", """ + FieldNames + @"""" + _AutoInc + ")";
    }

    /// <summary>
    /// Builds the 'create index' phrase
    /// </summary>
    /// <param name="TableName"></param>
    /// <param name="IndexName"></param> 
    /// <param name="FieldNames">Comma delimited list of field names</param>
    public static string CreateIndex(string TableName, string IndexName, string FieldNames)
    {
      return @"$CreateIndex(""" + TableName + @""", """ + IndexName + @""", """ + FieldNames + @""")";
    }

    /// <summary>
    /// Build the 'create unique index' phrase
    /// </summary>
    /// <param name="TableName"></param>
    /// <param name="IndexName"></param>
    /// <param name="FieldNames">Comma delimited list of field names</param>
    public static string CreateUniqueIndex(string TableName, string IndexName, string FieldNames)
    {
      return @"$CreateUniqueIndex(""" + TableName + @""", """ + IndexName + @""", """ + FieldNames + @""")";
    }

    /// <summary>
    /// Builds the 'create referential integrity' phrase
    /// </summary>
    /// <param name="TableName"></param>
    /// <param name="RefIntegrityName"></param>
    /// <param name="FieldNames">Comma delimited list of field names [for this table]</param>
    /// <param name="DestTableName">Destination table</param>
    /// <param name="DestFieldNames">Comma delimited list of field names [for the destination table]</param>
    public static string CreateRefIntegrity(string TableName, string RefIntegrityName, string FieldNames, string DestTableName, string DestFieldNames)
    {
      return @"$CreateRefIntegrity(""" + TableName + @""", """ + RefIntegrityName + @""", """ + FieldNames + @""", """ + DestTableName + @""", """ + DestFieldNames + @""")";
    }

    /// <summary>
    /// Build the 'create referential integrity by primary key' phrase
    /// </summary>
    /// <param name="TableName"></param>
    /// <param name="RefIntegrityName"></param>
    /// <param name="FieldNames">Comma delimited list of field names [for this table]</param>
    /// <param name="DestTableName">Desitination table</param>
    public static string CreateRefIntegrity(string TableName, string RefIntegrityName, string FieldNames, string DestTableName)
    {
      // An empty destination field list marks the 'by primary key' form of the phrase.
      return CreateRefIntegrity(TableName, RefIntegrityName, FieldNames, DestTableName, string.Empty);
    }

    /// <summary>
    /// Builds the 'drop primary key' phrase
    /// </summary>
    /// <param name="TableName"></param>
    public static string DropPrimaryKey(string TableName)
    {
      return @"$DropPrimaryKey(""" + TableName + @""")";
    }

    /// <summary>
    /// Builds the 'drop index' phrase
    /// </summary>
    /// <param name="TableName"></param>
    /// <param name="IndexName"></param>
    public static string DropIndex(string TableName, string IndexName)
    {
      return @"$DropIndex(""" + TableName + @""", """ + IndexName + @""")";
    }

    /// <summary>
    /// Builds the 'drop referential integrity' phrase
    /// </summary>
    /// <param name="TableName"></param>
    /// <param name="RefIntegrityName"></param>
    public static string DropRefIntegrity(string TableName, string RefIntegrityName)
    {
      return @"$DropRefIntegrity(""" + TableName + @""", """ + RefIntegrityName + @""")";
    }

    /// <summary>
    /// Build the 'alter column' phrase
    /// </summary>
    /// <param name="TableName"></param>
    /// <param name="FieldName"></param>
    /// <param name="FieldDefinition">in the form as for create table</param>
    public static string AlterColumn(string TableName, string FieldName, string FieldDefinition)
    {
      return @"$AlterColumn(""" + TableName + @""", """ + FieldName + @""", """ + FieldDefinition + @""")";
    }

        /// <summary>
        /// Create the field def string for the TextField
        /// </summary>
        /// <returns>constructed field def string</returns>
        public static string TextField(int MaxLength)
        {
            // Zero or negative lengths are refused here rather than left for the database to
            // reject.
            if (MaxLength < 1)
            {
                throw new Exception("Invalid max length for text field");
            }
            return "$FText(" + MaxLength.ToString() + ")";
        }

        /// <summary>
        /// Create the field def string for the LongIntField
        /// </summary>
        /// <returns>constructed field def string</returns>
        public static string LongIntField()
        {
            return "$FLongInt()";
        }

        /// <summary>
        /// Create the field def string for the IntField
        /// </summary>
        /// <returns>constructed field def string</returns>
        public static string IntField()
        {
            return "$FInt()";
        }

        /// <summary>
        /// Create the field def string for the ShortIntField
        /// </summary>
        /// <returns>constructed field def string</returns>
        public static string ShortIntField()
        {
            return "$FShortInt()";
        }

        /// <summary>
        /// Create the field def string for the DateTimeField
        /// </summary>
        /// <returns>constructed field def string</returns>
        public static string DateTimeField(int Precision=0)
        {
            // Zero or a negative precision gives the phrase with no argument, so the default
            // precision is left to the phrase.
            if (Precision<=0)
            {
							return "$FDateTime()";
			}
			return "$FDateTime(" + Precision.ToString() + ")";
        }

        /// <summary>
        /// Create the field def string for the DateField
        /// </summary>
        /// <returns>constructed field def string</returns>
        public static string DateField()
        {
            return "$FDate()";
        }

        /// <summary>
        /// Create the field def string for the DecimalField
        /// </summary>
        /// <returns>constructed field def string</returns>
        public static string DecimalField(int Precision, int Scale)
        {
            // A negative precision or scale falls back to 14 and 4, e.g. DecimalField(-1, 2) gives
            // $FDecimal(14,2); zero is kept as given.
            if (Precision < 0)
            {
                Precision = 14;
            }
            if (Scale < 0)
            {
                Scale = 4;
            }
            return string.Format("$FDecimal({0},{1})", Precision, Scale);
        }

        /// <summary>
        /// Create the field def string for the CurrencyField
        /// </summary>
        /// <returns>constructed field def string</returns>
        public static string CurrencyField()
        {
            return "$FCurrency()";
        }

        /// <summary>
        /// Create the field def string for the FloatField
        /// </summary>
        /// <returns>constructed field def string</returns>
        public static string FloatField()
        {
            return "$FFloat()";
        }
        /// <summary>
        /// Create the field def string for the MemoField
        /// </summary>
        /// <returns>constructed field def string</returns>
        public static string MemoField()
        {
            return "$FMemo()";
        }

        /// <summary>
        /// Return 'GuidField'
        /// </summary>
        /// <returns></returns>
        public static string GuidField()
        {
            return "$FGuid()";
        }

        /// <summary>
        /// Return 'BlobField'
        /// </summary>
        /// <returns></returns>
        public static string BlobField()
        {
            return "$FBlob()";
        }
        /// <summary>
        /// Returns a string from any kind of supported object [must be one of DateTime, Nullable{DateTime}, String, Guid]
        /// </summary>
        /// <param name="TheObject"></param>
        /// <returns></returns>
        public static string ObjectToSQL(object TheObject)
        {
            // check for null values
            if (TheObject == null || Convert.IsDBNull(TheObject))
            {
                // DBNull is matched too, so values read straight from a DataRow give the unquoted
                // word null.
                return "null";
            }


            // date time
            if (TheObject is DateTime)
            {
                // Partial seconds are always dropped on this path, so 10:15:30.750 is written as
                // second 30.
                return DateTimeToSQL(((DateTime)TheObject), false);
            }
            // nullable date time
            if (TheObject is DateTime?)
            {
                // A boxed nullable with a value boxes as a plain DateTime, so this test only
                // catches what the one above lets through.
                return DateTimeToSQL(((DateTime?)TheObject), false);
            }

            // string
            if (TheObject is string)
            {
                return StringToSQL((string)TheObject);
            }

            // guid
            if (TheObject is Guid)
            {
                return GuidToSQL(((Guid)TheObject));
            }

            // unrecognised - return to string call
            return Convert.ToString(TheObject, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts a string to a SQL string.  This is the method to use when the string may contain a delimiter.
        /// </summary>
        /// <param name="TheString"></param>
        /// <param name="IncludeEnclosingDelimiters">If include then double quote chars are added around the string</param>
        /// <returns></returns>
        public static string StringToSQL(string TheString, bool IncludeEnclosingDelimiters)
        {
            // Null and empty both give null, so an empty string cannot be stored as an empty text
            // through this path.
            if (String.IsNullOrEmpty(TheString)) return "null";

            StringBuilder _SB = new StringBuilder();

            // add delimiter
            if (IncludeEnclosingDelimiters) _SB.Append("\"");

            // do preprocessing - escape special chars (escape char "\", "\"", "'", "$", "|", "(", ")")
            foreach (char _c in TheString)
            {

                // check if special character to be escaped
                if (("\"" + @"'$\|()").IndexOf(_c) > -1)
                {
                    _SB.Append(@"\");
                }

                // add character
                _SB.Append(_c);
            }

            // add delimiter
            if (IncludeEnclosingDelimiters) _SB.Append("\"");
            return _SB.ToString();
        }

        /// <summary>
        /// Converts a string to a SQL string.  This is the method to use when the string may contain a delimiter.
        /// </summary>
        /// <param name="TheString"></param>
        public static string StringToSQL(string TheString)
        {
            return StringToSQL(TheString, true);
        }

        /// <summary>
        /// Converts a string to a SQL string.  This is the method to use when the string may contain a delimiter.
        /// </summary>
        /// <param name="TheString"></param>
        /// <param name="MaxLength">Length cut-off.  No cutoff if 0.</param>
        /// <param name="IncludeEnclosingDelimiters">If include then double quote chars are added around the string</param>
        /// <returns></returns>
        public static string StringToSQL(string TheString, int MaxLength, bool IncludeEnclosingDelimiters)
        {

            // Only null is checked here; an empty string is turned into null by the overload
            // called below.
            if (TheString == null) return "null";

            // limit length if required
            if (MaxLength > 0 && TheString.Length > MaxLength)
            {
                // Cutting comes before escaping, so the escaped result can be longer than
                // MaxLength once backslashes are added.
                return StringToSQL(TheString.Remove(MaxLength), IncludeEnclosingDelimiters);
            }
            else
            {
                return StringToSQL(TheString, IncludeEnclosingDelimiters);
            }
        }


        /// <summary>
        /// Converts a string to a SQL string.  This is the method to use when the string may contain a delimiter.
        /// </summary>
        /// <param name="TheString"></param>
        /// <param name="MaxLength">Length cut-off.  No cutoff if 0.</param>
        public static string StringToSQL(string TheString, int MaxLength)
        {
            return StringToSQL(TheString, MaxLength, true);
        }

        /// <summary>
        /// Converts a DateTime value to a SQL string
        /// </summary>
        /// <param name="TheDateTime"></param>
        /// <param name="AllowPartialSeconds">If false then partial seconds are ignored</param>
        /// <returns></returns>
        public static string DateTimeToSQL(DateTime? TheDateTime, bool AllowPartialSeconds=false)
        {

            if (TheDateTime==null) return "null";

            // Both sides are always evaluated because of the non-short-circuit &, and ticks are
            // only used when partial seconds exist and are allowed.
            if (DateTools.TicksPastTheSecond(TheDateTime.Value)>0 & AllowPartialSeconds)
            {
                return "$DateTime(" + TheDateTime.Value.Ticks.ToString() + ")";
            }
            else
            {
			    // Day comes before month and year, e.g. 3 Feb 2024 14:05:09 gives
			    // $DateTime(3,2,2024,14,5,9).
			    return "$DateTime(" + TheDateTime.Value.Day.ToString() + "," + TheDateTime.Value.Month.ToString() + "," + TheDateTime.Value.Year.ToString() + "," + TheDateTime.Value.Hour.ToString() + "," + TheDateTime.Value.Minute.ToString() + "," + TheDateTime.Value.Second.ToString() + ")";
            }
        }

        /// <summary>
        /// Converts a DateTime value to a SQL string
        /// </summary>
        /// <param name="TheDateTime"></param>
        /// <returns></returns>
        public static string DateToSQL(DateTime? TheDateTime)
        {
            if (TheDateTime == null) return "null";

            // Time of day is dropped; same day, month, year order as DateTimeToSQL.
            return "$Date(" + TheDateTime.Value.Day.ToString() + "," + TheDateTime.Value.Month.ToString() + "," + TheDateTime.Value.Year.ToString() + ")";
        }        

        /// <summary>
        /// Converts a boolean value to a SQL string
        /// </summary>
        public static string BoolToSQL(bool? TheBool)
        {
            if (TheBool==null) return "null";

            // Booleans are stored as the quoted text Y or N.
            return StringToSQL(((bool)TheBool).BoolToStr("Y","N"));
        }

        /// <summary>
        /// Converts a GUID value to a SQL string
        /// </summary>
        public static string GuidToSQL(Guid? TheGuid)
        {

            if (TheGuid == null) return "null";
            // The empty GUID is written as null, so an all-zero GUID cannot be stored through this
            // method.
            if (TheGuid == Guid.Empty) return "null";

            return @"$Guid(""" + TheGuid.ToString() + @""")";
        }

        /// <summary>
        /// Get SQL to retrieve current DateTime of the database server
        /// </summary>
        public static string CurrentDateTime()
        {
            return "$CurrentDateTime";
        }



        /// <summary>
        /// Sql could return true if the expression is numeric
        /// </summary>
        /// <param name="Expression"></param>
        /// <returns></returns>
        public static string IsNumeric(string Expression)
        {
            // The expression is escaped and quoted here, so it is tested as a literal text rather
            // than as a field reference.
            return @"$IsNumeric(" + StringToSQL(Expression) + ")";
        }

        /// <summary>
        /// Sql which casts the given expression (which should reference an integer or numeric field) to a text field
        /// </summary>
        /// <param name="Expression"></param>
        /// <returns></returns>
        public static string CastToText(string Expression)
        {
            // The expression is inserted as is, unlike IsNumeric, so callers must pass phrase text
            // that is already escaped.
            return @"$CastToText(" + Expression + ")";
        }

        /// <summary>
        /// Sql which converts a text number to a text number which can be sorted alphabetically to give a consistent numerical sequence (null and empty strings are treated as zero)
        /// </summary>
        /// <param name="Expression"></param>
        /// <returns></returns>
        public static string IntToTextC(string Expression)
        {
            return @"$IntToTextC(" + Expression + ")";
        }

        /// <summary>
        /// Sql which returns the first valid expression from a list.
        /// </summary>
        /// <returns></returns>
        public static string Coalesce(params string[] Expression)
        {
            // A null array gives $Coalesce() with no arguments.
            return @"$Coalesce(" + (Expression == null ? null : string.Join(", ", Expression)) + ")";
        }

        /// <summary>
        /// Sql which casts the given string to upper case
        /// </summary>
        /// <param name="Expression"></param>
        /// <returns></returns>
        public static string Upper(string Expression)
        {
            return @"$Upper(" + Expression + ")";
        }

        /// <summary>
        /// Sql which casts the given string to lower case
        /// </summary>
        /// <param name="Expression"></param>
        /// <returns></returns>
        public static string Lower(string Expression)
        {
            return @"$Lower(" + Expression + ")";
        }

        /// <summary>
        /// Sql which tests if the given string is within the test string
        /// </summary>
        /// <param name="Expression"></param>
        /// <returns></returns>
        public static string Contains(string Expression)
        {
            return @"$Contains(" + Expression + ")";
        }

        /// <summary>
        /// Returns a parenthised clause which tests the fields in the Expressions in the test string (note ANDS)
        /// </summary>
        /// <param name="ExpressionsToTest"></param>
        /// <param name="ExpressionToMatch"></param>
        /// <returns></returns>
        public static string ContainsAllSeparateWords(string[] ExpressionsToTest, string ExpressionToMatch)
        {
            // A null array throws here; an empty one gives an empty clause so the caller can leave
            // out the condition.
            if (ExpressionsToTest.Length == 0) return string.Empty;


            // no words to search for
            if (string.IsNullOrEmpty(ExpressionToMatch)) return string.Empty;

            StringBuilder SB = new StringBuilder();

            // split by words
            foreach (string sWord in ExpressionToMatch.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                // test word
                SB.Append(FieldsContains(ExpressionsToTest, sWord) + " and ");
            }

            // strip trailing ' and '
            if (SB.Length > 0)
            {
                // Removes four of the five characters of " and ", leaving a single trailing space
                // before the closing bracket.
                SB.Length -= 4;
            }

            // empty test
            if (SB.Length == 0) return string.Empty;

            return @"(" + SB + ")";
        }


        /// <summary>
        /// Returns a parenthesised clause which tests the fields in the Expressions in the test string (note ORS)
        /// </summary>
        /// <param name="ExpressionsToTest"></param>
        /// <param name="ExpressionToMatch"></param>
        /// <returns></returns>
        public static string FieldsContains(string[] ExpressionsToTest, string ExpressionToMatch)
        {
            // no words to search for
            if (string.IsNullOrEmpty(ExpressionToMatch)) return string.Empty;

            StringBuilder SB = new StringBuilder();

            foreach (string s in ExpressionsToTest)
            {
                // test word
                SB.Append(BuildSQL.Upper(s) + " " + BuildSQL.Contains(BuildSQL.Upper(BuildSQL.StringToSQL(ExpressionToMatch))) + " or ");
            }

            // strip trailing ' or '
            if (SB.Length > 0)
            {
                // Removes four characters of " or ", leaving one trailing space inside the
                // bracket.
                SB.Length -= 4;
            }

            if (SB.Length == 0) return string.Empty;

            return @"(" + SB + ")";
        }


        /// <summary>
        /// Returns a clause which tests the fields in the Expressions to test (against the given word)
        /// </summary>
        /// <param name="ExpressionToTest"></param>
        /// <param name="ExpressionToMatch"></param>
        /// <returns></returns>
        public static string FieldContains(string ExpressionToTest, string ExpressionToMatch)
        {
            return FieldsContains(new string[1] { ExpressionToTest }, ExpressionToMatch);
        }

        /// <summary>
        /// Returns a parenthesised clause which splits the text into words and tests them on the given expression (note ORS)
        /// </summary>
        /// <param name="ExpressionToTest"></param>
        /// <param name="Expression"></param>
        /// <returns></returns>
        public static string ContainsAnyWords(string ExpressionToTest, string Expression)
        {
            // split by words
            if (String.IsNullOrEmpty(Expression)) return string.Empty;

            StringBuilder SB = new StringBuilder();
            foreach (string sWord in Expression.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                // test word
                SB.Append(BuildSQL.Upper(ExpressionToTest) + " " + BuildSQL.Contains(BuildSQL.Upper(BuildSQL.StringToSQL(sWord))) + " or ");
            }

            // strip trailing ' or '
            if (SB.Length > 0)
            {
                SB.Length -= 4;
            }

            if (SB.Length == 0) return string.Empty;

            return @"(" + SB + ")";
        }


        /// <summary>
        /// Sql which tests if the given string starts with the Test string
        /// </summary>
        /// <param name="Expression"></param>
        /// <returns></returns>
        public static string StartsWith(string Expression)
        {
            return @"$StartsWith(" + Expression + ")";
        }

        /// <summary>
        /// Sql which tests if the given string ends with the Test string
        /// </summary>
        /// <param name="Expression"></param>
        /// <returns></returns>
        public static string EndsWith(string Expression)
        {
            return @"$EndsWith(" + Expression + ")";
        }

        /// <summary>
        /// Returns sql which runs a grep-like regular expression match over a text field
        /// </summary>
        /// <param name="Expression"></param>
        /// <returns></returns>
        public static string Matches(string Expression)
        {
            return @"$Matches(" + Expression + ")";
        }

        /// <summary>
        /// Returns a string which represents a SQL conditional expression (quotes in supplied text are escaped)
        /// </summary>
        /// <param name="Expression"></param>
        /// <param name="TrueText"></param>
        /// <param name="FalseText"></param>
        /// <returns></returns>
        public static string ConditionField(string Expression, string TrueText, string FalseText)
        {
            // StringToSQL escapes the double quotes, so a quote in the text ends up as \".
            return @"$ConditionField(" + StringToSQL(Expression)+", "+StringToSQL(TrueText)+", "+StringToSQL(FalseText) + ")";
        }

    }
}
