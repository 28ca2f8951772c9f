using System;

namespace Garrotro.ProjectMate.Folder
{
    /// <summary>
    /// Identity of an item: its type plus whatever a derived key adds; keys are equal when
    /// Equals(Key) says so.
    /// </summary>
    public abstract class Key
    {
        private Type _itemType;

        protected Key(Type itemType)
        {
            _itemType = itemType;
        }

        public Type ItemType
        {
            get { return _itemType; }
        }

        protected virtual bool Equals(Key other)
        {
            return other != null && other._itemType == _itemType;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Key);
        }

        public override int GetHashCode()
        {
            return _itemType.GetHashCode();
        }
    }
}
