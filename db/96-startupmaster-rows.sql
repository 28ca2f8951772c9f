-- The start-up master (Garrotro.Adf.StartupMaster) of a new installation: its pages (Navigation: MenuItem title = the page, type xaml = the
-- compiled page Config/Pages/<path>/<title>.xaml, menuItem = a menu group; pageNumber = the page of an import, -fill N),
-- their content (PageContent: the text of each named control, the MasterInfo nodes the page edits, grid columns, button
-- handlers), and no answers yet (MasterInfo).
INSERT INTO XmlParameter (Name, Value) VALUES ('MasterInfo', NULL),
('Navigation', '<NavigationList>
	<MenuItem title="CompanyInfo" MenuHeader="Компания" type="menuItem" path="CompanyInfo">
		<MenuItem title="StartPage" PageHeader="Название и сфера деятельности" MenuHeader="Название" type="xaml" />
		<MenuItem title="RegionalPage" PageHeader="Страна, валюта и НДС" MenuHeader="Региональные настройки" type="xaml" />
		<MenuItem title="LegalAddressPage" PageHeader="Юридический адрес" MenuHeader="Юридический адрес" type="xaml" />
		<MenuItem title="CalendarPage" PageHeader="Праздничные дни" MenuHeader="Календарь" type="xaml" />
	</MenuItem>
	<MenuItem title="ReferenceData" MenuHeader="Справочники" type="menuItem">
		<MenuItem title="HelloDictionaryPage" PageHeader="Заполнение справочников" MenuHeader="Выбор справочников" type="xaml" path="../.." />
		<MenuItem title="PositionListPage" PageHeader="Должности" MenuHeader="Должности" type="xaml" pageNumber="1" />
		<MenuItem title="QualificationListPage" PageHeader="Квалификации и ставки" MenuHeader="Квалификации" type="xaml" path="StartUp" pageNumber="2">
			<AdditionalOptions><option>NotForDepartment</option></AdditionalOptions>
		</MenuItem>
		<MenuItem title="ExpenseCodeListPage" PageHeader="Типы затрат" MenuHeader="Типы затрат" type="xaml" path="StartUp" pageNumber="3" />
		<MenuItem title="ActivityTypeListPage" PageHeader="Виды деятельности" MenuHeader="Виды деятельности" type="xaml" path="StartUp" pageNumber="4" />
	</MenuItem>
	<MenuItem title="SystemUsers" MenuHeader="Пользователи" type="menuItem">
		<MenuItem title="RolePage" PageHeader="Роли" MenuHeader="Роли" type="xaml" path="StartUp" />
		<MenuItem title="UserIdentificationPage" PageHeader="Вход пользователей" MenuHeader="Вход пользователей" type="xaml" path="SystemUsers" ExcludeForSQLAzure="true" />
	</MenuItem>
	<MenuItem title="FinalPage" PageHeader="Проверьте введенные сведения" MenuHeader="Завершение" type="xaml" IsFinish="true" />
</NavigationList>'),
('PageContent', '<PageContent>
	<MainForm>
		<Title text="Мастер начального заполнения" />
		<ImportTitle text="Импорт справочника" />
		<Finish text="Создать данные компании по введенным сведениям?" />
		<ImportFinish text="Импортировать справочник?" />
		<SaveAndClose text="Сохранить введенные сведения перед закрытием?" />
		<ImportClose text="Закрыть без импорта?" />
		<HasNotRightsOnServer text="У вас нет права создавать имена входа на сервере: пользователи не будут созданы. Продолжить?" />
	</MainForm>
	<StartPage>
		<frLegalName text="Полное наименование" />
		<frFileAs text="Краткое наименование" />
		<frIndustryBranch text="Сфера деятельности" />
		<frLegalCode text="ИНН" />
		<frKPP text="КПП" />
		<frBIN text="БИН" />
		<frLegalNameMasterInfo ValidationRefresh="IsEmpty" />
		<MasterInfo><source>MasterInfo/Company/LegalName</source><source>MasterInfo/Company/FileAs</source><source>MasterInfo/Parameters/IndustryBranch</source><source>MasterInfo/Company/LegalCode</source><source>MasterInfo/Company/KPP</source><source>MasterInfo/Company/BIN</source></MasterInfo>
	</StartPage>
	<RegionalPage>
		<frCountry text="Страна" />
		<frNationalCurrency text="Национальная валюта" />
		<frBaseCurrency text="Базовая валюта" />
		<frAutofillingLanguage text="Язык автозаполнения" />
		<frApplyVATMasterInfo text="Компания платит НДС" />
		<frVATRate text="Ставка НДС" />
		<MasterInfo><source>MasterInfo/Parameters/Country</source><source>MasterInfo/Parameters/NationalCurrency</source><source>MasterInfo/Parameters/BaseCurrency</source><source>MasterInfo/Parameters/AutofillingLanguage</source><source>MasterInfo/Parameters/ApplyVAT</source><source>MasterInfo/Parameters/VATRate</source></MasterInfo>
	</RegionalPage>
	<LegalAddressPage>
		<frLegalStreet text="Улица, дом" />
		<frLegalCity text="Город" />
		<frLegalRegion text="Область" />
		<frLegalPostalCode text="Индекс" />
		<frLegalCountry text="Страна" />
		<MasterInfo><source>MasterInfo/LegalAddress/Street</source><source>MasterInfo/LegalAddress/City</source><source>MasterInfo/LegalAddress/Region</source><source>MasterInfo/LegalAddress/PostalCode</source><source>MasterInfo/LegalAddress/Country</source></MasterInfo>
	</LegalAddressPage>
	<CalendarPage>
		<GridSettings><frCalendarDataGrid><column name="Day" header="Дата" /><column name="Description" header="Праздник" /></frCalendarDataGrid></GridSettings>
		<MasterInfo><source>MasterInfo/CalendarList</source></MasterInfo>
	</CalendarPage>
	<HelloDictionaryPage>
		<frBodyHelloDictionaryPage text="Выберите, как заполнить справочники." />
		<frHeaderActivityTypeList text="Виды деятельности" />
		<frActivityTypeListPage_EmptyMasterInfo content="Заполнить" />
		<frActivityTypeListPage_SkipMasterInfo content="Пропустить" />
		<frHeaderExpenseCodeList text="Типы затрат" />
		<frExpenseCodeListPage_EmptyMasterInfo content="Заполнить" />
		<frExpenseCodeListPage_SkipMasterInfo content="Пропустить" />
		<frHeaderCompanyList text="Компании" />
		<frCompanyListPage_StandartMasterInfo content="Заполнить" />
		<frCompanyListPage_SkipMasterInfo content="Пропустить" />
		<MasterInfo><source>MasterInfo/HelloDictionary/ActivityTypeListPage_Empty</source><source>MasterInfo/HelloDictionary/ActivityTypeListPage_Skip</source><source>MasterInfo/HelloDictionary/ExpenseCodeListPage_Empty</source><source>MasterInfo/HelloDictionary/ExpenseCodeListPage_Skip</source><source>MasterInfo/HelloDictionary/CompanyListPage_Standart</source><source>MasterInfo/HelloDictionary/CompanyListPage_Skip</source></MasterInfo>
	</HelloDictionaryPage>
	<PositionListPage>
		<GridSettings><frPositionDataGrid><column name="Description" header="Должность" /></frPositionDataGrid></GridSettings>
		<MasterInfo><source>MasterInfo/PositionList</source></MasterInfo>
	</PositionListPage>
	<QualificationListPage>
		<GridSettings><frQualificationDataGrid><column name="Description" header="Квалификация" /><column name="Currency1" defaultValue="0" /><column name="Currency2" defaultValue="0" /><column name="Currency3" defaultValue="0" /><column name="Currency4" defaultValue="0" /><column name="Currency5" defaultValue="0" /></frQualificationDataGrid></GridSettings>
		<MasterInfo><source>MasterInfo/QualificationList</source></MasterInfo>
	</QualificationListPage>
	<ExpenseCodeListPage>
		<GridSettings><frExpenseCodeDataGrid><column name="Code" header="Код" importField="true" index="0" /><column name="Description" header="Тип затрат" importField="true" index="1" /></frExpenseCodeDataGrid></GridSettings>
		<frExpenseCodeImportButton content="Импорт из Excel..." />
		<frExpenseCodeTemplateButton content="Шаблон Excel" />
		<EventHandler><event controlName="frExpenseCodeImportButton" type="ClickOnButtonOpenWindowImportFromExcel" headerText="Импорт типов затрат" OKButtonText="Импорт" CloseButtonText="Отмена" /><event controlName="frExpenseCodeTemplateButton" type="ClickOnButtonSaveExcelTemplate" /></EventHandler>
		<MasterInfo><source>MasterInfo/ExpenseCodeList</source></MasterInfo>
	</ExpenseCodeListPage>
	<ActivityTypeListPage>
		<GridSettings><frActivityTypeDataGrid><column name="Code" header="Код" importField="true" index="0" /><column name="Description" header="Вид деятельности" importField="true" index="1" /><column name="ProjectTypeID" type="System.Int32" header="Тип проекта" defaultValue="0" /><column name="Billable" type="CheckBox" header="Оплачивается" defaultValue="false" /></frActivityTypeDataGrid></GridSettings>
		<frActivityTypeImportButton content="Импорт из Excel..." />
		<frActivityTypeTemplateButton content="Шаблон Excel" />
		<EventHandler><event controlName="frActivityTypeImportButton" type="ClickOnButtonOpenWindowImportFromExcel" headerText="Импорт видов деятельности" OKButtonText="Импорт" CloseButtonText="Отмена" /><event controlName="frActivityTypeTemplateButton" type="ClickOnButtonSaveExcelTemplate" /></EventHandler>
		<MasterInfo><source>MasterInfo/ActivityTypeList</source></MasterInfo>
	</ActivityTypeListPage>
	<RolePage>
		<frRoleDescription text="Роли пользователей создаются с правами по умолчанию." />
		<frAcceptRoleMasterInfo content="Создать роли" />
		<MasterInfo><source>MasterInfo/Parameters/AcceptRole</source></MasterInfo>
	</RolePage>
	<UserIdentificationPage>
		<frSQLIdentificationHeader text="Вход средствами SQL Server" />
		<frSQLIdentificationBody text="Пользователи входят с именем и паролем SQL Server." />
		<frIsSQLIdentification text="Использовать" />
		<frSQLAuthenticationMasterInfo content="Да" />
		<frSQLAuthenticationOff content="Нет" />
		<frWinIdentificationHeader text="Вход средствами Windows" />
		<frWinIdentificationBody text="Пользователи входят под своей учетной записью Windows." />
		<frIsWinIdentification text="Использовать" />
		<frWindowsAuthenticationMasterInfo content="Да" />
		<frWindowsAuthenticationOff content="Нет" />
		<frWindowsGroup text="Группа Windows" />
		<MasterInfo><source>MasterInfo/UserIdentification/SQLAuthentication</source><source>MasterInfo/UserIdentification/WindowsAuthentication</source><source>MasterInfo/UserIdentification/WindowsGroup</source></MasterInfo>
	</UserIdentificationPage>
	<FinalPage>
		<frLegalName text="Наименование" />
		<frIndustryBranch text="Сфера деятельности" />
		<frCountry text="Страна" />
		<frNationalCurrency text="Национальная валюта" />
		<frBaseCurrency text="Базовая валюта" />
		<frApplyVAT text="НДС" />
		<frVATRate text="Ставка НДС" />
		<frPosition text="Должностей" />
		<frQualification text="Квалификаций" />
		<frUserIdentification text="Вход пользователей" />
	</FinalPage>
</PageContent>');
