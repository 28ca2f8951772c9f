/*
 * Describes a payment read from an XML node and matches it against an existing database payment.
 * The constructor reads the Number, Date, Summa and PayerCompany attributes, then calls Refresh.
 * Refresh queries the existence procedure and fills in PaymentID, the State code and a status
 * text. AnnulPayment then runs the annul procedure for the matched ID with Flag, showing any error
 * instead of throwing it.
 */
using System;
using System.Data;
using System.Xml;
using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Data.Import
{
	public class RemovedPayment
	{
		private int state;
		private bool removed;
		private string number;
		private DateTime date;
		private decimal sum;
		private int? paymentID;
		private int? payerCompanyID;
		public int Flag;
		private string payer;
		private string status;
		private string payerLegalCode;

		public void AnnulPayment()
		{
			// Does nothing without a PaymentID, which is the case when Refresh found no match.
			if (PaymentID.HasValue)
			{
				try
				{
					using (AdfConnection connection = App.Session.CreateConnection())
					{
						connection.Open();
						using (AdfCommand command = new AdfCommand("pjm6AnnulPaymentByImport", connection))
						{
							command.CommandType = CommandType.StoredProcedure;
							command.Parameters.AddWithValue("@ID", PaymentID);
							command.Parameters.AddWithValue("@Flag", Flag);
							command.ExecuteNonQuery();
						}
					}
				}
				catch (Exception exc)
				{
					// The error is shown to the user and swallowed, so callers can't tell whether
					// the annulment succeeded.
					App.ShowError(exc);
				}
			}
		}

		public int State
		{
			get { return state; }
			set { state = value; }
		}

		public bool Removed
		{
			get { return removed; }
			set { removed = value; }
		}

		public string Number
		{
			get { return number; }
			set { number = value; }
		}

		public DateTime Date
		{
			get { return date; }
			set { date = value; }
		}

		public decimal Sum
		{
			get { return sum; }
			set { sum = value; }
		}

		public int? PaymentID
		{
			get { return paymentID; }
			set { paymentID = value; }
		}

		public int? PayerCompanyID
		{
			get { return payerCompanyID; }
			set { payerCompanyID = value; }
		}

		public RemovedPayment(XmlNode payment, int flag)
		{
			Number = payment.Attributes["Number"].Value;
			// DateTime.Parse uses the current culture; a missing attribute throws before Refresh
			// runs.
			Date = DateTime.Parse(payment.Attributes["Date"].Value);
			Sum = XmlConvert.ToDecimal(payment.Attributes["Summa"].Value);
			Payer = payment.Attributes["PayerCompany"].Value;
			Flag = flag;
			Refresh();
		}

		public void Refresh()
		{
			Removed = false;
			// When called from the constructor, PayerLegaCode is still null.
			DataSet ds = App.DataManager.ExecuteDataSet("pjm6PaymentCheckExistanse", Number, Date, Sum, PayerLegaCode , Payer);
			DataTable tbl = ds.Tables.Count > 0 ? ds.Tables[0] : null;
			if (tbl != null && tbl.Rows.Count > 0)
			{
				// Sum and Payer are replaced with the database values, so a later Refresh searches
				// with those.
				this.Sum = (decimal)tbl.Rows[0]["Sum"];
				this.Payer = tbl.Rows[0]["Payer"].ToString();
				this.PaymentID = (int)tbl.Rows[0]["PaymentID"];
				this.PayerCompanyID = (int)tbl.Rows[0]["PayerCompanyID"];
				this.state = (int)tbl.Rows[0]["State"];
				// Database state 4 maps to State 1, annulled, with Removed false. State 2 maps to
				// "учтен" (accounted) and any other state to "разнесен по счетам" (allocated to
				// invoices); both give State 2 and Removed true. The raw database state stored
				// just above is overwritten by this mapped value.
				if ((int)tbl.Rows[0]["State"] == 4)
				{
					Removed = false;
					Status = "аннулирован";
					State = 1;
				}
				else
				{
					Removed = true;
					if ((int)tbl.Rows[0]["State"] == 2)
						Status = "учтен";
					else
						Status = "разнесен по счетам";
					State = 2;
				}
			}
			else
			{
				// No match gives State 0 with the status "не найден" (not found) and leaves any
				// earlier PaymentID unchanged.
				Removed = false;
				State = 0;
				Status = "не найден";
			}
		}

		public string Payer
		{
			get { return payer; }
			set { payer = value; }
		}

		public string Status
		{
			get { return status; }
			set { status = value; }
		}

		public string PayerLegaCode
		{
			get { return payerLegalCode; }
			set { payerLegalCode = value; }
		}
	}
}
