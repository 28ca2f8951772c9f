using System.Collections;

namespace Garrotro.Adf {
	/// <summary>
	/// Named parameters of a control; reading a name that was never set gives null.
	/// </summary>
	public class ParameterCollection : Hashtable {
	}
}
