using System;
using Garrotro.Adf.InteropServices.ComTypes;
using System.Drawing;

namespace Garrotro.Adf.UI.RichText.TextObjectModel
{
    /// <summary>
    /// Provides properties and methods that allow you to work with the font formatting of a range of text in a TextRange object 
    /// or a selection in a TextSelection object.
    /// </summary>
    /// <remarks>Don't try to cast the <see cref="ComWrapper.ComObject"/> property
    /// to an <b>ITextFont</b> interface.</remarks>
    public class TextFont : ComWrapper
    {
        internal TextFont(ITextFont o)
            : base(o)
        {
        }

        internal new ITextFont Interface
        {
            get
            {
                return (ITextFont)this.ComObject;
            }
        }

        /// <summary>
        /// Returns a TextFont object that represents the character format of an insertion point.
        /// </summary>
        public TextFont GetDuplicate()
        {
            ITextFont font = Interface.GetDuplicate();
            if (font != null)
            {
                return new TextFont(font);
            }
            return null;
        }

        /// <summary>
        /// Sets the character format of a range to be the same as the character format specified in a TextFont object.
        /// </summary>
        public void SetDuplicate(TextFont font)
        {
            Interface.SetDuplicate(font.Interface);
        }

        /// <summary>
        /// Indicates whether the properties of a character range can be changed.
        /// </summary>
        public bool CanChange
        {
            get
            {
                // Only -1 counts as true. Any other non-zero value reads as false.
                return Interface.CanChange() == -1;
            }
        }

        /// <summary>
        /// Resets the specified font option to its default value.
        /// </summary>
        public void Reset()
        {
            Reset(ResetMode.Default);
        }

        /// <summary>
        /// Resets the specified font option to its default value.
        /// </summary>
        /// <param name="mode">Reset mode</param>
        public void Reset(ResetMode mode)
        {
            Interface.Reset((int)mode);
        }

        /// <summary>
        /// Gets or sets the handle to a style associated with the character range.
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
        /// Gets or sets a value that indicates whether the characters are displayed as all uppercase letters.
        /// </summary>
        public bool AllCaps
        {
            get
            {
                // Only -1 reads as true. Other values, such as an undefined state for a mixed
                // range, read as false.
                return Interface.GetAllCaps() == -1;
            }
            set
            {
                // Setting true writes -1 rather than 1. For other states, use SetAllCaps with a
                // PropertyState.
                Interface.SetAllCaps(value ? -1 : 0);
            }
        }

