/*
 * Tracks changes to CRM records against one server and caches entity metadata for them. Metadata
 * is loaded through RetrieveEntityMetadata or RetrieveAllEntityMetadata into a static list.
 * AddRecord, UpdateRecord, TrackRecordForUpdate and GetNewRecord look that list up, so the
 * metadata must be cached before they run. Each tracked Record gets a RecordDescriptor holding a
 * state and an Entity that collects pending attribute values. record_PropertyChanging validates
 * each edit against the attribute metadata and copies accepted values into that Entity.
 * SaveChanges or SaveRecord then sends create, update or delete requests through QueryExecutor and
 * resets or drops the descriptors when the server reports success.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LANTEBEX.CRM.OrionService;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Threading;
using System.Windows.Browser;
using AttributeCollection = LANTEBEX.CRM.OrionService.AttributeCollection;


namespace LANTEBEX.CRM
{
    /// <summary>
    /// Callers usually get the shared instance from GetEntityContext. Building one directly also
    /// resets the static metadata list that every instance shares.
    /// </summary>
    public class EntityContext
    {
        /// <summary>
        /// Pairs a display Title with an integer Value. It is the item type of TimezoneSource and
        /// has no behaviour beyond the two properties.
        /// </summary>
        public class timezone
        {
            private string _Title;

            public string Title
            {
                get { return _Title; }
                set { _Title = value; }
            }

            private int _Value;

            public int Value
            {
                get { return _Value; }
                set { _Value = value; }
            }
        }

        /// <summary>
        /// Set only by the constructor. Every QueryExecutor this class creates is built with it,
        /// and GetEntityContext compares it to decide whether the cached instance can be reused.
        /// </summary>
        private Uri _serverUrl;
        /// <summary>
        /// Static, so all instances share one metadata cache keyed by LogicalName. The constructor
        /// replaces it with an empty list, which discards whatever an earlier instance had loaded.
        /// </summary>
        static List<EntityMetadata> entities = new List<EntityMetadata>();
        /// <summary>
        /// Holds one descriptor per tracked Record, found by comparing Record with ==. Lookups use
        /// SingleOrDefault, which throws if two descriptors hold the same record, so every add path
        /// checks for an existing descriptor first.
        /// </summary>
        List<RecordDescriptor> recordDescriptors;


        /// <summary>
        /// Read only by ConvertEntityToRecord. When true, a record that is already tracked is
        /// refilled from the server entity; when false, the tracked record is handed back
        /// unchanged.
        /// </summary>
        private bool _replaceExistingRecordOnRetrive = true;

        public bool ReplaceExistingRecordOnRetrive
        {
            get { return _replaceExistingRecordOnRetrive; }
            set { _replaceExistingRecordOnRetrive = value; }
        }
        /// <summary>
        /// Every method reaches the descriptor list through this property, so assigning a new list
        /// here changes what they all see.
        /// </summary>
        public List<RecordDescriptor> RecordDescriptors
        {
            get { return recordDescriptors; }
            set { recordDescriptors = value; }
        }
        /// <summary>
        /// Static view of the shared metadata cache. Assigning it replaces the list for every
        /// instance.
        /// </summary>
        public static List<EntityMetadata> Entities
        {
            get { return entities; }
            set { entities = value; }
        }
        /// <summary>
        /// A per-instance list whose entries are grouped by the offset text in Title: GMT first,
        /// then the positive offsets ascending, then the negative ones. The entries are not ordered
        /// by Value; for example 84 comes before 92, which comes before 85.
        /// </summary>
        List<timezone> _timezoneSource = new List<timezone>
        {
    new timezone { Title="(GMT) Casablanca", Value=84},
	new timezone { Title=  "(GMT) Coordinated Universal Time", Value=92},
	new timezone { Title=  "(GMT) Greenwich Mean Time : Dublin, Edinburgh, Lisbon, London", Value=85},
	new timezone { Title=  "(GMT) Monrovia, Reykjavik", Value=90},
	new timezone { Title=  "(GMT+01:00) Amsterdam, Berlin, Bern, Rome, Stockholm, Vienna", Value=110},
	new timezone { Title=  "(GMT+01:00) Belgrade, Bratislava, Budapest, Ljubljana, Prague", Value=95},
	new timezone { Title=  "(GMT+01:00) Brussels, Copenhagen, Madrid, Paris", Value=105},
	new timezone { Title=  "(GMT+01:00) Sarajevo, Skopje, Warsaw, Zagreb", Value=100},
	new timezone { Title=  "(GMT+01:00) West Central Africa", Value=113},
	new timezone { Title=  "(GMT+01:00) Windhoek", Value=141},
	new timezone { Title=  "(GMT+02:00) Amman", Value=129},
	new timezone { Title=  "(GMT+02:00) Athens, Bucharest, Istanbul", Value=130},
	new timezone { Title=  "(GMT+02:00) Beirut", Value=131},
	new timezone { Title=  "(GMT+02:00) Cairo", Value=120},
    new timezone { Title=  "(GMT+02:00) Damascus", Value=133},
	new timezone { Title=  "(GMT+02:00) Harare, Pretoria", Value=140},
	new timezone { Title=  "(GMT+02:00) Helsinki, Kyiv, Riga, Sofia, Tallinn, Vilnius", Value=125},
	new timezone { Title=  "(GMT+02:00) Jerusalem", Value=135},
	new timezone { Title=  "(GMT+02:00) Minsk", Value=115},
	new timezone { Title=  "(GMT+03:00) Baghdad", Value=158},
	new timezone { Title=  "(GMT+03:00) Kuwait, Riyadh", Value=150},
	new timezone { Title=  "(GMT+03:00) Moscow, St. Petersburg, Volgograd", Value=145},
	new timezone { Title=  "(GMT+03:00) Nairobi", Value=155},
	new timezone { Title=  "(GMT+03:30) Tehran", Value=160},
	new timezone { Title=  "(GMT+04:00) Abu Dhabi, Muscat", Value=165},
	new timezone { Title=  "(GMT+04:00) Baku", Value=169},
	new timezone { Title=  "(GMT+04:00) Port Louis", Value=172},
	new timezone { Title=  "(GMT+04:00) Tbilisi", Value=173},
	new timezone { Title=  "(GMT+04:00) Yerevan", Value=170},
	new timezone { Title=  "(GMT+04:30) Kabul", Value=175},
	new timezone { Title=  "(GMT+05:00) Ekaterinburg", Value=180},
	new timezone { Title=  "(GMT+05:00) Islamabad, Karachi", Value=184},
	new timezone { Title=  "(GMT+05:00) Tashkent", Value=185},
	new timezone { Title=  "(GMT+05:30) Chennai, Kolkata, Mumbai, New Delhi", Value=190},
	new timezone { Title=  "(GMT+05:30) Sri Jayawardenepura", Value=200},
	new timezone { Title=  "(GMT+05:45) Kathmandu", Value=193},
	new timezone { Title=  "(GMT+06:00) Astana", Value=195},
	new timezone { Title=  "(GMT+06:00) Dhaka", Value=196},
	new timezone { Title=  "(GMT+06:00) Novosibirsk", Value=201},
	new timezone { Title=  "(GMT+06:30) Yangon (Rangoon)", Value=203},
	new timezone { Title=  "(GMT+07:00) Bangkok, Hanoi, Jakarta", Value=205},
	new timezone { Title=  "(GMT+07:00) Krasnoyarsk", Value=207},
	new timezone { Title=  "(GMT+08:00) Beijing, Chongqing, Hong Kong, Urumqi", Value=210},
	new timezone { Title=  "(GMT+08:00) Irkutsk", Value=227},
	new timezone { Title=  "(GMT+08:00) Kuala Lumpur, Singapore", Value=215},
	new timezone { Title=  "(GMT+08:00) Perth", Value=225},
	new timezone { Title=  "(GMT+08:00) Taipei", Value=220},
	new timezone { Title=  "(GMT+08:00) Ulaanbaatar", Value=228},
	new timezone { Title=  "(GMT+09:00) Osaka, Sapporo, Tokyo", Value=235},
	new timezone { Title=  "(GMT+09:00) Seoul", Value=230},
	new timezone { Title=  "(GMT+09:00) Yakutsk", Value=240},
	new timezone { Title=  "(GMT+09:30) Adelaide", Value=250},
	new timezone { Title=  "(GMT+09:30) Darwin", Value=245},
	new timezone { Title=  "(GMT+10:00) Brisbane", Value=260},
	new timezone { Title=  "(GMT+10:00) Canberra, Melbourne, Sydney", Value=255},
	new timezone { Title=  "(GMT+10:00) Guam, Port Moresby", Value=275},
	new timezone { Title=  "(GMT+10:00) Hobart", Value=265},
	new timezone { Title=  "(GMT+10:00) Vladivostok", Value=270},
	new timezone { Title=  "(GMT+11:00) Magadan", Value=281},
	new timezone { Title=  "(GMT+11:00) Solomon Is., New Caledonia", Value=280},
	new timezone { Title=  "(GMT+12:00) Auckland, Wellington", Value=290},
	new timezone { Title=  "(GMT+12:00) Coordinated Universal Time+12", Value=284},
	new timezone { Title=  "(GMT+12:00) Fiji", Value=285},
	new timezone { Title=  "(GMT+12:00) Petropavlovsk-Kamchatsky - Old", Value=295},
	new timezone { Title=  "(GMT+13:00) Nuku'alofa", Value=300},
	new timezone { Title=  "(GMT-01:00) Azores", Value=80},
	new timezone { Title=  "(GMT-01:00) Cape Verde Is.", Value=83},
	new timezone { Title=  "(GMT-02:00) Coordinated Universal Time-02", Value=76},
	new timezone { Title=  "(GMT-02:00) Mid-Atlantic", Value=75},
	new timezone { Title=  "(GMT-03:00) Brasilia", Value=65},
	new timezone { Title=  "(GMT-03:00) Buenos Aires", Value=69},
	new timezone { Title=  "(GMT-03:00) Cayenne, Fortaleza", Value=70},
	new timezone { Title=  "(GMT-03:00) Greenland", Value=73},
	new timezone { Title=  "(GMT-03:00) Montevideo", Value=74},
	new timezone { Title=  "(GMT-03:30) Newfoundland", Value=60},
	new timezone { Title=  "(GMT-04:00) Asuncion", Value=59},
	new timezone { Title=  "(GMT-04:00) Atlantic Time (Canada)", Value=50},
	new timezone { Title=  "(GMT-04:00) Cuiaba", Value=58},
	new timezone { Title=  "(GMT-04:00) Georgetown, La Paz, San Juan", Value=55},
	new timezone { Title=  "(GMT-04:00) Santiago", Value=56},
	new timezone { Title=  "(GMT-04:30) Caracas", Value=47},
	new timezone { Title=  "(GMT-05:00) Bogota, Lima, Quito", Value=45},
	new timezone { Title=  "(GMT-05:00) Eastern Time (US & Canada)", Value=35},
	new timezone { Title=  "(GMT-05:00) Indiana (East)", Value=40},
	new timezone { Title=  "(GMT-06:00) Central America", Value=33},
	new timezone { Title=  "(GMT-06:00) Central Time (US & Canada)", Value=20},
	new timezone { Title=  "(GMT-06:00) Guadalajara, Mexico City, Monterrey", Value=29},
	new timezone { Title=  "(GMT-06:00) Saskatchewan", Value=25},
	new timezone { Title=  "(GMT-07:00) Arizona", Value=15},
	new timezone { Title=  "(GMT-07:00) Chihuahua, La Paz, Mazatlan", Value=12},
	new timezone { Title=  "(GMT-07:00) Mountain Time (US & Canada)", Value=10},
	new timezone { Title=  "(GMT-08:00) Baja California", Value=5},
	new timezone { Title=  "(GMT-08:00) Pacific Time (US & Canada)", Value=4},
	new timezone { Title=  "(GMT-09:00) Alaska", Value=3},
	new timezone { Title=  "(GMT-10:00) Hawaii", Value=2},
    new timezone { Title=  "(GMT-11:00) Coordinated Universal Time-11", Value=6},
	new timezone { Title=  "(GMT-11:00) Samoa", Value=1},
	new timezone { Title=  "(GMT-12:00) International Date Line West", Value=0}
         };

        /// <summary>
        /// Returns the instance list itself, so changes made by a caller are visible to every later
        /// reader.
        /// </summary>
        public List<timezone> TimezoneSource
        {
            get { return _timezoneSource; }
            set { _timezoneSource = value; }
        }


        /// <summary>
        /// Besides storing the URL, clearing the static entities list means metadata must be
        /// fetched again after any new context is built.
        /// </summary>
        public EntityContext(Uri ServerUrl)
        {
            _serverUrl = ServerUrl;
            entities = new List<EntityMetadata>();
            trackedCollection = new List<IRecordCollection>();
            recordDescriptors = new List<RecordDescriptor>();
        }

        /// <summary>
        /// Holds the single instance handed out by GetEntityContext. It is replaced whenever a
        /// different server URL is requested.
        /// </summary>
        static EntityContext context;
        /// <summary>
        /// Reuses the cached context while the URL matches; Uri's != compares values, not
        /// references. Two calls with equal Uri values therefore get the same instance. A different
        /// URL builds a new context, which also empties the shared metadata cache and leaves the
        /// old descriptors behind.
        /// </summary>
        public static EntityContext GetEntityContext(Uri ServerUrl)
        {
            if (context == null || context._serverUrl != ServerUrl)
                context = new EntityContext(ServerUrl);

            return context;
        }
        /// <summary>
        /// Created empty by the constructor. The only code that reads it is the Contains check in
        /// TrackCollection.
        /// </summary>
        List<IRecordCollection> trackedCollection;
        /// <summary>
        /// Subscribes to the collection's change notifications unless the collection is already in
        /// trackedCollection. From then on, adds and removes in the collection flow into AddRecord
        /// and DeleteRecord.
        /// </summary>
        internal void TrackCollection(IRecordCollection Collection)
        {
            if (!trackedCollection.Contains(Collection))
                Collection.CollectionChanged += new NotifyCollectionChangedEventHandler(Collection_CollectionChanged);
        }

        /// <summary>
        /// Mirrors collection edits into the descriptor list. Any action other than Add or Remove,
        /// such as Replace or Reset, is ignored.
        /// </summary>
        void Collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Record rec;
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Reads the first added item. The as cast gives null if that item is not a Record.
                rec = e.NewItems[0] as Record;
                AddRecord(rec);
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // The first removed item goes to DeleteRecord. A removed Record with no descriptor
                // is ignored there.
                rec = e.OldItems[0] as Record;
                DeleteRecord(rec);
            }
        }

        /// <summary>
        /// Does nothing for a record that already has a descriptor. Otherwise it snapshots the
        /// record's current values into a new Entity and marks it Added, so the next save creates
        /// it.
        /// </summary>
        public void AddRecord(Record record)
        {
            RecordDescriptor rd = RecordDescriptors.SingleOrDefault(dr => dr.Record == record);
            if (rd == null)
            {
                Entity entity = new Entity();
                entity.LogicalName = record.EntityName;
                // The record's Id is copied only when the freshly built Entity has no Id of its
                // own.
                if (entity.Id == Guid.Empty)
                    entity.Id = record.Id;
                entity.Attributes = new AttributeCollection();
                // The entity's metadata must already be cached; the loop below reads its
                // Attributes.
                var entityMetadata = Entities.FirstOrDefault(en => en.LogicalName == record.EntityName);
                // Only keys that match attribute metadata and have a non-null value are copied.
                // For example, a record holding name "A", a null parentid and a relationship
                // collection sends only name. Relationship collections are never copied because
                // they have no attribute metadata.
                foreach (var rec in record.Properties)
                {
                    var aMetadata = entityMetadata.Attributes.FirstOrDefault(a => a.LogicalName == rec.Key);
                    if (aMetadata != null && rec.Value != null)
                        entity.Attributes.Add(new OrionService.KeyValuePair<string, object>(rec.Key, rec.Value));
                }
                RecordDescriptor newRd = new RecordDescriptor();
                newRd.RecordState = RecordState.Added;
                newRd.Entity = entity;
                newRd.Record = record;
                RecordDescriptors.Add(newRd);
                // From here on, every edit to the record passes through record_PropertyChanging,
                // which validates it and writes it into this descriptor's Entity.
                record.PropertyChanging += new PropertyChangingHandler(record_PropertyChanging);
            }
        }

        /// <summary>
        /// For an untracked record, builds an Added descriptor much as AddRecord does. For a
        /// tracked one, an Added state is kept and any other state (UnChanged, Updated or Deleted)
        /// becomes Updated.
        /// </summary>
        public void UpdateRecord(Record rec)
        {
            RecordDescriptor rd = RecordDescriptors.SingleOrDefault(r => r.Record == rec);
            if (rd == null)
            {
                Entity entity = new Entity();
                entity.LogicalName = rec.EntityName;
                // Unlike AddRecord, the Id is copied whether or not it is empty.
                entity.Id = rec.Id;
                entity.Attributes = new AttributeCollection();

                var entityMetadata = Entities.FirstOrDefault(en => en.LogicalName == rec.EntityName);

                foreach (var record in rec.Properties)
                {
                    var aMetadata = entityMetadata.Attributes.FirstOrDefault(a => a.LogicalName == record.Key);
                    // Unlike AddRecord, attributes whose value is null are copied too, so the
                    // request would also send them as null.
                    if (aMetadata != null)
                        entity.Attributes.Add(new OrionService.KeyValuePair<string, object>(record.Key, record.Value));
                }
                RecordDescriptor newRd = new RecordDescriptor();
                // The new descriptor is marked Added, so a later save sends a create request, not
                // an update.
                newRd.RecordState = RecordState.Added;
                newRd.Entity = entity;
                newRd.Record = rec;
                RecordDescriptors.Add(newRd);
                rec.PropertyChanging += new PropertyChangingHandler(record_PropertyChanging);
            }
            else
            {
                // Keeping Added ensures that a record not yet created on the server is still
                // created, and its pending values go with the create.
                if (rd != null && rd.RecordState == RecordState.Added)
                {
                    return;
                }
                rd.RecordState = RecordState.Updated;
            }
        }

        /// <summary>
        /// Starts tracking a record that already exists on the server. Its descriptor is Updated
        /// with no attributes, so only edits made after this call are sent. For a record that is
        /// already tracked, this drops its pending values but keeps its state.
        /// </summary>
        public void TrackRecordForUpdate(Record rec)
        {
            RecordDescriptor rd = RecordDescriptors.SingleOrDefault(r => r.Record == rec);
            if (rd == null)
            {
                // The handler must be attached before the caller edits the record; edits made
                // earlier are never collected.
                rec.PropertyChanging += new PropertyChangingHandler(record_PropertyChanging);
                RecordDescriptor newRd = new RecordDescriptor();
                newRd.RecordState = RecordState.Updated;
                newRd.Entity = new Entity()
                {
                    Attributes = new AttributeCollection(),
                    LogicalName = rec.EntityName,
                    Id = rec.Id
                };
                newRd.Record = rec;
                RecordDescriptors.Add(newRd);
            }
            else
            {
                rd.Entity.Attributes.Clear();
            }
        }

        /// <summary>
        /// Untracked records are ignored. An Added record is simply dropped, since it was never
        /// sent to the server. Any other state becomes Deleted; the next save sends a delete and
        /// removes the descriptor when it succeeds.
        /// </summary>
        public void DeleteRecord(Record rec)
        {
            var rd = RecordDescriptors.SingleOrDefault(r => r.Record == rec);
            if (rd == null)
                return;
            if (rd != null && rd.RecordState == RecordState.Added)
                RecordDescriptors.Remove(rd);
            else
                rd.RecordState = RecordState.Deleted;
        }

        /// <summary>
        /// Runs before a tracked record's property changes. It normalises e.NewValue to the type
        /// the attribute needs, throws an Exception with a user-facing message when the value is
        /// invalid, and returns early when the value is unchanged, before RaisePropertyChanged is
        /// set. A value that gets past all the checks is recorded in the record's descriptor.
        /// </summary>
        void record_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            Record rec = sender as Record;

            // The entity metadata has to be cached; its Attributes list is read on the next line.
            EntityMetadata entityMetadata = Entities.FirstOrDefault(en => en.LogicalName == rec.EntityName);
            AttributeMetadata attrMetadata = entityMetadata.Attributes.FirstOrDefault(a => a.LogicalName == e.PropertyName);
            // A property with no attribute metadata, such as a relationship collection, is let
            // through without validation and without being recorded for saving.
            if (attrMetadata == null)
            {
                e.RaisePropertyChanged = true;
                return;
            }

            // An integer may arrive as a string, an int or any other object with a numeric text
            // form. It must parse and lie within MinValue..MaxValue. With a range of 0..100, "42"
            // becomes the int 42, while "abc" and 150 both throw. Null or empty clears the value.
            if (attrMetadata is IntegerAttributeMetadata)
            {
                //Convert to IntegerAttributeMetadata
                IntegerAttributeMetadata iamd = attrMetadata as IntegerAttributeMetadata;
                if (e.NewValue != null && e.NewValue != "")
                {
                    int val = 0;
                    if (e.NewValue is string)
                    {
                        if (!int.TryParse(e.NewValue.ToString(), out val))
                            throw new Exception("Value Must be a interger with the range Min value: " + iamd.MinValue + " Max value: " + iamd.MaxValue);
                    }
                    else if (e.NewValue is int)
                    {
                        val = (int)e.NewValue;
                    }
                    else
                    {
                        if (!int.TryParse(e.NewValue.ToString(), out val))
                            throw new Exception("Value Must be a interger with the range Min value: " + iamd.MinValue + " Max value: " + iamd.MaxValue);
                    }
                    if (val <= iamd.MaxValue && val >= iamd.MinValue)
                        e.NewValue = val;
                    else
                        throw new Exception("Value Must be a interger with the range Min value: " + iamd.MinValue + " Max value: " + iamd.MaxValue);
                }
                else
                {
                    e.NewValue = null;
                }
                // Compares the two values as ints. If either cast fails, for example because the
                // old value is not an int, the exception is swallowed and the change goes on to be
                // recorded.
                if (e.NewValue != null && e.OldValue != null)
                {
                    try
                    {
                        if ((int)e.NewValue == (int)e.OldValue)
                            return;
                    }
                    catch { }
                }
                // Catches the case where both values are null; the change is then dropped.
                if (e.NewValue == e.OldValue)
                    return;
            }
            else if (attrMetadata is PicklistAttributeMetadata)
            {
                // When both values are present, an int is wrapped in an OptionSetValue, and two
                // options with equal Value count as no change. A failed cast falls through and the
                // value is recorded.
                if (e.NewValue != null && e.OldValue != null)
                {
                    try
                    {
                        if (e.NewValue is int)
                        {
                            e.NewValue = new OptionSetValue() { Value = (int)e.NewValue };
                        }
                        if (((OptionSetValue)e.NewValue).Value == ((OptionSetValue)e.OldValue).Value)
                            return;
                    }
                    catch { }
                }
            }
            else if (attrMetadata is StringAttributeMetadata)
            {
                // An empty string is turned into null, so clearing a text field sends null rather
                // than "".
                if (e.NewValue != null && e.NewValue.ToString() == string.Empty)
                    e.NewValue = null;
                StringAttributeMetadata samd = attrMetadata as StringAttributeMetadata;

                // With MaxLength 5, "abcdef" (6 characters) throws; "abcde" passes.
                if (e.NewValue != null && e.NewValue.ToString().Length > samd.MaxLength)
                {
                    throw new Exception("Value should not exceed Max length of:" + samd.MaxLength);
                }
                // A non-empty value must match the case-insensitive email pattern when the
                // attribute format is Email; otherwise an exception is thrown.
                if (e.NewValue != null && e.NewValue.ToString() != "" && samd.Format == StringFormat.Email)
                {
                    string emailAddress = e.NewValue.ToString();

                    if (System.Text.RegularExpressions.Regex.IsMatch(e.NewValue.ToString(), @"^(?(\"")(\""[^\""]+?\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9]{2,17}))$", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                    {

                    }
                    else
                    {
                        throw new Exception("enter valid Email");
                    }
                }
                // When the attribute format is Url, IsValidUrl decides. It checks only how the
                // text begins.
                if (e.NewValue != null && e.NewValue.ToString() != "" && samd.Format == StringFormat.Url)
                {
                    if (IsValidUrl(e.NewValue.ToString()))
                    {

                    }
                    else
                    {
                        throw new Exception("enter valid Url");
                    }
                }

                // Equal strings count as no change. The try block absorbs a failed cast, for
                // example when the old value is not a string.
                if (e.NewValue != null && e.OldValue != null)
                {
                    try
                    {
                        if ((string)e.NewValue == (string)e.OldValue)
                            return;
                    }
                    catch { }
                }
                if (e.NewValue == e.OldValue)
                    return;

            }
            else if (attrMetadata is BooleanAttributeMetadata)
            {
                try
                {
                    // Accepts a bool or text that bool.Parse reads, in any letter case. For
                    // example true becomes "True" and then true again, and "FALSE" becomes false.
                    // A null value makes ToString throw, which lands in the catch below.
                    e.NewValue = bool.Parse(e.NewValue.ToString());
                }
                catch
                {
                    // Null, or an unparseable string including an empty one, clears the value. Any
                    // other non-bool type is rejected.
                    if (e.NewValue == null || e.NewValue is string)
                        e.NewValue = null;
                    else
                        throw new Exception("Value should be either true or false");
                }
                // Equal bools end processing here, so a repeated true is not recorded again.
                if (e.NewValue != null && e.OldValue != null)
                {
                    try
                    {
                        if ((bool)e.NewValue == (bool)e.OldValue)
                            return;
                    }
                    catch { }

                }
                if (e.NewValue == e.OldValue)
                    return;
            }
            else if (attrMetadata is MemoAttributeMetadata)
            {

                // Memo values only get a length check. Unlike the string branch, an empty string
                // is kept as "" rather than turned into null.
                MemoAttributeMetadata samd = attrMetadata as MemoAttributeMetadata;

                if (e.NewValue != null && e.NewValue.ToString().Length > samd.MaxLength)
                {
                    throw new Exception("Value should not exceed Max length of:" + samd.MaxLength);
                }


                if (e.NewValue != null && e.OldValue != null)
                {
                    try
                    {
                        if ((string)e.NewValue == (string)e.OldValue)
                            return;
                    }
                    catch { }
                }
                if (e.NewValue == e.OldValue)
                    return;

            }
            else if (attrMetadata is DecimalAttributeMetadata)
            {
                // Decimal values are parsed from their text with the current culture unless they
                // are already decimal, then checked against MinValue..MaxValue. With a range of
                // 0..10, "3.5" becomes 3.5m and "12" throws. Null or empty clears the value.
                DecimalAttributeMetadata iamd = attrMetadata as DecimalAttributeMetadata;
                if (e.NewValue != null && e.NewValue != "")
                {
                    decimal val = 0;
                    if (e.NewValue is decimal)
                    {
                        val = (decimal)e.NewValue;
                    }
                    else
                    {
                        if (decimal.TryParse(e.NewValue.ToString(), out val))
                            e.NewValue = val;
                        else
                            throw new Exception("please enter a decimal value with in the range" + iamd.MinValue + "and" + iamd.MaxValue);
                    }
                    if (val <= iamd.MaxValue && val >= iamd.MinValue)
                    {
                        e.NewValue = val;
                    }
                    else
                        throw new Exception("please enter values between" + iamd.MinValue + "and" + iamd.MaxValue);
                }
                else
                {
                    e.NewValue = null;
                }

                if (e.NewValue != null && e.OldValue != null)
                {
                    try
                    {
                        if ((decimal)e.NewValue == (decimal)e.OldValue)
                            return;
                    }
                    catch { }
                }
                if (e.NewValue == e.OldValue)
                    return;
            }
            else if (attrMetadata is DoubleAttributeMetadata)
            {
                // Like the integer branch, but the value is parsed as a double and compared with
                // the metadata bounds after they are cast to double. Null or empty clears the
                // value.
                DoubleAttributeMetadata iamd = attrMetadata as DoubleAttributeMetadata;
                if (e.NewValue != null && e.NewValue != "")
                {
                    double val = 0;
                    if (e.NewValue is string)
                    {
                        if (!double.TryParse(e.NewValue.ToString(), out val))
                            throw new Exception("Value Must be a interger with the range Min value: " + iamd.MinValue + " Max value: " + iamd.MaxValue);
                    }
                    else if (e.NewValue is double)
                    {
                        val = (double)e.NewValue;
                    }
                    else
                    {

                        if (!double.TryParse(e.NewValue.ToString(), out val))
                            throw new Exception("Value Must be a interger with the range Min value: " + iamd.MinValue + " Max value: " + iamd.MaxValue);
                    }
                    if (val <= (double)iamd.MaxValue && val >= (double)iamd.MinValue)
                        e.NewValue = val;
                    else
                        throw new Exception("Please enter value between" + iamd.MinValue + "and" + iamd.MaxValue);
                }
                else
                {
                    e.NewValue = null;
                } if (e.NewValue != null && e.OldValue != null)
                {
                    try
                    {
                        // Exact double equality decides whether the edit counts as no change.
                        if ((double)e.NewValue == (double)e.OldValue)
                            return;
                    }
                    catch { }
                }
                if (e.NewValue == e.OldValue)
                    return;
            }
            else if (attrMetadata is MoneyAttributeMetadata)
            {
                // A Money value keeps its Value, and anything else is parsed as a decimal. The
                // result is range-checked and always stored as a fresh Money. For example, "25"
                // becomes Money { Value = 25 }. Null or empty clears the value.
                MoneyAttributeMetadata iamd = attrMetadata as MoneyAttributeMetadata;
                if (e.NewValue != null && e.NewValue != "")
                {
                    decimal val = 0;
                    if (e.NewValue is Money)
                    {
                        val = ((Money)e.NewValue).Value;
                    }
                    else
                    {
                        if (decimal.TryParse(e.NewValue.ToString(), out val))
                            e.NewValue = new Money { Value = val };
                        else
                            throw new Exception("Please enter money value with in the range" + iamd.MinValue + "and" + iamd.MaxValue);
                    }
                    if (val <= (decimal)iamd.MaxValue && val >= (decimal)iamd.MinValue)
                    {
                        e.NewValue = new Money { Value = val };
                    }
                    else
                        throw new Exception("Please enter value between" + iamd.MinValue + "and" + iamd.MaxValue);
                }
                else
                {
                    e.NewValue = null;
                }

                if (e.NewValue != null && e.OldValue != null)
                {
                    try
                    {
                        // Two Money objects with equal Value count as unchanged, even when they
                        // are different instances.
                        if (((Money)e.NewValue).Value == ((Money)e.OldValue).Value)
                            return;
                    }
                    catch { }
                }
                if (e.NewValue == e.OldValue)
                    return;
            }
            else if (attrMetadata is DateTimeAttributeMetadata)
            {
                // Text that DateTime.TryParse can read is replaced by the parsed DateTime. A value
                // it cannot read is left as it came in.
                if (e.NewValue != null && e.NewValue != "")
                {
                    try
                    {
                        DateTime dt;
                        if (DateTime.TryParse(e.NewValue.ToString(), out dt))
                        {
                            e.NewValue = DateTime.Parse(e.NewValue.ToString());
                        }


                    }
                    catch (Exception Ex)
                    {
                        // Only the message of a failure is carried into the new exception.
                        throw new Exception(Ex.Message);
                    }
                }
                else
                    e.NewValue = null;

                if (e.NewValue != null && e.OldValue != null)
                {
                    try
                    {
                        // Equal DateTime values end processing here. Unlike the other branches, a
                        // null-to-null change is not caught here and is recorded.
                        if ((DateTime)e.NewValue == (DateTime)e.OldValue)
                            return;
                    }
                    catch { }
                }
            }

            else if (attrMetadata is LookupAttributeMetadata)
            {
                // A lookup accepts only an EntityReference or null; any other value throws. Two
                // references with the same Id count as no change.
                if (e.NewValue is EntityReference || e.NewValue == null)
                { }
                else
                {
                    throw new Exception("Selected value should be an EntityReference");
                }
                if (e.NewValue != null && e.OldValue != null)
                {
                    try
                    {
                        if (((EntityReference)e.NewValue).Id == ((EntityReference)e.OldValue).Id)
                            return;
                    }
                    catch { }

                }
            }

            // Edits to a record without a descriptor are validated and kept on the record but not
            // recorded; AddRecord or UpdateRecord copies them when the record is tracked.
            RecordDescriptor rd = RecordDescriptors.FirstOrDefault(a => a.Record == rec);
            // With a descriptor present, the latest value replaces or adds the property's pending
            // attribute, so only the last edit before a save is sent.
            if (rd != null)
            {
                if (rd.Entity.Attributes.ContainsKey(e.PropertyName))
                {
                    rd.Entity[e.PropertyName] = e.NewValue;
                }
                else
                {
                    rd.Entity.Attributes.Add(new OrionService.KeyValuePair<string, object>(e.PropertyName, e.NewValue));
                }

                // Only UnChanged moves to Updated. Added stays Added so the value goes out with
                // the create request, and Deleted stays Deleted.
                if (rd.RecordState == RecordState.UnChanged)
                    rd.RecordState = RecordState.Updated;
            }
            // Set only on this path, after the value has passed validation and been recorded where
            // a descriptor exists.
            e.RaisePropertyChanged = true;

        }

        /// <summary>
        /// A new QueryExecutor is built for each call. ObjectState is handed through untouched to
        /// the completion callback.
        /// </summary>
        public void ExecuteRequest(OrionService.OrganizationRequest Request, object ObjectState, RequestCompleted ResponseCompleted)
        {
            QueryExecutor qe = new QueryExecutor(_serverUrl);
            qe.Execute(Request, ObjectState, ResponseCompleted);
        }

        /// <summary>
        /// Runs a FetchXML query. If metadata for the entity is missing, or lacks attributes or any
        /// relationship list, the metadata is loaded first and the query runs in that callback. The
        /// caller's callback therefore always runs after the metadata load has completed.
        /// </summary>
        public void FetchData(FetchExpression Query, string EntityName, object ObjectState, RequestCompleted ResponseCompleted)
        {
            // Cached metadata counts as complete only when its Attributes and all three
            // relationship lists are non-null. An entry cached by RetrieveAllEntityMetadata with
            // attributes only still triggers a full reload here.
            if (entities.Count(e => e.LogicalName == EntityName && e.Attributes != null && e.ManyToManyRelationships != null && e.ManyToOneRelationships != null && e.OneToManyRelationships != null) == 0)
            {
                // The lambda does not look at its arguments; it just builds and sends the query.
                // If EntityName is null, RetrieveEntityMetadata sends nothing, so neither this
                // lambda nor ResponseCompleted ever runs.
                RetrieveEntityMetadata(EntityName, new RequestCompleted((e, o) =>
                    {
                        OrganizationRequest r = new OrganizationRequest();
                        r.RequestName = "RetrieveMultiple";
                        r.Parameters = new ParameterCollection();
                        r.Parameters.Add(new OrionService.KeyValuePair<string, object>("Query", Query));
                        QueryExecutor qexector = new QueryExecutor(this._serverUrl);
                        qexector.Execute(r, ObjectState, ResponseCompleted);
                    }));
                return;
            }
            // Metadata is already complete, so the query goes out directly with the caller's state
            // and callback.
            var Request = new OrganizationRequest();
            Request.RequestName = "RetrieveMultiple";
            Request.Parameters = new ParameterCollection();
            Request.Parameters.Add(new OrionService.KeyValuePair<string, object>("Query", Query));
            QueryExecutor qe = new QueryExecutor(_serverUrl);
            qe.Execute(Request, ObjectState, ResponseCompleted);
        }

        /// <summary>
        /// Same flow as FetchData for a QueryExpression. The entity name comes from
        /// Query.EntityName, so the query object must be non-null.
        /// </summary>
        public void RetrieveMultiple(QueryExpression Query, object ObjectState, RequestCompleted ResponseCompleted)
        {
            if (entities.Count(e => e.LogicalName == Query.EntityName && e.Attributes != null && e.ManyToManyRelationships != null && e.ManyToOneRelationships != null && e.OneToManyRelationships != null) == 0)
            {
                // The query runs only from inside the metadata callback, so ResponseCompleted
                // always runs after the cache has been refreshed.
                RetrieveEntityMetadata(Query.EntityName, new RequestCompleted((e, o) =>
                {
                    OrganizationRequest r = new OrganizationRequest();
                    r.RequestName = "RetrieveMultiple";
                    r.Parameters = new ParameterCollection();
                    r.Parameters.Add(new OrionService.KeyValuePair<string, object>("Query", Query));
                    QueryExecutor qexector = new QueryExecutor(this._serverUrl);
                    qexector.Execute(r, ObjectState, ResponseCompleted);
                }));
                return;
            }
            var Request = new OrganizationRequest();
            Request.RequestName = "RetrieveMultiple";
            Request.Parameters = new ParameterCollection();
            Request.Parameters.Add(new OrionService.KeyValuePair<string, object>("Query", Query));
            QueryExecutor qe = new QueryExecutor(_serverUrl);
            qe.Execute(Request, ObjectState, ResponseCompleted);
        }

        /// <summary>
        /// Loads metadata in two requests: attributes first, then relationships. The three
        /// relationship lists from the second reply are merged into the first reply's
        /// EntityMetadata, and that merged object replaces any cached entry for the name. An error
        /// in either step goes straight to ResponseCompleted and nothing is cached. A null name
        /// sends nothing and the callback is never called.
        /// </summary>
        public void RetrieveEntityMetadata(string EntityName, RequestCompleted ResponseCompleted)
        {
            if (EntityName != null)
            {
                var request = new OrganizationRequest() { RequestName = "RetrieveEntity" };
                request.Parameters = new ParameterCollection();
                request.Parameters.Add(new OrionService.KeyValuePair<string, object>("LogicalName", EntityName));
                request.Parameters.Add(new OrionService.KeyValuePair<string, object>("MetadataId", Guid.Empty));
                request.Parameters.Add(new OrionService.KeyValuePair<string, object>("EntityFilters", EntityFilters.Attributes));
                request.Parameters.Add(new OrionService.KeyValuePair<string, object>("RetrieveAsIfPublished", true));
                ExecuteRequest(request, null, new RequestCompleted((e, o) =>
                {
                    if (e.Error != null)
                    {
                        ResponseCompleted(e, o);
                        return;
                    }
                    // Keeps the attribute-bearing metadata from the first reply; the second
                    // reply's relationships are copied onto this object.
                    EntityMetadata entityMetadata = (EntityMetadata)((ExecuteCompletedEventArgs)e).Result.Results.GetItem("EntityMetadata");
                    // The same request object is reused with a fresh parameter collection that
                    // asks for Relationships. This happens inside the first callback, after the
                    // first request has completed.
                    request.Parameters = new ParameterCollection();
                    request.Parameters.Add(new OrionService.KeyValuePair<string, object>("LogicalName", EntityName));
                    request.Parameters.Add(new OrionService.KeyValuePair<string, object>("MetadataId", Guid.Empty));
                    request.Parameters.Add(new OrionService.KeyValuePair<string, object>("EntityFilters", EntityFilters.Relationships));
                    request.Parameters.Add(new OrionService.KeyValuePair<string, object>("RetrieveAsIfPublished", true));
                    ExecuteRequest(request, null, new RequestCompleted((e1, o1) =>
                    {
                        if (e1.Error != null)
                        {
                            ResponseCompleted(e1, o1);
                            return;
                        }
                        entityMetadata.OneToManyRelationships = ((EntityMetadata)((ExecuteCompletedEventArgs)e1).Result.Results.GetItem("EntityMetadata")).OneToManyRelationships;
                        entityMetadata.ManyToManyRelationships = ((EntityMetadata)((ExecuteCompletedEventArgs)e1).Result.Results.GetItem("EntityMetadata")).ManyToManyRelationships;
                        entityMetadata.ManyToOneRelationships = ((EntityMetadata)((ExecuteCompletedEventArgs)e1).Result.Results.GetItem("EntityMetadata")).ManyToOneRelationships;
                        // An existing entry, possibly one without relationships, is removed and
                        // replaced by the merged object, so later completeness checks pass.
                        if (entities.Count(en => en.LogicalName == EntityName) == 0)
                        {
                            entities.Add(entityMetadata);
                        }
                        else
                        {
                            entities.Remove(entities.SingleOrDefault(en => en.LogicalName == EntityName));
                            entities.Add(entityMetadata);
                        }
                        ((ExecuteCompletedEventArgs)e1).Result.Results.SetItem("EntityMetadata", entityMetadata);
                        ResponseCompleted(e1, o1);
                    }));
                }));
            }
        }
        /// <summary>
        /// Makes a single request with the caller's filter. The result is cached only when the name
        /// is not cached yet, so an existing entry is never replaced, even by a richer one. Unlike
        /// the other overload, EntityName is not checked for null before sending.
        /// </summary>
        public void RetrieveEntityMetadata(string EntityName, RequestCompleted ResponseCompleted, EntityFilters Filter, object ObjectState)
        {
            var request = new OrganizationRequest() { RequestName = "RetrieveEntity" };
            request.Parameters = new ParameterCollection();
            request.Parameters.Add(new OrionService.KeyValuePair<string, object>("LogicalName", EntityName));
            request.Parameters.Add(new OrionService.KeyValuePair<string, object>("MetadataId", Guid.Empty));
            request.Parameters.Add(new OrionService.KeyValuePair<string, object>("EntityFilters", Filter));
            request.Parameters.Add(new OrionService.KeyValuePair<string, object>("RetrieveAsIfPublished", true));
            ExecuteRequest(request, ObjectState, new RequestCompleted((e, o) =>
            {
                if (e.Error != null)
                {
                    ResponseCompleted(e, o);
                    return;
                }
                EntityMetadata entityMetadata = (EntityMetadata)((ExecuteCompletedEventArgs)e).Result.Results.GetItem("EntityMetadata");
                if (entities.Count(en => en.LogicalName == EntityName) == 0)
                    entities.Add(entityMetadata);
                ResponseCompleted(e, o);
            }));
        }
        /// <summary>
        /// Loads metadata for all entities and caches each entity that is not cached yet.
        /// </summary>
        public void RetrieveAllEntityMetadata(RequestCompleted ResponseCompleted, EntityFilters Filter, object ObjectState)
        {
            // The caller's filter decides which metadata parts come back. With only attributes
            // requested, FetchData and RetrieveMultiple will still reload each entity in full.
            var request = new OrganizationRequest() { RequestName = "RetrieveAllEntities" };
            request.Parameters = new ParameterCollection();
            request.Parameters.Add(new OrionService.KeyValuePair<string, object>("EntityFilters", Filter));
            request.Parameters.Add(new OrionService.KeyValuePair<string, object>("RetrieveAsIfPublished", true));
            ExecuteRequest(request, ObjectState, new RequestCompleted((e, o) =>
            {
                if (e.Error != null)
                {
                    ResponseCompleted(e, o);
                    return;
                }
                // The reply item is cast to ObservableCollection<EntityMetadata>; a different type
                // would throw inside the callback.
                var entityMetadata = (ObservableCollection<EntityMetadata>)((ExecuteCompletedEventArgs)e).Result.Results.GetItem("EntityMetadata");
                // An entity already cached keeps its entry, so each name is cached once.
                foreach (var en in entityMetadata)
                {
                    if (entities.Count(c => c.LogicalName == en.LogicalName) == 0)
                        entities.Add(en);
                }
                ResponseCompleted(e, o);

            }));
        }

        /// <summary>
        /// Turns a server Entity into a Record. An existing descriptor is found by Entity.Id, not
        /// by record reference. When one is found and _replaceExistingRecordOnRetrive is true, that
        /// same Record object is cleared and refilled, so code already holding it sees the new
        /// values. The descriptor's state and pending attributes are left as they are.
        /// </summary>
        internal Record ConvertEntityToRecord(Entity entity)
        {
            Record rec = new Record();

            // Both Count and First scan the whole descriptor list. Descriptors of unsaved records
            // with an empty Id can match an entity whose Id is also empty.
            if (RecordDescriptors.Count(rd => rd.Entity.Id == entity.Id) > 0)
            {
                rec = RecordDescriptors.First(rd => rd.Entity.Id == entity.Id).Record;
                if (!_replaceExistingRecordOnRetrive)
                    return rec;
            }

            // From here on, whether the Record is new or reused, it is filled from scratch.
            rec.EntityName = entity.LogicalName;
            rec.Id = entity.Id;
            rec.Properties.Clear();

            // The entity's metadata must be cached; its Attributes and relationship lists decide
            // which keys the record gets.
            EntityMetadata entityMetadata = Entities.FirstOrDefault(e => e.LogicalName == entity.LogicalName);

            if (entityMetadata.Attributes != null)
            {
                // Every attribute named in the metadata gets a key, and attributes missing from
                // the server reply are set to null. For example, metadata {name, phone} and a
                // reply containing only name give name with its value and phone as null.
                foreach (var attr in entityMetadata.Attributes)
                {
                    if (entity.Attributes.ContainsKey(attr.LogicalName))
                    {
                        rec.Properties.Add(new OrionService.KeyValuePair<string, object>(attr.LogicalName, entity[attr.LogicalName]));
                    }
                    else
                        rec.Properties.Add(new OrionService.KeyValuePair<string, object>(attr.LogicalName, null));
                }
            }

            if (entityMetadata.OneToManyRelationships != null)
            {
                // Each one-to-many relationship gets an empty RecordCollection of the referencing
                // entity, keyed by its schema name. An existing key with the same name is
                // overwritten.
                foreach (var attr in entityMetadata.OneToManyRelationships)
                {
                    if (rec.Properties.ContainsKey(attr.SchemaName))
                    {
                        rec.Properties[attr.SchemaName] = new RecordCollection(this, attr.ReferencingEntity);
                    }
                    else
                        rec.Properties.Add(new OrionService.KeyValuePair<string, object>(attr.SchemaName, new RecordCollection(this, attr.ReferencingEntity)));
                }
            }

            if (entityMetadata.ManyToOneRelationships != null)
            {
                // Each many-to-one relationship gets an empty RecordCollection of the referenced
                // entity. An existing key is overwritten the same way.
                foreach (var attr in entityMetadata.ManyToOneRelationships)
                {
                    if (rec.Properties.ContainsKey(attr.SchemaName))
                    {
                        rec.Properties[attr.SchemaName] = new RecordCollection(this, attr.ReferencedEntity);
                    }
                    else
                        rec.Properties.Add(new OrionService.KeyValuePair<string, object>(attr.SchemaName, new RecordCollection(this, attr.ReferencedEntity)));
                }
            }

            return rec;
        }

        /// <summary>
        /// Builds an untracked record with every attribute set to null and a collection for each
        /// many-to-one relationship; one-to-many relationships are not added. The entity's metadata
        /// must be cached. AddValidation attaches the validation handler, but values are only
        /// recorded once AddRecord has given the record a descriptor.
        /// </summary>
        public Record GetNewRecord(string EntityName, bool AddValidation = false)
        {
            Record rec = new Record();
            rec.EntityName = EntityName;
            EntityMetadata entityMetadata = Entities.FirstOrDefault(e => e.LogicalName == EntityName);

            if (entityMetadata.Attributes != null)
            {
                foreach (var attr in entityMetadata.Attributes)
                {
                    rec.Properties.Add(new OrionService.KeyValuePair<string, object>(attr.LogicalName, null));
                }
            }

            if (entityMetadata.ManyToOneRelationships != null)
            {
                foreach (var attr in entityMetadata.ManyToOneRelationships)
                {
                    rec.Properties.Add(new OrionService.KeyValuePair<string, object>(attr.SchemaName, new RecordCollection(this, attr.ReferencedEntity)));
                }
            }
            if (AddValidation)
                rec.PropertyChanging += new PropertyChangingHandler(record_PropertyChanging);
            return rec;
        }

        /// <summary>
        /// Sends one request per descriptor that is not UnChanged. The counter i tracks outstanding
        /// requests: each callback decrements it and stores its result, and the callback that
        /// brings it to 0 hands all collected results to ResponseCompleted. For example, two Added
        /// and one Deleted give i = 3 and one final call with three entries. With nothing pending,
        /// no request is sent and ResponseCompleted is never called.
        /// </summary>
        public void SaveChanges(SaveChangesCompleted ResponseCompleted = null)
        {
            try
            {
                // Shared by every callback and keyed by the completion args, so each request adds
                // exactly one entry.
                Dictionary<AsyncCompletedEventArgs, object> returnArgs = new Dictionary<AsyncCompletedEventArgs, object>();
                int i = 0;
                foreach (RecordDescriptor rd in RecordDescriptors)
                {
                    // A new executor is built per descriptor, including the UnChanged ones that
                    // are skipped next.
                    QueryExecutor qExector = new QueryExecutor(_serverUrl);
                    if (rd.RecordState == RecordState.UnChanged)
                    {
                        continue;
                    }
                    else if (rd.RecordState == RecordState.Added)
                    {
                        i++;
                        // The descriptor is passed as state and comes back as o1, so each callback
                        // updates its own descriptor rather than the loop variable.
                        qExector.CreateEntity(rd.Entity, rd, new RequestCompleted((e1, o1) =>
                        {
                            i--;
                            returnArgs.Add(e1, o1);
                            if (e1.Error == null)
                            {
                                // Copies the server-assigned Id into both the Record and the
                                // Entity, so later updates and deletes target the created row.
                                CreateCompletedEventArgs createArgs = e1 as CreateCompletedEventArgs;
                                ((o1 as RecordDescriptor).Record).Id = createArgs.Result;
                                ((o1 as RecordDescriptor).Entity).Id = createArgs.Result;
                            }
                            // ResponseCompleted runs before this descriptor is reset, so in the
                            // last callback it still sees the record's old state.
                            if (ResponseCompleted != null && i == 0)
                                ResponseCompleted(returnArgs);
                            // A failed create keeps the descriptor Added with its values, so the
                            // next SaveChanges tries it again.
                            if (e1.Error != null)
                                return;
                            ChangeStateToUnChange((o1 as RecordDescriptor).Record);
                        }));
                    }
                    else if (rd.RecordState == RecordState.Updated)
                    {
                        i++;
                        qExector.UpdateEntity(rd.Entity, rd, new RequestCompleted((e1, o1) =>
                        {
                            i--;
                            returnArgs.Add(e1, o1);
                            if (ResponseCompleted != null && i == 0)
                                ResponseCompleted(returnArgs);
                            // A failed update keeps its pending attributes and Updated state for
                            // the next save.
                            if (e1.Error != null)
                                return;
                            ChangeStateToUnChange((o1 as RecordDescriptor).Record);
                        }));

                    }
                    else if (rd.RecordState == RecordState.Deleted)
                    {
                        i++;
                        qExector.DeleteEntity(rd.Entity, rd, new RequestCompleted((e1, o1) =>
                        {
                            i--;
                            returnArgs.Add(e1, o1);

                            if (ResponseCompleted != null && i == 0)
                                ResponseCompleted(returnArgs);

                            if (e1.Error != null)
                                return;

                            // Only after a successful delete is the descriptor dropped; a failed
                            // delete stays Deleted.
                            RecordDescriptors.Remove(o1 as RecordDescriptor);
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                // Only exceptions thrown while requests are being issued reach this handler;
                // failures reported in callbacks come through returnArgs.
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Saves one record. An untracked or UnChanged record sends nothing, and ResponseCompleted
        /// is not called. The callback receives the caller's objectState instead of the descriptor.
        /// </summary>
        public void SaveRecord(Record rec, object objectState, RequestCompleted ResponseCompleted = null)
        {
            QueryExecutor qexector = new QueryExecutor(_serverUrl);

            RecordDescriptor rd = RecordDescriptors.SingleOrDefault(r => r.Record == rec);
            if (rd == null)
                return;
            if (rd != null && rd.RecordState == RecordState.Added)
            {
                qexector.CreateEntity(rd.Entity, rd, new RequestCompleted((e1, o1) =>
                {
                    if (ResponseCompleted != null)
                        ResponseCompleted(e1, objectState);
                    if (e1.Error != null)
                        return;

                    // The descriptor is reset to UnChanged, and its pending attributes cleared,
                    // before the new Id is copied onto the Record and the Entity.
                    ChangeStateToUnChange((o1 as RecordDescriptor).Record);
                    CreateCompletedEventArgs createArgs = e1 as CreateCompletedEventArgs;
                    rd.Record.Id = createArgs.Result;
                    rd.Entity.Id = createArgs.Result;
                }));
            }
            else if (rd.RecordState == RecordState.Updated)
            {
                qexector.UpdateEntity(rd.Entity, rd, new RequestCompleted((e1, o1) =>
                {
                    if (ResponseCompleted != null)
                        ResponseCompleted(e1, objectState);

                    if (e1.Error != null)
                        return;
                    // A successful update clears the pending attributes, so later edits build a
                    // fresh change set.
                    ChangeStateToUnChange((o1 as RecordDescriptor).Record);

                }));

            }
            else if (rd.RecordState == RecordState.Deleted)
            {
                qexector.DeleteEntity(rd.Entity, rd, new RequestCompleted((e1, o1) =>
                {
                    if (ResponseCompleted != null)
                        ResponseCompleted(e1, objectState);

                    if (e1.Error != null)
                        return;

                    // Mirrors SaveChanges: the descriptor is removed only after the server
                    // confirms the delete.
                    RecordDescriptors.Remove(o1 as RecordDescriptor);

                }));
            }
        }

        /// <summary>
        /// Marks a tracked record UnChanged and clears its pending attributes, so a save sends
        /// nothing for it until the next edit moves it to Updated. An untracked record is ignored.
        /// </summary>
        public void ChangeStateToUnChange(Record record)
        {
            //you can clean your dirty entities and chage state to unchanged using this method
            RecordDescriptor rd = RecordDescriptors.SingleOrDefault(r => r.Record == record);
            if (rd == null)
                return;
            rd.RecordState = RecordState.UnChanged;
            rd.Entity.Attributes.Clear();
        }

        /// <summary>
        /// Returns null when the entity is not cached or has no attribute list. SingleOrDefault
        /// throws if the attribute name appears twice.
        /// </summary>
        public AttributeMetadata GetAttributeMetadata(string EntityName, string AttributeName)
        {
            if (Entities.Count(e => e.LogicalName == EntityName) != 0)
            {
                EntityMetadata entityMetadata = Entities.First(e => e.LogicalName == EntityName);
                if (entityMetadata.Attributes != null)
                    return entityMetadata.Attributes.SingleOrDefault(a => a.LogicalName == AttributeName);
                else
                    return null;
            }
            else
                return null;
        }
        /// <summary>
        /// Returns the first cached metadata with this name, or null, without contacting the
        /// server.
        /// </summary>
        public EntityMetadata GetEntityMetadata(string EntityName)
        {
            if (Entities.Count(e => e.LogicalName == EntityName) != 0)
            {
                return Entities.First(e => e.LogicalName == EntityName);
            }
            else
                return null;
        }


        public bool IsValidUrl(string urlToValidate)
        {
            try
            {
                return System.Text.RegularExpressions.Regex.IsMatch(urlToValidate, @"^(http|https|ftp)\://[a-zA-Z0-9\-\.]+\.[a-zA-Z]",
                                                          System.Text.RegularExpressions.RegexOptions.IgnoreCase) ||
                               System.Text.RegularExpressions.Regex.IsMatch(urlToValidate, @"^(www).[a-zA-Z0-9\-\.]+\.[a-zA-Z]",
                                                          System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }
            catch
            {
                return false;
            }
        }

    }
}
