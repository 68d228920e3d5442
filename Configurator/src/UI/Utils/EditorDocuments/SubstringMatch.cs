/*
 * Finds successive non-empty matches of a SearchOptions pattern inside a window of a string,
 * running forward or right-to-left. Search builds the Regex, escaping the pattern unless regular
 * expressions are enabled and wrapping it in lookarounds for whole words. It then matches within
 * [startIndex, startIndex+count). NextMatch continues from the held Match. A null or failed match
 * shows as Success false, with Index and Length -1 and Value null.
 */
using System;
using System.Text.RegularExpressions;

namespace Configurator.UI.Utils.EditorDocuments
{
  internal class SubstringMatch
  {    
    private Match _regexMatch;

    private SubstringMatch(Match regexMatch)
    {
      this._regexMatch = regexMatch;
    }

    public bool Success
    {
      get { return _regexMatch != null && _regexMatch.Success; }
    }

    public int Index
    {
      get { return Success ? _regexMatch.Index : -1; }
    }

    public int Length
    {
      get { return Success ? _regexMatch.Length : -1; }
    }

    public string Value
    {
      get { return Success ? _regexMatch.Value : null; }
    }

    public SubstringMatch NextMatch()
    {
      // With no underlying match, for example after empty text or a zero count, every later call
      // also yields an unsuccessful result.
      if (_regexMatch == null) return new SubstringMatch(null);
      Match m = _regexMatch.NextMatch();
      // Skips zero-length matches. The pattern "a*" on "bab" matches empty at 0 and is passed
      // over, and the result is "a" at 1.
      for (; m.Success && m.Length == 0; m = m.NextMatch()) ;
      return new SubstringMatch(m.Success ? m : null);
    }
    
    public static SubstringMatch Search(string text, SearchOptions options, int startIndex, int count)
    {
      return new SubstringMatch(GetRegexMatch(text, startIndex, count, options));
    }

    public static SubstringMatch Search(string text, SearchOptions options, int startIndex = 0)
    {
      return new SubstringMatch(GetRegexMatch(text, startIndex, text.Length - startIndex, options));
    }

    private static Match GetRegexMatch(string text, int startIndex, int count, SearchOptions options)
    {
      // Returns before the range checks, so startIndex is not validated for empty text or a zero
      // count.
      if (text.Length == 0 || count == 0) return null;

      // With text length 10, startIndex 10 throws. startIndex 3 with count 7 passes (3+7=10),
      // while count 8 throws.
      if (startIndex < 0 || startIndex >= text.Length)
        throw new ArgumentOutOfRangeException("startIndex", "'startIndex' must be not less than zero and less than length of the 'text'");
      if (count < 0 || startIndex + count > text.Length)
        throw new ArgumentOutOfRangeException("count", "'count' must be not less than zero and not greater than difference between length of the 'text' and 'startIndex'");                

      string pattern = !options.UseRegularExpressions ? Regex.Escape(options.FindString) : options.FindString;
      // A match must be bounded by a non-word character or a line edge, because Multiline makes ^
      // and $ match at line breaks. "ab" matches in "x ab;" but not in "cab".
      if (options.WholeWords) pattern = @"(?<=(\W|^))" + pattern + @"(?=(\W|$))";
            
      RegexOptions rxoptions = RegexOptions.Multiline;
      if (!options.MatchCase) rxoptions |= RegexOptions.IgnoreCase;
      // RightToLeft makes the first match the one nearest the window's end, and NextMatch then
      // moves toward its start.
      if (options.Backward) rxoptions |= RegexOptions.RightToLeft;

      Regex regex;
      try
      {
        regex = new Regex(pattern, rxoptions);
      }
      catch (ArgumentException ex)
      {
        // Only an exception of exactly type ArgumentException is wrapped. Derived types are
        // rethrown unchanged.
        if (ex.GetType() == typeof(ArgumentException))
          throw new RegularExpressionException("Searched regular expression is invalid: " + ex.Message, ex);
        else
          throw;
      }

      var m = regex.Match(text, startIndex, count);
      for (; m.Success && m.Length == 0; m = m.NextMatch()) ;
      return m;
    }
  }
}
