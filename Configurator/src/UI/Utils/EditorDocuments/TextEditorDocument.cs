/*
 * Base for documents whose text is searched and replaced, either through an open text editor or,
 * when none is open, through LoadText. Search hits are TextContent fragments (a position plus the
 * matched text). They are cached by weak reference under a key of position and length, so a live
 * occurrence keeps returning the same object. Replacing runs through the nested Replace class.
 * Prepare computes where every live fragment will move and marks those that overlap a replaced
 * one. Do then edits the editor, moves the fragments, invalidates the overlapped ones and rebuilds
 * the cache. BeginSearch turns the selection and a DocumentArea mask into a text window.
 * RenameInCurrent rewrites identifiers in a Scintilla editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Configurator.Utils;
using Configurator.UI.Forms;
using Configurator.UI.Utils.Editors;
using Configurator.UI.Utils.L9Structures;

namespace Configurator.UI.Utils.EditorDocuments
{
  internal abstract class TextEditorDocument : ISearchableEditorDocument
  {    
    protected abstract ITextEditor GetOpenedEditor();
    protected abstract string LoadText();
    public abstract bool Open();
    public abstract void Activate();

    private static ulong GetHash(int position, string value)
    {
      // Position goes in the high 32 bits and length in the low bits. Position 5 with length 3
      // gives (5<<32)+3. The key ignores the text itself, so equal position and length share one
      // entry.
      return ((ulong)position << 32) + (ulong)value.Length;
    }

    /// <summary>
    /// Position and Value have public setters so that Replace.Do can shift fragments and store the
    /// replacement text.
    /// </summary>
    protected class TextContent : ISelectableDocumentFragment
    {
      public int Position { get; set; }

      public string Value { get; set; }

      public TextEditorDocument TextDocument { get; private set; }

      /// <summary>
      /// Once SetInvalid is called, the fragment stays invalid. Replace.Do calls it on fragments
      /// overlapped by a replacement.
      /// </summary>
      private bool _valid = true;

      public TextContent(TextEditorDocument document, int position, string value)
      {
        this.TextDocument = document;
        this.Position = position;
        this.Value = value;
      }

      public void SetInvalid()
      {
        _valid = false;
      }

      public bool IsSelected()
      {
        ITextEditor openedEditor = TextDocument.GetOpenedEditor();
        if (openedEditor == null) return false;
        // A fragment counts as selected only when the editor's selection has exactly its start and
        // length.
        return openedEditor.GetSelectionLength() == Value.Length && openedEditor.GetSelectionStart() == Position;
      }

      public void Select()
      {
        // Show activates the window and scrolls first, so the selection is made in a visible
        // editor.
        Show();

        ITextEditor openedEditor = TextDocument.GetOpenedEditor();
        if (openedEditor != null)
        {
          openedEditor.SelectSubstring(Position, Value.Length);
        }
      }

      #region IDocumentFragment Members
      
      public IEditorDocument Document
      {
        get { return TextDocument; }
      }

      public void Show()
      {
        TextDocument.Activate();

        ITextEditor openedEditor = TextDocument.GetOpenedEditor();
        if (openedEditor != null)
        {
          openedEditor.ScrollToPosition(Position);
        }
      }

      public bool IsValid()
      {
        return _valid;
      }

      #endregion
    }

    /// <summary>
    /// Weak references let fragments that nothing else holds be collected. An entry whose target is
    /// gone is overwritten by the next GetContent for the same key.
    /// </summary>
    private Dictionary<ulong, WeakReference> _contentReferences = new Dictionary<ulong, WeakReference>();
      
    private TextContent GetContent(int position, string value)
    {
      ulong hash = GetHash(position, value);
      TextContent content = null;
      WeakReference reference = null;
      // A live entry is returned as it is, without comparing its Value to the requested one.
      _contentReferences.TryGetValue(hash, out reference);
      if (reference != null)
      {
        content = (TextContent)reference.Target;
      }
      if (content == null)
      {
        content = new TextContent(this, position, value);
        reference = new WeakReference(content);
        _contentReferences[hash] = reference;
      }
      return content;
    }

    /// <summary>
    /// Holds the last prepared replace, so ReplaceFragments can skip preparing again when it is
    /// called with the same fragments and replacement string.
    /// </summary>
    private Replace _currentReplace = null;

    private void PrepareReplaceFragments(IEnumerable<ISelectableDocumentFragment> contents, string replaceString, ProgressCallback progressCallback = null)
    {
      _currentReplace = new Replace(this, contents.Cast<TextContent>().ToList(), replaceString);
      _currentReplace.Prepare(progressCallback);
    }

    private IEnumerable<int> ReplaceFragments(IEnumerable<ISelectableDocumentFragment> contents, string replaceString)
    {
      // Reuse requires the same document, the same string, and the same fragment objects in the
      // same order. Otherwise the replace is prepared again without progress reporting.
      if (_currentReplace == null || !_currentReplace.IsPrepared(this, contents.Cast<TextContent>().ToList(), replaceString))
      {
        PrepareReplaceFragments(contents, replaceString);
      }
      // Returns an empty sequence when nothing can be replaced or the window cannot be opened.
      // Otherwise it returns the replaced fragments' old lengths from Do.
      if (_currentReplace.ReplaceCount == 0 || !Open()) return new int[0];

      return _currentReplace.Do(GetOpenedEditor());
    }

    private string ReplaceFragment(ISelectableDocumentFragment content, string replaceString)
    {
      TextContent textContent = (TextContent)content;
      Replace replace = new Replace(this, new List<TextContent>() { textContent }, replaceString);
      replace.Prepare();
      if (replace.ReplaceCount == 0 || !Open()) return null;

      // The old value is read before Do overwrites the fragment's Value with the replacement.
      string oldValue = textContent.Value;
      replace.Do(GetOpenedEditor());
      return oldValue;
    }

    private string GetText()
    {
      string text = null;
      // Reads the whole editor text through EditorsManager.Invoke. The file text from LoadText is
      // used only when no editor is open.
      EditorsManager.Invoke((Action)delegate
      {
        ITextEditor te = GetOpenedEditor();
        if (te != null)
          text = te.GetText(0, te.GetTextLength());
      });
      if (text == null)
      {
        text = LoadText();
      }
      return text;
    }
    
    public ISearch BeginSearch(SearchOptions options, DocumentArea searchArea)
    {
      int selectionStart = 0, selectionLength = 0;
      ITextEditor textEditor = GetOpenedEditor();
      if (textEditor != null)
      {
        selectionStart = textEditor.GetSelectionStart();
        selectionLength = textEditor.GetSelectionLength();
      }
      int startIndex;
      // With a selection at 10 of length 5: BeforeSelection alone searches 0..10, Selection alone
      // 10..15, AfterSelection alone from 15 to the end, Before|Selection 0..15, and
      // Selection|After from 10 to the end.
      if ((searchArea & DocumentArea.BeforeSelection) == DocumentArea.BeforeSelection)
      {
        startIndex = 0;
      }
      else if ((searchArea & DocumentArea.Selection) == DocumentArea.Selection)
      {
        startIndex = selectionStart;
      }
      else
      {
        startIndex = selectionStart + selectionLength;
      }
      int searchEndIndex;
      if ((searchArea & DocumentArea.AfterSelection) == DocumentArea.AfterSelection)
      {
        searchEndIndex = -1;
      }
      else if ((searchArea & DocumentArea.Selection) == DocumentArea.Selection)
      {
        searchEndIndex = selectionStart + selectionLength;
      }
      else
      {
        searchEndIndex = selectionStart;
      }
      // The part that ends at the selection also takes an occurrence that starts before its end
      // and runs past it.
      if ((searchArea & (DocumentArea.BeforeSelection | DocumentArea.AfterSelection)) == DocumentArea.BeforeSelection && !options.UseRegularExpressions)
        searchEndIndex = Math.Min(GetText().Length, searchEndIndex + Math.Max(options.FindString.Length - 1, 0));

      // A negative end means the search runs to the end of the text. After the widening above, a
      // plain search for "abc" with end 10 ends at 12, so a match starting at 9 is found.
      if (searchEndIndex < 0)
      {
        return new TextSearchReplace(options, GetText, GetContent, ReplaceFragment, ReplaceFragments, PrepareReplaceFragments,
          startIndex);
      }
      else
      {
        int count = searchEndIndex - startIndex;
        // An empty window, such as an empty selection searched with Selection alone, gives a
        // FakeSearchReplace instead of a text search.
        if (count <= 0)
        {
          return new FakeSearchReplace(options);
        }
        else
        {
          return new TextSearchReplace(options, GetText, GetContent, ReplaceFragment, ReplaceFragments, PrepareReplaceFragments,
            startIndex, count);
        }
      }
    }

    public bool IsOpened()
    {
      return GetOpenedEditor() != null;
    }

    public bool IsActive()
    {
      // When no editor is open, this is true only if EditorsManager.ActiveEditor is also null.
      return EditorsManager.ActiveEditor == GetOpenedEditor();
    }

    public ISelectableDocumentFragment SelectedContent
    {
      get
      {
        ITextEditor editor = GetOpenedEditor();

        if (editor == null) return null;
        // Returns the cached fragment for the current selection. An empty selection gives a
        // fragment with an empty Value.
        return GetContent(
          editor.GetSelectionStart(), 
          editor.GetText(editor.GetSelectionStart(), editor.GetSelectionLength()));
      }
    }

    /// <summary>
    /// Works only in a Scintilla editor. For a non-function rename, the text is narrowed to the
    /// current function's body when currentFuncOnly is set or the name is a local or parameter
    /// there. k keeps the offset of that slice, and the selection position is made relative to it.
    /// </summary>
    public void RenameInCurrent(string oldVal, string newVal, bool isFunc, bool currentFuncOnly, 
      bool inQuotes, bool inComments)
    {
      string text = GetText();
      int k = 0;
      bool isGlobal = true;

      ITextEditor openedEditor = GetOpenedEditor();
      if (!(openedEditor is ScintillaCodeEditor)) return;

      ScintillaCodeEditor scintilla = openedEditor as ScintillaCodeEditor;
      int oldLength, oldPos;

      if (!isFunc)
      {
        L9MethodDefinition method = scintilla.GetCurrentFunction();

        if (method != null)
        {
          // RelativeLocation indexes into the full editor text, so the same start serves as the
          // offset k below.
          string textInFunction = text.Substring(method.RelativeLocation.BeginPosition, method.RelativeLocation.Length);

          if (currentFuncOnly || scintilla.FindLocalVariable(textInFunction, oldVal, method.Parameters))
          {
            text = textInFunction;
            k = method.RelativeLocation.BeginPosition;
            isGlobal = false;
          }
        }
      }
      oldLength = text.Length;
      oldPos = scintilla.GetSelectionStart() - k;

      text = Rename(oldVal, newVal, isGlobal, text, isFunc, inQuotes, inComments, ref oldPos);

      // Replaces the whole original slice [k, k+oldLength) with the rewritten text. The new name
      // is then selected at the adjusted position.
      scintilla.ReplaceSubstring(k, oldLength, text);
      scintilla.SelectSubstring(oldPos + k, newVal.Length);
    }
    
    /// <summary>
    /// Scans character by character while tracking string and character literal parity and line or
    /// block comments, skipping literals and comments unless inQuotes or inComments allow them. An
    /// occurrence is renamed only as a whole identifier, and selPos is moved to match the edits. A
    /// progress form is shown during the scan.
    /// </summary>
    private string Rename(string oldVal, string newVal, bool isGlobal, string text, bool isFunc,
      bool inQuotes, bool inComments, ref int selPos)
    {
      OperationProgressForm prg = new OperationProgressForm(Program.Language["RenameWin_RenameProgress"], Program.Language["RenameWin_MsgRenaming"]);
      System.Windows.Interop.WindowInteropHelper w = new System.Windows.Interop.WindowInteropHelper(prg);
      w.Owner = MainForm.Current.Handle;
      prg.SetProgress(0);
      prg.Show();

      int quoteCount = 0, apostropheCount = 0, i = 0;
      bool commentLine = false, commentSequence = false;
      // Progress advances by 1/length of the original text for each scanned character.
      double step = 1.0 / text.Length;
      double counter = 0;
      System.Text.StringBuilder str = new System.Text.StringBuilder(text);

      while (i < str.Length - oldVal.Length)
      {
        switch (str[i])
        {
          case '"':
            // A double quote toggles string state only outside character literals and comments.
            // The single quote case mirrors this.
            if (apostropheCount % 2 == 0 && !commentLine && !commentSequence)
            {
              quoteCount++;
            }
            break;
          case '\'':
            if (quoteCount % 2 == 0 && !commentLine && !commentSequence)
            {
              apostropheCount++;
            }
            break;
          case '/':
            if (str.Length > i + 1)
            {
              if (str[i + 1] == '/' && quoteCount % 2 == 0 && apostropheCount % 2 == 0 && !commentSequence)
              {
                commentLine = true;
              }
              else if (str[i + 1] == '*' && quoteCount % 2 == 0 && apostropheCount % 2 == 0 && !commentLine)
              {
                commentSequence = true;
              }
            }
            break;
          case '*':
            if (str.Length > i + 1 && str[i + 1] == '/' && quoteCount % 2 == 0 && apostropheCount % 2 == 0 && !commentLine)
            {
              commentSequence = false;
            }
            break;
          // A line break resets literal parity and ends a line comment. A block comment carries on
          // across lines.
          case '\n':
            quoteCount = 0;
            apostropheCount = 0;
            commentLine = false;
            break;
        }

        int j;
        // Compares oldVal starting at i, but stops at once inside a literal or comment that is not
        // allowed. In that case j stays at i and nothing matches.
        for (j = i; (inQuotes || (quoteCount % 2 == 0 && apostropheCount % 2 == 0)) &&
          (inComments || (!commentLine && !commentSequence)) && j - i < oldVal.Length &&
          str[j] == oldVal[j - i]; j++) ;

        if (j - i == oldVal.Length)
        {
          // When renaming foo: "x.foo", "_foo" and "foo2" are skipped. "foo(" is renamed only when
          // isFunc is set, and plain "foo" only when it is not.
          if (i == 0 || (str[i - 1] != '.' && str[i - 1] != '_' && !Char.IsLetterOrDigit(str[i - 1])))
          {
            if (j == str.Length || (!Char.IsLetterOrDigit(str[j]) && str[j] != '_'))
            {
              if (j == str.Length || (!isFunc && str[j] != '(' || isFunc && str[j] == '('))
              {
                // Renaming foo (3) to fooba (5) at 10: a selection at 12 moves to 10, and a
                // selection at 20 moves to 22.
                if (selPos >= i)
                {
                  if (selPos <= (i + oldVal.Length))
                  {
                    selPos = i;
                  }
                  else
                  {
                    selPos = selPos + (newVal.Length - oldVal.Length);
                  }
                }

                str.Remove(i, j - i);
                str.Insert(i, newVal);
                // Skips past the new name.
                i = i + newVal.Length;

                counter = counter + oldVal.Length * step;

                prg.SetProgress(counter);
                continue;
              }
            }
          }
        }
        i++;
        counter = counter + step;
        prg.SetProgress(counter);
      }

      prg.Close();

      return str.ToString();
    }
        
    /// <summary>
    /// Two-phase replace over the document's live fragments. Prepare computes new positions and
    /// sets aside overlapping fragments, and Do applies the edits. _replacing keeps the accepted
    /// candidates in candidate order, and _replacingSet holds the same fragments for lookup.
    /// </summary>
    private class Replace
    {
      private readonly TextEditorDocument _document;
      private readonly List<TextContent> _replaceCandidates;
      private readonly string _replaceString;

      private List<TextContent> _contents;
      private bool _isPrepared = false;
      private Dictionary<TextContent, int> _newPositions = new Dictionary<TextContent, int>();
      private List<TextContent> _replacing = new List<TextContent>();
      private HashSet<TextContent> _spoiled = new HashSet<TextContent>();
      private HashSet<TextContent> _replacingSet = new HashSet<TextContent>();

      public Replace(TextEditorDocument document, List<TextContent> replaceCandidates, string replaceString)
      {
        this._document = document;
        this._replaceCandidates = replaceCandidates;
        this._replaceString = replaceString;
      }

      private bool IsPrepared()
      {
        return _isPrepared;
      }

      public bool IsPrepared(TextEditorDocument document, List<TextContent> replaceCandidates, string replaceString)
      {
        if (!IsPrepared() || _document != document || _replaceString != replaceString) return false;
        if (_replaceCandidates.Count != replaceCandidates.Count) return false;
        for (int i = 0; i < _replaceCandidates.Count; i++)
        {
          if (_replaceCandidates[i] != replaceCandidates[i]) return false;
        }
        return true;
      }

      /// <summary>
      /// Ranges are half-open, so [0,3) and [3,5) do not intersect.
      /// </summary>
      private bool Intersect(TextContent first, TextContent second)
      {
        if (first.Position + first.Value.Length <= second.Position) return false;
        if (second.Position + second.Value.Length <= first.Position) return false;
        return true;
      }

      public void Prepare(ProgressCallback progressCallback = null)
      {
        // Takes every fragment still alive in the cache, including the candidates themselves.
        _contents = _document._contentReferences.Values.Select(r => r.Target).Where(t => t != null).Cast<TextContent>().ToList();

        foreach (TextContent content in _contents)
        {
          _newPositions[content] = content.Position;
        }

        for (int j = 0; j < _replaceCandidates.Count; j++)
        {
          if (progressCallback != null)
          {
            progressCallback.SendProgress((double)j / _replaceCandidates.Count);
          }
          TextContent replaceCandidate = _replaceCandidates[j];
          // A candidate is skipped if it is invalid or overlaps an earlier accepted candidate.
          // With "aa" at 0 and "aa" at 1, only the first is replaced.
          if (!replaceCandidate.IsValid() || _spoiled.Contains(replaceCandidate)) continue;
          // Replacing "ab" at 5 with "xyz" gives a difference of +1, so a fragment at 10 moves to
          // 11. The comparison uses original positions, which stay unchanged until Do.
          int difference = _replaceString.Length - replaceCandidate.Value.Length;
          foreach (TextContent content in _contents)
          {
            if (content == replaceCandidate) continue;
            if (Intersect(replaceCandidate, content))
            {
              _spoiled.Add(content);
            }
            else if (content.Position > replaceCandidate.Position)
            {
              _newPositions[content] += difference;
            }
          }
          _replacing.Add(replaceCandidate);
          _replacingSet.Add(replaceCandidate);
        }
        // Drops fragments that were already invalid. Overlapped ones are still valid at this point
        // and are invalidated in Do.
        _contents = _contents.Where(c => c.IsValid()).ToList();
        _isPrepared = true;
        if (progressCallback != null)
        {
          progressCallback.SendResult(null);
        }
      }

      public int ReplaceCount
      {
        get { return _replacing.Count; }
      }

      public IEnumerable<int> Do(ITextEditor openedEditor)
      {
        // Original lengths are captured in candidate order before the Values are overwritten.
        int[] oldLength = _replacing.Select(content => content.Value.Length).ToArray();
        if (openedEditor == null)
          throw new ArgumentNullException("openedEditor");
        if (!IsPrepared())
          throw new InvalidOperationException("Replace must be prepared first");
        // Positions are updated before editing. Replacing in ascending order then lines up: after
        // the edit at 5 grows by 1, the old text at 10 really sits at 11.
        for (int i = 0; i < _contents.Count; i++)
        {
          _contents[i].Position = _newPositions[_contents[i]];
        }
        foreach (TextContent content in _spoiled)
        {
          content.SetInvalid();
        }
        openedEditor.BeginReplace();
        foreach (TextContent content in _replacing.OrderBy(c => c.Position))
        {
          openedEditor.ReplaceSubstring(content.Position, content.Value.Length, _replaceString);
          content.Value = _replaceString;
        }
        openedEditor.EndReplace();
        // Rebuilds the cache under new positions and lengths. Invalidated fragments are left out,
        // and so are any not captured in Prepare.
        _document._contentReferences.Clear();
        foreach (TextContent content in _contents)
        {
          if (!content.IsValid()) continue;          
          ulong hash = GetHash(_newPositions[content], _replacingSet.Contains(content) ? _replaceString : content.Value);
          _document._contentReferences[hash] = new WeakReference(content);
        }
        return oldLength;
      }

    }
  }
}
