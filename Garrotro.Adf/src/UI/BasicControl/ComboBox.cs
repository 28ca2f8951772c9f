using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using Janus.Windows.EditControls;

namespace Garrotro.Adf.UI.BasicControl
{
    /// <summary>
    /// clase combobox heredada de uicombobox
    /// </summary>
    [Designer(typeof(ComboBoxExDesigner))]
    public class ComboBoxEx : Janus.Windows.EditControls.UIComboBox
    {
        /// <summary>
        /// Items hides the base collection. It is created and wired first so that each add, insert,
        /// remove and clear is mirrored into base.Items.
        /// </summary>
        public ComboBoxEx()
        {
            Items = new ObjectCollection();
            pressedKeys = new StringBuilder();

            Items.AddEvent += ItemsAddEvent;
            Items.AddRangeEvent += ItemsAddRangeEvent;
            Items.ClearEvent += ItemsClearEvent;
            Items.RemoveAtEvent += ItemsRemoveAtEvent;
            Items.RemoveEvent += ItemsRemoveEvent;
            Items.ItemInsertEvent += ItemsInsertEvent;

            VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Black;
            // Shows at most 20 rows in the drop-down.
            MaxDropDownItems = 20;
            GarrotroStyle = StyledControls.GarrotroStyler.Style.Button;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.SizeChanged"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.EventArgs"/> that contains the event data.</param>
		protected override void OnSizeChanged( EventArgs e )
        {
            base.OnSizeChanged( e );
            // Keeps the drop-down no wider than the control. Any DropDownWidth set earlier is
            // replaced on the next resize.
            MaxDropDownWidth = Size.Width;
        }

        #region Events

        #region Items Collection events

        void ItemsInsertEvent(object sender, ItemEventArgs e)
        {
            // Inserted items are wrapped in UIComboBoxItem, while Add and AddRange pass the raw
            // object to base.Items.
            base.Items.Insert(e.Index, new UIComboBoxItem(e.Item));
        }

        void ItemsRemoveEvent(object sender, ItemEventArgs e)
        {
            base.Items.Remove(new UIComboBoxItem(e.Item));
        }

        void ItemsRemoveAtEvent(object sender, ItemEventArgs e)
        {
            // Index-based removal relies on base.Items and Items holding the same items at the
            // same positions. Any change that bypasses ObjectCollection breaks that match.
            base.Items.RemoveAt(e.Index);
        }

        void ItemsClearEvent(object sender, EventArgs e)
        {
            base.Items.Clear();
        }

        void ItemsAddRangeEvent(object sender, ItemsEventArgs e)
        {
            foreach (var item in e.Items)
            {
                // Added one at a time, in array order.
                base.Items.Add(item);
            }
        }

        void ItemsAddEvent(object sender, ItemEventArgs e)
        {
            base.Items.Add(e.Item);
        }

        #endregion

        #endregion

        /// <summary>
        /// Gets or sets the max drop down items.
        /// </summary>
        /// <value>The max drop down items.</value>
        [Browsable(false), DefaultValue(30)]
        public new int MaxDropDownItems
        {
            get
            {
                return base.MaxDropDownItems;
            }
            set
            {
                base.MaxDropDownItems = value;
            }
        }

        /// <summary>
        /// Gets or sets the selected text.
        /// </summary>
        /// <value>The selected text.</value>
        [Browsable(false),DefaultValue("")]
        public string SelectedText
        {
            get
            {
                // With no inner TextBox the value is kept in _selectedText; nothing copies it into
                // a textbox that appears later.
                return TextBox == null ? _selectedText : TextBox.SelectedText;
            }
            set
            {
                if (TextBox == null)
                {
                    _selectedText = value;
                }
                else
                {
                    TextBox.SelectedText = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected value.
        /// </summary>
        /// <value>The selected value.</value>
        [Browsable(false), DefaultValue(null)]
        public object SelectedValue
        {
            get
            {
                // Returns the ValueMember value of the selected item (the item itself without a
                // ValueMember), or null when nothing is selected.
                if (base.SelectedItem == null)
                {
                    return null;
                }
                return base.SelectedValue;
            }
            set
            {
                base.SelectedValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the value member.
        /// </summary>
        /// <value>The value member.</value>
        public string ValueMember {
            get
            {
                return base.ValueMember;
            }
            set
            {
                base.ValueMember = value;
            }
        }

        /// <summary>
        /// Gets or sets the display member.
        /// </summary>
        /// <value>The display member.</value>
        public string DisplayMember
        {
            get
            {
                return base.DisplayMember;
            }
            set
            {
                base.DisplayMember = value;
                // ResetText clears the text after the display member changes.
                ResetText();
            }
        }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>The selected item.</value>
        [Browsable( false ), DefaultValue( null )]
        public new object SelectedItem
        {
            get
            {
                if ( base.SelectedItem == null )
                {
                    return null;
                }
                // Returns the DataRow of the Janus item, not the UIComboBoxItem wrapper, so reads
                // and writes both use the caller's own object.
                return base.SelectedItem.DataRow;
            }
            set
            {
                // Selects a fresh wrapper of the value, then reads it back. If nothing ends up
                // selected the index is cleared; otherwise it moves to the value's position in
                // Items, which is -1 when the value is not there.
                base.SelectedItem = new UIComboBoxItem( value );
                if ( SelectedItem == null )
                {
                    base.SelectedIndex = -1;
                }
                else
                {
                    base.SelectedIndex = Items.IndexOf( value );
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:KeyPress"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:KeyPressEventArgs"/> that contains the event data.</param>
        protected override void OnKeyPress( KeyPressEventArgs e )
        {
            // Type-to-select for drop-down lists. Keys typed within one second of the previous
            // key-up build one prefix, and a longer pause restarts it. For example, 'b' then 'r'
            // quickly searches "br", while 'r' after two seconds searches "r". timeLastKeyDown
            // starts at DateTime.MinValue, so the first key always starts fresh.
            if ( ComboStyle == ComboStyle.DropDownList )
            {
                var currentTime = DateTime.Now;
                if ( (currentTime - timeLastKeyDown).TotalSeconds > 1 )
                {
                    pressedKeys.Clear();
                }
                pressedKeys.Append( e.KeyChar );

                // Invoke runs the search synchronously on the control's thread and needs the
                // handle to exist.
                Invoke( new DelegateSelectByFirstLetter( SelectByFirstLetter ) );
            }
            base.OnKeyPress( e );
        }

        /// <summary>
        /// Raises the <see cref="E:KeyUp"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:KeyEventArgs"/> that contains the event data.</param>
        protected override void OnKeyUp( KeyEventArgs e )
        {
            // Stamped on key release, so the one-second gap is measured from when the previous key
            // was let go.
            timeLastKeyDown = DateTime.Now;
            base.OnKeyUp( e );
        }

        /// <summary>
        /// Selects the by first letter.
        /// </summary>
        void SelectByFirstLetter()
        {
            foreach ( var item in Items )
            {
                // Case-insensitive prefix match in the current UI culture. The first match in
                // Items order wins, and no match leaves the selection unchanged.
                if ( item.ToString().StartsWith( this.pressedKeys.ToString(), true, System.Globalization.CultureInfo.CurrentUICulture ) )
                {
                    // Goes through the SelectedItem setter, which also moves SelectedIndex.
                    SelectedItem = item;
                    return;
                }
            }
        }

        /// <summary>
        /// Gets or sets the height of the item.
        /// </summary>
        /// <value>The height of the item.</value>
        [Browsable(false), DefaultValue(0)]
        public int ItemHeight { get; set; }

        /// <summary>
        /// Gets or sets the index of the selected.
        /// </summary>
        /// <value>The index of the selected.</value>
        [Browsable(false)]
        public new int SelectedIndex 
        {
            get
            {
                return base.SelectedIndex;
            }
            set
            {
                // Reassigning the current index still raises SelectedIndexChanged, so listeners
                // are told even when nothing moves. Setting -1 also clears the selected item.
                var isSelfCompare = false;
                if ( base.SelectedIndex == value )
                {
                    isSelfCompare = true;
                }
                
                base.SelectedIndex = value;
                
                if ( value == -1 )
                {
                    base.SelectedItem = null;
                }

                if ( isSelfCompare )
                {
                    OnSelectedIndexChanged( new EventArgs() );    
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:SelectionChangeCommitted"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:EventArgs"/> that contains the event data.</param>
        protected virtual void OnSelectionChangeCommitted(EventArgs e)
        {
        }

        /// <summary>
        /// Raises the <see cref="E:DrawItem"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:DrawItemEventArgs"/> that contains the event data.</param>
        protected virtual void OnDrawItem(DrawItemEventArgs e)
        {
        }

        /// <summary>
        /// Raises the <see cref="E:MeasureItem"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:MeasureItemEventArgs"/> that contains the event data.</param>
        protected virtual void OnMeasureItem(MeasureItemEventArgs e)
        {
        }

        /// <summary>
        /// Begins the update.
        /// </summary>
        public void BeginUpdate()
        {
        }

        /// <summary>
        /// Ends the update.
        /// </summary>
        public void EndUpdate()
        {
        }

        /// <summary>
        /// Gets or sets the draw mode.
        /// </summary>
        /// <value>The draw mode.</value>
        [DefaultValue(DrawMode.Normal)]
        public DrawMode DrawMode { get; set; }

        /// <summary>
        /// Propiedad para seleccionar  el estilo del control
        /// </summary>
        private StyledControls.GarrotroStyler.Style GarrotroStyle { get; set; }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Layout"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.LayoutEventArgs"/> that contains the event data.</param>
        protected override void OnLayout( LayoutEventArgs e )
        {
            base.OnLayout( e );
            StyledControls.GarrotroStyler.Apply( this, GarrotroStyle );
        }

        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        /// <value>The data source.</value>
        public object DataSource 
        {
            get
            {
                return _dataSource;
            }
            set
            {
                if ( _dataSource != null )
                {
                    Items.Clear();
                }
                _dataSource = value;
                // The value must be an IList. Its items replace those of any earlier source, and
                // the first item is selected when the list is not empty. A null value unbinds; a
                // non-list value throws here, after _dataSource has already been replaced.
                if ( value == null )
                {
                    return;
                }
                foreach(var item in (IList) value)
                {
                    Items.Add( item );
                }
                if ( Items.Count > 0 )
                {
                    SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Gets or sets the length of the max.
        /// </summary>
        /// <value>The length of the max.</value>
        [Browsable(false), DefaultValue(0)]
        public int MaxLength
        {
            get
            {
                // Same fallback as SelectedText: the value is kept in _maxLength while there is no
                // inner TextBox.
                return TextBox == null ? _maxLength : TextBox.MaxLength;
            }
            set
            {
                if ( TextBox == null )
                {
                    _maxLength = value;
                }
                else
                {
                    TextBox.MaxLength = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the drop down style.
        /// </summary>
        /// <value>The drop down style.</value>
        [DefaultValue(ComboBoxStyle.Simple)]
        public ComboBoxStyle DropDownStyle
        {
            get
            {
                // Only Combo and DropDownList map back; any other ComboStyle throws when read.
                switch ( ComboStyle )
                {
                    case Janus.Windows.EditControls.ComboStyle.Combo:
                        return ComboBoxStyle.Simple;
                    case Janus.Windows.EditControls.ComboStyle.DropDownList:
                        return ComboBoxStyle.DropDownList;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            set
            {
                // DropDown and DropDownList both become DropDownList, so a control set to DropDown
                // reads back as DropDownList.
                switch ( value )
                {
                    case ComboBoxStyle.Simple:
                        ComboStyle = Janus.Windows.EditControls.ComboStyle.Combo;
                        break;
                    case ComboBoxStyle.DropDown:
                        ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
                        break;
                    case ComboBoxStyle.DropDownList:
                        ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException( "value" );
                }
            }
        }

        /// <summary>
        /// Finds the string exact.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <returns></returns>
        public int FindStringExact( string s )
        {
            // Exact, case-sensitive match on ToString(). Returns the first index, or -1 when none
            // matches. Unlike FindString, this is not a prefix search.
            for ( int i = 0; i < Items.Count; i++ )
            {
                if ( Items[i].ToString() == s )
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [formatting enabled].
        /// </summary>
        /// <value><c>true</c> if [formatting enabled]; otherwise, <c>false</c>.</value>
        [DefaultValue(false)]
        public bool FormattingEnabled { get; set; }

        /// <summary>
        /// Finds the string.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <returns></returns>
        public int FindString( string s )
        {
            // Prefix search; ObjectCollection.Find sets its matching rules.
            return Items.Find( s );
        }

        /// <summary>
        /// Gets or sets the width of the drop down.
        /// </summary>
        /// <value>The width of the drop down.</value>
        [Browsable(false)]
        public new int DropDownWidth 
        {
            get
            {
                // Shares storage with MaxDropDownWidth, so OnSizeChanged replaces this value on
                // the next resize.
                return base.MaxDropDownWidth;
            }
            set
            {
                base.MaxDropDownWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets the format string.
        /// </summary>
        /// <value>The format string.</value>
        [Browsable( false ), DefaultValue( "" )]
        public string FormatString
        {
            get
            {
                // A null format string reads as empty, which turns formatting off in Text.
                return _formatString == null ? "" : _formatString;
            }
            set
            {
                _formatString = value;
            }
        }

        /// <summary>
        /// Selects the specified start.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="length">The length.</param>
        public void Select(int start, int length)
        {
            // Needs the inner TextBox to exist.
            TextBox.Select( start, length );
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public new string Text 
        {
            get
            {
                // Reading applies the format but writing stores the raw text, so the value does
                // not round-trip. With FormatString "[{0}]" and text "abc", Text returns "[abc]".
                if (FormattingEnabled && !string.IsNullOrEmpty( FormatString ))
                {
                    return string.Format(FormatString, base.Text);
                }
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>The items.</value>
        [Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		[Localizable( true )]
        public ObjectCollection Items { get; set; }

        /// <summary>
        /// delegado para seleccionar el item que comienza por la letra
        /// </summary>
        private delegate void DelegateSelectByFirstLetter();
        /// <summary>
        /// String bulder para las teclas pulsadas
        /// </summary>
        readonly StringBuilder pressedKeys;
        /// <summary>
        /// momento de tiempo de la ultima tecla pulsada
        /// </summary>
        private DateTime timeLastKeyDown;
        /// <summary>
        /// datasource propiedad privada
        /// </summary>
        private object _dataSource;
        /// <summary>
        /// selectedtext propiedad privada
        /// </summary>
	    private string _selectedText;
        /// <summary>
        /// maxlength propiedad privada
        /// </summary>
	    private int _maxLength;
        /// <summary>
        /// formatstring propiedad privada
        /// </summary>
	    private string _formatString;
    }

    /// <summary>
    /// clase para los eventos de los items de un datasource
    /// </summary>
    public class ItemEventArgs
    {
        /// <summary>
        /// propiedad para recibir el item seleccionado
        /// </summary>
        public object Item { get; private set; }

        /// <summary>
        /// constructor por defecto
        /// </summary>
        public ItemEventArgs()
        {
        }

        /// <summary>
        /// constructor con parametros y propiedades para los args
        /// </summary>
        /// <param name="item">item seleccionado</param>
        public ItemEventArgs(object item)
        {
            Item = item;
        }

        /// <summary>
        /// constructor con parametros y propiedades para los args
        /// </summary>
        /// <param name="index">indice del item seleccionado</param>
        /// <param name="item">item seleccionado</param>
        public ItemEventArgs(int index, object item)
        {
            Index = index;
            Item = item;
        }

        /// <summary>
        /// RemoveAt sets only Index and leaves Item null.
        /// </summary>
        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }

        /// <summary>
        /// -1 marks events that carry only an item, such as Add and Remove.
        /// </summary>
        private int _index = -1;
    }

    /// <summary>
    /// clase para los eventos varios con datasource
    /// </summary>
    public class ItemsEventArgs
    {
        /// <summary>
        /// constructor con parametros y recibiendo la propiedad
        /// </summary>
        /// <param name="items">objetos del evento args</param>
        public ItemsEventArgs(object[] items)
        {
            Items = items;
        }

        /// <summary>
        /// recibe el array de items del evento
        /// </summary>
        public object[] Items { get; private set; }
    }
}
