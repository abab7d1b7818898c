/*
 * Converts a column type declaration such as "varchar(50)" or "number(10,2)" into a DBDataFieldDef
 * holding a generic data type, a length and a decimal precision. Parse splits the text at the
 * opening parenthesis, takes the lowercased name before it and reads length and precision from the
 * comma-separated part after it, treating "max" as a special length. The name is then matched
 * against a fixed set of spellings; unmatched names become GenericDBDataType.Unkown, except raw
 * with a length other than 16, which throws.
 */
using TORTALIX.General;
using System;
using System.Data.Common;

namespace TORTALIX.Database
{
    /// <summary>
    /// Plain holder for a parsed column type; Length and DecimalPrecision stay 0 when the
    /// declaration gives no size.
    /// </summary>
    public class DBDataFieldDef
    {
        private GenericDBDataType _DataType;
        private int _Length;
        private int _DecimalPrecision;

        public GenericDBDataType DataType
        {
            get { return _DataType; }
            set { _DataType = value; }
        }

        public int Length
        {
            get { return _Length; }
            set { _Length = value; }
        }

        public int DecimalPrecision
        {
            get { return _DecimalPrecision; }
            set { _DecimalPrecision = value; }
        }
    }

    public static class DBDataField
    {
        public static DBDataFieldDef Parse(string DatabaseDataFieldDef, DatabaseType DatabaseType)
        {
            DBDataFieldDef oRet = new DBDataFieldDef();

            // Example: "varchar(50)" splits into "varchar" and "50)"; "number(10,2)" into "number"
            // and "10,2)"; text without "(" yields a single element.
            string[] sDBDFDs = DatabaseDataFieldDef.Split(new string[] { "(" }, StringSplitOptions.RemoveEmptyEntries);

            // Any trailing ']' is removed before matching; a leading '[' is kept.
            string sDBDType = sDBDFDs[0].Trim().ToLower().TrimEnd(new char[] { ']' });
            bool bMax = false;
            
            if(sDBDFDs.Length > 1)
            {
                string[] sDBDLen = sDBDFDs[1].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                // A first size argument of "max", as in "varchar(max)", sets bMax and skips
                // numeric parsing, so Length stays 0.
                bMax = sDBDLen[0].TrimEnd(new char[] { ')' }).Trim().ToLower() == "max";

                if (!bMax)
                {
                    // The text passed here still carries any closing parenthesis, e.g. "50)" for
                    // "varchar(50)" or "2)" for the precision of "number(10,2)".
                    oRet.Length = (int)StrTools.ParseInteger(sDBDLen[0]);

                    if (sDBDLen.Length > 1)
                        oRet.DecimalPrecision = (int)StrTools.ParseInteger(sDBDLen[1]);
                }
            }

            switch (sDBDType)
            {
                case "bigint":
                    oRet.DataType = GenericDBDataType.Long;
                    break;
                case "bit":
                    oRet.DataType = GenericDBDataType.Short; // In SQL, 0 is false, 1 is true.  
                    break;
                case "int":
                case "long":
                    oRet.DataType = GenericDBDataType.Int;
                    break;
                case "short":
                case "smallint":
                    oRet.DataType = GenericDBDataType.Int;
                    break;
                case "money":
                case "currency":
                case "monetaryvalue":
                    oRet.DataType = GenericDBDataType.Decimal;
                    // Currency types fix precision at 2, replacing any precision read from the
                    // declaration.
                    oRet.DecimalPrecision = 2;
                    break;
                case "double":
                case "float":
                    oRet.DataType = GenericDBDataType.Float;
                    break;
                // number takes its type from the precision read above: "number(10)" gives Int,
                // "number(10,2)" gives Decimal with precision 2.
                case "number":
                    if (oRet.DecimalPrecision == 0)
                        oRet.DataType = GenericDBDataType.Int;
                    else
                        oRet.DataType = GenericDBDataType.Decimal;
                    break;
                case "char":
                case "varchar2":
                case "varchar":
                    // Only the max size makes a character column a Memo: "varchar(max)" gives
                    // Memo, "varchar(255)" gives String with Length 255.
                    if (bMax)
                        oRet.DataType = GenericDBDataType.Memo;
                    else
                        oRet.DataType = GenericDBDataType.String;
                    break;
                case "text":
                case "longtext":
                    oRet.DataType = GenericDBDataType.Memo;
                    break;
                case "date":
                    oRet.DataType = GenericDBDataType.Date;
                    break;
                case "datetime":
                    oRet.DataType = GenericDBDataType.DateTime;
                    break;
                case "guid":
                case "uniqueidentifier":
                    oRet.DataType = GenericDBDataType.Guid;
                    break;
                case "blob":
                case "image":
                case "longbinary":
                    oRet.DataType = GenericDBDataType.Blob;
                    break;
                case "raw": // Oracle GUIDs data type is raw, 16 bytes long                    
                    // raw is accepted only at length 16 and read as a Guid; "raw(16)" gives Guid
                    // while "raw(32)" or plain "raw" throw.
                    if(oRet.Length == 16)
                        oRet.DataType = GenericDBDataType.Guid;
                    else
                        throw new System.Exception("Uknown database data type: " + sDBDType);
                    break;
                default:
                    oRet.DataType = GenericDBDataType.Unkown;
                    break;
            }

            return oRet;
        }
    }
}
