/*
 * ValueListItem is a name and value pair offered as a choice for a setting.
 * ValueListItemCollection holds these pairs and rejects a name already present, ignoring case,
 * when Add is used. Items can be looked up by name or by value, and both lookups ignore case.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EVTEVO.Configuration
{
    [Serializable]
    public class ValueListItem
    {
        /// <summary>
        /// Both stay null when the parameterless constructor is used and nothing is assigned.
        /// </summary>
        private string _name;
        private string _value;

        public ValueListItem(string name, string value)
        {
            _name = name;
            _value = value;
        }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create items while reading.
        /// </summary>
        public ValueListItem()
        {
        }

        [XmlAttribute("Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlAttribute("Value")]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

    }

    [Serializable]
    public class ValueListItemCollection : System.Collections.CollectionBase
    {

        /// <summary>
        /// Throws when an item with the same name, ignoring case, is already present; otherwise
        /// returns the new index.
        /// </summary>
        public int Add(ValueListItem item)
        {
                // Throws an error if the Name property of the item being added
                // already exists in the collection
                if (this.FindByName(item.Name) != null)
                {
                    throw new Exception("An item already exist in the collection with that name. The name property must be unique for all items in the collection.");
                }
                else
                {
                    return List.Add(item);
                }
        }

        public void Remove(ValueListItem item)
        {
            List.Remove(item);
        }

        /// <summary>
        /// Because Add keeps names unique, normally at most one item matches here.
        /// </summary>
        public void Remove(string name)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Name.ToLower() == name.ToLower())
                {
                    this.Remove(this[i]);
                }
            }
        }

        public bool Contains(ValueListItem item)
        {
            return List.Contains(item);
        }

        public int IndexOf(ValueListItem item)
        {
            return List.IndexOf(item);
        }

        public void CopyTo(ValueListItem[] array, int index)
        {
            List.CopyTo(array, index);
        }


        public ValueListItem this[int index]
        {
            get { return (ValueListItem)List[index]; }
            // Replaces the item without the name check that Add performs.
            set { List[index] = value; }
        }

        /// <summary>
        /// Read-only; returns the first item whose name matches ignoring case, or null.
        /// </summary>
        public ValueListItem this[string name]
        {
            get
            {
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].Name.ToLower() == name.ToLower())
                    {
                        return this[i];
                    }
                }
                return null;
            }
        }

        // same thing as the indexer, but I like this method better :)
        public ValueListItem FindByName(string name)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Name.ToLower() == name.ToLower())
                {
                    return this[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the first valuelist item with the specified value
        /// </summary>
        /// <param name="value"></param>
        /// <returns>Null if the item isn't found</returns>
        public ValueListItem FindFirstByValue(string value)
        {
            // Searches from the start of the list.
            return FindFirstByValue(value, 0);
        }

        /// <summary>
        /// Finds the first valuelist item with the specified value
        /// </summary>
        /// <param name="value"></param>
        /// <returns>Null if the item isn't found</returns>
        public ValueListItem FindFirstByValue(string value, int startposition)
        {
            // Scans from startposition onward and compares values ignoring case. To find the next
            // match, pass the index after the previous hit: for values "x","Y","y", a search for
            // "y" from 0 returns the item at 1 and a search from 2 returns the item at 2. A start
            // at or beyond Count returns null.
            for (int i = startposition; i < this.Count; i++)
            {
                if (this[i].Value.ToLower() == value.ToLower())
                {
                    return this[i];
                }
            }
            return null;
        }
    }
}
