namespace Garrotro.Adf
{
	/// <summary>
	/// The kind of action a command performs; menus group and order commands by it.
	/// </summary>
	public enum CommandVerb
	{
		None,
		New,
		Create,
		InsertNew,
		Open,
		Edit,
		ChangeState,
		Execute,
		Server,
		AttachFile,
		ShowReport,
		SmallSet
	}
}
