using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Text;

namespace TORTALIX.General
{
	// **********************************************************
	// To generate a safe wrapper to all objects, first run
	// ClassSafeWrapper.DeclareClasses on all the classes
	// and waste you wish to pass in the database and write
	// the text into a file with a .cs extension and import
	// the library at compile time. Once this is done compile
	// and associate the program with this wrapper.
	//  **NOTE** do not make any changes to the class safe
	//  **       wrapper class after compiling the program
	//  **       with a .cs extension
	// **********************************************************
	// ***** for more information see classes' methods *****
	///<summary>
	///This class instantiates a set of class files to
	///generate a safe wrapper for all to use without having to
	///always serialize objects.
	///<para>
	///This is usefull for generating types that are hard to or cannot
	///be serilized safely into a database. As well as cutting out the
	///wear in serializing and deseriliazing data.
	///</para>
	///</summary>
	static public class ClassSafeWrapper
	{
		/// <summary>
		/// Describes how a member type is stored in generated code: its element type, whether it
		/// becomes an array, whether it is Nullable, and whether a generated class is needed for
		/// it.
		/// </summary>
		public class ObjectDefinition
		{
			Type _DataType;
			bool _IsArray;
			bool _IsNullable;
			bool _IsClass;

			public ObjectDefinition(Type DataType, bool IsArray, bool IsNullable, bool IsClass)
			{
				_DataType = DataType;
				_IsArray = IsArray;
				_IsNullable = IsNullable;
				_IsClass = IsClass;
			}

			public Type DataType { get { return _DataType; } }
			public bool IsArray { get { return _IsArray; } }
			public bool IsNullable { get { return _IsNullable; } }
			public bool IsClass { get { return _IsClass; } }
		}

		/// <summary>
		/// Reduces a type to its generated form. Enums and Color become String, and any non-string
		/// IEnumerable becomes an array. For example, List&lt;int?&gt; gives DataType Int32,
		/// IsArray true, IsNullable true and IsClass false.
		/// </summary>
		static public ObjectDefinition Definition(Type DataType)
		{
			Type tmpType = DataType;
			bool tmpIsArray = DataType.IsArray;
			bool tmpIsNullable = false;

			if (DataType.HasElementType)
				tmpType = DataType.GetElementType();

			if (tmpType.IsEnum)
				tmpType = typeof(string);
			else
				if (tmpType == typeof(Color))
			{
				tmpType = typeof(string);
			}

			// String is excluded because it implements IEnumerable but must stay a single value.
			if ((!tmpIsArray) && (tmpType != typeof(string)) && (DataType.GetInterface("IEnumerable") != null))
			{
				tmpType = typeof(Object);
				tmpIsArray = true;

				// The element type is the parameter of the first one-argument Add found. A
				// collection without one, such as one whose Add takes a key and a value, stays an
				// Object array.
				foreach (MethodInfo Method in DataType.GetMethods())
					if (Method.Name == "Add")
					{
						ParameterInfo[] Params = Method.GetParameters();
						if (Params.Length == 1)
						{
							tmpType = Params[0].ParameterType;
							break;
						}
					}
			}

			// This runs after the collection step, so a list of nullable items is unwrapped too.
			if ((tmpType.IsGenericType) && (tmpType.GetGenericTypeDefinition().ToString().StartsWith("System.Nullable")))
			{
				tmpType = tmpType.GetGenericArguments()[0];
				tmpIsNullable = true;
			}

			// Object and String count as plain values, so no class is generated for them.
			return new ObjectDefinition(tmpType, tmpIsArray, tmpIsNullable, ((tmpType.IsClass) && (tmpType != typeof(string)) && (tmpType != typeof(Object))));
		}

		/// <summary>
		/// Use to generate source code for a set of class
		/// </summary>
		/// <param name="ObjectTypes">Set of Type objects that should be declared</param>
		/// <returns></returns>
		static public string DeclareClasses(Type[] ObjectTypes)
		{
			// This list is shared across all requested types, so a class reached from several
			// roots is declared only once.
			List<string> Classes = new List<string>();
			StringBuilder Declaration = new StringBuilder();

			foreach (Type ObjectType in ObjectTypes)
			{
				ObjectDefinition ObjectDef = Definition(ObjectType);
				if (ObjectDef.IsClass)
				{
					DeclareClass(ObjectDef, Classes, Declaration);
				}
			}

			return Declaration.ToString();
		}

