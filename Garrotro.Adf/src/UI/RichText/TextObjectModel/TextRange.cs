using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Garrotro.Adf.InteropServices.ComTypes;
using System.Drawing.Design;

namespace Garrotro.Adf.UI.RichText.TextObjectModel {
	/// <summary>
	/// Represents a complete rich-text edit control object model document as a remote range of text.
	/// </summary>
	public class TextRange : ComWrapper {
		/// <summary>
		/// These alignment flags are added to tomStart or tomEnd when calling GetPoint, so their
		/// values must stay distinct bit patterns that do not collide with those constants.
		/// </summary>
		private const int TA_LEFT = 0;
		private const int TA_RIGHT = 2;
		private const int TA_CENTER = 6;
		private const int TA_TOP = 0;
		private const int TA_BOTTOM = 8;
		private const int TA_BASELINE = 24;

		/// <summary>
		/// Only created from inside the assembly; callers reach ranges through other wrappers such
		/// as GetDuplicate or the story collection.
		/// </summary>
		internal TextRange(ITextRange o) : base(o) {
		}

		/// <summary>
		/// The base class holds the COM object untyped, so every call casts it back to ITextRange
		/// here.
		/// </summary>
		private ITextRange Interface {
			get { 
				return (ITextRange)ComObject; 
			}
		}

		/// <summary>
		/// Gets or sets the rich-text control text of self. 
		/// Unicode code points and formatting characters are included. 
		/// When setting this property, any existing text is overwritten. 
		/// Langauges with complex scripts, such as Thai, have preformatting applied. 
		/// Complex script is a script in which a single visual glyph is composed of multiple code points. For such languages, visual rendering of the text changes as the selection endpoint md several other edit operations move across a code point boundary. 
		/// When setting rich-text control text, the system attempts to convert the text to the code page appropriate to the language of the text.
		/// </summary>
		public string Text {
			// Reads the whole range through the COM object on every access; nothing is cached.
			get {
				return Interface.GetText();
			}
			set {
				Interface.SetText(value);
			}
		}

		/// <summary>
		/// Returns the character at the start of self or sets the start to the specified character value. 
		/// When setting this property, the selected text is overwritten.
		/// </summary>
		public char Char {
			get { 
				return (char)Interface.GetChar();
			}
			set { 
				Interface.SetChar(value);
			}
		}

		/// <summary>
		/// Duplicates self and returns an ITextRange containing that duplicate range.
		/// </summary>
		/// <returns>The duplicated text range.</returns>
		public TextRange GetDuplicate() {
			// A null COM result becomes a null wrapper rather than an empty range, so callers must
			// check for null.
			ITextRange o = Interface.GetDuplicate();
			if(o != null) return new TextRange(o);
			return null;
		}

		/// <summary>
		/// Retrieves self as formatted text or replaces self with the specified formatted text. Formatted text is HTML.
		/// </summary>
		public TextRange FormattedText {
			get { 
				ITextRange o = Interface.GetFormattedText();
				if(o != null) return new TextRange(o);
				return null;
			}
			set {
				// A null value throws NullReferenceException here before the COM call is made.
				Interface.SetFormattedText(value.Interface);
			}
		}

		/// <summary>
		/// Returns or sets the cp (character position) that starts self. 
		/// When setting the character position, self can be in one of two modes: 
		/// • If duplicated empty, the setter moves the insertion point. 
		/// • If the range is not an IP but has been set empty, the setter deselects the range.
		/// </summary>
		public int Start {
			get { 
				return Interface.GetStart();
			}
			set {
				Interface.SetStart(value);
			}
		}

		/// <summary>
		/// Returns or sets the cp (character position) that ends self.
		/// </summary>
		public int End {
			get {
				return Interface.GetEnd();
			}
			set {
				Interface.SetEnd(value);
			}
		}

		/// <summary>
		/// Returns the length of the text range.
		/// </summary>
		private int Length {
			// With Start 3 and End 7 this yields 5, one more than the count of characters between
			// the two positions.
			get {
				return this.End - this.Start + 1;
			}
		}

		/// <summary>
		/// Cached wrapper for the font of the first character; it is built once and reused until
		/// the setter replaces it.
		/// </summary>
		private TextFont font = null;

