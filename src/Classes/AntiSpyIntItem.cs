using System.ComponentModel;
using AntiSpy.Interfaces;

namespace AntiSpy.Classes
{
    /// <summary>
    /// A setting kept as a number in the registry: one number when it is off, another when it is on.
    /// </summary>
    public class AntiSpyIntItem : IAntiSpyItem, INotifyPropertyChanged
    {
        private readonly string m_sRegistryPath;
        private readonly string m_sValueName;
        private readonly int m_nOffValue;
        private readonly int m_nOnValue;
        private readonly bool m_bIsHkcu;
        private bool m_bValue;

        public event PropertyChangedEventHandler PropertyChanged;

        public AntiSpyIntItem(string displayname, string registryPath, string valueName, bool optimalValue, string category, int offValue, int onValue, bool isHkcu)
        {
            this.Displayname = displayname;
            this.m_sRegistryPath = registryPath;
            this.m_sValueName = valueName;
            this.OptimalValue = optimalValue;
            this.Category = category;
            this.m_nOffValue = offValue;
            this.m_nOnValue = onValue;
            this.m_bIsHkcu = isHkcu;
            this.Load();
        }

        /// <summary>
        /// On when the stored number is not the off number. A new value is written to the registry at once.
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
            // A value that is absent from an existing key reads as on, so the default must not be
            // the off number.
            var nValue = RegistryHelper.GetBoolValue(m_sRegistryPath, m_sValueName, m_nOffValue != 1, m_bIsHkcu);
            this.IsOk = nValue != -1 && RegistryHelper.KeyExists(m_sRegistryPath, m_bIsHkcu);
            m_bValue = nValue != m_nOffValue;
        }

        public void Save()
        {
            RegistryHelper.SetBoolValue(m_sRegistryPath, m_sValueName, m_bValue ? m_nOnValue : m_nOffValue, m_bIsHkcu);
        }
    }
}
