// Stand-in for ClickOnce activation: runs the application (first argument) in this AppDomain with the activation
// arguments a ClickOnce start gives, whose application identity's code base is the deployment manifest's address
// (second argument). Mono neither parses the code base from the identity's name nor carries activation arguments
// into a new AppDomain, so both are set on this domain's own setup.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Hosting;

namespace ClickOnce
{
    public static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            Activate(args[1]);
            return AppDomain.CurrentDomain.ExecuteAssembly(Path.GetFullPath(args[0]));
        }

        // A null address takes the activation arguments away again.
        public static void Activate(string deploymentUrl)
        {
            ActivationArguments arguments = null;
            if (deploymentUrl != null)
            {
                ApplicationIdentity identity = new ApplicationIdentity(deploymentUrl + "#" + Path.GetFileName(new Uri(deploymentUrl).AbsolutePath));
                typeof(ApplicationIdentity).GetField("_codeBase", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(identity, deploymentUrl);
                arguments = new ActivationArguments(identity);
            }
            AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetMethod("getSetup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(AppDomain.CurrentDomain, null);
            setup.ActivationArguments = arguments;
        }
    }
}
