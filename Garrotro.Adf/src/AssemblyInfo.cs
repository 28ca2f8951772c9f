using System.Reflection;

[assembly: AssemblyTitle("Garrotro.Adf"), AssemblyCompany("Garrotro")]

[assembly: AssemblyVersion("3.0.3656.0")]
