using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TORTALIX.General
{
	//====================================================================
	/// <summary>
	/// Class encapsulating data on how to draw a shape
	/// </summary>
	public class ShapeAttributes : ICloneable
	{

		#region Events
		//==================
		/// <summary>
		/// Event raised when anything is changed in this object
		/// </summary>
		public event EventHandler Changed;
		#endregion //Events

		#region Attributes

		/// <summary>
		/// These initial values must agree with the DefaultValue attributes below. The designer
		/// compares against them to decide what to serialize and what Reset restores.
		/// </summary>
		private ShapeType _Shape; //Shape to draw as a ShapeType
		private bool _Visible = true; //If false, shape is not shown
		private int _LineWidth = 1; //Width of the outline
		private Color _LineColor = SystemColors.WindowFrame; //Color of outline
		/// <summary>
		/// Starts at the enum's zero value, which is Solid.
		/// </summary>
		private System.Drawing.Drawing2D.DashStyle _LineDashStyle; //Whether line is solid, dotted, dashed, etc
		private Color _FillColor = SystemColors.Control; //Color of inside of shape 
		private FillStyle _Fill; //Whether shape is solid, gradient, or none
		private System.Drawing.Drawing2D.LinearGradientMode _LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical; //Linear gradient orientation
		private Color _GradientStartColor = SystemColors.Window; //.. start gradient
		private Color _GradientEndColor = SystemColors.ActiveCaption; //.. end gradient
		private int _CornerRadius = 5; //If rounded rectangle, corner size
		private GraphicEffects _Effects; //Drawing effects (shine, gel, glass)
		private int _ShineIntensity; //Intensity of the shine effect
		#endregion //Attributes

		#region Constructor
		//=====================
		public ShapeAttributes()
		{
		}
		#endregion  //Constructor
		#region Properties
		//==============
		[DefaultValue(true)]
		public bool Visible
		{
			get
			{
				return _Visible;
			}
			set
			{
				_Visible = value;
				OnChanged();
			}
		}
		[DefaultValue(typeof(ShapeType), "Rectangle")]
		public ShapeType Shape
		{
			get
			{
				return _Shape;
			}
			set
			{
				_Shape = value;
				OnChanged();
			}
		}
		[DefaultValue(1)]
		public int LineWidth
		{
			get
			{
				return _LineWidth;
			}
			set
			{
				// No range check; zero or negative widths are stored as given.
				_LineWidth = value;
				OnChanged();
			}
		}
		[DefaultValue(typeof(System.Drawing.Drawing2D.DashStyle), "Solid")]
		public System.Drawing.Drawing2D.DashStyle LineDashStyle
		{
			get
			{
				return _LineDashStyle;
			}
			set
			{
				_LineDashStyle = value;
				OnChanged();
			}
		}
		[DefaultValue(typeof(System.Drawing.Color), "WindowFrame")]
		public System.Drawing.Color LineColor
		{
			get
			{
				return _LineColor;
			}
			set
			{
				_LineColor = value;
				OnChanged();
			}
		}
		[DefaultValue(typeof(System.Drawing.Color), "Control")]
		public System.Drawing.Color FillColor
		{
			get
			{
				return _FillColor;
			}
			set
			{
				_FillColor = value;
				OnChanged();
			}
		}
		[DefaultValue(typeof(FillStyle), "Solid")]
		public FillStyle Fill
		{
			get
			{
				return _Fill;
			}
			set
			{
				_Fill = value;
				OnChanged();
			}
		}
		[DefaultValue(typeof(System.Drawing.Drawing2D.LinearGradientMode), "Vertical")]
		public System.Drawing.Drawing2D.LinearGradientMode LinearGradientMode
		{
			get
			{
				return _LinearGradientMode;
			}
			set
			{
				_LinearGradientMode = value;
				OnChanged();
			}
		}
		[DefaultValue(typeof(System.Drawing.Color), "Window")]
		public System.Drawing.Color GradientStartColor
		{
			get
			{
				return _GradientStartColor;
			}
			set
			{
				_GradientStartColor = value;
				OnChanged();
			}
		}
		[DefaultValue(typeof(System.Drawing.Color), "ActiveCaption")]
		public System.Drawing.Color GradientEndColor
		{
			get
			{
				return _GradientEndColor;
			}
			set
			{
				_GradientEndColor = value;
				OnChanged();
			}
		}
		[DefaultValue(5), Description("Rounded rectangle corner size")]
		public int CornerRadius
		{
			get
			{
				return _CornerRadius;
			}
			set
			{
				_CornerRadius = value;
				OnChanged();
			}
		}
		[DefaultValue(typeof(GraphicEffects), "None")]
		public GraphicEffects Effects
		{
			get
			{
				return _Effects;
			}
			set
			{
				_Effects = value;
				OnChanged();
			}
		}
		[DefaultValue(0)]
		public int ShineIntensity
		{
			get
			{
				return _ShineIntensity;
			}
			set
			{
				_ShineIntensity = value;
				OnChanged();
			}
		}
		#endregion //Properties

		#region Methods
		//==================
		/// <summary>
		/// Called whenever any property is changed
		/// </summary>
		protected virtual void OnChanged()
		{
			// Raised on every assignment, even when the value does not change. An override must
			// call the base method, or Changed stops firing.
			if (Changed != null)
			{
				Changed(this, new EventArgs());
			}
		}
		#endregion //Methods

		#region ICloneable Members
		//========================
		public object Clone()
		{
			return ObjectTools.PublicShallowClone(this);
		}
		#endregion //ICloneable Members

	}
}
