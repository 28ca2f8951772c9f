// Stand-in for Crystal Reports (CrystalDecisions.Shared assembly), written from the project's callers.
namespace CrystalDecisions.Shared
{
	public class DiskFileDestinationOptions
	{
		public string DiskFileName { get; set; }
	}
}
