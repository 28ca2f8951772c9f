/*
 * Provides a Key made of an item type plus an integer ID, with equality and hashing over both, so
 * keys of different types with equal IDs stay distinct.
 */
using Garrotro.Adf;
using System;

namespace Garrotro.ProjectMate.Folder 
{
    internal class SimpleKey : Key
    {
        private int _id;
        private int _hashCode;

        public SimpleKey(Type itemType, int id)
            : base(itemType)
        {
            _id = id;
            // Computed once, because both inputs are fixed after construction.
            _hashCode = itemType.GetHashCode() ^ id;
        }

        public static bool Equals(SimpleKey k1, SimpleKey k2)
        {
            return k1._id == k2._id && k1.ItemType == k2.ItemType;
        }

        protected override bool Equals(Key other)
        {
            return other is SimpleKey && SimpleKey.Equals(this, (SimpleKey)other);
        }

        public override int GetHashCode()
        {
            return _hashCode;
        }
    }
}
