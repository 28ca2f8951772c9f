/*
 * Shows and edits how a grid looks, and wraps grid columns for display in lists.
 * GridAppearanceDialog takes the grid from its customizable object, copies its line, color, total
 * row, preview and font settings into controls, and lets the user change each font and color
 * through one shared font dialog. The controls hold the working values. The internal getters read
 * those values back, and Apply copies them onto the grid and its root table. GridColumnInfo holds
 * one column and shows its caption, taken from the column's Tag, or a placeholder when there is no
 * column.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Garrotro.Adf.UI.Layout;
using Garrotro.Adf.UI.BasicControl;
using Janus.Windows.GridEX;
using Janus.Windows.UI.Dock;

namespace Garrotro.Adf.UI.Customize
{
	#region GridAppearanceDialog
	#pragma warning disable 1591
	/// <summary>
	/// Each setting has one control, and that control is the only place its pending value lives
	/// until Apply. The three font previews are text boxes whose Font and ForeColor hold the chosen
	/// values.
	/// </summary>
	internal class GridAppearanceDialog : CustomizeDialog
	{
		/// <summary>
		/// Shared by the header, row and preview font buttons. ChangeFont loads it with the target
		/// box's font and color each time, so a previous choice does not carry over to another
		/// section.
		/// </summary>
		private System.Windows.Forms.FontDialog fontDialog;
		private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBox1;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonHeaderFont;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonOK;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textBoxHeaderFont;
		private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBox2;
		private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBox3;
		private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBox4;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkBoxColumnAutoSize;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textBoxRowFont;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonRowFont;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textBoxAutoPreviewFont;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonAutoPreviewFont;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioButtonHideAutoPreview;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioButtonShowAutoPreview;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboBoxGridLines;
		private System.ComponentModel.Container components = null;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkBoxAlternateColors;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboBoxGridLineStyle;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkBoxTotalRow;
		/// <summary>
		/// Set once in the constructor and read by Initialize, InitializeFontPreview, ChangeFont
		/// and Apply.
		/// </summary>
		private Grid grid;

		public GridAppearanceDialog(ICustomizable customizable) : base(customizable)
		{
			// The controls are created here, so this call must come before Initialize sets their
			// values.
			InitializeComponent();
			// CustomizableObject must be a Grid, or the cast throws. Initialize reads from the
			// grid, so it has to run after this assignment.
			grid = (Grid) CustomizableObject;
			Initialize();
		}

        /// <summary>
        /// Reads the grid and sets the controls only; nothing is written back to the grid here.
        /// </summary>
        internal void Initialize()
		{
			// Инициализация внешнего вида образца шрифта заголовка.
			InitializeFontPreview(textBoxHeaderFont, grid.RootTable.HeaderFormatStyle);
			// Инициализация внешнего вида образца шрифта строки.
			InitializeFontPreview(textBoxRowFont, grid.RootTable.RowFormatStyle);
			// Инициализация внешнего вида образца шрифта автопросмотра.
			InitializeFontPreview(textBoxAutoPreviewFont, grid.RootTable.PreviewRowFormatStyle);
			checkBoxAlternateColors.Checked = grid.AlternatingColors;
			checkBoxColumnAutoSize.Checked = grid.ColumnAutoResize;
			// Only the show button is read back by PreviewRow, so checking the hide button here
			// simply leaves the show button unchecked.
			if (grid.RootTable.PreviewRow)
			{
				radioButtonShowAutoPreview.Checked = true;
			}
			else
			{
				radioButtonHideAutoPreview.Checked = true;
			}
			// Index order here is Vertical, Both, Horizontal, None, and the GridLines getter maps
			// back in the same order. A value outside these four cases leaves the combo
			// unselected.
			switch (grid.GridLines)
			{
				case GridLines.Vertical:
					comboBoxGridLines.SelectedIndex = 0;
					break;
				case GridLines.Both:
					comboBoxGridLines.SelectedIndex = 1;
					break;
				case GridLines.Horizontal:
					comboBoxGridLines.SelectedIndex = 2;
					break;
				case GridLines.None:
					comboBoxGridLines.SelectedIndex = 3;
					break;
			}
			// Every style other than Dot shows as index 1, which the GridLineStyle getter turns
			// into Solid. So after Apply, any such style becomes Solid.
			if (grid.GridLineStyle == GridLineStyle.Dot)
			{
				comboBoxGridLineStyle.SelectedIndex = 0;
			}
			else
			{
				comboBoxGridLineStyle.SelectedIndex = 1;
			}
			
			// InheritableBoolean has more states than True and False, and anything but True shows
			// as unchecked. Apply then writes back an explicit False rather than restoring the
			// inherited state.
			if (grid.TotalRow == InheritableBoolean.True)
			{
				checkBoxTotalRow.Checked = true;
			}
			else
			{
				checkBoxTotalRow.Checked = false;
			}

            

		}

        /// <summary>
        /// Инициализация внешнего представления текста.
        /// </summary>
        /// <param name="textBox">Поле.</param>
        /// <param name="style">Стиль форматирования сетки.</param>
        private void InitializeFontPreview(TextBoxEx textBox, GridEXFormatStyle style)
		{
			// The box shows the sample in the style's own font and color, and the text names that
			// font.
			textBox.Font = style.Font;
			// The preview box holds the working value: its Font and ForeColor are what the getters
			// return and what Apply writes to the grid.
			textBox.Text = FontToString(grid, style.Font);
			textBox.ForeColor = style.ForeColor;
		}
        /// <summary>
        /// Конвертация имени и размера шрифта в текст.
        /// </summary>
        /// <param name="grid">Сетка.</param>
        /// <param name="font">Шрифт.</param>
        internal static string FontToString(Grid grid, Font font)
		{
			// The grid is used only for this fallback.
			if (font == null)
			{
				font = grid.Font;
			}
			// A null style font falls back to the grid's own font, so the preview text is never
			// empty. For example, 8.25 pt Tahoma gives "8.25 pt.Tahoma", with no space after the
			// dot. The number is formatted with the current culture.
			return font.SizeInPoints.ToString() + " pt." + font.FontFamily.Name;
		}

		/// <summary>
		/// Releases the designer container when disposing, then lets the base form clean up.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Требуемый код конструктора
		/// <summary>
		/// Captions, layout and the combo item texts come from the form's resources. The item order
		/// matters, because Initialize and the getters use the indexes: two line-style items and
		/// four grid-line items. OK and Cancel close the form through their DialogResult, and Enter
		/// and Esc map to them through AcceptButton and CancelButton.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridAppearanceDialog));
			this.fontDialog = new System.Windows.Forms.FontDialog();
			this.groupBox1 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
			this.checkBoxColumnAutoSize = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.textBoxHeaderFont = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.buttonHeaderFont = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.groupBox2 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
			this.checkBoxTotalRow = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.checkBoxAlternateColors = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.textBoxRowFont = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.buttonRowFont = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.groupBox3 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
			this.radioButtonShowAutoPreview = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.radioButtonHideAutoPreview = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.textBoxAutoPreviewFont = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.buttonAutoPreviewFont = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.groupBox4 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
			this.comboBoxGridLineStyle = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.comboBoxGridLines = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBox3)).BeginInit();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBox4)).BeginInit();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// fontDialog
			// 
			this.fontDialog.AllowScriptChange = false;
			this.fontDialog.Color = System.Drawing.Color.Blue;
			this.fontDialog.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.fontDialog.ShowColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.checkBoxColumnAutoSize);
			this.groupBox1.Controls.Add(this.textBoxHeaderFont);
			this.groupBox1.Controls.Add(this.buttonHeaderFont);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			// 
			// checkBoxColumnAutoSize
			// 
			resources.ApplyResources(this.checkBoxColumnAutoSize, "checkBoxColumnAutoSize");
			this.checkBoxColumnAutoSize.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxColumnAutoSize.Name = "checkBoxColumnAutoSize";
			// 
			// textBoxHeaderFont
			// 
			resources.ApplyResources(this.textBoxHeaderFont, "textBoxHeaderFont");
			this.textBoxHeaderFont.MinimumSize = new System.Drawing.Size(0, 21);
			this.textBoxHeaderFont.Name = "textBoxHeaderFont";
			// 
			// buttonHeaderFont
			// 
			resources.ApplyResources(this.buttonHeaderFont, "buttonHeaderFont");
			this.buttonHeaderFont.Name = "buttonHeaderFont";
			this.buttonHeaderFont.Click += new System.EventHandler(this.buttonHeaderFont_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			// 
			// groupBox2
			// 
			this.groupBox2.BackColor = System.Drawing.Color.Transparent;
			this.groupBox2.Controls.Add(this.checkBoxTotalRow);
			this.groupBox2.Controls.Add(this.checkBoxAlternateColors);
			this.groupBox2.Controls.Add(this.textBoxRowFont);
			this.groupBox2.Controls.Add(this.buttonRowFont);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			// 
			// checkBoxTotalRow
			// 
			resources.ApplyResources(this.checkBoxTotalRow, "checkBoxTotalRow");
			this.checkBoxTotalRow.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxTotalRow.Name = "checkBoxTotalRow";
			// 
			// checkBoxAlternateColors
			// 
			resources.ApplyResources(this.checkBoxAlternateColors, "checkBoxAlternateColors");
			this.checkBoxAlternateColors.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxAlternateColors.Name = "checkBoxAlternateColors";
			// 
			// textBoxRowFont
			// 
			resources.ApplyResources(this.textBoxRowFont, "textBoxRowFont");
			this.textBoxRowFont.MinimumSize = new System.Drawing.Size(0, 21);
			this.textBoxRowFont.Name = "textBoxRowFont";
			// 
			// buttonRowFont
			// 
			resources.ApplyResources(this.buttonRowFont, "buttonRowFont");
			this.buttonRowFont.Name = "buttonRowFont";
			this.buttonRowFont.Click += new System.EventHandler(this.buttonRowFont_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.BackColor = System.Drawing.Color.Transparent;
			this.groupBox3.Controls.Add(this.radioButtonShowAutoPreview);
			this.groupBox3.Controls.Add(this.radioButtonHideAutoPreview);
			this.groupBox3.Controls.Add(this.textBoxAutoPreviewFont);
			this.groupBox3.Controls.Add(this.buttonAutoPreviewFont);
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Name = "groupBox3";
			// 
			// radioButtonShowAutoPreview
			// 
			resources.ApplyResources(this.radioButtonShowAutoPreview, "radioButtonShowAutoPreview");
			this.radioButtonShowAutoPreview.Name = "radioButtonShowAutoPreview";
			// 
			// radioButtonHideAutoPreview
			// 
			resources.ApplyResources(this.radioButtonHideAutoPreview, "radioButtonHideAutoPreview");
			this.radioButtonHideAutoPreview.Name = "radioButtonHideAutoPreview";
			// 
			// textBoxAutoPreviewFont
			// 
			resources.ApplyResources(this.textBoxAutoPreviewFont, "textBoxAutoPreviewFont");
			this.textBoxAutoPreviewFont.MinimumSize = new System.Drawing.Size(0, 21);
			this.textBoxAutoPreviewFont.Name = "textBoxAutoPreviewFont";
			// 
			// buttonAutoPreviewFont
			// 
			resources.ApplyResources(this.buttonAutoPreviewFont, "buttonAutoPreviewFont");
			this.buttonAutoPreviewFont.Name = "buttonAutoPreviewFont";
			this.buttonAutoPreviewFont.Click += new System.EventHandler(this.buttonAutoPreviewFont_Click);
			// 
			// groupBox4
			// 
			this.groupBox4.BackColor = System.Drawing.Color.Transparent;
			this.groupBox4.Controls.Add(this.comboBoxGridLineStyle);
			this.groupBox4.Controls.Add(this.comboBoxGridLines);
			resources.ApplyResources(this.groupBox4, "groupBox4");
			this.groupBox4.Name = "groupBox4";
			// 
			// comboBoxGridLineStyle
			// 
			this.comboBoxGridLineStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxGridLineStyle.DropDownWidth = 148;
			this.comboBoxGridLineStyle.Items.AddRange(new object[] {
                                                                       resources.GetString("comboBoxGridLineStyle.Items"),
                                                                       resources.GetString("comboBoxGridLineStyle.Items1")});
			resources.ApplyResources(this.comboBoxGridLineStyle, "comboBoxGridLineStyle");
			this.comboBoxGridLineStyle.Name = "comboBoxGridLineStyle";
			// 
			// comboBoxGridLines
			// 
			this.comboBoxGridLines.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxGridLines.DropDownWidth = 208;
			this.comboBoxGridLines.Items.AddRange(new object[] {
                                                                   resources.GetString("comboBoxGridLines.Items"),
                                                                   resources.GetString("comboBoxGridLines.Items1"),
                                                                   resources.GetString("comboBoxGridLines.Items2"),
                                                                   resources.GetString("comboBoxGridLines.Items3")});
			resources.ApplyResources(this.comboBoxGridLines, "comboBoxGridLines");
			this.comboBoxGridLines.Name = "comboBoxGridLines";
			// 
			// GridAppearanceDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBox1);
			this.Name = "GridAppearanceDialog";
			((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBox3)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBox4)).EndInit();
			this.groupBox4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each font button passes its own preview box, so one routine serves all three sections.
		/// </summary>
		private void buttonHeaderFont_Click(object sender, System.EventArgs e)
		{
			ChangeFont(textBoxHeaderFont);
		}

		private void buttonRowFont_Click(object sender, System.EventArgs e)
		{
			ChangeFont(textBoxRowFont);
		}

		private void buttonAutoPreviewFont_Click(object sender, System.EventArgs e)
		{
			ChangeFont(textBoxAutoPreviewFont);
		}

		private void ChangeFont(TextBoxEx textBox)
		{
			// The dialog opens on the current preview values. Cancelling leaves the text box, and
			// so the applied values, unchanged.
			fontDialog.Font = textBox.Font;
			fontDialog.Color = textBox.ForeColor;
			if (fontDialog.ShowDialog(this) == DialogResult.OK)
			{
				Font font = fontDialog.Font;
				// Font, color and text are updated together, so the getters and the shown label
				// stay in step.
				textBox.Font = font;
				textBox.ForeColor = fontDialog.Color;
				textBox.Text = FontToString(grid, font);
			}
		}

		/// <summary>
		/// Index 0 maps to Dot. Any other index, including -1 when nothing is selected, maps to
		/// Solid.
		/// </summary>
		internal Janus.Windows.GridEX.GridLineStyle GridLineStyle
		{
			get
			{
				if (comboBoxGridLineStyle.SelectedIndex == 0)
				{
					return GridLineStyle.Dot;
				}
				return GridLineStyle.Solid;
			}
		}

		internal Janus.Windows.GridEX.GridLines GridLines
		{
			get
			{
				// These cases must mirror the switch in Initialize. Reordering the combo items
				// means changing both. Any index outside 0..2, including -1 when nothing is
				// selected, maps to None.
				switch (comboBoxGridLines.SelectedIndex)
				{
					case 0:
						return GridLines.Vertical;
					case 1:
						return GridLines.Both;
					case 2:
						return GridLines.Horizontal;
					default:
						return GridLines.None;
				}
			}
		}

		/// <summary>
		/// Apply turns this into InheritableBoolean.True or False. For example, unchecked gives
		/// False.
		/// </summary>
		internal bool TotalRow
		{
			get
			{
				return checkBoxTotalRow.Checked;
			}
		}

		internal bool ColumnAutoResize
		{
			get
			{
				return checkBoxColumnAutoSize.Checked;
			}
		}

		/// <summary>
		/// True only when the show button is checked.
		/// </summary>
		internal bool PreviewRow
		{
			get
			{
				return radioButtonShowAutoPreview.Checked;
			}
		}

		/// <summary>
		/// Holds the grid's header font from Initialize, or the last font confirmed in ChangeFont.
		/// </summary>
		internal Font HeaderFont
		{
			get
			{
				return textBoxHeaderFont.Font;
			}
		}

		internal Font RowFont
		{
			get
			{
				return textBoxRowFont.Font;
			}
		}

		internal Font PreviewRowFont
		{
			get
			{
				return textBoxAutoPreviewFont.Font;
			}
		}

		/// <summary>
		/// Holds the grid's header color from Initialize, or the color confirmed in ChangeFont. The
		/// font dialog's ShowColor is on, so a color is picked along with the font.
		/// </summary>
		internal Color HeaderForeColor
		{
			get
			{
				return textBoxHeaderFont.ForeColor;
			}
		}

		internal Color RowForeColor
		{
			get
			{
				return textBoxRowFont.ForeColor;
			}
		}

		internal Color PreviewRowForeColor
		{
			get
			{
				return textBoxAutoPreviewFont.ForeColor;
			}
		}

		internal bool AlternatingColors
		{
			get
			{
				return checkBoxAlternateColors.Checked;
			}
		}

		/// <summary>
		/// Copies the dialog state to the grid. Nothing reaches the grid before this runs.
		/// </summary>
		protected override void Apply()
		{
			// Each value comes through the getters, so the index-to-enum mappings live only there.
			grid.GridLines = GridLines;
			grid.GridLineStyle = GridLineStyle;
			grid.AlternatingColors = AlternatingColors;
			grid.ColumnAutoResize = ColumnAutoResize;
			grid.TotalRow = (TotalRow ? InheritableBoolean.True : InheritableBoolean.False);
			grid.RootTable.PreviewRow = PreviewRow;
			grid.RootTable.HeaderFormatStyle.Font = HeaderFont;
			grid.RootTable.HeaderFormatStyle.ForeColor = HeaderForeColor;
			grid.RootTable.RowFormatStyle.Font = RowFont;
			grid.RootTable.RowFormatStyle.ForeColor = RowForeColor;
			// Row height follows the chosen row font. For example, a font 13 pixels high gives
			// rows 18 pixels high. Because of this, RowFormatStyle.Font must be set before the
			// height is used.
			grid.RootTable.RowHeight = RowFont.Height + 5;
			// The preview row style is written after RowHeight, and it does not affect the height.
			grid.RootTable.PreviewRowFormatStyle.Font = PreviewRowFont;
			grid.RootTable.PreviewRowFormatStyle.ForeColor = PreviewRowForeColor;
		}
	}
	#pragma warning restore 1591
	#endregion

	#region GridColumnInfo
    /// <summary>
    /// Класс, описывающий колонку таблицы.
    /// </summary>
    public class GridColumnInfo
	{
		/// <summary>
		/// May be null. ToString then shows a placeholder instead of a caption.
		/// </summary>
		private GridEXColumn column;

		/// <summary>
		/// Конструктор класса.
		/// </summary>
		/// <param name="column">Колонка.</param>
		public GridColumnInfo(GridEXColumn column)
		{
			// The column is stored as given, with no check. A null column is allowed.
			this.column = column;
		}

		/// <summary>
		/// Свойство. КОлонка таблицы.
		/// </summary>
		public GridEXColumn Column
		{
			// Returns the wrapped column, which can be null.
			get
			{
				return column;
			}
		}

		/// <summary>
		/// Получение пользовательского имени колонки.
		/// </summary>
		/// <returns>Пользовательское имя колонки.</returns>
		public override string ToString()
		{
			// Lets a list or combo box show this entry by its caption, since such controls display
			// an item through ToString.
			if (column != null)
			{
				// Column.Tag must hold a ViewColumn, or the cast throws.
				return ((ViewColumn) column.Tag).Caption;
			}
			// Shown in lists for an entry that has no column.
			return "(нет)";
		}
	}
	#endregion
}
