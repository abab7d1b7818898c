// Stands in for the ExcelDataReader.DataSet package: AsDataSet, reading every sheet of an
// ExcelDataReader (the served package) into a DataSet.
using System.Data;

namespace ExcelDataReader
{
    public static class ExcelDataReaderExtensions
    {
        /// <summary>
        /// One table per sheet, named after the sheet, with columns Column0, Column1... and every
        /// row of the sheet (the first row is data, not headings).
        /// </summary>
        public static DataSet AsDataSet(this IExcelDataReader Reader)
        {
            DataSet Result = new DataSet();
            Reader.Reset();
            do
            {
                DataTable Table = new DataTable(Reader.Name);
                while (Reader.Read())
                {
                    while (Table.Columns.Count < Reader.FieldCount)
                        Table.Columns.Add("Column" + Table.Columns.Count.ToString(), typeof(object));
                    object[] Values = new object[Table.Columns.Count];
                    for (int i = 0; i < Reader.FieldCount; i++)
                        Values[i] = Reader.GetValue(i);
                    Table.Rows.Add(Values);
                }
                Result.Tables.Add(Table);
            }
            while (Reader.NextResult());
            return Result;
        }
    }
}
