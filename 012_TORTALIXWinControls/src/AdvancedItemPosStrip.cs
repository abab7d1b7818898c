/*
 * A WinForms control that paints a strip of slots along one axis, filling a coloured band for each
 * filled item and an optional cursor line, and raises ItemClick with the slot a mouse press lands
 * on. OnPaint derives a band size from the client length and MaxNoSlots, places each filled item
 * with CalcPos, and records the painted bands in _ItemsDrawn. OnMouseDown resolves clicks against
 * that list, so hit testing reflects the most recent paint. Setters route repaint requests through
 * NotifyChanged, which does nothing while StopUpdates is in effect; ResumeUpdates restores
 * repainting.
 */
namespace TORTALIX.WinControls;

  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using System.Collections.Generic;
  using System.ComponentModel;

public class AdvancedItemPosStrip : Control, IAdvancedToolTip
{
	#region FIELDS...

  private					AdvancedItemPosStripItems								_Items;
  private					Orientation												_Orientation = Orientation.Vertical;
  private					bool            										_ShowCursor;
  private					int															_CursorSize = 1;
  private					Color            										_CursorColor = SystemColors.Highlight;
  private					int         							            _CursorPosition;
  /// <summary>
  /// Band length in pixels along the strip, recomputed on every paint; it stays zero until the
  /// first paint.
  /// </summary>
  private					int															_ItemSize;
  /// <summary>
  /// Bands actually painted in the last paint, kept in strictly ascending pixel order; it is
  /// rebuilt on each paint and read only for hit testing.
  /// </summary>
  private					List<ItemDrawn>											_ItemsDrawn = new();
  private					bool                								_Updates = true;
  private					string															_ToolTipText = string.Empty;

	#endregion
	#region PROPERTIES...

  [Browsable(false)]
  public AdvancedItemPosStripItems Items =>	_Items;

  [DefaultValue(100)]
  public int MaxNoSlots
  {
	  get => _Items.Count;
		set
		{
			// Negative slot counts are clamped to zero rather than rejected.
			if(value<0)
				value=0;
			if(_Items.Count==value)
				return;
			_Items.Count= value;
			NotifyChanged();
		}
  }

  [DefaultValue(typeof(Orientation),"Vertical")]
  public Orientation Orientation
  {
    get => _Orientation;
    set
    {
			if(_Orientation==value)
				return;
      _Orientation = value;
      Invalidate();
    }
  }

  [DefaultValue(false)]
  public bool ShowCursor
  {
    get=> _ShowCursor;
    set
    {
			if(_ShowCursor==value)
				return;
      _ShowCursor = value;
      NotifyChanged();
    }
  }

  public int CursorPosition
  {
    get=> _CursorPosition;
    set
    {
			if(_CursorPosition == value)
				return;
			_CursorPosition = value;
      NotifyChanged();
    }
  }

  [DefaultValue(1)]
  public int CursorSize
  {
    get=> _CursorSize;
    set
    {
			if(_CursorSize==value)
        return;
      _CursorSize = value;
      NotifyChanged();
    }
  }

  [DefaultValue(typeof(Color), "Highlight")]
  public Color CursorColor
  {
    get=> _CursorColor;
    // The new colour appears only at the next repaint, because nothing is invalidated here.
    set=> _CursorColor = value;
  }

  [DefaultValue("")]
  public string ToolTipText
  {
    get=> _ToolTipText;
    set
    {
      _ToolTipText= value;
      // The text is always stored, but it reaches the tooltip only when the top-level control is
      // an AdvancedForm.
      if(TopLevelControl is AdvancedForm frm)
	      frm.SetToolTipText(this, _ToolTipText);
    }
  }

  #endregion

  public AdvancedItemPosStrip()
  {
		_Items = new AdvancedItemPosStripItems(this);
		// Starts with 100 slots, which matches the DefaultValue declared on MaxNoSlots.
		_Items.Count = 100;
  }

	#region MOUSE EVENTS...

  protected override void OnMouseDown(MouseEventArgs e)
  {
	  base.OnMouseDown(e);

	  // -1 marks "not found" for both the hit and the last band before the click.
	  int position = -1;
	  int itemposition = -1;
	  int prevdrawn = -1;
	  int controlsize = -1;
	  switch(Orientation)
		{
			case Orientation.Horizontal:
				position = e.X;
				controlsize = ClientRectangle.Width;
				break;
			case Orientation.Vertical:
				position = e.Y;
				controlsize = ClientRectangle.Height;
				break;
		}
		// Checks whether the click falls inside any painted band, covering DrawnPosition to
		// DrawnPosition+_ItemSize-1. The loop stops once bands lie past the click, and prevdrawn
		// keeps the last item before it.
		foreach(var itemdrawn in _ItemsDrawn)
		{
			if(position>=itemdrawn.DrawnPosition && position<=itemdrawn.DrawnPosition+_ItemSize-1)
			{
				itemposition = itemdrawn.ItemPosition;
				break;
			}
			if(itemdrawn.DrawnPosition>position)
				break;
			prevdrawn = itemdrawn.ItemPosition;
		}
		// On a gap, the slot is estimated from the click's proportion along the strip. It is
		// clamped to no lower than the preceding painted item and no higher than the last slot;
		// with zero slots the result is -1.
		if(itemposition==-1)
		{
			double percent = General.MathTools.PercentageOf(controlsize,position);
			itemposition = (int)((((double)MaxNoSlots)/100d)*percent);
			if(itemposition<prevdrawn)
				itemposition= prevdrawn;
			if(itemposition>MaxNoSlots-1)
				itemposition=MaxNoSlots-1;
		}
		OnItemClick(new AdvancedItemPosStripItemClickEventArgs(itemposition));
  }

