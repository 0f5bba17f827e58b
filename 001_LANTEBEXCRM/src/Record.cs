using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace LANTEBEX.CRM
{
    public delegate void PropertyChangingHandler(object sender, PropertyChangingEventArgs e);

    /// <summary>
    /// Raised before a property of a Record takes a new value. A handler may normalise NewValue,
    /// throw to reject the edit, or set RaisePropertyChanged to announce the change.
    /// </summary>
    public class PropertyChangingEventArgs : EventArgs
    {
        public PropertyChangingEventArgs(string propertyName, object oldValue, object newValue)
        {
            PropertyName = propertyName;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public string PropertyName { get; private set; }
        public object OldValue { get; private set; }
        public object NewValue { get; set; }
        public bool RaisePropertyChanged { get; set; }
    }

    /// <summary>
    /// A local copy of one CRM record: its entity name, id and a property per attribute or
    /// relationship. Properties[name] and this[name] are the same store.
    /// </summary>
    public class Record : INotifyPropertyChanged
    {
        readonly RecordProperties properties;

        public Record()
        {
            properties = new RecordProperties(this);
        }

        public string EntityName { get; set; }
        public Guid Id { get; set; }
        public RecordProperties Properties { get { return properties; } }

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
            set { properties[propertyName] = value; }
        }

        public event PropertyChangingHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every set passes PropertyChanging first, even when the value has not changed. Without a
        /// handler the value is stored. A handler that throws rejects the edit; one that returns
        /// without setting RaisePropertyChanged makes it a no-op; otherwise its possibly normalised
        /// value is stored and PropertyChanged follows.
        /// </summary>
        internal void SetProperty(string propertyName, object value)
        {
            if (PropertyChanging != null)
            {
                PropertyChangingEventArgs e = new PropertyChangingEventArgs(propertyName, properties[propertyName], value);
                PropertyChanging(this, e);
                if (!e.RaisePropertyChanged)
                    return;
                value = e.NewValue;
            }
            properties.Store(propertyName, value);
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// The properties of a Record. Add and Clear fill the set without events; setting a value by
    /// name goes through the record's PropertyChanging. A missing name reads as null.
    /// </summary>
    public class RecordProperties : IEnumerable<KeyValuePair<string, object>>
    {
        readonly Record record;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal RecordProperties(Record record)
        {
            this.record = record;
        }

        public object this[string key]
        {
            get
            {
                object value;
                return values.TryGetValue(key, out value) ? value : null;
            }
            set { record.SetProperty(key, value); }
        }

        public void Add(KeyValuePair<string, object> item)
        {
            values.Add(item.Key, item.Value);
        }

        public void Clear()
        {
            values.Clear();
        }

        public bool ContainsKey(string key)
        {
            return values.ContainsKey(key);
        }

        internal void Store(string key, object value)
        {
            values[key] = value;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
