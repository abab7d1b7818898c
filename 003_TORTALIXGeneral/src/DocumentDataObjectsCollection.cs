using System;

namespace TORTALIX.General
{
	/// <summary>
	/// Keyed by variable name and kept sorted. This fixes the parameter order of the generated
	/// ProduceDocument method.
	/// </summary>
	public class DocumentDataObjectsCollection : System.Collections.Generic.SortedDictionary<string, DocumentDataObject>
	{
		/// <summary>Constructor</summary>
		public DocumentDataObjectsCollection() : base() { }

		/// <summary>Add an item to the collection</summary>
		public void Add(Type DataType, string VariableName, object Value)
		{
			if (DataType == typeof(Object))
				throw new Exception("You cannot add a data type of Object");

			// A duplicate or null name throws from the dictionary.
			base.Add(VariableName, new DocumentDataObject(DataType, Value));
		}

		/// <summary>Add an item to the collection</summary>
		public void Add(Type DataType, string VariableName)
		{
			Add(DataType, VariableName, null);
		}

		/// <summary>Add an item to the collection, the data type of the object can be inferred from the value</summary>
		public void Add(string VariableName, object Value)
		{
			// The type is read from Value, so Value must not be null.
			Add(Value.GetType(), VariableName, Value);
		}

		/// <summary>Get the value of an item in the collection</summary>
		public DocumentDataObject this [string VariableName] { get { return base[VariableName]; } }
	}

	public class DocumentDataObject
	{
		public DocumentDataObject(Type DataType, object Value)
		{
			_DataType = DataType;
			_Value = Value;
		}

		/// <summary>This property specifies the .Net data type, the actual value passed to Document.Assemble must be of the same type or a subclass of the same type</summary>
		/// <remarks>You cannot specify DataType=Object and the value should be one of the following .Net types:
		///
		/// String, Integer, Decimal, DateTime, Boolean, Binary, integer arrays, decimal arrays, DateTime arrays, Boolean arrays, Binary arrays,
		/// strongly typed classes, arrays of strongly typed classes, strongly typed arrays
		///
		/// class string tree that contains strongly typed classes must be built from:
		/// String, Integer, Decimal, DateTime, Boolean, Binary, strongly typed classes</remarks>
		public Type DataType { get { return _DataType; } }

		/// <summary>This property sets the value of the object, the value must be of the same type as DataType or a subclas of DataType</summary>
		public object Value { get { return _Value; } set { _Value = value; } }

		private Type _DataType;
		private object _Value;
	}
}