		static private void DeclareClass(ObjectDefinition ObjectDef, List<string> Classes, StringBuilder Declaration)
		{
			if (!ObjectDef.IsClass)
				throw new Exception("ObjectDefinition is not a class");

			// get out if it's already done
			if (Classes.Contains(ObjectDef.DataType.Name))
				return;
			// The name is recorded before the members are visited, so self-referencing or mutually
			// referencing types stop recursing. Names are compared without their namespace, so two
			// types with the same Name produce one declaration.
			Classes.Add(ObjectDef.DataType.Name);

			// declare the class
			StringBuilder ClassBuilder = new StringBuilder();
			// Each readable public property and each public field becomes a public field of the
			// reduced type. For example, int? Count gives "public Int32? Count;" and List<Order>
			// Lines gives "public Order[] Lines;".
			ClassBuilder.AppendLine("public class " + ObjectDef.DataType.Name);

			// open class
			ClassBuilder.AppendLine("{");

			// properties
			PropertyInfo[] Properties = ObjectDef.DataType.GetProperties(BindingFlags.Public | BindingFlags.Instance);
			// Interfaces, and any type that an Image can be assigned to, are skipped. That
			// includes Image itself and also object, so object-typed members get no field.
			foreach (var Property in Properties)
				if ((!Property.PropertyType.IsInterface) && (!Property.PropertyType.IsAssignableFrom(typeof(System.Drawing.Image))) && (Property.CanRead))
				{
					ObjectDefinition PropertyObjectDef = Definition(Property.PropertyType);
					ClassBuilder.Append("    public " + PropertyObjectDef.DataType.Name);

					if (PropertyObjectDef.IsNullable)
						ClassBuilder.Append("?");

					if (PropertyObjectDef.IsArray)
						ClassBuilder.Append("[]");

					ClassBuilder.AppendLine(" " + Property.Name + ";");
				}

			// fields
			FieldInfo[] Fields = ObjectDef.DataType.GetFields(BindingFlags.Public | BindingFlags.Instance);
			foreach (var Field in Fields)
				if ((!Field.FieldType.IsInterface) && (!Field.FieldType.IsAssignableFrom(typeof(System.Drawing.Image))))
				{
					ObjectDefinition FieldObjectDef = Definition(Field.FieldType);
					ClassBuilder.Append("    public " + FieldObjectDef.DataType.Name);

					if (FieldObjectDef.IsNullable)
						ClassBuilder.Append("?");

					if (FieldObjectDef.IsArray)
						ClassBuilder.Append("[]");

					ClassBuilder.AppendLine(" " + Field.Name + ";");
				}

			// close
			ClassBuilder.AppendLine("}");

			// save class to the declaration
			Declaration.Append(ClassBuilder.ToString());

			// append the rest later
			foreach (var Property in Properties)
				if ((!Property.PropertyType.IsInterface) && (!Property.PropertyType.IsAssignableFrom(typeof(System.Drawing.Image))) && (Property.CanRead))
				{
					// Member classes are declared after this class's closing brace, so the output
					// is a flat list of top-level classes.
					ObjectDefinition PropertyObjectDef = Definition(Property.PropertyType);
					if (PropertyObjectDef.IsClass)
						DeclareClass(PropertyObjectDef, Classes, Declaration);
				}

			// fields
			foreach (var Field in Fields)
				if ((!Field.FieldType.IsInterface) && (!Field.FieldType.IsAssignableFrom(typeof(System.Drawing.Image))))
				{
					ObjectDefinition FieldObjectDef = Definition(Field.FieldType);
					if (FieldObjectDef.IsClass)
						DeclareClass(FieldObjectDef, Classes, Declaration);
				}
		}

