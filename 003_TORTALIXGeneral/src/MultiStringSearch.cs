/*
 * Splits a string into consecutive matched and unmatched segments, using one regex that joins
 * every entry of Searches as an alternative. It raises Result for each segment in order, with its
 * start index. The regex is built lazily and dropped whenever Searches changes, even from inside a
 * Result handler, and the next use rebuilds it.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace TORTALIX.General
{
	public class MultiStringSearch
	{
		private Regex _Regex;
		private RegexOptions _RegexOptions;
		private ObservableCollection<String> _Searches = new ObservableCollection<string>();

		public MultiStringSearch()
		{
			_Searches.CollectionChanged += Searches_CollectionChanged;
		}

		public ObservableCollection<String> Searches
		{
			get { return _Searches; }
		}

		private void Searches_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			_Regex = null; // Force regex remake
		}

		public RegexOptions RegexOptions
		{
			get { return _RegexOptions; }
			set { _RegexOptions = value; }
		}

		public delegate void ResultEventHandler(object Sender, MultiStringSearchResultEventArgs e);
		public event ResultEventHandler Result;

		/// <summary>
		/// For Searches "ab" and "cd" and source "xabycd", Result is raised with (false, "x", 0),
		/// (true, "ab", 1), (false, "y", 3) and (true, "cd", 4). An empty source raises nothing,
		/// and with no searches the whole source is one unmatched segment.
		/// </summary>
		public void Search(String Source)
		{
			if(_Regex == null)
				MakeRegex();

			int Index = 0;
			if(_Regex != null)
			{
				// A zero-length match is not reported; the search resumes one character further on.
				var match = _Regex.Match(Source, Index, Source.Length - Index);
				while(match.Success)
				{
					if(match.Length == 0)
					{
						if(match.Index >= Source.Length)
							break;
						match = _Regex.Match(Source, match.Index + 1, Source.Length - match.Index - 1);
						continue;
					}

					if(match.Index > Index)
						CallResult(false, Source.Substring(Index, match.Index - Index), Index);

					Index = match.Index;

					CallResult(true, Source.Substring(Index, match.Value.Length), Index);

					Index += match.Value.Length;
					if(_Regex == null) // We got removed by user event code
					{
						// A handler that changed Searches gets the new patterns from the current
						// position on; with no patterns left, the rest is reported below as
						// unmatched.
						MakeRegex();
						if(_Regex == null) // No more searches
							break;
					}

					match = _Regex.Match(Source, Index, Source.Length - Index);
				}
			}

			if(Index < Source.Length)
				CallResult(false, Source.Substring(Index, Source.Length - Index), Index);
		}

		/// <summary>
		/// Entries are joined unescaped, so each one is regex syntax: "a" and "b." give "(a|b.)",
		/// and shortening the builder by one removes the trailing '|'.
		/// </summary>
		private void MakeRegex()
		{
			if(Searches.Count <= 0)
			{
				_Regex = null;
				return;
			}

			var b = new StringBuilder();
			b.Append("(");
			foreach(var s in Searches)
			{
				b.Append(s);
				b.Append("|");
			}
			b.Length -= 1;
			b.Append(")");
			_Regex = new Regex(b.ToString(), RegexOptions);
		}

		private void CallResult(bool Success, String Text, int Index)
		{
			var e = new MultiStringSearchResultEventArgs(Success, Text, Index);
			OnResult(e);
		}

		protected virtual void OnResult(MultiStringSearchResultEventArgs e)
		{
			Result?.Invoke(this, e);
		}
	}

	public class MultiStringSearchResultEventArgs : EventArgs
	{
		private bool _IsMatch;
		private String _Text;
		private int _Index;

		public MultiStringSearchResultEventArgs(bool IsMatch, String Text, int Index)
		{
			_IsMatch = IsMatch;
			_Text = Text;
			_Index = Index;
		}

		public bool IsMatch
		{
			get { return _IsMatch; }
		}

		public String Text
		{
			get { return _Text; }
		}

		public int Index
		{
			get { return _Index; }
		}
	}
}
