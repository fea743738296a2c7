/*
 * Checks that a culture without a string resource still gets the English texts, with the program
 * name filled in, and an empty string for unknown keys. It also checks that the first-start flag
 * reads 0 until it is written and 1 after.
 */
using AntiSpy.Classes;
using Xunit;

namespace AntiSpy.Tests
{
    /// <summary>
    /// What App and MainWindow do at the start: load the strings, read and write the first-start flag.
    /// </summary>
    public class AppStartTests
    {
        [Fact]
        public void LanguageWithoutResourceGetsEnglishTextsAndUnknownKeyGetsEmpty()
        {
            // This changes the shared static table; the other tests load their own language first.
            LanguageManager.SetLanguage("de-DE");
            LanguageManager.CreateDictionary();

            Assert.Equal("This is the first start of " + Codeman.ApplicationName + ".\nDo you want to create a system restore point before you change any setting?",
                LanguageManager.GetValueFromKey("lang.createrestorepoint.message"));
            Assert.Equal("Let apps use my camera", LanguageManager.GetValueFromKey("lang.useCamera"));
            Assert.Equal(string.Empty, LanguageManager.GetValueFromKey("lang.noSuchKey"));
        }

        [Fact]
        public void FirstStartFlagIsDefaultUntilWritten()
        {
            using (var registry = new TestRegistry())
            {
                // The key is tracked before the helper creates it, so Dispose removes it.
                registry.Track(true, Codeman.WindowsRegistryKey);
                // The key is absent, so the default of false gives 0.
                Assert.Equal(0, RegistryHelper.GetBoolValue(Codeman.WindowsRegistryKey, "FirstStart", false, true));

                RegistryHelper.CreateFirstStartValue(Codeman.WindowsRegistryKey, "FirstStart", true);

                // The flag reaches the file on disk as "1".
                Assert.Equal("1", registry.Stored(Codeman.WindowsRegistryKey, "FirstStart"));
                Assert.Equal(1, RegistryHelper.GetBoolValue(Codeman.WindowsRegistryKey, "FirstStart", false, true));
            }
        }
    }
}
