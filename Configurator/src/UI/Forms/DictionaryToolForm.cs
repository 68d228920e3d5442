/*
 * Hosts a dictionary view in a tool window with no title bar, and passes its selected key, filter
 * text and edit state through to the caller. Double-clicking text in the view raises
 * SelectionAccepted, and filter edits raise FilterStringChanged. Assigning DictionaryRU or
 * DictionaryENG fills the view and switches it from read-only to editable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DictionariesControls;
using LanguageUtilities;

namespace Configurator.UI.Forms
{
    public class DictionaryToolForm : Form
    {
        private static string[] _predefinedCodes;

        /// <summary>
        /// Built on first access from an empty language's GetAllCodes, then shared by every
        /// instance of the form.
        /// </summary>
        private static string[] PredefinedCodes
        {
            get
            {
                if (_predefinedCodes == null)
                    _predefinedCodes = Language.CreateEmptyLanguage(null, true).GetAllCodes();
                return _predefinedCodes;
            }
        }

        public event EventHandler SelectionAccepted;

        protected virtual void OnSelectionAccepted(EventArgs e)
        {
            if (SelectionAccepted != null)
                SelectionAccepted(this, e);
        }

        public string FilterString
        {
            get { return dictionaryView.Filter; }
            set { dictionaryView.Filter = value; }
        }

        public event EventHandler FilterStringChanged;
        protected virtual void OnFilterStringChanged()
        {
            if (FilterStringChanged != null)
                FilterStringChanged(this, EventArgs.Empty);
        }

        private const int WS_BORDER = 0x00800000;
        private const int WS_DLGFRAME = 0x00400000;

        public DictionaryToolForm()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates dictionaryView. It replaces the
            // designer-set code list and language.
            dictionaryView.PredefinedCodes = PredefinedCodes;
            dictionaryView.Language = Program.Language;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams result = base.CreateParams;
                // WS_CAPTION is WS_BORDER plus WS_DLGFRAME, so clearing only WS_DLGFRAME removes
                // the title bar and keeps the thin border.
                result.Style &= ~WS_DLGFRAME;
                return result;
            }
        }

        private Language m_DictioanaryRU = null;
        public Language DictionaryRU
        {
            get { return m_DictioanaryRU; }
            set
            {
                m_DictioanaryRU = value;
                // The view stays read-only from the designer until a dictionary is assigned here
                // or through DictionaryENG.
                dictionaryView.FillRU(m_DictioanaryRU, null);
                dictionaryView.ReadOnly = false;
            }
        }

        private Language m_DictioanaryENG = null;
        public Language DictionaryENG
        {
            get { return m_DictioanaryENG; }
            set
            {
                m_DictioanaryENG = value;
                dictionaryView.FillENG(m_DictioanaryENG, null);
                dictionaryView.ReadOnly = false;
            }
        }

        public string SelectedKey
        {
            get { return dictionaryView.StrCode; }
            set { dictionaryView.StrCode = value; }
        }

        /// <summary>
        /// A double-click on text counts as accepting the current SelectedKey.
        /// </summary>
        private void dictionaryView_OnSetTextDoubleClick(object sender, EventArgs e)
        {
            OnSelectionAccepted(EventArgs.Empty);
        }

        private void dictionaryView_FilterChanged(object sender, EventArgs e)
        {
            OnFilterStringChanged();
        }

        public bool IsInEditMode
        {
            get { return dictionaryView.IsInEditMode; }
        }

        private IContainer components = null;
        private StatusStrip statusStrip1;
        private DictionariesControls.DictionaryView dictionaryView;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// ReadOnly starts true, and the Language and PredefinedCodes set here are overwritten by
        /// the constructor once this returns.
        /// </summary>
        private void InitializeComponent()
        {
            Language language = new Language();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DictionaryToolForm));
            statusStrip1 = new StatusStrip();
            dictionaryView = new DictionariesControls.DictionaryView();
            SuspendLayout();
            // 
            // statusStrip1
            // 
            statusStrip1.Location = new Point(0, 301);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new Size(549, 22);
            statusStrip1.TabIndex = 2;
            statusStrip1.Text = "statusStrip1";
            // 
            // dictionaryView
            // 
            dictionaryView.Dock = DockStyle.Fill;
            dictionaryView.EditOnlySecondary = false;
            dictionaryView.Filter = "";
            dictionaryView.FlatHeader = true;
            dictionaryView.InnerBorder = BorderStyle.None;
            dictionaryView.LangSecondary = null;
            language.AutoSave = false;
            language.Lang = null;
            language.Main = false;
            dictionaryView.Language = language;
            dictionaryView.Location = new Point(0, 0);
            dictionaryView.MinimumSize = new Size(566, 362);
            dictionaryView.Name = "dictionaryView";
            dictionaryView.PredefinedCodes = (IEnumerable<string>)resources.GetObject("dictionaryView.PredefinedCodes");
            dictionaryView.Prefix = null;
            dictionaryView.ReadOnly = true;
            dictionaryView.Size = new Size(566, 362);
            dictionaryView.StrCode = "";
            dictionaryView.TabIndex = 3;
            dictionaryView.TempValue = "";
            dictionaryView.FilterChanged += dictionaryView_FilterChanged;
            dictionaryView.OnSetTextDoubleClick += dictionaryView_OnSetTextDoubleClick;
            // 
            // DictionaryToolForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(549, 323);
            ControlBox = false;
            Controls.Add(dictionaryView);
            Controls.Add(statusStrip1);
            KeyPreview = true;
            Name = "DictionaryToolForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "DictionaryToolForm";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
