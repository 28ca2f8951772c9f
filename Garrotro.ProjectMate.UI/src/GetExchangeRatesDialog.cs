/*
 * Fetches exchange rates for a chosen date from a SOAP service and stores the rates the user
 * ticks. OnLoad sets the date to today and then hooks the date and check-state events. The refresh
 * button gathers the active currency codes, calls the nested proxy, binds the returned
 * "ExchangeRates" table to the grid, shows status from the "Info" table and pre-checks active
 * currencies. Ticking rows enables OK, and OK writes each ticked rate through a stored procedure.
 * The national currency is re-read on load and on refresh, and OK uses whichever value was read
 * last.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Web.Services;
using System.Web.Services.Protocols;
using Garrotro.Adf;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
    public partial class GetExchangeRatesDialog : DialogBase
    {
        /// <summary>
        /// Holds label2's design-time text so calendarDate_ValueChanged can restore it after a
        /// refresh has replaced it.
        /// </summary>
        private string _labelDefaultText;
        /// <summary>
        /// Session parameter "NationalCurrency" (default "RUB"). It is sent to the service and
        /// passed to every saved rate row.
        /// </summary>
        private string nationalCurrency;

        /// <summary>
        /// Hand-written SOAP client whose binding name and namespace must match the service for the
        /// "GetRates" and "GetCurrencyRates" calls to resolve.
        /// </summary>
        [WebServiceBinding(
            Name = "CurrencyExchangeRatesServiceSoap",
            Namespace = "urn:garrotro-ru:projectmate:currency:exchange-rates")]
        private class ExchangeRatesServiceProxy : SoapHttpClientProtocol
        {
            /// <summary>
            /// Tracks whether credentials were chosen explicitly, so the Url setter knows whether
            /// it may reset them.
            /// </summary>
            private bool useDefaultCredentialsSetExplicitly = false;

            public ExchangeRatesServiceProxy()
            {
                // Assigning through the hiding Url property runs the credential check below before
                // the base URL is stored.
                Url = Garrotro.Adf.App.Context.CurrencyRatesServiceUrl;
                // IsLocalFileSystemWebService returns false for any input, so in practice only the
                // else branch marks credentials as explicit.
                if (IsLocalFileSystemWebService(Url))
                {
                    UseDefaultCredentials = true;
                    useDefaultCredentialsSetExplicitly = false;
                }
                else
                {
                    useDefaultCredentialsSetExplicitly = true;
                }
            }

            /// <summary>
            /// Hides the base property so that switching from a local URL to a remote one can turn
            /// off default credentials that were never set explicitly.
            /// </summary>
            public new string Url
            {
                get
                {
                    return base.Url;
                }
                set
                {
                    // Default credentials are dropped only when all three hold: the current URL is
                    // local, credentials were not set explicitly, and the new URL is not local.
                    if ((IsLocalFileSystemWebService(base.Url) && (useDefaultCredentialsSetExplicitly == false)
                        && !IsLocalFileSystemWebService(value)))
                    {
                        base.UseDefaultCredentials = false;
                    }
                    base.Url = value;
                }
            }

            /// <summary>
            /// Hides the base property so that any assignment, even of the current value, counts as
            /// an explicit choice.
            /// </summary>
            public new bool UseDefaultCredentials
            {
                get
                {
                    return base.UseDefaultCredentials;
                }
                set
                {
                    base.UseDefaultCredentials = value;
                    useDefaultCredentialsSetExplicitly = true;
                }
            }

            private bool IsLocalFileSystemWebService(string url)
            {
                return false;
            }

            /// <remarks/>
            [SoapDocumentMethod("urn:garrotro-ru:projectmate:currency:exchange-rates/GetRates",
                RequestNamespace="urn:garrotro-ru:projectmate:currency:exchange-rates",
                ResponseNamespace="urn:garrotro-ru:projectmate:currency:exchange-rates",
                Use=System.Web.Services.Description.SoapBindingUse.Literal,
                ParameterStyle=SoapParameterStyle.Wrapped)]
            public System.Data.DataSet GetRates(string key, System.DateTime date)
            {
                // Invoke serialises the arguments in this order under the wrapped literal style,
                // and the first result element is the returned DataSet.
                object[] results = this.Invoke("GetRates", new object[] {
                            key,
                            date});
                return ((System.Data.DataSet)(results[0]));
            }
            
            /// <remarks/>
            [SoapDocumentMethod("urn:garrotro-ru:projectmate:currency:exchange-rates/GetCurrencyRates",
                RequestNamespace="urn:garrotro-ru:projectmate:currency:exchange-rates",
                ResponseNamespace="urn:garrotro-ru:projectmate:currency:exchange-rates",
                Use=System.Web.Services.Description.SoapBindingUse.Literal,
                ParameterStyle=SoapParameterStyle.Wrapped)]
            public System.Data.DataSet GetCurrencyRates(string key, System.DateTime date, string nationalCurrency, string usedCurrencies)
            {
                // usedCurrencies is one string of space-separated codes built by
                // buttonRefresh_Click, for example "USD EUR " with a trailing space.
                object[] results = this.Invoke("GetCurrencyRates", new object[] {
                            key,
                            date,
                            nationalCurrency,
                            usedCurrencies});
                return ((System.Data.DataSet)(results[0]));
            }
        }


        public GetExchangeRatesDialog()
        {
            InitializeComponent();
            // Read right after InitializeComponent, so this is the resource text before any
            // refresh changes it.
            _labelDefaultText = label2.Text;
            // OK stays disabled until a refresh binds data or a row is ticked.
            buttonOK.Enabled = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            calendarDate.Value = DateTime.Today;
            
            // Subscribed after today's date is set, so that initial assignment does not clear the
            // grid.
            calendarDate.ValueChanged +=new EventHandler(calendarDate_ValueChanged);

            gridEX1.RowCheckStateChanged += new Janus.Windows.GridEX.RowCheckStateChangeEventHandler(gridEX1_RowCheckStateChanged);
            nationalCurrency = (string)App.Session.GetParameterValue("CommonBusiness", "NationalCurrency", "RUB");
            // For "KGS" the user cannot pick a date, and the calendar shows none until a refresh
            // fills in the date the service returns.
            if (nationalCurrency == "KGS")
            {
                calendarDate.IsNullDate = true;
                calendarDate.ReadOnly = true;
            }
            

            base.OnLoad (e);
        }

        private void calendarDate_Enter(object sender, EventArgs e)
        {
            // While the calendar has focus, Enter triggers a refresh instead of OK.
            AcceptButton = buttonRefresh;
        }

        private void calendarDate_Leave(object sender, EventArgs e)
        {
            AcceptButton = buttonOK;
            // Leaving the calendar disables OK, so rates are not saved against a date the grid was
            // not loaded for; a later refresh or row tick enables it again.
            buttonOK.Enabled = false;
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                nationalCurrency = (string)App.Session.GetParameterValue("CommonBusiness", "NationalCurrency", "RUB");
                DataSet ds = new DataSet();
                string c_codes = "";
                // The loop walks dw.Table.Rows, the whole table rather than the filtered view, so
                // the State check below is what limits the list to active currencies.
                DataView dw = App.ComboDataSources["Currency"].GetDataView("[State]=1", "Name");
                foreach (DataRow r_show in dw.Table.Rows)
                {
                    if ((int)r_show["State"] == 1)
                    {
                        c_codes = c_codes + r_show["Code"].ToString() + " ";
                    }
                }

                iconInfo.Visible = true;

                using (WaitCursor cursor = new WaitCursor()) 
                {
                    gridEX1.DataSource = null;
                    
                    ExchangeRatesServiceProxy sp = new ExchangeRatesServiceProxy();

                    DateTime d = calendarDate.Value;
                    // Drops the time part and the DateTimeKind, so only the calendar day reaches
                    // the service, e.g. 14:30 on a day becomes 00:00 of that day.
                    d = new DateTime(d.Year, d.Month, d.Day, 0, 0, 0, DateTimeKind.Unspecified);
                    
                    DataSet rds=sp.GetCurrencyRates(App.ProductKey, d, nationalCurrency, c_codes);
                    if (nationalCurrency == "KGS")
                    {
                        calendarDate.IsNullDate = false;
                        // For "KGS" the calendar takes the date from column index 2 of the first
                        // "Info" row, the date the service answered for.
                        calendarDate.Value = (DateTime)rds.Tables["Info"].Rows[0][2];
                    }

                    foreach (DataRow r in rds.Tables["ExchangeRates"].Rows)
                    {
                        // Trailing spaces are trimmed from names before binding so the grid does
                        // not show padded text.
                        r["Name"] = r["Name"].ToString().TrimEnd(' ');
                    }
                    
                    gridEX1.SetDataBinding(rds, "ExchangeRates");

                    // The first "Info" row supplies both the icon state ("NotSet") and the status
                    // text, so the service must return at least one Info row.
                    if ((bool)rds.Tables["Info"].Rows[0]["NotSet"])
                    {
                        iconInfo.IconType = IconType.GreenBall;
                    }
                    else
                    {
                        iconInfo.IconType = IconType.RedBall;
                    }
                    label2.Text = (string)rds.Tables["Info"].Rows[0]["Text"];
                    // Runs after binding, because it reads the grid's rows.
                    CheckActiveCurrencies();
                }
                // A call that throws skips this, so OK stays in whatever state it had.
                if (gridEX1.DataSource != null)
                {
                    buttonOK.Enabled = true;
                }
            }
            catch (SoapException sex)
            {
                iconInfo.IconType = IconType.YellowCross;
                label2.Text = Properties.Resources.ExchangeRatesNotRegistered;

                // Service faults are told apart only by substrings in the fault message text; each
                // known case gets its own label text and error message.
                if (sex.Message.IndexOf("ArgumentOutOfRangeException") > 0)
                {
                    App.ShowError(new Exception(Properties.Resources.ExchangeRatesNotRegistered, sex));
                }
                
                else if (sex.Message.IndexOf("InvalidNationalCurrency") > 0)
                {
                    label2.Text = Properties.Resources.InvalidNationalCurrency;
                    App.ShowError(new Exception(Properties.Resources.InvalidNationalCurrency));
                }
                else if (sex.Message.IndexOf("Specific error on CBR-server side, the rates have not been gotten") > 0)
                {
                    label2.Text = Properties.Resources.ObtainingExchangeRatesFailed;
                    App.ShowError(new Exception(Properties.Resources.CBRServerError, sex.InnerException));
                }
                else
                {
                    App.ShowError(sex);
                }
            }
            catch (Exception ex)
            {
                iconInfo.IconType = IconType.YellowCross;
                label2.Text = Properties.Resources.ObtainingExchangeRatesFailed;
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Doubles single quotes for DataView filter literals, e.g. O'X becomes O''X; null passes
        /// through unchanged.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Ticks each grid row whose code matches an active (State=1) currency; the lookup returns
        /// DBNull.Value when nothing matches.
        /// </summary>
        private void CheckActiveCurrencies() 
        {
            for(int i=0; i<gridEX1.RowCount; i++)
            {
                Janus.Windows.GridEX.GridEXRow r_exRow = gridEX1.GetRow(i);
                string code = (string)r_exRow.Cells["Code"].Value;
                               
                // Ticking rows here raises RowCheckStateChanged, which enables OK.
                object o = App.ComboDataSources.LookUp("Currency","ID","[State]=1 AND [Code]='" + EscapeFilterValue(code) + "'");
                if (o!=DBNull.Value) r_exRow.IsChecked = true;
            }

        }

       

        protected override void OnOK()
        {
            DateTime actual_date = calendarDate.Value;
            // Strips the time, so the calendar day is passed as both date arguments of the
            // procedure.
            DateTime d = actual_date.Date;
            
            bool bConflict = false;
            
            for(int i=0; i<gridEX1.RowCount; i++)
            {
                Janus.Windows.GridEX.GridEXRow r_exRow = gridEX1.GetRow(i);
                if (r_exRow.IsChecked)
                {

                    string code = (string)r_exRow.Cells["Code"].Value;
                    decimal rate = (decimal)r_exRow.Cells["Rate"].Value;
                    
                    // Unlike CheckActiveCurrencies, this lookup does not filter on State, so
                    // inactive but known currencies are still saved.
                    object o = App.ComboDataSources.LookUp("Currency","ID","[Code]='" + EscapeFilterValue(code) + "'");
                    if (o != DBNull.Value)
                    {
                        try
                        {
                            App.DataManager.ExecuteNonQuery(
                                "adfCurrencyRateCreate",
                                new object[] { code, nationalCurrency, d, d, rate });
                        }
                        catch (Exception ex)
                        {
                            // A failed row is unticked so that only saved rows stay ticked, and
                            // the conflict flag picks the summary message.
                            r_exRow.IsChecked = false;
                            bConflict = true;
                            App.ShowError(ex);
                        }
                    }
                    else
                    {
                        // Codes not found among the currencies are unticked and skipped silently.
                        r_exRow.IsChecked = false;
                    }
                }
            }
            // Keeps the dialog open after saving, so the user can change the date and fetch again.
            DialogResult = DialogResult.None;

            if (bConflict)
            {
                App.ShowMessage(Properties.Resources.SomeExchangeRatesSaved);
            }
            else
            {
                App.ShowMessage(Properties.Resources.AllExchangeRatesSaved);
            }

        }

        private void calendarDate_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // A new date makes the loaded rates stale, so the grid, icon and label return to
                // their default state.
                gridEX1.DataSource = null;
                iconInfo.IconType = IconType.RedBall;
                label2.Text = _labelDefaultText;
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Rescans every row on each change, so OK is enabled exactly while at least one row is
        /// ticked.
        /// </summary>
        void gridEX1_RowCheckStateChanged(object sender, Janus.Windows.GridEX.RowCheckStateChangeEventArgs e)
        {
            bool bChecked = false;
            for (int i = 0; i < gridEX1.RowCount; i++)
            {
                Janus.Windows.GridEX.GridEXRow r_exRow = gridEX1.GetRow(i);
                if (r_exRow.IsChecked)
                {
                    bChecked = true;
                }
            }
            buttonOK.Enabled = bChecked;
        }
    }
}
