using System;
using Garrotro.Adf.InteropServices.ComTypes;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using Garrotro.Adf.InteropServices;

namespace Garrotro.Adf.UI.RichText.TextObjectModel
{
    /// <summary>
    /// Provides properties and methods that allow you to work with text in an RichTextBox.
    /// </summary>
    /// <remarks>Don't try to cast the <see cref="ComWrapper.ComObject"/> property
    /// to an <b>ITextDocument</b> interface.</remarks>
    public class TextDocument : ComWrapper
    {
        private const int WM_USER = 0x400;
        private const int EM_GETOLEINTERFACE = 0x0400 + 60;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, [MarshalAs(UnmanagedType.IUnknown)] out object pUnk);

        // we don't want anyone else creating these objects - they must always
        // be gotten by getting the property off some other object
        internal TextDocument(ITextDocument document)
            : base(document)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="TextDocument"/> class.
        /// </summary>
        /// <param name="control">An <B>RichTextBox</B> associated with this object.</param>
        public static TextDocument CreateInstance(System.Windows.Forms.RichTextBox control)
        {
            // Returns null rather than throwing when there is no window to query.
            if (!control.IsHandleCreated) 
                return null;
			
            object ole;
            // The out parameter is marshalled as IUnknown, so the runtime owns the reference and
            // no manual Release is needed here.
            SendMessage(control.Handle, EM_GETOLEINTERFACE, IntPtr.Zero, out ole); 
            // This cast throws InvalidCastException if the returned object does not implement
            // ITextDocument, so the null check below only covers a null result.
            ITextDocument doc = (ITextDocument)ole;
            
            if (doc != null) 
                return new TextDocument((ITextDocument)ole);
            
            return null;
        }

        internal new ITextDocument Interface
        {
            get
            {
                return (ITextDocument)ComObject;
            }
        }

        /// <summary>
        /// Gets document's name.  For an unnamed document, the name is “RichEdit20W”.    
        /// </summary>
        public string Name
        {
            get
            {
                return Interface.GetName();
            }
        }

        /// <summary>
        /// Gets the active selection of the document.
        /// </summary>
        public TextSelection Selection
        {
            get
            {
                // The selection wrapper is created once and reused for the life of this document
                // object.
                if (selection == null)
                {
                    ITextSelection textSel = Interface.GetSelection();
                    if (textSel != null)
                    {
                        selection = new TextSelection(textSel);
                    }
                }
                return selection;
            }
        }

        private TextSelection selection;

        /// <summary>
        /// Indicates the number of stories.  Currently, RichTextBox supports one story, 
        /// for a story count of 1.    
        /// </summary>
        public int StoryCount
        {
            get
            {
                return Interface.GetStoryCount();
            }
        }

        /// <summary>
        /// Retrieves an ITextStoryRanges object, the interface that exposes a collection of 
        /// story objects, of type ITextStoryRange.    
        /// </summary>
        public TextStoryRanges StoryRanges
        {
            get
            {
                ITextStoryRanges ranges = Interface.GetStoryRanges();
                if (ranges != null)
                {
                    return new TextStoryRanges(ranges);
                }
                return null;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the document has been written to disk since it was last changed. 
        /// Since TRUE also indicates that the document is in its initial state, the Save dialog box typically displays 
        /// when an application is quit with the document in its initial state.    
        /// </summary>
        public bool Saved
        {
            get
            {
                // The underlying interface uses -1 for true and 0 for false, so only -1 counts as
                // true.
                return Interface.GetSaved() == -1;
            }
            set
            {
                Interface.SetSaved(value ? -1 : 0);
            }
        }

        /// <summary>
        /// Gets or sets the setting for the default tab width for the document, 
        /// in points.  In contrast to the Microsoft Word Object Model's 
        /// DefaultTabStop property, this property cannot be equal to zero.
        /// </summary>
        public float DefaultTabStop
        {
            get
            { 
                return Interface.GetDefaultTabStop();
            }
            set
            {
                Interface.SetDefaultTabStop(value);
            }
        }

        /// <summary>
        /// Creates a new document in memory.  You will lose any unsaved changes to the old open 
        /// document if you call this method.
        /// </summary>
        public void New()
        {
            Interface.New();
        }

        /// <summary>
        /// Freezes the control to prevent screen updates.  You should always call <see cref="Unfreeze"/>
        /// at a later time to re-enable screen updates.  You can nest the calls to Freeze() and Unfreeze()
        /// to maximize control performance.  When the number of Unfreeze() calls match the number
        /// of Freeze() calls then the control will be released for screen updates.
        /// </summary>
        /// <returns>The Freeze count of the control (how many times Freeze has been called).</returns>
        public int Freeze()
        {
            return Interface.Freeze();
        }

        /// <summary>
        /// Unfreezes the control to re-enable screen updates.  Only when the number of calls
        /// to Unfreeze matches the number to Freeze will the control re-enable screen updates.
        /// </summary>
        /// <returns>The Freeze count of the control (how many times Freeze has been called).</returns>
        public int Unfreeze()
        {
            return Interface.Unfreeze();
        }

        /// <summary>
        /// Indicates the start of a group of character and paragraph additions, deletions, and changes, 
        /// all of which will be undone in a single undo action.    
        /// </summary>
        public void BeginEditCollection()
        {
            Interface.BeginEditCollection();
        }

        /// <summary>
        /// Indicates the end of a group of edits that will be undone in a single undo.    
        /// </summary>
        public void EndEditCollection()
        {
            Interface.EndEditCollection();
        }

        /// <summary>
        /// Undoes an arbitrary number of the last actions.    
        /// </summary>
        /// <param name="count">The number of actions to undo.</param>
        /// <returns>The number of actions that were actually undone, not to exceed count.</returns>
        public int Undo(int count)
        {
            return Interface.Undo(count);
        }


        /// <summary>
        /// Redoes (reverses the effect of a preceding Undo using) an arbitrary number of times.    
        /// </summary>
        /// <param name="count">The number of actions to redo.</param>
        /// <returns>The number of actions that were actually redone, not to exceed count.</returns>
        public int Redo(int count)
        {
            return Interface.Redo(count);
        }


        /// <summary>
        /// Returns a TextRange object that represents the document between the character positions start and limit.    
        /// </summary>
        /// <param name="first">First zero-based character position.</param>
        /// <param name="limit">Character position directly following the last position.</param>
        /// <returns>TextRange from first up to limit - 1.</returns>
        public TextRange Range(int first, int limit)
        {
            // Every call returns a new wrapper. Null from the interface becomes null here instead
            // of an empty range.
            ITextRange range = Interface.Range(first, limit);
            if (range != null)
            {
                return new TextRange(range);
            }
            return null;
        }


        /// <summary>
        /// Retrieves a range nearest the point (x, y).    
        /// </summary>
        /// <param name="x">Horizontal coordinate</param>
        /// <param name="y">Vertical coordinate</param>
        /// <returns>TextRange nearest to x,y in the control.</returns>
        public TextRange RangeFromPoint(int x, int y)
        {
            // Callers in RichTextBox pass screen coordinates to this method.
            ITextRange range = Interface.RangeFromPoint(x, y);
            if (range != null)
            {
                return new TextRange(range);
            }
            return null;
        }

        /// <summary>
        /// Retrieves a range nearest the point.    
        /// </summary>
        /// <param name="point">Point</param>
        /// <returns>TextRange nearest to the point in the control.</returns>
        public TextRange RangeFromPoint(Point point)
        {
            return RangeFromPoint(point.X, point.Y);
        }
    }
}
