// Stand-in for Outlook's automation: Outlook itself can't run here. Its mail store is a folder on
// disk named by the environment variable OUTLOOK_STORE: each folder in it is a top-level folder of
// the store, each folder below that a subfolder, each file named *.eml a MailItem and any other
// file an item of another kind. Folders and items come in ordinal order of their names.
using System;
using System.Collections;
using System.Globalization;
using System.IO;

namespace Outlook
{
	/// <summary>
	/// The Outlook application.
	/// </summary>
	public class ApplicationClass
	{
		private bool bQuit = false;

		/// <summary>
		/// Gets the namespace of the given type; throws once Outlook has quit.
		/// </summary>
		public NameSpace GetNamespace(string strType)
		{
			if (bQuit)
				throw new InvalidOperationException("Outlook has quit.");
			return new NameSpace();
		}

		/// <summary>
		/// Quits Outlook.
		/// </summary>
		public void Quit()
		{
			bQuit = true;
		}
	}

	/// <summary>
	/// The MAPI namespace: the store's folders once logged on.
	/// </summary>
	public class NameSpace
	{
		private Folders folders = null;

		/// <summary>
		/// Gets the top-level folders of the store.
		/// </summary>
		public Folders Folders
		{
			get
			{
				return folders;
			}
		}

		/// <summary>
		/// Logs on: reads the store afresh from disk.
		/// </summary>
		public void Logon(string strProfile, string strPassword, bool bShowDialog, bool bNewSession)
		{
			folders = new Folders(Environment.GetEnvironmentVariable("OUTLOOK_STORE"));
		}

		/// <summary>
		/// Logs off: Folders is null again, but folders already taken from it stay usable.
		/// </summary>
		public void Logoff()
		{
			folders = null;
		}
	}

	/// <summary>
	/// The folders in a directory, 1-based.
	/// </summary>
	public class Folders
	{
		private ArrayList alFolders = new ArrayList();

		/// <summary>
		/// Reads the folders in the given directory.
		/// </summary>
		public Folders(string strPath)
		{
			string[] astrFolders = Directory.GetDirectories(strPath);
			Array.Sort(astrFolders, StringComparer.Ordinal);
			foreach (string strFolder in astrFolders)
				alFolders.Add(new MAPIFolder(strFolder));
		}

		/// <summary>
		/// Gets the number of folders.
		/// </summary>
		public int Count
		{
			get
			{
				return alFolders.Count;
			}
		}

		/// <summary>
		/// Gets the folder at the given 1-based index.
		/// </summary>
		public MAPIFolder this[int nIndex]
		{
			get
			{
				return (MAPIFolder) alFolders[nIndex - 1];
			}
		}
	}

	/// <summary>
	/// A folder of the store: a directory.
	/// </summary>
	public class MAPIFolder
	{
		private string strName;

		private Folders folders;

		private Items items;

		/// <summary>
		/// Reads the folder in the given directory, with its subfolders and items.
		/// </summary>
		public MAPIFolder(string strPath)
		{
			strName = Path.GetFileName(strPath);
			folders = new Folders(strPath);
			items = new Items(strPath);
		}

		/// <summary>
		/// Gets the folder's name.
		/// </summary>
		public string Name
		{
			get
			{
				return strName;
			}
		}

		/// <summary>
		/// Gets the subfolders.
		/// </summary>
		public Folders Folders
		{
			get
			{
				return folders;
			}
		}

		/// <summary>
		/// Gets the items.
		/// </summary>
		public Items Items
		{
			get
			{
				return items;
			}
		}
	}

	/// <summary>
	/// The items of a folder, 1-based: a MailItem for each *.eml file, the file's path for any
	/// other.
	/// </summary>
	public class Items
	{
		private ArrayList alItems = new ArrayList();

		/// <summary>
		/// Reads the items in the given directory.
		/// </summary>
		public Items(string strPath)
		{
			string[] astrFiles = Directory.GetFiles(strPath);
			Array.Sort(astrFiles, StringComparer.Ordinal);
			foreach (string strFile in astrFiles)
			{
				if (Path.GetExtension(strFile) == ".eml")
					alItems.Add(new MailItem(strFile));
				else
					alItems.Add(strFile);
			}
		}

		/// <summary>
		/// Gets the number of items.
		/// </summary>
		public int Count
		{
			get
			{
				return alItems.Count;
			}
		}

		/// <summary>
		/// Gets the item at the given 1-based index.
		/// </summary>
		public object this[int nIndex]
		{
			get
			{
				return alItems[nIndex - 1];
			}
		}
	}

	/// <summary>
	/// A mail: the header lines "Name: value" of its .eml file, up to the first empty line.
	/// </summary>
	public class MailItem
	{
		private string strSenderName = "";

		private string strTo = "";

		private string strSubject = "";

		private DateTime dtSentOn;

		private DateTime dtReceivedTime;

		private bool bUnRead = false;

		/// <summary>
		/// Reads the mail from the given .eml file; a missing line leaves its field at the default.
		/// </summary>
		public MailItem(string strPath)
		{
			foreach (string strLine in File.ReadAllLines(strPath))
			{
				if (strLine.Length == 0)
					break;
				int nColon = strLine.IndexOf(':');
				if (nColon == -1)
					continue;
				string strValue = strLine.Substring(nColon + 1).Trim();
				switch (strLine.Substring(0, nColon))
				{
					case "SenderName":
						strSenderName = strValue;
						break;
					case "To":
						strTo = strValue;
						break;
					case "Subject":
						strSubject = strValue;
						break;
					case "SentOn":
						dtSentOn = DateTime.ParseExact(strValue, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
						break;
					case "ReceivedTime":
						dtReceivedTime = DateTime.ParseExact(strValue, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
						break;
					case "UnRead":
						bUnRead = strValue == "true";
						break;
				}
			}
		}

		/// <summary>
		/// Gets the sender's name.
		/// </summary>
		public string SenderName
		{
			get
			{
				return strSenderName;
			}
		}

		/// <summary>
		/// Gets the recipients, separated by ';'.
		/// </summary>
		public string To
		{
			get
			{
				return strTo;
			}
		}

		/// <summary>
		/// Gets the subject.
		/// </summary>
		public string Subject
		{
			get
			{
				return strSubject;
			}
		}

		/// <summary>
		/// Gets when the mail was sent.
		/// </summary>
		public DateTime SentOn
		{
			get
			{
				return dtSentOn;
			}
		}

		/// <summary>
		/// Gets when the mail was received.
		/// </summary>
		public DateTime ReceivedTime
		{
			get
			{
				return dtReceivedTime;
			}
		}

		/// <summary>
		/// Gets whether the mail is unread.
		/// </summary>
		public bool UnRead
		{
			get
			{
				return bUnRead;
			}
		}
	}
}
