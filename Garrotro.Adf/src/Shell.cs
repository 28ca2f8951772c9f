using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace Garrotro.Adf
{
	/// <summary>
	/// Opens files with the programs registered for them, keeps the temporary files of the
	/// session, creates shortcut files and reaches Word and Excel through automation when they
	/// are installed.
	/// </summary>
	public static class Shell
	{
		private static readonly List<string> temporaryFiles = new List<string>();

		public static void Execute(string path)
		{
			ProcessStartInfo info = new ProcessStartInfo(path);
			info.UseShellExecute = true;
			Process.Start(info);
		}

		public static void OpenExcelDocument(string path)
		{
			Execute(path);
		}

		public static void OpenWordDocument(string path)
		{
			Execute(path);
		}

		/// <summary>
		/// A path in the temporary folder named after the given text; the file is removed when the
		/// application closes.
		/// </summary>
		public static string GetTempFileName(string name, string extension)
		{
			string path = Path.Combine(Path.GetTempPath(), Utils.GetValidFileName(name) + "." + extension);
			AppendTemporaryFile(path);
			return path;
		}

		public static void AppendTemporaryFile(string path)
		{
			lock (temporaryFiles)
			{
				if (!temporaryFiles.Contains(path))
					temporaryFiles.Add(path);
			}
		}

		/// <summary>
		/// Files still open in another program stay in the list for the next call.
		/// </summary>
		public static void RemoveTemporaryFiles()
		{
			lock (temporaryFiles)
			{
				for (int i = temporaryFiles.Count - 1; i >= 0; i--)
				{
					try
					{
						File.Delete(temporaryFiles[i]);
						temporaryFiles.RemoveAt(i);
					}
					catch (IOException)
					{
					}
					catch (UnauthorizedAccessException)
					{
					}
				}
			}
		}

		/// <summary>
		/// Writes an Internet shortcut (.url) to the file into the temporary folder.
		/// </summary>
		public static string CreateTempShortcut(string path)
		{
			string shortcut = Path.Combine(Path.GetTempPath(), Path.GetFileName(path) + ".url");
			File.WriteAllText(shortcut, "[InternetShortcut]\r\nURL=" + new Uri(Path.GetFullPath(path)).AbsoluteUri + "\r\n");
			return shortcut;
		}

		public static void DeleteTempShortcut(string path)
		{
			File.Delete(path);
		}

		public static bool IsExcelInstalled()
		{
			return Type.GetTypeFromProgID("Excel.Application") != null;
		}

		/// <summary>
		/// Word's AutoCorrect list (name to replacement); empty when Word is not installed.
		/// </summary>
		public static SortedList GetAutoCorrectEntries()
		{
			SortedList result = new SortedList();
			object word = CreateWord();
			if (word == null)
				return result;
			try
			{
				object autoCorrect = Get(word, "AutoCorrect");
				object entries = Get(autoCorrect, "Entries");
				int count = (int)Get(entries, "Count");
				for (int i = 1; i <= count; i++)
				{
					object entry = Invoke(entries, "Item", i);
					result[(string)Get(entry, "Name")] = (string)Get(entry, "Value");
				}
			}
			finally
			{
				Invoke(word, "Quit", false);
			}
			return result;
		}

		/// <summary>
		/// Opens the document in Word, updates its fields and saves it; nothing happens when Word is
		/// not installed.
		/// </summary>
		public static void WordDocumentUpdateFields(string path)
		{
			object word = CreateWord();
			if (word == null)
				return;
			try
			{
				object document = Invoke(Get(word, "Documents"), "Open", path);
				Invoke(Get(document, "Fields"), "Update");
				Invoke(document, "Close", true);
			}
			finally
			{
				Invoke(word, "Quit", false);
			}
		}

		private static object CreateWord()
		{
			Type type = Type.GetTypeFromProgID("Word.Application");
			return type == null ? null : Activator.CreateInstance(type);
		}

		private static object Get(object target, string name)
		{
			return target.GetType().InvokeMember(name, BindingFlags.GetProperty, null, target, null);
		}

		private static object Invoke(object target, string name, params object[] args)
		{
			return target.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, target, args);
		}

		/// <summary>
		/// The icon the system shows for files of a type.
		/// </summary>
		public static class ShellIcon
		{
			public static Icon GetShellIcon(string extension, IconSize size)
			{
				string path = Path.Combine(Path.GetTempPath(), "shellicon" + extension);
				File.WriteAllBytes(path, new byte[0]);
				try
				{
					Icon icon = Icon.ExtractAssociatedIcon(path);
					return size == IconSize.Small ? new Icon(icon, 16, 16) : new Icon(icon, 32, 32);
				}
				finally
				{
					File.Delete(path);
				}
			}
		}
	}
}
