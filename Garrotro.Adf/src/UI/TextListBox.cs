using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Garrotro.Adf.Data;
using Garrotro.Adf.StyledControls;

namespace Garrotro.Adf.UI {
	/// <summary>
	/// A text box holding a list of documents (<see cref="DocumentRecord"/>s), shown by name and
	/// separated by "; ". Names the user types are looked up when the box is left: in the combo
	/// list named by <see cref="AutoCompleteList"/> (filtered by <see cref="RowFilter"/>), else
	/// among the documents of <see cref="DocumentClass"/>. Double-clicking a name opens the
	/// document.
	/// </summary>
	public class TextListBox : RichText.RichTextBox {
		internal const string ItemSeparator = "; ";
		private string autoCompleteList = string.Empty;
		private string documentClass = string.Empty;
		private string rowFilter = string.Empty;
		private ItemCollection items;
		private bool appending;

		public TextListBox() {
			GarrotroStyle = GarrotroStyler.Style.Text;
		}

		[DefaultValue(GarrotroStyler.Style.Text)]
		public GarrotroStyler.Style GarrotroStyle { get; set; }

		/// <summary>
		/// Name of the combo data source (App.ComboDataSources) that typed names are looked up in.
		/// </summary>
		[DefaultValue("")]
		public string AutoCompleteList {
			get { return autoCompleteList; }
			set { autoCompleteList = value ?? string.Empty; }
		}

		/// <summary>
		/// Class name of the documents the box takes, e.g. "Adf.Employee".
		/// </summary>
		[DefaultValue("")]
		public string DocumentClass {
			get { return documentClass; }
			set { documentClass = value ?? string.Empty; }
		}

