namespace Garrotro.Adf
{
	/// <summary>
	/// Provides information about, and means to manage, a license.
	/// </summary>
	public class AdfRuntimeLicense : System.ComponentModel.License
	{
		public AdfRuntimeLicense()
		{
		}

		public override string LicenseKey
		{
			get
			{
				// No key is issued; callers must handle a null key.
				return null;
			}
		}

		public override void Dispose()
		{
		}

	}
}
