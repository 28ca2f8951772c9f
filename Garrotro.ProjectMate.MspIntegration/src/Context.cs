/*
 * Keeps one process-wide registry that maps a type and an XmlReader to the object currently being
 * read from that reader. Code that parses nested XML can then reach an enclosing object. Add
 * registers an entry, Get looks it up, and Remove drops the entry and deletes the type's pool once
 * it is empty.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Garrotro.ProjectMate.MspIntegration
{
    class Context
    {
        /// <summary>
        /// Every static method works on the pools of this one shared instance, so registrations
        /// from all callers meet here.
        /// </summary>
        static readonly Context Instance = new Context();

        /// <summary>
        /// The outer key is the type argument of the call and the inner key is the reader.
        /// Dictionary.Add rejects duplicates, so a reader can hold at most one object per type.
        /// </summary>
        Dictionary<Type, Dictionary<XmlReader, Object>> _poolFromType = new Dictionary<Type, Dictionary<XmlReader, Object>>();

        private Context()
        {
        }

        /// <summary>
        /// Throws InvalidOperationException when nothing of TItem is registered. Throws
        /// KeyNotFoundException when the type has entries but none for this reader.
        /// </summary>
        public static TItem Get<TItem>(XmlReader reader)
        {
            Dictionary<XmlReader, Object> poolFromReader;
            if (!Instance._poolFromType.TryGetValue(typeof(TItem), out poolFromReader))
                throw new InvalidOperationException();
            return (TItem)poolFromReader[reader];
        }

        public static void Add<TItem>(XmlReader reader, TItem item)
        {
            Dictionary<XmlReader, Object> poolFromReader;
            if (!Instance._poolFromType.TryGetValue(typeof(TItem), out poolFromReader))
            {
                poolFromReader = new Dictionary<XmlReader, Object>();
                Instance._poolFromType.Add(typeof(TItem), poolFromReader);
            }
            poolFromReader.Add(reader, item);
        }

        public static void Remove<TItem>(XmlReader reader, TItem item)
        {
            Dictionary<XmlReader, Object> poolFromReader;
            if (!Instance._poolFromType.TryGetValue(typeof(TItem), out poolFromReader))
                throw new InvalidOperationException();
            TItem tempItem = (TItem)poolFromReader[reader];
            // The stored object must equal the one given, so a caller can only unregister the
            // entry it added itself.
            if (!Object.Equals(tempItem, item))
                throw new ArgumentException();
            poolFromReader.Remove(reader);
            if (poolFromReader.Count == 0)
                Instance._poolFromType.Remove(typeof(TItem));
        }
    }
}
