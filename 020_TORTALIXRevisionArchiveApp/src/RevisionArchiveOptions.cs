/*
 * Holds the application's user settings, such as whether to show the startup form, which side the
 * latest file takes in a diff, an alternative diff tool, file patterns to warn about on open, the
 * text editor command, the colour scheme, and a most-recent-first list of files. Each property
 * setter marks the object as changed only when the value actually differs. GenericSerialize writes
 * everything into one "SyncOptions" section, and GenericDeSerialize reads it back by name through
 * the same setters. The file list is handled in a nested "FilesHistory" section.
 */
using System;
using System.Collections.Generic;
using TORTALIX.General;


namespace TORTALIX.RevisionArchiveApp
{
	#region RevisionArchiveOptions class
	public class RevisionArchiveOptions : SettingsObjectBase, ISupportsObjectGenericSerializer
	{
		#region Private fields
		/// <summary>
		/// These initial values stay in place whenever a loaded section lacks the matching name,
		/// because GenericDeSerialize only assigns the names it finds.
		/// </summary>
		private bool _ShowStartUpForm = true;
		private bool _ShowDiffLatestFileOnLeft;
		private string _AlternativeDiff;
		private string _OpenWarnPatterns = "*.exe;*.bat";
		private string _TextEditorProgram = "Notepad";
		private string _TextEditorProgramParams = "\"%1\"";
		private string _ColorScheme = "Office2010Blue";
		private bool _ColorSchemeGlass;
		private int _MaxFileHistory = 20;

		private List<string> _FilesHistory = new List<string>();
		#endregion

		public bool ShowStartUpForm
		{
			get { return _ShowStartUpForm; }
			set
			{
				// Comparing first means that assigning the current value leaves Changed untouched,
				// so loading saved values that equal the defaults does not flag a change.
				if ( _ShowStartUpForm == value )
					return;
				_ShowStartUpForm = value;
				Changed = true;
			}
		}
		public bool ShowDiffLatestFileOnLeft
		{
			get { return _ShowDiffLatestFileOnLeft; }
			set
			{
				if ( _ShowDiffLatestFileOnLeft == value )
					return;
				_ShowDiffLatestFileOnLeft = value;
				Changed = true;
			}
		}
		public string AlternativeDiff
		{
			get { return _AlternativeDiff; }
			set
			{
				if ( _AlternativeDiff == value )
					return;
				_AlternativeDiff = value;
				Changed = true;
			}
		}
		public string OpenWarnPatterns
		{
			get { return _OpenWarnPatterns; }
			set
			{
				if ( _OpenWarnPatterns == value )
					return;
				_OpenWarnPatterns = value;
				Changed = true;
			}
		}
		public string TextEditorProgram
		{
			get { return _TextEditorProgram; }
			set
			{
				if ( _TextEditorProgram == value )
					return;
				_TextEditorProgram = value;
				Changed = true;
			}
		}
		public string TextEditorProgramParams
		{
			get { return _TextEditorProgramParams; }
			set
			{
				if ( _TextEditorProgramParams == value )
					return;
				_TextEditorProgramParams = value;
				Changed = true;
			}
		}
		public string ColorScheme
		{
			get { return _ColorScheme; }
			set
			{
				if ( _ColorScheme == value )
					return;
				_ColorScheme = value;
				Changed = true;
			}
		}
		public bool ColorSchemeGlass
		{
			get { return _ColorSchemeGlass; }
			set
			{
				if ( _ColorSchemeGlass == value )
					return;
				_ColorSchemeGlass = value;
				// Unlike the other setters, this one reports the change through NotifyChanged from
				// the base class rather than setting Changed directly.
				NotifyChanged();
			}
		}
		public int MaxFileHistory
		{
			get { return _MaxFileHistory; }
			set
			{
				// Lowering the limit does not shorten FilesHistory at once; the list is only
				// trimmed on the next AddFileToHistory.
				if ( MaxFileHistory == value )
					return;
				_MaxFileHistory = value;
				Changed = true;
			}
		}
		public List<string> FilesHistory
		{
			get { return _FilesHistory; }
		}
		public void AddFileToHistory( string FileName )
		{
			// Moves an existing entry to the front or inserts a new one there. Example with [a, b,
			// c] and a limit of 3: adding c gives [c, a, b]; adding d gives [d, c, a, b], which is
			// trimmed to [d, c, a].
			int Index = _FilesHistory.IndexOf( FileName );
			// A name already at the front needs no move, so Changed is not set.
			if ( Index == 0 )
				return;
			if ( Index > 0 )
				_FilesHistory.RemoveAt( Index );
			_FilesHistory.Insert( 0, FileName );
			while ( FilesHistory.Count > MaxFileHistory )
				FilesHistory.RemoveAt( FilesHistory.Count - 1 );
			Changed = true;
		}
		public int RemoveFileFromHistory( string FileName )
		{
			// Uses exact, case-sensitive string matching. Returns the position the name held, or
			// -1 without setting Changed when the name is absent.
			int Index = _FilesHistory.IndexOf( FileName );
			if ( Index < 0 )
				return -1;
			_FilesHistory.RemoveAt( Index );
			Changed = true;
			return Index;
		}
		public void ClearFilesHistory()
		{
			_FilesHistory.Clear();
			Changed = true;
		}

