/*
 * Shows Transforms.AvailableTypes in a virtual tree with a name column and a description column.
 * When the user presses OK or double-clicks a cell, it records the chosen entry's ClassType. The
 * constructor binds the list and preselects its first entry. GetChildren gives rows only under the
 * hidden root, so the list stays flat. GetCellData fills each column from the row's
 * TransformTypeInfo. Cancel closes the form through the button's DialogResult and never calls
 * Accept.
 */
using System;
using System.Windows.Forms;
using TORTALIX.WinControls;
using System.ComponentModel;
using Infralution.Controls.VirtualTree;
using LorneTor;

namespace TorteNor
{
	/// <summary>
	/// Dialog for choosing one of the available transforms.
	/// </summary>
	public class SelectTransformForm : AdvancedForm
	{
    /// <summary>
    /// Stays null unless Accept runs, so after a cancelled dialog SelectedTransformType returns
    /// null.
    /// </summary>
    Type _SelectedTransformType;
    private AdvancedPanel pnlMain;
    private AdvancedButton butHelp;
    private AdvancedButton butCancel;
    private AdvancedButton butOk;
    private Infralution.Controls.VirtualTree.Column tcTransform;
    private Infralution.Controls.VirtualTree.Column tcDescription;
    private TORTALIX.WinTree.AdvancedVirtualTree vtTransforms;

    /// <summary>Required designer variable.</summary>
    private System.ComponentModel.IContainer components;

    public SelectTransformForm()
    {
      InitializeComponent();
      vtTransforms.DataSource = Transforms.AvailableTypes;
      // Preselecting the first entry means Accept has a SelectedItem to cast even if the user
      // presses OK without clicking a row.
      vtTransforms.SelectedItem = Transforms.AvailableTypes[0];
      HelpTopicId = 72;
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      vtTransforms.Focus();
    }

    /// <summary>Type of the selected transform</summary>
    public Type SelectedTransformType { get { return(_SelectedTransformType); } }

		#region Tree events

    private void vtTransforms_GetCellData(object sender, GetCellDataEventArgs e)
    {
      // Every row under the hidden root comes from AvailableTypes through GetChildren, which makes
      // this cast hold.
      TransformTypeInfo Item = (TransformTypeInfo)e.Row.Item;
      if (e.Column == tcTransform)
        e.CellData.Value = Item.TypeName;
      else if (e.Column == tcDescription)
        e.CellData.Value = Item.Description;
    }

    private void vtTransforms_GetChildren(object sender, GetChildrenEventArgs e)
    {
      // Only the level-0 root is given children, so every transform row has no children and the
      // tree stays one level deep.
      if (e.Row.Level != 0)
        return;

      e.Children = Transforms.AvailableTypes;
    }

    #endregion

    #region Event handlers

    private void butOk_Click(object sender, EventArgs e)
    {
      Accept();
    }

    private void vtTransforms_CellDoubleClick(object sender, EventArgs e)
    {
      Accept();
    }

		#endregion

    private void Accept()
    {
      // The type is stored before DialogResult is set, because setting DialogResult closes the
      // modal form and the caller reads the property afterwards.
      _SelectedTransformType = ((TransformTypeInfo)vtTransforms.SelectedItem).ClassType;
      DialogResult = DialogResult.OK;
    }

    private void butHelp_Click(object sender, EventArgs e)
    {
      HelpTools.ShowTopic(this, HelpTopicId);
    }

    #region Component Designer generated code
    /// <summary>Clean up any resources being used.</summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

		/// <summary>Required method for Designer support</summary>
		private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.pnlMain = new TORTALIX.WinControls.AdvancedPanel();
      this.vtTransforms = new TORTALIX.WinTree.AdvancedVirtualTree();
      this.tcTransform = new Infralution.Controls.VirtualTree.Column();
      this.tcDescription = new Infralution.Controls.VirtualTree.Column();
      this.butHelp = new TORTALIX.WinControls.AdvancedButton();
      this.butCancel = new TORTALIX.WinControls.AdvancedButton();
      this.butOk = new TORTALIX.WinControls.AdvancedButton();
      this.pnlMain.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.vtTransforms)).BeginInit();
      this.SuspendLayout();
      // 
      // pnlMain
      // 
      this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.pnlMain.BackColor = System.Drawing.SystemColors.Window;
      this.pnlMain.Controls.Add(this.vtTransforms);
      this.pnlMain.Location = new System.Drawing.Point(0, 0);
      this.pnlMain.Name = "pnlMain";
      this.pnlMain.Size = new System.Drawing.Size(545, 270);
      this.pnlMain.TabIndex = 0;
      // 
      // vtTransforms
      // 
      this.vtTransforms.AllowDrop = true;
      this.vtTransforms.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.vtTransforms.Columns.Add(this.tcTransform);
      this.vtTransforms.Columns.Add(this.tcDescription);
      this.vtTransforms.Location = new System.Drawing.Point(12, 12);
      this.vtTransforms.Name = "vtTransforms";
      this.vtTransforms.ShowRootRow = false;
      this.vtTransforms.Size = new System.Drawing.Size(520, 246);
      this.vtTransforms.StyleTemplate = Infralution.Controls.VirtualTree.StyleTemplate.Vista;
      this.vtTransforms.TabIndex = 0;
      this.vtTransforms.GetCellData += new Infralution.Controls.VirtualTree.GetCellDataHandler(this.vtTransforms_GetCellData);
      this.vtTransforms.GetChildren += new Infralution.Controls.VirtualTree.GetChildrenHandler(this.vtTransforms_GetChildren);
      this.vtTransforms.CellDoubleClick += new System.EventHandler(this.vtTransforms_CellDoubleClick);
      // 
      // tcTransform
      // 
      this.tcTransform.Caption = "Transform";
      this.tcTransform.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
      this.tcTransform.Name = "tcTransform";
      this.tcTransform.Width = 150;
      // 
      // tcDescription
      // 
      this.tcDescription.Caption = "Description";
      this.tcDescription.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
      this.tcDescription.Name = "tcDescription";
      this.tcDescription.Width = 300;
      // 
      // butHelp
      // 
      this.butHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.butHelp.Location = new System.Drawing.Point(457, 283);
      this.butHelp.Name = "butHelp";
      this.butHelp.Size = new System.Drawing.Size(75, 23);
      this.butHelp.TabIndex = 22;
      this.butHelp.Text = "&Help";
      this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
      // 
      // butCancel
      // 
      this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.butCancel.Location = new System.Drawing.Point(376, 283);
      this.butCancel.Name = "butCancel";
      this.butCancel.Size = new System.Drawing.Size(75, 23);
      this.butCancel.TabIndex = 21;
      this.butCancel.Text = "Cancel";
      // 
      // butOk
      // 
      this.butOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.butOk.Location = new System.Drawing.Point(295, 283);
      this.butOk.Name = "butOk";
      this.butOk.Size = new System.Drawing.Size(75, 23);
      this.butOk.TabIndex = 20;
      this.butOk.Text = "OK";
      this.butOk.Click += new System.EventHandler(this.butOk_Click);
      // 
      // TransformsDefineForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(544, 318);
      this.Controls.Add(this.butHelp);
      this.Controls.Add(this.butCancel);
      this.Controls.Add(this.butOk);
      this.Controls.Add(this.pnlMain);
      this.Location = new System.Drawing.Point(0, 0);
      this.MinimumSize = new System.Drawing.Size(500, 300);
      this.Name = "TransformsDefineForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Select An Available Transform";
      this.pnlMain.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.vtTransforms)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion
  }
}
