/*
 * Builds a column dashboard of gadgets from the presentation's DashboardLayout, and restores or
 * captures each gadget's visibility, order and state as XML. Assigning Presentation runs
 * Initialize. Initialize creates one DashboardPanel per layout column inside the table panel,
 * fills it with the gadgets the current user may see, and then calls LoadLayout. LoadLayout
 * applies a saved per-culture layout file when the application persists layouts. PersistState is
 * the shared snapshot of the panels array: it holds each gadget's column, index, state and
 * visibility, serves as the XML form for IPersistLayout, and is the object the settings dialog
 * edits before ChangeSettings applies it back to the panels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.IO;
using System.Text;
#region using

using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI.Layout;
using Garrotro.Adf.UI.Dialogs;
using Garrotro.Adf.Data;
using Garrotro.Adf.StyledControls;
using Garrotro.Adf.Security;


#endregion

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Presentation control that hosts gadgets arranged in columns.
	/// </summary>
	public class Dashboard : System.Windows.Forms.UserControl, IPresentationControl, IPersistLayout
	{
        /// <summary>
        /// Set through the Presentation property; its Layout must be a DashboardLayout for
        /// Initialize to work.
        /// </summary>
        private Presentation presentation;
        /// <summary>
        /// Holds one panel per layout column, indexed by column number. PersistState and
        /// ChangeSettings look panels up by a gadget's Column, so Initialize must fill this array
        /// before either of them runs.
        /// </summary>
        private DashboardPanel[] panels;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private ColumnDefinition columnDefinition1;
        private ColumnDefinition columnDefinition2;
        private ColumnDefinition columnDefinition3;
        private RowDefinition rowDefinition1;
        private RowDefinition rowDefinition2;
        private RowDefinition rowDefinition3;
        private RowDefinition rowDefinition4;
        private RowDefinition rowDefinition5;
        private RowDefinition rowDefinition6;
        private RowDefinition rowDefinition7;
        private RowDefinition rowDefinition8;
        private RowDefinition rowDefinition9;
        private RowDefinition rowDefinition10;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;

		public Dashboard()
		{
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // The background comes from the schema color table rather than from the designer.
            BackColor = SchemaManager.GetColor(ColorIndex.ToolbarLoginBackground);
        }

        protected override void OnSystemColorsChanged(EventArgs e)
        {
            base.OnSystemColorsChanged(e);

            // Reads the color again so that a system color change picks up the current value.
            BackColor = SchemaManager.GetColor(ColorIndex.ToolbarLoginBackground);

        }

        /// <summary>
        /// Dashboard layout
        /// </summary>
        private DashboardLayout DashboardLayout
        {
            get 
            {
                // Returns null until a presentation is assigned. The cast throws
                // InvalidCastException if the presentation's layout is some other type.
                if (Presentation != null)
                    return (DashboardLayout)Presentation.Layout;

                return null;
            }
        }

        private void Initialize()
        {
            // turn off the TableLayoutPanel
            tableLayoutPanel.SuspendLayout();

            // make room for the columns
            int cols = DashboardLayout.Columns.Count;
            // Removes the designer's single 100% column style before one style is added per layout
            // column.
            tableLayoutPanel.ColumnStyles.Clear();
            tableLayoutPanel.ColumnCount = DashboardLayout.Columns.Count;

            // create a DashboardPanel for each column
            panels = new DashboardPanel[cols];

            // add the columns
            for (int i = 0; i < cols; i++)
            {
                // get the definition
                DashboardLayout.DashboardColumn curcol = DashboardLayout.Columns[i];

                // Each column's Width is used as a percent style; for example, widths 60 and 40
                // give a 60%/40% split.
                tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, curcol.Width));

                DashboardPanel panel = new DashboardPanel();
                panel.Dock = DockStyle.Fill;

                // Every panel sits in row 0, the only row defined in InitializeComponent.
                tableLayoutPanel.SetColumn(panel, i);
                tableLayoutPanel.SetRow(panel, 0);


                panels[i] = panel;
                // Layout stays suspended while the gadgets are added and is resumed once the
                // column is complete.
                panel.SuspendLayout();

                bool addgadget;
                string s;
                User u;

                // add the gadgets
                foreach (DashboardLayout.GadgetInfo gad in curcol.Gadgets)
                {
                    addgadget = true;

                    // Issues and TaskRequests gadgets are shown only when the current user has the
                    // matching right (EditIssue or ViewTaskRequest); every other gadget is always
                    // added. A gadget filtered out here has no control, so any saved state for it
                    // is skipped later.
                    if (gad.Name == "Issues" || gad.Name == "TaskRequests")
                    {
                        addgadget = false;

                        if (gad.Name == "Issues")
                            s = "EditIssue";
                        else
                            s = "ViewTaskRequest";

                        u = User.Current;
                        if (u.HasAccess(s))
                            addgadget = true;
                    }

                    if (addgadget)
                    {
                        // Activator.CreateInstance needs GadgetType to have a parameterless
                        // constructor, and the cast throws if the type does not derive from
                        // Gadget.
                        Gadget g = (Gadget)Activator.CreateInstance(gad.GadgetType);

                        g.tsLabelCaption.Text = gad.Caption;
                        g.Visible = gad.Visible;
                        // PersistState and ChangeSettings use this name as the key to find the
                        // gadget in its panel, so it must match the name stored in saved layouts.
                        g.Name = gad.Name;


                        panel.Controls.Add(g);

                        // Called only after the gadget has joined its panel.
                        g.PostInitialize();
                    }
                }


                // make the DashboardPanel visible
                tableLayoutPanel.Controls.Add(panel);

                panel.ResumeLayout(true);

            }

            // turn on the TableLayoutPanel
            tableLayoutPanel.ResumeLayout(true);


            // The saved layout is applied only after every panel and gadget exists, because
            // PersistState reads and indexes the panels array.
            LoadLayout();

        }

        #region Layout

        /// <summary>
        /// Returns true only when a saved layout file was found and read. It returns false when
        /// persistence is off, when the file is missing, or when any exception arises while
        /// building the path or parsing the file.
        /// </summary>
        private bool LoadLayout()
        {
            // if layout is persisted and the file exists load it
            if (App.Context.PersistLayout)
            {
                try
                {
                    string p = App.UserAppDataPath;

                    // get a subfolder based on the current culture.
                    // This is so different culures won't share layouts.
                    p = Path.Combine(p, App.CurrentUICulture.IetfLanguageTag);

                    // The file name wraps the presentation Guid in braces; for the en-US culture
                    // this gives UserAppDataPath\en-US\{guid}.grid-layout.xml.
                    string AbsolutePath = p + "\\{" + Presentation.Guid.ToString() + "}" + ".grid-layout.xml";
                    if (File.Exists(AbsolutePath))
                    {
                        using (StreamReader sr = new StreamReader(AbsolutePath, Encoding.Default))
                        {
                            // Only the underlying stream is passed on; Load builds its own
                            // XmlReader over it.
                            return ((IPersistLayout)this).Load(sr.BaseStream);
                        }
                    }
                }
                catch
                {
                    return false;
                }
            }

            return false;

        }
        #endregion

        #region IPresentationControl Members

        /// <summary>
        /// Setting a non-null presentation builds the dashboard at once. Setting null only clears
        /// the field and leaves the existing panels in place.
        /// </summary>
        public Garrotro.Adf.UI.Presentation Presentation
        {
            set
            {
                presentation = value;
                if (presentation != null)
                {
                    Initialize();
                }
            }
            get
            {
                return presentation;
            }
        }

        public Garrotro.Adf.Data.IDataItem PrimarySelection
        {
            get 
            {
                // This presentation supports no selections
                return null;
            }
        }

        public System.Collections.IDictionary PresentationDefaults
        {
            get 
            {
                // this presentation supports no defaults
                return null;
            }
        }

        /// <summary>
        /// Returns an array of actions for this presentation
        /// </summary>
        public Command[] Actions
        {
            get
            {
                // Always an empty array, never null.
                return new Garrotro.Adf.CommandBars.Command[] {};
            }
        }
        #endregion
        
        #region Public methods

        /// <summary>
        /// Opens the content dialog on a fresh snapshot of the gadgets, and the dialog edits the
        /// snapshot's state objects in place. After OK, each gadget takes its Visible flag and is
        /// moved to its Row index within its column's panel. Cancel leaves the panels unchanged.
        /// </summary>
        public void ChangeSettings()
        {
            using (AddRemoveContentDialog dlg = new AddRemoveContentDialog())
            {
                PersistState ps = new PersistState(this);

                dlg.PersistState = ps;

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (Gadget.PersistState gs in ps.GadgetStateList)
                    {
                        DashboardPanel panel = panels[gs.Column];
                        Control c = panel.Controls[gs.Name];
                        c.Visible = gs.Visible;
                        panel.Controls.SetChildIndex(c, gs.Row);
                    }
                }
            }
        }

        #endregion Public methods

        #region IPersistLayout Members

        /// <summary>
        /// Returns true whenever ReadXml completes. Malformed XML or an unknown element propagates
        /// as an exception, which LoadLayout turns into false.
        /// </summary>
        bool IPersistLayout.Load(Stream stream)
        {
            using (XmlReader xmlReader = XmlReader.Create(stream))
            {
                // The snapshot here only gives ReadXml an owner whose panels it can update; the
                // list it captures is not applied.
                PersistState ps = new PersistState(this);
                ps.ReadXml(xmlReader);
            }
            return true;
        }

        void IPersistLayout.Save(Stream stream)
        {
            using (XmlWriter xmlWriter = XmlWriter.Create(stream))
            {
                // Writes the current visibility, order and state of every gadget.
                PersistState ps = new PersistState(this);
                ps.WriteXml(xmlWriter);
            }
        }

        #endregion

        #region PersistState

        /// <summary>
        /// Snapshot of every gadget's placement, and also the XML form of the dashboard layout.
        /// ReadXml applies what it reads straight to the owner's panels, while WriteXml emits the
        /// captured list.
        /// </summary>
        internal class PersistState : IXmlSerializable
        {
            private Dashboard owner;
            private List<Gadget.PersistState> gadgetStateList = new List<Gadget.PersistState>();

            public PersistState(Dashboard owner)
            {
                this.owner = owner;

                // Requires owner.panels to be built. Every child of a panel must be a Gadget, or
                // the foreach cast throws.
                for (int i = 0; i < this.owner.panels.Length; i++)
                {
                    DashboardPanel panel = this.owner.panels[i];
                    foreach (Gadget child in panel.Controls)
                    {
                        Gadget.PersistState ps = new Gadget.PersistState(child.Name);
                        ps.Column = i;
                        // Row is the child's index in the panel's control collection, the same
                        // index that SetChildIndex restores.
                        ps.Row = panel.Controls.IndexOf(child);
                        ps.State = child.State;
                        ps.Visible = child.Visible;
                        ps.Caption = child.tsLabelCaption.Text;
                        ps.ExpandedHeight = child.ExpandedHeight;

                        this.gadgetStateList.Add(ps);
                    }
                }

                // Sorting uses the comparison that Gadget.PersistState defines; the dialog sorts
                // again on each refresh.
                this.gadgetStateList.Sort();

            }

            public List<Gadget.PersistState> GadgetStateList
            {
                get { return this.gadgetStateList; }
            }

            #region IXmlSerializable Members

            public XmlSchema GetSchema()
            {
                return null;
            }

            /// <summary>
            /// Expects a Dashboard element whose children are only Gadget elements. Any other
            /// element, or text content, throws InvalidOperationException.
            /// </summary>
            public void ReadXml(XmlReader reader)
            {
                reader.MoveToContent();

                if (reader.NodeType != XmlNodeType.Element || reader.Name != "Dashboard")
                    throw new InvalidOperationException("unknown tag");

                // An empty Dashboard element, which WriteXml produces when there are no gadgets,
                // leaves every gadget as it is.
                if (reader.IsEmptyElement)
                {
                    reader.ReadStartElement();
                    // Empty state element. State will be all default values.
                    return;
                }

                reader.ReadStartElement();
                reader.MoveToContent();

                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.Name == "Gadget")
                        {
                            Gadget.PersistState gadgetState = new Gadget.PersistState();
                            // Gadget.PersistState.ReadXml must leave the reader past its element;
                            // otherwise this loop would read the same Gadget element again.
                            gadgetState.ReadXml(reader);
                            // A Column beyond the built panels throws IndexOutOfRangeException.
                            DashboardPanel panel = owner.panels[gadgetState.Column];

                            // Saved entries for gadgets not present in that panel, such as ones
                            // removed by the access check, are skipped.
                            if (panel.Controls.ContainsKey(gadgetState.Name))
                            {
                                Gadget gadget = (Gadget)panel.Controls[gadgetState.Name];
                                gadget.Visible = gadgetState.Visible;
                                panel.Controls.SetChildIndex(gadget, gadgetState.Row);
                                gadget.State = gadgetState.State;
                            }

                        }
                        else
                            throw new InvalidOperationException("unknown tag");

                    }
                    else
                        throw new InvalidOperationException("unknown tag");

                    reader.MoveToContent();
                }

                // Consumes the closing Dashboard tag so the reader ends after the element.
                reader.ReadEndElement();
            }

            public void WriteXml(XmlWriter writer)
            {
                writer.WriteStartElement("Dashboard");

                // With no gadgets, only an empty Dashboard element is written, which ReadXml
                // accepts.
                if (this.GadgetStateList.Count > 0)
                {
                    foreach (Gadget.PersistState gs in this.GadgetStateList)
                    {
                        gs.WriteXml(writer);
                    }
                }

                writer.WriteEndElement();
            }

            #endregion
        }

        #endregion PersistState

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			// Only the designer container is released here; base.Dispose disposes the child
			// controls.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary> 
        /// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.columnDefinition1 = new ColumnDefinition();
            this.columnDefinition2 = new ColumnDefinition();
            this.columnDefinition3 = new ColumnDefinition();
            this.rowDefinition1 = new RowDefinition();
            this.rowDefinition2 = new RowDefinition();
            this.rowDefinition3 = new RowDefinition();
            this.rowDefinition4 = new RowDefinition();
            this.rowDefinition5 = new RowDefinition();
            this.rowDefinition6 = new RowDefinition();
            this.rowDefinition7 = new RowDefinition();
            this.rowDefinition8 = new RowDefinition();
            this.rowDefinition9 = new RowDefinition();
            this.rowDefinition10 = new RowDefinition();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            // 
            // columnDefinition1
            // 
            this.columnDefinition1.Key = "columnDefinition1";
            this.columnDefinition1.Width = new GridLength(0F, GridUnitType.Star);
            // 
            // columnDefinition2
            // 
            this.columnDefinition2.Key = "columnDefinition2";
            this.columnDefinition2.Width = new GridLength(16F, GridUnitType.Pixel);
            // 
            // columnDefinition3
            // 
            this.columnDefinition3.Key = "columnDefinition3";
            this.columnDefinition3.Width = new GridLength(0F, GridUnitType.Star);
            // 
            // rowDefinition1
            // 
            this.rowDefinition1.Key = "rowDefinition1";
            // 
            // rowDefinition2
            // 
            this.rowDefinition2.Key = "rowDefinition2";
            // 
            // rowDefinition3
            // 
            this.rowDefinition3.Key = "rowDefinition3";
            // 
            // rowDefinition4
            // 
            this.rowDefinition4.Key = "rowDefinition4";
            // 
            // rowDefinition5
            // 
            this.rowDefinition5.Key = "rowDefinition5";
            // 
            // rowDefinition6
            // 
            this.rowDefinition6.Key = "rowDefinition6";
            // 
            // rowDefinition7
            // 
            this.rowDefinition7.Key = "rowDefinition7";
            // 
            // rowDefinition8
            // 
            this.rowDefinition8.Key = "rowDefinition8";
            // 
            // rowDefinition9
            // 
            this.rowDefinition9.Key = "rowDefinition9";
            // 
            // rowDefinition10
            // 
            this.rowDefinition10.Key = "rowDefinition10";
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 1;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(735, 553);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // Dashboard
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "Dashboard";
            this.Size = new System.Drawing.Size(735, 553);
            this.ResumeLayout(false);

        }

    }
}
