namespace Garrotro.ProjectMate.MspIntegration.Properties
{
	/// <summary>
	/// Strongly typed access to Resources.resx.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new global::System.Resources.ResourceManager("Garrotro.ProjectMate.MspIntegration.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string CurrencySumbolBad
		{
			get { return ResourceManager.GetString("CurrencySumbolBad", resourceCulture); }
		}

		internal static string PjmPreparingData
		{
			get { return ResourceManager.GetString("PjmPreparingData", resourceCulture); }
		}

		internal static string PjmUpdateData
		{
			get { return ResourceManager.GetString("PjmUpdateData", resourceCulture); }
		}
	}
}
