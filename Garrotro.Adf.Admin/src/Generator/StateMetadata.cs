namespace Garrotro.Adf.Admin.Generator {
	using System.Data;
	using System.Drawing;
	using System.IO;

	using Garrotro.Adf.Data;

	/// <summary>
	/// One state of a document class (a row of adfStateBrowse): its name and overlay image.
	/// </summary>
	public class StateMetadata : DbObject {
		public StateMetadata(DataRow row) : base(row) {
		}

		[DbObjectField("Name")]
		string name;
		[DbObjectField("Image")]
		byte[] imageData;
		int imageIndex = -1;

		void MakeCompilerHappy() {
			name = name; imageData = imageData;
		}

		public string Name {
			get { return name; }
		}
		public Image Image {
			get {
				if (imageData == null) {
					return null;
				}
				// The stream stays open: the Bitmap reads from it while it lives.
				return new Bitmap(new MemoryStream(imageData));
			}
		}
		/// <summary>
		/// The state's cell in ClassMetadata.StateImage.
		/// </summary>
		public int ImageIndex {
			get { return imageIndex; }
			set { imageIndex = value; }
		}
	}
}
