/*
 * Typed list of Section objects built on CollectionBase. Name-based lookup and removal lower both
 * names before comparing. Unlike SettingCollection, Add accepts duplicate names, so name lookups
 * return the first match.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Configuration
{
    [Serializable]
    public class SectionCollection : System.Collections.CollectionBase
    {

        # region Methods

        public int Add(Section item)
        {
            return List.Add(item);
        }

        public void Remove(Section item)
        {
            List.Remove(item);
        }

        /// <summary>
        /// Removes every section whose name matches without regard to case.
        /// </summary>
        public void Remove(string name)
        {
            // The i-- keeps the index on the slot the removal just refilled; for names
            // "a","A","b", removing "a" drops both of the first two and then checks "b".
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Name.ToLower() == name.ToLower())
                {
                    // Removes the first element equal to the found one, which for Section is the
                    // same object.
                    this.Remove(this[i]);
                    i--;
                }
            }
        }

        public bool Contains(Section item)
        {
            return List.Contains(item);
        }

        public bool Contains(string itemName)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Name.ToLower() == itemName.ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        public int IndexOf(Section item)
        {
            return List.IndexOf(item);
        }

        public void CopyTo(Section[] array, int index)
        {
            List.CopyTo(array, index);
        }

        # endregion

        # region Indexers

        public Section this[int index]
        {
            get { return (Section)List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// Read-only; returns the first case-insensitive name match or null when none exists.
        /// </summary>
        public Section this[string name]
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
        public Section FindByName(string name)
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

        # endregion

    }
}
