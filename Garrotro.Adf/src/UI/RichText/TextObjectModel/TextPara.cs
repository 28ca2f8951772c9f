using System;
using Garrotro.Adf.InteropServices.ComTypes;

namespace Garrotro.Adf.UI.RichText.TextObjectModel
{
    /// <summary>
    /// Provides properties and methods for working with paragraph attributes.
    /// </summary>
    /// <remarks>Don't try to cast the <see cref="ComWrapper.ComObject"/> property
    /// to an <b>ITextPara</b> interface.</remarks>
    public class TextPara : ComWrapper
    {

        internal TextPara(ITextPara o)
            : base(o)
        {
        }

        internal new ITextPara Interface
        {
            get
            {
                return (ITextPara)this.ComObject;
            }
        }


        /// <summary>
        /// Gets a TextPara object that represents the paragraph format of an insertion point.
        /// </summary>
        public TextPara GetDuplicate()
        {
            ITextPara para = Interface.GetDuplicate();
            if (para != null)
            {
                return new TextPara(para);
            }
            return null;
        }

        /// <summary>
        /// Sets the paragraph format of a range to the same format as the specified TextPara object.
        /// </summary>
        public void SetDuplicate(TextPara value)
        {
            Interface.SetDuplicate(value.Interface);
        }

        /// <summary>
        /// Indicates whether the properties of a paragraph in the range can be changed.
        /// </summary>
        public bool CanChange
        {
            get
            {
                return Interface.CanChange() == -1;
            }
        }

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.  This is 
        /// preferable to comparing two TextPara's using the == operator because the == operator
        /// simply checks to see if the wrapped ComObject is the same object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified Object is equal to the current Object; 
        /// otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            TextPara value = obj as TextPara;
            if (value != null)
            {
                // Compares paragraph formatting through the interface, not by wrapper identity.
                // Only -1 means equal.
                return Interface.IsEqual(value.Interface) == -1;
            }
            return false;
        }

        /// <summary>
        /// Serves as a hash function for a particular type, suitable for use 
        /// in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>A hash code for the current Object.</returns>
        public override int GetHashCode()
        {
            // Uses the base hash, so two TextPara objects that are equal by formatting can give
            // different hash codes. Do not use them as hash keys.
            return base.GetHashCode();
        }

        /// <summary>
        /// Resets the paragraph attributes of a text range to their default values or to the values 
        /// of the paragraph styles associated with the range.
        /// </summary>
        public void Reset()
        {
            Reset(ResetMode.Default);
        }

        /// <summary>
        /// Resets the paragraph attributes of a text range to their default values or to the values 
        /// of the paragraph styles associated with the range.
        /// </summary>
        /// <param name="mode">Reset mode</param>
        public void Reset(ResetMode mode)
        {
            Interface.Reset((int)mode);
        }

        /// <summary>
        /// Gets or sets the identifier of the paragraph style applied to the range.
        /// </summary>
        public int Style
        {
            get
            {
                return Interface.GetStyle();
            }
            set
            {
                Interface.SetStyle(value);
            }
        }

        /// <summary>
        /// Gets or sets the alignment value for the specified text range.
        /// </summary>
        public TextAlignment Alignment
        {
            get
            {
                return (TextAlignment)Interface.GetAlignment();
            }
            set
            {
                Interface.SetAlignment((int)value);
            }
        }

        /// <summary>
        /// Gets or sets a value that specifies how automatic hyphenation is handled for the paragraphs in the object's 
        /// range of text.
        /// </summary>
        public PropertyState Hyphenation
        {
            get
            {
                return (PropertyState)Interface.GetHyphenation();
            }
            set
            {
                // Toggle is rejected for this property before the call reaches the interface.
                if (value == PropertyState.Toggle)
                    throw new ArgumentException("invalid argument", "value");
                Interface.SetHyphenation((int)value);
            }
        }

        /// <summary>
        /// Gets the position of the first line of text in the range's paragraphs, in points, measured 
        /// from the object's left indent value.
        /// </summary>
        public float FirstLineIndent
        {
            get
            {
                return Interface.GetFirstLineIndent();
            }
        }

