using System.Reflection;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml;

namespace Garrotro.Adf.Admin.UI
{
	public class DirectEditWindow : Garrotro.Adf.UI.FrameWindowBase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private DirectEditorControl control;
	
		public DirectEditWindow()
		{
			InitializeComponent();
			
			// The layout is read from the DirectEditWindow.xml resource found beside this type's
			// namespace; a missing resource gives a null stream, which fails on Load.
			XmlDocument doc = new XmlDocument();
			// need to close the stream after loading the document
			Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(DirectEditWindow),"DirectEditWindow.xml");
			try{
				doc.Load(stream);   
			
				// need to init the form before adding a new control
				this.Initialize(doc);
			}
			finally{
				// Closing in finally releases the resource stream even when Load or Initialize
				// throws.
				stream.Close();
			}
			
			control = new DirectEditorControl();
			control.Name = "DirectEditControl";
			control.Dock = DockStyle.Fill;
			this.Controls.Add(control);
			// SetChildIndex puts the editor at index 0, the front of the z-order, which is docked
			// last, so the Fill editor takes only the space the toolbar leaves over.
			this.Controls.SetChildIndex(control, 0);
			
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(748, 490);
			this.Name = "DirectEditWindow";
			this.Text = "DirectEditWindow";
		}
		#endregion


 		/// <summary>
		/// Handles all the commands this window should.
		/// </summary>
		/// <param name="e">The command being executed.</param>
		protected override void OnCommandExecuted(CommandBars.CommandEventArgs e){
			
			if (e.Command.CommandID == Garrotro.Adf.CommandBars.Commands.SaveID)
				this.control.Save();
			else if (e.Command.CommandID == Garrotro.Adf.CommandBars.Commands.RefreshID)
				this.control.RefreshData();
			// The base handler runs after Save or RefreshData, and for every other command as
			// well.
			base.OnCommandExecuted(e);		
		}
	}
}
