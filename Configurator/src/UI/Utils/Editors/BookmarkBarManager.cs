/*
 * Keeps the bookmarks of an editor margin in an observable collection and raises RedrawRequested
 * whenever that collection changes. Each bookmark made by AddBookmark removes itself on mouse-up,
 * and that removal triggers a redraw in turn.
 */
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Configurator.UI.Utils.Editors {
    class BookmarkBarManager : IBookmarkMargin {
        ObservableCollection<IBookmark> bookmarks = new ObservableCollection<IBookmark>();

        public BookmarkBarManager() {
            bookmarks.CollectionChanged += bookmarks_CollectionChanged;
        }

        /// <summary>
        /// Returns the live collection, so adds and removes made by callers also raise
        /// RedrawRequested.
        /// </summary>
        public IList<IBookmark> Bookmarks {
            get {
                return bookmarks;
            }
        }

        void bookmarks_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            Redraw();
        }

        #region IBookmarkMargin Members

        public void Redraw() {
            if (RedrawRequested != null) {
                RedrawRequested(this, EventArgs.Empty);
            }
        }

        #endregion

        public void AddBookmark(int line) {
            // Each call loads a new image from the application's pack resources and uses z-order
            // 0.
            Bookmark bm = new Bookmark(line, new BitmapImage(new Uri("pack://application:,,,/imagesforwpf/bookmark.png")), 0);
            bm.BookmarkMouseUp += bookmark_BookmarkMouseUp;
            bookmarks.Add(bm);
        }

        void bookmark_BookmarkMouseUp(object sender, EventArgs e) {
            bookmarks.Remove((Bookmark)sender);
        }


        #region IBookmarkMargin Members

        public event EventHandler RedrawRequested;

        #endregion
    }
}
