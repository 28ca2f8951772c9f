using System;
using Garrotro.Adf.CommandBars;

namespace Garrotro.Adf
{
	/// <summary>
	/// An add-in loaded by the extension manager: initialized and restored on load, told of every
	/// command the application executes, saved on close.
	/// </summary>
	public interface IApplicationExtension : IDisposable
	{
		void Initialize();
		void Deserialize();
		void Serialize();
		void OnCommandExecuted(CommandEventArgs e);
	}
}
