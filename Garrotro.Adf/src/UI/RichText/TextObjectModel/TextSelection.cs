using System;
using System.Diagnostics.CodeAnalysis;
using Garrotro.Adf.InteropServices.ComTypes;
using System.Drawing.Design;

namespace Garrotro.Adf.UI.RichText.TextObjectModel {
	/// <summary>
	/// Represents a complete rich-text edit control object model document as a
	/// selection of text.  Objects of this class are never created.  They are returned by
	/// selection methods.
	/// </summary>
	public class TextSelection : TextRange {
		
		/// <summary>
		/// The selection interface is passed on as ITextRange so that the inherited range members
		/// work on the same COM object.
		/// </summary>
		internal TextSelection(ITextSelection o) : base(o as ITextRange) {
		}

		/// <summary>
		/// Hides the base Interface with the wider ITextSelection type; the members of this class
		/// call through it.
		/// </summary>
		internal ITextSelection Interface {
			get { 
				return (ITextSelection)ComObject; 
			}
		}

		/// <summary>
		/// Replaces the current selection with the given text.
		/// </summary>
		/// <param name="text">Replacement string that becomes the current selection after the method completes.</param>
		public void TypeText(string text) {
			Interface.TypeText(text);
		}

		/// <summary>
		/// Returns or sets the seFlags value for self.
		/// </summary>
		public SelectionFlag Flags {
			get { 
				// Cast without checking, the same as the other enum getters.
				return (SelectionFlag)Interface.GetFlags();
			}
			set {
				Interface.SetFlags((int)value);
			}
		}

		/// <summary>
		/// Returns the tomSelectionType value for self.
		/// </summary>
		public SelectionType SelectionType {
			get {
				// This calls the COM GetType method through the interface, not object.GetType.
				return (SelectionType)Interface.GetType();
			}
		}

		/// <summary>
		/// Collapses self to an insertion point and moves it down by cUnit<'gt>tomLineA line, tomParagraphA paragraph, tomScreenA screen, or tomWindowA whole document window quantity. 
		/// </summary>
		/// <param name="unit">Restriction on the range of movement. </param>
		/// <param name="count">Number of units self is moved. </param>
		/// <param name="extend">If TRUE, the selection is extended to the amount moved (so that the anchor remains fixed). 
		/// The extend parameter of the MoveEnd method must be zero (the default) for self to function.</param>
		/// <returns>Number of units moved. </returns>
		public int MoveDown(TextUnit unit, int count, bool extend) {
			// Only line, paragraph, screen and window units are accepted; anything else throws
			// before the COM call.
			if(unit != TextUnit.Line && unit != TextUnit.Paragraph && unit != TextUnit.Screen && unit != TextUnit.Window)
				throw new ArgumentException("invalid argument", "unit");
			
			// extend is passed as 1 or 0; the result is the number of units moved as reported by
			// COM.
			return Interface.MoveDown((int)unit, count, extend ? 1 : 0);
		}

		/// <summary>
		/// Collapses self to an insertion point and moves it down by cUnit<'gt>tomLineA line, tomParagraphA paragraph, tomScreenA screen, or tomWindowA whole document window quantity. 
		/// </summary>
		/// <param name="unit">Restriction on the range of movement. </param>
		/// <param name="extend">If TRUE, the selection is extended to the amount moved (so that the anchor remains fixed). 
		/// The extend parameter of the MoveEnd method must be zero (the default) for self to function.</param>
		/// <returns>Number of units moved. </returns>
		public int MoveDown(TextUnit unit, bool extend) {
			// Single-unit step that keeps the given extend flag.
			return MoveDown(unit, 1, extend);
		}

		/// <summary>
		/// Collapses self to an insertion point and moves it down by cUnit<'gt>tomLineA line, tomParagraphA paragraph, tomScreenA screen, or tomWindowA whole document window quantity. 
		/// </summary>
		/// <param name="unit">Restriction on the range of movement. </param>
		/// <param name="count">Number of units self is moved. </param>
		/// <returns>Number of units moved. </returns>
		public int MoveDown(TextUnit unit, int count) {
			return MoveDown(unit, count, false);
		}

		/// <summary>
		/// Collapses self to an insertion point and moves it down by cUnit<'gt>tomLineA line, tomParagraphA paragraph, tomScreenA screen, or tomWindowA whole document window quantity. 
		/// </summary>
		/// <param name="unit">Restriction on the range of movement. </param>
		/// <returns>Number of units moved. </returns>
		public int MoveDown(TextUnit unit) {
			// One unit with no extension, which collapses the selection to an insertion point.
			return MoveDown(unit, 1, false);
		}

