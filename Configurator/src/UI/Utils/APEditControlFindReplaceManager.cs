/*
 * Runs find, replace and replace-all over an APEditControl's text by collecting all match start
 * positions up front and stepping through them with a CodeSearchResult cursor. Find, Replace and
 * ReplaceAll keep using the current cursor while the options are unchanged (by the != operator)
 * and the selection still equals the one left by the last step; otherwise NewSearch rebuilds the
 * cursor and records the selection from before the search. Replacements edit the text by selecting
 * the fragment, assigning text, and restoring the old selection offsets, and the cursor then
 * shifts the remaining positions. When matches run out, EndSearch restores or collapses the
 * selection and resets currentOptions to SearchOptions.Empty, so the next call starts a new
 * search.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Configurator.UI.Components.CodeEditor;

namespace Configurator.UI.Utils
{
	class APEditControlFindReplaceManager
	{
		/// <summary>
		/// Half-open character range; Begin may exceed End for a reversed range.
		/// </summary>
		public class TextFragment
		{
			int begin, end;
			
			public int Begin
			{
				get { return begin; }
			}
			
			public int End
			{
				get { return end; }
			}


			public TextFragment(int begin, int end)
			{
				this.begin = begin;
				this.end = end;
			}

			/// <summary>
			/// Handles both directions: (2,5) contains 2, 3 and 4, while (5,2) contains 3, 4 and 5.
			/// </summary>
			public bool Contains(int position)
			{
				return (Begin <= position && position < End) || (Begin >= position && position > End); 
			}

			/// <summary>
			/// Negative when the range is reversed.
			/// </summary>
			public int Length
			{
				get
				{
					return End - Begin;
				}
			}
		}

		APEditControl control;

		public TextFragment SelectedFragment
		{
			get
			{
				return new TextFragment(control.SelectionStart, control.SelectionEnd);
			}
			// Scrolls the line into view and moves the caret before setting the selection, so the
			// requested range is what remains selected.
			set
			{
				int line = control.LineFromPosition(value.Begin);
				control.EnsureVisible(line);
				control.GotoPosition(value.Begin);
				control.SelectionStart = value.Begin;
				control.SelectionEnd = value.End;
			}
		}

		/// <summary>
		/// The old selection is restored by its numeric offsets, which are not adjusted for the
		/// length change of the replacement.
		/// </summary>
		public void Replace(TextFragment fragment, string replaceString)
		{
			TextFragment oldSelection = SelectedFragment;
			SelectedFragment = fragment;
			control.Selection.Range.Text = replaceString;
			SelectedFragment = oldSelection;
		}

		SearchOptions currentOptions;

		CodeSearchResult searchResult;

		public int SearchResultsCount
		{
			get
			{
				return searchResult.FoundedCount();
			}
		}
		
		/// <summary>
		/// beforeSearchSelectedFragment is restored by EndSearch for Selection-area searches;
		/// lastSearchSelectedFragment is what SearchConditionsChanged compares against to detect
		/// that the user moved the selection.
		/// </summary>
		TextFragment beforeSearchSelectedFragment, lastSearchSelectedFragment;

		public APEditControlFindReplaceManager(APEditControl control)
		{
			this.control = control;
		}

		private List<int> FindStringPositions(TextFragment area, SearchOptions options)
		{
			List<int> result = new List<int>();
			// Starting one before Begin makes the first search start at Begin; each later search
			// starts one past the previous match, so overlapping matches are all found, e.g. "aa"
			// in "aaa" gives 0 and 1. A negative result ends the loop.
			int pos = area.Begin - 1; 
			do
			{
				pos = control.FindInRange(options.FindString, pos + 1, area.End, options.MatchCase, options.WholeWords);
				if (pos >= 0)
					result.Add(pos);
			}
			while (pos >= 0);
			return result;
		}

		private List<int> FindStringPositions(SearchOptions options)
		{
			List<TextFragment> areas = new List<TextFragment>(); 
			switch (options.Area)
			{
				case SearchOptions.SearchArea.Current:
					// Current searches from the caret to the end, then wraps to the start; the
					// wrapped range runs FindString.Length - 1 characters past the caret, capped
					// at the text length, e.g. caret 40, "abc", length 100 gives (40,100) then
					// (0,42).
					areas.Add(new TextFragment(control.SelectionStart, control.TextLength));
					areas.Add(new TextFragment(0, Math.Min(control.TextLength, control.SelectionStart + Math.Max(options.FindString.Length - 1, 0))));
					break;
				case SearchOptions.SearchArea.Selection:
					areas.Add(SelectedFragment);
					break;
				default:
					areas.Add(new TextFragment(0, control.TextLength));
					break;
			}

			var temp = areas.SelectMany(fragment => FindStringPositions(fragment, options));
			// The whole concatenated list is reversed, so a backward Current search visits the
			// wrapped part first, from the match nearest before the caret down to 0, then the tail
			// from the end down to the caret.
			if (options.Backward)
				temp = temp.Reverse();
			return temp.ToList();
		}
		
		private void NewSearch(SearchOptions options)
		{
			currentOptions = options;
			searchResult = new CodeSearchResult(FindStringPositions(options), this, options);
			beforeSearchSelectedFragment = SelectedFragment;
		}

		private bool SearchConditionsChanged(SearchOptions options)
		{
			return
				currentOptions != options ||
				lastSearchSelectedFragment.Begin != SelectedFragment.Begin ||
				 lastSearchSelectedFragment.End != SelectedFragment.End;
		}

		/// <summary>
		/// For Selection searches the original selection comes back; otherwise a still-selected
		/// last match is collapsed to its start (backward) or end (forward).
		/// </summary>
		private void EndSearch()
		{
			if (currentOptions.Area == SearchOptions.SearchArea.Selection)
			{
				SelectedFragment = beforeSearchSelectedFragment;
			}
			else
			{
				if (searchResult.IsCurrentSelected())
				{
					if (currentOptions.Backward)
					{
						control.SelectionEnd = control.SelectionStart;
						control.CursorPosition = control.SelectionStart;
					}
					else
					{
						control.SelectionStart = control.SelectionEnd;
						control.CursorPosition = control.SelectionEnd;
					}
				}
			}
			currentOptions = SearchOptions.Empty;
		}

		/// <summary>
		/// Returns false when no further match exists, after ending the search.
		/// </summary>
		public bool Find(SearchOptions options)
		{
			if (SearchConditionsChanged(options))
			{
				NewSearch(options);
			}
			if (searchResult.MoveNext())
			{
				searchResult.SelectCurrent();
				lastSearchSelectedFragment = SelectedFragment;
				return true;
			}
			else
			{
				EndSearch();
				return false;
			}
		}

		public bool Replace(string replaceString, SearchOptions options)
		{
			if (SearchConditionsChanged(options))
			{
				NewSearch(options);
			}
			// After a Find the current match is already selected and is replaced directly;
			// otherwise the cursor first advances, and if it cannot, the search ends.
			if (!searchResult.IsCurrentSelected() && !searchResult.MoveNext())
			{
				EndSearch();
				return false;
			}
			// ReplaceCurrent steps the index back, so Current no longer matches the new selection
			// and the next Replace advances to the match after the replaced one.
			searchResult.ReplaceCurrent(replaceString, true);
			lastSearchSelectedFragment = SelectedFragment;
			return true;
		}

		/// <summary>
		/// Replaces every remaining point from the first one, then always ends the search; returns
		/// the number of replacements.
		/// </summary>
		public int ReplaceAll(string replaceString, SearchOptions options)
		{
			if (SearchConditionsChanged(options))
			{
				NewSearch(options);
			}
			int result = searchResult.ReplaceAll(replaceString);		
			EndSearch();
			return result;
		}

		class CodeSearchResultPoint
		{
			/// <summary>
			/// Mutable because ReplaceCurrent shifts points that lie after an edit.
			/// </summary>
			public int position;

			CodeSearchResult parent;

			public CodeSearchResultPoint(CodeSearchResult result, int position)
			{
				this.parent = result;
				this.position = position;
			}

			public TextFragment CurrentFragment
			{
				get
				{
					// Length comes from the shared search options, so each fragment spans one
					// FindString.
					return new TextFragment(position, position + parent.Options.FindString.Length);
				}
			}
		}

		

		class CodeSearchResult: IEnumerator<CodeSearchResultPoint>
		{
			List<CodeSearchResultPoint> points;

			APEditControlFindReplaceManager searchManager { get; set; }

			public SearchOptions Options { get; set; }

			/// <summary>
			/// -1 before the first MoveNext; any out-of-range index makes Current null.
			/// </summary>
			int index;

			/// <summary>
			/// Fixed at construction; replacements do not reduce it.
			/// </summary>
			int foundedCount;

			public CodeSearchResult(IEnumerable<int> searchPositions, APEditControlFindReplaceManager searchManager, SearchOptions options)
			{
				points = searchPositions.Select(i => new CodeSearchResultPoint(this, i)).ToList();
				this.searchManager = searchManager;
				this.Options = options;
				foundedCount = points.Count;
				Reset();
			}

			/// <summary>
			/// IndexOf yields -1 for a point not in the list, leaving Current null.
			/// </summary>
			public void MoveTo(CodeSearchResultPoint point)
			{
				if (!ReferenceEquals(Current, point))
				{
					index = points.IndexOf(point);
				}
			}

			public int FoundedCount()
			{
				return foundedCount;
			}

			public void SelectPoint(CodeSearchResultPoint point)
			{
				searchManager.SelectedFragment = point.CurrentFragment;
			}

			public bool SelectCurrent()
			{
				if (Current == null)
					return false;
				SelectPoint(Current);
				return true;
			}

			public bool ReplaceCurrent(string replaceString, bool andSelect)
			{
				if (Current == null)
					return false;
				CodeSearchResultPoint p = Current;

				TextFragment fragment = p.CurrentFragment;
				// Drops the current point and every point overlapping it, keeping only those
				// entirely before or after the replaced fragment.
				points = points.Where(point => point.CurrentFragment.End <= fragment.Begin || point.CurrentFragment.Begin >= fragment.End).ToList();
				searchManager.Replace(fragment, replaceString);

				index--;
				// Points starting after the fragment move by the length difference: replacing "ab"
				// with "xyz" gives +1, so a point at 10 becomes 11.
				int shift = replaceString.Length - fragment.Length;
				
				if (shift != 0)
				{
					foreach (CodeSearchResultPoint point in points.Where(point => point.CurrentFragment.Begin > fragment.Begin).ToList())
					{
						point.position += shift;
					}
				}

				if (andSelect) 
					searchManager.SelectedFragment = new TextFragment(fragment.Begin, fragment.Begin + replaceString.Length);
				return true;
			}

			/// <summary>
			/// Each ReplaceCurrent removes the current point and steps back, so MoveNext lands on
			/// the next one; once the list is exhausted Current is null and the loop stops.
			/// </summary>
			public int ReplaceAll(string replaceString)
			{
				int count = 0;
				Reset();
				MoveNext();
				while (ReplaceCurrent(replaceString, false))
				{
					MoveNext();
					count++;
				}
				return count;
			}

			/// <summary>
			/// True while at least one point lies after the index; with an empty list and index -1
			/// it is false.
			/// </summary>
			public bool CanMoveNext()
			{
				return index < points.Count - 1;
			}

			public bool IsCurrentSelected()
			{
				if (Current == null)
					return false;
				return Current.CurrentFragment.Begin == searchManager.SelectedFragment.Begin &&
					Current.CurrentFragment.End == searchManager.SelectedFragment.End;
			}

			public CodeSearchResultPoint Current
			{
				get 
				{
					if (index < 0 || index >= points.Count) 
						return null;
					else 
						return points[index];
				}
			}

			public void Dispose()
			{
			}

			object IEnumerator.Current
			{
				get { return Current; }
			}

			public bool MoveNext()
			{
				if (CanMoveNext())
				{
					index++;
					return true;
				}
				else
					return false;
			}

			public void Reset()
			{
				index = -1;
			}
		}
	}
}
