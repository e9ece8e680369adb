/*
 * Typed list of Setting objects built on CollectionBase. Add keeps names unique without regard to
 * case by checking FindByName first, but the int indexer's setter can still place a duplicate.
 * Most lookups lower both names, while Contains(string) compares names exactly.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace EVTEVO.Configuration
{
    [Serializable]
    public class SettingCollection : System.Collections.CollectionBase 
    {

        # region Methods

        /// <summary>
        /// Adding "port" when "Port" exists throws, because FindByName ignores case; on success,
        /// returns the new item's index.
        /// </summary>
        public int Add(Setting item)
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

        public void Remove(Setting item)
        {
            List.Remove(item);
        }

        /// <summary>
        /// Removes every setting whose name matches without regard to case.
        /// </summary>
        public void Remove(string name)
        {
            // Stepping i back re-checks the slot that the removal just refilled, so adjacent
            // matches are all removed.
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Name.ToLower() == name.ToLower())
                {
                    this.Remove(this[i]);
                    i--;
                }
            }
        }

        public bool Contains(Setting item)
        {
            return List.Contains(item);
        }

        /// <summary>
        /// Unlike the other lookups this compares with ==, so "port" is not found when only "Port"
        /// exists, although FindByName would return it.
        /// </summary>
        public bool Contains(string SettingName)
        {
            foreach (Setting s in this)
            {
                if (s.Name == SettingName)
                {
                    return true;
                }
            }

            return false;
        }

        public int IndexOf(Setting item)
        {
            return List.IndexOf(item);
        }

        public void CopyTo(Setting[] array, int index)
        {
            List.CopyTo(array, index);
        }

        # endregion

        # region Indexers

        public Setting this[int index]
        {
            get { return (Setting)List[index]; }
            // Replaces the item without the uniqueness check that Add performs.
            set { List[index] = value; }
        }

        /// <summary>
        /// Read-only; returns the first case-insensitive name match or null.
        /// </summary>
        public Setting this[string name]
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
        public Setting FindByName(string name)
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