		[DefaultValue("")]
		public string RowFilter {
			get { return rowFilter; }
			set { rowFilter = value ?? string.Empty; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ItemCollection Items {
			get {
				if (items == null)
					items = new ItemCollection(this);
				return items;
			}
		}

		protected override void OnLayout(LayoutEventArgs e) {
			base.OnLayout(e);
			GarrotroStyler.Apply(this, GarrotroStyle);
		}

		/// <summary>
		/// Appends a document (or any object, shown by its text) at the end of the list. TextChanged
		/// is raised once, when the object is in <see cref="Items"/>.
		/// </summary>
		internal void AppendItem(object item) {
			if (!IsHandleCreated)
				CreateHandle();
			appending = true;
			try {
				if (TextLength > 0 && !Text.TrimEnd().EndsWith(ItemSeparator.Trim())) {
					Select(TextLength, 0);
					SelectedText = ItemSeparator;
				}
				Objects.Insert(TextLength, item);
			}
			finally {
				appending = false;
			}
			OnTextChanged(EventArgs.Empty);
		}

		protected override void OnTextChanged(EventArgs e) {
			if (!appending)
				base.OnTextChanged(e);
		}

		/// <summary>
		/// The filter applied to <see cref="AutoCompleteList"/> when names are looked up.
		/// </summary>
		protected virtual string LookupFilter {
			get { return rowFilter; }
		}

		protected override void OnValidating(CancelEventArgs e) {
			ResolveText();
			base.OnValidating(e);
		}

		/// <summary>
		/// Turns the names typed between the documents into documents; names that match none
		/// stay as typed text after the documents.
		/// </summary>
		protected void ResolveText() {
			string text = Text;
			List<object> found = new List<object>();
			List<string> unknown = new List<string>();
			bool resolved = false;
			System.Text.StringBuilder typed = new System.Text.StringBuilder();
			for (int i = 0; i <= text.Length; i++) {
				object item = i < text.Length ? GetObjectAtSafe(i) : null;
				if (item == null && i < text.Length) {
					typed.Append(text[i]);
					continue;
				}
				foreach (string name in typed.ToString().Split(';')) {
					if (name.Trim().Length == 0)
						continue;
					DocumentRecord record = Lookup(name.Trim());
					if (record != null && !found.Contains(record))
					{
						found.Add(record);
						resolved = true;
					}
					else if (record == null)
						unknown.Add(name.Trim());
				}
				typed.Length = 0;
				if (item != null) {
					if (!found.Contains(item))
						found.Add(item);
					while (i + 1 < text.Length && GetObjectAtSafe(i + 1) == item)
						i++;
				}
			}
			// With no typed name turned into a document the text stays as it is (unknown names too).
			if (!resolved && found.Count == Objects.Count)
				return;
			SetItems(found);
			if (unknown.Count > 0) {
				Select(TextLength, 0);
				SelectedText = (TextLength > 0 ? ItemSeparator : string.Empty) + string.Join(ItemSeparator, unknown.ToArray());
			}
		}

		private object GetObjectAtSafe(int position) {
			return IsHandleCreated ? GetObjectAt(position) : null;
		}

		/// <summary>
		/// Replaces the list with <paramref name="values"/>.
		/// </summary>
		protected virtual void SetItems(IList values) {
			Clear();
			foreach (object value in values)
				AppendItem(value);
		}

		/// <summary>
		/// Finds the document named <paramref name="name"/> (exactly, or else the first whose
		/// name starts with it); null when there is none.
		/// </summary>
		protected virtual DocumentRecord Lookup(string name) {
			if (autoCompleteList.Length == 0)
				return documentClass.Length > 0 ? App.DataManager.GetDocumentRecord(documentClass, name) : null;
			ComboDataSource source = App.ComboDataSources[autoCompleteList];
			string column = source.ContainsColumn("FileAs") ? "FileAs" : "Name";
			DataRowView match = null;
			foreach (DataRowView row in source.GetDataView(LookupFilter, column)) {
				string value = Convert.ToString(row[column]);
				if (string.Compare(value, name, true) == 0) {
					match = row;
					break;
				}
				if (match == null && value.StartsWith(name, StringComparison.CurrentCultureIgnoreCase))
					match = row;
			}
			if (match == null)
				return null;
			short @class = documentClass.Length > 0 ? App.DocumentManager.GetClass(documentClass)
				: App.DocumentManager.Documents[source.DocumentGuid].Class;
			return App.DataManager.GetDocumentRecord(@class, Convert.ToInt32(match["ID"]));
		}

		/// <summary>
		/// Opens the document under the caret; an attached file the window opens (FrameWindowBase.OpenAttachment).
		/// </summary>
		protected override void OnOpenObject(EventArgs e) {
			base.OnOpenObject(e);
			object value = GetObjectAtSafe(SelectionStart);
			Attachment attachment = value as Attachment;
			DocumentRecord record = attachment != null ? attachment.DocumentRecord : value as DocumentRecord;
			if (record == null && attachment == null)
				return;
			try {
				if (record == null) {
					((FrameWindowBase)FindForm()).OpenAttachment(attachment);
					return;
				}
				IDataItem item = App.DocumentManager.Documents[record.Class].GetByID(new object[] { record.ID });
				App.WindowManager.Open(item, null);
			}
			catch (Exception ex) {
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// The objects of a <see cref="TextListBox"/>, in the order they are shown.
		/// </summary>
		public class ItemCollection : IEnumerable {
			private TextListBox owner;

			internal ItemCollection(TextListBox owner) {
				this.owner = owner;
			}

			public int Count {
				get { return owner.Objects.Count; }
			}

			public object this[int index] {
				get { return owner.Objects[index]; }
			}

			public void Add(object item) {
				owner.AppendItem(item);
			}

			public void Clear() {
				owner.Clear();
			}

			public bool Contains(object item) {
				return owner.Objects.Count > 0 && owner.Objects.Contains(item);
			}

			public void Remove(object item) {
				ArrayList rest = new ArrayList();
				foreach (object value in this) {
					if (!Equals(value, item))
						rest.Add(value);
				}
				if (rest.Count != Count)
					owner.SetItems(rest);
			}

			public IEnumerator GetEnumerator() {
				ArrayList list = new ArrayList();
				for (int i = 0; i < Count; i++)
					list.Add(this[i]);
				return list.GetEnumerator();
			}
		}
	}
}
