// Stand-in for the Outlook host (the COM server of ProgID Outlook.Application), written from the project's late-bound
// callers: the MAPI namespace's PickFolder answers the contacts folder, a folder of files (the environment variable
// OUTLOOK_CONTACTS, else ~/Outlook/Contacts), or null (a cancelled pick) when there is none. Each *.contact file
// there is a contact: lines Property=Value with Outlook's property names.
using System;
using System.IO;

namespace Outlook
{
	public class Application
	{
		public NameSpace GetNamespace(string type)
		{
			return new NameSpace();
		}
	}

	public class NameSpace
	{
		public MAPIFolder PickFolder()
		{
			string path = Environment.GetEnvironmentVariable("OUTLOOK_CONTACTS")
				?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Outlook", "Contacts");
			return Directory.Exists(path) ? new MAPIFolder(path) : null;
		}
	}

	public class MAPIFolder
	{
		private readonly string path;

		public MAPIFolder(string path)
		{
			this.path = path;
		}

		public string Name
		{
			get { return Path.GetFileName(path.TrimEnd(Path.DirectorySeparatorChar)); }
		}

		/// <summary>2: a folder of contact items.</summary>
		public int DefaultItemType
		{
			get { return 2; }
		}

		public Items Items
		{
			get
			{
				string[] files = Directory.GetFiles(path, "*.contact");
				Array.Sort(files, StringComparer.Ordinal);
				return new Items(files);
			}
		}
	}

	public class Items
	{
		private readonly string[] files;

		public Items(string[] files)
		{
			this.files = files;
		}

		public int Count
		{
			get { return files.Length; }
		}

		/// <summary>The item at a 1-based index.</summary>
		public ContactItem Item(int index)
		{
			return new ContactItem(files[index - 1]);
		}
	}
}
