/*
 * Shows one data row in a popup: setting DataRow stores the row and refreshes the view, which puts
 * the row's FileAs text in the bold label, grows the label and popup to fit the wrapped text, and
 * picks the image from the document list by the row's Class value.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.UI
{
	public class SelectorPopup : CustomPopupWindow
	{
	    private DataRowView _dataRow;
	    private int _labelHeight;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private Label labelSubject;

		public SelectorPopup()
		{
			InitializeComponent();
            // Kept so each refresh starts from the designer height and can shrink again after a
            // long row.
            _labelHeight = labelSubject.Height;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

        public override DataRowView DataRow
        {
            get
            {
                return _dataRow;
            }

            set
            {
                _dataRow = value;
                OnDataSourceChanged();
            }
        }

        private void OnDataSourceChanged()
        {
            labelSubject.Height = _labelHeight;

            labelSubject.Text = _dataRow["FileAs"].ToString();

            var size = System.Windows.Forms.TextRenderer.MeasureText(labelSubject.Text, labelSubject.Font,
                new Size(labelSubject.Width, int.MaxValue),
                TextFormatFlags.WordBreak);

            // The label only grows, so text that fits keeps the designer height; e.g. measured 45
            // against 30 gives 45, and the popup becomes 9 + 45 + 12 = 66 high.
            if(labelSubject.Height < size.Height)
            {
                labelSubject.Height = size.Height;
            }

            Height = labelSubject.Bottom + 12;

            var index = (short)_dataRow["Class"];
            Image = Garrotro.Adf.App.DocumentManager.Documents[index].LargeImage;
        }

		/// <summary>
		/// Clean up any resources being used.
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.labelSubject = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelSubject
            // 
            this.labelSubject.AutoEllipsis = true;
            this.labelSubject.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelSubject.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelSubject.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSubject.Location = new System.Drawing.Point(50, 9);
            this.labelSubject.Name = "labelSubject";
            this.labelSubject.Size = new System.Drawing.Size(296, 30);
            this.labelSubject.TabIndex = 5;
            this.labelSubject.Text = "Нужно, что бы все 256 символов были видны Нужно, что бы все 256 символов были вид" +
                "ны";
            // 
            // SelectorPopup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(357, 48);
            this.Controls.Add(this.labelSubject);
            this.Name = "SelectorPopup";
            this.Text = "SelectorPopup";
            this.ResumeLayout(false);

        }
		#endregion




	}
}
