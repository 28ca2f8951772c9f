namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Defines a particular data item based on ID and document class.
	/// </summary>
	public struct DocumentIdentity
	{
		private short _class;
		private int _id;

		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentIdentity"/> structure.
		/// </summary>
		/// <param name="class">The class.</param>
		/// <param name="id">The id.</param>
		public DocumentIdentity(short @class, int id)
		{
			this._class = @class;
			this._id = id;
		}

		/// <summary>
		/// Gets the class.
		/// </summary>
		public short Class
		{
			get { return _class; }
		}

		/// <summary>
		/// Gets the ID.
		/// </summary>
		public int Id
		{
			get { return _id; }
		}

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			if (obj is DocumentIdentity)
			{
				DocumentIdentity other = (DocumentIdentity)obj;
				// Two identities are equal only when both ID and class match.
				return other._id == this._id && other._class == this._class;
			}
			else
				return false;
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			// XOR of the ID and the class widened to int. For ID 5 and class 3 the hash is 6; for
			// ID 6 and class 0 it is also 6, a collision that Equals resolves.
			return _id ^ _class;
		}
	}
}