		#region ISupportsObjectGenericSerializer Members

		public void GenericSerialize( ObjectGenericSerializer Serializer )
		{
			// The EndSection calls close the sections in reverse order: first FilesHistory, then
			// the outer section.
			Serializer.StartSection( "SyncOptions" );
			Serializer.NameValue( "ShowStartUpForm", ShowStartUpForm.ToString() );
			Serializer.NameValue( "ShowDiffLatestFileOnLeft", ShowDiffLatestFileOnLeft.ToString() );
			Serializer.NameValue( "AlternativeDiff", AlternativeDiff );
			Serializer.NameValue( "OpenWarnPatterns", OpenWarnPatterns.ToString() );
			Serializer.NameValue( "TextEditorProgram", TextEditorProgram.ToString() );
			Serializer.NameValue( "TextEditorProgramParams", TextEditorProgramParams.ToString() );
			Serializer.NameValue( "ColorScheme", ColorScheme );
			Serializer.NameValue( "ColorSchemeGlass", ColorSchemeGlass.ToString() );

			Serializer.NameValue( "MaxFileHistory", MaxFileHistory.ToString() );
			Serializer.StartSection( "FilesHistory" );
			foreach ( string FolderHistory in FilesHistory )
				Serializer.NameValue( "File", FolderHistory );
			Serializer.EndSection();
			Serializer.EndSection();
		}
		public void GenericDeSerialize( ObjectGenericDeSerializer DeSerializer )
		{
			DeSerializer.ReadSectionStart( "SyncOptions" );
			ObjectGenericDeSerializerItem Item;
			// PeekItem leaves the end marker unread, so the loop stops on it and ReadEndSection
			// below consumes it.
			while ( (Item = DeSerializer.PeekItem()).Type != ObjectGenericDeSerializerItemType.EndSection )
			{
				switch ( Item.Type )
				{
					case ObjectGenericDeSerializerItemType.StartSection:
						if ( Item.Name == "FilesHistory" )
							DeSerializeFilesHistory( DeSerializer );
						else
						{
							// An unknown subsection is skipped whole, from its start item past its
							// end, so extra sections in the file do not stop loading.
							DeSerializer.ReadItem();
							DeSerializer.ReadPastEndSection();
						}
						break;
					case ObjectGenericDeSerializerItemType.NameValue:
						Item = DeSerializer.ReadItem();
						// Values go through the property setters, so Changed is set for any value
						// that differs from the current one. Unknown names are read and dropped.
						if ( Item.Name == "ShowStartUpForm" ) ShowStartUpForm = Item.ValueAsBool;
						else if ( Item.Name == "ShowDiffLatestFileOnLeft" ) ShowDiffLatestFileOnLeft = Item.ValueAsBool;
						else if ( Item.Name == "AlternativeDiff" ) AlternativeDiff = Item.ValueAsString;
						else if ( Item.Name == "OpenWarnPatterns" ) OpenWarnPatterns = Item.ValueAsString;
						else if ( Item.Name == "TextEditorProgram" ) TextEditorProgram = Item.ValueAsString;
						else if ( Item.Name == "TextEditorProgramParams" ) TextEditorProgramParams = Item.ValueAsString;
						else if ( Item.Name == "ColorScheme" ) ColorScheme = Item.ValueAsString;
						else if ( Item.Name == "ColorSchemeGlass" ) ColorSchemeGlass = Item.ValueAsBool;
						else if ( Item.Name == "MaxFileHistory" ) MaxFileHistory = Item.ValueAsInt;
						break;
					default:
						// Any other item type stops loading with an exception.
						throw new Exception( "Invalid item type" );
				}
			}
			DeSerializer.ReadEndSection();
		}
		/// <summary>
		/// Entries are appended to the current list without clearing it first, and without removing
		/// duplicates or applying MaxFileHistory.
		/// </summary>
		private void DeSerializeFilesHistory( ObjectGenericDeSerializer DeSerializer )
		{
			DeSerializer.ReadSectionStart( "FilesHistory" );
			ObjectGenericDeSerializerItem Item;
			while ( (Item = DeSerializer.PeekItem()).Type != ObjectGenericDeSerializerItemType.EndSection )
			{
				switch ( Item.Type )
				{
					case ObjectGenericDeSerializerItemType.StartSection:
						DeSerializer.ReadItem();
						DeSerializer.ReadPastEndSection();
						break;
					case ObjectGenericDeSerializerItemType.NameValue:
						Item = DeSerializer.ReadItem();
						if ( Item.Name == "File" )
							_FilesHistory.Add( Item.ValueAsString );
						break;
					default:
						throw new Exception( "Invalid item type" );
				}
			}
			DeSerializer.ReadEndSection();
		}
		#endregion
	}
	#endregion
}
