using AntiSpy;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Collections;
using System.Globalization;

namespace AntiSpy.Classes
{
    /// <summary>
    /// Holds one flat key/value table of UI strings for the chosen language; callers must run
    /// CreateDictionary before any lookup or Dictionary is null.
    /// </summary>
    internal static class LanguageManager
    {
        private static string m_sLanguage = string.Empty;

        public static Dictionary<string, string> Dictionary; // <Key, Value>

        public static void SetLanguage(string language)
        {
            m_sLanguage = language;
        }

        public static string GetLanguage()
        {
            return m_sLanguage;
        }

        /// <summary>
        /// Create the dictionary<key,value> base to the current culture.
        /// </summary>
        public static void CreateDictionary()
        {
            // A fresh empty table is set first, so an empty language or a missing resource still
            // leaves lookups returning empty strings rather than throwing.
            Dictionary = new Dictionary<string, string>();
            if (m_sLanguage.Length <= 0)
                return;

            string resourceName = "AntiSpy.Resources.Strings.";
            string sLanguage = m_sLanguage;
            string[] resourceNames = Assembly.GetExecutingAssembly().GetManifestResourceNames();
            // An unknown language falls back to en-US; with neither resource embedded the table
            // stays empty.
            if (!resourceNames.Contains(resourceName + m_sLanguage + ".resources"))
            {
                sLanguage = "en-US";
                if (!resourceNames.Contains(resourceName + "en-US" + ".resources"))
                    return;
            }
            var rm = new ResourceManager(resourceName + sLanguage, Assembly.GetExecutingAssembly());
            var resourceSet = rm.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
            var rmDefault = new ResourceManager(resourceName + "en-US", Assembly.GetExecutingAssembly());
            var resourceSetDefault = rmDefault.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
            // Keys come from the en-US set, so a key present only in another language is never
            // loaded.
            foreach (DictionaryEntry entry in resourceSetDefault)
            {
                var key = entry.Key.ToString();
                // A key missing from the chosen language uses the en-US text.
                var value = resourceSet.GetString(key) ?? resourceSetDefault.GetString(key);
                if (value != null)
                {
                    // Resources store line breaks as the two characters backslash and n; this
                    // turns them into real newlines.
                    value = value.Replace("\\n", "\n"); // line breaks
                    value = value.Replace("%ApplicationName%", Codeman.ApplicationName);
                    Dictionary.Add(key, value);
                }
            }
        }

        /// <summary>
        /// get the value that was given by the key/string. If no key/string is found -> an empty string is returned
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetValueFromKey(string key)
        {
            // Missing keys yield an empty string, so the UI shows blank text instead of failing.
            if (Dictionary.ContainsKey(key))
                return Dictionary[key];

            return string.Empty;
        }

        /// <summary>
        /// get the key/string that was given by the value. If no value/string is found -> an empty string is returned.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetKeyFromValue(string value)
        {
            // Linear scan; with duplicate values the first key in enumeration order wins.
            if (Dictionary.ContainsValue(value))
                foreach (var pair in Dictionary)
                    if (value.Equals(pair.Value))
                        return pair.Key;
            return string.Empty;
        }
    }
}