		/// <summary>
		/// Collapses self to an insertion point and moves it up by cUnit<'gt>tomLineA line, tomParagraphA paragraph, tomScreenA screen, or tomWindowA whole document window quantity. 
		/// </summary>
		/// <param name="unit">Restriction on the range of movement. </param>
		/// <param name="count">Number of units self is moved. </param>
		/// <param name="extend">If TRUE, the selection is extended to the amount moved (so that the anchor remains fixed). 
		/// The extend parameter of the MoveEnd method must be zero (the default) for self to function.</param>
		/// <returns>Number of units moved. </returns>
		public int MoveUp(TextUnit unit, int count, bool extend) {
			// Same unit check as MoveDown, so both vertical moves accept the same units.
			if(unit != TextUnit.Line && unit != TextUnit.Paragraph && unit != TextUnit.Screen && unit != TextUnit.Window)
				throw new ArgumentException("invalid argument", "unit");

			return Interface.MoveUp((int)unit, count, extend ? 1 : 0);
		}

		/// <summary>
		/// Collapses self to an insertion point and moves it up by cUnit<'gt>tomLineA line, tomParagraphA paragraph, tomScreenA screen, or tomWindowA whole document window quantity. 
		/// </summary>
		/// <param name="unit">Restriction on the range of movement. </param>
		/// <param name="extend">If TRUE, the selection is extended to the amount moved (so that the anchor remains fixed). 
		/// The extend parameter of the MoveEnd method must be zero (the default) for self to function.</param>
		/// <returns>Number of units moved. </returns>
		public int MoveUp(TextUnit unit, bool extend) {
			return MoveUp(unit, 1, extend);
		}

		/// <summary>
		/// Collapses self to an insertion point and moves it up by cUnit<'gt>tomLineA line, tomParagraphA paragraph, tomScreenA screen, or tomWindowA whole document window quantity. 
		/// </summary>
		/// <param name="unit">Restriction on the range of movement. </param>
		/// <param name="count">Number of units self is moved. </param>
		/// <returns>Number of units moved. </returns>
		public int MoveUp(TextUnit unit, int count) {
			return MoveUp(unit, count, false);
		}

		/// <summary>
		/// Collapses self to an insertion point and moves it up by cUnit<'gt>tomLineA line, tomParagraphA paragraph, tomScreenA screen, or tomWindowA whole document window quantity. 
		/// </summary>
		/// <param name="unit">Restriction on the range of movement. </param>
		/// <returns>Number of units moved. </returns>
		public int MoveUp(TextUnit unit) {
			// One unit with no extension.
			return MoveUp(unit, 1, false);
		}

		/// <summary>
		/// Moves self one character to the left.
		/// </summary>
		/// <param name="unit">Restriction on the range of movement.</param>
		/// <param name="count">Number of units self is moved. </param>
		/// <param name="extend">If True, the selection is extended to the amount moved (so that the anchor remains fixed). 
		/// The extend parameter of the MoveEnd method must be zero (the default) for the MoveUp method to</param>
		/// <returns></returns>
		public int MoveLeft(TextUnit unit, int count, bool extend) {
			// Horizontal moves accept only character and word units; others throw
			// ArgumentException.
			if(unit != TextUnit.Character && unit != TextUnit.Word)
				throw new ArgumentException("invalid argument", "unit");

			// The sign of count goes to COM unchanged.
			return Interface.MoveLeft((int)unit, count, extend ? 1 : 0);
		}

		/// <summary>
		/// Moves self one character to the left.
		/// </summary>
		/// <param name="unit">Restriction on the range of movement.</param>
		/// <param name="extend">If True, the selection is extended to the amount moved (so that the anchor remains fixed). 
		/// The extend parameter of the MoveEnd method must be zero (the default) for the MoveUp method to</param>
		/// <returns></returns>
		public int MoveLeft(TextUnit unit, bool extend) {
			return MoveLeft(unit, 1, extend);
		}

		/// <summary>
		/// Moves self one character to the left.
		/// </summary>
		/// <param name="unit">Restriction on the range of movement.</param>
		/// <param name="count">Number of units self is moved. </param>
		/// <returns></returns>
		public int MoveLeft(TextUnit unit, int count) {
			return MoveLeft(unit, count, false);
		}

		/// <summary>
		/// Moves self one character to the left.
		/// </summary>
		/// <param name="unit">Restriction on the range of movement.</param>
		/// <returns></returns>
		public int MoveLeft(TextUnit unit) {
			return MoveLeft(unit, 1, false);
		}

