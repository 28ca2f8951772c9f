/*
 * Reads a payment XML file into a ParsedDocument of removed documents and payments. Parse passes
 * the file through Validator into an in-memory copy, and only when validation succeeds hands that
 * copy to ParseBase. ParseBase calls CreatePayment for each Payment node. CreatePayment resolves
 * bank accounts, currencies and companies through App.ComboDataSources lookups, then calls
 * GetPaymentLines, which matches each payment line to an invoice with a database command. The flag
 * given to Parse is kept in a static field that the later steps read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.Data.Properties;
using MessageBox = Garrotro.Adf.UI.MessageBox;

namespace Garrotro.ProjectMate.Data.Import
{
    public class PaymentDataProvider
    {
        #region поля и конструкторы

        /// <summary>
        /// Holds the flag of the most recent Parse call; it is static, so every caller shares it,
        /// and RemovedPayment and Payment objects receive it during parsing.
        /// </summary>
        protected static int _flag;

        protected PaymentDataProvider() { }

        /// <summary>
        /// Shared instance; the constructor is protected, so other code reaches the provider
        /// through this field or a subclass.
        /// </summary>
        public static PaymentDataProvider Instance = new PaymentDataProvider();

        #endregion
        #region методы

        /// <summary>
        /// Разобрать XML-документ
        /// </summary>
        public ParsedDocument Parse(string path, int flag)
        {
            // Stored before parsing starts because ParseBase and CreatePayment read the flag from
            // the field, not from a parameter.
            _flag = flag;

            // The file is opened read-only with FileShare.Read, so other readers may open it while
            // it is parsed but writers cannot.
            using (var fileStream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var sb = new StringBuilder();

                // The validator writes its copy of the document into this buffer, without an XML
                // declaration; that copy is what gets parsed, not the file.
                var errorSettings = new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Document, Encoding = Encoding.UTF8, OmitXmlDeclaration = true };

                using (var xr = XmlWriter.Create(sb, errorSettings))
                {
                    var validator = new Validator();
                    // Validate reads the file stream and writes to xr; its boolean result alone
                    // decides whether parsing is attempted.
                    var valid = validator.Validate(fileStream, xr);

                    // Parsing reads the buffered text in sb through a StringReader rather than the
                    // file stream, which the validator has already read.
                    if (valid)
                    {
                        using (var sr = new StringReader(sb.ToString()))
                        using (var reader = XmlReader.Create(sr))
                        {
                            try
                            {
                                return ParseBase(reader);
                            }
                            catch (Exception ex)
                            {
                                // Critical exceptions are rethrown. Any other exception is shown
                                // to the user and the whole result becomes null, so a single
                                // payment that throws in CreatePayment discards the entire
                                // document.
                                if (Common.IsCriticalException(ex))
                                    throw;

                                App.ShowError(ex);

                                return null;
                            }
                        }
                    }
                }
            }

            // Reached only when validation returns false; an exception thrown by Validate
            // propagates instead.
            throw new ArgumentException(Resources.UnsuportedFormatData);
        }

        /// <summary>
        /// Разобрать XML-документ
        /// </summary>
        private ParsedDocument ParseBase(XmlReader reader)
        {
            ParsedDocument document = new ParsedDocument();
            XmlDocument doc = new XmlDocument();
            doc.Load(reader);

            //Начало
            XmlNode root = doc.DocumentElement;
            //Удаленные платежи
            XmlNodeList nodesRemovedpayments = root.SelectNodes("RemovedDocuments/RemovedDocument");
            //Заявки на расход
            XmlNodeList nodes = root.SelectNodes("Payments/Payment");

            // удаленные платежи
            List<RemovedPayment> removedPayments = new List<RemovedPayment>();

            // Removed documents are read before payments, and each is built with the current flag.
            foreach (XmlNode payment in nodesRemovedpayments)
            {
                var p = new RemovedPayment(payment, _flag);
                if (p != null)
                    removedPayments.Add(p);
            }

            document.RemovedPayments = removedPayments;

            // создаем и проверяем заявки на расход
            List<Payment> payments = new List<Payment>();

            foreach (XmlNode payment in nodes)
            {
                // CreatePayment returns null for payments whose payer is an own company, or when
                // the user declines a line without a contract; such payments are left out of the
                // list.
                Payment item = CreatePayment(payment);

                if (item != null)
                    payments.Add(item);
            }

            document.Payments = payments;

            return document;
        }

        /// <summary>
        /// Создать ЗР из XML-объекта
        /// </summary>
        private Payment CreatePayment(XmlNode node)
        {
            Payment payment = new Payment();

            // FileAs is optional and taken as-is when present.
            XmlNode fileAsNode = node.SelectSingleNode("FileAs");
            if (fileAsNode != null)
                payment.FileAs = fileAsNode.FirstChild.Value;

            // Only the types "payment-draft" and "cash-order" are handled; any other Type value
            // throws UnknownPaymentType.
            if (node.SelectSingleNode("Type").FirstChild.Value == "payment-draft")
            {
                //платежное поручение
                payment.PaymentType = PaymentType.PaymentOrder;
                string account = null;

                // Number and Date are read leniently here only so that the error messages below
                // can name the document.
                string docNumber = null;
                string docDate = null;
                if (node.SelectSingleNode("Number").FirstChild != null)
                    docNumber = node.SelectSingleNode("Number").FirstChild.Value;

                if (node.SelectSingleNode("Date").FirstChild != null)
                    docDate = node.SelectSingleNode("Date").FirstChild.Value;

                // An empty AccountCode element throws AccountCodeIsNull before any lookup.
                if (node.SelectSingleNode("PayeeCompany/AccountCode").FirstChild != null)
                    account = node.SelectSingleNode("PayeeCompany/AccountCode").FirstChild.Value;
                else
                    throw new Exception(string.Format(Resources.AccountCodeIsNull, docNumber, docDate));

                // Looks up the bank account by number; DBNull means no match, which is reported
                // with the same message as a missing code.
                var bankAccountId = App.ComboDataSources.LookUp("BankAccount", "ID", string.Format("[Account]='{0}'", EscapeFilterValue(account)));
                if (bankAccountId == DBNull.Value)
                    throw new Exception(string.Format(Resources.AccountCodeIsNull, docNumber, docDate));

                // When the file gives a currency, the account is looked up again by number and
                // currency together, so an account held in a different currency throws
                // CurrencyAccountMismatch; the new ID replaces the first one.
                if (node.SelectSingleNode("PayeeCompany/CurrencyCode") != null &&
                    node.SelectSingleNode("PayeeCompany/CurrencyCode").FirstChild != null &&
                    node.SelectSingleNode("PayeeCompany/CurrencyCode").FirstChild.Value != null)
                {
                    var code = node.SelectSingleNode("PayeeCompany/CurrencyCode").FirstChild.Value;
                    bankAccountId =
                        App.ComboDataSources.LookUp("BankAccount", "ID",
                            string.Format("[Account]='{0}' AND [CurrencyCode]='{1}'", EscapeFilterValue(account), EscapeFilterValue(code)));
                    if (bankAccountId == DBNull.Value)
                        throw new Exception(string.Format(Resources.CurrencyAccountMismatch, docNumber, docDate));
                    payment.CurrencyCode = code;
                }
                else
                {
                    // Without a currency in the file, the payment takes the currency stored on the
                    // bank account found above, and throws if that currency is empty.
                    var currencyCode =
                        App.ComboDataSources.LookUp("BankAccount", "CurrencyCode", string.Format("[ID]={0}", bankAccountId));
                    if (currencyCode == DBNull.Value)
                        throw new Exception(string.Format(Resources.CurrencyCodeIsNull, account));
                    payment.CurrencyCode = (string)currencyCode;
                }
                // The payee company is not read from the file for this type; it is the owner of
                // the bank account, and its name comes from the Company table.
                payment.BankAccountId = (int?)bankAccountId;
                payment.PayeeCompanyId =
                    ((int)App.ComboDataSources.LookUp("BankAccount", "CompanyID", string.Format("[ID]={0}", bankAccountId)));
                payment.PayeeCompanyFileAs =
                    (string)App.ComboDataSources.LookUp("Company", "Name", string.Format("[ID]={0}", payment.PayeeCompanyId));
            }
            else if (node.SelectSingleNode("Type").FirstChild.Value == "cash-order")
            {
                //приходный кассовый ордер
                payment.PaymentType = PaymentType.Check;

                //CurrencyCode
                var currencyNode = node.SelectSingleNode("Currency");
                if (currencyNode != null)
                    payment.CurrencyCode = currencyNode.FirstChild.Value;
                else
                    throw new Exception(Resources.CurrencyCodeIsNull);

                //PayeeCompanyId
                XmlNode payeeLegalCodeNode = node.SelectSingleNode("PayeeCompany/LegalCode");
                if (payeeLegalCodeNode != null)
                {
                    string taxcode = payeeLegalCodeNode.FirstChild.Value;
                    var payeeCompanyId =
                              App.ComboDataSources.LookUp("Company", "ID", string.Format("[LegalCode]='{0}'", EscapeFilterValue(taxcode)));
                    if (payeeCompanyId != DBNull.Value)
                    {
                        payment.PayeeCompanyId = (int)(payeeCompanyId);
                        payment.PayeeCompanyFileAs =
                                (string)App.ComboDataSources.LookUp("Company", "Name", "[ID]=" + payeeCompanyId);
                    }
                    else
                    {
                        throw new Exception(Resources.InvalidPayeeInn);
                    }
                }
                else
                {
                    throw new Exception(Resources.EnterPayee);
                }

                //Payer
                XmlNode payerNameNode = node.SelectSingleNode("PayerCompany/FileAs");
                if (payerNameNode != null)
                    payment.Payer = payerNameNode.FirstChild.Value;
            }
            else
            {
                throw new Exception(Resources.UnknownPaymentType);
            }

            //Number
            payment.Number = node.SelectSingleNode("Number").FirstChild.Value;
            //Date
            string converse = node.SelectSingleNode("Date").FirstChild.Value;
            payment.Date = XmlConvert.ToDateTime(node.SelectSingleNode("Date").FirstChild.Value, "yyyy-MM-dd");
            //Sum
            payment.Sum = XmlConvert.ToDecimal(node.SelectSingleNode("Total").FirstChild.Value);
            //Ndx
            XmlNode nodevat = node.SelectSingleNode("VAT");
            payment.WithVat = false;
            if (nodevat == null)
            {
                // Если НДС в файле не проставлено, то считаем по полю total
                var vatrate = GlobalSettings.VATRate;
                // No VAT element means Total is treated as including VAT, and the VAT part is
                // extracted from it. For example, with a rate of 0.2 and Sum 120: 120 × 0.2 / 1.2
                // = 20.00, rounded to two places away from zero.
                payment.Vat = Math.Round(payment.Sum * vatrate / (1 + vatrate), 2, MidpointRounding.AwayFromZero);
                payment.WithVat = true;
            }

            else if (nodevat.FirstChild != null)
            {
                payment.Vat = XmlConvert.ToDecimal(nodevat.FirstChild.Value);
                // An explicit VAT of zero means the payment is recorded without VAT.
                payment.WithVat = payment.Vat != 0;
            }

            // PayerCompany
            XmlNode payerFileAsNode = node.SelectSingleNode("PayerCompany/FileAs");
            if (payerFileAsNode != null && payerFileAsNode.FirstChild != null)
                payment.PayerCompanyFileAs = payerFileAsNode.FirstChild.Value;

            // Remains DBNull when there is no PayerCompany/LegalCode element, so no payer company
            // is linked.
            object payerCompanyId = DBNull.Value;
            if (node.SelectSingleNode("PayerCompany/LegalCode") != null)
            {
                string legalCode = (node.SelectSingleNode("PayerCompany/LegalCode").FirstChild != null)
                                        ? node.SelectSingleNode("PayerCompany/LegalCode").FirstChild.Value
                                        : "";
                //Если в файле не указан контрагент, то в FileAs указывается его наименование (в taxCode цифры в начале строки),
                // если указан то FileAs хранит только наименование
                //Это делается для того чтобы в подписях КО не хранилось имя контрагента, а только поле company ID которое после вновь
                //будет преобразовано в имя контрагента
                string taxCode = string.Empty;

                // Without a FileAs element, LegalCode carries the tax code followed by the name.
                // Its leading digits become the tax code and the trimmed rest the name, so "123
                // Acme" gives "123" and "Acme". A value made only of digits becomes both.
                if (payerFileAsNode == null)
                {
                    foreach (char c in legalCode.ToCharArray())
                    {
                        if (!char.IsDigit(c))
                            break;
                        taxCode += c;
                    }

                    // If LegalCode has no leading digits, taxCode is empty and the whole trimmed
                    // string is used as the name.
                    if (legalCode.Length > taxCode.Length)
                        payment.PayerCompanyFileAs = legalCode.Substring(taxCode.Length).TrimStart();
                    else
                        payment.PayerCompanyFileAs = legalCode;
                }
                else
                    taxCode = legalCode;

                // Matches an active company (State=1) by name, and by legal code when one was
                // found. With an empty taxCode the clause becomes "[LegalCode] is NULL AND ''=''",
                // so only companies without a legal code match.
                string where = string.Format("(([Name]='{2}' AND (([LegalCode] is {1} AND '{0}'='') OR ([LegalCode]='{0}')))) AND ([State]=1)",
                  EscapeFilterValue(taxCode), "NULL", EscapeFilterValue(payment.PayerCompanyFileAs));
                payerCompanyId = App.ComboDataSources.LookUp("Company", "ID", where);
            }
            // When a company is found, the name taken from the file is replaced by the name stored
            // for that company.
            if (payerCompanyId != DBNull.Value)
            {
                payment.PayerCompanyId = (int)payerCompanyId;
                payment.PayerCompanyFileAs =
                         (string)App.ComboDataSources.LookUp("Company", "Name", "[ID]=" + payerCompanyId);
            }


            // Payments whose payer is an own company are dropped here, before invoice matching, so
            // the user is not prompted about their lines.
            if (payment.PayerCompanyId.HasValue && (bool)App.ComboDataSources.LookUp("Company", "Own", "[ID]=" + payment.PayerCompanyId))
                return null;

            //Reason
            XmlNode reasonNode = node.SelectSingleNode("Reason");
            // Reason, IncomingDate and IncomingNumber are optional; IncomingDate uses the same
            // yyyy-MM-dd format as Date.
            if (reasonNode != null)
                payment.Reason = reasonNode.FirstChild.Value;

            //IncomingDate
            XmlNode nodeIncDate = node.SelectSingleNode("IncomingDate");
            if (nodeIncDate != null)
                payment.IncomingDate = XmlConvert.ToDateTime(nodeIncDate.FirstChild.Value, "yyyy-MM-dd");

            //IncomingNumber
            XmlNode nodeIncNumber = node.SelectSingleNode("IncomingNumber");
            if (nodeIncNumber != null)
                payment.IncomingNumber = nodeIncNumber.FirstChild.Value;

            //InvoiceId
            if (GetPaymentLines(node, payment))
            {
                // Flag and state validation apply only to payments whose lines were accepted; a
                // payment with no matched lines still passes this branch.
                payment.Flag = _flag;
                payment.ValidateState();
            }
            else
            {
                // False from GetPaymentLines means the user chose to skip this payment, so null is
                // returned and ParseBase leaves it out.
                payment = null;
            }

            return payment;
        }

        /// <summary>
        /// Doubles single quotes so a value stays inside its quoted literal in a filter expression:
        /// O'Neil becomes O''Neil. Null stays null, which string.Format writes as an empty string.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Получить строки платежа
        /// </summary>
        private static bool GetPaymentLines(XmlNode node, Payment payment)
        {

            // Replaces any previous lines, so the list holds only lines matched in this call.
            payment.InvoiceLines = new List<InvoiceLine>();
            // Keeps the ID returned for the last matched line; zero means no line matched.
            var requirementId = 0;

            var paymentLinesNodes = node.SelectNodes("PaymentLines/PaymentLine");

            // Each payment line opens its own connection and runs Pjm6FindInvoice once.
            foreach (XmlNode paymentLineNode in paymentLinesNodes)
            {
                var numberNode = paymentLineNode.SelectSingleNode("InvoiceNumber");
                var dateNode = paymentLineNode.SelectSingleNode("InvoiceDate");
                var contractNode = paymentLineNode.SelectSingleNode("Contract").FirstChild;
                var sumNode = paymentLineNode.SelectSingleNode("Sum").FirstChild;
                var vatNode = paymentLineNode.SelectSingleNode("VAT").FirstChild;
                var vatRateNode = paymentLineNode.SelectSingleNode("VATRate").FirstChild;  //пока не учитываем

                using (var connection = App.Session.CreateConnection())
                {
                    connection.Open();

                    using (var findInvoice = App.DataManager.GetCommand("Pjm6FindInvoice"))
                    {
                        findInvoice.Connection = connection;

                        // Invoice number and date are optional and passed as null when absent.
                        if (numberNode != null && numberNode.FirstChild != null)
                            findInvoice.Parameters["@Number"].Value = numberNode.FirstChild.Value;
                        else
                            findInvoice.Parameters["@Number"].Value = null;

                        if (dateNode != null && dateNode.FirstChild != null)
                            findInvoice.Parameters["@Date"].Value = dateNode.FirstChild.Value;
                        else
                            findInvoice.Parameters["@Date"].Value = null;

                        // A line without a contract asks the user. Yes stops matching and drops
                        // the whole payment; No goes on with this line, leaving @Contract
                        // unassigned for this command.
                        if (contractNode == null)
                        {
                            var messageParameters = new MessageBoxParameters
                            {
                                Caption = Resources.ImportPaymentCaption,
                                Text = string.Format(Resources.ImportPaymentWithoutContract,
                                    payment.IncomingNumber, payment.Number, payment.Date.ToShortDateString(), payment.Sum),
                                Buttons = MessageBoxButtons.YesNo,
                                Icon = MessageBoxIcon.Asterisk
                            };

                            if (MessageBox.Show(messageParameters, null) == DialogResult.Yes)
                                return false;
                        }
                        else
                            findInvoice.Parameters["@Contract"].Value = contractNode.Value;

                        // Sum is parsed as an XML decimal, with "." as the separator.
                        findInvoice.Parameters["@Sum"].Value = XmlConvert.ToDecimal(sumNode.Value);

                        var invoiceLineId = findInvoice.ExecuteScalar();

                        // A null scalar means no invoice matched, and the line is skipped without
                        // a message.
                        if (invoiceLineId != null)
                        {
                            requirementId = (int)invoiceLineId;

                            var vat = XmlConvert.ToDecimal(vatNode.Value);
                            var sum = XmlConvert.ToDecimal(sumNode.Value);
                            payment.InvoiceLines.Add(new InvoiceLine(requirementId, sum, vat));
                        }
                    }
                }
            }

            // The payment's InvoiceId is the ID from the last matched line; if none matched,
            // InvoiceId is not set.
            if (requirementId != 0)
                payment.InvoiceId = requirementId;

            // Returns true even when no lines matched; only the user's refusal above returns
            // false.
            return true;
        }

        #endregion
    }
}
