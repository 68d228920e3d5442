/*
 * Tests take .lng dictionary files through create, load, edit, save and load again, merge one
 * dictionary into another, and check the embedded templates, the text read for a missing code, and
 * the rejection of a file without a header. Every file is written under the temp folder and
 * deleted in a finally block, even when an assertion fails.
 */
using System.IO;
using LanguageUtilities;
using Xunit;

namespace Tests.Libraries
{
    public class LanguageTests
    {
        [Fact]
        public void LoadEditSaveAndLoadAgainKeepsGroupsTextsAndComments()
        {
            // A random name, so runs do not collide; the merged dictionary uses the same name with
            // a second ".lng" appended.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".lng");
            try
            {
                Language.CreateLanguage(path, "English", true);
                Assert.True(File.Exists(path));

                Language lang = Language.Load(path);
                Assert.True(lang.Main);
                Assert.True(lang.AddGroup("Messages", "Messages"));
                // The C# literal holds a backslash and an n, and after a save and reload it reads
                // back as a real line break.
                Assert.True(lang.AddIntoGroup("Hello", "Hello\\nworld", "Messages"));
                Assert.True(lang.AddIntoGroup("Bye", "Bye", "Messages"));
                // The text is changed first, then the code is renamed from Bye to Farewell, so the
                // reloaded file has Farewell with the new text and no Bye.
                Assert.True(lang.ChangeAtStrCode("Bye", "Good bye"));
                Assert.True(lang.ChangeStrCode("Bye", "Farewell"));
                // A code that is added and deleted before the save must not appear in the reloaded
                // file.
                Assert.True(lang.AddIntoGroup("Temp", "Temp", "Messages"));
                Assert.True(lang.Delete("Temp"));
                lang.Save();

                Language again = Language.Load(path);
                Assert.Equal("English", again.Lang);
                Assert.Equal("Hello\nworld", again["Hello"]);
                Assert.Equal("Good bye", again["Farewell"]);
                Assert.False(again.IsExist("Bye"));
                Assert.False(again.IsExist("Temp"));
                Assert.Equal("Messages", again.GetStrCodeGroup("Farewell"));
                Assert.Contains("Common", again.GetGroups());

                // Merged into another dictionary, as a configuration's dictionaries take the template's missing
                // codes, the text keeps its line break through a save.
                Language other = Language.CreateLanguage(path + ".lng", "Deutsch", false);
                // other is a secondary Deutsch dictionary, created with false, and takes the codes
                // of the reloaded English one.
                Assert.True(other.CombineWith(again));
                other.Save();
                Assert.Equal("Hello\nworld", Language.Load(path + ".lng")["Hello"]);
            }
            finally
            {
                File.Delete(path);
                File.Delete(path + ".lng");
            }
        }

        [Fact]
        public void TemplatesAreEmbeddedForMainAndSecondaryDictionaries()
        {
            Assert.True(Language.CreateEmptyLanguage(null, true).Main);
            Assert.False(Language.CreateEmptyLanguage(null, false).Main);
            Assert.Equal("English", Language.CreateEmptyLanguageENG(null, true).Lang);
        }

        [Fact]
        public void MissingCodeReadsAsItsIdAndABrokenFileIsRefused()
        {
            Language lang = Language.CreateEmptyLanguage(null, true);
            // A missing code does not throw; it reads as its id wrapped in "<Id: ...>".
            Assert.Equal("<Id: Nothing>", lang["Nothing"]);

            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".lng");
            // Plain UTF-16 text with no dictionary header, which Load must refuse with a
            // LanguageException.
            File.WriteAllText(path, "no header", System.Text.Encoding.Unicode);
            try
            {
                Assert.Throws<LanguageException>(() => Language.Load(path));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
