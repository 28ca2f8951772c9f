using System;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Raises (or, below zero, lowers) the prices of every line of a calculation by a percentage
	/// (pjm6CalculationMarkUp).
	/// </summary>
	public class CalculationMarkUpDialog : DialogBase
	{
		private readonly IDataItem calculation;
		private NumericUpDown numericPercent = new NumericUpDown();

		public CalculationMarkUpDialog(IDataItem calculation)
		{
			this.calculation = calculation;
			Text = Properties.Resources.CalculationMarkUp;
			ClientSize = new Size(260, 90);
			Label label = new Label { Text = "%:", Location = new Point(12, 15), AutoSize = true };
			numericPercent.Name = "numericPercent";
			numericPercent.DecimalPlaces = 2;
			numericPercent.Minimum = -100;
			numericPercent.Maximum = 1000;
			numericPercent.SetBounds(60, 12, 90, 21);
			Controls.Add(label);
			Controls.Add(numericPercent);
		}

		/// <summary>
		/// The prices were changed.
		/// </summary>
		public bool Changed { get; private set; }

		public decimal Percent
		{
			get { return numericPercent.Value; }
			set { numericPercent.Value = value; }
		}

		protected override void OnOK()
		{
			if (numericPercent.Value == 0)
				return;
			App.DataManager.ExecuteNonQuery("pjm6CalculationMarkUp", calculation["ID"], numericPercent.Value / 100);
			Changed = true;
		}
	}
}
