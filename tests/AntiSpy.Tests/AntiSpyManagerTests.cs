/*
 * Builds AntiSpyManager on registry keys that a TestRegistry creates and later removes, then
 * checks the list it offers. The tests cover which entries appear and in what order and state, how
 * switching one entry writes the registry at once, and how applying every entry's optimal value
 * leaves a freshly read list optimal. Entries are looked up by their English display text, so the
 * strings are loaded before each test.
 */
using System.ComponentModel;
using System.Linq;
using AntiSpy.Classes;
using AntiSpy.Interfaces;
using Xunit;

namespace AntiSpy.Tests
{
    /// <summary>
    /// The settings list as MainWindow builds and changes it, on keys that each test sets up.
    /// </summary>
    public class AntiSpyManagerTests
    {
        private const string WebContentPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\AppHost";
        private const string LockScreenPath = @"SOFTWARE\Policies\Microsoft\Windows\Personalization";
        private const string HandwritingPath = @"SOFTWARE\Policies\Microsoft\Windows\TabletPC";
        private const string BackgroundAppsPath = @"Software\Microsoft\Windows\CurrentVersion\BackgroundAccessApplications";
        private const string CameraPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{E5323777-F976-4f5b-9B55-B94699C46E44}";
        private const string LocationPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{BFA794E4-F964-4FDB-90F6-51056BFE4B44}";
        private const string DeliveryPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeliveryOptimization";
        private const string DeliveryPolicyPath = @"SOFTWARE\Policies\Microsoft\Windows\CurrentVersion\DeliveryOptimization\Config";

        /// <summary>
        /// xUnit makes a new instance for each test, so the static language table is set back to
        /// English before every test, whatever culture another test left in it.
        /// </summary>
        public AntiSpyManagerTests()
        {
            LanguageManager.SetLanguage("en-US");
            LanguageManager.CreateDictionary();
        }

        /// <summary>
        /// Single throws when no entry or more than one entry carries the looked-up text, so a
        /// missing or doubled entry fails the test here.
        /// </summary>
        private static IAntiSpyItem Find(AntiSpyManager manager, string key)
        {
            return manager.AntiSpyList.Single(item => item.Displayname == LanguageManager.GetValueFromKey(key));
        }

        [Fact]
        public void ListHoldsPresentEntriesWithTheirStates()
        {
            using (var registry = new TestRegistry())
            {
                registry.Set(true, WebContentPath, "EnableWebContentEvaluation", 1);
                registry.Set(false, LockScreenPath, "NoLockScreenCamera", 1);
                // The key exists but holds no value; the handwriting entry still reads True below,
                // because an absent value in an existing key counts as on.
                registry.Set(false, HandwritingPath, null, null);
                registry.Set(true, CameraPath, "Value", "Deny");
                registry.Set(true, LocationPath, "Value", "Allow");

                // Each entry becomes "name|category|value". For example, a NoLockScreenCamera of 1
                // gives "Camera on the lock screen|Others|False", since 1 is that entry's off
                // number.
                var list = new AntiSpyManager().AntiSpyList.Select(item => item.Displayname + "|" + item.Category + "|" + item.Value);

                // Only five entries are expected, so entries whose keys were not set up are left
                // out of the list; the order is the manager's, not the order of the setup above.
                Assert.Equal(new[]
                {
                    "SmartScreen filter checks the web content that Store apps use|General|True",
                    "Let apps use my location|Location|True",
                    "Let apps use my camera|Camera|False",
                    "Camera on the lock screen|Others|False",
                    "Share handwriting data with Microsoft|Others|True",
                }, list);
            }
        }

