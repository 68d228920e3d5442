/*
 * Sorts ListView rows by one field of the LangSortValue each item carries in its Tag.
 * ListViewItemComparer unboxes both Tags and hands them to a new LangItemComparer built for the
 * current Col, which compares the chosen string field ordinally. Col can be changed between sorts
 * to switch the field used.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DictionariesControls
{
    /// <summary>
    /// Row data that ListViewItemComparer expects in each ListViewItem.Tag; a non-null Tag must
    /// hold this struct or the unboxing cast in Compare throws.
    /// </summary>
    public struct LangSortValue
    {
        public string Code;
        public string Text;
        public string TextENG;
        public string TextSubDict;
        public string Comment;
    }

    class ListViewItemComparer : IComparer
    {
        private int _col;

        private int _step;

        public int Col
        {
            get { return _col; }
            set { _col = value; }
        }

        public ListViewItemComparer()
        {
            _col = 0;
            _step = 100;
        }

        public ListViewItemComparer(int column)
        {
            _col = column;
        }

        public ListViewItemComparer(int column, int step)
        {
            _col = column;
            _step = step;
        }

        /// <summary>
        /// Builds a LangItemComparer for the current _col on every call; if either Tag is null it
        /// returns -1 without comparing.
        /// </summary>
        public int Compare(object x, object y)
        {
            int result = -1;
            if( ((ListViewItem)x).Tag != null &&
                ((ListViewItem)y).Tag != null){
                result = new LangItemComparer(_col).Compare((LangSortValue)((ListViewItem)x).Tag, (LangSortValue)((ListViewItem)y).Tag);
            }
            return result;
        }
    }

    /// <summary>
    /// Compares two dictionary rows by one field; Column picks it: 0 code, 1 name, 2 sub-dictionary
    /// name, 3 comment.
    /// </summary>
    class LangItemComparer : IComparer<LangSortValue>
    {
        public int Column { get; set; }

        public LangItemComparer(int column)
        {
            Column = column;
        }

        public int Compare(LangSortValue x, LangSortValue y)
        {
            // A Column outside 0–3 leaves result at -1. Ordinal comparison goes by character
            // codes, so "Zeta" sorts before "alpha" because 'Z' is 0x5A and 'a' is 0x61.
            int result = -1;
            if(Column == 0){
                result = string.CompareOrdinal(x.Code, y.Code);
            }
            if(Column == 1){
                result = string.CompareOrdinal(x.Text, y.Text);
            }
            if(Column == 2){
                result = string.CompareOrdinal(x.TextSubDict, y.TextSubDict);
            }
            if (Column == 3) {
                result = string.CompareOrdinal(x.Comment, y.Comment);
            }
            return result;
        }
    }
}
