#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
using TORTALIX.General;

#endregion

namespace TORTALIX.WinControls
{
	#region AdvancedCollapsiblePanels class

	/// <summary>
	/// AdvancedCollapsiblePanels control. You can easily build an Outlook like left bar with this control.
	/// </summary>
	[Designer(typeof(AdvancedCollapsiblePanelsDesigner))]
	public class AdvancedCollapsiblePanels : FlowLayoutPanel, ISupportInitialize
	{
		#region Fields

        /// <summary>
        /// The collection containing the AdvancedCollapsiblePanels.
        /// </summary>
        private AdvancedCollapsiblePanelCollection _Panels;

		/// <summary>
		/// Represents the client background fill style.
		/// </summary>
		private FillStyle _Fill;

		/// <summary>
		/// Determines if this control has been loaded from designer.
		/// </summary>
		private bool _Loading = false;

		/// <summary>
		/// Detemines the background color for panels
		/// </summary>
		private Color _BackColorPanels = Color.AliceBlue;

		/// <summary>
		/// Determines the fore caption text color
		/// </summary>
		private  Color _CaptionFontColor = Color.RoyalBlue;

		/// <summary>
		/// Determines the fore caption text color on rollover state
		/// </summary>
		private  Color _CaptionFontRolloverColor = Color.DodgerBlue;

		/// <summary>
		/// Determines the caption background color
		/// </summary>
		private Color _CaptionGradientStartColor = Color.White;

		/// <summary>
		/// Determines the background end gradient color caption background.
		/// </summary>
		private Color _CaptionGradientEndColor = Color.LightSteelBlue;

		/// <summary>
		/// Determines if the client background will separate from caption.
		/// </summary>
		private LinearGradientMode _LinearGradientMode = LinearGradientMode.Vertical;

		/// <summary>
		/// Determines the client start gradient color
		/// </summary>
		private Color _GradientStartColor = Color.White;

		/// <summary>
		/// Determines the client end gradient color.
		/// </summary>
		private Color _GradientEndColor = Color.Blue;


		#endregion

		#region Constructor

		/// <summary>
		/// Creates a new AdvancedCollapsiblePanels control.
		/// </summary>
		public AdvancedCollapsiblePanels()
		{
            _Panels = new AdvancedCollapsiblePanelCollection(this);
			this.AutoScroll = true;
			this.BackColor = Color.CornflowerBlue;
		}

		#endregion

		#region Public properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AdvancedCollapsiblePanelCollection Panels
        {
            get
            {
                return _Panels;
            }
        }

		/// <summary>
		/// Gets or Sets AdvancedCollapsiblePanels control back color.
		/// </summary>
		[DefaultValue(typeof(Color), "CornflowerBlue")]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}

