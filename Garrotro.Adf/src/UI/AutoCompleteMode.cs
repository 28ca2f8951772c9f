namespace Garrotro.Adf.UI {
	/// <summary>
	/// Where the <see cref="AutoComplete"/> extender takes its suggestions from; Auto keeps the
	/// entries the user typed in an IAutoCompleteStorage.
	/// </summary>
	public enum AutoCompleteMode {
		Default,
		FileSystem,
		UrlAll,
		UrlHistory,
		UrlMru,
		CustomList,
		Auto
	}
}
