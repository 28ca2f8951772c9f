/*
 * Wraps one data row that describes a class, with fields tagged by the Class and SmallImage column
 * names. States loads the class's states on first access through the adfStateBrowse command and
 * caches them. StateImage builds a horizontal strip of 16-pixel cells once and caches it. Each
 * cell draws the class's small image with the state's own image on top, and each state is told the
 * index of its cell.
 */
namespace Garrotro.Adf.Admin.Generator {
	using System.Data;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;

	using Garrotro.Adf.Data;

	public class ClassMetadata : DbObject {
		#region Constructors

		public ClassMetadata(DataRow row) : base(row) {
		}

		#endregion

		#region Member Variables
		[DbObjectField("Class")]
		short @class;
		[DbObjectField("SmallImage")]
		byte[] smallImageData;

		StateMetadataCollection states;
		void MakeCompilerHappy() {
			@class = @class; smallImageData = smallImageData;
		}
		#endregion
		#region Members
		private StateMetadataCollection Initialize() {
			using (AdfConnection connection= App.Session.CreateConnection()) {
				using (AdfCommand command= App.DataManager.GetCommand("adfStateBrowse")) {
					command.Parameters["@Class"].Value = @class;
					command.Connection = connection;
					using (AdfDataAdapter adapter = new AdfDataAdapter(command)) {
						DataTable table = new DataTable();
						adapter.Fill(table);
						return new StateMetadataCollection(table);
					}
				}
			}
		}
		#endregion
		#region Properties
		public StateMetadataCollection States {
			get {
				if (states == null) {
					states = Initialize();
				}
				return states;
			}
		}
		/// <summary>
		/// Decodes the stored bytes again on every read and returns a copy of the decoded bitmap.
		/// The copy lets the stream be closed in finally without affecting the result. Returns null
		/// when no image bytes were loaded.
		/// </summary>
		internal Image SmallImage {
			get {
				if (smallImageData == null) {
					return null;
				}
				MemoryStream memoryStream = new MemoryStream(smallImageData);
				try {
					using (Bitmap source = new Bitmap(memoryStream)) {
						return new Bitmap(source);
					}
				} finally {
					memoryStream.Close();
				}
			}
		}
		Image stateImage;
		public Image StateImage {
			get {
				// Built once per object; the order and number of cells follow States at that
				// moment.
				if (stateImage == null) {
					int width = States.Count;
					// With no states the strip is one empty cell, as the Bitmap constructor rejects a width of 0.
					Bitmap bitmap = new Bitmap(16 * System.Math.Max(width, 1), 16, PixelFormat.Format32bppArgb);
					using (Graphics graphics = Graphics.FromImage(bitmap)) {
						graphics.FillRectangle(Brushes.Transparent, 0, 0, 16 * width, 16);
						int index = 0;
						Image image = SmallImage;
						foreach (StateMetadata stateMetadata in States) {
							graphics.DrawImageUnscaled(image, index * 16, 0, 16, 16);
							Image overlay = stateMetadata.Image;
							if (overlay != null) {
								graphics.DrawImageUnscaled(stateMetadata.Image, index * 16, 0, 16, 16);
							}
							// The state's cell position in the strip. With 3 states the bitmap is
							// 48×16, the cells start at x 0, 16 and 32, and the states get indices
							// 0, 1 and 2 in the order States yields them.
							stateMetadata.ImageIndex = index;
							index++;
						}
					}
					stateImage = bitmap;
				}
				return stateImage;
			}
		}
		#endregion
	}
}
