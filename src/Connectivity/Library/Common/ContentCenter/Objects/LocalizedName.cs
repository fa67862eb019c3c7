/*
 * Holds text in several languages. LocalizedName pairs a language id with a name.
 * LocalizedNameDictionary stores names keyed by language id in a DictionaryBase whose hooks accept
 * only string keys and values. ToArray turns the dictionary into LocalizedName pairs and
 * Add(LocalizedName[]) loads such pairs back. The two types are the array form and the lookup form
 * of the same data.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Connectivity.Library.Common.ContentCenter.Objects
{
    /// <summary>
    /// Sets the XML type name XmlSerializer uses for this class.
    /// </summary>
    [XmlType("Value")]
    public class LocalizedName
    {
        /// <summary>
        /// Both fields start as null.
        /// </summary>
        public LocalizedName() : this(null, null)
        {
        }

        public LocalizedName(string langId, string name)
        {
            m_langId = langId;
            m_name = name;
        }

        public string LanguageId
        {
            get { return m_langId; }
            set { m_langId = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        #region Member variables

        private string m_langId;
        private string m_name;

        #endregion
    }

    public class LocalizedNameDictionary : DictionaryBase
    {
		public LocalizedNameDictionary()
		{
		}

		public string this[string lang] 
		{
			// Returns null when the language has no entry.
			get { return (string)Dictionary[lang]; }
			// Assignment replaces an existing entry or adds a new one, after the OnValidate and
			// OnSet or OnInsert checks.
			set { Dictionary[lang] = value; }
		}

        public LocalizedName[] ToArray()
        {
            // Order follows hashtable enumeration, not insertion order.
            LocalizedName[] names = new LocalizedName[Count];
            int i = 0;

            IDictionaryEnumerator enumerator = this.GetEnumerator();

            while(enumerator.MoveNext())
                names[i++] = new LocalizedName((string)enumerator.Key, (string)enumerator.Value);

            return names;
        }

        public ICollection Keys
        {
            get { return Dictionary.Keys; }
        }

        public ICollection Values
        {
            get { return Dictionary.Values; }
        }

        public void Add(string key, string value)
        {
            // Throws ArgumentException when the language is already present.
            Dictionary.Add(key, value);
        }

        public void Add(LocalizedName[] names)
        {
            // A repeated language throws partway through and leaves the earlier entries added; a
            // null array throws as well.
            foreach( LocalizedName name in names )
                Dictionary.Add(name.LanguageId, name.Name);
        }

		public bool Contains(string key)
		{
			return Dictionary.Contains(key);
		}

        public void Remove(string key)
        {
            Dictionary.Remove( key );
        }

        protected override void OnInsert(object key, object value)
        {
            // Requires the exact string type. A null key or value fails in GetType with
            // NullReferenceException rather than ArgumentException.
            if (key.GetType() != typeof(string))
                throw new ArgumentException("key must be of type String.", "key");
            if (value.GetType() != typeof(string))
                throw new ArgumentException("value must be of type String.", "value");
        }

        protected override void OnRemove(object key, object value)
        {
            // Only the key is checked on removal.
            if (key.GetType() != typeof(string))
                throw new ArgumentException("key must be of type String.", "key");
        }

        protected override void OnSet(object key, object oldValue, object newValue)
        {
            // On replacement, only the key and the new value are checked.
            if (key.GetType() != typeof(string))
                throw new ArgumentException("key must be of type String.", "key");
            if (newValue.GetType() != typeof(string))
                throw new ArgumentException("newValue must be of type String.", "newValue");
        }

        protected override void OnValidate(object key, object value)
        {
            if (key.GetType() != typeof(string))
                throw new ArgumentException("key must be of type String.", "key");
            if (value.GetType() != typeof(string))
                throw new ArgumentException("value must be of type String.", "value");
        }
    }
}
