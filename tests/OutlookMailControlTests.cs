/*
 * Runs OutlookMailControl in a window, as the example's Main does, on a store written to a
 * temporary folder. xUnit makes a new instance for each test, so the constructor builds a fresh
 * store and component, and Dispose closes the component and deletes the store. The tests check the
 * folder links and the height, the Refresh menu, opening a folder's window, and the theme colour.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The tests share the OUTLOOK_STORE variable and the windowing system, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuaviLor.Dashboard.OutlookMail.Tests
{
	/// <summary>
	/// The component in a window, as the example joins it, on a store in a temporary folder.
	/// </summary>
	public class OutlookMailControlTests : IDisposable
	{
		/// <summary>
		/// A random name gives each test its own store.
		/// </summary>
		private string strStore = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		private Form form = new Form();

		private OutlookMailControl control = new OutlookMailControl();

		public OutlookMailControlTests()
		{
			// Contacts holds no .eml file, and the expected links leave it out. Inbox, its
			// subfolder Sub and Sent each hold one mail.
			WriteFile(strStore, "Top/Contacts/Anna.vcf", "");
			WriteFile(strStore, "Top/Inbox/1.eml", "Subject: Hi");
			WriteFile(strStore, "Top/Inbox/Sub/1.eml", "Subject: Hi");
			WriteFile(strStore, "Top/Sent/1.eml", "Subject: Hi");
			Environment.SetEnvironmentVariable("OUTLOOK_STORE", strStore);

			control.Dock = DockStyle.Top;
			form.Controls.Add(control);
			control.InitializeControl();
		}

		public void Dispose()
		{
			control.ClosingComponent();
			form.Dispose();
			Directory.Delete(strStore, true);
		}

		/// <summary>
		/// Writes a file of a store, with the folders it lies in.
		/// </summary>
		internal static void WriteFile(string strStore, string strFile, string strText)
		{
			string strPath = Path.Combine(strStore, strFile);
			Directory.CreateDirectory(Path.GetDirectoryName(strPath));
			File.WriteAllText(strPath, strText);
		}

		private string[] LinkTexts()
		{
			ArrayList alTexts = new ArrayList();
			foreach (LinkLabel lnkFolder in control.Controls)
				alTexts.Add(lnkFolder.Text);
			return (string[]) alTexts.ToArray(typeof(string));
		}

		[Fact]
		public void ListsFoldersHoldingMailSubfoldersFirst()
		{
			// Sub, which lies inside Inbox, comes before Inbox. The height for three links is 21 +
			// 16 × 3 + 4 = 73.
			Assert.Equal(new string[] { "Sub", "Inbox", "Sent" }, LinkTexts());
			Assert.Equal(21 + 16 * 3 + 4, control.Height);
		}

		[Fact]
		public void RefreshShowsFolderAddedOnDisk()
		{
			// The first item of the component menu is Refresh. Clicking it rereads the disk, so
			// New appears between Inbox and Sent in ordinal order.
			MenuItem mnuRefresh = control.ContextMenu.MenuItems[0];
			Assert.Equal("Refresh", mnuRefresh.Text);

			WriteFile(strStore, "Top/New/1.eml", "Subject: Hi");
			mnuRefresh.PerformClick();

			Assert.Equal(new string[] { "Sub", "Inbox", "New", "Sent" }, LinkTexts());
		}

		[Fact]
		public void FolderLinkOpensItsWindowAndFreesItOnClose()
		{
			FolderForm folderForm = null;
			// The Invoke below only returns once the folder window is closed. This timer ticks
			// while that window is open, takes it as the last open form and closes it, so
			// folderForm is set by the time the asserts run.
			Timer tmrClose = new Timer();
			tmrClose.Tick += delegate
			{
				tmrClose.Stop();
				folderForm = (FolderForm) Application.OpenForms[Application.OpenForms.Count - 1];
				folderForm.Close();
			};
			tmrClose.Start();

			// The order Sub, Inbox, Sent puts Inbox at index 1.
			LinkLabel lnkInbox = (LinkLabel) control.Controls[1];
			// OnLinkClicked is protected, so reflection raises the click.
			typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lnkInbox, new object[] { new LinkLabelLinkClickedEventArgs(lnkInbox.Links[0]) });

			Assert.Equal("Inbox", folderForm.Text);
			Assert.True(folderForm.IsDisposed);
		}

		[Fact]
		public void ThemeColourGoesToEveryLink()
		{
			// CheckThemeElements reads ForeColor as the text colour, and every link is expected to
			// take it as its LinkColor.
			control.ForeColor = Color.Red;
			control.CheckThemeElements();

			foreach (LinkLabel lnkFolder in control.Controls)
				Assert.Equal(Color.Red, lnkFolder.LinkColor);
		}
	}
}
