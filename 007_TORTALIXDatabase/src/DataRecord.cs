using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TORTALIX.General;

namespace TORTALIX.Database
{
  /// <summary>
  /// Wrapper for data record or data row with convenient value retrieval methods
  /// </summary>
  public class DataRecord
  {

    #region --- Private Members -----------------------------------

    // Database type
    private DatabaseType _DatabaseType;

    // True if this a row else false
    private bool _IsRow;

    // IDataRow
    private DataRow _DataRow;

    // IDataRecord
    private IDataRecord _DataRecord;

    // Field names which corespond to the IDataRecord field values
    private Dictionary<string, int> _FieldNames;

        #endregion

    // ########################################################################
    #region --- Static routines -----------------------------------

    /// <summary>
    /// Util method to create a dictionary of field names to help with datarecord construction 
    /// </summary>
    /// <returns></returns>
    public static Dictionary<string, int> CreateDictionary(IDataRecord DataRecord)
    {
      // Keys are lower-cased, so reader lookups ignore case; two columns differing only in case
      // make Add throw.
      Dictionary<string, int> Dict = new Dictionary<string, int>();

      for (int count = 0; count < DataRecord.FieldCount; count++)
      {
        Dict.Add(DataRecord.GetName(count).ToLower(), count);
      }

      return Dict;
    }

    #endregion


    #region --- Constructors -------------------------------------------------

    /// <summary>
    /// Constructor based upon the given row
    /// </summary>
    /// <param name="DataRow"></param>
    public DataRecord(DataRow DataRow, DatabaseType? DatabaseType=null)
    {
      _DataRow = DataRow;
      _IsRow = true;
      // Without a value the field keeps the enum default, which DBValueToValue then receives.
      if (DatabaseType.HasValue)
      {
        _DatabaseType = (DatabaseType)DatabaseType;
      }
    }

    /// <summary>
    /// Constructor based upon the given data record
    /// </summary>
    /// <param name="DataRecord"></param>
    /// <param name="FieldNames"></param>
    /// <param name="DatabaseType"></param>
    public DataRecord(IDataRecord DataRecord, Dictionary<string, int> FieldNames, DatabaseType? DatabaseType=null)
    {
      _DataRecord = DataRecord;
      // Keys must be lower case, as made by CreateDictionary, since the indexer lower-cases the
      // name before the lookup.
      _FieldNames = FieldNames;
      if (DatabaseType.HasValue)
      {
        _DatabaseType = (DatabaseType)DatabaseType;
      }
    }

    #endregion

    #region --- Properties -------------------------------------------------

    /// <summary>
    /// Database type
    /// </summary>
    public DatabaseType DatabaseType
    {
      get
      {
        return _DatabaseType;
      }
    }
    #endregion

    #region --- Methods -------------------------------------------------

    /// <summary>
    /// Get the value of the named field
    /// </summary>
    /// <param name="FieldName"></param>
    /// <returns></returns>
    public object this[string FieldName]
    {
      get
      {
        // its a row
        if (_IsRow)
        {
          // DataRow column lookup is itself case-insensitive, so both paths accept any letter
          // case.
          return _DataRow[FieldName];

        }

        // An unknown name throws KeyNotFoundException here rather than returning null.
        return _DataRecord[_FieldNames[FieldName.ToLower()]];

      }
    }


    /// <summary>
    /// Check if the given field name exists among the fields
    /// </summary>
    /// <param name="FieldName"></param>
    /// <returns></returns>
    public bool ContainsFieldName(string FieldName)
    {
      if (_IsRow)
      {
        return _DataRow.Table.Columns.Contains(FieldName);
      }

      return _FieldNames.ContainsKey(FieldName.ToLower());
    }

    /// <summary>
    /// Check if the field is DB null
    /// </summary>
    /// <param name="FieldName"></param>
    /// <returns></returns>
    public bool IsNull(string FieldName)
    {
      return Convert.IsDBNull(this[FieldName]);
    }

    /// <summary>
    /// Check if the field is empty (null or empty string)
    /// </summary>
    /// <param name="FieldName"></param>
    /// <returns></returns>
    public bool IsEmpty(string FieldName)
    {
      // Whitespace-only text also counts as empty.
      return IsNull(FieldName) || string.IsNullOrWhiteSpace(AsString(FieldName));
    }

