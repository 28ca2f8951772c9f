namespace Garrotro.Adf.InteropServices.ComTypes
{
	/// <summary>
	/// Specifies a range of aspects of or a view onto an object that 
	/// can be represented by a variety of representations.
	/// </summary>
	public enum DVASPECT
	{
		/// <summary>
		/// Powers of two, as in the native enumeration.
		/// </summary>
		DVASPECT_CONTENT = 1,
		DVASPECT_THUMBNAIL = 2,
		DVASPECT_ICON = 4,
		DVASPECT_DOCPRINT = 8
	}
}
