/*
 * Holds one margin bookmark's line, image, drawing order and drag flag. Of its input hooks only
 * MouseUp does anything: it raises BookmarkMouseUp, while MouseDown and Drop are empty.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;


namespace Configurator.UI.Utils.Editors {
    class Bookmark : IBookmark {
        public Bookmark(int lineNumber, ImageSource image, int zOrder) {
            this.LineNumber = lineNumber;
            this.Image = image;
            this.ZOrder = zOrder;
        }


        #region IBookMark Members

        public int LineNumber {
            get;
            set;
        }

        public ImageSource Image {
            get;
            set;
        }

        public int ZOrder {
            get;
            set;
        }


        public event EventHandler BookmarkMouseUp;
        public void MouseDown(MouseButtonEventArgs e) {
        }

        public void MouseUp(MouseButtonEventArgs e) {
            // The sender is the bookmark itself, so subscribers can cast it back to find which one
            // was clicked.
            if (BookmarkMouseUp != null) {
                BookmarkMouseUp(this, e);
            }
        }

        public bool CanDragDrop {
            get;
            set;
        }
        public void Drop(int lineNumber) {
        }
        #endregion
    }
}
