using System;
using System.Collections.Generic;
using System.Drawing;

namespace Garrotro.Adf.UI.RichText {
	/// <summary>
	/// The objects embedded in a <see cref="RichTextBox"/>. Each object is shown as its text and
	/// followed through edits of the text: an object whose text is changed or removed is deleted
	/// and reported to the owner.
	/// </summary>
	internal class RichEditOle : IDisposable {
		private IRichEditOle ole;
		private RichTextBox owner;
		private List<RichEditViewObject> objects = new List<RichEditViewObject>();
		private string knownText;
		private bool inserting;

		public RichEditOle(IRichEditOle ole, RichTextBox owner) {
			this.ole = ole;
			this.owner = owner;
			knownText = owner.Text;
			owner.TextChanged += new EventHandler(Owner_TextChanged);
		}

		public int ObjectCount {
			get {
				Synchronize();
				return objects.Count;
			}
		}

		public object GetObject(int index) {
			Synchronize();
			return objects[index].Object;
		}

		/// <summary>
		/// The object whose text covers character position <paramref name="cp"/>, or null.
		/// </summary>
		public object GetObjectAt(int cp) {
			Synchronize();
			foreach (RichEditViewObject item in objects) {
				if (cp >= item.Start && cp < item.Start + item.Length)
					return item.Object;
			}
			return null;
		}

		/// <summary>
		/// Inserts the object's text at <paramref name="position"/>, or at the caret when it is -1.
		/// </summary>
		public void InsertObject(object value, int position, Color color) {
			Synchronize();
			RichEditViewObject item = new RichEditViewObject(value);
			if (position < 0 || position > owner.TextLength)
				position = owner.SelectionStart;
			inserting = true;
			try {
				owner.Select(position, 0);
				owner.SelectionColor = color;
				owner.SelectedText = item.Text;
			}
			finally {
				inserting = false;
			}
			foreach (RichEditViewObject other in objects) {
				if (other.Start >= position)
					other.Start += item.Length;
			}
			item.Start = position;
			int index = 0;
			while (index < objects.Count && objects[index].Start < position)
				index++;
			objects.Insert(index, item);
			knownText = owner.Text;
		}

		private void Owner_TextChanged(object sender, EventArgs e) {
			if (!inserting)
				Synchronize();
		}

		/// <summary>
		/// Finds each object's text again, in order, after the text was edited.
		/// </summary>
		private void Synchronize() {
			string text = owner.Text;
			if (text == knownText)
				return;
			knownText = text;
			List<RichEditViewObject> lost = new List<RichEditViewObject>();
			int from = 0;
			foreach (RichEditViewObject item in objects) {
				int at = item.Start >= from && item.Start + item.Length <= text.Length
					&& string.CompareOrdinal(text, item.Start, item.Text, 0, item.Length) == 0
					? item.Start : text.IndexOf(item.Text, from, StringComparison.Ordinal);
				if (at < 0 || item.Length == 0) {
					lost.Add(item);
					continue;
				}
				item.Start = at;
				from = at + item.Length;
			}
			foreach (RichEditViewObject item in lost) {
				objects.Remove(item);
				owner.InvokeDeleteObject(item);
			}
		}

		public void Dispose() {
			owner.TextChanged -= new EventHandler(Owner_TextChanged);
			objects.Clear();
			ole = null;
		}
	}
}
