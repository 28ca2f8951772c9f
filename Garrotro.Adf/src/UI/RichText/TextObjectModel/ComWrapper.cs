using System;
using System.Runtime.InteropServices;

namespace Garrotro.Adf.UI.RichText.TextObjectModel {
	/// <summary>
	/// Base of the Text Object Model wrappers: holds the COM object and releases it on Dispose.
	/// </summary>
	public abstract class ComWrapper : IDisposable {
		private object comObject;

		protected ComWrapper(object comObject) {
			this.comObject = comObject;
		}

		/// <summary>
		/// The wrapped COM object; null once disposed.
		/// </summary>
		public object ComObject {
			get { return comObject; }
		}

		public void Dispose() {
			if (comObject != null && Marshal.IsComObject(comObject))
				Marshal.ReleaseComObject(comObject);
			comObject = null;
		}
	}
}