        /// <summary>
        /// Gets or sets a value that specifies how lines within a paragraph are kept together on a page.
        /// </summary>
        public PropertyState KeepTogether
        {
            get
            {
                return (PropertyState)Interface.GetKeepTogether();
            }
            set
            {
                // Toggle is rejected here too; only a fixed state can be set.
                if (value == PropertyState.Toggle)
                    throw new ArgumentException("invalid argument", "value");
                Interface.SetKeepTogether((int)value);
            }
        }

        /// <summary>
        /// Gets or sets a value that specifies how paragraphs are kept together on a printed page.
        /// </summary>
        public PropertyState KeepWithNext
        {
            get
            {
                return (PropertyState)Interface.GetKeepWithNext();
            }
            set
            {
                // Toggle is rejected, the same as for KeepTogether.
                if (value == PropertyState.Toggle)
                    throw new ArgumentException("invalid argument", "value");
                Interface.SetKeepWithNext((int)value);
            }
        }

        /// <summary>
        /// Gets the distance, in points, between the left margin and the left side of the text area of 
        /// the paragraphs of interest, not including the text in the first line of the paragraph.
        /// </summary>
        public float LeftIndent
        {
            get
            {
                return Interface.GetLeftIndent();
            }
            }

        /// <summary>
        /// Gets the value that specifies either the vertical spacing between lines in the current paragraph or 
        /// the line height for the current paragraph, depending on whether the LineSpacingRule property is set 
        /// to spacing mode or height mode, respectively.  
        /// </summary>
        public float LineSpacing
        {
            get
            {
                return Interface.GetLineSpacing();
            }
        }

        /// <summary>
        /// Gets the value specifies the distance between lines of text in a text range.
        /// </summary>
        public LineSpacingRule LineSpacingRule
        {
            get
            {
                return (LineSpacingRule)Interface.GetLineSpacingRule();
            }
        }

        /// <summary>
        /// Gets or sets the alignment of the text in the list label.
        /// </summary>
        public TextAlignment ListAlignment
        {
            get
            {
                return (TextAlignment)Interface.GetListAlignment();
            }
            set
            {
                // Justify is rejected for list label alignment.
                if (value == TextAlignment.Justify)
                    throw new ArgumentException("invalid argument", "value");
                Interface.SetListAlignment((int)value);
            }
        }


