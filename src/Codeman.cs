/*
 * Static strings for version and naming, read elsewhere: ApplicationName fills the
 * %ApplicationName% placeholder in every localized text and is the main window title and restore
 * point description, and WindowsRegistryKey is the current-user key that holds FirstStart.
 */
using System;

namespace AntiSpy
{
    /// <summary>
    /// Codeman/Version informations
    /// </summary>
    public static class Codeman
    {
        public static string ProductNumber = "1004";
        public static string ObjectName = "JalraDex";
        public static string ModuleName = "AntiSpy";

        public static string VersionShort = "1.1.0";
        public static string VersionLong = "1.1.0.1 (1004)";

        /// <summary>
        /// Static initializers run in textual order, so VersionShort and VersionLong must stay
        /// above these copies or the copies would start as null.
        /// </summary>
        public static string UpdateVersionShort = VersionShort;
        public static string DisplayVersionShort = VersionShort;
        public static string DisplayVersionLong = VersionLong;

        public static string WindowsRegistryKey = "Software\\Pelmerel\\Pelmerel AntiSpy for Windows® 10";
        public static string WindowsRegistryKeyNoSoftware = "Pelmerel\\Pelmerel AntiSpy for Windows® 10";

        public static string ApplicationName = "Pelmerel AntiSpy for Windows® 10";
        public static string ApplicationNameNoSpace = "JalraDexforWindows®10";
        public static string ApplicationCompany = "Pelmerel";
        public static string ApplicationCopyright = "Copyright (C) 2008-2017 Pelmerel Technology GmbH Co. KG";
    }
}