		/// <summary>
		///	Returns or sets the font that is applied to the first character in self.
		/// </summary>
		public TextFont Font {
			// The first successful read is kept, so later reads return the same TextFont object
			// even after the text changes.
			get { 
				if(font == null) {
					ITextFont o = Interface.GetFont();
					if (o!=null)
						font = new TextFont(o);
				}
				return font;
			}
			// The cached wrapper is disposed and cleared before the new font is applied, so the
			// next read fetches a fresh object from the range.
			set {
				if(font != null) {
					font.Dispose();
					font = null;
				}
				// A null value throws here after the cache has already been dropped.
				Interface.SetFont(value.Interface);
			}
		}

		/// <summary>
		/// Returns or sets the paragraph that is applied to the first character in the range.
		/// </summary>
		public TextPara Para {
			// Unlike Font, a new TextPara wrapper is created on every read, so callers own and
			// should dispose each one.
			get { 
				ITextPara o = Interface.GetPara();
				if(o != null) return new TextPara(o);
				return null;
			}
			set {
				Interface.SetPara(value.Interface);
			}

		}

		/// <summary>
		/// Returns the length of the story that self is a member of.
		/// </summary>
		public int StoryLength {
			get {
				return Interface.GetStoryLength();
			}
		}

		/// <summary>
		/// Returns the story type that self is a member of.. 
		/// </summary>
		public StoryType StoryType {
			get { 
				// The raw integer is cast without checking, so an unknown story type gives an enum
				// value with no named member.
				return (StoryType)Interface.GetStoryType();
			}
		}

		/// <summary>
		/// Collapses self to start.
		/// </summary>
		/// <param name="start">If True, collapses the range to the starting character position as specified by the Start property. 
		/// If False, collapses the range to the ending character position as specified by the End property.</param>
		public void Collapse(bool start) {
			// The bool chooses between tomStart and tomEnd, so true collapses to the start
			// position.
			Interface.Collapse(start ? Constants.tomStart : Constants.tomEnd);
		}

		/// <summary>
		/// Expands self to the character or word that contains the current selection.
		/// </summary>
		/// <param name="unit">How far to expand the range dependent on the enumeration value. </param>
		/// <returns>Returns the difference of the range length before and after the move.</returns>
		public int Expand(TextUnit unit) {
			return Interface.Expand((int)unit);
		}

		/// <summary>
		/// Returns the index value of the unit (narrow enough for the given unit type) at the start of self .
		/// </summary>
		/// <param name="unit">Restriction on the range of units (sentence, paragraph, etc.). </param>
		/// <returns>The index value of the unit.</returns>
		public int GetIndex(TextUnit unit) {
			return Interface.GetIndex((int)unit);
		}

		/// <summary>
		/// Sets the self ends of the text range so that the range starts with the cIndex<'nd> tomUnit>A unit and extends to the cIndex<'nd+1 o> insertion point if the fExtend flag is FALSE. This method is similar to the ITextRange::SetRange method,
		/// except that it sets the range endpoints to unit boundaries, which vary depending on the unit type. 
		/// Moving an endpoint of a range by unit does not change the insertion point for a range,
		/// as it does with the ITextRange move methods.
		/// </summary>
		/// <param name="unit">Restriction on the range of units (sentence, paragraph, etc.). </param>
		/// <param name="index">The index value of the unit. </param>
		/// <param name="extend">If TRUE, only moves the active end of the text range.
		/// If FALSE, the active and anchor ends are changed.</param>
		public void SetIndex(TextUnit unit, int index, bool extend) {
			// The bool becomes 1 or 0 because the COM method takes an integer flag.
			Interface.SetIndex((int)unit, index, extend ? 1 : 0);
		}

		/// <summary>
		/// Sets the self ends of the text range so that the range starts with the cIndex<'nd>tomUnitA unit and extends to the cIndex<'nd+1 o>insertion point if the fExtend flag is FALSE. This method is similar to the ITextRange::SetRange method,
		/// except that it sets the range endpoints to unit boundaries, which vary depending on the unit type. 
		/// Moving an endpoint of a range by unit does not change the insertion point for a range,
		/// as it does with the ITextRange move methods.
		/// </summary>
		/// <param name="unit">Restriction on the range of units (sentence, paragraph, etc.). </param>
		/// <param name="index">The index value of the unit. </param>
		public void SetIndex(TextUnit unit, int index) {
			SetIndex(unit, index, false);
		}