    /// <summary>
    /// Get the value of the named field as a string
    /// </summary>
    /// <param name="FieldName"></param>
    /// <returns></returns>
    public string AsString(string FieldName)
    {
      string _Return = (string)FormatSQL.DBValueToValue(GenericDBDataType.String, this[FieldName], DatabaseType);
      if (_Return==null)
      {
        // A null converted value becomes an empty string, so AsString never returns null.
        return string.Empty;
      }
      return _Return;
    }

    /// <summary>
    /// Get the value of the named field as an integer
    /// </summary>
    /// <param name="FieldName"></param>
    /// <returns></returns>
    public int AsInt(string FieldName)
    {
      // The unboxing cast throws if the converter returns null, so use AsNInt for columns that may
      // be null.
      return (int)FormatSQL.DBValueToValue(GenericDBDataType.Int, this[FieldName], DatabaseType);
    }

    /// <summary>
    /// Get the value of the named field as a nullable integer [will be null if corresponding DB value is null]
    /// </summary>
    /// <param name="FieldName"></param>
    /// <returns></returns>
    public int? AsNInt(string FieldName)
    {
      if (IsNull(FieldName)) return null; return AsInt(FieldName);
    }

    /// <summary>
    /// Get the value of the named field as a long
    /// </summary>
    /// <param name="FieldName"></param>
    /// <returns></returns>
    public long AsLong(string FieldName)
    {
      return (long)FormatSQL.DBValueToValue(GenericDBDataType.Long, this[FieldName], DatabaseType);
    }

    /// <summary>
    /// Get the value of the named field as a nullable long [will be null if corresponding DB value is null]
    /// </summary>
    /// <param name="FieldName"></param>
    /// <returns></returns>
    public long? AsNLong(string FieldName)
    {
      if (IsNull(FieldName)) return null; return AsLong(FieldName);
    }

    /// <summary>
    /// Get the value of the named field as a Currency [decimal]
    /// </summary>
    /// <param name="FieldName"></param>
    /// <returns></returns>
    public decimal AsDecimal(string FieldName)
    {
      // Read through the Currency type, so the value follows currency conversion rules rather than
      // a general decimal type.
      return (decimal)FormatSQL.DBValueToValue(GenericDBDataType.Currency, this[FieldName], DatabaseType);
    }

    /// <summary>
    /// Get the value of the named field as a nullable currency [will be null if corresponding DB value is null]
    /// </summary>
    /// <param name="FieldName"></param>
    /// <returns></returns>
    public decimal? AsNDecimal(string FieldName)
    {
      if (IsNull(FieldName)) return null; return AsDecimal(FieldName);
    }

    /// <summary>
    /// Get the value of the named field as a bool
    /// </summary>
    /// <param name="FieldName"></param>
    /// <returns></returns>
    public bool AsBool(string FieldName)
    {
      return (bool)FormatSQL.DBValueToValue(GenericDBDataType.Bool, this[FieldName], DatabaseType);
    }

    /// <summary>
    /// Get the value of the named field as a nullable bool [will be null if corresponding DB value is null]
    /// </summary>
    /// <param name="FieldName"></param>
    /// <returns></returns>
    public bool? AsNBool(string FieldName)
    {
      if (IsNull(FieldName)) return null; return AsBool(FieldName);
    }

    /// <summary>
    /// Get the value of the named field as a DateTime
    /// </summary>
    /// <param name="FieldName"></param>
    /// <returns></returns>
    public DateTime AsDateTime(string FieldName)
    {
      return (DateTime)FormatSQL.DBValueToValue(GenericDBDataType.DateTime, this[FieldName], DatabaseType);
    }

    /// <summary>
    /// Get the value of the named field as a nullable DateTime [will be null if corresponding DB value is null]
    /// </summary>
    /// <param name="FieldName"></param>
    /// <returns></returns>
    public DateTime? AsNDateTime(string FieldName)
    {
      if (IsNull(FieldName)) return null; return AsDateTime(FieldName);
    }

    /// <summary>
    /// Get the value of the named field as a Guid
    /// </summary>
    /// <param name="FieldName"></param>
    /// <returns></returns>
    public Guid AsGuid(string FieldName)
    {
      return (Guid)FormatSQL.DBValueToValue(GenericDBDataType.Guid, this[FieldName], DatabaseType);
    }

    /// <summary>
    /// Get the value of the named field as a nullable Guid [will be null if corresponding DB value is null]
    /// </summary>
    /// <param name="FieldName"></param>
    /// <returns></returns>
    public Guid? AsNGuid(string FieldName)
    {
      if (IsNull(FieldName)) return null; return AsGuid(FieldName);
    }

    #endregion
  }
}
