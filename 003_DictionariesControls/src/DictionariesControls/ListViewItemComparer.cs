using System.Collections;
using System.Windows.Forms;

namespace DictionariesControls
{
    public struct LangSortValue
    {
        public string Code;
        public string Text;
        public string TextENG;
        public string TextSubDict;
        public string Comment;
    }

    /// <summary>
    /// Sorts ListView rows by the LangSortValue in each item's Tag; Col picks the field: 0 code, 1
    /// name, 2 sub-dictionary name, 3 comment.
    /// </summary>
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

        public int Compare(object x, object y)
        {
            int result = -1;
            // Each non-null Tag must be a LangSortValue, or the cast throws.
            if( ((ListViewItem)x).Tag != null &&
                ((ListViewItem)y).Tag != null){
                
                if(_col == 0){
                    // Ordinal order follows UTF-16 code values, so case matters: "Z" (90) sorts
                    // before "a" (97). A null field sorts before any string.
                    result = string.CompareOrdinal(((LangSortValue)((ListViewItem)x).Tag).Code, ((LangSortValue)((ListViewItem)y).Tag).Code);
                }
                if(_col == 1){
                    result = string.CompareOrdinal(((LangSortValue)((ListViewItem)x).Tag).Text, ((LangSortValue)((ListViewItem)y).Tag).Text);
                }
                if(_col == 2){
                    result = string.CompareOrdinal(((LangSortValue)((ListViewItem)x).Tag).TextSubDict, ((LangSortValue)((ListViewItem)y).Tag).TextSubDict);
                }
                if (_col == 3) {
                    result = string.CompareOrdinal(((LangSortValue)((ListViewItem)x).Tag).Comment, ((LangSortValue)((ListViewItem)y).Tag).Comment);
                }
            }
            return result;
        }
    }
}
