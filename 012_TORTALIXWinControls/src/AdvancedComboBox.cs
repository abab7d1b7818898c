/*
 * Holds a designer for the smart-tag panel and a ComboBox that keeps a Values list parallel to
 * Items, exposing SelectedValue through the selected index. Items come from one of three sources.
 * ReadData fills them from DataSource, DisplayMember and ValueMember, adding fixed top and bottom
 * rows and an optional blank first row. LoadEnums fills them from enum names.
 * SetupValuesFromBinding fills them from a list of values supplied by the source of the
 * "SelectedValue" or "Text" binding when that source implements IExtraBindingInfo. BindingComplete
 * then derives Enabled, read-only state and max length from that source. Valid runs the required
 * check, the source's field check and the Validation event in that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using TORTALIX.General;
using System.Security.Policy;
using System.Drawing;


namespace TORTALIX.WinControls
{
	public class AdvancedComboBoxDesigner : ControlDesigner
	{
		DesignerActionListCollection _ActionLists;
		public override void InitializeNewComponent(IDictionary defaultValues)
		{
			base.InitializeNewComponent(defaultValues);
			// Clears any text that base initialization assigned, so a newly dropped box starts
			// empty.
			Control.Text = string.Empty;
		}

		public override DesignerActionListCollection ActionLists
		{
			get
			{
				// The action list is built once and cached for later requests.
				if (_ActionLists == null)
				{
					_ActionLists = new DesignerActionListCollection();
					_ActionLists.Add(new AdvancedComboBoxActionList((AdvancedComboBox)Control));
				}
				return _ActionLists;
			}
		}
	}
	public class AdvancedComboBoxActionList : DesignerActionList
	{
		AdvancedComboBox _LinkedControl;

		public AdvancedComboBoxActionList(AdvancedComboBox Ctrl)
			: base(Ctrl)
		{
			_LinkedControl = Ctrl;
		}
		public override DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection items = new DesignerActionItemCollection();
			// The panel shows two entries, each backed by the same-named property of this class.
			items.Add(new DesignerActionPropertyItem("Name", "Name"));
			items.Add(new DesignerActionPropertyItem("Required", "Required"));
			return items;
		}

		/// <summary>
		/// Throws ArgumentException when the control has no such property. The setters go through
		/// the PropertyDescriptor rather than assigning directly, so the designer is notified of
		/// the change.
		/// </summary>
		private PropertyDescriptor GetPropertyByName(String PropName)
		{
			PropertyDescriptor props = TypeDescriptor.GetProperties(_LinkedControl)[PropName];
			if (props == null)
				throw new ArgumentException("Matching property not found.", PropName);
			else
				return props;
		}

		public string Name
		{
			get { return _LinkedControl.Name; }
			set { GetPropertyByName("Name").SetValue(_LinkedControl, value); }
		}

		public bool Required
		{
			get { return _LinkedControl.Required; }
			set { GetPropertyByName("Required").SetValue(_LinkedControl, value); }
		}
	}

	/// <summary>
	/// This control allows for a ComboBox to be connected to a DataSource, or setup with a List Of Value through the IExtraBindingInfo interface.
	/// </summary>
	[Designer(typeof(AdvancedComboBoxDesigner)), ToolboxBitmap(typeof(System.Windows.Forms.ComboBox))]
	public class AdvancedComboBox : ComboBox, IValidateable, IAdvancedToolTip
	{
		bool _InitiallySelectFirstItem = false;
		bool _ReadOnly = false;
		/// <summary>
		/// True while the SelectedValue setter runs. It lets OnSelectedIndexChanged skip the
		/// read-only revert, so code can still change the selection of a read-only box.
		/// </summary>
		bool _SettingValue = false;
		object _SelectedValue = null;
		bool _DropDownOnFocus = false;
		bool _Required = false;
		object _DataSource;
		bool _BlankInLookup = false;
		/// <summary>
		/// True only when a blank row was actually inserted at index 0, unlike _BlankInLookup,
		/// which is just the requested setting. All index-to-value offsets depend on it.
		/// </summary>
		bool _BlankIsInLookup = false;
		Binding _MainBinding;
		// For IValidateable
		string _ErrorMessage = string.Empty;
		string _WarningMessage = string.Empty;
		[DefaultValue("")]
		string _DisplayMember = string.Empty;
		[DefaultValue("")]
		string _ValueMember = string.Empty;
		string _BlankInLookupText = "<None selected>";
		string _ToolTipText = string.Empty;

		/// <summary>
		/// Set per current record by BindingComplete and ORed into ReadOnly.
		/// </summary>
		bool _DataReadOnly = false;
		/// <summary>
		/// Last accepted index, restored when the user changes a read-only box.
		/// </summary>
		int _OldSelectedIndex = -1;

		/// <summary>
		/// Parallel to Items: Values[i] is the value for Items[i], and null where a row has no
		/// value.
		/// </summary>
		List<object> _Values = new List<object>();
		List<Object> _FixedItemsTop = new List<Object>();
		List<Object> _FixedValuesTop = new List<Object>();
		List<Object> _FixedItemsBottom = new List<Object>();
		List<Object> _FixedValuesBottom = new List<Object>();

		public AdvancedComboBox()
		{
			this.DataBindings.CollectionChanged += new CollectionChangeEventHandler(DataBindingsCollectionChanged);
		}
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			if (DesignMode)
			{
				return;
			}
			// Runs at runtime only, once the handle exists, so a binding attached earlier can
			// supply the list.
			if (HasListOfValuesThroughBinding)
			{
				SetupValuesFromBinding();
			}
			CheckSelectFirstItem();
		}

		private void CheckSelectFirstItem()
		{
			if (DropDownStyle == ComboBoxStyle.DropDownList && SelectedIndex < 0)
			{
				if (InitiallySelectFirstItem)
				{
					if (Items.Count > 0)
					{
						SelectedIndex = 0;
					}
				}
			}
		}

		[DefaultValue(false), Description("With a DropDownList style, initially select the first item")]
		public bool InitiallySelectFirstItem
		{
			get { return _InitiallySelectFirstItem; }
			set { _InitiallySelectFirstItem = value; }
		}

		[DefaultValue(false)]
		public bool ReadOnly
		{
			get { return _ReadOnly || _DataReadOnly; }
			set { _ReadOnly = value; }
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			if (!_SettingValue)
			{
				// A user change on a read-only box is undone by restoring the previous index. The
				// base event is not raised for the rejected change.
				if (ReadOnly)
				{
					SelectedIndex = _OldSelectedIndex;
					return;
				}
			}
			_OldSelectedIndex = SelectedIndex;

			_SelectedValue = null;
			if (HasListOfValuesThroughBinding)
			{
				int i;
				// With a binding list, the value at position k of GetValues belongs to index k, or
				// k+1 when a blank row is first. For example, with a blank row and SelectedIndex
				// 3, i counts 1, 2, 3 and stops at the third value.
				if (_BlankIsInLookup)
				{
					i = 0;
				}
				else
				{
					i = -1;
				}
				if (_BlankIsInLookup && SelectedIndex == 0)
				{
					_SelectedValue = null;
				}
				else
				{
					foreach (Object v in ExtraBindingInfo.GetValues(_MainBinding.BindingMemberInfo.BindingMember))
					{
						i += 1;
						if (SelectedIndex == i)
						{
							_SelectedValue = v;
							break;
						}
					}
				}
			}
			else
			{
				// An index beyond Values, such as an item added with no value, gives null.
				if (SelectedIndex > -1 && SelectedIndex < _Values.Count)
				{
					_SelectedValue = _Values[SelectedIndex];
				}
			}
			base.OnSelectedIndexChanged(e);
		}

		[Browsable(false)]
		public object SelectedValue
		{
			get
			{
				if (HasListOfValuesThroughBinding)
				{
					return _SelectedValue;
				}
				else
				{
					if (_SelectedValue != null && HasExtraBindingInfo)
					{
						// For a field the source treats as an entity, the stored key is wrapped in
						// a new entity object from the source.
						if (ExtraBindingInfo.IsFieldAnEntity(_MainBinding.BindingMemberInfo.BindingField))
						{
							return ExtraBindingInfo.NewFieldEntity(_MainBinding.BindingMemberInfo.BindingField, _SelectedValue);
						}
					}
					return _SelectedValue;
				}
			}
			set
			{
				_SettingValue = true;
				try
				{
					if (value != null && HasExtraBindingInfo)
					{
						if (ExtraBindingInfo.IsFieldAnEntity(_MainBinding.BindingMemberInfo.BindingField))
						{
							// An entity value is replaced with the key the source reports for this
							// field at the binding's current record position.
							value = ExtraBindingInfo.EntityFieldGetKey(_MainBinding.BindingManagerBase.Position, _MainBinding.BindingMemberInfo.BindingField);
						}
					}
					// Matching uses ToString on both sides, so the string "5" matches the integer
					// 5, and the first match wins. If the match is already selected, the setter
					// returns without raising any event. Otherwise SelectedValueChanged is raised
					// before the index moves, and the resulting OnSelectedIndexChanged recomputes
					// _SelectedValue from the new index.
					if (value != null)
					{
						if (HasListOfValuesThroughBinding)
						{
							int i = _BlankIsInLookup ? 0 : -1;
							foreach (object v in ExtraBindingInfo.GetValues(_MainBinding.BindingMemberInfo.BindingMember))
							{
								i += 1;
								if (v.ToString() == value.ToString())
								{
									if (SelectedIndex == i)
									{
										return;
									}
									else
									{
										_SelectedValue = v;
										this.OnSelectedValueChanged(new EventArgs());
										this.SelectedIndex = i;
										return;
									}
								}
							}
						}
						else
						{
							for (int i = 0; i < _Values.Count; i++)
							{
								if (_Values[i] != null)
								{
									if (_Values[i].ToString() == value.ToString())
									{
										if (SelectedIndex == i)
										{
											return;
										}
										else
										{
											_SelectedValue = _Values[i];
											this.OnSelectedValueChanged(new EventArgs());
											this.SelectedIndex = i;
											return;
										}
									}
								}
							}
						}
					}

					// A null value, or one with no match, clears the selection, moving to the
					// blank row when there is one.
					_SelectedValue = null;
					this.OnSelectedValueChanged(new EventArgs());
					if (_BlankIsInLookup)
					{
						this.SelectedIndex = 0;
					}
					else
					{
						this.SelectedIndex = -1;
					}
				}
				finally
				{
					// Resets the flag even if a source call or a handler throws.
					_SettingValue = false;
				}
			}
		}

		[Browsable(false), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedValueAsInt
		{
			get
			{
				if (this.SelectedValue == null)
				{
					// Returns -1 when nothing is selected. A value whose text is not an integer
					// makes int.Parse throw FormatException.
					return -1;
				}
				return int.Parse(this.SelectedValue.ToString());
			}
			set
			{
				// The value is passed as a string, which matches the ToString comparison in
				// SelectedValue.
				this.SelectedValue = value.ToString();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
			Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design", typeof(UITypeEditor)),
			Description("Values that match the Items")]
		public List<object> Values
		{
			get
			{
				return _Values;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
			Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design", typeof(UITypeEditor)),
			Description("Fixed items to put above the data when filling from the DataSource")]
		public List<object> FixedItemsTop
		{
			get { return _FixedItemsTop; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
			Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design", typeof(UITypeEditor)),
			Description("Fixed values to put above the data when filling from the DataSource")]
		public List<object> FixedValuesTop
		{
			get { return _FixedValuesTop; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
			Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design", typeof(UITypeEditor)),
			Description("Fixed items to put below the data when filling from the DataSource")]
		public List<object> FixedItemsBottom
		{
			get { return _FixedItemsBottom; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
			Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design", typeof(UITypeEditor)),
			Description("Fixed values to put below the data when filling from the DataSource")]
		public List<object> FixedValuesBottom
		{
			get { return _FixedValuesBottom; }
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (ReadOnly)
			{
				// In read-only mode, typing and navigation keys are swallowed so neither the text
				// nor the selection can change.
				e.Handled = true;
				return;
			}
			base.OnKeyPress(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (ReadOnly)
			{
				e.Handled = true;
				return;
			}
			base.OnKeyDown(e);
		}

		[DefaultValue(false), Description("Auto drop down when the control gets the focus")]
		public bool DropDownOnFocus
		{
			get { return _DropDownOnFocus; }
			set { _DropDownOnFocus = value; }
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			if (DropDownOnFocus)
			{
				// Opens the list whenever focus enters the control, when this option is on.
				DroppedDown = true;
			}
		}

		/// <summary>
		/// Values is cleared as well, so SelectedValue stays null for an enum list. The item whose
		/// raw enum name equals CurrentValue.ToString() is selected, and otherwise the first item
		/// is. The enum needs at least one name for the fallback to have an item to select.
		/// </summary>
		public void LoadEnums(Type EnumType, object CurrentValue)
		{
			Items.Clear();
			Values.Clear();
			int i = 0;
			foreach (string s in Enum.GetNames(EnumType))
			{
				Items.Add(StrTools.IdentifierToNiceName(s, true));
				if (CurrentValue.ToString() == s)
				{
					this.SelectedIndex = i;
				}
				i += 1;
			}
			if (this.SelectedIndex < 0)
			{
				this.SelectedIndex = 0;
			}
		}

		public void LoadEnums(Type EnumType)
		{
			// The empty string matches no enum name, so the first item is selected.
			LoadEnums(EnumType, "");
		}


		// Validation code
		[DefaultValue(false), Description("Set this to true if data entry is required in this field")]
		public bool Required
		{
			get { return _Required; }
			set { _Required = value; }
		}

		[Browsable(false)]
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}

		[Browsable(false)]
		public string WarningMessage
		{
			get { return _WarningMessage; }
		}

		public virtual bool Valid()
		{
			_ErrorMessage = string.Empty;
			_WarningMessage = string.Empty;
			if (_Required)
			{
				// A required box also fails when the blank row is selected, even though that row
				// has text.
				if (this.Text == string.Empty || (_BlankIsInLookup && SelectedIndex == 0))
				{
					ShowError("This field must be filled in");
					return false;
				}
			}

			if (HasExtraBindingInfo)
			{
				// Pushes the control's value into the source before asking the source to check the
				// field. A failed field check returns false even when it gives no error text, and
				// then no message is shown.
				_MainBinding.WriteValue();
				if (!ExtraBindingInfo.FieldValid(_MainBinding.BindingManagerBase.Position, _MainBinding.BindingMemberInfo.BindingField, out _ErrorMessage, out _WarningMessage))
				{
					if (_ErrorMessage.Length > 0)
					{
						ShowError(_ErrorMessage);
					}
					return false;
				}
			}

			ValidationEventArgs e = new ValidationEventArgs();
			OnValidation(e);
			// The event's error replaces any earlier error, while warnings from the source and the
			// event are joined with a carriage return.
			this._ErrorMessage = e.ErrorMessage;
			if (this._WarningMessage != string.Empty)
			{
				this._WarningMessage = this._WarningMessage + "\r" + e.WarningMessage;
			}
			else
			{
				this._WarningMessage = e.WarningMessage;
			}

			if (_ErrorMessage.Length > 0)
			{
				ShowError(_ErrorMessage);
			}

			return e.IsValid;
		}

		protected virtual void OnValidation(ValidationEventArgs e)
		{
			if (Validation != null)
			{
				Validation(this, e);
			}
		}

		[Description("Performs validation of the control using the preferred method")]
		public event ValidationEventHandler Validation;

		public virtual void ShowError(string ErrorMessage)
		{
			_ErrorMessage = ErrorMessage;
			// If the control cannot take focus directly, a hosting AdvancedForm is asked to bring
			// it into view and focus it before the error prompt is shown.
			if (!Focus())
			{
				if (this.TopLevelControl is AdvancedForm)
				{
					((AdvancedForm)this.TopLevelControl).FocusControl(this);
				}
			}
			SelectAll();

			Prompt.Error(_ErrorMessage);

		}
		// end of Validation code

		#region DataBinding properties

		public object DataSource
		{
			get { return _DataSource; }
			set
			{
				if (_DataSource == value)
				{
					return;
				}
				// The ListChanged handler is moved from the old list to the new one, so only the
				// current list triggers reloads. Every change to that list rebuilds all items
				// through ReadData.
				if (_DataSource is IBindingList)
				{
					if (DataBindingList.SupportsChangeNotification)
					{
						DataBindingList.ListChanged -= new ListChangedEventHandler(DataChanged);
					}
				}
				_DataSource = value;
				if (_DataSource is IBindingList)
				{
					if (DataBindingList.SupportsChangeNotification)
					{
						DataBindingList.ListChanged += new ListChangedEventHandler(DataChanged);
					}
				}
				ReadData();
			}
		}

		private void DataChanged(System.Object sender, ListChangedEventArgs e)
		{
			ReadData();
		}

		[TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design")]
		public string DisplayMember
		{
			get { return _DisplayMember; }
			set
			{
				if (_DisplayMember == value)
				{
					return;
				}
				_DisplayMember = value;
				ReadData();
			}
		}

		[TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design")]
		public string ValueMember
		{
			get { return _ValueMember; }
			set
			{
				if (_ValueMember == value)
				{
					return;
				}
				_ValueMember = value;
				ReadData();
			}
		}

		private IList DataList
		{
			get
			{
				// An IListSource is resolved to its list, and a plain IList is used as is.
				// Anything else gives null, and ReadData then loads nothing unless the source is
				// an IDictionary.
				if (_DataSource is IListSource)
				{
					return ((IListSource)_DataSource).GetList();
				}
				if (_DataSource is IList)
				{
					return (IList)_DataSource;
				}
				return null;
			}
		}

		private IBindingList DataBindingList
		{
			get
			{
				if (_DataSource is IBindingList)
				{
					return (IBindingList)_DataSource;
				}
				return null;
			}
		}

		private void ClearData()
		{
			Items.Clear();
			Values.Clear();
			// Removing all rows also removes any blank row, so the flag must follow.
			_BlankIsInLookup = false;
		}

		[DefaultValue(false), Description("When a DataSource is connected a blank item will be added at the top of the list.  The associated Value will be null.")]
		public bool BlankInLookup
		{
			get { return _BlankInLookup; }
			set { _BlankInLookup = value; }
		}

		[DefaultValue("<None selected>"), Description("When BlankInLookup is True, this is the text in the Item")]
		public string BlankInLookupText
		{
			get { return _BlankInLookupText; }
			set { _BlankInLookupText = value; }
		}

		/// <summary>
		/// Rebuilds the list in this order: fixed top rows, data rows, fixed bottom rows, then the
		/// optional blank row at index 0. It remembers the previous value and reselects it through
		/// SelectedValue. A non-dictionary source needs DisplayMember set before anything loads.
		/// </summary>
		public void ReadData()
		{
			ClearData();
			if (DesignMode)
			{
				return;
			}
			object WasValue = _SelectedValue;
			_SelectedValue = null;

			if (!(DataSource is IDictionary))
			{
				if (DataList == null)
				{
					return;
				}
				if (string.IsNullOrEmpty(_DisplayMember))
				{
					return;
				}
			}
			int i = 0;
			foreach (object o in FixedItemsTop)
			{
				Items.Add(o.ToString());
				// Fixed values pair with fixed items by position, and missing values become null.
				// For example, three top items with one top value give values [v0, null, null].
				if (i > FixedValuesTop.Count - 1)
				{
					Values.Add(null);
				}
				else
				{
					Values.Add(FixedValuesTop[i]);
				}
				i += 1;
			}
			// For a dictionary, entry values supply Items and keys supply Values, each read
			// through the ValueMember property or ToString when ValueMember is empty. The pairing
			// relies on Keys and Values enumerating in matching order.
			if (DataSource is IDictionary)
			{
				PropertyInfo info;
				foreach (Object o in ((IDictionary)DataSource).Values)
				{
					if (!string.IsNullOrEmpty(ValueMember))
					{
						info = o.GetType().GetProperty(ValueMember);
						if (info == null)
						{
							Items.Add(null);
						}
						else
						{
							Items.Add(Convert.ToString(info.GetValue(o, null)));
						}
					}
					else
					{
						Items.Add(o.ToString());
					}
				}
				foreach (Object o in ((IDictionary)DataSource).Keys)
				{
					if (!string.IsNullOrEmpty(ValueMember))
					{
						info = o.GetType().GetProperty(ValueMember);
						if (info == null)
						{
							Values.Add(null);
						}
						else
						{
							Values.Add(info.GetValue(o, null).ToString());
						}
					}
					else
					{
						Values.Add(o.ToString());
					}
				}
			}
			else
			{
				foreach (object o in DataList)
				{
					// If an entry lacks the DisplayMember property, loading stops there, skipping
					// the bottom rows, the blank row and the reselection. Data values are stored
					// as their ToString text.
					System.Reflection.PropertyInfo info = o.GetType().GetProperty(DisplayMember);
					if (info == null)
					{
						return;
					}
					Items.Add(Convert.ToString(info.GetValue(o, null)));
					info = o.GetType().GetProperty(ValueMember);
					if (info == null)
					{
						Values.Add(null);
					}
					else
					{
						Values.Add(info.GetValue(o, null).ToString());
					}
				}
			}

			i = 0;
			foreach (object o in FixedItemsBottom)
			{
				Items.Add(o.ToString());
				if (i > FixedValuesBottom.Count - 1)
				{
					Values.Add(null);
				}
				else
				{
					Values.Add(FixedValuesBottom[i]);
				}
				i += 1;
			}

			bool AddedBlank = false;
			// The blank row is added only for DropDownList style and only when at least one row
			// exists.
			if (Items.Count > 0 && DropDownStyle == ComboBoxStyle.DropDownList)
			{
				if (BlankInLookup)
				{
					Items.Insert(0, BlankInLookupText);
					Values.Insert(0, null);
					_BlankIsInLookup = true;
					AddedBlank = true;
				}
			}
			if (Values.Count > 0)
			{
				// _SelectedValue was cleared above and adding rows does not set it. This branch
				// therefore re-applies WasValue whenever there was one, and also when a blank row
				// was added, so a null value selects that row.
				if (_SelectedValue != WasValue || ((_SelectedValue == null) && AddedBlank))
				{
					SelectedValue = WasValue;
				}
			}
			else
			{
				if (_SelectedValue != null)
				{
					SelectedValue = null;
				}
			}
			CheckSelectFirstItem();
		}

		protected Binding MainBinding
		{
			get { return _MainBinding; }
		}

		private void DataBindingsCollectionChanged(object sender, CollectionChangeEventArgs e)
		{
			if (DesignMode)
			{
				return;
			}
			foreach (Binding b in this.DataBindings)
			{
				// The first binding to SelectedValue or Text, matched case-insensitively, becomes
				// the main binding. BindingComplete is called at once so its state applies before
				// any binding operation completes.
				if (b.PropertyName.ToLower() == "selectedvalue")
				{
					_MainBinding = b;
					_MainBinding.BindingComplete += new BindingCompleteEventHandler(BindingComplete);
					BindingComplete(null, new BindingCompleteEventArgs(b, BindingCompleteState.Success, BindingCompleteContext.ControlUpdate));
					return;
				}
				else if (b.PropertyName.ToLower() == "text")
				{
					_MainBinding = b;
					_MainBinding.BindingComplete += new BindingCompleteEventHandler(BindingComplete);
					BindingComplete(null, new BindingCompleteEventArgs(b, BindingCompleteState.Success, BindingCompleteContext.ControlUpdate));
					return;
				}
			}
			_MainBinding = null;
		}

		public void BindingComplete(object sender, BindingCompleteEventArgs e)
		{
			Enabled = true;
			// The box is disabled when the bound source is an empty collection, or when an
			// IExtraBindingInfo source reports it is not live. Read-only state and max length are
			// then taken for the current record, and this is redone on each completed binding
			// operation.
			if (this.MainBinding.DataSource is ICollection)
			{
				if (((ICollection)this.MainBinding.DataSource).Count == 0)
				{
					this.Enabled = false;
				}
			}
			if (!Enabled)
			{
				return;
			}

			if (!HasExtraBindingInfo)
			{
				return;
			}
			Enabled = ExtraBindingInfo.Live;
			if (!Enabled)
			{
				return;
			}
			_DataReadOnly = ExtraBindingInfo.FieldReadOnly(_MainBinding.BindingManagerBase.Position, _MainBinding.BindingMemberInfo.BindingField);

			if (DropDownStyle == ComboBoxStyle.DropDown)
			{// set the max length
				int maxlen = ExtraBindingInfo.FieldMaxLength(_MainBinding.BindingMemberInfo.BindingField);
				// A max length of zero or less from the source leaves the current MaxLength
				// unchanged.
				if (maxlen > 0)
				{
					this.MaxLength = maxlen;
				}
			}
		}

		private bool HasExtraBindingInfo
		{
			get
			{
				// _MainBinding is checked first because the ExtraBindingInfo getter dereferences
				// it.
				return _MainBinding != null && ExtraBindingInfo != null;
			}
		}

		private bool HasListOfValuesThroughBinding
		{
			get
			{
				if (HasExtraBindingInfo)
				{
					return ExtraBindingInfo.HasListOfValues(_MainBinding.BindingMemberInfo.BindingMember);
				}
				return false;
			}
		}

		private IExtraBindingInfo ExtraBindingInfo
		{
			get
			{
				if (_MainBinding.DataSource is IExtraBindingInfo)
				{
					return (IExtraBindingInfo)_MainBinding.DataSource;
				}
				else
				{
					return null;
				}
			}
		}

		private void SetupValuesFromBinding()
		{
			// Only Items is filled here. Values is left untouched, because index-to-value mapping
			// for this list goes through GetValues instead.
			this.Items.Clear();
			_BlankIsInLookup = false;
			if (BlankInLookup)
			{
				Items.Add(BlankInLookupText);
				_BlankIsInLookup = true;
			}
			IEnumerable<string> strings = ExtraBindingInfo.GetDisplayValues(_MainBinding.BindingMemberInfo.BindingMember);
			foreach (string s in strings)
			{
				Items.Add(s);
			}
			CheckSelectFirstItem();
		}

		#endregion

		#region IAdvancedToolTip Members

		[DefaultValue("")]
		public string ToolTipText
		{
			get { return _ToolTipText; }
			set
			{
				_ToolTipText = value;
				// The text is passed on only when the top-level form is an AdvancedForm. Before
				// the control is placed on a form, the text is just stored.
				if (TopLevelControl is AdvancedForm)
				{
					((AdvancedForm)(TopLevelControl)).SetToolTipText(this, _ToolTipText);
				}
			}
		}

		#endregion
	}
}
