/*
 * Keeps a sorted list of bookmarked line numbers for each configuration module, saves it to a
 * plain text file and moves between bookmarks across open module editors. Current is the instance
 * owned by the current ConfigurationDocument. Static handlers retarget it when the configuration
 * changes, drop entries of closed module documents and relay its IsEmptyChanged as
 * CurrentIsEmptyChanged. Open code editors hold the live bookmarks, so Save and cross-document
 * navigation first pull them in through UpdateFromEditors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Configurator.Configuration;
using System.IO;
using Configurator.UI.Utils.Editors;
using Configurator.UI.Utils.EditorDocuments;

namespace Configurator.UI.Utils
{
    class Bookmarks
    {
        /// <summary>
        /// Every stored list is non-empty and ascending: Load needs at least one number and sorts,
        /// and UpdateFromEditor sorts and removes empty lists. GoToNearestBookmark relies on this
        /// when it takes First or Last.
        /// </summary>
        private Dictionary<ConfigurationModule, List<int>> _bookmarksDictionary = new Dictionary<ConfigurationModule, List<int>>();

        public static Bookmarks Current
        {
            get;
            private set;
        }

        public bool IsEmpty
        {
            get { return _bookmarksDictionary.Count == 0; }
        }

        /// <summary>
        /// Starts false while the dictionary starts empty, so the first check on an empty set
        /// raises IsEmptyChanged once.
        /// </summary>
        private bool _previousIsEmpty = false;

        public event EventHandler IsEmptyChanged;

        /// <summary>
        /// Raises IsEmptyChanged only on a change between empty and non-empty, with the Bookmarks
        /// type as sender. Each change to the dictionary is followed by this call.
        /// </summary>
        private void TestIsEmptyChanged()
        {
            if(_previousIsEmpty != IsEmpty && IsEmptyChanged != null)
                IsEmptyChanged(typeof(Bookmarks), EventArgs.Empty);

            _previousIsEmpty = IsEmpty;
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the stored list; an unknown module gives an
        /// empty list.
        /// </summary>
        public List<int> ForModule(ConfigurationModule module)
        {
            if(_bookmarksDictionary.ContainsKey(module))
                return new List<int>(_bookmarksDictionary[module]);
            else
                return new List<int>();
        }

        /// <summary>
        /// Replaces all bookmarks, and a missing file leaves the set empty. A non-numeric number
        /// token makes int.Parse throw out of the method.
        /// </summary>
        public void Load(string filename, ConfigurationDocument configuration)
        {
            _bookmarksDictionary.Clear();

            try
            {
                using(var reader = new StreamReader(filename))
                {
                    while(!reader.EndOfStream)
                    {
                        var strings = reader.ReadLine().Split(new[] { ' ', '\t' }).Where(str => str.Length > 0).ToList();
                        if(strings.Count >= 2)
                        {
                            // The first token's first '_' segment is dropped and the rest are
                            // child ids matched from the root, so "root_Folder_Module 12 3" walks
                            // Folder, then Module, and stores [3, 12].
                            var path = strings.First().Split(new[] { '_' }).Skip(1).ToList();
                            var modules = strings.Skip(1).Select(str => int.Parse(str)).ToList();

                            modules.Sort();

                            var currentNode = (ConfigurationNode)configuration;

                            while(path.Count > 0 && currentNode != null)
                            {
                                currentNode = (ConfigurationNode)currentNode.Nodes.FirstOrDefault(n => string.Equals(n.Id, path[0], StringComparison.OrdinalIgnoreCase));
                                path.RemoveAt(0);
                            }

                            // Add throws if a module appears twice. An unresolved path leaves
                            // currentNode null, and the line is skipped.
                            if(currentNode != null)
                                _bookmarksDictionary.Add((ConfigurationModule)currentNode, modules);
                        }
                    }
                }
            }
            catch(FileNotFoundException)
            { }

            TestIsEmptyChanged();
        }

        public void Save(string filename)
        {
            // Pulls live bookmarks from open editors first, so the file reflects the editors
            // rather than only what Load read.
            UpdateFromEditors();

            using(var writer = new StreamWriter(filename, false))
            {
                foreach(var module in _bookmarksDictionary.Keys)
                {
                    // One line per module in the format Load reads: the '_'-joined path, then the
                    // line numbers separated by spaces.
                    writer.Write(module.GetFullPath("_"));

                    foreach(var line in _bookmarksDictionary[module])
                        writer.Write(" " + line.ToString());

                    writer.WriteLine();
                }
            }
        }

        static Bookmarks()
        {
            EditorDocumentsManager.DocumentsCollectionChanged += DocumentsCollectionChanged;

            ConfigurationDocument.CurrentConfigurationChanged += new EventHandler(ConfigurationDocument_CurrentConfigurationChanged);

            UpdateBookmarksObject();
        }

        static void ConfigurationDocument_CurrentConfigurationChanged(object sender, EventArgs e)
        {
            UpdateBookmarksObject();
        }

        static void DocumentsCollectionChanged(object sender, EditorDocumentsCollectionChangedEventArgs e)
        {
            if(Current == null)
                return;

            foreach(var document in e.RemovedDocuments.OfType<ModuleDocument>().ToList())
            {
                Current._bookmarksDictionary.Remove(document.Module);
            }

            Current.TestIsEmptyChanged();
        }

        /// <summary>
        /// Moves the relay handler to the new instance so listeners of CurrentIsEmptyChanged stay
        /// subscribed once; removal with a new delegate works because delegates compare by target
        /// and method.
        /// </summary>
        static void UpdateBookmarksObject()
        {
            if(Current != null)
                Current.IsEmptyChanged -= new EventHandler(Current_IsEmptyChanged);

            if(ConfigurationDocument.Current == null)
                Current = null;
            else
                Current = ConfigurationDocument.Current.Bookmarks;

            if(Current != null)
                Current.IsEmptyChanged += new EventHandler(Current_IsEmptyChanged);
        }

        static void Current_IsEmptyChanged(object sender, EventArgs e)
        {
            if(CurrentIsEmptyChanged != null)
                CurrentIsEmptyChanged(sender, e);
        }

        public static event EventHandler CurrentIsEmptyChanged;

        /// <summary>
        /// Stores the editor's lines, sorted in place, under its module, or removes the module when
        /// there are none. EditedDocument must be a ModuleDocument for the cast.
        /// </summary>
        public static void UpdateFromEditor(ICodeEditor editor)
        {
            if(Current == null)
                return;

            var bookmarks = editor.BookmarkedLineNumbers;

            if(bookmarks.Count > 0)
            {
                bookmarks.Sort();
                Current._bookmarksDictionary[((ModuleDocument)editor.EditedDocument).Module] = bookmarks;
            }
            else
            {
                Current._bookmarksDictionary.Remove(((ModuleDocument)editor.EditedDocument).Module);
            }

            Current.TestIsEmptyChanged();
        }

        static void UpdateFromEditors()
        {
            foreach(var editor in EditorsManager.GetAllEditors().Where(e => e is ICodeEditor).Cast<ICodeEditor>().ToList())
                Bookmarks.UpdateFromEditor(editor);
        }

        public static void ClearAllBookmarks()
        {
            foreach(var editor in EditorsManager.GetAllEditors().Where(e => e is ICodeEditor).Cast<ICodeEditor>().ToList())
                editor.ClearAllBookmarks();

            Current._bookmarksDictionary.Clear();
            Current.TestIsEmptyChanged();
        }

        /// <summary>
        /// Tries the active editor first. Only when it has no further bookmark in that direction
        /// does it switch to another module document that has bookmarks, in AllDocuments order or
        /// reversed for backward, and land on that document's first or last line.
        /// </summary>
        static void GoToNearestBookmark(bool forward)
        {
            UpdateFromEditors();

            var editor = EditorsManager.ActiveEditor as ICodeEditor;
            if(editor == null)
                return;

            if(!(forward ? editor.GoToNextBookmark() : editor.GoToPreviousBookmark()))
            {
                var query = from d in EditorDocumentsManager.AllDocuments.Where(d => d is ModuleDocument).Cast<ModuleDocument>()
                            where Current._bookmarksDictionary.ContainsKey(d.Module)
                            select d;

                var documents = query.ToList();

                if(!forward)
                    documents.Reverse();

                var currentIndex = documents.IndexOf(editor.EditedDocument as ModuleDocument);
                // Takes the next document and wraps to the start: with [A, B, C] and C current
                // (index 2), Skip(3) is empty, so Take(3) yields A. A lone current document is
                // picked again, and index -1 gives the first document.
                var doc = documents.Skip(currentIndex + 1).FirstOrDefault() ?? documents.Take(currentIndex + 1).FirstOrDefault();
                if(doc == null)
                    return;
                var line = forward ? Current._bookmarksDictionary[doc.Module].First() : Current._bookmarksDictionary[doc.Module].Last();

                doc.Activate();
                doc.GetCodeEditor().ScrollToLine(line);
            }
        }

        public static void GoToNextBookmark()
        {
            GoToNearestBookmark(true);
        }

        public static void GoToPreviousBookmark()
        {
            GoToNearestBookmark(false);
        }

        /// <summary>
        /// Moves only within the active editor, never to another document.
        /// </summary>
        public static void GoToNextLocalBookmark()
        {
            var editor = EditorsManager.ActiveEditor as ICodeEditor;
            if(editor != null)
                editor.GoToNextBookmark();
        }

        public static void GoToPrevLocalBookmark()
        {
            var editor = EditorsManager.ActiveEditor as ICodeEditor;
            if(editor != null)
                editor.GoToPreviousBookmark();
        }
    }
}
