using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Dynamic;
using System.Reflection;

namespace TORTALIX.General
{
	/// <summary>
	/// Exposes totals of the items' properties as dynamic members; for example, aggregator.Amount
	/// sums Amount over all items. Each total is cached by name until Invalidate is called.
	/// </summary>
	public class CollectionAggregator : DynamicObject, INotifyPropertyChanged
	{
		IList _Collection;
		bool _WatchCollection;

		Dictionary<string, object> _Aggregates = new Dictionary<string, object>();

		/// <summary>
		/// This class is used to accumulate property values
		/// of each entry in an IList. It can be used to accumulate
		/// integer, floating point and decimal values.
		/// </summary>
		/// <param name="Collection">Collection of items to accumulate properties from</param>
		/// <param name="WatchCollection">True if this class should watch for changes to
		/// the collection in order to update the accumulated values. 
		/// <para>(The collection must support INotifyCollectionChanged or IListChanged</para></param>
		public CollectionAggregator(IList Collection, bool WatchCollection = true)
		{
			_Collection = Collection;
			_WatchCollection = WatchCollection;

			if (WatchCollection)
				StartWatchingCollection();
		}

		/// <summary>
		/// Based on this value, this class will either subscribe or unsubscribe to CollectionChanged events
		/// </summary>
		public bool WatchCollection
		{
			get { return _WatchCollection; }
			set
			{
				// Returning when the value is unchanged keeps the handler from being attached
				// twice.
				if (_WatchCollection == value)
					return;

				_WatchCollection = value;

				if (_WatchCollection)
					StartWatchingCollection();
				else
					StopWatchingCollection();
			}
		}

		#region collection watching

		/// <summary>
		/// A collection that is both IListChanged and INotifyCollectionChanged is subscribed only
		/// through ListChanged, and StopWatchingCollection detaches from the same event. Removing
		/// with a new delegate works because delegates compare by target and method.
		/// </summary>
		void StartWatchingCollection()
		{
			// list changed
			if (_Collection is IListChanged)
				((IListChanged)_Collection).ListChanged += new ListChangedEventHandler(CollectionAggregator_ListChanged);
			else
				// collection changed
				if (_Collection is INotifyCollectionChanged)
					((INotifyCollectionChanged)_Collection).CollectionChanged += new NotifyCollectionChangedEventHandler(CollectionChanged);
		}

		void StopWatchingCollection()
		{
			// list changed
			if (_Collection is IListChanged)
				((IListChanged)_Collection).ListChanged -= new ListChangedEventHandler(CollectionAggregator_ListChanged);
			else
				// collection changed
				if (_Collection is INotifyCollectionChanged)
					((INotifyCollectionChanged)_Collection).CollectionChanged -= new NotifyCollectionChangedEventHandler(CollectionChanged);
		}

		private void CollectionAggregator_ListChanged(object sender, ListChangedEventArgs e)
		{
			Invalidate();
		}

		private void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			Invalidate();
		}

		#endregion collection watching

		/// <summary>
		/// This will invalidate the results of the aggregation process, this will make the class return to 
		/// the aggregation process the next time it is accessed. (also fires property changed events)
		/// </summary>
		public void Invalidate()
		{
			// The cache is swapped before the events fire, so a handler that reads a value gets a
			// fresh calculation. Only names that were already calculated are notified.
			Dictionary<string, object> Values = _Aggregates;
			_Aggregates = new Dictionary<string, object>();

			// fire events for updated values
			foreach (string Name in Values.Keys)
				NotifyPropertyChanged(Name);
		}

		private object GetAggregateValue(string Name)
		{
			object Value = null;
			if (_Aggregates.TryGetValue(Name, out Value))
				return Value;

			// accumulate values if item is not empty
			if (_Collection.Count == 0)
			{
				// An empty list gives EmptyValue, which is decimal zero by default whatever the
				// property type is.
				Value = EmptyValue(Name);
			}
			else
			{
				// get the property being accumulated
				PropertyInfo PInfo = _Collection[0].GetType().GetProperty(Name, BindingFlags.Instance | BindingFlags.Public);
				// The property is taken from the first item's runtime type. Items not of that type
				// make GetValue throw, and the error is rethrown wrapped with the name.
				if (PInfo == null)
					throw new Exception("You can't get an aggregate for \"" + Name + "\" because it is not a public property");

				try
				{
					bool First = true;
					foreach (var Item in _Collection)
					{
						// Null values are skipped, and the zero comes from the first non-null
						// value's type. Later values must box the same type or the casts in
						// AccumulateValue throw. If every value is null, the result is null and
						// FinishValue is not called.
						object ItemValue = PInfo.GetValue(Item, null);

						// initalize to the first item added
						if (First && (ItemValue != null))
						{
							Value = InitValue(Name, ItemValue);
							First = false;
						}

						if (ItemValue != null)
							AccumulateValue(Name, ItemValue, ref Value);
					}

					// Count includes items whose value was null; for example, the values 2, null
					// and 4 give 6 with Count 3.
					if (Value != null)
						Value = FinishValue(_Collection.Count, Name, Value);
				}
				catch (Exception ex)
				{
					throw new Exception("Calculating an aggregate value for \"" + Name + "\"", ex);
				}
			}
			// Null results and empty-list results are cached as well, until Invalidate.
			_Aggregates.Add(Name, Value);