		/// <summary>
		/// Use to wrap a class instance
		/// </summary>
		/// <param name="ObjectType">The Type of the orignal object</param>
		/// <param name="ObjectValue">Orginal value</param>
		/// <param name="Assembly">Assemlby of the auto generated classes (this)</param>
		/// <param name="NameSpace">Name space of auto generated classes (TORTALIX.General)</param>
		/// <returns>An instance of the wrapped object</returns>
		static public object WrapClassInstance(Type ObjectType, object ObjectValue, Assembly Assembly, string NameSpace)
		{
			// Objects and WrappedObjects are parallel stacks. At each index they hold a source
			// object with the type it is wrapped as, and its wrapper, for every class currently
			// being copied.
			return WrapClassInstance(ObjectType, ObjectValue, Assembly, NameSpace, new List<KeyValuePair<object, Type>>(), new List<object>());
		}

		/// <summary>
		/// Copies ObjectValue into instances of the generated classes found in Assembly under
		/// NameSpace. Collections become typed arrays of wrapped items.
		/// </summary>
		static private object WrapClassInstance(Type ObjectType, object ObjectValue, Assembly Assembly, string NameSpace, List<KeyValuePair<object, Type>> Objects, List<object> WrappedObjects)
		{
			if (ObjectValue == null)
				return null;

			// if the object is not an array
			ObjectDefinition ObjectDef = Definition(ObjectType);
			if (!ObjectDef.IsArray)
				return WrapItem(ObjectDef, ObjectValue, Assembly, NameSpace, Objects, WrappedObjects);

			// Create a generic list type
			Type ListType = ObjectDef.DataType;
			// The generated class must already exist, because GetType is called with throwOnError
			// true.
			if (ObjectDef.IsClass)
				ListType = Assembly.GetType(NameSpace + "." + ObjectDef.DataType.Name, true);

			if (ObjectDef.IsNullable)
				ListType = Type.GetType("System.Nullable`1", true).MakeGenericType(new Type[] { ListType });

			// Items are gathered in a List<T> and then turned into T[], so the result matches the
			// array field that the generated class declares.
			object List = MakeGenericList(ListType);
			IEnumerable OriginalList = (IEnumerable)ObjectValue;
			MethodInfo AddMethod = List.GetType().GetMethod("Add");

			// populate items
			foreach (var SubItem in OriginalList)
			{
				object Item = WrapItem(ObjectDef, SubItem, Assembly, NameSpace, Objects, WrappedObjects);
				AddMethod.Invoke(List, new object[] { Item });
			}

			// convert to array
			return List.GetType().GetMethod("ToArray").Invoke(List, null);
		}

		static private object MakeGenericList(Type DataType)
		{
			return Activator.CreateInstance(Type.GetType("System.Collections.Generic.List`1", true).MakeGenericType(new Type[] { DataType }));
		}

		static private object WrapItem(ObjectDefinition ObjectDef, object ObjectValue, Assembly Assembly, string NameSpace, List<KeyValuePair<object, Type>> Objects, List<object> WrappedObjects)
		{
			if (ObjectValue == null)
				return null;

			// A reference back to an object still being copied as the same type returns its
			// existing wrapper, which ends cycles. IndexOf compares with Equals, so an object equal
			// to an ancestor is treated as that ancestor.
			int ObjectIndex = Objects.IndexOf(new KeyValuePair<object, Type>(ObjectValue, ObjectDef.DataType));
			if (ObjectIndex > -1)
				return WrappedObjects[ObjectIndex];

			if (!ObjectDef.IsClass)
			{
				// Enums and Color are declared as String in the generated classes.
				if ((ObjectDef.DataType == typeof(string)) && (ObjectValue.GetType().IsEnum))
					return StrTools.IdentifierToNiceName(ObjectValue.ToString(), true);
				if ((ObjectDef.DataType == typeof(string)) && (ObjectValue.GetType() == typeof(Color)))
					return ObjectValue.ToString();
				return ObjectValue;
			}

			// auto create a new object
			object WrappedObject = Assembly.CreateInstance(NameSpace + "." + ObjectDef.DataType.Name);
			if (WrappedObject == null)
				throw new Exception("Could not generate an instance of auto generated class \"" + ObjectDef.DataType.Name + "\"");

			// The object is pushed before its members are copied so that children can refer back
			// to it.
			Objects.Add(new KeyValuePair<object, Type>(ObjectValue, ObjectDef.DataType));
			WrappedObjects.Add(WrappedObject);