		/// <summary>
		/// Sets the self ends of the text range to character boundaries so that the range starts at cp cpFirst and extends to char cpLim. 
		/// This method does not force the start point of the range to a character boundary. 
		/// If you use a start that falls in the middle of a Unicode surrogate pair or one or more combining characters, the adjustment of the start and end codepoints does not maintain the integrity of the range,
		/// which would produce unpredictable results within the text object model (TOM) architecture.
		/// </summary>
		/// <param name="start"></param>
		/// <param name="end"></param>
		public void SetRange(int start, int end) {
			// Equal positions are rejected, so this wrapper cannot set an empty range (an
			// insertion point); use Collapse for that.
			if(start >= end) throw new ArgumentException("start must be less than end");
			Interface.SetRange(start, end);
		}

		/// <summary>
		/// Checks if the given range is in self by checking their starting and ending positions. 
		/// If the method succeeds, it sets the value of pB to True if the given range is contained within self, which is a region between two given character positions; otherwise, it returns False.
		/// </summary>
		/// <param name="range">ITextRange to check for containment. </param>
		/// <returns>If True, self contains the given range. If False, self does not contain the given range.</returns>
		public bool InRange(TextRange range) {
			// The COM call returns an integer, and only an exact match with vbTrue counts as true.
			return Interface.InRange(range.Interface) == Constants.vbTrue;
		}

		/// <summary>
		/// Checks whether the given range is within the same story (a story is stream-specific text, such as the document text or a specific footnote) as self. 
		/// If the method succeeds, it sets the value of pB to True if the given range is contained within the same story, or to False if it is not contained in the story.
		/// </summary>
		/// <param name="range">ITextRange to check for containment. </param>
		/// <returns>If True, self contains the given range. If False, self does not contain the given range.</returns>
		public bool InStory(TextRange range) {
			return Interface.InStory(range.Interface) == Constants.vbTrue;
		}

		/// <summary>
		/// Checks if the given text range is the same as self. 
		/// Returns True if the starting and the ending character positions are exactly the same.
		/// </summary>
		/// <param name="range">ITextRange to check for containment. </param>
		/// <returns>If True, self contains the given range. If False, self does not contain the given range.</returns>
		public bool IsEqual(TextRange range) {
			// As with InRange, any result other than vbTrue is reported as false.
			return Interface.IsEqual(range.Interface) == Constants.vbTrue;;
		}

		/// <summary>
		/// Sets all of self to null, clears the selection background, and sets the selection start and end characters to the values of self.
		/// </summary>
		public void Select() {
			Interface.Select();
		}

		/// <summary>
		/// Returns the first character position of a unit.
		/// </summary>
		/// <param name="unit">Restriction on the range of units (sentence, paragraph, etc.).</param>
		/// <param name="extend">If True, extends self as far as is required to enclose a unit.
		/// If False, returns the character position that starts the unit. </param>
		/// <returns></returns>
		public int StartOf(TextUnit unit, bool extend) {
			// Returns the COM result as is, with extend passed as 1 or 0.
			return Interface.StartOf((int)unit, extend ? 1 : 0);
		}

		/// <summary>
		/// Returns the first character position of a unit.
		/// </summary>
		/// <param name="unit">Restriction on the range of units (sentence, paragraph, etc.).</param>
		/// <returns></returns>
		public int StartOf(TextUnit unit) {
			return StartOf(unit, false);
		}

		/// <summary>
		/// Returns the last character position of a unit.
		/// </summary>
		/// <param name="unit">Restriction on the range of units (sentence, paragraph, etc.).</param>
		/// <param name="extend">If True, extends the range as far as is required to enclose a unit. 
		/// If False, returns the character position that ends the unit.</param>
		/// <returns></returns>
		public int EndOf(TextUnit unit, bool extend) {
			return Interface.EndOf((int)unit, extend ? 1 : 0);
		}

		/// <summary>
		/// Returns the last character position of a unit.
		/// </summary>
		/// <param name="unit">Restriction on the range of units (sentence, paragraph, etc.).</param>
		/// <returns></returns>
		public int EndOf(TextUnit unit) {
			return EndOf(unit, false);
		}

		/// <summary>
		/// Collapses self to an insertion point and moves it forward or backward by unit. 
		/// If the selection is not an insertion point before the method is called, self 
		/// is first collapsed to the beginning (if the moveUnit value is positive) or to the 
		/// end (if moveUnit is negative) of the selection, according to the current direction 
		/// of the selection. After that it is moved by unit. When forward parameter is True,
		///the forward direction is used, otherwise the reverse direction is used.
		///The cUnit parameter specifies the restriction on the range of movement. 
		///For example, when the tomWord value is provided, self is moved by word boundary.
		/// </summary>
		/// <param name="unit">Restriction on the range of movement. For example, when the tomWord value is provided, self is moved by word boundary.</param>
		/// <param name="count">Number of units self is moved. If the count value is positive,
		/// the move is in the forward direction; if the count value is negative, the move is in
		/// the backward direction. Specify tomForward or tomBackward to go in the forward or
		/// backward directions, respectively.</param>
		/// <returns>The difference of the range length before and after the move. It is zero if an error occurs or no movement was available. </returns>
		public int Move(TextUnit unit, int count) {
			// The count's sign sets the direction; the result is whatever the COM method returns.
			return Interface.Move((int)unit, count);
		}

