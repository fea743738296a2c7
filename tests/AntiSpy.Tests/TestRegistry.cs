using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using Xunit;

// The tests share Mono's registry and LanguageManager's static table, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AntiSpy.Tests
{
    /// <summary>
    /// Sets up registry keys for one test and, on Dispose, removes each from the first part of its
    /// path that was not there before.
    /// </summary>
    internal sealed class TestRegistry : IDisposable
    {
        private readonly List<KeyValuePair<RegistryKey, string>> m_created = new List<KeyValuePair<RegistryKey, string>>();

        private static RegistryKey Hive(bool isHkcu)
        {
            return isHkcu ? Registry.CurrentUser : Registry.LocalMachine;
        }

        /// <summary>
        /// Remembers the first missing part of the path, for a key that the code under test creates.
        /// </summary>
        public void Track(bool isHkcu, string path)
        {
            var parts = path.Split('\\');
            for (int i = 1; i <= parts.Length; i++)
            {
                var subPath = string.Join("\\", parts, 0, i);
                if (Hive(isHkcu).OpenSubKey(subPath) == null)
                {
                    m_created.Add(new KeyValuePair<RegistryKey, string>(Hive(isHkcu), subPath));
                    return;
                }
            }
        }

        /// <summary>
        /// Creates the key and, unless value is null, sets valueName to it.
        /// </summary>
        public void Set(bool isHkcu, string path, string valueName, object value)
        {
            this.Track(isHkcu, path);
            var key = Hive(isHkcu).CreateSubKey(path);
            if (value != null)
                key.SetValue(valueName, value);
        }

        public object Get(bool isHkcu, string path, string valueName)
        {
            return Hive(isHkcu).OpenSubKey(path).GetValue(valueName);
        }

        /// <summary>
        /// The value as Mono's HKCU store on disk holds it, or null: Mono writes a key's values
        /// there when the key is closed, so a key left open keeps a new value in memory only.
        /// </summary>
        public string Stored(string path, string valueName)
        {
            var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".mono", "registry", "CurrentUser",
                path.ToLower().Replace('\\', Path.DirectorySeparatorChar), "values.xml");
            if (!File.Exists(file))
                return null;
            var value = XDocument.Load(file).Root.Elements("value").FirstOrDefault(element => (string)element.Attribute("name") == valueName);
            return value == null ? null : value.Value;
        }

        public void Dispose()
        {
            for (int i = m_created.Count - 1; i >= 0; i--)
                m_created[i].Key.DeleteSubKeyTree(m_created[i].Value, false);
        }
    }
}
