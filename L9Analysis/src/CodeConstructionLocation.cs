/*
 * Immutable span of source text made of a start offset, a character length and the first and last
 * line; the end offset is derived as start plus length. Union merges several spans into one
 * covering span, while Moove and ChangeLength return shifted or resized copies and leave the
 * original untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace L9Analysis
{
    public struct CodeConstructionLocation
    {
        private readonly int _beginPosition;
        private readonly int _length;
        private readonly int _firstLine;
        private readonly int _lastLine;

        public CodeConstructionLocation(int beginPosition, int length, int firstLine, int lastLine)
        {
            _beginPosition = beginPosition;
            _length = length;
            _firstLine = firstLine;
            _lastLine = lastLine;
        }

        /// <summary>
        /// Объединяет коллекцию позиций в одну общую
        /// </summary>
        public static CodeConstructionLocation Union(IEnumerable<CodeConstructionLocation> positions)
        {
            // Null input and empty input both throw, so the result is always built from at least
            // one span.
            if (positions == null)
                throw new ArgumentNullException("positions", "'positions' parameter could not be null");
            if (positions.Any() == false)
                throw new ArgumentException("positions", "'positions' collection mast have values");

            var firstPosition = int.MaxValue;
            var endPosition = 0;

            var firstLine = int.MaxValue;
            var lastLine = 0;

            foreach (var position in positions)
            {
                firstPosition = Math.Min(firstPosition, position.BeginPosition);
                endPosition = Math.Max(endPosition, position.EndPosition);

                firstLine = Math.Min(firstLine, position.FirstLine);
                lastLine = Math.Max(lastLine, position.LastLine);
            }

            return new CodeConstructionLocation(firstPosition, endPosition - firstPosition, firstLine, lastLine);
        }

        public int BeginPosition { get { return _beginPosition; } }
        public int EndPosition { get { return _beginPosition + _length; } }
        public int Length { get { return _length; } }
        public int FirstLine { get { return _firstLine; } }
        public int LastLine { get { return _lastLine; } }

        /// <summary>
        /// Shifts the start and both line numbers by the given deltas; the length and the line
        /// count stay the same.
        /// </summary>
        public CodeConstructionLocation Moove(int positionDelta, int linesDelta)
        {
            return new CodeConstructionLocation(
                _beginPosition + positionDelta,
                _length,
                _firstLine + linesDelta,
                _lastLine + linesDelta);
        }
        public CodeConstructionLocation ChangeLength(int length, int linesCount)
        {
            return new CodeConstructionLocation(
                _beginPosition,
                length,
                _firstLine,
                (_firstLine + linesCount) - 1//строки в BSL нумерованы с 1, а не с 0
                );
        }
        public CodeConstructionLocation ChangeLength(string newContent)
        {
            // The line count is the number of pieces split on '\n', so "a\nb" gives length 3 and 2
            // lines.
            return ChangeLength(newContent.Length, newContent.Split('\n').Length);
        }
    }
}
