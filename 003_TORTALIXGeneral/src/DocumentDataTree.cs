/*
 * Presents a data type as a browsable tree whose children are the type's public instance
 * properties, read by reflection the first time Children is accessed. Any node can also be turned
 * into an OUTPUT command for a document template, built from the node's path and its chosen
 * format.
 */
using System.Collections.Generic;
using System.Text;
using System.Reflection;

namespace TORTALIX.General
{
    public class DocumentDataTree : Tree<DocumentDataTreeInfo>
	{
		/// <summary>
		/// Set after the first Children read, so reflection runs at most once per node, including
		/// root and non-class nodes, which get no reflected children.
		/// </summary>
		private bool _ChildrenLoaded;
		public DocumentDataTree(DocumentDataTreeInfo Value) : base(Value)
		{
		}

		protected override Tree<DocumentDataTreeInfo> CreateNewChild(DocumentDataTreeInfo Value)
		{
			return new DocumentDataTree(Value);
		}

		protected override string GetDefaultDelimiter()
		{
			return ".";
		}

		public override string ValueToString()
		{
			return Value.UseageSyntax;
		}

		public override Tree<DocumentDataTreeInfo>.ChildNodes<DocumentDataTreeInfo> Children
		{
			get
			{
				if (!_ChildrenLoaded)
				{
					if (IsRoot == false)
					{
						if (Value.IsClass)
						{
							// SortedList orders the properties by name, so children are appended
							// alphabetically rather than in reflection order.
							SortedList<string, System.Type> PropertiesAndTypes = new SortedList<string, System.Type>();
							foreach (PropertyInfo Info in Value.DataType.GetProperties(BindingFlags.Instance | BindingFlags.Public))
							{
								PropertiesAndTypes.Add(Info.Name, Info.PropertyType);
							}

							foreach (KeyValuePair<string, System.Type> Property in PropertiesAndTypes)
							{
								DocumentDataTreeInfo DocInfo = new DocumentDataTreeInfo(Property.Key, Property.Value);
								AppendChild(DocInfo);
							}
						}
					}
					_ChildrenLoaded = true;
				}
				return base.Children;
			}
		}

		public string GetCommandText(DocumentAssembler DocumentAssembler)
		{
			StringBuilder Str = new StringBuilder();
			Str.Append(DocumentAssembler.CommandSectionStartString);
			Str.Append("OUTPUT " + Path(false));
			if (Value.Format.Command != string.Empty)
			{
				// Example: for a node whose path text is Customer.Total and whose format command
				// is "#,0", the result is the start string, then OUTPUT Customer.Total,"#,0", then
				// the end string; with an empty command the quoted part is left out.
				Str.Append(",\"" + Value.Format.Command + "\"");
			}
			Str.Append(DocumentAssembler.CommandSectionEndString);

			return Str.ToString();
		}
	}
}
