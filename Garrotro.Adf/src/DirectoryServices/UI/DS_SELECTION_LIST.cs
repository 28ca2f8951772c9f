/*
 * Sequential header holding the selection item count and the fetched-attribute count.
 */
using System.Runtime.InteropServices;

namespace Garrotro.Adf.DirectoryServices.UI
{
	[StructLayout(LayoutKind.Sequential)]
	internal struct DS_SELECTION_LIST
	{
		public int cItems;
		public int cFetchedAttributes;
	}
}
