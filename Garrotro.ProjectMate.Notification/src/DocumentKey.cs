/*
 * Value-type key made of a short class number and an int id, compared on both parts and usable as
 * a hashtable key. The constructor unboxes its object arguments, so they must be a boxed short and
 * a boxed int exactly. The hash is computed once there and cached.
 */
using System;

namespace Garrotro.ProjectMate.Notification
{
    public struct DocumentKey
    {
        private short @class;
        private int id;
        private int hashCode;

        public DocumentKey(object @class, object id)
        {
            if (@class == null)
            {
                throw new ArgumentNullException();
            }

            if (id == null)
            {
                throw new ArgumentNullException();
            }

            // Unboxing throws InvalidCastException for any other boxed type, for example a boxed
            // int passed as the class.
            this.@class = (short)@class;
            this.id = (int)id;
            // Different keys can share this XOR hash; Equals still tells them apart in a
            // hashtable.
            this.hashCode = this.@class.GetHashCode() ^ this.id.GetHashCode();
        }

        public short DocumentClass
        {
            get { return this.@class; }
        }

        public int ID
        {
            get { return this.id; }
        }

        public override bool Equals(object obj)
        {
            // The unboxed value is compared with the == operator below, so equality uses both id
            // and class.
            return ((obj != null) && (obj is DocumentKey) && ((DocumentKey)obj == this));
        }

        public override int GetHashCode()
        {
            return this.hashCode;
        }

        public static bool operator ==(DocumentKey x, DocumentKey y)
        {
            return ((x.ID == y.ID) && (x.DocumentClass == y.DocumentClass));
        }

        public static bool operator !=(DocumentKey x, DocumentKey y)
        {
            return ((x.ID != y.ID) || (x.DocumentClass != y.DocumentClass));
        }
    }
}
