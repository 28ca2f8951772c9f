/*
 * Lets the user pick projects from lists filled by a stored procedure, switching between five
 * sources (last used, frequently used, own, managed, all) through comboSource. Each source is a
 * nested ProjectSelectorNode that copies the dialog's filter settings when OnLoad creates it and
 * calls the procedure with its own status number. RefreshList turns the returned DataView into
 * listView1 rows and keeps each DataRowView in the item's Tag. A right click on a row offers
 * adding the project to, or removing it from, a favourites list; the projects string "issue"
 * selects the issue list instead of the calendar list. The pin button stores the current source
 * index as the default that OnLoad selects on the next opening.
 */
using System;
using System.Data;
using System.Drawing;
using System.Media;
using System.Windows.Forms;
using Garrotro.ProjectMate.UI.Properties;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.ProjectMate.UI
{
	public partial class ProjectSelectorDialog : ItemSelectorDialog
	{
	    /// <summary>
	    /// Procedure name that every node calls. The two-argument constructor or the
	    /// StoredProcedure setter replaces it, and the new name only reaches the nodes if it is set
	    /// before OnLoad builds them.
	    /// </summary>
	    private string _storedProcedure = "pjm5ProjectBrowseSelectorDialog";
		/// <summary>
		/// Read through the owner at query time by the two QueryData overloads that do not look up
		/// the current user; null is sent as DBNull.
		/// </summary>
		private int? _employeeId;
		private bool _onlyForProjectMember;
	    private bool _supportsRequestManagement;
	    /// <summary>
	    /// Only ever compared with "issue". That value switches the favourites commands to the
	    /// issue procedures and the IssueProjects source, makes LastUsedProjectsNode query status
	    /// 11 instead of 10, and is handed to FrequentProjectSettingsDialog.
	    /// </summary>
	    private string _projects;
	    private string _currencyCode;
	    private bool? _applyVAT;
	    private bool? _ratesWithVAT;
	    private int? _parentProjectID;
        private int? _projectTypeID;
        /// <summary>
        /// Sent to the procedure as the onlyInContract argument; like the other filter fields, it
        /// is copied into each node in OnLoad.
        /// </summary>
        private int _contractOnly;

		/// <summary>
		/// The column names are set after InitializeComponent because the four headers are only
		/// created there; they use the same field names that RefreshList reads from each row.
		/// </summary>
		public ProjectSelectorDialog()
		    :base(false)
		{
			InitializeComponent();
		    // Runs after InitializeComponent, so its margin and size changes are applied on top of
		    // the designer layout.
		    AdjustDpi();
            listView1.Columns[0].Name = "Number";
            listView1.Columns[1].Name = "FileAs";
            listView1.Columns[2].Name = "Customer";
            listView1.Columns[3].Name = "Manager";

		}

        /// <summary>
        /// Same setup as the default constructor, plus the projects string; "issue" switches the
        /// dialog to the issue favourites list.
        /// </summary>
        public ProjectSelectorDialog(string projects)
            : base(false)
        {
            InitializeComponent();
            AdjustDpi();
            listView1.Columns[0].Name = "Number";
            listView1.Columns[1].Name = "FileAs";
            listView1.Columns[2].Name = "Customer";
            listView1.Columns[3].Name = "Manager";
            _projects = projects;

        }

         /// <summary>
         /// Same setup, but the given procedure name replaces the default before OnLoad passes it
         /// to the nodes.
         /// </summary>
         public ProjectSelectorDialog(string storedProcedure, bool pr)
            : base(false)
        {
            InitializeComponent();
            AdjustDpi();
            listView1.Columns[0].Name = "Number";
            listView1.Columns[1].Name = "FileAs";
            listView1.Columns[2].Name = "Customer";
            listView1.Columns[3].Name = "Manager";
            StoredProcedure = storedProcedure;

        }

        /// <summary>
        /// Dosadí se DPI settingy pro zobrazení velkého fontu.
        /// </summary>
        private void AdjustDpi()
        {
            // The checks are exact comparisons, so only 96 and 120 DPI get adjustments; any other
            // DPI keeps the designer layout unchanged.
            if (SystemParameters.DpiX == 96f)
            {
                // At 96 DPI the three buttons get a top margin of 8 pixels.
                gridLayoutManager1.SetMargin(buttonCancel, new Thickness(2, 8, 2, 2));
                gridLayoutManager1.SetMargin(buttonOK, new Thickness(2, 8, 2, 2));
                gridLayoutManager1.SetMargin(buttonProperties, new Thickness(2, 8, 2, 2));
            }
            else if (SystemParameters.DpiX == 120f)
            {
                // At 120 DPI the layout grid's own margin is widened and the buttons get a smaller
                // top gap of 6.
                gridLayoutManager1.Margin = new Thickness(8, 9, 8, 8);
                gridLayoutManager1.SetMargin(buttonCancel, new Thickness(2, 6, 2, 2));
                gridLayoutManager1.SetMargin(buttonOK, new Thickness(2, 6, 2, 2));
                gridLayoutManager1.SetMargin(buttonProperties, new Thickness(2, 6, 2, 2));
                // Sets the pin button's minimum size 5 pixels narrower and 4 lower than its
                // current size; for example, a 24 by 22 button gets a minimum of 19 by 18.
                this.buttonSourcePin.MinimumSize = new Size(buttonSourcePin.Size.Width - 5, buttonSourcePin.Size.Height - 4);
                // Moves the pin button one pixel down.
                this.buttonSourcePin.Location = new Point(buttonSourcePin.Location.X, buttonSourcePin.Location.Y + 1);
            }
        }


        /// <summary>
        /// Do kontextového menu buttonProperties se přidá Oblíbené projekty.
        /// </summary>
        private void InitializeDetailsContextMenu()
        {
            
            // Extends the context menu already attached to buttonProperties, read as the Adf
            // ContextMenu type.
            Garrotro.Adf.CommandBars.ContextMenu menu = buttonProperties.ContextMenu as Garrotro.Adf.CommandBars.ContextMenu;
            // The item text is the FrequentlyUsedProjects resource string followed by three dots.
            Garrotro.Adf.CommandBars.MenuItem itemManageFreqProjects = new Garrotro.Adf.CommandBars.MenuItem(string.Format("{0}...", Resources.FrequentlyUsedProjects));

            // The "-" entry is added before the new item so that it stands apart from the existing
            // entries.
            menu.MenuItems.Add(new Garrotro.Adf.CommandBars.MenuItem("-"));
            menu.MenuItems.Add(itemManageFreqProjects);


            // Clicking the item runs FrequentProjectTune, the same action as button1_Click.
            itemManageFreqProjects.Click += new EventHandler(menuFrequentProjects_Click);
        }
        /// <summary>
        /// Událost tlačítka oblíbené projekty.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFrequentProjects_Click(object sender, EventArgs e)
        {
            FrequentProjectTune();
        }

	    #region Properties
        
        /// <summary>
        /// Nastavení zdrojové měny.
        /// </summary>
        public string CurrencyCode
        {
            // Set this, like the other filter values, before the dialog loads: OnLoad copies it
            // into each node, so later changes never reach the queries.
            get{  return _currencyCode; }
            set{ _currencyCode = value; }
        }

        /// <summary>
        /// Atribut říkající zda se je či není přičítáno DPH.
        /// </summary>
	    public bool? ApplyVAT
	    {
	        // Copied into the nodes in OnLoad and sent to the procedure after the currency code.
	        set { _applyVAT = value; }
            get{ return _applyVAT;}
	    }

        /// <summary>
        /// Atribut, který obsahuje informaci o tom, zda je sazba s či bez DPH.
        /// </summary>
        public bool? RatesWithVAT
        {
            // Copied into the nodes in OnLoad and sent after ApplyVAT.
            set { _ratesWithVAT = value; }
            get { return _ratesWithVAT; }
        }
        /// <summary>
        /// Identifikace uživatele, kterému chci vyřadit projekty ve výběru.
        /// </summary>
		public int? EmployeeId
		{
			// Unlike the filter values above, this is read through the owner on each query by the
			// overloads that do not look up the current user, so a change takes effect on the next
			// refresh.
			get { return _employeeId; }
			set { _employeeId = value; }
		}

        /// <summary>
        /// Je projekt, kterého členem je přihlášený uživatel.
        /// </summary>
		public bool OnlyForProjectMember
		{
			// Read at query time and passed in the argument marked projectMemberID.
			get { return _onlyForProjectMember; }
			set { _onlyForProjectMember = value; }
		}

        /// <summary>
        /// Atributy, které určuje, zda se u projektu sledují číselné řady.
        /// </summary>
	    public bool SupportRequestManagement
	    {
	        // Read at query time and passed in the argument marked supportsRequestManagement.
	        get { return _supportsRequestManagement; }
	        set { _supportsRequestManagement = value; }
	    }

        /// <summary>
        /// Název uložené procedury pro zobrazení.
        /// </summary>
        public string StoredProcedure
        {
            // Copied into each node in OnLoad; setting it later leaves existing nodes on the old
            // procedure.
            get { return _storedProcedure; }
            set { _storedProcedure = value; }
        }
        /// <summary>
        /// Režim, zda se zobrazují jen projekty nebo všechny sazby.
        /// </summary>
	    public int ContractOnly
	    {
	        // Sent as onlyInContract; copied into nodes in OnLoad.
	        get { return _contractOnly; }
	        set { _contractOnly = value; }
	    }

        /// <summary>
        /// Atribut určující, Id projektu, jímž se filtr.
        /// </summary>
        public int? ParentProjectID
        {
            // Sent only by the QueryData overloads that take a filter or a sort flag; the
            // two-argument overload leaves it out.
            get { return _parentProjectID; }
            set { _parentProjectID = value; }
        }
        /// <summary>
        /// Sent together with ParentProjectID and copied into the nodes under the same rule.
        /// </summary>
        public int? ProjectTypeID
        {
            get { return _projectTypeID; }
            set { _projectTypeID = value; }
        }
	    #endregion


		#region Events

		/// <summary>
		/// Source nodes are created only when App.IsCreated holds, and each one receives the
		/// property values as they stand at this moment.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
            if (App.IsCreated)
            {
                // Mění se text na potřeby projektů
                this.radioOneColumn.Text = Resources.ResourceManager.GetString("SearchCode");
                // Keep this order stable: the saved default in ProjectSourceDefault is a plain
                // comboSource index, applied at the end of this method.
                SourceNodes.Add(new LastUsedProjectsNode(this, StoredProcedure, ContractOnly, CurrencyCode, ApplyVAT, RatesWithVAT, ParentProjectID, ProjectTypeID));
                SourceNodes.Add(new FrequentlyUsedProjectsNode(this, StoredProcedure, ContractOnly, CurrencyCode, ApplyVAT, RatesWithVAT, ParentProjectID, ProjectTypeID));
                SourceNodes.Add(new MyProjectsNode(this, StoredProcedure, ContractOnly, CurrencyCode, ApplyVAT, RatesWithVAT, ParentProjectID, ProjectTypeID));
                SourceNodes.Add(new ManagedProjectsNode(this, StoredProcedure, ContractOnly, CurrencyCode, ApplyVAT, RatesWithVAT, ParentProjectID, ProjectTypeID));
                SourceNodes.Add(new AllProjectsNode(this, StoredProcedure, ContractOnly, CurrencyCode, ApplyVAT, RatesWithVAT, ParentProjectID, ProjectTypeID));
            }

            // The favourites menu item is added only after the base load has run.
            base.OnLoad(e);
		    InitializeDetailsContextMenu();
            // Selects the saved default source; when this changes the index, SelectedIndexChanged
            // also updates the pin icon and tooltip.
            comboSource.SelectedIndex = App.Settings.ProjectSourceDefault;
		}

        /// <summary>
        /// Událost při změně právě vybraného uzlu.
        /// </summary>
        /// <param name="e">Argumenty události.</param>
        protected override void OnSelectorNodeChanged(EventArgs e)
        {
            // Reloads the list for the newly chosen node, with the current filter parameters and
            // the projects string, before the base class handles the change.
            RefreshList(GetFilterParameters(), _projects);
            base.OnSelectorNodeChanged(e);
        }

        /// <summary>
        /// Událost při stisknutí tlačítka <b>Hledat</b>.
        /// </summary>
        protected override void OnButtonMakeSearch()
        {
            // A search reruns the selected node's query with the current filter parameters.
            RefreshList(GetFilterParameters(), _projects);
            base.OnButtonMakeSearch();
        }

        /// <summary>
        /// Otevření karty s projektem.
        /// </summary>
        /// <param name="dataRow"></param>
        protected override void OpenItem(DataRowView dataRow)
        {
            // Looks up the project document type by its key, fetches the record by the row's ID
            // column and opens it in a window.
            Document document = App.DocumentManager.Documents["Pjm5.Project"];
            IDataItem document1 = document.GetByID(dataRow["ID"]);
            App.WindowManager.Open(document1);
        }
	    #endregion

		#region Helper methods

        /// <summary>
        /// Metoda, která napoluje listview daty.
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="projects"></param>
        private void RefreshList(string filter, string projects)
		{
            // A null node, or one that is not a ProjectSelectorNode, leaves the list empty after
            // the clear below.
            ProjectSelectorNode node = SelectedNode as ProjectSelectorNode;
			// BeginUpdate paired with EndUpdate in finally stops the list repainting for each row
			// and restores painting even when the query throws.
			listView1.BeginUpdate();
		    try
		    {
		        // Old items are removed first so that each refresh shows only the current node's
		        // rows.
		        listView1.Items.Clear();
                if (node != null)
		        {
                    // The node runs the stored procedure again on each refresh. The base
                    // implementation returns null, which also leaves the list empty.
                    DataView dataView = node.GetData(filter, projects);
                    if (dataView != null)
		            {
		                // Rows are added in the view's order: by Number for most nodes, and in
		                // procedure order for the last used node.
		                for (int i = 0; i < dataView.Count; i++)
		                {
                            // Number, Customer and Manager are turned into text with ToString,
                            // while FileAs is cast to string; the four values fill the columns in
                            // the order named in the constructors.
                            DataRowView dataRowView = dataView[i];
                            // Změna názvu položek
                            ListViewItem listViewItem = new ListViewItem(new string[]{ dataRowView["Number"].ToString(),
                                                                                       (string) dataRowView["FileAs"],
                                                                                       dataRowView["Customer"].ToString(), 
                                                                                       dataRowView["Manager"].ToString()});
		                    // The row view is kept in Tag; the context menu handlers read the
		                    // project ID from it.
		                    listViewItem.Tag = dataRowView;
                            
		                    listView1.Items.Add(listViewItem);
		                }
		            }
		        }
		    }
		    finally
			{
				listView1.EndUpdate();
			}
		}


        /// <summary>
        /// Vytvoření <c>DocumentRecord</c> s dokumentem selektovaným v listview.
        /// </summary>
        /// <param name="dataRow">Datový záznam v selektované položce.</param>
        /// <param name="index">Index položky.</param>
        /// <returns>Instance dokumentu.</returns>
        protected override DocumentRecord CreateItemInstance(DataRowView dataRow, int index)
        {
            // Class number of the project document type; together with the row's ID, State and
            // FileAs it builds the record returned for a selected row, so the row must hold ID and
            // State as int and FileAs as string.
            short pjm5_project = App.DocumentManager.GetClass("Pjm5.Project");
            return new DocumentRecord((int)dataRow["ID"], pjm5_project, (int)dataRow["State"], (string)dataRow["FileAs"]);
        }

        /// <summary>
        /// Metoda na volání formuláře pro Tunning - Oblíbené projekty.
        /// </summary>
        private void FrequentProjectTune()
        {
            // Any exception from the settings dialog or the refresh is shown with App.ShowError
            // and does not leave the method.
            try
            {
                // In "issue" mode the settings dialog receives the projects string; otherwise its
                // parameterless constructor is used.
                if (_projects == "issue")
                {
                    using (FrequentProjectSettingsDialog dialog = new FrequentProjectSettingsDialog(_projects))
                    {
                        if (dialog.ShowDialog(this) == DialogResult.OK)
                        {
                            // The list is reloaded only after OK, and only while the favourites
                            // node is the selected source.
                            if(SelectedNode is FrequentlyUsedProjectsNode)
                            {    
                                RefreshList(GetFilterParameters(), _projects);
                            }
                        }
                    }
                }
                else
                {
                    using (FrequentProjectSettingsDialog dialog = new FrequentProjectSettingsDialog())
                    {
                        if (dialog.ShowDialog(this) == DialogResult.OK)
                        {
                                if(SelectedNode is FrequentlyUsedProjectsNode)
                                {    
                                    RefreshList(GetFilterParameters(), _projects);
                                }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Událost na tlačítko, které má na starosti přístup do karty na správu Oblíbených projektů.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Same action as the favourites item on the buttonProperties menu.
            FrequentProjectTune();
        }
        #endregion

        #region NodeClasses

        /// <summary>
        /// Výchozí uzel pro práci s projekty.
        /// </summary>
        private abstract class ProjectSelectorNode : ItemSelectorNode
        {
            /// <summary>
            /// Dialog that created the node; read at query time for EmployeeId,
            /// OnlyForProjectMember and SupportRequestManagement.
            /// </summary>
            private ProjectSelectorDialog _owner;

            /// <summary>
            /// Copies of the dialog's settings taken at construction; the node never reads them
            /// from the dialog again.
            /// </summary>
            protected string _storedProcedure;
            protected int _contractOnly;
            protected string _currencyCode;
            protected bool? _applyVAT;
            protected bool? _ratesWithVAT;
            private readonly int? _parentProjectID;
            private int? _projectTypeID;

            /// <summary>
            /// text goes to the base node; the other values are stored for QueryData.
            /// </summary>
            protected ProjectSelectorNode(ProjectSelectorDialog owner, string text, string storedProcedure, int contractOnly, string currencyCode, bool? applyVAT, bool? ratesWithVAT, int? parentProjectID, int? projectTypeID)
                : base(text)
            {
                _owner = owner;
                _storedProcedure = storedProcedure;
                _contractOnly = contractOnly;
                _currencyCode = currencyCode;
                _applyVAT = applyVAT;
                _ratesWithVAT = ratesWithVAT;
                _parentProjectID = parentProjectID;
                _projectTypeID = projectTypeID;
            }


            /// <summary>
            /// Dotaz na data pro aktulární uložené procedury.
            /// </summary>
            /// <param name="status">Status uzlu.</param>
            /// <param name="projectSelector">Příznak, že se jedná o projekt.</param>
            /// <returns>DataView s daty z uložené procedury.</returns>
            protected DataView QueryData(int status, bool projectSelector)
            {
                // Falls back to DBNull when the dialog has no EmployeeId, so the procedure
                // receives a database null.
                object employeeId = DBNull.Value;

                if (_owner.EmployeeId.HasValue)
                    employeeId = _owner.EmployeeId.Value;

                // This overload sends ten values after the procedure name and stops after the two
                // VAT flags, leaving out parent project and project type; the fixed 1 is the
                // onlyUndeleted value.
                DataTable dataTable = App.DataManager.ExecuteDataTable(_storedProcedure,
                                                   employeeId,
                                                   1, // onlyUndeleted
                                                   _contractOnly, // onlyInContract
                                                   _owner.OnlyForProjectMember, // projectMemberID
                                                   status, // status
                                                   projectSelector, // projectSelector
                                                   _owner.SupportRequestManagement, // supportsRequestManagement
                                                   _currencyCode,
                                                   _applyVAT,
                                                   _ratesWithVAT);

                // No row filter; rows are sorted by Number ascending, and CurrentRows leaves out
                // rows deleted in the table.
                return new DataView(dataTable, null, "[Number] ASC", DataViewRowState.CurrentRows);
            }


            /// <summary>
            /// Dotaz na data pro aktuální procedury.
            /// </summary>
            /// <param name="status">Status uzlu.</param>
            /// <param name="projectSelector">Příznak, že jde o projekt.</param>
            /// <param name="withoutSort">true = <c>DataView sort = string.Empty</c></param>
            /// <returns>DataView z uložené procedury.</returns>
            protected DataView QueryData(int status, bool projectSelector, bool withoutSort)
            {
               // Ignores the dialog's EmployeeId and instead looks up the Employee whose UserID
               // equals the logged-on user's ID; for user ID 42 the lookup filter is
               // "[UserID]=42".
               object employeeId = DBNull.Value;
               employeeId = App.ComboDataSources.LookUp("Employee", "ID", string.Format("[UserID]={0}",App.Session.User.ID));
                
               // Sends all twelve values after the procedure name, including parent project and
               // project type, in the same order as the other overloads.
               DataTable dataTable = App.DataManager.ExecuteDataTable(_storedProcedure,
                                                   employeeId,
                                                   1, // onlyUndeleted
                                                   _contractOnly, // onlyInContract
                                                   _owner.OnlyForProjectMember, // projectMemberID
                                                   status, // status
                                                   projectSelector, // projectSelector
                                                   _owner.SupportRequestManagement, // supportsRequestManagement
                                                   _currencyCode,
                                                   _applyVAT,
                                                   _ratesWithVAT,
                                                   _parentProjectID,
                                                   _projectTypeID);

                // An empty sort string keeps the rows in the order the procedure returned them.
                return new DataView(dataTable, null, "", DataViewRowState.CurrentRows);
            }


            /// <summary>
            /// Dotaz na data pro aktuální stored procedure.
            /// </summary>
            /// <param name="status">Status uzlu.</param>
            /// <param name="projectSelector">Příznak, že se jedná o projekt.</param>
            /// <param name="filter">Filtr dat.</param>
            /// <returns>DataView z uložené procedury.</returns>
            protected DataView QueryData(int status, bool projectSelector, string filter)
            {
                // Same employee handling as the two-argument overload: the dialog's EmployeeId, or
                // DBNull.
                object employeeId = DBNull.Value;

                if (_owner.EmployeeId.HasValue)
                    employeeId = _owner.EmployeeId.Value;

                // Same twelve arguments as the user-based overloads; only the employee value
                // differs.
                DataTable dataTable = App.DataManager.ExecuteDataTable(_storedProcedure,
                                                   employeeId,
                                                   1, // onlyUndeleted
                                                   _contractOnly, // onlyInContract
                                                   _owner.OnlyForProjectMember, // projectMemberID
                                                   status, // status
                                                   projectSelector, // projectSelector
                                                   _owner.SupportRequestManagement, // supportsRequestManagement
                                                   _currencyCode,
                                                   _applyVAT,
                                                   _ratesWithVAT,
                                                   _parentProjectID,
                                                   _projectTypeID);

                // filter becomes the view's RowFilter, so it must be a valid DataView expression;
                // null or empty shows every row. Rows sort by Number.
                return new DataView(dataTable, filter, "[Number] ASC", DataViewRowState.CurrentRows);
            }

            /// <summary>
            /// Dotaz na data pro aktulání uloženou proceduru.
            /// </summary>
            /// <param name="status">Stav uzlu.</param>
            /// <param name="projectSelector">Příznak, že se jedná o projekt.</param>
            /// <param name="withoutSort">Sort DataView - true = Sort = String.Empty         </param>
            /// <param name="filter">Použití filtru.</param>
            /// <returns>DataView z uložené procedury.</returns>
            protected DataView QueryData(int status, bool projectSelector, bool withoutSort, string filter)
            {
                // Employee taken from the logged-on user, as in the other overload that does not
                // use EmployeeId.
                object employeeId = DBNull.Value;
                employeeId = App.ComboDataSources.LookUp("Employee", "ID", string.Format("[UserID]={0}", App.Session.User.ID));

                DataTable dataTable = App.DataManager.ExecuteDataTable(_storedProcedure,
                                                   employeeId,
                                                   1, // onlyUndeleted
                                                   _contractOnly, // onlyInContract
                                                   _owner.OnlyForProjectMember, // projectMemberID
                                                   status, // status
                                                   projectSelector, // projectSelector
                                                   _owner.SupportRequestManagement, // supportsRequestManagement
                                                   _currencyCode,
                                                   _applyVAT,
                                                   _ratesWithVAT,
                                                   _parentProjectID,
                                                   _projectTypeID);

                // Filtered view with no sort, keeping procedure order.
                return new DataView(dataTable, filter, "", DataViewRowState.CurrentRows);
            }

            /// <summary>
            /// Vrací vlastníka.
            /// </summary>
            public ProjectSelectorDialog Owner
            {
                get { return _owner; }
            }

            /// <summary>
            /// Získaní dat pro toto řádku.
            /// </summary>
            /// <returns>DataView s daty.</returns>
            public virtual DataView GetData(string filter, string projects)
            {
                // The base answer is null, which RefreshList shows as an empty list; every node
                // class below overrides it.
                return null;
            }
        }

        /// <summary>
        /// UZel pro OBLÍBENÉ projekty
        /// </summary>
        private class FrequentlyUsedProjectsNode : ProjectSelectorNode
        {

            /// <summary>
            /// Only node that passes true for projectSelector. It shares status 2 with
            /// AllProjectsNode, so this flag is the only difference between their procedure calls.
            /// </summary>
            public FrequentlyUsedProjectsNode(ProjectSelectorDialog owner, string storedProcedure, int contractOnly, string currencyCode, bool? applyVAT, bool? ratesWithVAT, int? parentProjectID, int? projectTypeID)
                : base(owner, Resources.FrequentlyUsedProjects, storedProcedure, contractOnly, currencyCode, applyVAT,ratesWithVAT, parentProjectID, projectTypeID)
            {
            }

            public override DataView GetData()
            {
                // Parameterless form: uses the dialog's EmployeeId, sends no parent project or
                // type, and sorts by Number.
                return QueryData(2, true);
            }

            public override DataView GetData(string filter, string projects)
            {
                // Filtered form; the projects argument is not used by this node.
                return QueryData(2, true, filter);
            }
        }


        /// <summary>
         /// UZel pro všechny projekty.
         /// </summary>
         private class AllProjectsNode : ProjectSelectorNode
         {

             /// <summary>
             /// Status 2 with projectSelector false.
             /// </summary>
             public AllProjectsNode(ProjectSelectorDialog owner, string storedProcedure, int contractOnly, string currencyCode, bool? applyVAT, bool? ratesWithVAT, int? parentProjectID, int? projectTypeID)
                 : base(owner, Resources.AllProjects, storedProcedure, contractOnly, currencyCode, applyVAT, ratesWithVAT, parentProjectID, projectTypeID)
             {
             }

             public override DataView GetData()
             {
                 // Unfiltered query, sorted by Number.
                 return QueryData(2, false);
             }

             public override DataView GetData(string filter, string projects)
             {
                 // Filtered query; projects is not used here.
                 return QueryData(2, false, filter);
             }
         }
        /// <summary>
        /// Uzel pro spravované projekty.
        /// </summary>
        private class ManagedProjectsNode : ProjectSelectorNode
        {

            /// <summary>
            /// Status 3 with projectSelector false.
            /// </summary>
            public ManagedProjectsNode(ProjectSelectorDialog owner, string storedProcedure, int contractOnly, string currencyCode, bool? applyVAT, bool? ratesWithVAT, int? parentProjectID, int? projectTypeID)
                : base(owner, Resources.ManagedProjects, storedProcedure, contractOnly, currencyCode, applyVAT, ratesWithVAT, parentProjectID, projectTypeID)
            {
            }

            public override DataView GetData()
            {
                // Unfiltered query, sorted by Number.
                return QueryData(3, false);
            }

            public override DataView GetData(string filter, string projects)
            {
                // Filtered query; projects is not used here.
                return QueryData(3, false, filter);
            }
        }

       
        /// <summary>
        /// Uzel pro projekty, kterých je uživatel členem.
        /// </summary>
        private class MyProjectsNode : ProjectSelectorNode
        {

            /// <summary>
            /// Status 1 with projectSelector false.
            /// </summary>
            public MyProjectsNode(ProjectSelectorDialog owner, string storedProcedure, int contractOnly, string currencyCode, bool? applyVAT, bool? ratesWithVAT, int? parentProjectID, int? projectTypeID)
                : base(owner, Resources.ProjectWidthMyParticipation, storedProcedure, contractOnly, currencyCode, applyVAT, ratesWithVAT, parentProjectID, projectTypeID)
            {
            }

            public override DataView GetData()
            {
                // Unfiltered query, sorted by Number.
                return QueryData(1, false);
            }

            public override DataView GetData(string filter, string projects)
            {
                // Filtered query; projects is not used here.
                return QueryData(1, false, filter);
            }
        }

        /// <summary>
        /// Uzel na poslední používané projekty.
        /// </summary>
        private class LastUsedProjectsNode : ProjectSelectorNode
        {

            /// <summary>
            /// The only node whose queries use the logged-on user's employee and keep the
            /// procedure's row order.
            /// </summary>
            public LastUsedProjectsNode(ProjectSelectorDialog owner, string storedProcedure, int contractOnly, string currencyCode, bool? applyVAT, bool? ratesWithVAT, int? parentProjectID, int? projectTypeID)
                : base(owner, Resources.LastUsedProjects, storedProcedure, contractOnly, currencyCode, applyVAT, ratesWithVAT, parentProjectID, projectTypeID)
            {
            }

            public override DataView GetData()
            {
                // The session's recent documents are saved to the database before the query runs.
                App.Session.LastDocumentsManager.SaveDocumentsToDB();
                // Status 10, no filter, no sort.
                return QueryData(10, false, true);
            }

            public override DataView GetData(string filter, string projects)
            {
                // Status 10 by default; in "issue" mode it becomes 11.
                int value = 10;
                App.Session.LastDocumentsManager.SaveDocumentsToDB();
                if (projects == "issue")
                {
                    value = 11;
                }
                // Filtered query for the chosen status, left in procedure order.
                return QueryData(value, false, true, filter);
            }
        }

        #endregion

        private void AddFreqUsed_Click(object sender, EventArgs e)
        {
            // Uses the focused item, not necessarily a selected one, and sends its row ID to the
            // add procedure.
            DataRowView dataRowView = (DataRowView)listView1.FocusedItem.Tag;
            if (_projects == "issue")
            {
                // Issue mode adds the project to the issue list.
                App.DataManager.ExecuteNonQuery("pjm6AddIssuelyUsed", (int)dataRowView["ID"]);
                // IssueProjects is reset because grid_MouseClick reads its Selected flag to decide
                // which menu item to show.
                App.ComboDataSources["IssueProjects"].Reset();
            }
            else
            {
            // Otherwise the project is added to the calendar list.
            App.DataManager.ExecuteNonQuery("pjm6AddFrequentlyUsed", (int)dataRowView["ID"]);
            // CalendarProjects is reset for the same reason, since grid_MouseClick reads it
            // outside issue mode.
            App.ComboDataSources["CalendarProjects"].Reset();
            }
        }

        private void RemoveFreqUsed_Click(object sender, EventArgs e)
        {

            // The ID of the focused row is sent to the remove procedure.
            DataRowView dataRowView = (DataRowView)listView1.FocusedItem.Tag;
            if (_projects == "issue")
            {
                App.DataManager.ExecuteNonQuery("pjm6RemoveIssuelyUsed", (int)dataRowView["ID"]);
                App.ComboDataSources["IssueProjects"].Reset();
                // After removal the list is reloaded while the favourites node is shown, so the
                // removed project disappears; adding does not refresh the list.
                if (SelectedNode is FrequentlyUsedProjectsNode)
                {
                    RefreshList(GetFilterParameters(), _projects);
                }
            }
            else
            {
                // Calendar list counterpart of the issue branch above.
                App.DataManager.ExecuteNonQuery("pjm6RemoveFrequentlyUsed", (int)dataRowView["ID"]);
                App.ComboDataSources["CalendarProjects"].Reset();
                if (SelectedNode is FrequentlyUsedProjectsNode)
                {
                    RefreshList(GetFilterParameters(), _projects);
                }
            }
        }


        /// <summary>
        /// Metoda pro zobrazování kontextového menu, při pravém kliku na položku v listview.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grid_MouseClick(object sender, MouseEventArgs e)
        {

            // Only a right click opens the menu.
            if (e.Button == MouseButtons.Right)
            {
                // The menu opens at the click point in listView1; item visibility is set just
                // after.
                contextMenuStrip1.Show(listView1, e.Location);

                ListView list = sender as ListView;
                DataRowView dataRowView = (DataRowView)list.FocusedItem.Tag;
                if (_projects == "issue")
                {
                    bool o = false;
                    // Looks up the project's Selected flag in IssueProjects with a filter such as
                    // "ID=17" for row ID 17.
                    o = (bool)App.ComboDataSources.LookUp("IssueProjects", "Selected", "ID=" + dataRowView["ID"].ToString());
                    if (o == true)
                    {
                        // If the project is already a favourite, only Remove is shown; indexes 0
                        // and 1 follow the AddRange order in the designer, so Add comes first.
                        contextMenuStrip1.Items[0].Visible = false;
                        contextMenuStrip1.Items[1].Visible = true;
                    }
                    else
                    {
                        contextMenuStrip1.Items[0].Visible = true;
                        contextMenuStrip1.Items[1].Visible = false;
                    }
                }
                else
                {
                    bool o = false;
                    // The same lookup against CalendarProjects outside issue mode.
                    o = (bool)App.ComboDataSources.LookUp("CalendarProjects", "Selected", "ID=" + dataRowView["ID"]);
                    if (o == true)
                    {
                        // Same visibility rule as the issue branch.
                        contextMenuStrip1.Items[0].Visible = false;
                        contextMenuStrip1.Items[1].Visible = true;
                    }
                    else
                    {
                        contextMenuStrip1.Items[0].Visible = true;
                        contextMenuStrip1.Items[1].Visible = false;
                    }
                }
            }

        }

        /// <summary>
        /// Vybrané záznamy.
        /// </summary>
        public DocumentRecord[] Employees
        {
            // Returns the dialog's selected items as DocumentRecord objects; the 0 is passed to
            // the base method as is.
            get { return GetSelectedItems<DocumentRecord>(0); }
        }

        private void comboSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the pin icon and tooltip in step with the chosen source.
            UpdatePinState();
        }

        private void buttonSourcePin_Click(object sender, EventArgs e)
        {
            // Saves only when the choice differs from the stored default: with default 1 and index
            // 3 shown, the default becomes 3 and the pin shows as checked; clicking again only
            // beeps.
            if (App.Settings.ProjectSourceDefault != comboSource.SelectedIndex)
            {
                App.Settings.ProjectSourceDefault = comboSource.SelectedIndex;
                UpdatePinState();
            }
            else
            {
                SystemSounds.Beep.Play();
            }
        }

        private void UpdatePinState()
        {
            // The checked icon and pinned tooltip appear only when the combo shows the saved
            // default; any other index gets the unchecked icon and the set-pin tooltip.
            buttonSourcePin.Image = comboSource.SelectedIndex != App.Settings.ProjectSourceDefault ? Resources.pin_icon_uncheck : Resources.pin_icon_check;
            buttonSourcePin.ToolTipText = comboSource.SelectedIndex != App.Settings.ProjectSourceDefault ? Resources.ProjectSelectorDialogSetPinTooltipText : Resources.ProjectSelectorDialogPinnedTooltipText;
        }
	}
}
