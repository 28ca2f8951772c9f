using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Windows.Forms;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Reads the files that a drag and drop of mail items (Outlook) carries: their names from the
	/// FileGroupDescriptorW format and their contents from FileContents, one per index.
	/// </summary>
	public class FileGroupDescriptorHelper
	{
		private const int DescriptorSize = 592;
		private const int NameOffset = 72;
		private readonly System.Windows.Forms.IDataObject data;
		private readonly byte[] descriptor;

		public FileGroupDescriptorHelper(System.Windows.Forms.IDataObject data)
		{
			this.data = data;
			MemoryStream stream = (MemoryStream)data.GetData("FileGroupDescriptorW");
			descriptor = stream == null ? new byte[4] : stream.ToArray();
		}

		public int GetFileCount()
		{
			return BitConverter.ToInt32(descriptor, 0);
		}

		public FileContent ReadFileContent(int index)
		{
			string name = Encoding.Unicode.GetString(descriptor, 4 + index * DescriptorSize + NameOffset, 520);
			FileContent content = new FileContent();
			content.FileName = name.Substring(0, name.IndexOf('\0'));
			content.Stream = ReadContents(index);
			return content;
		}

		/// <summary>
		/// The contents come as a stream (TYMED_ISTREAM), as mail programs hand them over.
		/// </summary>
		private Stream ReadContents(int index)
		{
			FORMATETC format = new FORMATETC();
			format.cfFormat = (short)DataFormats.GetFormat("FileContents").Id;
			format.dwAspect = DVASPECT.DVASPECT_CONTENT;
			format.lindex = index;
			format.tymed = TYMED.TYMED_ISTREAM;
			STGMEDIUM medium;
			((System.Runtime.InteropServices.ComTypes.IDataObject)data).GetData(ref format, out medium);
			IStream source = (IStream)Marshal.GetObjectForIUnknown(medium.unionmember);
			if (medium.pUnkForRelease == null)
				Marshal.Release(medium.unionmember);
			MemoryStream result = new MemoryStream();
			byte[] buffer = new byte[64 * 1024];
			IntPtr read = Marshal.AllocCoTaskMem(4);
			try
			{
				do
				{
					source.Read(buffer, buffer.Length, read);
					result.Write(buffer, 0, Marshal.ReadInt32(read));
				} while (Marshal.ReadInt32(read) > 0);
			}
			finally
			{
				Marshal.FreeCoTaskMem(read);
				Marshal.ReleaseComObject(source);
			}
			result.Position = 0;
			return result;
		}

		/// <summary>
		/// One dropped file: its name and its contents.
		/// </summary>
		public class FileContent
		{
			public string FileName;
			public Stream Stream;
		}
	}
}
