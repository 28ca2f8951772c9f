/*
 * A document editor base that ties a numbered document to a contract between a supplier company
 * and a customer company. On initialisation it fills defaults for new records and filters the
 * contract list by state and by the chosen companies. Changing a company re-filters the contracts,
 * and choosing a contract loads its data into the shared projectInfo cache and copies its
 * companies back. That cached row feeds number generation, the file-as name and validation. Change
 * handlers detach all handlers while they run, so values they set do not fire further change
 * events. A context menu routes add, edit, open and delete to virtual hooks that derived editors
 * override.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.ProjectMate.UI.Properties;
using System.Data.Common;
using System.Data;
using Garrotro.Adf.CommandBars;
using Janus.Windows.CalendarCombo;
using MenuItem = Garrotro.Adf.CommandBars.MenuItem;
using ContextMenu = System.Windows.Forms.ContextMenu;

namespace Garrotro.ProjectMate.UI
{
    /// <summary>
    /// Derived editors customise it by overriding ContractListFilter, NumberIsMandatory, the
    /// AppendRow/EditRow/OpenRow/DeleteRow hooks and the
    /// OnSupplierChange/OnCustomerChange/OnContractChange callbacks; the base row hooks do nothing
    /// and report no change.
    /// </summary>
    public class ContractedBaseDocument : NumberedDocumentControl
    {
        /// <summary>
        /// Создает экземпляр контрола.
        /// </summary>
        public ContractedBaseDocument()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // textNumber_ButtonClick is added alongside buttonNumber_Click, which
            // InitializeComponent already attached, so one button click both tries to generate a
            // number and checks that a contract is selected.
            textNumber.Enter += textNumber_Enter;
            textNumber.ButtonClick += textNumber_ButtonClick;

            // Set through the property so the number box's button is shown; OnUpdateUI hides it
            // again whenever the document cannot be edited.
            this.CanShowNumberButton = true;
            // Aligns the categories list with the top of the contacts list, replacing the position
            // applied from resources.
            listCategories.Top = listContacts.Top;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region EditorControl Members

        /// <summary>
        /// Edit rights come from the document manager for the bound data item; OnUpdateUI uses the
        /// result to lock the number, its button and the date.
        /// </summary>
        protected virtual bool CanEdit()
        {
            return DocumentManager.CanEdit(this.DataSource);
        }
        #endregion

        #region NumberedEditorControl Members

        private bool _canShowNumberButton;
        /// <summary>
        /// While false, the number button stays hidden whatever the edit rights; while true,
        /// OnUpdateUI shows it only for editable documents.
        /// </summary>
        protected bool CanShowNumberButton
        {
            get { return _canShowNumberButton; }
            set
            {
                _canShowNumberButton = value;
                textNumber.ShowButton = value;
            }
        }

        protected override void OnUpdateUI()
        {
            base.OnUpdateUI();

            bool canEdit = CanEdit();
            textNumber.Enabled = canEdit;
            if(CanShowNumberButton)
                textNumber.ShowButton = canEdit;
            calendarDate.Enabled = canEdit;

            // Print state is touched only when the frame has a print command registered, and only
            // after the base update has run.
            if (ParentFrame.CommandManager.Commands.ContainsKey(Commands.PrintID))
            {
                // For the four listed document classes all three print commands are switched off
                // outright and the method returns before the new-document rule below.
                if (PrimarySelection != null)
                {
                    //Для счета на оплату и акта печать отключена.
                    if (PrimarySelection.Guid == App.DocumentManager.GetClassGuid("Pjm5.Facture") || 
                        PrimarySelection.Guid == App.DocumentManager.GetClassGuid("Pjm5.Invoice") ||
                        PrimarySelection.Guid == App.DocumentManager.GetClassGuid("Pjm5.Statement") ||
                        PrimarySelection.Guid == App.DocumentManager.GetClassGuid("Pjm5.Calculation"))
                    {
                        ParentFrame.CommandManager.Commands[Commands.PrintPreviewID].Enabled = false;
                        ParentFrame.CommandManager.Commands[Commands.PrintID].Enabled = false;
                        ParentFrame.CommandManager.Commands[Commands.PrintImmediateID].Enabled = false;
                        return;
                    }
                }

                //Для нового документа печать отключена.
                ParentFrame.CommandManager.Commands[Commands.PrintPreviewID].Enabled &= DataSource.State != DataItemState.Added;
                // The &= only narrows: a command already disabled stays disabled, and an added,
                // not yet stored record turns off printing and immediate printing as well as the
                // preview.
                ParentFrame.CommandManager.Commands[Commands.PrintID].Enabled &= DataSource.State != DataItemState.Added;
                ParentFrame.CommandManager.Commands[Commands.PrintImmediateID].Enabled &= DataSource.State != DataItemState.Added;
            }
        }

        #endregion

        /// <summary>
        /// Menu items are built only while App.IsCreated is true, and they are added before
        /// base.OnLoad runs. Each item's Tag string is what menuItem_Click switches on, so the tags
        /// here and the case labels there must match.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (App.IsCreated)
            {
                // add menu items for pictureButton2
                MenuItem item;
				item = new MenuItem(Resources.AppendMenuButton);
				item.Click += menuItem_Click;
                item.Tag = "ADD";
                contextMenu1.MenuItems.Add(item);
				item = new MenuItem(Resources.ChangeMenuButton);
				item.Click += menuItem_Click;
                item.Tag = "EDIT";
                contextMenu1.MenuItems.Add(item);
                contextMenu1.MenuItems.Add(new MenuItem("-"));
				item = new MenuItem(Resources.OpenDocumentMenuButton);
				item.Click += menuItem_Click;
                item.Tag = "OPEN";
                contextMenu1.MenuItems.Add(item);
                contextMenu1.MenuItems.Add(new MenuItem("-"));
				item = new MenuItem(Resources.DeleteMenuButton);
				item.Click += menuItem_Click;
                item.Tag = "DELETE";
                contextMenu1.MenuItems.Add(item);
            }

            base.OnLoad(e);
        }

        /// <summary>
        /// The completion notification is raised only when a hook reports that the document
        /// changed, and never for OPEN. Non-critical errors are shown to the user instead of
        /// propagating.
        /// </summary>
        private void menuItem_Click(object sender, EventArgs e)
        {
            try
            {
                MenuItem miItem = (MenuItem)sender;
                // A tag matching no case falls through and does nothing.
                switch ((string)miItem.Tag)
                {
                    case "ADD":
                        if (AppendRow())
                            App.OnDocumentOperationCompleted(ParentFrame, this.DataSource,
                                Operation.Field);
                        break;
                    case "EDIT":
                        if (EditRow())
                            App.OnDocumentOperationCompleted(ParentFrame, this.DataSource,
                                Operation.Field);
                        break;
                    case "OPEN":
                       OpenRow();
                        break;
                    case "DELETE":
                        if (DeleteRow())
                            App.OnDocumentOperationCompleted(ParentFrame, this.DataSource,
                                Operation.Field);
                        break;
                }
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                    throw;
                App.ShowError(ex);
            }
        }

        #region Новый для каждого документа

        /// <summary>
        /// Возвращает описание фильтра для выпадающего списка договоров.
        /// </summary>
        protected virtual string ContractListFilter
        {
            get 
            {
                // Contracts in states 1, 2 or 3 are listed, and an already linked project is added
                // by ID so it stays selectable whatever its state. Example: ProjectID 42 gives
                // "[State] IN (1,2,3) OR [ID]=42".
                if(DataSource.Contains("ProjectID") && DataSource["ProjectID"] != DBNull.Value)
                    return string.Format("[State] IN (1,2,3) OR [ID]={0}", DataSource["ProjectID"]);
                return "[State] IN (1,2,3)";
            }
        }

        #region Добавить, Изменить, Удалить и Открыть связанные документы

        /// <summary>
        /// Добавляет связанный с документом объект (если разрешено). Текущий контекст
        /// родительского фрейма может быть использован для дальнейшей настройки параметров
        /// добавляемого связанного объекта.
        /// </summary>
        /// <returns>true если документ был изменен.</returns>
        protected virtual bool AppendRow()
        {
            // The base hooks add, edit and delete nothing and return false, so menuItem_Click
            // raises no notification until a derived editor overrides them.
            return false;
        }

        /// <summary>
        /// Вызывает редактирование связанного документа. Текущий контекст родительского фрейма
        /// может быть использован для дальнейшей настройки параметров связанного объекта.
        /// </summary>
        /// <returns>true если документ был изменен.</returns>
        protected virtual bool EditRow()
        {
            return false;
        }

        /// <summary>
        /// Открывает связанный документ (если текущий связанный с документом объект это допускает).
        /// </summary>
        protected virtual void OpenRow()
        {
        }

        /// <summary>
        /// Удаляет связанный с документом объект (если разрешено).
        /// </summary>
        /// <returns>true если документ был изменен.</returns>
        protected virtual bool DeleteRow()
        {
            return false;
        }


        #endregion

        #endregion

        #region Отложив обработчики

        /// <summary>
        /// Detaches exactly the five handlers WireEvents attaches; the change handlers call this
        /// before altering control values, so their own programmatic changes do not re-enter them.
        /// </summary>
        protected override void UnwireEvents()
        {
            documentCustomer.ValueChanged -= documentCustomer_ValueChanged;
            documentSupplier.ValueChanged -= documentSupplier_ValueChanged;
            dropContract.ValueChanged -= dropContract_ValueChanged;
            this.textNumber.TextChanged -= new EventHandler(textNumber_TextChanged);
            this.calendarDate.ValueChanged -= new EventHandler(calendarDate_ValueChanged);

            base.UnwireEvents();
        }

        /// <summary>
        /// Must stay symmetric with UnwireEvents: a handler added here but not removed there would
        /// gain an extra subscription each time a change handler rewires in its finally block.
        /// </summary>
        protected override void WireEvents()
        {
            documentCustomer.ValueChanged += documentCustomer_ValueChanged;
            documentSupplier.ValueChanged += documentSupplier_ValueChanged;            
            dropContract.ValueChanged += dropContract_ValueChanged;
            this.textNumber.TextChanged += new EventHandler(textNumber_TextChanged);
            this.calendarDate.ValueChanged += new EventHandler(calendarDate_ValueChanged);

            base.WireEvents();
        }

        #endregion

        #region Инициализация

        /// <summary>
        /// Clears the contract filter, and for a newly added record fills an empty Date with today
        /// and an empty SupplierCompanyID with the default company from settings, all before the
        /// base initialisation runs. Columns the data item lacks are skipped.
        /// </summary>
        protected override void PreInitialize()
        {
            // Т.к. цепочки вызова событий в WinForms не существует, 
            // запускаем фильтр вручную.
            dropContract.RowFilter = string.Empty;

            if (this.DataSource.State == DataItemState.Added)
            {
                if (DataSource.Contains("Date") && DataSource["Date"] == DBNull.Value)
                    DataSource["Date"] = System.DateTime.Today;

                if (DataSource.Contains("SupplierCompanyID") && DataSource["SupplierCompanyID"] == DBNull.Value)
                    DataSource["SupplierCompanyID"] = App.Settings.DefaultCompany;
            }
            
            base.PreInitialize();
        }

        protected override void PostInitialize()
        {
            // leaveContract is true here, so the contract already stored in ProjectID stays in the
            // list even if the chosen companies would exclude it.
            SetContractFilter(DataSource["SupplierCompanyID"], DataSource["CustomerCompanyID"], true);
            base.PostInitialize();
            // With no customer set and a first linked contact of the Contact class, that contact's
            // ID becomes the customer, and the customer handler is called directly with null
            // arguments to re-filter contracts and run OnCustomerChange.
            if (documentCustomer.Value == DBNull.Value && DataSource.Contacts.Count > 0 && DataSource.Contacts[0].Class == DocumentClasses.Contact)
            {
                documentCustomer.Value = DataSource.Contacts[0].ID;
                documentCustomer_ValueChanged(this, null);
            }
        }


        #endregion

        #region Основные свойства и методы

        /// <summary>
        /// Возвращает true, если документ обязадетелльно должен иметь номер.
        /// </summary>
        protected virtual bool NumberIsMandatory { get { return true; } }

        /// <summary>
        /// Checks the number textbox value. If it is empty, offers to generate the number
        /// with the number template.
        /// </summary>
        protected override void OnAfterValidate(EventArgs e)
        {
            // A number that is empty after trimming starts generation. The settings key joins the
            // active presentation's Guid with "GetDocumentNumber.ShowOptionalMessage"; when the
            // key is absent or true the user is asked, and when it is false generation proceeds
            // without a prompt.
            string number = textNumber.Text.Trim();
            if (string.IsNullOrEmpty(number))
            {
                string keyName = string.Format("{0}.GetDocumentNumber.{1}", ParentFrame.ActivePresentation.Guid.ToString(), "ShowOptionalMessage");
                object opt = App.Settings[keyName];
                DialogResult generate = DialogResult.Yes;
                if(opt == null || (bool)opt)
                {
                    MessageBoxParameters p = new MessageBoxParameters(Resources.ConfirmDocumentNumberGeneration, App.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                    p.OptionText = Resources.AlwaysGenerateDocumentNumber;
                    p.Checked = false;
                    generate = App.ShowMessage(p);
                    // Only a Yes answer stores the preference, as the inverse of the checkbox:
                    // ticking it stores false, so later validations skip the prompt and generate
                    // straight away. A No answer leaves the setting unchanged.
                    if(generate == DialogResult.Yes)
                        App.Settings[keyName] = !p.Checked;
                }
                // If ProjectInfo is null, or GenerateNumber returns early because no supplier is
                // set, the number stays empty.
                if (generate == DialogResult.Yes && ProjectInfo != null)
                {
                    GenerateNumber(documentSupplier.Value, ProjectInfo["ID"]);
                    number = textNumber.Text.Trim();
                }
                // When NumberIsMandatory returns true, a still-empty number raises an exception
                // and base.OnAfterValidate is not reached.
                if(NumberIsMandatory && string.IsNullOrEmpty(number))
                    throw new Exception(Resources.DocumentNumberIsNotDefined);
            }
            base.OnAfterValidate(e);
        }

        /// <summary>
        /// Looks up the name template for the supplier, the contract's ID and the document class,
        /// and formats it from the current number text and date. Without a supplier or contract
        /// data it returns quietly and leaves fileAs unchanged; with no template it throws.
        /// </summary>
        protected void GenerateFileAs()
        {
            if (documentSupplier.Value == DBNull.Value)
                return;
            DataRow info = ProjectInfo;
            if (info == null)
                return;
            DocumentNumber dn = DocumentNumber.GetDocumentNumberTemplate((int)documentSupplier.Value, info["ID"], DataSource.Guid);
            if (dn != null)
                fileAs = dn.FormatName(textNumber.Text, calendarDate.Value);
            else
                throw new Exception(Resources.NumberAndNameRulesIsNotDefined);
        }

        private string fileAs = string.Empty;
        /// <summary>
        /// The getter regenerates the name on every read while App.IsCreated is true, so a read can
        /// query contract data and throw. A value given to the setter survives only while
        /// generation returns early. DBNull assignments are ignored.
        /// </summary>
        public virtual object FileAs
        {
            get
            {
                if (App.IsCreated)
                    GenerateFileAs();

                return fileAs;
            }
            set
            {
                if (value != DBNull.Value)
                {
                    textFileAs.Text = value.ToString();
                    fileAs = value.ToString();
                }
            }
        }

        private DataRow projectInfo;
        /// <summary>
        /// Caches the first row returned by the pjm5ProjectGetInfo command for the selected
        /// contract. It reloads when nothing is cached or when the contract differs from the cached
        /// ID: with ID 5 cached and contract 7 selected it fetches again, while clearing the
        /// contract keeps the row for 5. No rows, or a non-critical error (shown to the user),
        /// leave null, and a null result is queried again on the next read.
        /// </summary>
        protected DataRow ProjectInfo
        {
            get
            {
                if(projectInfo == null || 
                    (projectInfo != null && dropContract.Value != DBNull.Value && (int)projectInfo["ID"] != (int)dropContract.Value))
                {
                    projectInfo = null;
                    try
                    {
                        using (AdfConnection conn = App.Session.CreateConnection())
                        {
                            conn.Open();
                            using (AdfCommand cmd = App.DataManager.GetCommand("pjm5ProjectGetInfo"))
                            {
                                cmd.Connection = conn;
                                cmd.Parameters["@ID"].Value = dropContract.Value;
                                DataTable t = new DataTable();
                                AdfDataAdapter da = new AdfDataAdapter(cmd);
                                da.Fill(t);
                                if (t.Rows.Count > 0)
                                    projectInfo = t.Rows[0];
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (Common.IsCriticalException(ex))
                            throw;
                        App.ShowError(ex);
                    }
                }
                return projectInfo;   
            }
        }

        #endregion

        #region Верстка

        private System.ComponentModel.Container components;
        /// <summary>
        /// Protected so derived editors can read and adjust these controls.
        /// </summary>
        protected ButtonEx buttonCustomer;
        protected ButtonEx buttonSupplier;
        protected System.Windows.Forms.Label labelContract;
        protected DropDownList dropContract;
        protected DocumentReference documentCustomer;
        protected DocumentReference documentSupplier;
        protected ContextMenu contextMenu1;
        protected PictureButton pictureButton2;

        /// <summary>
        /// Designer layout. The contract list takes its items from the "ContractForDocument"
        /// source, displays Name and stores ID. pictureButton2 opens contextMenu1, which OnLoad
        /// fills. Each SetChildIndex call brings a control to the front, so pictureButton2, moved
        /// last, ends up on top.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContractedBaseDocument));
            this.buttonCustomer = new ButtonEx();
            this.buttonSupplier = new ButtonEx();
            this.documentCustomer = new DocumentReference();
            this.documentSupplier = new DocumentReference();
            this.labelContract = new System.Windows.Forms.Label();
            this.dropContract = new DropDownList();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.pictureButton2 = new Garrotro.Adf.UI.PictureButton();
            this.SuspendLayout();
            // 
            // labelDate
            // 
            resources.ApplyResources(this.labelDate, "labelDate");
            // 
            // calendarDate
            // 
            this.calendarDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
            this.calendarDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.HeaderFont")));
            this.calendarDate.DropDownCalendar.Name = "";
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            resources.ApplyResources(this.calendarDate, "calendarDate");
            // 
            // labelNumber
            // 
            resources.ApplyResources(this.labelNumber, "labelNumber");
            // 
            // textNumber
            // 
            resources.ApplyResources(this.textNumber, "textNumber");
            this.textNumber.ShowButton = true;
            this.textNumber.ButtonClick += new System.EventHandler(this.buttonNumber_Click);
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            // 
            // textComments
            // 
            this.textComments.AllowNotes = true;
            resources.ApplyResources(this.textComments, "textComments");
            // 
            // textFileAs
            // 
            resources.ApplyResources(this.textFileAs, "textFileAs");
            // 
            // listContacts
            // 
            resources.ApplyResources(this.listContacts, "listContacts");
            // 
            // listCategories
            // 
            resources.ApplyResources(this.listCategories, "listCategories");
            // 
            // buttonCategories
            // 
            resources.ApplyResources(this.buttonCategories, "buttonCategories");
            // 
            // buttonContacts
            // 
            resources.ApplyResources(this.buttonContacts, "buttonContacts");
            // 
            // buttonCustomer
            // 
            resources.ApplyResources(this.buttonCustomer, "buttonCustomer");
            this.buttonCustomer.Name = "buttonCustomer";
            this.buttonCustomer.Click += new System.EventHandler(this.buttonCustomer_Click);
            // 
            // buttonSupplier
            // 
            resources.ApplyResources(this.buttonSupplier, "buttonSupplier");
            this.buttonSupplier.Name = "buttonSupplier";
            this.buttonSupplier.Click += new System.EventHandler(this.buttonSupplier_Click);
            // 
            // documentCustomer
            // 
            this.documentCustomer.AutoCompleteList = "Company";
            resources.ApplyResources(this.documentCustomer, "documentCustomer");
            this.documentCustomer.DocumentClass = "Adf.Company";
            this.documentCustomer.Name = "documentCustomer";
            // 
            // documentSupplier
            // 
            this.documentSupplier.AutoCompleteList = "Company";
            resources.ApplyResources(this.documentSupplier, "documentSupplier");
            this.documentSupplier.DocumentClass = "Adf.Company";
            this.documentSupplier.Name = "documentSupplier";
            // 
            // labelContract
            // 
            resources.ApplyResources(this.labelContract, "labelContract");
            this.labelContract.Name = "labelContract";
            // 
            // dropContract
            // 
            this.dropContract.DisplayMember = "Name";
            resources.ApplyResources(this.dropContract, "dropContract");
            this.dropContract.ItemSource = "ContractForDocument";
            this.dropContract.Name = "dropContract";
            this.dropContract.Sort = "Name";
            this.dropContract.ValueMember = "ID";
            // 
            // pictureButton2
            // 
            this.pictureButton2.ContextMenu = this.contextMenu1;
            resources.ApplyResources(this.pictureButton2, "pictureButton2");
            this.pictureButton2.Name = "pictureButton2";
            // 
            // ContractedBaseDocument
            // 
            this.Controls.Add(this.pictureButton2);
            this.Controls.Add(this.labelContract);
            this.Controls.Add(this.dropContract);
            this.Controls.Add(this.documentSupplier);
            this.Controls.Add(this.documentCustomer);
            this.Controls.Add(this.buttonSupplier);
            this.Controls.Add(this.buttonCustomer);
            this.Name = "ContractedBaseDocument";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.labelDate, 0);
            this.Controls.SetChildIndex(this.calendarDate, 0);
            this.Controls.SetChildIndex(this.textFileAs, 0);
            this.Controls.SetChildIndex(this.labelName, 0);
            this.Controls.SetChildIndex(this.textComments, 0);
            this.Controls.SetChildIndex(this.listContacts, 0);
            this.Controls.SetChildIndex(this.listCategories, 0);
            this.Controls.SetChildIndex(this.buttonCategories, 0);
            this.Controls.SetChildIndex(this.buttonContacts, 0);
            this.Controls.SetChildIndex(this.labelNumber, 0);
            this.Controls.SetChildIndex(this.textNumber, 0);
            this.Controls.SetChildIndex(this.buttonCustomer, 0);
            this.Controls.SetChildIndex(this.buttonSupplier, 0);
            this.Controls.SetChildIndex(this.documentCustomer, 0);
            this.Controls.SetChildIndex(this.documentSupplier, 0);
            this.Controls.SetChildIndex(this.dropContract, 0);
            this.Controls.SetChildIndex(this.labelContract, 0);
            this.Controls.SetChildIndex(this.pictureButton2, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region События номера документа

        /// <summary>
        /// Does nothing when either ID is DBNull. Otherwise both IDs are cast to int, a number is
        /// requested for this company, contract, document class and date, and the formatted number
        /// and name overwrite whatever the two boxes held.
        /// </summary>
        protected void GenerateNumber(object companyID, object projectID)
        {
            if (companyID == DBNull.Value || projectID == DBNull.Value)
                return;
            DocumentNumber n = DocumentNumber.GetDocumentNumber((int)companyID, (int)projectID,
                    DataSource.Guid, calendarDate.Value, true);
            textNumber.Text = n.FormatNumber();
            textFileAs.Text = n.FormatName();
        }
        
        private void buttonNumber_Click(object sender, EventArgs e)
        {
            try
            {
                // Generation needs both a supplier and loaded contract data; without them this
                // click does nothing, while textNumber_ButtonClick reports a missing contract.
                if (documentSupplier.Value != DBNull.Value && ProjectInfo != null)
                    GenerateNumber(documentSupplier.Value, ProjectInfo["ID"]);
            }
            catch (Exception ex)
            {
                if(Common.IsCriticalException(ex))
					throw;
				App.ShowError(ex);
            }
        }
        
        #endregion

        #region Обработчики событий комбобоксов фильтрации

        /// <summary>
        /// Conditions are added in turn, each wrapping the previous text in parentheses: supplier,
        /// then customer, or ProjectTypeID 1 when there is no customer. Example: supplier 3,
        /// customer 8 and no project give "(([State] IN (1,2,3)) AND [SupplierCompanyID]=3) AND
        /// [CustomerCompanyID]=8". With leaveContract the stored ProjectID is OR-ed on outside all
        /// conditions, unlike the OR inside ContractListFilter, which the ANDs still restrict.
        /// </summary>
        private void SetContractFilter(object supplier, object customer, bool leaveContract)
        {
            string filter = ContractListFilter;

            if (supplier != DBNull.Value)
                filter = string.Format("({0}) AND [SupplierCompanyID]={1}", filter, supplier);
            if (customer != DBNull.Value)
                filter = string.Format("({0}) AND [CustomerCompanyID]={1}", filter, customer);
            else
                filter = string.Format("({0}) AND [ProjectTypeID]=1", filter, customer);

            if (leaveContract && DataSource.Contains("ProjectID") && DataSource["ProjectID"] != DBNull.Value)
                filter = string.Format("({0}) OR [ID]={1}", filter, DataSource["ProjectID"]);

            // The list is touched only when the filter text changes.
            if (dropContract.RowFilter != filter)
            {
                dropContract.RowFilter = filter;

                // When exactly one contract remains and none is selected, it is chosen and
                // OnContractChange runs. That call re-enters this method, but a contract is then
                // set, so the auto-selection does not repeat.
                if (dropContract.Items.Count == 1 && dropContract.Value == DBNull.Value)
                {
                    dropContract.Value = ((NamedObject)dropContract.Items[0]).Value;
                    OnContractChange();
                }
            }
        }

        /// <summary>
        /// True only when the data item has a ProjectID column that holds a value.
        /// </summary>
        protected virtual bool LeaveExistingContractInFilter()
        {
            return DataSource.Contains("ProjectID") && (DataSource["ProjectID"] != DBNull.Value);
        }
        protected virtual void OnDocumentCompanyChange()
        {
            // leaveContract is false, so a stored contract that no longer matches the companies
            // drops out of the list.
            SetContractFilter(documentSupplier.Value, documentCustomer.Value, false);
        }

        /// <summary>
        /// Empty hooks, run after the contract list has been re-filtered for a supplier or customer
        /// change.
        /// </summary>
        protected virtual void OnSupplierChange() { }
        protected virtual void OnCustomerChange() { }

        /// <summary>
        /// Handlers stay detached while re-filtering and any auto-selection set values, and are
        /// reattached in finally even on error; a critical exception still propagates after
        /// WireEvents has run.
        /// </summary>
        private void documentSupplier_ValueChanged(object sender, EventArgs e)
        {
            this.UnwireEvents();
            try
            {
                OnDocumentCompanyChange();
                OnSupplierChange();
            }
            catch (Exception ex)
            {
                if(Common.IsCriticalException(ex))
					throw;
				App.ShowError(ex);
            }
            finally
            {
                this.WireEvents();
            }
        }

        /// <summary>
        /// Same pattern as the supplier handler, ending with OnCustomerChange instead.
        /// </summary>
        private void documentCustomer_ValueChanged(object sender, EventArgs e)
        {
            this.UnwireEvents();
            try
            {
                OnDocumentCompanyChange();
                OnCustomerChange();
            }
            catch (Exception ex)
            {
                if(Common.IsCriticalException(ex))
					throw;
				App.ShowError(ex);
            }
            finally
            {
                this.WireEvents();
            }
        }

        /// <summary>
        /// Clearing the cache makes ProjectInfo query again for the newly selected contract. The
        /// contract's supplier and customer are copied into the company fields, then the list is
        /// re-filtered without keeping the old contract. If the contract is cleared, only the cache
        /// is dropped.
        /// </summary>
        protected virtual void OnContractChange()
        {
            projectInfo = null;
            if (dropContract.Value != DBNull.Value)
            {
                DataRow dr = ProjectInfo;
                if (dr != null)
                {
                    documentSupplier.Value = dr["SupplierCompanyID"];
                    documentCustomer.Value = dr["CustomerCompanyID"];
                }
                else
                    App.ShowError(Resources.ErrorCannotRetriveDocument);

                // Runs even when the contract's data could not be read, using the companies
                // already in place.
                SetContractFilter(documentSupplier.Value, documentCustomer.Value, false);
            }
        }

        /// <summary>
        /// Because handlers are detached, the company values OnContractChange sets do not trigger
        /// the company handlers in turn.
        /// </summary>
        private void dropContract_ValueChanged(object sender, EventArgs e)
        {
            this.UnwireEvents();
            try
            {
                OnContractChange();
            }
            catch (Exception ex)
            {
                if(Common.IsCriticalException(ex))
					throw;
				App.ShowError(ex);
            }
            finally
            {
                this.WireEvents();
            }
        }

        #endregion

        #region Добавить поставщика и заказчика в документ

        private string dlgSupplierCaption = Resources.ChooseSupplier;
        /// <summary>
        /// Dialog title for DoSupplierChoice, defaulting to the ChooseSupplier resource.
        /// </summary>
        public string DialogSupplierCaption
        {
            get { return dlgSupplierCaption; }
            set { dlgSupplierCaption = value; }
        }

        /// <summary>
        /// Offers supplier-type companies from the main subset, limited by OnlyOwn. Returns true
        /// only after OK has set documentSupplier; Cancel, or a non-critical error that is shown,
        /// returns false. The dialog is disposed either way.
        /// </summary>
        protected virtual bool DoSupplierChoice()
        {
            using (CompanySelectorDialog CompanySelDialog = new CompanySelectorDialog())
            {
                CompanySelDialog.ContactType = ContactType.Company;
                CompanySelDialog.CompanyType = AccessibleCompanyType.Supplier;
                CompanySelDialog.Subset = Adf.UI.Dialogs.ContactSubset.Main;
                CompanySelDialog.OnlyOwn = true;
                CompanySelDialog.Text = DialogSupplierCaption;
                try
                {
                    if (CompanySelDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        documentSupplier.Value = CompanySelDialog.Selected.ID;
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    if (Common.IsCriticalException(ex))
                        throw;
                    App.ShowError(ex);
                }
            }
            return false;
        }

        private void buttonSupplier_Click(object sender, EventArgs e)
        {
            DoSupplierChoice();
        }

        private string dlgCustomerCaption = Resources.ChooseCustomer;
        public string DialogCustomerCaption
        {
            get { return dlgCustomerCaption; }
            set { dlgCustomerCaption = value; }
        }
        /// <summary>
        /// Same as DoSupplierChoice but for customer-type companies from the subsidiary and
        /// exchange point subset, with no OnlyOwn limit.
        /// </summary>
        protected virtual bool DoCustomerChoice()
        {
            using (CompanySelectorDialog CompanySelDialog = new CompanySelectorDialog())
            {
                CompanySelDialog.ContactType = ContactType.Company;
                CompanySelDialog.CompanyType = AccessibleCompanyType.Customer;
                CompanySelDialog.Subset = Adf.UI.Dialogs.ContactSubset.SubsidiaryAndExchangePoint;
                CompanySelDialog.Text = DialogCustomerCaption;
                try
                {
                    if (CompanySelDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        documentCustomer.Value = CompanySelDialog.Selected.ID;
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    if (Common.IsCriticalException(ex))
                        throw;
                    App.ShowError(ex);
                }
            }
            return false;
        }

        private void buttonCustomer_Click(object sender, EventArgs e)
        {
            DoCustomerChoice();
        }

        /// <summary>
        /// 1(messageText). Текст сообщения, если пользователю нужно что-либо показать.
        /// 2(optionText). Текст подсказки для оперативной защиты сообщения от повторного показа.
        /// 3(buttonText). Текст кнопки, входящий в имя настройки показа сообщения.
        /// </summary>
        protected bool ReadyToOperation(string messageText, string optionText, string buttonText)
        {
            // A clean, already stored document is ready at once. Otherwise the key is the
            // presentation Guid followed directly by buttonText and "ShowOptionalMessage"; while
            // it is absent or true the user is asked, No returns false without saving, and Yes
            // stores the inverse of the checkbox. The result is whatever the frame's Save command
            // returns.
            if (Dirty || this.DataSource.State == DataItemState.Added)
            {
                string optName = ParentFrame.ActivePresentation.Guid.ToString() + buttonText + "ShowOptionalMessage";
                object alwaysSave = App.Settings[optName];
                bool need = true;
                DialogResult needSave;
                if (alwaysSave != null)
                    need = (bool)alwaysSave;

                if (need)
                {
                    MessageBoxParameters msgParams = new MessageBoxParameters(
                        messageText, App.ProductName,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);

                    msgParams.OptionText = optionText;
                    msgParams.Checked = false;
                    needSave = App.ShowMessage(msgParams);
                    if (needSave == DialogResult.No)
                        return false;
                    App.Settings[optName] = !msgParams.Checked;
                }
                return ParentFrame.ExecuteCommand(Commands.SaveID);
            }
            return true;
        }

        #endregion

        #region Form events

        /// <summary>
        /// This and calendarDate_ValueChanged are empty; they are attached and detached with the
        /// other handlers but do nothing.
        /// </summary>
        private void textNumber_TextChanged(object sender, EventArgs e)
        {
        }

        private void calendarDate_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// With no contract selected and the flag true, the default both callers use, it throws at
        /// once, so making the number read-only and focusing the contract list happen only when
        /// false is passed. A selected contract always makes the number editable.
        /// </summary>
        private void AdjustContractNumberComponent(bool showMessageIfContractNotSelected = true)
        {
            if (dropContract.SelectedIndex == -1)
            {
                if(showMessageIfContractNotSelected)
                    throw new Exception(Resources.ContractNotSpecified);
                textNumber.ReadOnly = true;
                dropContract.Focus();
            }
            else
                textNumber.ReadOnly = false;
        }

        
        private void textNumber_ButtonClick(object sender, EventArgs e)
        {
            try
            {
                AdjustContractNumberComponent();
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                    throw;
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Runs the contract check each time the number box gets focus, showing the
        /// missing-contract message instead of throwing.
        /// </summary>
        private void textNumber_Enter(object sender, EventArgs e)
        {
            try
            {
                AdjustContractNumberComponent();
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                    throw;
                App.ShowError(ex);
            }

        }

        #endregion
    }
}
