namespace Garrotro.Adf.Admin.Properties
{
	using System.Globalization;
	using System.Resources;

	/// <summary>
	/// Strongly typed access to the resources of Garrotro.Adf.Admin (Resources.resx).
	/// </summary>
	internal class Resources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("Garrotro.Adf.Admin.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string ClearUserRegistrationQuestion
		{
			get { return ResourceManager.GetString("ClearUserRegistrationQuestion", resourceCulture); }
		}

		internal static string InvalidProductKey
		{
			get { return ResourceManager.GetString("InvalidProductKey", resourceCulture); }
		}

		internal static string NewKey_Activation
		{
			get { return ResourceManager.GetString("NewKey_Activation", resourceCulture); }
		}

		internal static string OldKey_Activation
		{
			get { return ResourceManager.GetString("OldKey_Activation", resourceCulture); }
		}
	}
}
