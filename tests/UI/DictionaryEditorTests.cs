/*
 * Drives the dictionary editor over a new configuration's main Russian and English dictionaries.
 * Entries are added, edited and deleted through the list's context menu, and each dialog that
 * opens is answered by a queued reply. Enter then chooses an entry and closes the editor. The
 * final checks reload both dictionary files from disk, so they test what the editor saved, not
 * only what it holds in memory.
 */
using System.Reflection;
using System.Windows.Forms;
using Configurator;
using Configurator.Configuration;
using Configurator.UI.Forms;
using DictionariesControls;
using LanguageUtilities;
using Xunit;

namespace Tests.UI
{
    public class DictionaryEditorTests
    {
        /// <summary>
        /// Answers an add or edit dialog, sets both texts and clicks OK. A null code leaves the id
        /// box as it is, as when an existing entry is edited.
        /// </summary>
        static void Fill(Form dialog, string code, string text, string english)
        {
            var form = (AddAndEditForm)dialog;
            if (code != null)
                form.tbStringId.Text = code;
            form.tbValue.Text = text;
            form.tbValueEng.Text = english;
            ModalDialogs.Click(form, "btnOk");
        }

        [Fact]
        public void AddsEditsAndDeletesMainDictionaryEntriesAndReturnsTheChosenCode()
        {
            Program.LoadSettings();
            Program.Language = Program.LoadLanguage(null);
            var config = ConfigurationDocument.Create("DictTest", "", "", "", "", "1.0", "Русский");
            Language ru = config.MainDictionaryRU, en = config.MainDictionaryENG;
            string group = ru.GetGroups()[0];

            // CloseOnDoubleClick lets choosing an entry close the editor, and ShowDialog then
            // returns OK.
            var editor = new DictionaryEditorForm(ru, en, string.Empty) { CloseOnDoubleClick = true };
            bool addedBeforeDelete = false;
            using (var dialogs = new ModalDialogs(editor))
            {
                // The script runs once the editor is shown, inside its message loop. Each Answer
                // is queued before the click that opens its dialog.
                editor.Shown += (s, e) => dialogs.Run(editor, () =>
                {
                    var list = (ListView)editor.Controls.Find("DicView", true)[0];
                    ToolStripItemCollection menu = list.ContextMenuStrip.Items;
                    // Selecting the group row puts the added entries into that group, which
                    // GetStrCodeGroup checks at the end.
                    list.Items[group].Selected = true;
                    dialogs.Answer(d => Fill(d, "UiTestKept", "Тест", "Test"));
                    menu["tsmiAddItem"].PerformClick();
                    // The edit applies to UiTestKept, the entry left selected after the add.
                    dialogs.Answer(d => Fill(d, null, "Изменено", "Changed"));
                    menu["tsmiEdit"].PerformClick();
                    dialogs.Answer(d => Fill(d, "UiTestGone", "Удалить", "Delete"));
                    menu["tsmiAddItem"].PerformClick();
                    // Read before the delete, so the later absence proves the delete removed the
                    // entry rather than the add having failed.
                    addedBeforeDelete = ru.IsExist("UiTestGone");
                    // Answering Yes confirms the deletion.
                    dialogs.Answer(d => d.DialogResult = DialogResult.Yes);
                    menu["tsmiDelete"].PerformClick();

                    // Enter on an entry chooses it, as a double-click does.
                    list.SelectedItems.Clear();
                    list.Items["UiTestKept"].Selected = true;
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(list, new object[] { new KeyEventArgs(Keys.Return) });
                });
                DialogResult result = editor.ShowDialog();
                dialogs.ThrowIfFailed();
                Assert.Equal(DialogResult.OK, result);
            }

            Assert.True(addedBeforeDelete);

            Assert.Equal("UiTestKept", editor.Code);
            var saved = Language.Load(config.MainDictionaryPathRU);
            var savedEnglish = Language.Load(config.MainDictionaryPathENG);
            Assert.Equal("Изменено", saved["UiTestKept"]);
            Assert.Equal("Changed", savedEnglish["UiTestKept"]);
            Assert.Equal(group, saved.GetStrCodeGroup("UiTestKept"));
            Assert.False(saved.IsExist("UiTestGone"));
            Assert.False(savedEnglish.IsExist("UiTestGone"));
        }
    }
}