        [Fact]
        public void SwitchingAnEntryWritesItsNumbersOrStringAtOnce()
        {
            using (var registry = new TestRegistry())
            {
                registry.Set(false, LockScreenPath, "NoLockScreenCamera", 1);
                registry.Set(true, CameraPath, "Value", "Deny");
                registry.Set(true, DeliveryPath, "SystemSettingsDownloadMode", 0);
                registry.Set(false, DeliveryPolicyPath, "DODownloadMode", 0);
                var manager = new AntiSpyManager();

                var lockScreen = Find(manager, "lang.lockScreenCamera");
                var changes = 0;
                ((INotifyPropertyChanged)lockScreen).PropertyChanged += (sender, e) => changes += e.PropertyName == "Value" ? 1 : 0;
                // Switching on writes 0, this entry's on number, and switching off writes 1 back.
                lockScreen.Value = true;
                Assert.Equal(0, registry.Get(false, LockScreenPath, "NoLockScreenCamera"));
                lockScreen.Value = false;
                Assert.Equal(1, registry.Get(false, LockScreenPath, "NoLockScreenCamera"));
                Assert.Equal(2, changes);

                var camera = Find(manager, "lang.useCamera");
                camera.Value = true;
                Assert.Equal("Allow", registry.Get(true, CameraPath, "Value"));
                // Stored reads the file on disk, so this shows the string write has already
                // reached it rather than sitting in an open key.
                Assert.Equal("Allow", registry.Stored(CameraPath, "Value"));
                camera.Value = false;
                Assert.Equal("Deny", registry.Get(true, CameraPath, "Value"));

                var updateSharing = Find(manager, "lang.windowsUpdateSharing");
                // A single switch writes 3 to the HKCU key and to the HKLM policy key, so this
                // entry acts on both; switching off writes 0 to both.
                updateSharing.Value = true;
                Assert.Equal(3, registry.Get(true, DeliveryPath, "SystemSettingsDownloadMode"));
                // The on-disk file holds numbers as text, hence "3" rather than 3.
                Assert.Equal("3", registry.Stored(DeliveryPath, "SystemSettingsDownloadMode"));
                Assert.Equal(3, registry.Get(false, DeliveryPolicyPath, "DODownloadMode"));
                updateSharing.Value = false;
                Assert.Equal(0, registry.Get(true, DeliveryPath, "SystemSettingsDownloadMode"));
                Assert.Equal(0, registry.Get(false, DeliveryPolicyPath, "DODownloadMode"));
            }
        }

        [Fact]
        public void RecommendedSettingsLeaveEveryEntryOptimal()
        {
            using (var registry = new TestRegistry())
            {
                registry.Set(true, BackgroundAppsPath, "GlobalUserDisabled", 0);
                registry.Set(false, LockScreenPath, "NoLockScreenCamera", 0);
                registry.Set(true, CameraPath, "Value", "Allow");
                registry.Set(true, LocationPath, "Value", "Allow");
                // The location value is set in both hives, so the entry below has to change both
                // of them.
                registry.Set(false, LocationPath, "Value", "Allow");
                registry.Set(true, DeliveryPath, "SystemSettingsDownloadMode", 3);

                // As MainWindow's SetRecommendSettings does it.
                foreach (var spyItem in new AntiSpyManager().AntiSpyList)
                {
                    // Assigning Value already writes the registry; Save then writes the same value
                    // again, as MainWindow does.
                    spyItem.Value = spyItem.OptimalValue;
                    spyItem.Save();
                }

                Assert.Equal(1, registry.Get(true, BackgroundAppsPath, "GlobalUserDisabled"));
                Assert.Equal(1, registry.Get(false, LockScreenPath, "NoLockScreenCamera"));
                Assert.Equal("Deny", registry.Get(true, CameraPath, "Value"));
                // The groups' optimal value (off) takes over their children's (on).
                Assert.Equal("Deny", registry.Get(true, LocationPath, "Value"));
                Assert.Equal("Deny", registry.Get(false, LocationPath, "Value"));
                Assert.Equal(0, registry.Get(true, DeliveryPath, "SystemSettingsDownloadMode"));
                // A fresh manager rereads the registry, so this shows the writes above persist and
                // that each entry now reads its optimal value.
                Assert.All(new AntiSpyManager().AntiSpyList, item => Assert.Equal(item.OptimalValue, item.Value));
            }
        }
    }
}
