/*
 * Lazily searches text supplied by a callback. The first result fetches the text and runs
 * SubstringMatch.Search over the window, and later results advance with NextMatch. Each match
 * becomes a fragment through the getTextContent callback, which TextEditorDocument supplies as its
 * cached GetContent. A count of -1 means the window runs to the end of the text.
 */
using System;

namespace Configurator.UI.Utils.EditorDocuments
{
  internal class TextSearch : Search
  {
    protected readonly Func<string> _getText;
    protected readonly Func<int, string, ISelectableDocumentFragment> _getTextContent;
    protected readonly int _startIndex;
    protected readonly int _count;
    private SubstringMatch _match = null;
    /// <summary>
    /// Window length. For an open-ended search it is -1 until the first search sets it from the
    /// fetched text.
    /// </summary>
    private int _textLength = -1;

    public TextSearch(SearchOptions options, Func<string> getText, Func<int, string, ISelectableDocumentFragment> getTextContent, int startIndex, int count)
      : base(options)
    {
      this._getText = getText;
      this._getTextContent = getTextContent;
      this._startIndex = startIndex;
      this._count = count;
      this._textLength = count;
    }

    public TextSearch(SearchOptions options, Func<string> getText, Func<int, string, ISelectableDocumentFragment> getTextContent, int startIndex = 0)
      : this(options, getText, getTextContent, startIndex, -1)
    {      
    }

    protected virtual ISelectableDocumentFragment GetDocumentFragmentFromSearchResult(int index, string value)
    {
      return _getTextContent(index, value);
    }

    private SubstringMatch NextMatch()
    {
      if (_match == null)
      {
        string text = _getText();
        if (_count < 0)
        {
          _match = SubstringMatch.Search(text, Options, _startIndex);
          this._textLength = text.Length - _startIndex;
        }
        else
        {
          _match = SubstringMatch.Search(text, Options, _startIndex, _count);
        }
      }
      else
      {
        _match = _match.NextMatch();
      }
      return _match;
    }

    protected override bool HasPlaceToSearch()
    {
      // True before the first search and for as long as the last match succeeded.
      return _match == null || _match.Success;
    }

    protected override ISelectableDocumentFragment GetNextResult()
    {
      SubstringMatch match = NextMatch();
      if (match.Success)
      {
        return GetDocumentFragmentFromSearchResult(match.Index, match.Value);
      }
      return null;
    }

    public override int CalculateSearchLength()
    {
      lock (_syncObject)
      {
        if (IsOver) return 0;
        if (_match == null)
        {
          IncreaseResultsCount();
        }
        if (!_match.Success) return 0;
        // With window length 100 starting at 20 and a match at 50, a forward search has 100-30=70
        // characters left, and a backward one has 50-20=30.
        return Options.Backward ? _match.Index - _startIndex : _textLength - (_match.Index - _startIndex);
      }
    }
  }
}