		/// <summary>
		/// Collapses self to an insertion point and moves it forward or backward by unit. 
		/// If the selection is not an insertion point before the method is called, self 
		/// is first collapsed to the beginning (if the moveUnit value is positive) or to the 
		/// end (if moveUnit is negative) of the selection, according to the current direction 
		/// of the selection. After that it is moved by unit. When forward parameter is True,
		///the forward direction is used, otherwise the reverse direction is used.
		///The cUnit parameter specifies the restriction on the range of movement. 
		///For example, when the tomWord value is provided, self is moved by word boundary.
		/// </summary>
		/// <param name="unit">Restriction on the range of movement. For example, when the tomWord value is provided, self is moved by word boundary.</param>
		/// <returns></returns>
		public int Move(TextUnit unit) {
			return Move(unit, 1);
		}

		/// <summary>
		/// Moves the start of self toward the end of the document by unit, with a maximum of cUnit units or until collapsed.
		/// </summary>
		/// <param name="unit">An enumeration that indicates the unit to be moved. Any text unit can be specified.</param>
		/// <param name="count">Number of units self is moved. </param>
		/// <returns>The difference of the range length before and after the move. </returns>
		public int MoveStart(TextUnit unit, int count) {
			return Interface.MoveStart((int)unit, count);
		}

		/// <summary>
		/// Moves the start of self toward the end of the document by unit, with a maximum of cUnit units or until collapsed.
		/// </summary>
		/// <param name="unit">An enumeration that indicates the unit to be moved. Any text unit can be specified.</param>
		/// <returns></returns>
		public int MoveStart(TextUnit unit) {
			return MoveStart(unit, 1);
		}

		/// <summary>
		/// Moves the start of self toward the end of the document by character, with a maximum of one unit or until collapsed.
		/// </summary>
		/// <returns></returns>
		public int MoveStart() {
			// Shorthand for one character forward.
			return MoveStart(TextUnit.Character, 1);
		}

		/// <summary>
		/// Moves the end of self toward the end of the document by unit, with a maximum of cUnit units or until collapsed.
		/// </summary>
		/// <param name="unit">An enumeration that indicates the unit to be moved. Any text unit can be specified.</param>
		/// <param name="count">Number of units self is moved. </param>
		/// <returns>The difference of the range length before and after the move. </returns>
		public int MoveEnd(TextUnit unit, int count) {
			return Interface.MoveEnd((int)unit, count);
		}

		/// <summary>
		/// Moves the end of self toward the end of the document by unit, with a maximum of cUnit units or until collapsed.
		/// </summary>
		/// <param name="unit">An enumeration that indicates the unit to be moved. Any text unit can be specified.</param>
		/// <returns></returns>
		public int MoveEnd(TextUnit unit) {
			return MoveEnd(unit, 1);
		}

		/// <summary>
		/// Moves the end of self toward the end of the document by character, with a maximum of one unit or until collapsed.
		/// </summary>
		/// <returns></returns>
		public int MoveEnd() {
			return MoveEnd(TextUnit.Character, 1);
		}

		/// <summary>
		/// Deletes the character unit at the start of self.
		/// </summary>
		/// <param name="unit">An enumeration value that indicates what to delete.</param>
		/// <param name="count">If 0, deletes the rest of the count. 
		/// When the count is greater than 0, the count gives the number of times to delete the N+1th (start) to N+cUnit'th (end) unit, depending on the sign. 
		/// If the count is less than 0 (and unit is not tomToken), a count cUnit of zero deletes to the end of the count. 
		/// When the count is less than 0, the count gives the number of times to delete the N-1th (start) to N-cUnit'th (end) unit, depending on the sign. 
		/// If the count is greater than 0 (and cUnit is not tomToken), a count of zero deletes back to the text of the count. 
		/// When the count is greater than 0, the count gives the number of times to delete the N+1th (start) to N+cUnit'th (end) unit, depending on the sign. </param>
		/// <returns>The difference in size of the range start to end after the deletion from that before. </returns>
		public int Delete(TextUnit unit, int count) {
			// The unit and count go to COM unchanged, so the sign and zero rules of the count
			// apply as documented above.
			return Interface.Delete((int)unit, count);
		}

