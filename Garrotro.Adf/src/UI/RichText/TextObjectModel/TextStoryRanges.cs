using System.Diagnostics.CodeAnalysis;
using Garrotro.Adf.InteropServices.ComTypes;
using System.Drawing.Design;

namespace Garrotro.Adf.UI.RichText.TextObjectModel {
	/// <summary>
	/// Represents selected or non-selected range of text in a story.
	/// </summary>
	public class TextStoryRanges : ComWrapper {

		/// <summary>
		/// Created only inside the assembly, around the story collection COM object.
		/// </summary>
		internal TextStoryRanges(ITextStoryRanges o) : base(o) {
		}

		internal ITextStoryRanges Interface {
			get { 
				return (ITextStoryRanges)ComObject; 
			}
		}

		/// <summary>
		/// Returns the number of globbers in this collection.
		/// </summary>
		public int Count {
			get { 
				return Interface.GetCount();
			}
		}

		/// <summary>
		/// Returns the globber at the specified index in this collection.
		/// </summary>
		public TextRange this[int index] {
			get { 
				// The index goes to COM unchanged; a null item becomes a null range instead of
				// throwing.
				ITextRange o = Interface.Item(index);
				if(o != null) return new TextRange(o);
				return null;
			}
		}
	}
}
