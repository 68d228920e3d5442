/*
 * Tests build small main Russian and English dictionaries in memory and check which rows a
 * DictionaryView lists, and how a text typed in AddAndEditForm reaches a secondary dictionary. Row
 * names are read from the first ListView found inside the view.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DictionariesControls;
using LanguageUtilities;
using Xunit;

namespace Tests.Libraries
{
    public class DictionaryViewTests
    {
        /// <summary>
        /// Depth-first over child controls, in their order; returns the first ListView met, or null
        /// when the tree holds none.
        /// </summary>
        static ListView ListOf(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (child is ListView list)
                    return list;
                var inner = ListOf(child);
                if (inner != null)
                    return inner;
            }
            return null;
        }

        [Fact]
        public void FilledFromAMainDictionaryPairAndFiltered()
        {
            // The true flag makes a main dictionary; both dictionaries get the same group and
            // codes, each with its own language's text.
            Language ru = Language.CreateEmptyLanguage(null, true);
            Language en = Language.CreateEmptyLanguageENG(null, true);
            ru.AddGroup("Forms", "Формы");
            en.AddGroup("Forms", "Forms");
            ru.AddIntoGroup("FormHello", "Привет", "Forms");
            en.AddIntoGroup("FormHello", "Hello", "Forms");
            ru.AddIntoGroup("FormBye", "Пока", "Forms");
            en.AddIntoGroup("FormBye", "Bye", "Forms");

            using (var view = new DictionaryView())
            {
                // The view's own Language is set before filling.
                view.Language = new Language();
                view.FillRU(ru, "");
                view.FillENG(en, "");
                ListView list = ListOf(view);
                string[] shown = list.Items.Cast<ListViewItem>().Select(i => i.Name).ToArray();
                // "Common" is listed although no code here adds it; it comes with the empty
                // dictionaries.
                Assert.Contains("Forms", shown);
                Assert.Contains("Common", shown);

                // After the filter is applied, both the Common group and the non-matching FormBye
                // code are gone from the list.
                view.Filter = "Hello";
                view.FillNewAttempt();
                shown = list.Items.Cast<ListViewItem>().Select(i => i.Name).ToArray();
                Assert.DoesNotContain("Common", shown);
                Assert.DoesNotContain("FormBye", shown);
            }
        }

        [Fact]
        public void ASecondaryDictionaryTakesTranslationsAndCanBeDroppedWhileOnlyMissingOnesAreShown()
        {
            Language ru = Language.CreateEmptyLanguage(null, true);
            Language en = Language.CreateEmptyLanguageENG(null, true);
            ru.AddGroup("Forms", "Формы");
            en.AddGroup("Forms", "Forms");
            ru.AddIntoGroup("FormHello", "Привет", "Forms");
            en.AddIntoGroup("FormHello", "Hello", "Forms");
            // Created like a main dictionary, then turned into a secondary one by clearing Main.
            Language de = Language.CreateEmptyLanguage(null, true);
            de.Main = false;

            // As the entry editor opened for a translation: only the code and one text box.
            using (var form = new AddAndEditForm(ru, en, "Forms", false, de, ""))
            {
                // The private OK handler is invoked by reflection with a null sender; the check
                // after the using block shows it stored the text into de.
                form.tbStringId.Text = "FormHello";
                form.tbValue.Text = "Hallo";
                typeof(AddAndEditForm).GetMethod("btnOk_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { null, EventArgs.Empty });
            }
            Assert.Equal("Hallo", de["FormHello"]);

            using (var view = new DictionaryView())
            {
                view.Language = new Language();
                view.FillRU(ru, "");
                view.FillENG(en, "");
                // The view is made editable before the secondary dictionary is attached.
                view.ReadOnly = false;
                view.LangSecondary = de;
                ListView list = ListOf(view);
                ((ToolStripMenuItem)list.ContextMenuStrip.Items["tsmiCorrecting"]).Checked = true;
                view.LangSecondary = null;
                view.Filter = "Hello";
                view.FillNewAttempt();
                Assert.Equal(new[] { "Forms" }, list.Items.Cast<ListViewItem>().Select(i => i.Name));
            }
        }
    }
}
