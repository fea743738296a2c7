/*
 * Builds, once per instance, a fixed list of entries that each pair a label and a category header
 * with a registry key path and a value name, and exposes it through AntiSpyList. The constructor
 * calls CreateAntiSpyList, which builds each item with labels and headers fetched from
 * LanguageManager and hands it to one of two AddToList overloads. Those overloads keep an item
 * only when its IsOk is true. Grouped entries are first gathered into a plain List and filtered
 * the same way, then wrapped in an AntiSpyGroupItem, which is filtered in turn before it joins the
 * top-level collection. Entries appear in the order of the calls, less any that are dropped.
 */
#region

using System.Collections.Generic;
using System.Collections.ObjectModel;
using AntiSpy.Interfaces;

#endregion

namespace AntiSpy.Classes
{
    /// <summary>
    /// Holds no state but the one collection and a helper instance. All of the list's content is
    /// fixed in code and is decided during construction.
    /// </summary>
    public class AntiSpyManager
    {
        /// <summary>
        /// Top-level entries only. Children of a group live in the list handed to that group's
        /// constructor, not here. The field is readonly, so the reference never changes, but the
        /// collection itself stays mutable.
        /// </summary>
        private readonly ObservableCollection<IAntiSpyItem> m_antiSpyList = new ObservableCollection<IAntiSpyItem>();
        private RegistryHelper m_regHelper = new RegistryHelper();

        /// <summary>
        /// Fills the list eagerly, so it is complete when the constructor returns. Every label and
        /// header comes from LanguageManager.GetValueFromKey during this call, so whatever setup
        /// that lookup needs must already be done before an AntiSpyManager is created.
        /// </summary>
        public AntiSpyManager()
        {
            CreateAntiSpyList();
        }

        /// <summary>
        /// Returns the field itself, not a copy. A caller that adds or removes entries changes the
        /// manager's own list. Because it is an ObservableCollection, such changes raise
        /// CollectionChanged for anything bound to it.
        /// </summary>
        public ObservableCollection<IAntiSpyItem> AntiSpyList
        {
            get { return m_antiSpyList; }
        }

        /// <summary>
        ///     Creates the anti spy list.
        /// </summary>
        private void CreateAntiSpyList()
        {
            // This key and value name appear again below, under the advertising header with
            // a different last argument. Both entries may be listed at once, in different
            // categories.
            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.advertisingInfo"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\AdvertisingInfo", "Enabled", false,
                    LanguageManager.GetValueFromKey("lang.headerGeneral"), 0, 1, true));

