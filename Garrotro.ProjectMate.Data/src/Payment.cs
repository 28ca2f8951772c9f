/*
 * Models one payment during import and writes it to the database. Setting PayerCompanyId runs a
 * check procedure and caches its DataSet, which ValidateState reads to mark the payment as already
 * imported, importable, or not importable when there is no payer. Save serialises the fields to
 * XML and passes that to a create procedure, which returns the new ID. It then moves the payment
 * to state 2 and, when AddInvoice is set and lines exist, appends each invoice line under that ID.
 * Date, Number, BankAccountId, Sum and CurrencyCode should be set before PayerCompanyId, because
 * the check uses their values at that moment.
 */
using System;
using System.Collections.Generic;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.ProjectMate.Data.Properties;
using System.Data;
using System.IO;
using System.Xml;

namespace Garrotro.ProjectMate.Data.Import
{
	public class Payment
	{
		#region Приватные переменные

		/// <summary>
		/// Stays null until CreatePayment reads the ID column back from the create procedure; it is
		/// exposed only through the read-only Id.
		/// </summary>
		private int? _id;
		private bool _withVat = true;
		private string _fileAs;
		private DateTime _date;
		private string _number;
		private string _payeeCompanyFileAs;
		private string _payerCompanyFileAs;
		private decimal _sum;
		private decimal _vat;
		private string _currencyCode;
		private int? _payerCompanyId;
		private int _payeeCompanyId;
		private int? _bankAccountId;
		private string _bankAccountFileAs;
		private string _reason;
		private int _flag;
		private bool _import;
		private CurrentState _currentState;
		private PaymentType _paymentType;
		private string _payer;
		private string _incomingNumber;
		private DateTime _incomingDate;

		/// <summary>
		/// _invoiceNumber is kept in step with _invoiceId by the InvoiceId setter and is only read
		/// by InvoiceNumber.
		/// </summary>
		private int? _invoiceId;
		private string _invoiceNumber;
		private bool _addInvoice;

		#endregion

		#region Сборные свойства

		public bool AddInvoice
		{
			get { return _addInvoice; }
			set { _addInvoice = value; }
		}

		/// <summary>
		/// ID счета, к которому привязан платеж
		/// </summary>
		public int? InvoiceId
		{
			get { return _invoiceId; }
			set
			{
				_invoiceId = value;
				// A non-null ID looks up that invoice's Code through the combo data source; null
				// clears the cached number to an empty string.
				if (value != null)
				{
					_invoiceNumber =
						(string) App.ComboDataSources.LookUp("Invoice", "Code", "ID=" + value);
				}
				else
				{
					_invoiceNumber = string.Empty;
				}
			}
		}

		/// <summary>
		/// Номер счета
		/// </summary>
		public string InvoiceNumber
		{
			get
			{
				string invoiceNum = _invoiceNumber;
				// For example, number A-17 with three lines gives "A-17   (3)"; with one line or
				// none, only the number is returned.
				if (InvoiceLines != null && InvoiceLines.Count > 1)
				{
					invoiceNum = invoiceNum + "   (" + InvoiceLines.Count + ")";
				}
				return invoiceNum;
			}
		}


		/// <summary>
		/// Имя платежа
		/// </summary>
		public string FileAs
		{
			get
			{
				// An explicit FileAs wins. Otherwise the document-number template for the payee
				// company and the payment class formats Number and Date, and without a template
				// the resource format string is used.
				if (!string.IsNullOrEmpty(_fileAs))
				{
					return _fileAs;
				}
				var template = DocumentNumber.GetDocumentNumberTemplate(PayeeCompanyId, null,
																		App.DocumentManager.GetClassGuid("Adf.Payment"));
				if (template != null)
				{
					return template.FormatName(Number, Date);
				}
				return string.Format(Resources.PaymentFileAs, Number, Date);
			}
			set { _fileAs = value; }
		}

		public bool Import
		{
			get { return _import; }
			set
			{
				// Import can't be switched on while there is no payer; switching it off is allowed
				// at any time.
				if (_payerCompanyId == null)
				{
					if (value)
					{
						throw new ArgumentException(Resources.InvalidValue);
					}
				}
				_import = value;
			}
		}

		public int? Id
		{
			get { return _id; }
		}

		public int Flag
		{
			get { return _flag; }
			set { _flag = value; }
		}

		/// <summary>
		/// Exposes the CurrentState enum as an int; the setter casts back without checking the
		/// range.
		/// </summary>
		public int CurrentSate
		{
			get { return (int) _currentState; }
			set { _currentState = (CurrentState) value; }
		}