			// copy the properties
			PropertyInfo[] Properties = ObjectDef.DataType.GetProperties(BindingFlags.Public | BindingFlags.Instance);
			foreach (var UnWrappedProperty in Properties)
			{
				if ((UnWrappedProperty.PropertyType.IsInterface) || (UnWrappedProperty.PropertyType.IsAssignableFrom(typeof(System.Drawing.Image))) || (!UnWrappedProperty.CanRead))
					continue;
				object UnWrappedValue = UnWrappedProperty.GetValue(ObjectValue, null);
				// The generated field is matched by the property name.
				FieldInfo GeneratedField = WrappedObject.GetType().GetField(UnWrappedProperty.Name, BindingFlags.Public | BindingFlags.Instance);
				if (GeneratedField == null)
					throw new Exception("Auto generated class, could not get field " + ObjectDef.DataType.Name + "." + UnWrappedProperty.Name);

				object Value = WrapClassInstance(UnWrappedProperty.PropertyType, UnWrappedValue, Assembly, NameSpace, Objects, WrappedObjects);
				GeneratedField.SetValue(WrappedObject, Value);
			}

			// copy the fields
			FieldInfo[] Fields = ObjectDef.DataType.GetFields(BindingFlags.Public | BindingFlags.Instance);
			foreach (var UnWrappedField in Fields)
				if ((!UnWrappedField.FieldType.IsInterface) && (!UnWrappedField.FieldType.IsAssignableFrom(typeof(System.Drawing.Image))))
				{
					object UnWrappedValue = UnWrappedField.GetValue(ObjectValue);
					FieldInfo GeneratedField = WrappedObject.GetType().GetField(UnWrappedField.Name, BindingFlags.Public | BindingFlags.Instance);
					if (GeneratedField == null)
						throw new Exception("Auto generated class, could not get field " + ObjectDef.DataType.Name + "." + UnWrappedField.Name);

					object Value = WrapClassInstance(UnWrappedField.FieldType, UnWrappedValue, Assembly, NameSpace, Objects, WrappedObjects);
					GeneratedField.SetValue(WrappedObject, Value);
				}

			// Popping afterwards keeps only ancestors on the stack, so an object reached through
			// two separate branches gets a separate wrapper each time.
			Objects.RemoveAt(Objects.Count - 1);
			WrappedObjects.RemoveAt(WrappedObjects.Count - 1);

			return WrappedObject;
		}

		// ************************************
		// **** Exporting and serilization ****
		// ************************************

		[Serializable()]
		public class DataItem
		{
			/// <summary>
			/// DataTypeName holds either a type Name or one of the markers "Null" and "Parent
			/// reference". Description holds the member name or "Item n", and Value holds a plain
			/// value or an ancestor index.
			/// </summary>
			string _Description;
			string _DataTypeName;
			bool _IsArray;
			bool _IsNullable;
			bool _IsClass;
			object _Value;
			List<DataItem> _Items = new List<DataItem>();

			public DataItem(string Description, string DataTypeName, bool IsArray, bool IsNullable, bool IsClass, object Value)
			{
				_Description = Description;
				_DataTypeName = DataTypeName;
				_IsArray = IsArray;
				_IsNullable = IsNullable;
				_IsClass = IsClass;
				_Value = Value;
			}

			public string Description { get { return _Description; } }
			public string DataTypeName { get { return _DataTypeName; } }
			public bool IsArray { get { return _IsArray; } }
			public bool IsNullable { get { return _IsNullable; } }
			public bool IsClass { get { return _IsClass; } }
			public object Value { get { return _Value; } }
			public List<DataItem> Items { get { return _Items; } }
			public override string ToString()
			{
				return "Description:" + Description + "  DataTypeName:" + DataTypeName + "  IsArray:" + IsArray.ToString() + "  IsNullable:" + IsNullable.ToString() + "  IsClass:" + IsClass.ToString() + "  Value:" + (Value == null ? "" : Value.ToString());
			}

			private string ToString(int Level)
			{
				StringBuilder Builder = new StringBuilder();
				Builder.AppendLine("Level:" + Level.ToString() + "  " + ToString());
				Level++;
				foreach (var Item in Items)
					Builder.AppendLine(StrTools.Repeat("    ", Level) + Item.ToString(Level));
				// Trim removes the trailing line break left by AppendLine.
				return Builder.ToString().Trim();
			}

