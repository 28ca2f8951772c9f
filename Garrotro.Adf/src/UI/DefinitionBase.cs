/*
 * Holds the shared state of a grid definition: its requested Size, MinSize and MaxSize as
 * GridLength, its owning GridLayoutManager, a Key, and the internal integers FinalSize and
 * FinalOffset. Parent is read-only to the public and is set only through ParentInternal. The Key
 * setter turns null into an empty string and skips unchanged values. Other changes go to
 * SetKeyCore, which each subclass implements. Min and max sizes reject star lengths.
 */
using System;

namespace Garrotro.Adf.UI {
	public abstract class DefinitionBase : System.ComponentModel.Component {
		private string key = string.Empty;
		
		private GridLength size;
		private GridLength minSize;
		private GridLength maxSize;
		private int finalSize;
		private int finalOffset;
		
		internal GridLayoutManager ParentInternal {
			get {
				return parent;
			}
			set {
				parent = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public GridLayoutManager Parent {
			get { return ParentInternal; }
		}

		[System.ComponentModel.DefaultValue("")]
		public string Key {
			get {
				return KeyInternal;
			}
			set {
				// Null is stored as empty, so Key never holds null through this setter.
				if (value == null) {
					value = string.Empty;
				}
				if (KeyInternal != value) {
					SetKeyCore(value);
				}
			}
		}

		/// <summary>
		/// Writes the key without calling SetKeyCore, so subclasses can store a key without
		/// recursing.
		/// </summary>
		internal string KeyInternal {
			get {
				return key;
			}
			set {
				key = value;
			}
		}

		internal int FinalOffset {
			get {
				return finalOffset;
			}
			set {
				finalOffset = value;
			}
		}

		internal int FinalSize {
			get {
				return finalSize;
			}
			set {
				finalSize = value;
			}
		}

		internal GridLength MinSize {
			get {
				return minSize;
			}
			set {
				// Precondition: value.IsStar != true
				if ( value.IsStar )
				{
				    // A star length is rejected with an ArgumentException that has no message.
				    throw new System.ArgumentException();
				}
				
				minSize = value;
			}
		}

		internal GridLength MaxSize {
			get {
				return maxSize;
			}
			set {
				// Precondition: value.IsStar != true
				if ( value.IsStar )
				{
				    throw new System.ArgumentException();
				}
				
				maxSize = value;
			}
		}

		/// <summary>
		/// Unlike MinSize and MaxSize, any length, star included, is accepted.
		/// </summary>
		internal GridLength Size {
			get {
				return size;
			}
			set {
				size = value;
			}
		}

		protected DefinitionBase() {
		}

		protected abstract void SetKeyCore(string newKey);
		private GridLayoutManager parent;
	}
}