		#endregion	

		#region Bizdocument fields

		public DateTime Date
		{
			get { return _date; }
			set { _date = value; }
		}


		public bool WithVat
		{
			get { return _withVat; }
			set { _withVat = value; }
		}

		public string Reason
		{
			get { return _reason; }
			set { _reason = value; }
		}

		public string Payer
		{
			get { return _payer; }
			set { _payer = value; }
		}

		/// <summary>
		/// Вид платежа
		/// </summary>
		public PaymentType PaymentType
		{
			get { return _paymentType; }
			set { _paymentType = value; }
		}

		/// <summary>
		/// Имя получателя
		/// </summary>
		public string PayeeCompanyFileAs
		{
			get { return _payeeCompanyFileAs; }
			set { _payeeCompanyFileAs = value; }
		}

		/// <summary>
		/// Имя плательщика
		/// </summary>
		public string PayerCompanyFileAs
		{
			get { return _payerCompanyFileAs; }
			set { _payerCompanyFileAs = value; }
		}

		/// <summary>
		/// Номер документа
		/// </summary>
		public string Number
		{
			get { return _number; }
			set { _number = value; }
		}

		/// <summary>
		/// Идентификатор получателя
		/// </summary>
		public int PayeeCompanyId
		{
			get { return _payeeCompanyId; }
			set { _payeeCompanyId = value; }
		}

		/// <summary>
		/// Идентификатор плательщика
		/// </summary>
		public int? PayerCompanyId
		{
			get { return _payerCompanyId; }
			set
			{
				_payerCompanyId = value;
				if (value != null)
				{
					// The check uses the current Date, Number, BankAccountId, Sum and
					// CurrencyCode, so changing those later leaves paymentInfo stale; a null bank
					// account is sent as DBNull.
					paymentInfo = App.DataManager.ExecuteDataSet("pjm5PaymentCheckImported", Date, Number,
																 _payerCompanyId,
																 BankAccountId == null ? (object) DBNull.Value : BankAccountId, Sum,
																 CurrencyCode);
				}
				else
				{
					// Clearing the payer also clears the invoice link but leaves the previous
					// paymentInfo in place.
					InvoiceId = null;
				}
			}
		}

		/// <summary>
		/// Сумма
		/// </summary>
		public decimal Sum
		{
			get { return _sum; }
			set { _sum = value; }
		}

		/// <summary>
		/// Сумма НДС
		/// </summary>
		public decimal Vat
		{
			get { return _vat; }
			set { _vat = value; }
		}

		/// <summary>
		/// Код валюты
		/// </summary>
		public string CurrencyCode
		{
			get { return _currencyCode; }
			set { _currencyCode = value; }
		}

		/// <summary>
		/// Идентификатор счета
		/// </summary>
		public int? BankAccountId
		{
			get { return _bankAccountId; }
			set
			{
				// The account name is looked up before the field is assigned, so BankAccountFileAs
				// always reflects the new value.
				BankAccountFileAs = (string)App.ComboDataSources.LookUp("BankAccount", "Name", string.Format("[ID]={0}", value));
				_bankAccountId = value;
			}
		}

		/// <summary>
		/// Имя счета
		/// </summary>
		public string BankAccountFileAs
		{
			get { return _bankAccountFileAs; }
			set { _bankAccountFileAs = value; }
		}

		/// <summary>
		/// Номер входящего документа
		/// </summary>
		public string IncomingNumber
		{
			get { return _incomingNumber; }
			set { _incomingNumber = value; }
		}

		/// <summary>
		/// Дата входящего документа
		/// </summary>
		public DateTime IncomingDate
		{
			get { return _incomingDate; }
			set { _incomingDate = value; }
		}

		#endregion

		#region Реализация

