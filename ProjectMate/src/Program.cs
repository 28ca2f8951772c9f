using System;
using System.Windows.Forms;
using Garrotro.Adf;

namespace Garrotro.ProjectMate
{
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			App.Start(args);
		}
	}
}