		/// <summary>
		/// Deletes the character unit at the start of self.
		/// </summary>
		/// <param name="count">If 0, deletes the rest of the count. 
		/// When the count is greater than 0, the count gives the number of times to delete the N+1th (start) to N+cUnit'th (end) unit, depending on the sign. 
		/// If the count is less than 0 (and unit is not tomToken), a count cUnit of zero deletes to the end of the count. 
		/// When the count is less than 0, the count gives the number of times to delete the N-1th (start) to N-cUnit'th (end) unit, depending on the sign. 
		/// If the count is greater than 0 (and cUnit is not tomToken), a count of zero deletes back to the text of the count. 
		/// When the count is greater than 0, the count gives the number of times to delete the N+1th (start) to N+cUnit'th (end) unit, depending on the sign.</param>
		/// <returns></returns>
		public int Delete(int count) {
			return Delete(TextUnit.Character, count);
		}

		/// <summary>
		/// Deletes the character unit at the start of self.
		/// </summary>
		/// <returns></returns>
		public int Delete() {
			// A count of zero is passed, not one.
			return Delete(TextUnit.Character, 0);
		}

		/// <summary>
		/// Checks whether self can be edited. 
		/// </summary>
		/// <returns>If True, the range can be edited. If False, the range can not be edited. </returns>
		public bool CanEdit {
			get { 
				return Interface.CanEdit() == Constants.vbTrue;
			}
		}

		/// <summary>
		/// Sets the case of self to tomMatchCase, tomSentenceCase, or tomLowerCase, tomUpperCase or tomTitleCase (these are members of the tomConstants enumeration). 
		/// If the range is 0-length, the method operates on the characters to the right of the insertion point. 
		/// If one or the other of the ends of the range is in the middle of a Unicode surrogate character and a TOMWIN_400 or TOMWIN_450 version of the TOM is in effect, 
		/// then at that application version level, TOM will strictly enforce cases that disallow changing the boundaries of self by this method. 
		/// On the other hand, if a TOMWIN_950 version is in effect and there are boundary-containing surrogate pairs and expanding correspondences between lower and upper case, 
		/// self is allowed to expand to wholly contain these pairs. At this application level, the value returned in pcchChange after successful execution of this method might be nonzero,
		/// indicating the amount by which the character count of self has changed (sometimes negative) as a result of case change. 
		/// At the highest [application] version level, the TOMWIN_950 method will not generally allow the ranges that contain different numbers of code points after ChangeCase to have the same number of characters and vice versa, 
		/// ensuring that self and the updated range always end on WCHAR boundaries. This is more restrictive than the case when pfIncludeAlphanumeric is True, 
		/// at which level, if the range does not end on a WCHAR boundary before this method is called, 
		/// then after this method is called, it will never end on a WCHAR boundary.
		/// </summary>
		/// <param name="type">Type of case to set.</param>
		public void ChangeCase(TextCase type) {
			Interface.ChangeCase((int)type);
		}

		/// <summary>
		/// Returns a Rectangle structure that encloses self.
		/// </summary>
		public System.Drawing.Rectangle GetBounds() {
			int left, top;
			// Sums tomStart with top-left alignment to get the top-left corner of the first
			// character.
			Interface.GetPoint(Constants.tomStart + TA_TOP + TA_LEFT, out left, out top);
			int right, bottom;
			// Sums tomEnd with bottom-left alignment, so the right edge is the left side of the
			// last position, not the far edge of the glyph.
			Interface.GetPoint(Constants.tomEnd + TA_BOTTOM + TA_LEFT, out right, out bottom);
			// FromLTRB gives width right minus left, so a range on one line starting at x 10 and
			// ending at x 60 gives width 50.
			return System.Drawing.Rectangle.FromLTRB(left, top, right, bottom);
		}

		
		/// <summary>
		/// Scrolls self until the top or bottom of the range is visible. The alignment of the range in window is not specified; this is ambiguous if the range is longer than the screen.
		/// </summary>
		/// <param name="start"></param>
		public void ScrollIntoView(bool start) {
			// true scrolls to the start of the range, false to the end.
			Interface.ScrollIntoView(start ? Constants.tomStart : Constants.tomEnd);
		}
	}
}
