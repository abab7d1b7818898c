/*
 * Assigns rising integer sequence numbers to a run of list items through a named short, int or
 * long property, leaving gaps of SequenceGap so later items can be slotted between. Sequence
 * copies the run's current values into SequenceInfo records, fixes the first and last values, then
 * repairs out-of-order values in between, renumbering everything only when no room is left.
 * SetListSequences then writes back only the records whose value changed, to the items at the same
 * positions, raising Sequenced once per written item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TORTALIX.General
{
	public class CollectionSequencer
	{
		public delegate void SequencedEventHandler(object Sender, CollectionSequencerSequencedEventArgs e);
		public event SequencedEventHandler Sequenced;

		/// <summary>
		/// Changed turns true only when Sequence is set to a different value, so records set back
		/// to their own number are not written to the list.
		/// </summary>
		private class SequenceInfo
		{
			long _Sequence;
			bool _Changed;

			public SequenceInfo(long Sequence)
			{
				_Sequence = Sequence;
			}

			public long Sequence
			{
				get { return _Sequence; }
				set
				{
					if (_Sequence != value)
					{
						_Sequence = value;
						_Changed = true;
					}
				}
			}

			public bool Changed { get { return _Changed; } }

			public override string ToString()
			{
				return Sequence.ToString();
			}
		}

		int _SequenceGap = 1000;

		public CollectionSequencer()
		{ }

		public int SequenceGap
		{
			get { return _SequenceGap; }
			set { _SequenceGap = value; }
		}

		/// <summary>
		/// Items in the range are taken to be in their intended order. The property is looked up on
		/// Items[0] even when StartRange is not 0, so every item must have it. Returns true when
		/// any item was rewritten.
		/// </summary>
		public bool Sequence(IList Items, string SequenceProperty, int StartRange, int RangeCount)
		{
			if (RangeCount < 2)
				return false;

			// get the property to sequence
			PropertyInfo PInfo = Items[0].GetType().GetProperty(SequenceProperty);
			if (PInfo == null)
				throw new Exception("Cannot get SequenceProperty \"" + SequenceProperty + "\"");

			int IntType = 0;
			if (PInfo.PropertyType == typeof(short))
				IntType = 16;
			else
				if (PInfo.PropertyType == typeof(int))
				IntType = 32;
			else
					if (PInfo.PropertyType == typeof(long))
				IntType = 64;
			else
				throw new Exception("SequenceProperty type is not supported int type");

			// make a list of indexes
			List<SequenceInfo> SequenceInfos = new List<SequenceInfo>();
			// Values are read through ToString and Int64.Parse, so short, int and long properties
			// are all handled as long.
			for (int Index = StartRange; Index < StartRange + RangeCount; Index++)
				SequenceInfos.Add(new SequenceInfo(Int64.Parse(PInfo.GetValue(Items[Index], null).ToString())));

			bool Changed = false;

			long Min = SequenceInfos.Min(x => x.Sequence);
			long Max = SequenceInfos.Max(x => x.Sequence);

			// Any negative value drops the repair logic and renumbers the whole range as
			// SequenceGap, 2×SequenceGap and so on.
			if ((Min < 0) || (Max < 0))
			{
				ReOrderItems(SequenceInfos);
				SetListSequences(Items, StartRange, SequenceInfos, PInfo, IntType);
				return true;
			}

			// Halving gives the first item room below the others. With gap 1000 and values 5000,
			// 5000, 5000, Min becomes 2500, the first item gets 1000 and the final check lifts the
			// last to 6000.
			if ((Min == Max) && (Min > 0))
				Min /= 2;

			// Only reached when every value is 0; the range then spans up to Count × SequenceGap.
			if (Min == Max)
				Max = SequenceInfos.Count * SequenceGap;

			// first item

			if (SequenceInfos[0].Sequence > Min)
			{
				if (Min > 0)
				{
					if (Min > SequenceGap)
						Min = SequenceGap;
					else
						Min /= 2;
				}
				SequenceInfos[0].Sequence = Min;
				Changed = true;
			}

			// last item

			if (SequenceInfos[SequenceInfos.Count - 1].Sequence < Max)
			{
				if (Max < (SequenceInfos.Count * SequenceGap))
					Max = SequenceInfos.Count * SequenceGap;

				SequenceInfos[SequenceInfos.Count - 1].Sequence = Max;
				Changed = true;
			}

			// items in between

			bool NeedReOrder = false;
			// A value not above its predecessor is spread evenly toward the next larger value.
			// With gap 1000, values 1000, 3000, 2000, 4000 give Max2 4000 and InsertCount 2, so
			// the third item becomes 3000 + 1000 / 2 = 3500.
			for (int Index = 1; Index < SequenceInfos.Count - 1 && !NeedReOrder; Index++)
			{
				long PrevOrderNo = SequenceInfos[Index - 1].Sequence;
				long ItemOrderNo = SequenceInfos[Index].Sequence;

				if (PrevOrderNo >= ItemOrderNo)
				{
					int InsertCount = 1;

					long Max2 = -1;
					for (int Index2 = Index + 1; (Index2 < SequenceInfos.Count) && (PrevOrderNo >= Max2); Index2++)
					{
						Max2 = SequenceInfos[Index2].Sequence;
						InsertCount++;
					}

					// No later value exceeds the predecessor, so the last item is pushed
					// SequenceGap past the last value read to open space.
					if (PrevOrderNo >= Max2)
					{
						Max2 = Max2 + SequenceGap;
						SequenceInfos[SequenceInfos.Count - 1].Sequence = Max2;
						Changed = true;
					}

					ItemOrderNo = PrevOrderNo + ((Max2 - PrevOrderNo) / InsertCount);
					Changed = true;

					// no spaces between to the contained, insert anyway and re-order all
					if ((ItemOrderNo == PrevOrderNo) || (ItemOrderNo == Max2))
					{
						ItemOrderNo = PrevOrderNo + 1;
						NeedReOrder = ((ItemOrderNo == PrevOrderNo) || (ItemOrderNo == Max2));
					}
				}
				SequenceInfos[Index].Sequence = ItemOrderNo;
			}

			if (NeedReOrder)
			{
				ReOrderItems(SequenceInfos);
				Changed = true;
			}
			else
				if (SequenceInfos[SequenceInfos.Count - 1].Sequence <= SequenceInfos[SequenceInfos.Count - 2].Sequence)
			{
				SequenceInfos[SequenceInfos.Count - 1].Sequence += SequenceGap;
				Changed = true;
			}

			if (Changed)
				SetListSequences(Items, StartRange, SequenceInfos, PInfo, IntType);
			return Changed;
		}

		public bool Sequence(IList Items, string SequenceProperty)
		{
			return Sequence(Items, SequenceProperty, 0, Items.Count);
		}

		private void ReOrderItems(List<SequenceInfo> SequenceInfos)
		{
			long OrderNo = SequenceGap;
			foreach (var Item in SequenceInfos)
			{
				Item.Sequence = OrderNo;
				OrderNo += SequenceGap;
			}
		}

		private void SetListSequences(IList List, int RangeStart, List<SequenceInfo> SequenceInfos, PropertyInfo PInfo, int IntSize)
		{
			long Limit = IntSize == 16 ? short.MaxValue : (IntSize == 32 ? int.MaxValue : long.MaxValue);
			if (SequenceInfos.Any(x => x.Sequence > Limit))
			{
				// Values past the range of the property type are renumbered with the largest gap
				// that fits, so 40 short items get 819, 1638 and so on up to 32760.
				long Gap = Limit / SequenceInfos.Count;
				if (Gap < 1)
					throw new OverflowException("Sequence value is outside the range of the SequenceProperty type");
				long OrderNo = Gap;
				foreach (var Item in SequenceInfos)
				{
					Item.Sequence = OrderNo;
					OrderNo += Gap;
				}
			}

			int Index = RangeStart;
			foreach (var SequenceItem in SequenceInfos)
			{
				if (SequenceItem.Changed)
				{
					switch (IntSize)
					{
						// Values are checked above, so the narrowing casts stay within the range
						// of short or int.
						case 16: PInfo.SetValue(List[Index], (short)SequenceItem.Sequence, null); break;
						case 32: PInfo.SetValue(List[Index], (int)SequenceItem.Sequence, null); break;
						case 64: PInfo.SetValue(List[Index], SequenceItem.Sequence, null); break;
						default: throw new Exception("Unknown IntSize");
					}
					OnSequenced(new CollectionSequencerSequencedEventArgs(List[Index]));
				}
				Index++;
			}
		}

		protected virtual void OnSequenced(CollectionSequencerSequencedEventArgs e)
		{
			if (this.Sequenced != null)
				this.Sequenced(this, e);
		}

	}

	public class CollectionSequencerSequencedEventArgs : EventArgs
	{
		object _Item;

		public CollectionSequencerSequencedEventArgs(object Item)
		{
			_Item = Item;
		}

		public object Item { get { return _Item; } }
	}
}
