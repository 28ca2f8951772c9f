/*
 * Wraps an integer id, so two instances compare equal and hash alike exactly when their ids match.
 */
using System.Data.OleDb;

namespace Garrotro.ProjectMate.Booking.Data
{
	public class Assignment
	{
		private int id;

		public Assignment(int id)
		{
			this.id = id;
		}

		public int ID
		{
			get { return id; }
		}

		public override int GetHashCode() { return id; }

		public override bool Equals(object obj)
		{
			// Null or any non-Assignment object gives false.
			return obj is Assignment 
				&& id == ((Assignment)obj).id;
		}
	}
}
