using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TORTALIX.General
{
	/// <summary>
	/// Describes the non-direct-field data binding requirements.
	/// </summary>
	public interface IExtraBindingInfo
	{
		/// <summary>
		/// Determines if a field is valid for the given index in the collection.
		/// </summary>
		bool FieldValid(int ObectIndex, string FieldName, out string ErrorMessage, out string WarningMessage);

		/// <summary>
		/// Live can be used to trickle up information about the data (or data object) being live (true) or a "blackout" (false),
		/// or a placeholder while waiting for a query.
		/// </summary>
		bool Live {get;}

		/// <summary>
		/// Read-only is for the entire set of data.
		/// </summary>
		/// <returns>True if no changes can be made to any of the data or data objects.</returns>
		bool DataReadOnly();

		/// <summary>
		/// Read-only is for the indexed object of the entire set of data.
		/// </summary>
		/// <returns>True if no changes can be made to any of the fields in this data object.</returns>
		bool ObjectReadOnly(int ObectIndex);

		/// <summary>
		/// Read-only is for the indexed object and the field name of the entire set of data.
		/// </summary>
		/// <returns>True if no changes can be made to this field in this data object.</returns>
		bool FieldReadOnly(int ObectIndex, string FieldName);

		/// <summary>
		/// Provides the user interface with an appropriate type.  If the provided type is none, the implementor
		/// is telling the user interface to stay with default internal type checking and formatting.
		/// </summary>
		DataTypeFormatting FieldDataTypeFormatting(string FieldName);

		/// <summary>
		/// Maximum length (0 = none)
		/// </summary>
		int FieldMaxLength(string FieldName);

		/// <summary>
		/// Character case
		/// </summary>
		CharacterCasing FieldCharacterCase(string FieldName);

		/// <summary>
		/// If this is not a date, float or decimal, it must be zero; zero is considered the default available type.
		/// </summary>
		int FieldDecimalPlaces(string FieldName);

		/// <summary>
		/// This is used across the support for a list-of-value lookup, and may be used during the
		/// initial population of comboboxes.
		/// </summary>
		/// <returns>An enumerable of the possible values, or null if the interface doesn't support
		/// a lookup list.
		/// </returns>
		bool HasListOfValues(string FieldName);
		/// <summary>
		/// Only meaningful when HasListOfValues returns true for the same field.
		/// </summary>
		IEnumerable<Object> GetValues(string FieldName);
		/// <summary>
		/// Display values are expected to line up one for one, in the same order, with GetValues.
		/// </summary>
		IEnumerable<string> GetDisplayValues(string FieldName);

		/// <summary>
		/// Returns true if the field is based on an entitity for storing in another database (or grouped set of data objects).
		/// This is a different concept to List-of-values support (i.e where you are directly presented with the list of possibilities
		/// to populate an input), where the entity-mechanism is when you do not have the list, but need to support the idea of
		/// locating the other internal object (which has coressponsing values for its implementation - such as a lookup list).
		/// The difference here might only be the user interface.
		/// </summary>
		/// <param name="FieldName">The name of the named-field</param>
		/// <returns>False if not supported.</returns>
		bool IsFieldAnEntity(string FieldName);

		/// <summary>
		/// Given the index of the current of the data we are currently visiting, get the key-field value on which
		/// to match.
		/// </summary>
		/// <param name="ObectIndex">The index of the data we are interested in.</param>
		/// <param name="FieldName">The name of the named-field</param>
		/// <returns>The value of the key to be used in the user interface for this field.</returns>
		object EntityFieldGetKey(int ObectIndex, string FieldName);

		/// <summary>
		/// Certain interfaces like Find screens can be supported by an adaptor, where the adapter is wrapping a list of
		/// 'find' objects, which are themselves either populated into or have already got a details object "in-focus".
		/// An implementor (such as a menu-form which is displaying the details of a Contract, might be dependent on an actual
		/// object anywhere in the main data being displayed; where the find or search-oriented data, might as well be re-used, via
		/// this interface, to provide options via the entities briefly available to support the quick-find mechanisms of the user interface.
		/// </summary>
		/// <param name="FieldName">The name of the named-field</param>
		/// <param name="KeyValue">The key-value to be found for this field.</param>
		object NewFieldEntity(string FieldName, object KeyValue);

		/// <summary>
		/// Because of both List adaptors and Business-Data adaptors, the idea of current needs to be vistualized for
		/// the support of unconsumed data via single-properties.
		/// </summary>
		/// <returns>Indicates if the interface supports current navigation; returns false if not supported.</returns>
		bool HasCurrentIndex();

		/// <summary>
		/// Gets the current active (index-level) of the data.
		/// </summary>
		/// <returns>The current index.</returns>
		int GetCurrentIndex();

		/// <summary>
		/// Sets the current active (index-level) of the data.
		/// </summary>
		void SetCurrentIndex(int Index);

		/// <summary>
		/// Raised if the current active (index-level) of the data has changed.
		/// </summary>
		event System.EventHandler CurrentIndexChanged;

		/// <summary>
		/// Tries to find a given key or logical data.
		/// </summary>
		/// <param name="Key">The key values  corresponding to the position in the interface related to the current operation.</param>
		/// <returns>True if found.</returns>
		bool FindKey(object[] Key);

		/// <summary>
		/// Only supported by collections, the collection is shifted to bring the indexed-entries forward or backward.
		/// </summary>
		/// <param name="FromIndex">The index of the current selected (or to-be-selected) entry.</param>
		/// <param name="ToIndex">The destination, which is usally +1/-1 off the current index.</param>
		void ShiftObject(int FromIndex, int ToIndex);

		/// <summary>
		/// The bookmark pattern for data being viewed, based on root classes like DataSet.  This is a total-overhaul of
		/// DataSets interface for bookmarks, but only as a pattern described in TORTALIX-Tools.
		/// </summary>
		object GetBookmark();

		/// <summary>
		/// See notes in GetBookmark.
		/// </summary>
		/// <param name="Bookmark">Bookmark as found in GetBookmark</param>
		/// <returns>True if possible</returns>
		bool GoToBookmark(object Bookmark);
	}
}
