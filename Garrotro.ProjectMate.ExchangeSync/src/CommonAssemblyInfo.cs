using System.Reflection;
    

[assembly: AssemblyVersion("10.0.*")]