            // Like the entry above, this passes the numbers 0 then 1. That is the most common pair
            // in this list, so entries that reverse it stand out.
            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.webContentEvaluation"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\AppHost", "EnableWebContentEvaluation", false,
                    LanguageManager.GetValueFromKey("lang.headerGeneral"), 0, 1, true));

            // This one passes 1 then 0, the reverse of its neighbours. Its key path also starts at
            // "Control Panel" instead of a SOFTWARE root.
            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.httpAcceptLanguageOptOut"),
                    @"Control Panel\International\User Profile", "HttpAcceptLanguageOptOut", false,
                    LanguageManager.GetValueFromKey("lang.headerGeneral"), 1, 0, true));

            // Uses the value name "Enabled", which is also used under other keys here. An entry is
            // identified by its key path and value name together, not by the value name alone.
            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.sendMicrosoftinfo"),
                    @"SOFTWARE\Microsoft\Input\TIPC", "Enabled", false, LanguageManager.GetValueFromKey("lang.headerGeneral"), 0, 1, true));

            // Children of the location group. The labels "1" and "2" and the empty header are
            // passed as they stand. These are the only DenyAllow entries that pass "Allow"; every
            // other DenyAllow entry passes "Deny".
            List<IAntiSpyItem> items = new List<IAntiSpyItem>();
            AddToList(items,
                new AntiSpyDenyAllowItem("1",
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{BFA794E4-F964-4FDB-90F6-51056BFE4B44}",
                    "Value", "Allow", ""));

            // Same key, value name and "Allow" as the child above. The only difference is the
            // extra trailing false, which the first child leaves out.
            AddToList(items, (new AntiSpyDenyAllowItem("2",
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{BFA794E4-F964-4FDB-90F6-51056BFE4B44}",
                "Value", "Allow", "", false)));

            // By the time the group is built, AddToList has already removed any child whose IsOk
            // was false. The group then gets its own IsOk check, so it may be dropped as a whole.
            AddToList(m_antiSpyList,
                (new AntiSpyGroupItem(LanguageManager.GetValueFromKey("lang.location"), items, false,
                    LanguageManager.GetValueFromKey("lang.headerLocation"))));


            // items is pointed at a new list rather than cleared. The list already passed to the
            // previous group is therefore left as it was when that group was built.
            items = new List<IAntiSpyItem>();
            // These children pass true as their fourth argument, unlike the location children
            // above. They keep an empty header, so the category comes only from the group.
            AddToList(items,
                new AntiSpyIntItem("1",
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\Privacy",
                    "TailoredExperiencesWithDiagnosticDataEnabled", true,
                    "", 0, 1, true));

            // Identical to the previous child except that the last argument is false instead of
            // true.
            AddToList(items,
                new AntiSpyIntItem("1",
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\Privacy",
                    "TailoredExperiencesWithDiagnosticDataEnabled", true, "", 0, 1, false));



            AddToList(m_antiSpyList,
                new AntiSpyGroupItem(
                    LanguageManager.GetValueFromKey("lang.tailoredExperienceData"), items, false,
                    LanguageManager.GetValueFromKey("lang.headerGeneral")));


            // One of the few top-level entries that passes true as the fourth argument while
            // keeping the usual 0 then 1 pair.
            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.disableSystemBucket"),
                    @"SOFTWARE\Microsoft\DusmSvc\Settings", "DisableSystemBucket", true,
                    LanguageManager.GetValueFromKey("lang.headerGeneral"), 0, 1, false));

            // Shares its key path with the next entry and with the Explorer advertising entry
            // further down. Only the value name differs among the three.
            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.dontshowrecentlyfiles"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Advanced", "Start_TrackProgs", false,
                    LanguageManager.GetValueFromKey("lang.headerGeneral"), 0, 1, false));

            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.dontshowrecentlydocs"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Advanced", "Start_TrackDocs",
                    false, LanguageManager.GetValueFromKey("lang.headerGeneral"), 0, 1, false));


            // Both children use the same key and value name with empty labels, and differ only in
            // the last boolean. The same key and value name also appear in the speech and typing
            // group below.
            items = new List<IAntiSpyItem>();
            // The first child in this pair passes false as its last argument, and the second
            // passes true. That is the opposite order from the tailored-experience pair above.
            AddToList(items,
                new AntiSpyIntItem("",
                    @"SOFTWARE\Microsoft\Personalization\Settings",
                    "AcceptedPrivacyPolicy", false,
                    "", 0, 1, false));

            AddToList(items,
                new AntiSpyIntItem("",
                    @"SOFTWARE\Microsoft\Personalization\Settings",
                    "AcceptedPrivacyPolicy", false, "", 0, 1, true));



            // The header is General, the same as the standalone entries around it, so this group
            // is listed in that category next to them.
            AddToList(m_antiSpyList,
                new AntiSpyGroupItem(
                    LanguageManager.GetValueFromKey("lang.disableGettingToKnowMe"), items, false,
                    LanguageManager.GetValueFromKey("lang.headerGeneral")));




            // The key path starts with "Software" in mixed case while most start with "SOFTWARE".
            // Windows registry key names are not case-sensitive, so both spellings name the same
            // root.
            AddToList(m_antiSpyList,
                new AntiSpyIntItem(
                    LanguageManager.GetValueFromKey("lang.DisableBackgroundApplications"),
                    @"Software\Microsoft\Windows\CurrentVersion\BackgroundAccessApplications", "GlobalUserDisabled",
                    true, LanguageManager.GetValueFromKey("lang.headerGeneral"), 0, 1, true));

            // The first camera entry uses a key directly under Global. The three that follow use
            // the same brace-enclosed name under a longer subkey in place of Global, each with its
            // own label.
            AddToList(m_antiSpyList,
                new AntiSpyDenyAllowItem(LanguageManager.GetValueFromKey("lang.useCamera"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{E5323777-F976-4f5b-9B55-B94699C46E44}", "Value",
                    "Deny", LanguageManager.GetValueFromKey("lang.headerCamera")));

            // This long subkey also appears in the contacts and calendar entries below. Those
            // entries differ only in the brace-enclosed name that ends the path.
            AddToList(m_antiSpyList,
                new AntiSpyDenyAllowItem(LanguageManager.GetValueFromKey("lang.cameraAppconnector"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\S-1-15-2-3232211935-909325347-210818523-1333736584-3758124246-283266685-1557978965\{E5323777-F976-4f5b-9B55-B94699C46E44}",
                    "Value", "Deny", LanguageManager.GetValueFromKey("lang.headerCamera")));

            AddToList(m_antiSpyList,
                new AntiSpyDenyAllowItem(LanguageManager.GetValueFromKey("lang.cameraMicrosoftEdge"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\S-1-15-2-3624051433-2125758914-1423191267-1740899205-1073925389-3782572162-737981194\{E5323777-F976-4f5b-9B55-B94699C46E44}",
                    "Value", "Deny", LanguageManager.GetValueFromKey("lang.headerCamera")));

            AddToList(m_antiSpyList,
                new AntiSpyDenyAllowItem(LanguageManager.GetValueFromKey("lang.cameraOneNote"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\S-1-15-2-3445883232-1224167743-206467785-1580939083-2750001491-3097792036-3019341970\{E5323777-F976-4f5b-9B55-B94699C46E44}",
                    "Value", "Deny", LanguageManager.GetValueFromKey("lang.headerCamera")));

            // The microphone entries follow the camera layout: one key under Global, then
            // per-subkey entries that end in the same brace-enclosed name.
            AddToList(m_antiSpyList,
                new AntiSpyDenyAllowItem(LanguageManager.GetValueFromKey("lang.useMircophone"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{2EEF81BE-33FA-4800-9670-1CD474972C3F}", "Value",
                    "Deny", LanguageManager.GetValueFromKey("lang.headerMicrophone")));

            AddToList(m_antiSpyList,
                new AntiSpyDenyAllowItem(LanguageManager.GetValueFromKey("lang.microphoneMicrosoftEdge"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\S-1-15-2-3624051433-2125758914-1423191267-1740899205-1073925389-3782572162-737981194\{2EEF81BE-33FA-4800-9670-1CD474972C3F}",
                    "Value", "Deny", LanguageManager.GetValueFromKey("lang.headerMicrophone")));

            AddToList(m_antiSpyList,
                new AntiSpyDenyAllowItem(LanguageManager.GetValueFromKey("lang.microphoneWindowsVoiceRecorder"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\S-1-15-2-2679466428-2257802901-1755839644-3032159574-3452485508-990264208-3332697187\{2EEF81BE-33FA-4800-9670-1CD474972C3F}",
                    "Value", "Deny", LanguageManager.GetValueFromKey("lang.headerMicrophone")));

            // Last of the microphone entries. Like every top-level DenyAllow entry here, it passes
            // five arguments, with "Deny" and a header.
            AddToList(m_antiSpyList,
                new AntiSpyDenyAllowItem(LanguageManager.GetValueFromKey("lang.microphoneXBox"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\S-1-15-2-4153522205-3718366397-1353898457-1332184198-1210887116-3116787857-2103916698\{2EEF81BE-33FA-4800-9670-1CD474972C3F}",
                    "Value", "Deny", LanguageManager.GetValueFromKey("lang.headerMicrophone")));


            // Children of the start-menu suggestions group. Both point to the same key and value
            // name and differ only in the last argument, which is true first and false second.
            items = new List<IAntiSpyItem>();
            AddToList(items,
                new AntiSpyIntItem("1",
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\ContentDeliveryManager",
                    "SystemPaneSuggestionsEnabled", false,
                    "", 0, 1, true));

            AddToList(items,
                new AntiSpyIntItem("1",
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\ContentDeliveryManager",
                    "SystemPaneSuggestionsEnabled", false, "", 0, 1, false));


            // The first group filed under the advertising header. Every group before it uses the
            // location or general header.
            AddToList(m_antiSpyList,
                new AntiSpyGroupItem(
                    LanguageManager.GetValueFromKey("lang.startMenuSuggestions"), items, false,
                    LanguageManager.GetValueFromKey("lang.headerAdvertising")));





            // Explorer\Advanced is the same key as the two recent-files entries above, but a
            // different value name is used here.
            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.disableAdvertisingInExplorer"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Advanced", "ShowSyncProviderNotifications", false,
                    LanguageManager.GetValueFromKey("lang.headerAdvertising"), 0, 1, false));



            // Passes true as its last argument, like the two ContentDeliveryManager entries that
            // follow it.
            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.disableAdvertisingInInkWorkspace"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\PenWorkspace", "PenWorkspaceAppSuggestionsEnabled",
                    false,
                    LanguageManager.GetValueFromKey("lang.headerAdvertising"), 0, 1, true));

            // Shares its key with the start-menu suggestions group but uses a different value
            // name, so the two can be listed and checked separately.
            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.disableAdvertisingInStartScreen"),
                    @"Software\Microsoft\Windows\CurrentVersion\ContentDeliveryManager", "RotatingLockScreenEnabled", false,
                    LanguageManager.GetValueFromKey("lang.headerAdvertising"), 0, 1, true));

            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.disableTipsTricksStartScreen"),
                    @"Software\Microsoft\Windows\CurrentVersion\ContentDeliveryManager", "RotatingLockScreenOverlayEnabled",
                    false,
                    LanguageManager.GetValueFromKey("lang.headerAdvertising"), 0, 1, true));

            // The path runs under PolicyManager\current\device, a different root from the Policies
            // keys used by later entries.
            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.disableAdvertisingBluetooth"),
                    @"SOFTWARE\Microsoft\PolicyManager\current\device\Bluetooth", "AllowAdvertising", false,
                    LanguageManager.GetValueFromKey("lang.headerAdvertising"), 0, 1, false));

            // This entry gets its own IsOk check in its own AddToList call. Whether it is kept
            // does not depend on whether the earlier entry with the same key was kept.
            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.disableAdvertisingId"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\AdvertisingInfo", "Enabled", false,
                    LanguageManager.GetValueFromKey("lang.headerAdvertising"), 0, 1, false));

            // Unlike the earlier groups, these children carry both a label ("Disable Feature #n")
            // and the group's own header. All of them pass true as their last argument.
            items = new List<IAntiSpyItem>();
            AddToList(items,
                new AntiSpyIntItem("Disable Feature #1",
                    @"SOFTWARE\Microsoft\Personalization\Settings", "AcceptedPrivacyPolicy",
                    true,
                    LanguageManager.GetValueFromKey("lang.headerWindowsAndCortana"), 0, 1, true));

            AddToList(items, new AntiSpyIntItem("Disable Feature #2",
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\SettingSync\Groups\Language",
                "Enabled", true, LanguageManager.GetValueFromKey("lang.headerWindowsAndCortana"), 0, 1, true));

            // This child and the next pass 1 then 0, the reverse of the other three children in
            // this group.
            AddToList(items, new AntiSpyIntItem("Disable Feature #3",
                @"SOFTWARE\Microsoft\InputPersonalization", "RestrictImplicitTextCollection",
                false,
                LanguageManager.GetValueFromKey("lang.headerWindowsAndCortana"), 1, 0, true));

            AddToList(items, new AntiSpyIntItem("Disable Feature #4",
                @"SOFTWARE\Microsoft\InputPersonalization", "RestrictImplicitInkCollection", false,
                LanguageManager.GetValueFromKey("lang.headerWindowsAndCortana"), 1, 0, true));

            // Last child of the speech and typing group. Its path goes one level deeper than the
            // two InputPersonalization children above it.
            AddToList(items, new AntiSpyIntItem("Disable Feature #5",
                @"SOFTWARE\Microsoft\InputPersonalization\TrainedDataStore", "HarvestContacts", true,
                LanguageManager.GetValueFromKey("lang.headerWindowsAndCortana"), 0, 1, true));
            // Added only if the group's IsOk holds. Children dropped earlier by AddToList are
            // already missing from the list it receives.
            AddToList(m_antiSpyList,
                (new AntiSpyGroupItem(
                    LanguageManager.GetValueFromKey("lang.wcSpeechInkingTyping"), items, false,
                    LanguageManager.GetValueFromKey("lang.headerWindowsAndCortana"))));

            // Has its own header key, headerAccountInfo, which no other entry here uses.
            AddToList(m_antiSpyList,
                new AntiSpyDenyAllowItem(LanguageManager.GetValueFromKey("lang.accountInfo"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{C1D23ACC-752B-43E5-8448-8D0E519CD6D6}", "Value",
                    "Deny", LanguageManager.GetValueFromKey("lang.headerAccountInfo")));
            // The per-subkey contacts entries come before any Global contacts entry. The Global
            // key for the same name is added as a group at the end of the method.
            AddToList(m_antiSpyList,
                new AntiSpyDenyAllowItem(LanguageManager.GetValueFromKey("lang.contactsAppConnector"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\S-1-15-2-3232211935-909325347-210818523-1333736584-3758124246-283266685-1557978965\{7D7E8402-7C54-4821-A34E-AEEFD62DED93}",
                    "Value", "Deny", LanguageManager.GetValueFromKey("lang.headerContacts")));

            AddToList(m_antiSpyList,
                new AntiSpyDenyAllowItem(LanguageManager.GetValueFromKey("lang.contactsMailCalendar"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\S-1-15-2-2551677095-2355568638-4209445997-2436930744-3692183382-387691378-1866284433\{7D7E8402-7C54-4821-A34E-AEEFD62DED93}",
                    "Value", "Deny", LanguageManager.GetValueFromKey("lang.headerContacts")));

            AddToList(m_antiSpyList,
                new AntiSpyDenyAllowItem(LanguageManager.GetValueFromKey("lang.contactsWindowsShellExperience"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\S-1-15-2-155514346-2573954481-755741238-1654018636-1233331829-3075935687-2861478708\{7D7E8402-7C54-4821-A34E-AEEFD62DED93}",
                    "Value", "Deny", LanguageManager.GetValueFromKey("lang.headerContacts")));

            // The calendar entries repeat the camera pattern: a Global key first, then entries
            // under two of the long subkeys already used above.
            AddToList(m_antiSpyList,
                new AntiSpyDenyAllowItem(LanguageManager.GetValueFromKey("lang.useCalendar"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{D89823BA-7180-4B81-B50C-7E471E6121A3}", "Value",
                    "Deny", LanguageManager.GetValueFromKey("lang.headerCalendar")));

            AddToList(m_antiSpyList,
                new AntiSpyDenyAllowItem(LanguageManager.GetValueFromKey("lang.calendarAppConnector"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\S-1-15-2-3232211935-909325347-210818523-1333736584-3758124246-283266685-1557978965\{D89823BA-7180-4B81-B50C-7E471E6121A3}",
                    "Value", "Deny", LanguageManager.GetValueFromKey("lang.headerCalendar")));


            AddToList(m_antiSpyList,
                new AntiSpyDenyAllowItem(LanguageManager.GetValueFromKey("lang.calendarMailCalendar"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\S-1-15-2-2551677095-2355568638-4209445997-2436930744-3692183382-387691378-1866284433\{D89823BA-7180-4B81-B50C-7E471E6121A3}",
                    "Value", "Deny", LanguageManager.GetValueFromKey("lang.headerCalendar")));


            // The only entry under the message header.
            AddToList(m_antiSpyList,
                new AntiSpyDenyAllowItem(LanguageManager.GetValueFromKey("lang.readSendMessage"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{992AFA70-6F47-4148-B3E9-3003349C1548}", "Value",
                    "Deny", LanguageManager.GetValueFromKey("lang.headerMessage")));




            // The only entry under the radios header.
            AddToList(m_antiSpyList,
                new AntiSpyDenyAllowItem(LanguageManager.GetValueFromKey("lang.useRadio"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{A8804298-2D5F-42E3-9531-9C8C39EB29CE}", "Value",
                    "Deny", LanguageManager.GetValueFromKey("lang.headerRadios")));

            // The subkey is the plain name LooselyCoupled rather than a brace-enclosed name, but
            // it is handled the same way as the others.
            AddToList(m_antiSpyList,
                new AntiSpyDenyAllowItem(LanguageManager.GetValueFromKey("lang.automaticShare"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\LooselyCoupled", "Value",
                    "Deny", LanguageManager.GetValueFromKey("lang.headerOthers")));


            // The brace-enclosed name here is in lower case, unlike most others in this list.
            // Registry key names are not case-sensitive, so the case has no effect on which key is
            // named.
            AddToList(m_antiSpyList,
                new AntiSpyDenyAllowItem(LanguageManager.GetValueFromKey("lang.useCruzerForce"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{6ac27878-a6fa-4155-ba85-f98f491d4f33}", "Value",
                    "Deny", LanguageManager.GetValueFromKey("lang.headerOthers")));

            AddToList(m_antiSpyList,
                new AntiSpyDenyAllowItem(LanguageManager.GetValueFromKey("lang.cruzerForceMicrosoftPhoneCompanion"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\S-1-15-2-1227535392-783678415-19788749-859698564-2515149781-2716591593-3518111838\{6ac27878-a6fa-4155-ba85-f98f491d4f33}",
                    "Value", "Deny", LanguageManager.GetValueFromKey("lang.headerOthers")));


            // Passes true as the fourth argument and false as the last, and it is filed under the
            // Windows and Cortana header instead of General.
            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.wcEnableCortanaGlobally"),
                    @"SOFTWARE\Policies\Microsoft\Windows\Windows Search", "AllowCortana", true,
                    LanguageManager.GetValueFromKey("lang.headerWindowsAndCortana"), 0, 1, false));

            // The path spells out Wow6432Node, the key under which 64-bit Windows holds the 32-bit
            // registry view. That view is chosen by the path itself.
            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.wifiSense"),
                    @"SOFTWARE\Wow6432Node\Microsoft\WcmSvc\wifinetworkmanager\config",
                    "AutoConnectAllowedOEM", false,
                    LanguageManager.GetValueFromKey("lang.headerGeneral"), 0, 1, false));




            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.notifications"),
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\PushNotifications", "ToastEnabled", false,
                    LanguageManager.GetValueFromKey("lang.headerGeneral"), 0, 1, true));

            // Shares the Policies AppCompat key with the inventory and steps-recorder entries
            // below. Each of the three uses a different value name.
            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.wcMicrosoftApplicationTelemetry"),
                    @"SOFTWARE\Policies\Microsoft\Windows\AppCompat", "AITEnable", true,
                    LanguageManager.GetValueFromKey("lang.headerWindowsAndCortana"), 0, 1, false));

            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.automaticDriverUpdate"),
                    @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\DriverSearching", "SearchOrderConfig",
                    false, LanguageManager.GetValueFromKey("lang.headerGeneral"), 0, 1, false));

            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.biometrics"),
                    @"SOFTWARE\Policies\Microsoft\Biometrics", "Enabled", false,
                    LanguageManager.GetValueFromKey("lang.headerGeneral"), 0, 1, false));

            // From here through the steps-recorder entry, most standalone policy entries pass 1
            // then 0. The biometrics entry just above passes 0 then 1.
            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.lockScreenCamera"),
                    @"SOFTWARE\Policies\Microsoft\Windows\Personalization", "NoLockScreenCamera", false,
                    LanguageManager.GetValueFromKey("lang.headerOthers"), 1, 0, false));

            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.handwritingDataSharing"),
                    @"SOFTWARE\Policies\Microsoft\Windows\TabletPC", "PreventHandwritingDataSharing", false,
                    LanguageManager.GetValueFromKey("lang.headerOthers"), 1, 0, false));

            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.wcDisableMicrosoftInventory"),
                    @"SOFTWARE\Policies\Microsoft\Windows\AppCompat", "DisableInventory", true,
                    LanguageManager.GetValueFromKey("lang.headerWindowsAndCortana"), 1, 0, false));

            // Filed under the location header, so it is listed with the location group added near
            // the top.
            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.disableGlobalLocationFeature"),
                    @"SOFTWARE\Policies\Microsoft\Windows\LocationAndSensors", "DisableLocation", false,
                    LanguageManager.GetValueFromKey("lang.headerLocation"), 1, 0, false));


            // Children of the only group that passes true as its third argument; every other group
            // passes false. Both children also pass true, then 1 then 0.
            items = new List<IAntiSpyItem>();
            AddToList(items, new AntiSpyIntItem("Disable Feature #1",
                @"SOFTWARE\Policies\Microsoft\Windows\OneDrive", "DisableFileSyncNGSC",
                true, LanguageManager.GetValueFromKey("lang.headerOthers"), 1, 0, false));

            // The path is rooted at System rather than SOFTWARE, the only entry here that is.
            AddToList(items, new AntiSpyIntItem("Disable Feature #2",
                @"System\CurrentControlSet\Control\Storage\EnabledDenyGP",
                "DenyAllGPState", true, LanguageManager.GetValueFromKey("lang.headerOthers"), 1, 0, false));
            AddToList(m_antiSpyList,
                (new AntiSpyGroupItem(
                    LanguageManager.GetValueFromKey("lang.disableMicrosoftOneDrive"), items, true,
                    LanguageManager.GetValueFromKey("lang.headerOthers"))));
            // Shares its key with the global location entry above but uses the value name
            // DisableSensors.
            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.disableSensors"),
                    @"SOFTWARE\Policies\Microsoft\Windows\LocationAndSensors", "DisableSensors", false,
                    LanguageManager.GetValueFromKey("lang.headerOthers"), 1, 0, false));

            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.disableStepsRecorder"),
                    @"SOFTWARE\Policies\Microsoft\Windows\AppCompat", "DisableUAR", false,
                    LanguageManager.GetValueFromKey("lang.headerOthers"), 1, 0, false));

            // Passes 0 then 1, unlike the 1 then 0 used by the policy entries just before it.
            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.improvementProgram"),
                    @"SOFTWARE\Policies\Microsoft\SQMClient\Windows", "CEIPEnable", false,
                    LanguageManager.GetValueFromKey("lang.headerOthers"), 0, 1, false));


            // Children of the update-sharing group. They are the only entries to pass 0 then 3
            // instead of a 0/1 pair.
            items = new List<IAntiSpyItem>();
            AddToList(items, new AntiSpyIntItem("Disable Feature #1",
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeliveryOptimization",
                "SystemSettingsDownloadMode", true,
                LanguageManager.GetValueFromKey("lang.headerOthers"), 0, 3, true));

            // Uses the same value name as the next child. The two differ in their key path, one
            // under Wow6432Node and one under Policies.
            AddToList(items,
                new AntiSpyIntItem("Disable Feature #2",
                    @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\DeliveryOptimization\Config",
                    "DODownloadMode",
                    true, LanguageManager.GetValueFromKey("lang.headerOthers"), 0, 3, false));

            AddToList(items, new AntiSpyIntItem("Disable Feature #3",
                @"SOFTWARE\Policies\Microsoft\Windows\CurrentVersion\DeliveryOptimization\Config",
                "DODownloadMode",
                true, LanguageManager.GetValueFromKey("lang.headerOthers"), 0, 3, false));

            // Dropped as a whole if the group's own IsOk is false, even when some of its children
            // were kept in items.
            AddToList(m_antiSpyList,
                (new AntiSpyGroupItem(
                    LanguageManager.GetValueFromKey("lang.windowsUpdateSharing"), items, false,
                    LanguageManager.GetValueFromKey("lang.headerOthers"))));


            // A single long key path under Software\Classes. The segment naming the app container
            // is passed exactly as shown.
            AddToList(m_antiSpyList,
                new AntiSpyIntItem(LanguageManager.GetValueFromKey("lang.enableMicrosoftEdge"),
                    @"Software\Classes\Local Settings\Software\Microsoft\Windows\CurrentVersion\AppContainer\Storage\microsoft.microsoftedge_8wekyb3d8bbwe\MicrosoftEdge\Main", "DoNotTrack",
                    false,
                    LanguageManager.GetValueFromKey("lang.headerOthers"), 0, 1, true));

            // From here to the end, four groups share one layout: two children labelled "1" and
            // "2" on the same Global key with "Deny" and an empty header, the second passing an
            // extra false.
            items = new List<IAntiSpyItem>();
            AddToList(items, new AntiSpyDenyAllowItem("1",
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{2297E4E2-5DBE-466D-A12B-0F8286F0D9CA}",
                "Value",
                "Deny", ""));

            AddToList(items, new AntiSpyDenyAllowItem("2",
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{2297E4E2-5DBE-466D-A12B-0F8286F0D9CA}",
                "Value", "Deny", "", false));




            // Built from whatever survived the two AddToList calls above. If neither survived, the
            // group receives an empty list.
            AddToList(m_antiSpyList,
                (new AntiSpyGroupItem(
                    LanguageManager.GetValueFromKey("lang.diagnosticData"), items, false,
                    LanguageManager.GetValueFromKey("lang.headerGeneral"))));
            // Same two-child layout as the diagnostic-data group, using a different brace-enclosed
            // name.
            items = new List<IAntiSpyItem>();
            AddToList(items, new AntiSpyDenyAllowItem("1",
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{9231CB4C-BF57-4AF3-8C55-FDA7BFCC04C5}",
                "Value",
                "Deny", ""));

            AddToList(items, new AntiSpyDenyAllowItem("2",
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{9231CB4C-BF57-4AF3-8C55-FDA7BFCC04C5}",
                "Value", "Deny", "", false));




            AddToList(m_antiSpyList,
                (new AntiSpyGroupItem(
                    LanguageManager.GetValueFromKey("lang.emailAccess"), items, false,
                    LanguageManager.GetValueFromKey("lang.headerGeneral"))));

            // Same layout again, for the notification access group.
            items = new List<IAntiSpyItem>();
            AddToList(items, new AntiSpyDenyAllowItem("1",
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{52079E78-A92B-413F-B213-E8FE35712E72}",
                "Value",
                "Deny", ""));

            AddToList(items, new AntiSpyDenyAllowItem("2",
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{52079E78-A92B-413F-B213-E8FE35712E72}",
                "Value", "Deny", "", false));




            AddToList(m_antiSpyList,
                (new AntiSpyGroupItem(
                    LanguageManager.GetValueFromKey("lang.notificationAccess"), items, false,
                    LanguageManager.GetValueFromKey("lang.headerGeneral"))));
            // Same layout again, for the task access group.
            items = new List<IAntiSpyItem>();
            AddToList(items, new AntiSpyDenyAllowItem("1",
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{E390DF20-07DF-446D-B962-F5C953062741}",
                "Value",
                "Deny", ""));

            AddToList(items, new AntiSpyDenyAllowItem("2",
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{E390DF20-07DF-446D-B962-F5C953062741}",
                "Value", "Deny", "", false));




            AddToList(m_antiSpyList,
                (new AntiSpyGroupItem(
                    LanguageManager.GetValueFromKey("lang.taskAccess"), items, false,
                    LanguageManager.GetValueFromKey("lang.headerGeneral"))));

            // This GUID also appears on the per-app contacts entries above. This
            // pair covers the Global key for the same capability.
            items = new List<IAntiSpyItem>();
            // First child of the Global contacts pair. It uses the five-argument form, with no
            // trailing boolean.
            AddToList(items, new AntiSpyDenyAllowItem("1",
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{7D7E8402-7C54-4821-A34E-AEEFD62DED93}",
                "Value",
                "Deny", ""));

            AddToList(items, new AntiSpyDenyAllowItem("2",
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\DeviceAccess\Global\{7D7E8402-7C54-4821-A34E-AEEFD62DED93}",
                "Value", "Deny", "", false));




            // Last entry added, so it ends up at the end of AntiSpyList if it passes IsOk.
            AddToList(m_antiSpyList,
                (new AntiSpyGroupItem(
                    LanguageManager.GetValueFromKey("lang.contactsAccess"), items, false,
                    LanguageManager.GetValueFromKey("lang.headerGeneral"))));
        }

        /// <summary>
        /// Used for the temporary child lists that are handed to groups. An item whose IsOk is
        /// false is left out with no error, so a group can end up with fewer children than were
        /// built. Every call here passes a newly constructed item, so item is never null.
        /// </summary>
        private void AddToList(List<IAntiSpyItem> list, IAntiSpyItem item)
        {
            // IsOk is read once, here, while the list is being built. Nothing in this class reads
            // it again, so later changes to the result do not add or remove entries.
            if (item.IsOk)
                list.Add(item);
        }

        /// <summary>
        /// Used for the top-level collection. It applies the same IsOk rule as the List overload,
        /// and each Add raises CollectionChanged on the ObservableCollection.
        /// </summary>
        private void AddToList(ObservableCollection<IAntiSpyItem> list, IAntiSpyItem item)
        {
            // A group is tested here like any other item. If its IsOk is false, the whole group
            // and its children are left out.
            if (item.IsOk)
                list.Add(item);
        }
    }
}
