/*
 * Shows a read-only summary of one data item: its name, comments, creation and modification
 * stamps, and the type caption and large icon of the document registered under the item's Guid.
 * The data constructor first lets the document's data source type add one extra tab, then fills
 * the General tab field by field. The static Show methods build the dialog and open it either
 * modally, disposing it afterwards, or modelessly with the active form as owner. OnLoad places a
 * modeless window relative to its owner and hooks the painting of the icon.
 */
namespace Garrotro.Adf.Dialogs {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Garrotro.Adf.Data;
    
    /// <summary>
    /// Окно свойств элементов.
    /// </summary>
    public class PropertiesDialog : Garrotro.Adf.UI.ModalDialog {
	    private Garrotro.Adf.UI.BasicControl.UITabEx tabControl1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		internal System.Windows.Forms.Label textType;
		private Garrotro.Adf.UI.RichText.RichTextBox textComments;
		internal System.Windows.Forms.Label textModified;
		internal System.Windows.Forms.Label textModifiedBy;
		internal System.Windows.Forms.Label textCreated;
		internal System.Windows.Forms.Label textCreatedBy;
		internal Garrotro.Adf.UI.BasicControl.TextBoxEx textName;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonOK;
		/// <summary>
		/// Set by the data constructor from the matching document and drawn unscaled at (8, 8) when
		/// the General tab paints; stays null when no document matches the item's Guid.
		/// </summary>
		internal System.Drawing.Image pictureIcon;
		private Janus.Windows.UI.Tab.UITabPage tabPageGeneral;
		private Garrotro.Adf.UI.Separator separator1;
		private Garrotro.Adf.UI.Separator separator2;
		private Garrotro.Adf.UI.Separator separator3;
 
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// Инициализирует новый экземпляр класса.
		/// </summary>
		public PropertiesDialog() {
			InitializeComponent();
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса.
		/// </summary>
		/// <param name="dataItem">Элемент данных.</param>
		public PropertiesDialog(IDataItem dataItem) : this() {
			// Runs before the fields are filled, so a custom page is added after the designer's
			// General tab; an exception while creating that page is not caught here and leaves the
			// constructor.
			InitializePropertyPages(dataItem);
		    // Each property is read in its own try block, so a getter that throws leaves only that
		    // label at its designer value while the rest still fill.
		    try {
		        textName.Text = dataItem.Name;
		    }
		    catch {}
		    String s;
		    try {
		        s = dataItem.Comments;
		        // Text beginning with the RTF header is loaded as formatted text, anything else as
		        // plain text; a null Comments value throws on StartsWith and leaves the box empty.
		        if (s.StartsWith(@"{\rtf")) {
		            textComments.Rtf = s;
		        } else {
		            textComments.Text = s;
		        }
		    }
		    catch {}
		    try {
		        textCreated.Text = dataItem.Created.ToString();
		    }
		    catch {}
		    try {
		        textCreatedBy.Text = dataItem.CreatedBy;
		    }
		    catch {
                // When the CreatedBy property throws, the display name is read through the item's
                // indexer instead; if that also fails, the label keeps its designer value.
                try
                {
                    textCreatedBy.Text = dataItem["CreatedByName"].ToString();
                }
                catch { }
            }
		    try {
		        textModified.Text = dataItem.Modified.ToString();
		    }
		    catch {}
		    try {
		        textModifiedBy.Text = dataItem.ModifiedBy;
		    }
		    catch {
                try
                {
                    textModifiedBy.Text = dataItem["ModifiedByName"].ToString();
                }
                catch { }
            }
		    // With no document under this Guid, the type caption and icon keep their defaults.
		    Document doc = App.DocumentManager.Documents[dataItem.Guid];
		    if (doc != null) { 
		        try {
		            textType.Text = doc.Caption;
		        }
		        catch {}
		        try {
		            pictureIcon = doc.LargeImage;
		        }
		        catch {}
		    }
		}

        /// <summary>
        /// Инициализирует страницы свойств.
        /// </summary>
        /// <param name="dataItem">Элемент данных.</param>
        void InitializePropertyPages(IDataItem dataItem) {
            Document doc = App.DocumentManager.Documents[dataItem.Guid];
            Type dataSourceType = doc == null ? null : doc.DataSourceType;

            if (dataSourceType != null) {
                // Without a PropertyPageAttribute on the data source type, or with one that names
                // no page type, no tab is added.
                object attr = TypeDescriptor.GetAttributes(dataSourceType)[typeof (PropertyPageAttribute)];
                PropertyPageAttribute propertyPage = attr as PropertyPageAttribute;

                if (propertyPage != null && propertyPage.PropertyPageType != null) {
                    // The page type must be a Control with a public constructor taking the data
                    // item; the tab takes its title from the control's Text.
                    Control ctrl = (Control)Activator.CreateInstance(propertyPage.PropertyPageType, new object[]{dataItem});
                    Janus.Windows.UI.Tab.UITabPage tp = new Janus.Windows.UI.Tab.UITabPage(ctrl.Text);
                    ctrl.Dock = DockStyle.Fill;
                    tp.DockPadding.All = 4;
                    tp.Controls.Add(ctrl);
                    tabControl1.TabPages.Add(tp);
                }
            }
        }

        /// <summary>
        /// Освобождает неуправляемые и управляемые ресурсы.
        /// </summary>
		protected override void Dispose(bool disposing) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code
        /// <summary>
        /// Восстанавливает состояние компонента.
        /// </summary>
        private void InitializeComponent() {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertiesDialog));
          tabControl1 = new Garrotro.Adf.UI.BasicControl.UITabEx();
          tabPageGeneral = new Janus.Windows.UI.Tab.UITabPage();
          separator3 = new Garrotro.Adf.UI.Separator();
          separator2 = new Garrotro.Adf.UI.Separator();
          separator1 = new Garrotro.Adf.UI.Separator();
          textType = new System.Windows.Forms.Label();
          label5 = new System.Windows.Forms.Label();
          textComments = new Garrotro.Adf.UI.RichText.RichTextBox();
          textModified = new System.Windows.Forms.Label();
          label3 = new System.Windows.Forms.Label();
          textModifiedBy = new System.Windows.Forms.Label();
          label4 = new System.Windows.Forms.Label();
          textCreated = new System.Windows.Forms.Label();
          label2 = new System.Windows.Forms.Label();
          textCreatedBy = new System.Windows.Forms.Label();
          label1 = new System.Windows.Forms.Label();
          textName = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
          buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
          ((System.ComponentModel.ISupportInitialize)(tabControl1)).BeginInit();
          tabControl1.SuspendLayout();
          tabPageGeneral.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(separator3)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(separator2)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(separator1)).BeginInit();
          this.SuspendLayout();
          tabControl1.BackColor = System.Drawing.Color.Transparent;
          resources.ApplyResources(tabControl1, "tabControl1");
          tabControl1.Name = "tabControl1";
          tabControl1.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
          tabPageGeneral});
          tabPageGeneral.Controls.Add(separator3);
          tabPageGeneral.Controls.Add(separator2);
          tabPageGeneral.Controls.Add(separator1);
          tabPageGeneral.Controls.Add(textType);
          tabPageGeneral.Controls.Add(label5);
          tabPageGeneral.Controls.Add(textComments);
          tabPageGeneral.Controls.Add(textModified);
          tabPageGeneral.Controls.Add(label3);
          tabPageGeneral.Controls.Add(textModifiedBy);
          tabPageGeneral.Controls.Add(label4);
          tabPageGeneral.Controls.Add(textCreated);
          tabPageGeneral.Controls.Add(label2);
          tabPageGeneral.Controls.Add(textCreatedBy);
          tabPageGeneral.Controls.Add(label1);
          tabPageGeneral.Controls.Add(textName);
          resources.ApplyResources(tabPageGeneral, "tabPageGeneral");
          tabPageGeneral.Name = "tabPageGeneral";
          tabPageGeneral.TabStop = true;
          resources.ApplyResources(separator3, "separator3");
          separator3.Name = "separator3";
          resources.ApplyResources(separator2, "separator2");
          separator2.Name = "separator2";
          resources.ApplyResources(separator1, "separator1");
          separator1.Name = "separator1";
          textType.BackColor = System.Drawing.Color.Transparent;
          resources.ApplyResources(textType, "textType");
          textType.Name = "textType";
          resources.ApplyResources(label5, "label5");
          label5.BackColor = System.Drawing.Color.Transparent;
          label5.Name = "label5";
          textComments.BackColor = System.Drawing.SystemColors.Window;
          resources.ApplyResources(textComments, "textComments");
          textComments.Name = "textComments";
          textComments.ReadOnly = true;
          textModified.BackColor = System.Drawing.Color.Transparent;
          resources.ApplyResources(textModified, "textModified");
          textModified.Name = "textModified";
          resources.ApplyResources(label3, "label3");
          label3.BackColor = System.Drawing.Color.Transparent;
          label3.Name = "label3";
          textModifiedBy.BackColor = System.Drawing.Color.Transparent;
          resources.ApplyResources(textModifiedBy, "textModifiedBy");
          textModifiedBy.Name = "textModifiedBy";
          resources.ApplyResources(label4, "label4");
          label4.BackColor = System.Drawing.Color.Transparent;
          label4.Name = "label4";
          textCreated.BackColor = System.Drawing.Color.Transparent;
          resources.ApplyResources(textCreated, "textCreated");
          textCreated.Name = "textCreated";
          resources.ApplyResources(label2, "label2");
          label2.BackColor = System.Drawing.Color.Transparent;
          label2.Name = "label2";
          textCreatedBy.BackColor = System.Drawing.Color.Transparent;
          resources.ApplyResources(textCreatedBy, "textCreatedBy");
          textCreatedBy.Name = "textCreatedBy";
          resources.ApplyResources(label1, "label1");
          label1.BackColor = System.Drawing.Color.Transparent;
          label1.Name = "label1";
          textName.BackColor = System.Drawing.SystemColors.Window;
          resources.ApplyResources(textName, "textName");
          textName.Name = "textName";
          textName.ReadOnly = true;
          textName.Tag = "";
          buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
          resources.ApplyResources(buttonOK, "buttonOK");
          buttonOK.Name = "buttonOK";
          buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
          this.AcceptButton = buttonOK;
          this.CancelButton = buttonOK;
          resources.ApplyResources(this, "$this");
          this.Controls.Add(buttonOK);
          this.Controls.Add(tabControl1);
          this.Name = "PropertiesDialog";
          ((System.ComponentModel.ISupportInitialize)(tabControl1)).EndInit();
          tabControl1.ResumeLayout(false);
          tabPageGeneral.ResumeLayout(false);
          tabPageGeneral.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(separator3)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(separator2)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(separator1)).EndInit();
          this.ResumeLayout(false);
        }

		#endregion

        /// <summary>
        /// Вызывается при загрузке формы.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            // Only a modeless dialog whose owner yields a monitor is placed by hand: its corner is
            // shifted right and down from the owner's by the caption height plus the 3D border
            // size.
            if (!Modal) {
                UI.Monitor monitor = Owner == null ? null : UI.Monitor.FromControl(Owner);
                if (monitor != null) {
                    StartPosition = FormStartPosition.Manual;
                    Location = new Point(Owner.Left + SystemInformation.CaptionHeight + SystemInformation.Border3DSize.Height, 
                        Owner.Top + SystemInformation.CaptionHeight + SystemInformation.Border3DSize.Width);
                }
            }
			tabPageGeneral.Paint += new PaintEventHandler(tabPageGeneral_Paint);
			base.OnLoad(e);
		}

		void buttonOK_Click(object sender, EventArgs e) {
			// In a modal dialog the button's DialogResult already ends ShowDialog; setting
			// DialogResult does not close a modeless form, so it is closed here.
			if (!Modal) {
				Close();
			}
		}

        /// <summary>
        /// Отображает диалоговое окно.
        /// </summary>
        /// <param name="dataItem">Элемент данных.</param>
        public static void Show(IDataItem dataItem) {
            Show(dataItem, false);
        }

        /// <summary>
        /// Отображает диалоговое окно.
        /// </summary>
        /// <param name="dataItem">Элемент данных.</param>
        /// <param name="modal">Признак модальности.</param>
        public static void Show(IDataItem dataItem, bool modal) {
            PropertiesDialog dlg = new PropertiesDialog(dataItem);
            if (modal) {
                dlg.StartPosition = FormStartPosition.CenterParent;
                // A form shown with ShowDialog is not disposed when it closes, hence the explicit
                // Dispose after it returns.
                dlg.ShowDialog(Form.ActiveForm);
                dlg.Dispose();
            } else {
                // The modeless form outlives this call; closing it disposes it.
                dlg.Owner = Form.ActiveForm;
                dlg.Show();
            }
        }

        void tabPageGeneral_Paint(object sender, PaintEventArgs e) {
            if (pictureIcon != null) {
                e.Graphics.DrawImageUnscaled(pictureIcon, 8, 8);
            }
        }
    }
}
