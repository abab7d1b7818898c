/*
 * Shows a dialog that lets the user pick one or more sync pairs from a SyncPairs collection. The
 * collection is listed in a virtual tree whose hidden root has one child row per pair, and each
 * row is drawn as a 96-pixel preview by a shared type editor. The caller must assign SyncPairs
 * before showing; OnShowing then binds the tree and selects the first pair if nothing is selected.
 * OK, Cancel or a double-click closes the dialog, after which SelectedPair, GetSelectedPairs and
 * SelectedPairsCount report the tree's selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using TORTALIX.WinControls;
using TORTALIX.WinTree;
using TORTALIX.General;
using LorneTor;
using Infralution.Controls.VirtualTree;

namespace TorteNor
{
	public class SyncPairPickerForm : AdvancedForm
	{
		#region Locals

		private System.ComponentModel.Container components = null;
		private AdvancedPanel pnlMain;
		private SyncPairs _SyncPairs = null;
		private AdvancedButton butCancel;
		private AdvancedButton butOK;
		private Column tcPair;
		private AdvancedVirtualTree vtPairs;
		private SyncPairTreeTypeEditor _TypeEditor;

		#endregion

		#region Constructor/Dispose

		public SyncPairPickerForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			vtPairs.RowEvenStyle.BackColor = Color.WhiteSmoke;

			// One editor instance draws every pair cell, with its status display turned off.
			_TypeEditor = new SyncPairTreeTypeEditor();
			_TypeEditor.ShowStatus = false;
		}

		protected override void OnShowing(AdvancedFormShowingEventArgs e)
		{
			base.OnShowing (e);

			// Showing the dialog without assigning the collection first fails here, before the
			// tree is bound.
			if (SyncPairs == null)
			{
				throw new Exception("SyncPairs not setup");
			}
			vtPairs.DataSource = SyncPairs;
			if (SelectedPair == null)
			{
				SelectedPair = SyncPairs[0];
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown (e);
			vtPairs.Focus();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Properties
		public string Title
		{
			get
			{
				return Text;
			}
			set
			{
				Text = value;
			}
		}
		public bool AllowMultiSelect
		{
			get
			{
				return vtPairs.AllowMultiSelect;
			}
			set
			{
				vtPairs.AllowMultiSelect = value;
			}
		}
		public SyncPairs SyncPairs
		{
			get
			{
				return _SyncPairs;
			}
			set
			{
				_SyncPairs = value;
			}
		}
		SyncPair FocusedPair
		{
			get
			{
				if (vtPairs.FocusRow == null)
				{
					return null;
				}

				return (SyncPair)vtPairs.FocusRow.Item;
			}
		}
		public SyncPair SelectedPair
		{
			get
			{
				return (SyncPair)vtPairs.SelectedItem;
			}
			set
			{
				vtPairs.SelectedItem = value;
			}
		}
		/// <summary>
		/// Lazily yields the tree's selected items cast to SyncPair, so the selection is read when
		/// the sequence is enumerated, not when this method is called.
		/// </summary>
		public System.Collections.Generic.IEnumerable<SyncPair> GetSelectedPairs()
		{
			foreach (SyncPair sp in vtPairs.SelectedItems)
			{
				yield return sp;
			}
		}
		internal int SelectedPairsCount
		{
			get
			{
				return vtPairs.SelectedItems.Count;
			}
		}
		#endregion

		#region vtPairs events

		private void vtPairs_GetCellData(object sender, Infralution.Controls.VirtualTree.GetCellDataEventArgs e)
		{
			SyncPair sp = (SyncPair)e.Row.Item;

			if (e.Column == tcPair)
			{
				e.CellData.ShowPreview = true;
				e.CellData.DrawPreviewBorder = false;
				e.CellData.ShowText = false;
				e.CellData.TypeEditor = _TypeEditor;
				// The preview fills the tree's current client width and matches the 96-pixel
				// RowHeight, so each pair occupies exactly one row.
				e.CellData.PreviewSize = new Size(vtPairs.ClientRectangle.Width, 96);
				e.CellData.Value = sp;
				e.CellData.ToolTip = null;
			}
		}
		private void vtPairs_GetChildren(object sender, Infralution.Controls.VirtualTree.GetChildrenEventArgs e)
		{
			// Only the hidden root row at level 0 gets children, namely the whole collection; pair
			// rows return none, which keeps the list flat.
			if (e.Row.Level > 0)
			{
				return;
			}

			e.Children = SyncPairs;


		}
		private void vtPairs_DoubleClick (object sender, EventArgs e)
		{
			// A double-click on the tree accepts the current selection the same way the OK button
			// does.
			DialogResult = DialogResult.OK;
		}
		#endregion

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pnlMain = new AdvancedPanel();
			this.vtPairs = new AdvancedVirtualTree();
			this.tcPair = new Column();
			this.butOK = new AdvancedButton();
			this.butCancel = new AdvancedButton();
			this.pnlMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.vtPairs)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlMain.BackColor = System.Drawing.SystemColors.Window;
			this.pnlMain.Controls.Add(this.vtPairs);
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(783, 407);
			this.pnlMain.TabIndex = 4;
			// 
			// vtPairs
			// 
			this.vtPairs.AllowDrop = true;
			this.vtPairs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.vtPairs.AutoFitColumns = true;
			this.vtPairs.CanShowToolTip = false;
			this.vtPairs.Columns.Add(this.tcPair);
			this.vtPairs.Location = new System.Drawing.Point(12, 12);
			this.vtPairs.Name = "vtPairs";
			this.vtPairs.RowHeight = 96;
			this.vtPairs.ShowColumnHeaders = false;
			this.vtPairs.ShowRootRow = false;
			this.vtPairs.Size = new System.Drawing.Size(760, 392);
			this.vtPairs.StyleTemplate = Infralution.Controls.VirtualTree.StyleTemplate.Vista;
			this.vtPairs.TabIndex = 4;
			this.vtPairs.GetCellData += new Infralution.Controls.VirtualTree.GetCellDataHandler(this.vtPairs_GetCellData);
			this.vtPairs.GetChildren += new Infralution.Controls.VirtualTree.GetChildrenHandler(this.vtPairs_GetChildren);
			this.vtPairs.DoubleClick += new EventHandler(this.vtPairs_DoubleClick);
			// 
			// tcPair
			// 
			this.tcPair.Caption = null;
			this.tcPair.Name = "tcPair";
			this.tcPair.Width = 717;
			// 
			// butOK
			// 
			this.butOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.butOK.Location = new System.Drawing.Point(616, 426);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(75, 23);
			this.butOK.TabIndex = 5;
			this.butOK.Text = "OK";
			// 
			// butCancel
			// 
			this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(697, 426);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 6;
			this.butCancel.Text = "Cancel";
			// 
			// SyncPairPickerForm
			// 
			this.AcceptButton = this.butOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(784, 461);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.pnlMain);
			this.Location = new System.Drawing.Point(0, 0);
			this.MinimumSize = new System.Drawing.Size(800, 500);
			this.Name = "SyncPairPickerForm";
			this.SaveForm = TORTALIX.WinControls.FormSaveType.Size;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Sync Pair Chooser";
			this.pnlMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.vtPairs)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
