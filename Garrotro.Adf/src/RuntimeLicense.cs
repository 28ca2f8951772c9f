using System;
using System.ComponentModel;
using Garrotro.Adf.ProductKeyGenerator;

namespace Garrotro.Adf
{
	/// <summary>
	/// The licence of an activated (or trial) installation: its serial number and the date the
	/// product was installed.
	/// </summary>
	public class RuntimeLicense : License
	{
		private readonly SerialNumber serialNumber;
		private readonly DateTime installDate;

		public RuntimeLicense(SerialNumber serialNumber, DateTime installDate)
		{
			this.serialNumber = serialNumber;
			this.installDate = installDate;
		}

		public SerialNumber SerialNumber
		{
			get { return serialNumber; }
		}

		public DateTime InstallDate
		{
			get { return installDate; }
		}

		public override string LicenseKey
		{
			get { return serialNumber.ToString(); }
		}

		public override void Dispose()
		{
		}
	}
}
