using System;
using Garrotro.Adf.CommandBars;

namespace Garrotro.Adf
{
	/// <summary>
	/// Identifies a command by its group Guid and number; two IDs are equal when both parts are.
	/// </summary>
	public class CommandID : System.ComponentModel.Design.CommandID
	{
		public CommandID(Guid menuGroup, int commandID) : base(menuGroup, commandID) {}

		public CommandID(Guid menuGroup, StandardCommandID commandID) : base(menuGroup, (int)commandID) {}

		public override bool Equals(object obj)
		{
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static bool operator ==(CommandID a, CommandID b)
		{
			if (ReferenceEquals(a, null))
				return ReferenceEquals(b, null);
			return a.Equals(b);
		}

		public static bool operator !=(CommandID a, CommandID b)
		{
			return !(a == b);
		}
	}
}
