/*
 * Hosts one module's source text in an MDI child window. The constructor builds an APEditControl
 * and loads the module's file from the document's modules folder if that file exists; closing the
 * form saves the text back to the same path. Undo, redo, bookmark and clipboard state changes from
 * the edit control are raised again as this form's own events, so the main window can enable its
 * commands. The cursor position is pushed to the main form's status bar. Editor settings are
 * followed through the shared settings object, which is subscribed in the constructor and released
 * when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Configurator.Configuration;
using Configurator.UI.Utils;
using Configurator.Utils;
using Configurator.UI.Components.CodeEditor;

namespace Configurator.UI.Forms
{
    public partial class GlobalModuleEditorForm : MdiChildBase, IEditorContainerWindow,
                                          IUndoWindow, IClipboardWindow
    {
        /// <summary>
        /// The form's only text control, created in the constructor and used by every command,
        /// property and save below.
        /// </summary>
        private readonly APEditControl m_ModuleEdit;
        private Configurator.Configuration.ConfigurationModule m_GlobalModule;

        public APEditControl ModuleEditor { get { return m_ModuleEdit; } }

        public Configurator.Configuration.ConfigurationModule GlobalModule
        {
            get
            {
                return m_GlobalModule;
            }
        }

        /// <summary>
        /// Backing field for CodeEditor; it stays null until that property is first read.
        /// </summary>
        private Configurator.UI.Utils.Editors.ScintillaCodeEditor codeEditor;

        /// <summary>
        /// The one path used both to load and to save the module text. A GlobalModule instance maps
        /// to the document's global module file name, and any other module uses its Module value as
        /// the file name; both sit inside ModulesFolder.
        /// </summary>
        private string FilePath
        {
            get
            {
                if (GlobalModule is GlobalModule)
                    return Path.Combine(ConfigurationDocument.Current.ModulesFolder, ConfigurationDocument.Current.GlobalModuleFileName);
                else
                    return Path.Combine(ConfigurationDocument.Current.ModulesFolder, GlobalModule.Module);
            }
        }

        public event EventHandler CanToggleBookmarkChanged;
        public event EventHandler HasBookmarksChanged;

        /// <summary>
        /// Each raising helper checks for null so the event can be fired even when nothing has
        /// subscribed.
        /// </summary>
        protected virtual void OnCanToggleBookmarkChanged(EventArgs e)
        {
            if (CanToggleBookmarkChanged != null)
                CanToggleBookmarkChanged(this, e);
        }
        protected virtual void OnHasBookmarksChanged(EventArgs e)
        {
            if (HasBookmarksChanged != null)
                HasBookmarksChanged(this, e);
        }

        public GlobalModuleEditorForm(Configurator.Configuration.ConfigurationModule globalModule)
        {
            InitializeComponent();

            this.m_GlobalModule = globalModule;

            // The title follows the module's Text and is refreshed again when the SyntaxLanguage
            // setting changes.
            Text = m_GlobalModule.Text;
            
            m_ModuleEdit = new APEditControl();
            m_ModuleEdit.Dock = DockStyle.Fill;
            // Applies the font from the settings; the same call runs again when the EditorFont
            // setting changes.
            m_ModuleEdit.SetDefFont(Settings.Current.EditorFont.Name.ToCharArray(), Settings.Current.EditorFont.Size, false);
            m_ModuleEdit.CanUndoChanged += m_ModuleEdit_CanUndoChanged;
            m_ModuleEdit.CanRedoChanged += m_ModuleEdit_CanRedoChanged;
            m_ModuleEdit.HasBookmarksChanged += m_ModuleEdit_HasBookmarksChanged;
            m_ModuleEdit.SelectionOrTextChanged += moduleEdit_SelectionOrTextChanged;
            Controls.Add(m_ModuleEdit);

            // A missing file leaves the editor empty, and the save on closing then writes the text
            // to this path.
            if (File.Exists(FilePath))
                m_ModuleEdit.OpenFile(FilePath);

            // Subscribed only after OpenFile, so any TextModified raised while the file loads is
            // not passed on to the module as an edit.
            m_ModuleEdit.TextModified += m_ModuleEdit_TextModified;
            // Raised once so that listeners already attached can read the starting undo, redo and
            // bookmark state.
            OnCanUndoChanged(EventArgs.Empty);
            OnCanRedoChanged(EventArgs.Empty);
            OnCanToggleBookmarkChanged(EventArgs.Empty);
            OnHasBookmarksChanged(EventArgs.Empty);

            // Released in GlobalModuleEditorForm_FormClosed; the two handlers are a pair and must
            // stay matched.
            Settings.Current.SettingChanged += Settings_SettingChanged;
        }
        
        private void GlobalModuleEditorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Undoes the constructor's subscription; without it the shared settings object would
            // keep calling this closed form.
            Settings.Current.SettingChanged -= Settings_SettingChanged;
        }

        void Settings_SettingChanged(object sender, Configurator.Utils.SettingChangedEventArgs e)
        {
            // Only these three setting names are handled, and every other change is ignored.
            if (e.SettingName == "EditorFont")
                m_ModuleEdit.SetDefFont(Settings.Current.EditorFont.Name.ToCharArray(), Settings.Current.EditorFont.Size, false);
            else if (e.SettingName == "SyntaxLanguage")
                Text = m_GlobalModule.Text;
            else if (e.SettingName == "ShowLineNumbersInCodeEditor")
                m_ModuleEdit.ApplySettings();
        }

        /// <summary>
        /// Forwards each edit to the module so it learns its text has changed; nothing happens
        /// while no module is set.
        /// </summary>
        void m_ModuleEdit_TextModified(object sender, EventArgs e)
        {
            if (m_GlobalModule != null)
                m_GlobalModule.NotifyModuleTextChanged();
        }

        /// <summary>
        /// A caret or selection move can change whether copy and cut are possible, so all three
        /// clipboard states are announced again along with the status text.
        /// </summary>
        private void moduleEdit_SelectionOrTextChanged(object sender, EventArgs e)
        {
            SetStatusCursorPositionText();

            OnCanCopyChanged();
            OnCanCutChanged();
            OnCanPasteChanged();
        }

        public void SaveAll()
        {
            m_ModuleEdit.SaveFile(FilePath);
        }

        public bool HasBookmarks { get { return m_ModuleEdit.HasBookmarks; } }
        /// <summary>
        /// Bookmarks can be toggled on any line of this editor, so the value is fixed at true.
        /// </summary>
        public bool CanToggleBookmark { get { return true; } }

        public void ClipPaste()
        {
            m_ModuleEdit.Paste();
        }
        public void ClipCopy()
        {
            m_ModuleEdit.Copy();
        }
        public void ClipCut()
        {
            m_ModuleEdit.Cut();
        }

        public void ToggleBookmark()
        {
            m_ModuleEdit.ToggleBookmark();
        }
        public void GoToNextBookmark()
        {
            m_ModuleEdit.GoToNextBookmark();
        }
        public void GoToPreviousBookmark()
        {
            m_ModuleEdit.GoToPreviousBookmark();
        }
        public void ClearAllBookmarks()
        {
            m_ModuleEdit.ClearAllBookmarks();
        }

        void m_ModuleEdit_CanRedoChanged(object sender, EventArgs e)
        {
            OnCanRedoChanged(EventArgs.Empty);
        }

        void m_ModuleEdit_CanUndoChanged(object sender, EventArgs e)
        {
            OnCanUndoChanged(EventArgs.Empty);
        }

        void m_ModuleEdit_HasBookmarksChanged(object sender, EventArgs e)
        {
            OnHasBookmarksChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Saves on every close request without asking, so edits are written to FilePath whenever
        /// the window closes.
        /// </summary>
        private void GlobalModuleEditorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveAll();
        }

        private void SetStatusCursorPositionText()
        {
            if (this.MdiParent != null)
                ((MainForm)this.MdiParent).SetStatusCursorPositionText("Ln: " + (m_ModuleEdit.Line + 1) +
                    "  Col: " + (m_ModuleEdit.Column + 1) + "  Sel: " + m_ModuleEdit.SelectionLength);
        }

        private void GlobalModuleEditorForm_Activated(object sender, EventArgs e)
        {
            SetStatusCursorPositionText();
            m_ModuleEdit.Focus();
        }

        #region IClipboardEditorBase Members

        /// <summary>
        /// Copy and cut need the editor focused with a non-empty selection; paste needs focus and
        /// text on the clipboard.
        /// </summary>
        public bool CanCopy
        {
            get { return m_ModuleEdit.Focused && m_ModuleEdit.SelectionLength > 0; }
        }

        public bool CanPaste
        {
            get { return m_ModuleEdit.Focused && ClipboardHelper.ContainsText(); }
        }

        public bool CanCut
        {
            get { return m_ModuleEdit.Focused && m_ModuleEdit.SelectionLength > 0; }
        }

        public event EventHandler CanCopyChanged;
        protected virtual void OnCanCopyChanged()
        {
            if (this.CanCopyChanged != null)
                this.CanCopyChanged(this, EventArgs.Empty);
        }

        public event EventHandler CanPasteChanged;
        protected virtual void OnCanPasteChanged()
        {
            if (this.CanPasteChanged != null)
                this.CanPasteChanged(this, EventArgs.Empty);
        }

        public event EventHandler CanCutChanged;
        protected virtual void OnCanCutChanged()
        {
            if (this.CanCutChanged != null)
                this.CanCutChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// These perform the same operations as ClipCopy, ClipCut and ClipPaste, exposed under the
        /// clipboard interface's names.
        /// </summary>
        public void Copy()
        {
            m_ModuleEdit.Copy();
        }
        public void Cut()
        {
            m_ModuleEdit.Cut();
        }
        public void Paste()
        {
            m_ModuleEdit.Paste();
        }

        #endregion

        #region IUndoBase Members
        public event EventHandler CanUndoChanged;
        public event EventHandler CanRedoChanged;

        protected virtual void OnCanUndoChanged(EventArgs e)
        {
            if (CanUndoChanged != null)
                CanUndoChanged(this, e);
        }

        protected virtual void OnCanRedoChanged(EventArgs e)
        {
            if (CanRedoChanged != null)
                CanRedoChanged(this, e);
        }

        /// <summary>
        /// Read straight from the edit control; the form keeps no undo state of its own.
        /// </summary>
        public bool CanUndo
        {
            get { return m_ModuleEdit.CanUndo; }
        }

        public bool CanRedo
        {
            get { return m_ModuleEdit.CanRedo; }
        }

        public void Undo()
        {
            m_ModuleEdit.Undo();
        }
        public void Redo()
        {
            m_ModuleEdit.Redo();
        }
        #endregion

        /// <summary>
        /// Wraps the edit control and this form in one ScintillaCodeEditor, built on first use and
        /// then reused, so every editor query below returns the same object.
        /// </summary>
        private Utils.Editors.ScintillaCodeEditor CodeEditor
        {
            get
            {
                if (codeEditor == null)
                    codeEditor = new Configurator.UI.Utils.Editors.ScintillaCodeEditor(m_ModuleEdit, this);
                return codeEditor;
            }
        }

        #region IEditorContainerWindow Members

        /// <summary>
        /// The form holds a single editor, so that editor is the active one and the only item in
        /// both lists.
        /// </summary>
        public Utils.Editors.IEditor GetActiveEditor()
        {
            return CodeEditor;
        }

        public IEnumerable<Utils.Editors.IEditor> GetAllEditors()
        {
            return new Utils.Editors.IEditor[] { CodeEditor };
        }

        public IEnumerable<Utils.Editors.IEditor> GetVisibleEditors()
        {
            return new Utils.Editors.IEditor[] { CodeEditor };
        }

        public event EventHandler ActiveEditorChanged;

        #endregion
    }
}
