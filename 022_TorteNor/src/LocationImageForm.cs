using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TORTALIX.General;
using TORTALIX.WinControls;
using LorneTor;

namespace TorteNor {
	//=================================================================
	/// <summary>
	/// Lets the user pick the image drawn for a sync location, from the left (red) or right
	/// (green) set of images.
	/// </summary>
	public class LocationImageForm : AdvancedForm {
		private bool _LeftSide;

		public LocationImageForm(bool LeftSide){

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			HelpTopicId = HelpTopics.LocationImage;

			_LeftSide = LeftSide;

			// One item per image type, in the order of the enum; the item's Tag holds the type.
			imlImages.ImageSize = SyncLocationImage.GetImageSize(SyncPairImageSize.Small);
			foreach(SyncLocationImageType ImageType in Enum.GetValues(typeof(SyncLocationImageType))) {
				imlImages.Images.Add(SyncLocationImage.GetImage(ImageType, SyncPairImageSize.Small, _LeftSide));
				ListViewItem Item = new ListViewItem(ImageType.ToString(), imlImages.Images.Count - 1);
				Item.Tag = ImageType;
				lvImages.Items.Add(Item);
			}
		}
		//================================================
		public SyncLocationImageType ImageType {
			get {
				if(lvImages.SelectedItems.Count == 0) {
					return SyncLocationImageType.Folder;
				}
				return (SyncLocationImageType)lvImages.SelectedItems[0].Tag;
			}

			set {
				foreach(ListViewItem Item in lvImages.Items) {
					Item.Selected = (SyncLocationImageType)Item.Tag == value;
					if(Item.Selected) {
						Item.Focused = true;
						Item.EnsureVisible();
					}
				}
			}
		}
		//========================================
		private void butOk_Click(object sender, System.EventArgs e) {
			// Nothing chosen keeps the dialog open.
			if(lvImages.SelectedItems.Count == 0) {
				return;
			}
			this.DialogResult = DialogResult.OK;
		}
		//========================================
		private void lvImages_DoubleClick(object sender, System.EventArgs e) {
			butOk_Click(sender, e);
		}
		//========================================
		private void butHelp_Click(object sender, System.EventArgs e) {
			HelpTools.ShowTopic(this, HelpTopicId);
		}
		//=====================================================================
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Designer generated code
		private System.ComponentModel.IContainer components;

		private ListView lvImages;
		private ImageList imlImages;
		private AdvancedButton butOk;
		private AdvancedButton butCancel;
		private AdvancedButton butHelp;

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lvImages = new System.Windows.Forms.ListView();
			this.imlImages = new System.Windows.Forms.ImageList(this.components);
			this.butOk = new TORTALIX.WinControls.AdvancedButton();
			this.butCancel = new TORTALIX.WinControls.AdvancedButton();
			this.butHelp = new TORTALIX.WinControls.AdvancedButton();
			this.SuspendLayout();
			// 
			// lvImages
			// 
			this.lvImages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lvImages.HideSelection = false;
			this.lvImages.LargeImageList = this.imlImages;
			this.lvImages.Location = new System.Drawing.Point(12, 12);
			this.lvImages.MultiSelect = false;
			this.lvImages.Name = "lvImages";
			this.lvImages.Size = new System.Drawing.Size(510, 330);
			this.lvImages.TabIndex = 0;
			this.lvImages.UseCompatibleStateImageBehavior = false;
			this.lvImages.DoubleClick += new System.EventHandler(this.lvImages_DoubleClick);
			// 
			// imlImages
			// 
			this.imlImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imlImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// butOk
			// 
			this.butOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butOk.Location = new System.Drawing.Point(285, 354);
			this.butOk.Name = "butOk";
			this.butOk.Size = new System.Drawing.Size(75, 23);
			this.butOk.TabIndex = 1;
			this.butOk.Text = "Ok";
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(366, 354);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 2;
			this.butCancel.Text = "Cancel";
			// 
			// butHelp
			// 
			this.butHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butHelp.Location = new System.Drawing.Point(447, 354);
			this.butHelp.Name = "butHelp";
			this.butHelp.Size = new System.Drawing.Size(75, 23);
			this.butHelp.TabIndex = 3;
			this.butHelp.Text = "Help";
			this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
			// 
			// LocationImageForm
			// 
			this.AcceptButton = this.butOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(534, 389);
			this.Controls.Add(this.butHelp);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.lvImages);
			this.Location = new System.Drawing.Point(0, 0);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LocationImageForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Location Image";
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