			// return value
			return Value;
		}

		/// <summary>
		/// How to return an empty property value
		/// </summary>
		/// <param name="Name"></param>
		/// <returns>Enter the default empty value or a decimal.Zero if not set by an inherited class</returns>
		virtual protected object EmptyValue(string Name)
		{
			return decimal.Zero;
		}

		/// <summary>
		/// This method is
		///  used to return a zero value of the same type as 
		///  the value of the first not-null item's property
		/// 
		/// Over-ride this method to create custome zero values
		/// for more complex object that auto generation cannot
		/// handle
		/// </summary>
		/// <param name="Name">Property Name</param>
		/// <param name="FirstItemValue">Zeroing value for starting accumulatation</param>
		/// <returns>Item Zero-ed</returns>
		virtual protected object InitValue(string Name, object FirstItemValue)
		{
			if (FirstItemValue == null)
				return null;

			Type ZeroType = FirstItemValue.GetType();

			// Value types start at their default, for example 0 for int. Reference types start at
			// null.
			if (ZeroType.IsValueType)
				return Activator.CreateInstance(ZeroType);
			else
				return null;
		}

		/// <summary>
		/// Over-ride this method to create creative ways
		/// of accumulating properties for more complex objects
		/// </summary>
		/// <param name="Name">Property being aggregated</param>
		/// <param name="ItemValue">The values of the property to accumulate</param>
		/// <param name="AccumulatedValue">The results of the accumulation thus far</param>
		virtual protected void AccumulateValue(string Name, object ItemValue, ref object AccumulatedValue)
		{
			// Types not listed, such as byte, leave the total unchanged. In an unchecked context
			// sums wrap without error, so 30000 + 30000 as Int16 gives -5536. Int16 and UInt16
			// need the cast back because adding two of them yields int.
			switch (Type.GetTypeCode(ItemValue.GetType()))
			{
				case TypeCode.Decimal:
					AccumulatedValue = (decimal)AccumulatedValue + (decimal)ItemValue; break;
				case TypeCode.Int16:
					AccumulatedValue = (Int16)((Int16)AccumulatedValue + (Int16)ItemValue); break;
				case TypeCode.Int32:
					AccumulatedValue = (Int32)AccumulatedValue + (Int32)ItemValue; break;
				case TypeCode.Int64:
					AccumulatedValue = (Int64)AccumulatedValue + (Int64)ItemValue; break;
				case TypeCode.UInt16:
					AccumulatedValue = (UInt16)((UInt16)AccumulatedValue + (UInt16)ItemValue); break;
				case TypeCode.UInt32:
					AccumulatedValue = (UInt32)AccumulatedValue + (UInt32)ItemValue; break;
				case TypeCode.UInt64:
					AccumulatedValue = (UInt64)AccumulatedValue + (UInt64)ItemValue; break;
				case TypeCode.Single:
					AccumulatedValue = (Single)AccumulatedValue + (Single)ItemValue; break;
				case TypeCode.Double:
					AccumulatedValue = (Double)AccumulatedValue + (Double)ItemValue; break;
			}
		}

		virtual protected object FinishValue(int Count, string Name, object AggregatedValue)
		{
			return AggregatedValue;
		}

		/// <summary>
		/// Use to get the accumulation of a property named "Name" 
		/// (setting a value stores it as the accumulation of "Name").
		/// </summary>
		/// <param name="Name">The name of the property</param>
		/// <returns>Accumulation of the property named "Name"</returns>
		public object this[string Name]
		{
			get
			{
				return GetAggregateValue(Name);
			}
			set
			{
				// A value set here replaces the calculated one and stays until Invalidate clears
				// it.
				if (_Aggregates.ContainsKey(Name))
					_Aggregates.Remove(Name);
				_Aggregates.Add(Name, value);
				NotifyPropertyChanged(Name);
			}
		}

		/// <summary>
		/// Lists only the names that have already been calculated or set.
		/// </summary>
		public override IEnumerable<string> GetDynamicMemberNames()
		{
			foreach (var Name in _Aggregates.Keys)
				yield return Name;
		}

		public override bool TryGetMember(GetMemberBinder binder, out object result)
		{
			result = GetAggregateValue(binder.Name);
			return true; // always returns a value anyway, even if it's based on zero items
		}

		public override bool TrySetMember(SetMemberBinder binder, object value)
		{
			return false; // thowing wont work, needs to return
		}

		protected void NotifyPropertyChanged(string PropertyName)
		{
			OnPropertyChanged(new PropertyChangedEventArgs(PropertyName));
		}

		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (this.PropertyChanged != null)
				this.PropertyChanged(this, e);
		}

		public event PropertyChangedEventHandler PropertyChanged;

	}
}