        /// <summary>
        /// Gets or sets a value from 0 through 8 that specifies the list level.
        /// </summary>
        public int ListLevelIndex
        {
            get
            {
                return Interface.GetListLevelIndex();
            }
            set
            {
                Interface.SetListLevelIndex(value);
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates the position in the list of the text range.
        /// </summary>
        public int ListStart
        {
            get
            {
                return Interface.GetListStart();
            }
            set
            {
                Interface.SetListStart(value);
            }
        }

        /// <summary>
        /// Gets or sets the amount of indent space, in points, between the end of the 
        /// paragraph label and the left indent.
        /// </summary>
        public float ListTab
        {
            get
            {
                return Interface.GetListTab();
            }
            set
            {
                Interface.SetListTab(value);
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates the bullet style used for the selected list or the list 
        /// in which the text range is contained.
        /// </summary>
        public ListType ListType
        {
            get
            {
                return (ListType)Interface.GetListType();
            }
            set
            {
                Interface.SetListType((int)value);
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether line numbering is
        /// suppressed for the paragraphs in the range.
        /// </summary>
        public PropertyState NoLineNumber
        {
            get
            {
                return (PropertyState)Interface.GetNoLineNumber();
            }
            set
            {
                // Toggle is rejected before the interface is called.
                if (value == PropertyState.Toggle)
                    throw new ArgumentException("invalid argument", "value");
                Interface.SetNoLineNumber((int)value);
            }
        }
        /// <summary>
        /// Gets or sets a value that indicates whether PageBreakBefore is set.
        /// </summary>
        public PropertyState PageBreakBefore
        {
            get
            {
                return (PropertyState)Interface.GetPageBreakBefore();
            }
            set
            {
                // Toggle is rejected before the interface is called.
                if (value == PropertyState.Toggle)
                    throw new ArgumentException("invalid argument", "value");
                Interface.SetPageBreakBefore((int)value);
            }
        }
        /// <summary>
        /// Gets or sets the distance, in points, between the right margin and the right side of the 
        /// text area for the paragraphs of interest.
        /// </summary>
        public float RightIndent
        {
            get
            {
                return Interface.GetRightIndent();
            }
            set
            {
                Interface.SetRightIndent(value);
            }
        }

        /// <summary>
        /// Sets the values of RightIndent, LeftIndent, and FirstLineIndent properties in one call.
        /// </summary>
        /// <param name="startIndent">First line indentation</param>
        /// <param name="leftIndent">Left indentation</param>
        /// <param name="rightIndent">Right indentation</param>
        public void SetIndents(float startIndent, float leftIndent, float rightIndent)
        {
            // The three indents are set in a single interface call; FirstLineIndent and LeftIndent
            // have no setters of their own.
            Interface.SetIndents(startIndent, leftIndent, rightIndent);
        }

        /// <summary>
        /// Sets the LineSpacingRule property and the LineSpacing property in one operation.
        /// </summary>
        /// <param name="lineSpacingRule">Specifies the type of rule applied for line spacing between lines.</param>
        /// <param name="lineSpacing">Specifies the space between lines or the paragraph height, depending on the 
        /// value of the lineSpacingRule argument.</param>
        public void SetLineSpacing(LineSpacingRule lineSpacingRule, float lineSpacing)
        {
            // The rule decides how lineSpacing is read, so both are set together in one call.
            Interface.SetLineSpacing((int)lineSpacingRule, lineSpacing);
        }

        /// <summary>
        /// Gets or sets the spacing, in points, after the paragraphs in the range.
        /// </summary>
        public float SpaceAfter
        {
            get
            {
                return Interface.GetSpaceAfter();
            }
            set
            {
                Interface.SetSpaceAfter(value);
            }
        }

        /// <summary>
        /// Gets or sets the spacing, in points, before the paragraphs in a text range.
        /// </summary>
        public float SpaceBefore
        {
            get
            {
                return Interface.GetSpaceBefore();
            }
            set
            {
                Interface.SetSpaceBefore(value);
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether widow control is set.
        /// </summary>
        public PropertyState WidowControl
        {
            get
            {
                return (PropertyState)Interface.GetWidowControl();
            }
            // Unlike the other PropertyState setters, this one passes Toggle through unchecked.
            set
            {
                Interface.SetWidowControl((int)value);
            }
        }

        /// <summary>
        /// Gets the number of custom tab stops in this paragraph.
        /// </summary>
        public int TabCount
        {
            get
            {
                return Interface.GetTabCount();
            }
        }

        /// <summary>
        /// Creates a custom tab stop at a specified position and with a specified alignment and leader.
        /// </summary>
        /// <param name="pos">Tab position.</param>
        /// <param name="align">Tab alignment.</param>
        /// <param name="leader">Leader style.</param>
        public void AddTab(float pos, TabAlignment align,  LeaderStyle leader)
        {
            Interface.AddTab(pos, (int)align, (int)leader);
        }

        /// <summary>
        /// Deletes all custom tab stops.
        /// </summary>
        public void ClearAllTabs()
        {
            Interface.ClearAllTabs();
        }

        /// <summary>
        /// Deletes the custom tab stop nearest the specified position.
        /// </summary>
        /// <param name="pos">Approximate tab position.</param>
        public void DeleteTab(float pos)
        {
            Interface.DeleteTab(pos);
        }

        /// <summary>
        /// Retrieves the position, alignment, and leader type for the custom tab stop 
        /// specified by index.        
        /// </summary>
        /// <param name="iTab">Zero-based index of the tab stop to be returned.</param>
        /// <param name="ptbPos">Returns the position of the tab stop.</param>
        /// <param name="ptbAlign">Returns the alignment of the tab stop.</param>
        /// <param name="ptbLeader">Returns the leader style of the tab stop.</param>
        public void GetTab(int iTab, out float ptbPos, out TabAlignment ptbAlign, out LeaderStyle ptbLeader)
        {
            int align;
            int leader;
            float position;
            // Reads into local variables first, then casts them to the public enum types.
            Interface.GetTab(iTab, out position, out align, out leader);
            ptbPos = (float)position;
            ptbAlign = (TabAlignment)align;
            ptbLeader = (LeaderStyle)leader;
        }
    }
}
