using System;
using Garrotro.Adf.InteropServices.ComTypes;

namespace Garrotro.Adf.UI.RichText {
	/// <summary>
	/// Answers the rich edit control's OLE callbacks: no storage or in-place frame is offered,
	/// insertions and pasted data are accepted, and the control's own defaults serve the rest.
	/// </summary>
	internal class RichEditOleCallback : IRichEditOleCallback {
		private const int S_OK = 0;
		private const int E_NOTIMPL = unchecked((int)0x80004001);
		private RichTextBox owner;

		public RichEditOleCallback(RichTextBox owner) {
			this.owner = owner;
		}

		public int GetNewStorage(out object storage) {
			storage = null;
			return E_NOTIMPL;
		}

		public int GetInPlaceContext(out object frame, out object document, out OLEINPLACEFRAMEINFO frameInfo) {
			frame = null;
			document = null;
			frameInfo = new OLEINPLACEFRAMEINFO();
			return E_NOTIMPL;
		}

		public int ShowContainerUI(bool fShow) {
			return S_OK;
		}

		public int QueryInsertObject(ref Guid clsid, object storage, int cp) {
			return S_OK;
		}

		public int DeleteObject(IOleObject oleobj) {
			owner.InvokeDeleteObject(oleobj);
			return S_OK;
		}

		public int QueryAcceptData(object dataObject, ref short cfFormat, int reco, bool really, IntPtr metaPict) {
			return S_OK;
		}

		public int ContextSensitiveHelp(bool enterMode) {
			return S_OK;
		}

		public int GetClipboardData(ref CHARRANGE chrg, int reco, out object dataObject) {
			dataObject = null;
			return E_NOTIMPL;
		}

		public int GetDragDropEffect(bool fDrag, int grfKeyState, out int effect) {
			effect = 0;
			return E_NOTIMPL;
		}

		public int GetContextMenu(short selType, IOleObject oleObj, ref CHARRANGE chrg, out IntPtr hMenu) {
			hMenu = IntPtr.Zero;
			return S_OK;
		}
	}
}
