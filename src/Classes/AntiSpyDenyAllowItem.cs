using System.ComponentModel;
using AntiSpy.Interfaces;

namespace AntiSpy.Classes
{
    /// <summary>
    /// A setting kept as a string in the registry: "Allow" when it is on, "Deny" when it is off.
    /// </summary>
    public class AntiSpyDenyAllowItem : IAntiSpyItem, INotifyPropertyChanged
    {
        private readonly string m_sRegistryPath;
        private readonly string m_sValueName;
        private readonly bool m_bIsHkcu;
        private bool m_bValue;

        public event PropertyChangedEventHandler PropertyChanged;

        public AntiSpyDenyAllowItem(string displayname, string registryPath, string valueName, string optimalValue, string category, bool isHkcu = true)
        {
            this.Displayname = displayname;
            this.m_sRegistryPath = registryPath;
            this.m_sValueName = valueName;
            this.OptimalValue = optimalValue == "Allow";
            this.Category = category;
            this.m_bIsHkcu = isHkcu;
            this.Load();
        }

        /// <summary>
        /// On when the registry holds "Allow". A new value is written to the registry at once.
        /// </summary>
        public bool Value
        {
            get { return m_bValue; }
            set
            {
                m_bValue = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Value"));
                this.Save();
            }
        }

        public bool OptimalValue
        {
            get;
            private set;
        }

        public string Displayname
        {
            get;
            private set;
        }

        public string Category
        {
            get;
            private set;
        }

        /// <summary>
        /// False when the key is not on this machine or could not be read.
        /// </summary>
        public bool IsOk
        {
            get;
            set;
        }

        public void Load()
        {
            // A value that is absent from an existing key reads as "Allow".
            var sValue = RegistryHelper.GetDenyAllowValue(m_sRegistryPath, m_sValueName, true, m_bIsHkcu);
            this.IsOk = sValue != null && RegistryHelper.KeyExists(m_sRegistryPath, m_bIsHkcu);
            m_bValue = sValue == "Allow";
        }

        public void Save()
        {
            RegistryHelper.SetDenyAllowValue(m_sRegistryPath, m_sValueName, m_bValue, m_bIsHkcu);
        }
    }
}