		/// <summary>
		/// Pushes the shared back colour only to panels that have UseParentColors set; panels with
		/// their own colours are left unchanged.
		/// </summary>
		private void UpdatePanelColors()
		{
			foreach (AdvancedCollapsiblePanel a in Panels)
			{
				if (a.UseParentColors)
				{
					a.SetBackColorFromParent(this.BackColorPanels);
					a.Invalidate();
				}
			}
		}
		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			base.OnInvalidated(e);
			// Repainting the container also repaints every panel, so that gradient changes show in
			// all of them.
			InvalidatePanels();			
		}
		internal void InvalidatePanels()
		{
			foreach (object o in Panels)
				( (AdvancedCollapsiblePanel)o).Invalidate();
		}
		/// <summary>
		/// Gets or Sets each AdvancedCollapsiblePanel background color.
		/// </summary>
		[DefaultValue(typeof(Color), "AliceBlue")]
		public Color BackColorPanels
		{
			get
			{
				return _BackColorPanels;
			}
			set
			{
				this._BackColorPanels = value;
				UpdatePanelColors();
			}
		}
			
		/// <summary>
		/// Gets or Sets the Caption Font Color for each AdvancedCollapsiblePanel 
		/// </summary>
		[DefaultValue(typeof(Color), "RoyalBlue")]
		public Color CaptionFontColor
		{
			get
			{
				return _CaptionFontColor;
			}
			set
			{
				_CaptionFontColor = value;
				UpdatePanelColors();
			}
		}

		/// <summary>
		/// Gets or Sets the Caption Font Color for each AdvancedCollapsiblePanel on rollover state
		/// </summary>
		[DefaultValue(typeof(Color), "DodgerBlue")]
		public Color CaptionFontRolloverColor
		{
			get
			{
				return _CaptionFontRolloverColor;
			}
			set
			{
				_CaptionFontRolloverColor = value;
				UpdatePanelColors();
			}
		}
		/// <summary>
		/// Caption Back 
		/// </summary>
		[DefaultValue(typeof(Color), "White")]
		public Color CaptionGradientStartColor
		{
			get
			{
				return _CaptionGradientStartColor;
			}
			set
			{
				_CaptionGradientStartColor = value;
				UpdatePanelColors();
			}
		}


		/// <summary>
		/// Gets or Sets the end gradient color of the caption background for each AdvancedCollapsiblePanel
		/// </summary>
		[DefaultValue(typeof(Color), "LightSteelBlue")]
		public Color CaptionGradientEndColor
		{
			get
			{
				return _CaptionGradientEndColor;
			}
			set
			{
				_CaptionGradientEndColor = value;
				UpdatePanelColors();
			}
		}
		/// <summary>
		/// The control always draw vertical scrollbar if it needed.
		/// </summary>
		[DefaultValue(true)]
		public override bool AutoScroll
		{
			get
			{
                return base.AutoScroll;
			}
			set
			{
				base.AutoScroll = value;
			}
		}

		#endregion

		#region Overidden methods

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			// Removing a control from the container also removes it from Panels. Controls that are
			// not collapsible panels, or are not listed in Panels, are ignored.
			if (!(e.Control is AdvancedCollapsiblePanel))
				return;
			if (! _Panels.Contains((AdvancedCollapsiblePanel)e.Control))
				return;
			_Panels.Remove((AdvancedCollapsiblePanel)e.Control);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

            // Each panel is resized on every size change so that its width follows the container.
            foreach (AdvancedCollapsiblePanel p in this.Panels)
				p.SetSize();
            
			this.Invalidate();
		}

		#endregion

		#region Internal methods

		/// <summary>
		/// Reorders Controls so that each panel's child index equals its position in Panels; this
		/// sets the order in which the flow layout places them.
		/// </summary>
		internal protected void SetOrderOfPanels()
		{
			int order = 0;
			foreach (AdvancedCollapsiblePanel panel in this.Panels)
			{
				// SetChildIndex is called only when the index differs, which avoids layout work
				// that is not needed.
				if (this.Controls.IndexOf(panel) != order)
					this.Controls.SetChildIndex(panel, order);

				order++;
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Collapses all panels and hides the extended one.
		/// </summary>
		public void CollapseAll()
		{
			foreach (AdvancedCollapsiblePanel p in this.Panels)
				p.Collapsed = true;
		}

		/// <summary>
		/// Opens all panels.
		/// </summary>
		public void OpenAll()
		{
			foreach (AdvancedCollapsiblePanel p in this.Panels)
				p.Collapsed = false;
		}

		#endregion

		#region ShapeAttributes

		/// <summary>
		/// Determines the client background fill style.
		/// </summary>
		[DefaultValue(typeof(FillStyle), "Solid")]
		public FillStyle Fill
		{
			get { return _Fill; }
			set { _Fill = value; this.Invalidate(); }
		}

		/// <summary>
		/// Determines the Gradient mode.
		/// </summary>
		[DefaultValue(typeof(LinearGradientMode), "Vertical")] 
		public LinearGradientMode LinearGradientMode
		{
			get { return _LinearGradientMode; }
			set { _LinearGradientMode = value; this.Invalidate(); }
		}

		/// <summary>
		/// Gradient start color for client background.
		/// </summary>
		[DefaultValue(typeof(Color), "White")] 
		public Color GradientStartColor
		{
			get { return _GradientStartColor; }
			set { _GradientStartColor = value; this.Invalidate(); }
		}

		/// <summary>
		/// Gradient end color for client background.
		/// </summary>
		[DefaultValue(typeof(Color), "Blue")] 
		public Color GradientEndColor
		{
			get { return _GradientEndColor; }
			set { _GradientEndColor = value; this.Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

		

			// With a solid fill, the base back colour painting is enough and no shape is drawn.
			if (Fill == FillStyle.Solid)
				return;

			ShapeAttributes sa = new ShapeAttributes();
			// A line width of zero fills the client area without drawing an outline.
			sa.LineWidth = 0;
			sa.Fill = this.Fill;

			// gradient
			sa.GradientStartColor = this.GradientStartColor;
			sa.GradientEndColor = this.GradientEndColor;
			sa.LinearGradientMode = this.LinearGradientMode;
			
			DrawTools.DrawShape( e.Graphics,  ClientRectangle, sa);

			
			
		}
		#endregion

		#region Loading

		internal protected bool Loading
		{
			get { return _Loading; }
		}

		#endregion

		#region ISupportInitialize Members

		public void BeginInit()
		{
			_Loading = true;
		}

		/// <summary>
		/// Colours are applied once, after every serialized property has been set. Collapsed state
		/// is only applied at run time, so in the designer all panels stay open for editing.
		/// </summary>
		public void EndInit()
		{
			_Loading = false;
			UpdatePanelColors();
			if (!DesignMode)
			{
				foreach (AdvancedCollapsiblePanel p in Panels)
				{
					p.UpdateCollapsed();
				}
			}
			
		}

		#endregion

		
	}
    
	#endregion
}
