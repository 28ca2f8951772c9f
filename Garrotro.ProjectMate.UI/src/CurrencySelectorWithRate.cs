using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.UI;
using Janus.Windows.GridEX;


namespace Garrotro.ProjectMate.UI {
	public class CurrencySelectorWithRate: UserControl {
		#region === Служебные поля ===

		/// <summary>
		/// Код национальной валюты
		/// </summary>
		private string nationalCurrency;
		/// <summary>
		/// Код основной валюты
		/// </summary>
		private string baseCurrency;

		private IContainer components;
		private GroupBoxEx groupCurrency;
		private RadioButtonEx radioCurrencyBase;
		private RadioButtonEx radioCurrencyNational;
		private GroupBoxEx groupRate;
		private NumericEditEx numericRate;

		#endregion

		#region === Конструкторы ===

		/// <summary>
		/// Конструктор
		/// </summary>
		public CurrencySelectorWithRate() {
			InitializeComponent();

			if (nationalCurrency == null || baseCurrency == null) {
				GetCurrencies();
			}
			SetRateState();
		}

		#endregion

		#region === Внутренние методы формы ===


		#region === Общие функции для классноа и реализации ===

		/// <summary>
		/// Установка состояния поля курса национальной и основной валют
		/// </summary>
		/// <remarks>
		/// Поле курса активно, только если выбрана национальная валюта и она
		/// отличается от основной, в противном случае - неактивно
		/// </remarks>
		private void SetRateState() {
			// The codes are compared ordinally. If both are null they count as equal and the field
			// stays disabled. If only one is null they count as different.
			numericRate.Enabled =
				 radioCurrencyNational.Checked && String.Compare(nationalCurrency, baseCurrency, StringComparison.Ordinal) != 0;
		}

		/// <summary>
		/// Получение кодов национальной и основной валют
		/// </summary>
		private void GetCurrencies() {
			// The cast throws if a parameter holds a non-string value. A missing value stays null.
			nationalCurrency = (string)Garrotro.Adf.App.Session.GetParameterValue("CommonBusiness", "NationalCurrency");
			baseCurrency = (string)Garrotro.Adf.App.Session.GetParameterValue("CommonBusiness", "BaseCurrency");
		}

		#endregion

		#region === Обработчики событий Controls ===

		/// <summary>
		/// Изменилось состояние radio-buttonа основной валюты
		/// </summary>
		/// <remarks>
		/// Если выбрана основная валюта, то сбрасывает значение radioCurrencyNational
		/// и изменяет состояние поля курса
		/// </remarks>
		/// <param name="sender">Control, из которго вызвано событие</param>
		/// <param name="e">Параметры события</param>
		private void radioCurrencyBase_CheckedChanged(object sender, EventArgs e) {
			// Only the button that has just been checked acts. Clearing the other button raises
			// that button's handler, which does nothing because its button is now unchecked.
			if (radioCurrencyBase.Checked) {
				radioCurrencyNational.Checked = false;
				SetRateState();
			}
		}

		/// <summary>
		/// Изменилось состояние radio-buttonа национальной валюты
		/// </summary>
		/// <remarks>
		/// Если выбрана национальная валюта, то сбрасывает значение radioCurrencyBase.
		/// Изменение состояния поля курса, в зависимости от состояния radio-buttonов
		/// </remarks>
		/// <param name="sender">Control, из которго вызвано событие</param>
		/// <param name="e">Параметры события</param>
		private void radioCurrencyNational_CheckedChanged(object sender, EventArgs e) {
			if (radioCurrencyNational.Checked) {
				radioCurrencyBase.Checked = false;
				SetRateState();
			}
		}

		#endregion

		#endregion

		#region === Public ===

		/// <summary>
		/// Получение/установка выбранной для расчетов валюты
		/// </summary>
		/// <value>1 - валюта национальная, 0 - базовая</value>
		public int CurrencySelector {
			// Every state where the base button is unchecked reads as 1, including the state where
			// neither button is checked.
			get { return radioCurrencyBase.Checked ? 0 : 1; }
			set {
				// Values other than 0 and 1 are ignored and leave the current selection unchanged.
				switch (value) {
					case 0: radioCurrencyBase.Checked = true;
						break;
					case 1: radioCurrencyNational.Checked = true;
						break;
				}
			}
		}

		/// <summary>
		/// Получение/установка значения курса для выбранной валюты
		/// </summary>
		/// <value>Значение типа decimal</value>
		public object CurrencyRate {
			// The value may be DBNull, because the editor is set to allow it as its null value.
			get { return numericRate.Value; }
			set { numericRate.Value = value; }
		}
		#endregion

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(CurrencySelectorWithRate));
			groupCurrency = new GroupBoxEx();
			radioCurrencyBase = new RadioButtonEx();
			radioCurrencyNational = new RadioButtonEx();
			groupRate = new GroupBoxEx();
			numericRate = new NumericEditEx();
			((ISupportInitialize)groupCurrency).BeginInit();
			groupCurrency.SuspendLayout();
			((ISupportInitialize)groupRate).BeginInit();
			groupRate.SuspendLayout();
			SuspendLayout();
			// 
			// groupCurrency
			// 
			resources.ApplyResources(groupCurrency, "groupCurrency");
			groupCurrency.Controls.Add(radioCurrencyBase);
			groupCurrency.Controls.Add(radioCurrencyNational);
			groupCurrency.Name = "groupCurrency";
			// 
			// radioCurrencyBase
			// 
			resources.ApplyResources(radioCurrencyBase, "radioCurrencyBase");
			radioCurrencyBase.Name = "radioCurrencyBase";
			radioCurrencyBase.UseVisualStyleBackColor = true;
			radioCurrencyBase.CheckedChanged += new EventHandler(radioCurrencyBase_CheckedChanged);
			// 
			// radioCurrencyNational
			// 
			resources.ApplyResources(radioCurrencyNational, "radioCurrencyNational");
			radioCurrencyNational.Checked = true;
			radioCurrencyNational.Name = "radioCurrencyNational";
			radioCurrencyNational.TabStop = true;
			radioCurrencyNational.UseVisualStyleBackColor = true;
			radioCurrencyNational.CheckedChanged += new EventHandler(radioCurrencyNational_CheckedChanged);
			// 
			// groupRate
			// 
			resources.ApplyResources(groupRate, "groupRate");
			groupRate.Controls.Add(numericRate);
			groupRate.Name = "groupRate";
			// 
			// numericRate
			// 
			numericRate.AllowNegative = false;
			numericRate.AllowParentheses = TriState.True;
			numericRate.ButtonEnabled = false;
			numericRate.DecimalDigits = 2;
			numericRate.IsNull = false;
			resources.ApplyResources(numericRate, "numericRate");
			numericRate.Name = "numericRate";
			numericRate.NullBehavior = NumericEditNullBehavior.AllowDBNull;
			numericRate.Size = new Size(195, 20);
			numericRate.Location = new Point(8, 24);
			// 
			// CurrencySelectorWithRate
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.None;
			Controls.Add(groupRate);
			Controls.Add(groupCurrency);
			Name = "CurrencySelectorWithRate";
			((ISupportInitialize)groupCurrency).EndInit();
			groupCurrency.ResumeLayout(false);
			groupCurrency.PerformLayout();
			((ISupportInitialize)groupRate).EndInit();
			groupRate.ResumeLayout(false);
			groupRate.PerformLayout();
			ResumeLayout(false);
		}
	}
}
