using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanguageUtilities;

namespace Configurator.UI.Forms
{
	/// <summary>
	/// The dictionary editor: hosts a DictionaryView over the configuration's main dictionaries,
	/// either editing them (filtered by a prefix) or, with a non-main dictionary, editing that
	/// dictionary as a translation of the main one. Edits are saved when the window closes.
	/// With CloseOnDoubleClick a double-click or Enter on an entry chooses its Code and closes
	/// the dialog with DialogResult.OK.
	/// </summary>
	public class DictionaryEditorForm : Form
	{
		private DictionariesControls.DictionaryView dictionaryView;
		private readonly Language m_LocalDictionary;
		private bool m_CloseOnDoubleClick;

		private DictionaryEditorForm()
		{
			InitializeComponent();
			Text = Program.Language["TreeMenuEditorDictionary"];
			// Predefined codes must be known before the first fill, which greys them and keeps
			// them from being deleted.
			dictionaryView.PredefinedCodes = Language.CreateEmptyLanguage(null, true).GetAllCodes();
			dictionaryView.Language = Program.Language;
		}

		public DictionaryEditorForm(Language ru, Language en, string prefix)
			: this()
		{
			dictionaryView.FillRU(ru, prefix);
			dictionaryView.FillENG(en, prefix);
			dictionaryView.ReadOnly = false;
		}

		public DictionaryEditorForm(Language ru, Language en, Language localDict)
			: this()
		{
			m_LocalDictionary = localDict;
			dictionaryView.FillRU(ru, null);
			dictionaryView.FillENG(en, null);
			dictionaryView.ReadOnly = false;
			// The main dictionaries are shown beside it for reference; only this one is edited.
			dictionaryView.LangSecondary = localDict;
			dictionaryView.EditOnlySecondary = true;
		}

		public bool CloseOnDoubleClick
		{
			get { return m_CloseOnDoubleClick; }
			set { m_CloseOnDoubleClick = value; }
		}

		/// <summary>
		/// The code of the entry last chosen by a double-click or Enter.
		/// </summary>
		public string Code
		{
			get { return dictionaryView.StrCode; }
		}

		private void dictionaryView_OnSetTextDoubleClick(object sender, EventArgs e)
		{
			if (m_CloseOnDoubleClick)
				DialogResult = DialogResult.OK;
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// The view marks changes of the main dictionaries only; a non-main dictionary is
			// always written back.
			if (dictionaryView.p_bIsContentChanged || m_LocalDictionary != null)
				dictionaryView.SaveLanguages();
			base.OnFormClosed(e);
		}

		private IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			dictionaryView = new DictionariesControls.DictionaryView();
			SuspendLayout();
			dictionaryView.Dock = DockStyle.Fill;
			dictionaryView.InnerBorder = BorderStyle.None;
			dictionaryView.Name = "dictionaryView";
			dictionaryView.TabIndex = 0;
			dictionaryView.OnSetTextDoubleClick += dictionaryView_OnSetTextDoubleClick;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(640, 480);
			Controls.Add(dictionaryView);
			KeyPreview = true;
			MinimizeBox = false;
			Name = "DictionaryEditorForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ResumeLayout(false);
		}
	}
}
