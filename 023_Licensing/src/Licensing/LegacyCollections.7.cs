/*
 * An insertion-ordered dictionary is kept as two parallel stores: a Hashtable for key lookups and
 * an ArrayList of DictionaryEntry values that records order. Every write goes to both stores so
 * they stay in step, and enumeration walks the list through an enumerator that holds a reference
 * to that same live list. A settings class holds many public fields whose defaults are set in its
 * constructor, several of them text read from a numbered string lookup, plus a history object that
 * can be emptied. Each constructor here first calls the runtime initializer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace Licensing
{
	internal sealed partial class LegacyCollections
	{
		internal sealed partial class OrderedHashtable : IDictionary, ICollection, IEnumerable
		{
			/// <summary>
			/// Reads go only to the hashtable, so a missing key yields null. Setting an existing
			/// key replaces the value in both stores and keeps its position, while a new key is
			/// appended at the end through Add.
			/// </summary>
			public object this[object key]
			{
				get
				{
					return table[key];
				}
				set
				{
					if (table.Contains(key))
					{
						table[key] = value;
						// IndexOfKey finds the key's slot by a linear scan, and the entry is
						// rebuilt in place so the key keeps its place in the order.
						orderList[IndexOfKey(key)] = new DictionaryEntry(key, value);
					}
					else
					{
						Add(key, value);
					}
				}
			}

			/// <summary>
			/// Builds a new ArrayList on each call in insertion order, so the result is a snapshot
			/// that later changes do not affect, and each call costs one pass over the list.
			/// </summary>
			public ICollection Keys
			{
				get
				{
					ArrayList arrayList = new ArrayList();
					for (int i = 0; i < orderList.Count; i++)
					{
						arrayList.Add(((DictionaryEntry)orderList[i]).Key);
					}
					return arrayList;
				}
			}

			public ICollection Values
			{
				get
				{
					ArrayList arrayList = new ArrayList();
					for (int i = 0; i < orderList.Count; i++)
					{
						arrayList.Add(((DictionaryEntry)orderList[i]).Value);
					}
					return arrayList;
				}
			}

			/// <summary>
			/// The dictionary itself is returned as the lock object.
			/// </summary>
			public object SyncRoot
			{
				get
				{
					return this;
				}
			}

			public void Add(object key, object value)
			{
				// The hashtable is updated first, so a duplicate or null key throws before the
				// list is touched and the two stores stay the same size.
				table.Add(key, value);
				orderList.Add(new DictionaryEntry(key, value));
			}

			public void Clear()
			{
				table.Clear();
				orderList.Clear();
			}

			public bool Contains(object key)
			{
				return table.Contains(key);
			}

			/// <summary>
			/// Copies from the hashtable, so the array gets DictionaryEntry values in hashtable
			/// order, which need not match the insertion order kept by the list.
			/// </summary>
			public void CopyTo(Array array, int index)
			{
				table.CopyTo(array, index);
			}

			public void CopyEntriesTo(DictionaryEntry[] array, int index)
			{
				table.CopyTo(array, index);
			}

			/// <summary>
			/// An index equal to Count appends: with 3 entries, index 3 adds a fourth at the end
			/// and index 4 throws. A duplicate key fails in table.Add before the list changes.
			/// </summary>
			public void InsertAt(int index, object key, object value)
			{
				if (index > Count)
				{
					throw new ArgumentOutOfRangeException(StringResources.StringLookup.GetString(5258));
				}
				table.Add(key, value);
				orderList.Insert(index, new DictionaryEntry(key, value));
			}

			/// <summary>
			/// For a key that is absent, Hashtable.Remove does nothing and IndexOfKey returns -1,
			/// so neither store changes.
			/// </summary>
			public void Remove(object key)
			{
				table.Remove(key);
				int index = IndexOfKey(key);
				if (index >= 0)
				{
					orderList.RemoveAt(index);
				}
			}

			/// <summary>
			/// The index must be below Count. The key stored at that position is read first, then
			/// the entry is removed from the hashtable and from the list.
			/// </summary>
			public void RemoveAt(int index)
			{
				if (index >= Count)
				{
					throw new ArgumentOutOfRangeException(StringResources.StringLookup.GetString(5258));
				}
				table.Remove(((DictionaryEntry)orderList[index]).Key);
				orderList.RemoveAt(index);
			}

			/// <summary>
			/// This and both GetEnumerator overloads hand out enumerators over the same list
			/// object, not a copy, so adding or removing entries during enumeration changes what
			/// the enumerator sees.
			/// </summary>
			public IEnumerator CreateEntryEnumerator()
			{
				return new OrderedEntryEnumerator(orderList);
			}

			IDictionaryEnumerator IDictionary.GetEnumerator()
			{
				return new OrderedEntryEnumerator(orderList);
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return new OrderedEntryEnumerator(orderList);
			}

			/// <summary>
			/// Uses Equals on each stored key and returns -1 when nothing matches; each call is
			/// linear in Count.
			/// </summary>
			private int IndexOfKey(object key)
			{
				for (int i = 0; i < orderList.Count; i++)
				{
					if (((DictionaryEntry)orderList[i]).Key.Equals(key))
					{
						return i;
					}
				}
				return -1;
			}

			public OrderedHashtable()
			{
				RuntimeInitializer.Initializer.Initialize();
				table = new Hashtable();
				orderList = new ArrayList();
			}
		}

		/// <summary>
		/// Position -1 means before the first entry. Current, Entry, Key and Value all throw
		/// InvalidOperationException unless MoveNext has placed the position on a valid entry.
		/// </summary>
		internal sealed class OrderedEntryEnumerator : IDictionaryEnumerator, IEnumerator
		{
			private int position;

			private ArrayList entries;

			object IEnumerator.Current
			{
				get
				{
					if (position < 0 || position >= entries.Count)
					{
						throw new InvalidOperationException();
					}
					return entries[position];
				}
			}

			/// <summary>
			/// Bounds-checks against the live list, then casts the stored item back to
			/// DictionaryEntry. Entry, Key and Value all read through this method.
			/// </summary>
			[SpecialName]
			public DictionaryEntry GetEntry()
			{
				if (position < 0 || position >= entries.Count)
				{
					throw new InvalidOperationException();
				}
				return (DictionaryEntry)entries[position];
			}

			public DictionaryEntry Entry
			{
				get
				{
					return GetEntry();
				}
			}

			public object Key
			{
				get
				{
					return Entry.Key;
				}
			}

			public object Value
			{
				get
				{
					return Entry.Value;
				}
			}

			/// <summary>
			/// The position keeps increasing after the end: for 2 entries the calls return true,
			/// true, then false at position 2, and later calls keep returning false until Reset.
			/// </summary>
			public bool MoveNext()
			{
				position++;
				if (position >= entries.Count)
				{
					return false;
				}
				return true;
			}

			public void Reset()
			{
				position = -1;
			}

			/// <summary>
			/// The list reference is stored as given, which is why the enumerator follows later
			/// changes to the dictionary.
			/// </summary>
			internal OrderedEntryEnumerator(ArrayList list)
			{
				RuntimeInitializer.Initializer.Initialize();
				position = -1;
				entries = list;
			}
		}

		internal sealed partial class ClientSettings
		{
			public bool AllowAutoUpdate;

			public bool EnableLogging;

			public bool EnableTelemetry;

			public List<string> ExtraArguments;

			public List<string> IgnoredPatterns;

			public bool ShowToolbar;

			public bool UseDarkTheme;

			public string DataFolder;

			public string IconPath;

			public string Organization;

			public string TempFolder;

			public string LogFilePath;

			public bool ConfirmOnExit;

			public string LanguageCode;

			public bool EnableCompression;

			public bool UseLargeIcons;

			public bool ShowLineNumbers;

			public bool WrapText;

			public bool HighlightSyntax;

			public bool AutoSave;

			public bool ShowStatusBar;

			public bool AllowDragDrop;

			public bool ValidateInput;

			public bool ShowHiddenItems;

			public bool CheckForUpdates;

			public bool UseProxy;

			public bool RetryOnFailure;

			public bool CompressLogs;

			public bool PreferIPv6;

			public bool StrictMode;

			public bool ShowTooltips;

			public bool EnableCache;

			public bool SuppressWarnings;

			public bool UseHttps;

			public bool KeepHistory;

			public bool ShowPreview;

			public bool ConfirmDelete;

			public bool MinimizeToTray;

			public bool StartMinimized;

			public bool PlaySounds;

			public bool ShowNotifications;

			public bool AutoRefresh;

			public bool EnableSpellCheck;

			public bool AutoIndent;

			public bool ShowRulers;

			public bool ShowGridLines;

			public bool AllowMultiSelect;

			public bool ShowHeader;

			public bool ShowFooter;

			public int MaxRecentItems;

			public bool AllowOffline;

			public bool ShowWelcome;

			public string ContactEmail;

			public string ServerUser;

			public string DefaultLabel;

			public bool ShowSplash;

			public bool EnableAutoSync;

			public bool ShowSidebar;

			public bool ShowBreadcrumbs;

			public bool AllowRename;

			public bool ShowIcons;

			public bool ShowSearchBar;

			public bool ShowMenuBar;

			/// <summary>
			/// Created in the constructor and emptied by ClearHistory.
			/// </summary>
			internal HashProvider History;

			public string ReportTitle;

			public string ReportAuthor;

			public string ReportFooter;

			public string ProjectPath;

			public bool IncludeTimestamps;

			public string ExportPrefix;

			public string ExportSuffix;

			public string ExportFormatName;

			public string ExportFileExtension;

			public bool ShowExportDialog;

			public bool AllowExport;

			public bool OverwriteExisting;

			public bool CreateBackup;

			public bool VerifyChecksum;

			public bool ShowProgress;

			public bool ShowAdvanced;

			public DateTime LastAccessTime;

			public string LastError;

			public bool RequireSignature;

			public bool IsRegistered;

			public bool IsLocked;

			public bool AllowCopy;

			public bool IsReadOnly;

			public bool EnableDoubleBuffer;

			public bool UseNativeDialogs;

			public int RetryCount;

			public int SelectedIndex;

			public bool IsReadOnlyView;

			public DateTime CreatedOn;

			public bool IsDirty;

			public LicenseEnums.DisplayModes DefaultDisplayMode;

			public int LicenseCount;

			public Hashtable Properties;

			public bool HasPendingChanges;

			public LicenseEnums.DisplayModes DisplayMode;

			public int FontSize;

			public int RowSpacing;

			public int ColumnSpacing;

			public int BorderWidth;

			public bool ShowGridBorders;

			public string ServerLabel;

			public string ServerPath;

			public bool ShowCaption;

			public bool AllowResize;

			public bool AllowReorder;

			public string HeaderText;

			public string FooterText;

			public string EmptyMessage;

			public string ErrorMessage;

			public string SuccessMessage;

			public string WarningMessage;

			public Color BackgroundColor;

			public Color ForegroundColor;

			public bool IsMaximized;

			public bool IsCompressed2;

			public byte[] Checksum;

			public bool IsCompressed;

			public bool IsDefault;

			public ConfigDocument Document;

			public string Description;

			public bool IsActivated;

			internal byte[] Salt;

			/// <summary>
			/// Checks both History and the collection that GetEntries returns for null before
			/// clearing it, so an unset history is skipped without error.
			/// </summary>
			internal void ClearHistory()
			{
				if (History != null && History.GetEntries() != null)
				{
					History.GetEntries().Clear();
				}
			}

			/// <summary>
			/// Fields not assigned here keep their type defaults: false, 0, null, or the default
			/// DateTime.
			/// </summary>
			public ClientSettings()
			{
				RuntimeInitializer.Initializer.Initialize();
				EnableLogging = true;
				ExtraArguments = new List<string>();
				IgnoredPatterns = new List<string>();
				ShowToolbar = true;
				DataFolder = "";
				IconPath = "";
				Organization = "";
				TempFolder = "";
				LogFilePath = "";
				ConfirmOnExit = true;
				LanguageCode = "";
				WrapText = true;
				ShowStatusBar = true;
				CheckForUpdates = true;
				ShowPreview = true;
				ConfirmDelete = true;
				AutoIndent = true;
				ShowGridLines = true;
				MaxRecentItems = 9;
				ShowWelcome = true;
				ContactEmail = "";
				ServerUser = "";
				// Labels, messages and export names are read by numeric id from the string lookup,
				// and the results are stored once when the object is built.
				DefaultLabel = StringResources.StringLookup.GetString(5272);
				ShowIcons = true;
				ShowSearchBar = true;
				ShowMenuBar = true;
				History = new HashProvider();
				ReportTitle = "";
				ReportAuthor = "";
				ReportFooter = "";
				ProjectPath = "";
				ExportPrefix = "";
				ExportSuffix = "";
				ExportFormatName = StringResources.StringLookup.GetString(5394);
				ExportFileExtension = StringResources.StringLookup.GetString(5498);
				ShowExportDialog = true;
				AllowExport = true;
				CreateBackup = true;
				VerifyChecksum = true;
				ShowProgress = true;
				// LastAccessTime and CreatedOn each read DateTime.Now on their own, so the two
				// values can differ slightly.
				LastAccessTime = DateTime.Now;
				LastError = "";
				IsLocked = true;
				AllowCopy = true;
				IsReadOnly = true;
				RetryCount = 5;
				SelectedIndex = -1;
				FontSize = 14;
				RowSpacing = 10;
				ColumnSpacing = 10;
				BorderWidth = 5;
				ShowGridBorders = true;
				ServerLabel = StringResources.StringLookup.GetString(5612);
				ServerPath = "";
				ShowCaption = true;
				AllowResize = true;
				AllowReorder = true;
				HeaderText = StringResources.StringLookup.GetString(5638);
				FooterText = StringResources.StringLookup.GetString(5822);
				EmptyMessage = StringResources.StringLookup.GetString(6466);
				ErrorMessage = StringResources.StringLookup.GetString(6736);
				SuccessMessage = StringResources.StringLookup.GetString(7080);
				WarningMessage = StringResources.StringLookup.GetString(7474);
				BackgroundColor = Color.White;
				ForegroundColor = Color.FromArgb(157, 211, 252);
				IsCompressed2 = true;
				// Checksum, like Salt below, starts as an empty array rather than null, so code
				// can read its Length without a null check.
				Checksum = new byte[0];
				Document = new ConfigDocument();
				Description = StringResources.StringLookup.GetString(7648);
				CreatedOn = DateTime.Now;
				LicenseCount = 1;
				Properties = new Hashtable();
				Salt = new byte[0];
				// ExtraArguments therefore holds one entry after construction, while
				// IgnoredPatterns starts empty.
				ExtraArguments.Add(StringResources.StringLookup.GetString(7700));
			}
		}
	}
}