			public string ToString(bool IncludeChildren)
			{
				if (!IncludeChildren)
					return ToString();
				else
					return this.ToString(0);
			}
		}

		/// <summary>
		/// Builds a serializable DataItem tree from an object graph. A back reference to an
		/// enclosing object is written as that object's depth in the stack.
		/// </summary>
		static public DataItem ExportClassInstance(string Description, Type ObjectType, object ObjectValue)
		{
			return ExportClassInstance(Description, ObjectType, ObjectValue, new List<KeyValuePair<object, Type>>());
		}

		static private DataItem ExportClassInstance(string Description, Type ObjectType, object ObjectValue, List<KeyValuePair<object, Type>> Objects)
		{
			ObjectDefinition ObjectDef = Definition(ObjectType);
			// A null keeps IsNullable but carries no type name.
			if (ObjectValue == null)
				return new DataItem(Description, "Null", false, ObjectDef.IsNullable, false, null);

			// if the object is not an array
			if (!ObjectDef.IsArray)
				return ExportItem(Description, ObjectDef, ObjectValue, Objects);

			// Create a generic list type
			DataItem List = new DataItem(Description, ObjectDef.DataType.Name, true, ObjectDef.IsNullable, ObjectDef.IsClass, null);
			IEnumerable OriginalList = (IEnumerable)ObjectValue;

			// add items
			int Index = 0;

			foreach (var SubItem in OriginalList)
			{
				// Elements are described as "Item 0", "Item 1" and so on, in enumeration order.
				List.Items.Add(ExportItem("Item " + Index.ToString(), ObjectDef, SubItem, Objects));
				Index++;
			}

			return List;
		}

		static private DataItem ExportItem(string Description, ObjectDefinition ObjectDef, object ObjectValue, List<KeyValuePair<object, Type>> Objects)
		{
			if (ObjectValue == null)
				return new DataItem(Description, "Null", false, ObjectDef.IsNullable, false, null);

			int ObjectIndex = Objects.IndexOf(new KeyValuePair<object, Type>(ObjectValue, ObjectDef.DataType));
			// A back reference is written as "Parent reference" with the ancestor's stack index,
			// where 0 is the root. This only happens when the declared type equals the type the
			// ancestor was exported as; otherwise the ancestor is exported again as the declared
			// type. For example, a root A holding a B whose property points to A gives Value 0.
			if (ObjectIndex > -1)
				return new DataItem(Description, "Parent reference", false, ObjectDef.IsNullable, false, ObjectIndex);

			// Enums become their nice-name text, and Color or any type without [Serializable]
			// becomes its ToString text, so the tree stays serializable. DataTypeName is String in
			// these cases because Definition already maps enums and Color to it.
			if (!ObjectDef.IsClass)
			{
				// convert the value to types that can be easily serilized
				if (ObjectValue.GetType().IsEnum)
					ObjectValue = StrTools.IdentifierToNiceName(ObjectValue.ToString(), true);
				else
					if (ObjectValue.GetType() == typeof(Color))
				{
					ObjectValue = ObjectValue.ToString();
				}
				else
					if (ObjectValue.GetType().GetCustomAttributes(typeof(SerializableAttribute), false).Length == 0)
				{
					ObjectValue = ObjectValue.ToString();
				}

				return new DataItem(Description, ObjectDef.DataType.Name, false, ObjectDef.IsNullable, false, ObjectValue);
			}
			else
			{
				DataItem Item = new DataItem(Description, ObjectDef.DataType.Name, false, ObjectDef.IsNullable, true, null);
				// The object is pushed before its members and popped after them, matching the
				// stack that ImportItem rebuilds, so ancestor indexes line up.
				Objects.Add(new KeyValuePair<object, Type>(ObjectValue, ObjectDef.DataType));

				PropertyInfo[] Properties = ObjectDef.DataType.GetProperties(BindingFlags.Public | BindingFlags.Instance);
				foreach (var Property in Properties)
					if ((!Property.PropertyType.IsInterface) && (!Property.PropertyType.IsAssignableFrom(typeof(System.Drawing.Image))) && (Property.CanRead))
					{
						object Value = Property.GetValue(ObjectValue, null);
						Item.Items.Add(ExportClassInstance(Property.Name, Property.PropertyType, Value, Objects));
					}

				// fields
				FieldInfo[] Fields = ObjectDef.DataType.GetFields(BindingFlags.Public | BindingFlags.Instance);
				foreach (var Field in Fields)
					if ((!Field.FieldType.IsInterface) && (!Field.FieldType.IsAssignableFrom(typeof(System.Drawing.Image))))
					{
						object Value = Field.GetValue(ObjectValue);
						Item.Items.Add(ExportClassInstance(Field.Name, Field.FieldType, Value, Objects));
					}

				Objects.RemoveAt(Objects.Count - 1);

				return Item;
			}
		}

