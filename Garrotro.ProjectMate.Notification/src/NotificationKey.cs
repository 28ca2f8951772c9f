/*
 * Wraps an integer ID as a value-type key whose Equals, GetHashCode, == and != all depend only on
 * that ID, so two keys built from the same id value, such as the string "5" and the int 5, count
 * as the same key.
 */
using System;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Notification
{
    public struct NotificationKey
    {
        public int ID;

        /// <summary>
        /// Creates a key from an id value convertible to an integer.
        /// </summary>
        /// <param name="id">The id</param>
        public NotificationKey(object id)
        {
            // Convert.ToInt32 turns null into 0 and throws if the value can't be converted or is
            // out of the int range.
            this.ID = Convert.ToInt32(id);
        }

        //----------------------------------------------------------------------
        public override bool Equals(object obj)
        {
            //------------------------------------------------------------------
            if (obj is NotificationKey)
            {
                // Boxed keys unbox here; any other type, or null, falls through to false.
                NotificationKey nt = (NotificationKey)obj;
                return nt.ID == this.ID;
            }
            //------------------------------------------------------------------
            return false;
        }

        //----------------------------------------------------------------------
        public override int GetHashCode()
        {
            // Hashing only the ID keeps hash codes consistent with Equals, which hash-based
            // collections need.
            return this.ID.GetHashCode();
        }

        //----------------------------------------------------------------------
        public static bool operator ==(NotificationKey x, NotificationKey y)
        {
            return x.ID == y.ID;
        }

        //----------------------------------------------------------------------
        public static bool operator !=(NotificationKey x, NotificationKey y)
        {
            return !(x == y);
        }
    }
}