		/// <summary>
		/// Moves self one character to the right.
		/// </summary>
		/// <param name="unit">Restriction on the range of movement.</param>
		/// <param name="count">Number of units self is moved. </param>
		/// <param name="extend">If True, the selection is extended to the amount moved (so that the anchor remains fixed). 
		/// The extend parameter of the MoveEnd method must be zero (the default) for the MoveUp method to function. If True, the selection is extended to the amount moved (so that the anchor remains fixed). 
		/// The extend parameter of the MoveEnd method must be zero (the default) for the MoveUp method to</param>
		/// <returns></returns>
		public int MoveRight(TextUnit unit, int count, bool extend) {
			// Same unit check as MoveLeft, so both horizontal moves accept the same units.
			if(unit != TextUnit.Character && unit != TextUnit.Word)
				throw new ArgumentException("invalid argument", "unit");

			return Interface.MoveRight((int)unit, count, extend ? 1 : 0);
		}

		/// <summary>
		/// Moves self one character to the right.
		/// </summary>
		/// <param name="unit">Restriction on the range of movement.</param>
		/// <param name="extend">If True, the selection is extended to the amount moved (so that the anchor remains fixed). 
		/// The extend parameter of the MoveEnd method must be zero (the default) for the MoveUp method to function. If True, the selection is extended to the amount moved (so that the anchor remains fixed). 
		/// The extend parameter of the MoveEnd method must be zero (the default) for the MoveUp method to</param>
		/// <returns></returns>
		public int MoveRight(TextUnit unit, bool extend) {
			return MoveRight(unit, 1, extend);
		}

		/// <summary>
		/// Moves self one character to the right.
		/// </summary>
		/// <param name="unit">Restriction on the range of movement.</param>
		/// <param name="count">Number of units self is moved. </param>
		/// <returns></returns>
		public int MoveRight(TextUnit unit, int count) {
			return MoveRight(unit, count, false);
		}

		/// <summary>
		/// Moves self one character to the right.
		/// </summary>
		/// <param name="unit">Restriction on the range of movement.</param>
		/// <returns></returns>
		public int MoveRight(TextUnit unit) {
			return MoveRight(unit, 1, false);
		}

		/// <summary>
		/// Takes self to the beginning of the tomLine, tomColumn, tomRow, or tomStory.
		/// </summary>
		/// <param name="unit">Restriction on the range of movement. Any value other than tomLine, tomRow or tomStory is ignored, and tomStory is used.</param>
		/// <param name="extend">If True, moves the active end of self and leaves the other end anchored. 
		/// If False, moves the active end and moves the other end to take on the same value.</param>
		/// <returns>Cp movement made. When self is at the last character of the line, a TRUE value would cause Cp to move by one. </returns>
		public int HomeKey(TextUnit unit, bool extend) {
			// Line, story, column and row are accepted; any other unit throws here instead of
			// being passed to COM.
			if(unit != TextUnit.Line && unit != TextUnit.Story
				&& unit != TextUnit.Column && unit != TextUnit.Row)
				throw new ArgumentException("invalid argument", "unit");

			// extend true keeps the anchor, so the selection grows toward the start of the unit.
			return Interface.HomeKey((int)unit, extend ? 1 : 0);
		}

		/// <summary>
		/// Takes self to the beginning of the tomLine, tomColumn, tomRow, or tomStory.
		/// </summary>
		/// <param name="unit">Restriction on the range of movement. Any value other than tomLine, tomRow or tomStory is ignored, and tomStory is used.</param>
		/// <returns>Cp movement made. When self is at the last character of the line, a TRUE value would cause Cp to move by one. </returns>
		public int HomeKey(TextUnit unit) {
			return HomeKey(unit, false);
		}

		/// <summary>
		/// Takes self to the end of the tomLine, tomColumn, tomRow, or tomStory.
		/// </summary>
		/// <param name="unit">Restriction on the range of movement. Any value other than tomLine, tomRow or tomStory is ignored, and tomStory is used.</param>
		/// <param name="extend">If True, moves the active end of self and leaves the other end anchored. 
		/// If False, moves the active end and moves the other end to take on the same value.</param>
		/// <returns>Cp movement made. When self is at the last character of the line, a TRUE value would cause Cp to move by one. </returns>
		public int EndKey(TextUnit unit, bool extend) {
			// Same four units as HomeKey; others throw.
			if(unit != TextUnit.Line && unit != TextUnit.Story
				&& unit != TextUnit.Column && unit != TextUnit.Row)
				throw new ArgumentException("invalid argument", "unit");

			// With extend false both ends move to the end position.
			return Interface.EndKey((int)unit, extend ? 1 : 0);
		}

		/// <summary>
		/// Takes self to the end of the tomLine, tomColumn, tomRow, or tomStory.
		/// </summary>
		/// <param name="unit">Restriction on the range of movement. Any value other than tomLine, tomRow or tomStory is ignored, and tomStory is used.</param>
		/// <returns>Cp movement made. When self is at the last character of the line, a TRUE value would cause Cp to move by one. </returns>
		public int EndKey(TextUnit unit) {
			return EndKey(unit, false);
		}
	}
}
