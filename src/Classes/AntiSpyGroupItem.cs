using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using AntiSpy.Interfaces;

namespace AntiSpy.Classes
{
    /// <summary>
    /// One list entry that switches all its children together.
    /// </summary>
    public class AntiSpyGroupItem : IAntiSpyItem, INotifyPropertyChanged
    {
        private readonly List<IAntiSpyItem> m_items;

        public event PropertyChangedEventHandler PropertyChanged;

        public AntiSpyGroupItem(string displayname, List<IAntiSpyItem> items, bool optimalValue, string category)
        {
            this.Displayname = displayname;
            this.m_items = items;
            this.OptimalValue = optimalValue;
            this.Category = category;
            this.Load();
        }

        /// <summary>
        /// On when any child is on; a new value is given to every child, which writes it at once.
        /// </summary>
        public bool Value
        {
            get { return m_items.Any(item => item.Value); }
            set
            {
                foreach (var item in m_items)
                    item.Value = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Value"));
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
        /// True while at least one child passed the manager's filter.
        /// </summary>
        public bool IsOk
        {
            get;
            set;
        }

        public void Load()
        {
            foreach (var item in m_items)
                item.Load();
            this.IsOk = m_items.Count > 0;
        }

        public void Save()
        {
            foreach (var item in m_items)
                item.Save();
        }
    }
}