		/// <summary>
		/// Сохраняем запись
		/// </summary>
		public void Save()
		{
			try
			{
				// Builds a root adfPaymentGet element with one Payment child; the payee is written
				// as SupplierCompanyID and the payer as CustomerCompanyID, and dates are written
				// in local time.
				StringWriter sw = new StringWriter();
				using (XmlWriter xmlDoc = XmlWriter.Create(sw))
				{
					xmlDoc.WriteStartElement("adfPaymentGet");
					xmlDoc.WriteStartElement("Payment");
					xmlDoc.WriteElementString("FileAs", FileAs);
					xmlDoc.WriteElementString("Flag", XmlConvert.ToString(_flag));
					xmlDoc.WriteElementString("Date", XmlConvert.ToString(this._date, XmlDateTimeSerializationMode.Local));
					xmlDoc.WriteElementString("IncomingDate", XmlConvert.ToString(this._incomingDate, XmlDateTimeSerializationMode.Local));
					xmlDoc.WriteElementString("Number", this._number);
					xmlDoc.WriteElementString("IncomingNumber", this._incomingNumber);
					xmlDoc.WriteElementString("PaymentTypeID", XmlConvert.ToString((int) this._paymentType));
					xmlDoc.WriteElementString("CurrencyCode", this._currencyCode);
					xmlDoc.WriteElementString("SupplierCompanyID", XmlConvert.ToString(this._payeeCompanyId));
					// With no payer, .Value throws InvalidOperationException, which the catch
					// below turns into the Error state.
					xmlDoc.WriteElementString("CustomerCompanyID", XmlConvert.ToString(_payerCompanyId.Value));
					// PayeeBankAccountID is left out entirely when no bank account is set.
					if (this._bankAccountId != null)
						xmlDoc.WriteElementString("PayeeBankAccountID", XmlConvert.ToString(_bankAccountId.Value));
					xmlDoc.WriteElementString("Value", XmlConvert.ToString(_sum));
					xmlDoc.WriteElementString("VAT", XmlConvert.ToString(this._vat));
					xmlDoc.WriteElementString("Reason", this._reason);
					xmlDoc.WriteElementString("Payer", this._payer);
					xmlDoc.WriteEndElement();
					xmlDoc.WriteEndElement();
				}
				CreatePayment(sw.ToString());
				// Once the row is created, the payment shows as Imported and is no longer selected
				// for import.
				_currentState = CurrentState.Imported;
				_import = false;
				// Lines are appended only when an invoice is linked, the create procedure returned
				// an ID, AddInvoice is true and at least one line exists. Each line is a separate
				// procedure call carrying the new payment ID.
				if (InvoiceId != null)
				{
					if (Id != null)
					{
						if (AddInvoice && InvoiceLines !=null && InvoiceLines.Count > 0)
						{
							foreach (InvoiceLine line in InvoiceLines)
							{
								App.DataManager.ExecuteNonQuery("pjm6PaymentLineAppendByImport", Id, line.InvoiceID, line.Sum, line.VAT);
							}
						}
					}
				}
			}
			catch (Exception)
			{
				// Any failure, including one while appending lines after the payment row was
				// already created, sets Error and rethrows the original exception.
				_currentState = CurrentState.Error;
				throw;
			}
		}

		/// <summary>
		/// May be null; when it holds more than one line, InvoiceNumber shows the count.
		/// </summary>
		public List<InvoiceLine> InvoiceLines;

		/// <summary>
		/// Определяем возможность обработки платежа
		/// </summary>
		public void ValidateState()
		{
			// Importability depends only on having a payer. With a payer, a match from the cached
			// check means Imported with Import cleared; otherwise the state is CanImport.
			_import = _payerCompanyId != null;
			if (_import)
			{
				if (IsPaymentImported())
				{
					_currentState = CurrentState.Imported;
					_import = false;
				}
				else
				{
					_currentState = CurrentState.CanImport;
				}
			}
			else
			{
				_currentState = CurrentState.CanNotImport;
			}
		}

		/// <summary>
		/// Проверяем платеж на существование
		/// </summary>
		private bool IsPaymentImported()
		{
			// Any row from the check procedure counts as an existing payment. paymentInfo is
			// filled whenever a non-null payer was set, so this call is only reached with data
			// present.
			return paymentInfo.Tables[0].Rows.Count != 0;
		}

		/// <summary>
		/// Создаем платеж
		/// </summary>
		private void CreatePayment(string param)
		{
			// Uses its own connection. The ID is taken from the first row's ID column; if no row
			// comes back, _id keeps its previous value.
			using (AdfConnection conn = App.Session.CreateConnection())
			{
				conn.Open();
				using (AdfCommand comm = App.DataManager.GetCommand("adfPaymentCreate"))
				{
					comm.Connection = conn;
					comm.Parameters["@Xml"].Value = param;
					var paymentData = new DataTable();
					var adapter = new AdfDataAdapter(comm);
					adapter.Fill(paymentData);
					if (paymentData.Rows.Count > 0)
					{
						_id = Convert.ToInt32(paymentData.Rows[0]["ID"]);
					}
				}
				// Moves the just-created payment to state 2 using the ID read above.
				App.DataManager.ExecuteNonQuery("adfPaymentChangeState", Id, 2);
			}
		}

		#endregion

		/// <summary>
		/// Assigned only by the PayerCompanyId setter when a payer is given.
		/// </summary>
		private DataSet paymentInfo;
	}
}
