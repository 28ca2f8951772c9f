using System;
using System.Collections;
using System.ComponentModel;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI {
	/// <summary>
	/// A <see cref="TextListBox"/> holding at most one document: <see cref="Value"/> is its ID
	/// (DBNull when empty) and <see cref="SelectedItem"/> its record.
	/// </summary>
	public class DocumentReference : TextListBox {
		private static readonly object ValueChangedEvent = new object();
		private DocumentRecord notified;
		private int updating;

		public DocumentReference() {
			Multiline = false;
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DocumentRecord SelectedItem {
			get {
				// A closed dialog's handle is gone with the text's objects; its document stays the one last notified.
				if (!IsHandleCreated)
					return notified;
				for (int i = 0; i < Objects.Count; i++) {
					DocumentRecord record = Objects[i] as DocumentRecord;
					if (record != null)
						return record;
				}
				return null;
			}
			set {
				updating++;
				try {
					Clear();
					if (value != null)
						AppendItem(value);
				}
				finally {
					updating--;
				}
				CheckValueChanged();
			}
		}

		/// <summary>
		/// ID of the document, or DBNull; setting an ID loads the record of <see cref="TextListBox.DocumentClass"/>.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Value {
			get {
				DocumentRecord record = SelectedItem;
				return record == null ? (object)DBNull.Value : record.ID;
			}
			set {
				if (value == null || value is DBNull)
					SelectedItem = null;
				else if (SelectedItem == null || SelectedItem.ID != Convert.ToInt32(value))
					SelectedItem = App.DataManager.GetDocumentRecord(DocumentClass, Convert.ToInt32(value));
			}
		}

		[Browsable(false)]
		public string FileAs {
			get {
				DocumentRecord record = SelectedItem;
				return record == null ? string.Empty : record.FileAs;
			}
		}

		public event EventHandler ValueChanged {
			add { Events.AddHandler(ValueChangedEvent, value); }
			remove { Events.RemoveHandler(ValueChangedEvent, value); }
		}

		protected virtual void OnValueChanged(EventArgs e) {
			EventHandler handler = (EventHandler)Events[ValueChangedEvent];
			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// Only the last document found is kept.
		/// </summary>
		protected override void SetItems(IList values) {
			updating++;
			try {
				base.SetItems(values.Count > 1 ? new object[] { values[values.Count - 1] } : values);
			}
			finally {
				updating--;
			}
			CheckValueChanged();
		}

		protected override void OnObjectDeleted(RichText.RichTextObjectEventArgs e) {
			base.OnObjectDeleted(e);
			CheckValueChanged();
		}

		private void CheckValueChanged() {
			if (updating > 0)
				return;
			DocumentRecord current = SelectedItem;
			if (object.Equals(current, notified))
				return;
			notified = current;
			OnValueChanged(EventArgs.Empty);
		}
	}
}