  public delegate void AdvancedItemPosStripItemClickEventHandler(object Sender, AdvancedItemPosStripItemClickEventArgs e);
  public event AdvancedItemPosStripItemClickEventHandler ItemClick;
  protected virtual void OnItemClick(AdvancedItemPosStripItemClickEventArgs e)
  {
    ItemClick?.Invoke(this, e);
  }

	#endregion
	#region PAINTING...

	private class ItemDrawn
	{
		public ItemDrawn(int DrawnPosition,int ItemPosition)
		{
			_DrawnPosition = DrawnPosition;
			_ItemPosition = ItemPosition;
		}

		private readonly int _DrawnPosition;
		public int DrawnPosition => _DrawnPosition;

		private readonly int _ItemPosition;
		public int ItemPosition => _ItemPosition;

	}

	protected override void OnPaint(PaintEventArgs e)
	{
	  base.OnPaint(e);

	  if(DesignMode)
	  {
	    using(Brush brush = new SolidBrush(SystemColors.GrayText))
	    using(var pen = new Pen(brush))
      {
        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
        e.Graphics.DrawRectangle(pen, new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1));
	    }
	  }

		if(this.ShowCursor)
		{
			using(Brush brush = new SolidBrush(CursorColor))
			{
				// CursorPosition is a pixel offset along the axis, not a slot index, and
				// CursorSize is its thickness in pixels.
				Rectangle cursorrect = default(Rectangle);
				switch(Orientation)
				{
					case Orientation.Horizontal:
						cursorrect=new Rectangle(CursorPosition,0,CursorSize,ClientRectangle.Height);
						break;
					case Orientation.Vertical:
						cursorrect=new Rectangle(0,CursorPosition,ClientRectangle.Width,CursorSize);
						break;
				}
				e.Graphics.FillRectangle(brush, cursorrect);
			}
		}

		switch(Orientation)
		{
			case Orientation.Horizontal:
				// Bands share the length evenly; for example, 300 pixels with 100 slots gives
				// 3-pixel bands.
				_ItemSize = General.MathTools.RoundUp(((double)ClientRectangle.Width)/((double)MaxNoSlots));
				break;
			case Orientation.Vertical:
				_ItemSize = General.MathTools.RoundUp(((double)ClientRectangle.Height)/((double)MaxNoSlots));
				break;
		}

		int prevpos = -1;
		int pos = -1;
		_ItemsDrawn.Clear();
		foreach(var item in this.Items.GetFilledItems())
		{
			using(Brush brush = new SolidBrush(item.Value.Color))
			{
				Rectangle rect = default(Rectangle);
				switch(Orientation)
				{
					case Orientation.Horizontal:
						pos = CalcPos(item.Key, ClientRectangle.Width, _ItemSize);
						rect = new Rectangle(pos, 0, _ItemSize, ClientRectangle.Height);
						break;
					case Orientation.Vertical:
						pos = CalcPos(item.Key, ClientRectangle.Height, _ItemSize);
						rect = new Rectangle(0, pos, ClientRectangle.Width, _ItemSize);
						break;
				}

				// Items landing on the same pixel position as an earlier band are neither painted
				// nor recorded, which keeps _ItemsDrawn strictly ascending for the hit test.
				if(pos>prevpos)
				{
					e.Graphics.FillRectangle(brush, rect);
					_ItemsDrawn.Add(new ItemDrawn(pos,item.Key));
					prevpos = pos;
				}
			}
		}
	}

  /// <summary>
  /// Scales Index+1 against MaxNoSlots into ContainerSize and subtracts ItemSize, so the band ends
  /// where its slot ends. The result is clamped to 0 through ContainerSize-ItemSize so the band
  /// stays inside the control.
  /// </summary>
  private int CalcPos(int Index, int ContainerSize, int ItemSize)
  {
    double percent = General.MathTools.PercentageOf(MaxNoSlots, Index + 1d);
    int result = (int)((ContainerSize/100d)*percent)-ItemSize;
    if(result< 0)
	    result = 0;
    if(result>ContainerSize-ItemSize)
      result = ContainerSize - ItemSize;
    return result;
  }

  #endregion
  #region UPDATES...

  /// <summary>
  /// Only NotifyChanged is suppressed; resizing still invalidates the control.
  /// </summary>
  public void StopUpdates()
  {
    _Updates = false;
  }

  public void ResumeUpdates()
  {
    _Updates= true;
    // Repaints once so that any changes made while updates were stopped become visible.
    NotifyChanged();
  }

  internal void NotifyChanged()
  {
    if (!_Updates)
      return;
    Invalidate();
  }

  #endregion
  #region CONTROL EVENTS...

  protected override void OnResize(EventArgs e)
  {
    base.OnResize(e);
    // Band size and positions depend on the client size, so a resize must repaint.
    Invalidate();
  }

  #endregion
}
