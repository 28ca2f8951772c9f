using System;

namespace Garrotro.Adf.DirectoryServices.UI
{
	/// <summary>
	/// Структура информационного обмена DS_SELECTION DSSEL_DATA_FORMAT_NAME.
	/// </summary>
	public struct STGMEDIUM
	{
		/// <summary>
		/// tymed says how unionmember is to be read, for example as an HGLOBAL.
		/// </summary>
		public int tymed;
		public IntPtr unionmember;
		public IntPtr pUnkForRelease;
	}
}
