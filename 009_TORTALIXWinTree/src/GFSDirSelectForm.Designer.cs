namespace TORTALIX.WinTree
{
	partial class GFSDirSelectForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.vtDirs = new TORTALIX.WinTree.AdvancedVirtualTree();
			this.tcDir = new Infralution.Controls.VirtualTree.Column();
			this.butOk = new TORTALIX.WinControls.AdvancedButton();
			this.butCancel = new TORTALIX.WinControls.AdvancedButton();
			this.butBack = new TORTALIX.WinControls.AdvancedButton();
			this.labPath = new TORTALIX.WinControls.AdvancedLabel();
			((System.ComponentModel.ISupportInitialize)(this.vtDirs)).BeginInit();
			this.SuspendLayout();
			// 
			// vtDirs
			// 
			this.vtDirs.AllowDrop = true;
			this.vtDirs.AllowMultiSelect = false;
			this.vtDirs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vtDirs.Columns.Add(this.tcDir);
			this.vtDirs.Location = new System.Drawing.Point(12, 34);
			this.vtDirs.Name = "vtDirs";
			this.vtDirs.SelectionMode = Infralution.Controls.VirtualTree.SelectionMode.MainCellText;
			this.vtDirs.ShowColumnHeaders = false;
			this.vtDirs.Size = new System.Drawing.Size(368, 274);
			this.vtDirs.StyleTemplate = Infralution.Controls.VirtualTree.StyleTemplate.Explorer;
			this.vtDirs.TabIndex = 3;
			this.vtDirs.IncrementalSearch += new TORTALIX.WinTree.AdvancedVirtualTree.IncrementalSearchEventHandler(this.vtDirs_IncrementalSearch);
			this.vtDirs.GetRowData += new Infralution.Controls.VirtualTree.GetRowDataHandler(this.vtDirs_GetRowData);
			this.vtDirs.GetCellData += new Infralution.Controls.VirtualTree.GetCellDataHandler(this.vtDirs_GetCellData);
			this.vtDirs.GetChildren += new Infralution.Controls.VirtualTree.GetChildrenHandler(this.vtDirs_GetChildren);
			this.vtDirs.GetParent += new Infralution.Controls.VirtualTree.GetParentHandler(this.vtDirs_GetParent);
			this.vtDirs.SelectionChanged += new System.EventHandler(this.vtDirs_SelectionChanged);
			this.vtDirs.CellDoubleClick += new System.EventHandler(this.vtDirs_CellDoubleClick);
			this.vtDirs.RowExpand += new Infralution.Controls.VirtualTree.RowEventHandler(this.vtDirs_RowExpand);
			// 
			// tcDir
			// 
			this.tcDir.AutoSizePolicy = Infralution.Controls.VirtualTree.ColumnAutoSizePolicy.AutoIncrease;
			this.tcDir.Caption = null;
			this.tcDir.Name = "tcDir";
			this.tcDir.Width = 30;
			// 
			// butOk
			// 
			this.butOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butOk.Location = new System.Drawing.Point(224, 323);
			this.butOk.Name = "butOk";
			this.butOk.Size = new System.Drawing.Size(75, 23);
			this.butOk.TabIndex = 4;
			this.butOk.Text = "OK";
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(305, 323);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 5;
			this.butCancel.Text = "Cancel";
			// 
			// butBack
			// 
			this.butBack.Location = new System.Drawing.Point(12, 323);
			this.butBack.Name = "butBack";
			this.butBack.Size = new System.Drawing.Size(145, 23);
			this.butBack.TabIndex = 6;
			this.butBack.Text = "<- Back to previous tree";
			this.butBack.Click += new System.EventHandler(this.butBack_Click);
			// 
			// labPath
			// 
			this.labPath.AutoSize = true;
			this.labPath.Location = new System.Drawing.Point(12, 9);
			this.labPath.Name = "labPath";
			this.labPath.Size = new System.Drawing.Size(29, 13);
			this.labPath.TabIndex = 7;
			this.labPath.Text = "Path";
			// 
			// GFSDirSelectForm
			// 
			this.AcceptButton = this.butOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(392, 358);
			this.Controls.Add(this.labPath);
			this.Controls.Add(this.butBack);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.vtDirs);
			this.Location = new System.Drawing.Point(0, 0);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(300, 250);
			this.Name = "GFSDirSelectForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select folder";
			((System.ComponentModel.ISupportInitialize)(this.vtDirs)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private TORTALIX.WinTree.AdvancedVirtualTree vtDirs;
		private Infralution.Controls.VirtualTree.Column tcDir;
		private TORTALIX.WinControls.AdvancedButton butOk;
		private TORTALIX.WinControls.AdvancedButton butCancel;
		private TORTALIX.WinControls.AdvancedButton butBack;
		private TORTALIX.WinControls.AdvancedLabel labPath;
	}
}