        /// <summary>
        /// Sets the property of the font to the specified property state.
        /// </summary>
        /// <param name="state">Property state</param>
        public void SetAllCaps(PropertyState state)
        {
            Interface.SetAllCaps((int)state);
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the characters will animate.
        /// </summary>
        public AnimationType Animation
        {
            get
            {
                return (AnimationType)Interface.GetAnimation();
            }
            set
            {
                Interface.SetAnimation((int)value);
            }
        }


        /// <summary>
        /// Gets or sets the background color of the character range.
        /// </summary>
        public Color BackColor
        {
            get
            {
                int color = Interface.GetBackColor();
                // -9999997 is the sentinel that this wrapper maps both ways to Color.Empty.
                if (color == -9999997)
                    return Color.Empty;
                // When the high bit is set, the value is not an RGB colour that FromWin32 can
                // convert, so reading it throws instead.
                if ((color & 0x80000000) != 0)
                    throw new Exception("palette color");
                return System.Drawing.ColorTranslator.FromWin32(color);
            }
            set
            {
                if (value == Color.Empty)
                {
                    Interface.SetBackColor(-9999997);
                    return;
                }
                // Color.Empty is handled first because ToWin32 would otherwise produce black for
                // it.
                Interface.SetBackColor(System.Drawing.ColorTranslator.ToWin32(value));
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the character range is formatted as boldface.
        /// </summary>
        public bool Bold
        {
            get
            {
                return Interface.GetBold() == -1;
            }
            set
            {
                Interface.SetBold(value ? -1 : 0);
            }
        }

        /// <summary>
        /// Sets the property of the font to the specified property state.
        /// </summary>
        /// <param name="state">Property state</param>
        public void SetBold(PropertyState state)
        {
            Interface.SetBold((int)state);
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the character range is formatted as embossed text.
        /// </summary>
        public bool Emboss
        {
            get
            {
                return Interface.GetEmboss() == -1;
            }
            set
            {
                Interface.SetEmboss(value ? -1 : 0);
            }
        }

        /// <summary>
        /// Sets the property of the font to the specified property state.
        /// </summary>
        /// <param name="state">Property state</param>
        public void SetEmboss(PropertyState state)
        {
            Interface.SetEmboss((int)state);
        }

        /// <summary>
        /// Gets or sets the color of the text.
        /// </summary>
        public Color ForeColor
        {
            get
            {
                // Unlike BackColor, values with the high bit set are not rejected here and go
                // straight to FromWin32.
                int color = Interface.GetForeColor();
                if (color == -9999997)
                    return Color.Empty;
                return System.Drawing.ColorTranslator.FromWin32(color);
            }
            set
            {
                if (value == Color.Empty)
                {
                    Interface.SetForeColor(-9999997);
                    return;
                }
                Interface.SetForeColor(System.Drawing.ColorTranslator.ToWin32(value));
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the character range is formatted as hidden text.
        /// </summary>
        public bool Hidden
        {
            get
            {
                return Interface.GetHidden() == -1;
            }
            set
            {
                Interface.SetHidden(value ? -1 : 0);
            }
        }
        /// <summary>
        /// Sets the property of the font to the specified property state.
        /// </summary>
        /// <param name="state">Property state</param>
        public void SetHidden(PropertyState state)
        {
            Interface.SetHidden((int)state);
        }

        /// <summary>
        /// Gets or sets a value that indicates whether engraved text is set.
        /// </summary>
        public bool Engrave
        {
            get
            {
                return Interface.GetEngrave() == -1;
            }
            set
            {
                Interface.SetEngrave(value ? -1 : 0);
            }
        }

        /// <summary>
        /// Sets the property of the font to the specified property state.
        /// </summary>
        /// <param name="state">Property state</param>
        public void SetEngrave(PropertyState state)
        {
            Interface.SetEngrave((int)state);
        }


        /// <summary>
        /// Gets or sets a value that indicates whether the character range is formatted as italic.
        /// </summary>
        public bool Italic
        {
            get
            {
                return Interface.GetItalic() == -1;
            }
            set
            {
                Interface.SetItalic(value ? -1 : 0);
            }
        }

        /// <summary>
        /// Sets the property of the font to the specified property state.
        /// </summary>
        /// <param name="state">Property state</param>
        public void SetItalic(PropertyState state)
        {
            Interface.SetItalic((int)state);
        }

        /// <summary>
        /// Gets or sets the value of the kerning for the text.
        /// </summary>
        public float Kerning
        {
            get
            {
                return Interface.GetKerning();
            }
            set
            {
                Interface.SetKerning(value);
            }
        }

        /// <summary>
        /// Gets or sets the language identifier.  In Windows, the language ID is made up of a primary language ID
        /// and a sublanguage ID.
        /// </summary>
        public int LanguageId
        {
            get
            {
                return Interface.GetLanguageId();
            }
            set
            {
                Interface.SetLanguageID(value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the font.
        /// </summary>
        public string Name
        {
            get
            {
                return Interface.GetName();
            }
            set
            {
                Interface.SetName(value);
            }
        }


        /// <summary>
        /// Gets or sets a value that indicates whether the character range is formatted as outline text.
        /// </summary>
        public bool Outline
        {
            get 
            {
                return Interface.GetOutline() == -1;
            }
            set
            {
                Interface.SetOutline(value ? -1 : 0);
            }
        }
        /// <summary>
        /// Sets the property of the font to the specified property state.
        /// </summary>
        /// <param name="state">Property state</param>
        public void SetOutline(PropertyState state)
        {
            Interface.SetOutline((int)state);
        }

        /// <summary>
        /// Gets or sets a value that indicates, in points, whether the range of text is raised
        /// above or lowered below the baseline, and by how much.
        /// </summary>
        public float Position
        {
            get
            {
                return Interface.GetPosition();
            }
            set
            {
                Interface.SetPosition(value);
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the character range is protected against editing.
        /// </summary>
        public bool Protected
        {
            get
            {
                return Interface.GetProtected() == -1;
            }
            set
            {
                Interface.SetProtected(value ? -1 : 0);
            }
        }

        /// <summary>
        /// Sets the property of the font to the specified property state.
        /// </summary>
        /// <param name="state">Property state</param>
        public void SetProtected(PropertyState state)
        {
            Interface.SetProtected((int)state);
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the character range is formatted with a shadow.
        /// </summary>
        public bool Shadow
        {
            get 
            {
                return Interface.GetShadow() == -1;
            }
            set
            {
                Interface.SetShadow(value ? -1 : 0);
            }
        }
        /// <summary>
        /// Sets the property of the font to the specified property state.
        /// </summary>
        /// <param name="state">Property state</param>
        public void SetShadow(PropertyState state)
        {
            Interface.SetShadow((int)state);
        }

        /// <summary>
        /// Gets or sets the size of the font (in point units). 
        /// </summary>
        public float Size
        {
            get 
            {
                return Interface.GetSize();
            }
            set
            {
                Interface.SetSize(value);
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the characters have small caps.
        /// </summary>
        public bool SmallCaps
        {
            get
            {
                return Interface.GetSmallCaps() == -1;
            }
            set
            {
                Interface.SetSmallCaps(value ? -1 : 0);
            }
        }

        /// <summary>
        /// Sets the property of the font to the specified property state.
        /// </summary>
        /// <param name="state">Property state</param>
        public void SetSmallCaps(PropertyState state)
        {
            Interface.SetSmallCaps((int)state);
        }

        /// <summary>
        /// Gets or sets a value that indicates the value of the spacing between characters.
        /// </summary>
        public float Spacing
        {
            get
            {
                return Interface.GetSpacing();
            }
            set
            {
                Interface.SetSpacing(value);
            }
        }


        /// <summary>
        /// Gets or sets a value that indicates whether the character range is formatted with strikethrough.
        /// </summary>
        public bool StrikeThrough
        {
            get
            {
                return Interface.GetStrikeThrough() == -1;
            }
            set
            {
                Interface.SetStrikeThrough(value ? -1 : 0);
            }
        }
        /// <summary>
        /// Sets the property of the font to the specified property state.
        /// </summary>
        /// <param name="state">Property state</param>
        public void SetStrikeThrough(PropertyState state)
        {
            Interface.SetStrikeThrough((int)state);
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the characters have a subscript position and reduced height.
        /// </summary>
        public bool Subscript
        {
            get
            {
                return Interface.GetSubscript() == -1;
            }
            set
            {
                Interface.SetSubscript(value ? -1 : 0);
            }
        }

        /// <summary>
        /// Sets the property of the font to the specified property state.
        /// </summary>
        /// <param name="state">Property state</param>
        public void SetSubscript(PropertyState state)
        {
            Interface.SetSubscript((int)state);
        }
        
        /// <summary>
        /// Gets or sets a value that indicates whether the characters have a superscript position and reduced height.
        /// </summary>
        public bool Superscript
        {
            get
            {
                return Interface.GetSuperscript() == -1;
            }
            set
            {
                Interface.SetSuperscript(value ? -1 : 0);
            }
        }
        /// <summary>
        /// Sets the property of the font to the specified property state.
        /// </summary>
        /// <param name="state">Property state</param>
        public void SetSuperscript(PropertyState state)
        {
            Interface.SetSuperscript((int)state);
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the characters are underlined.
        /// </summary>
        public bool Underline
        {
            get
            {
                // Underline reads true for any non-zero style, unlike the boolean properties that
                // require -1. Setting true writes 1, a single underline.
                return Interface.GetUnderline() != 0;
            }
            set
            {
                Interface.SetUnderline(value ? 1 : 0);
            }
        }

        /// <summary>
        /// Sets the type of underlining used.
        /// </summary>
        /// <param name="style">Underlining style.</param>
        public void SetUnderline(UnderlineStyle style)
        {
            Interface.SetUnderline((int)style);
        }
        /// <summary>
        /// Returns the type of underlining used for the text.
        /// </summary>
        public UnderlineStyle GetUnderline()
        {
            // Returns the raw underline style. Use this when the boolean Underline property loses
            // detail.
            return (UnderlineStyle)Interface.GetUnderline();
        }

        /// <summary>
        /// Gets or sets the weight of the font.
        /// </summary>
        public FontWeight Weight
        {
            get
            {
                return (FontWeight)Interface.GetWeight();
            }
            set
            {
                Interface.SetWeight((int)value);
            }
        }
    }
}