		/// <summary>
		/// Rebuilds generated-class instances from a tree made by ExportClassInstance.
		/// </summary>
		static public object ImportClassInstanceAndWrap(DataItem Data, Assembly Assembly, string NameSpace)
		{
			return ImportClassInstanceAndWrap(Data, Assembly, NameSpace, new List<object>());
		}

		/// <summary>
		/// WrappedObjects must hold the wrappers of the enclosing objects in order from the root,
		/// because "Parent reference" values index into it.
		/// </summary>
		static public object ImportClassInstanceAndWrap(DataItem Data, Assembly Assembly, string NameSpace, List<object> WrappedObjects)
		{
			// if the object is not an array
			if (!Data.IsArray)
				return ImportItem(Data, Assembly, NameSpace, WrappedObjects);

			// Create a type
			Type ListType;
			// Plain element types are looked up as "System." plus the name, for example "Int32"
			// gives System.Int32. Only System types that Type.GetType can find by name will
			// resolve.
			if (Data.IsClass)
				ListType = Assembly.GetType(NameSpace + "." + Data.DataTypeName, true);
			else
				ListType = Type.GetType("System." + Data.DataTypeName);

			if (ListType == null)
				throw new Exception("Cannot generate a data type for: " + Data.DataTypeName);

			if (Data.IsNullable)
				ListType = Type.GetType("System.Nullable`1", true).MakeGenericType(new Type[] { ListType });

			// Create a generic list
			object List = MakeGenericList(ListType);
			MethodInfo AddMethod = List.GetType().GetMethod("Add");

			// add items
			foreach (var SubData in Data.Items)
			{
				object Item = ImportItem(SubData, Assembly, NameSpace, WrappedObjects);
				AddMethod.Invoke(List, new object[] { Item });
			}

			// convert to array
			return List.GetType().GetMethod("ToArray").Invoke(List, null);
		}

		static private object ImportItem(DataItem Data, Assembly Assembly, string NameSpace, List<object> WrappedObjects)
		{
			if (Data.DataTypeName == "Null")
				return null;

			if (!Data.IsClass)
			{
				// "Parent reference" nodes are created with IsClass false, so they are resolved in
				// this branch.
				if (Data.DataTypeName == "Parent reference")
					return WrappedObjects[Convert.ToInt32(Data.Value)];
				else
					return Data.Value;
			}

			object WrappedObject = Assembly.CreateInstance(NameSpace + "." + Data.DataTypeName);
			if (WrappedObject == null)
				throw new Exception("Could not generate an instance of auto generated class \"" + Data.DataTypeName + "\"");
			// The wrapper is pushed before its fields are filled so that children's "Parent
			// reference" indexes can reach it.
			WrappedObjects.Add(WrappedObject);

			foreach (var SubData in Data.Items)
			{
				// Each child's Description is the source member name, which is also the generated
				// field name.
				FieldInfo WrappedField = WrappedObject.GetType().GetField(SubData.Description, BindingFlags.Public | BindingFlags.Instance);
				if (WrappedField == null)
					throw new Exception("Auto generated class, could not get field " + Data.DataTypeName + "." + SubData.Description);

				if (SubData.DataTypeName == "Parent reference")
					WrappedField.SetValue(WrappedObject, WrappedObjects[Convert.ToInt32(SubData.Value)]);
				else
					WrappedField.SetValue(WrappedObject, ImportClassInstanceAndWrap(SubData, Assembly, NameSpace, WrappedObjects));
			}

			WrappedObjects.RemoveAt(WrappedObjects.Count - 1);

			return WrappedObject;
		}

	}
}
