namespace TORTALIX.WinControls;

  using System;
  using System.Drawing;
  using System.Collections.Generic;

/// <summary>
/// The slots of an AdvancedItemPosStrip, one per position (for example one per diff row). A slot
/// is either empty or filled with a colour; only filled slots are painted. Every change repaints
/// the owning strip.
/// </summary>
public class AdvancedItemPosStripItems
{
	#region FIELDS...

  private readonly AdvancedItemPosStrip _Owner;
  private readonly List<AdvancedItemPosStripItem> _Slots = new();

	#endregion

  public AdvancedItemPosStripItems(AdvancedItemPosStrip Owner)
  {
		_Owner = Owner;
  }

	#region PROPERTIES...

  /// <summary>
  /// The number of slots. Growing adds empty slots at the end; shrinking drops slots from the end.
  /// </summary>
  public int Count
  {
	  get => _Slots.Count;
		set
		{
			if(value<0)
				value=0;
			while(_Slots.Count<value)
				_Slots.Add(new AdvancedItemPosStripItem());
			if(_Slots.Count>value)
				_Slots.RemoveRange(value, _Slots.Count-value);
			_Owner.NotifyChanged();
		}
  }

  public AdvancedItemPosStripItem this[int Index] => _Slots[Index];

	#endregion
	#region SLOTS...

  /// <summary>
  /// Marks the slot as filled, keeping its colour.
  /// </summary>
  public void FillSlot(int Index)
  {
		_Slots[Index].Filled = true;
		_Owner.NotifyChanged();
  }

  public void FillSlot(int Index, Color Color)
  {
		_Slots[Index].Filled = true;
		_Slots[Index].Color = Color;
		_Owner.NotifyChanged();
  }

  public void ClearSlot(int Index)
  {
		_Slots[Index].Filled = false;
		_Owner.NotifyChanged();
  }

  /// <summary>
  /// Empties every slot; the number of slots stays.
  /// </summary>
  public void ClearAllItems()
  {
		foreach(var slot in _Slots)
			slot.Filled = false;
		_Owner.NotifyChanged();
  }

  public void AddSlot()
  {
		_Slots.Add(new AdvancedItemPosStripItem());
		_Owner.NotifyChanged();
  }

  /// <summary>
  /// Inserts an empty slot at Index; later slots move up one position.
  /// </summary>
  public void InsertSlot(int Index)
  {
		_Slots.Insert(Index, new AdvancedItemPosStripItem());
		_Owner.NotifyChanged();
  }

  public void RemoveSlotAt(int Index)
  {
		_Slots.RemoveAt(Index);
		_Owner.NotifyChanged();
  }

  /// <summary>
  /// The filled slots in rising position order, keyed by position.
  /// </summary>
  public IEnumerable<KeyValuePair<int, AdvancedItemPosStripItem>> GetFilledItems()
  {
		for(int i=0; i<_Slots.Count; i++)
			if(_Slots[i].Filled)
				yield return new KeyValuePair<int, AdvancedItemPosStripItem>(i, _Slots[i]);
  }

	#endregion
}

/// <summary>
/// One slot of the strip: whether it is filled and the colour it is painted in.
/// </summary>
public class AdvancedItemPosStripItem
{
  public bool Filled { get; set; }

  public Color Color { get; set; } = SystemColors.Highlight;
}

/// <summary>
/// Raised when the strip is clicked; Position is the slot clicked (or the nearest estimate).
/// </summary>
public class AdvancedItemPosStripItemClickEventArgs : EventArgs
{
  public AdvancedItemPosStripItemClickEventArgs(int Position)
  {
		this.Position = Position;
  }

  public int Position { get; }
}
