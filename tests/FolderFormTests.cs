/*
 * Builds a store in a temporary folder with one folder, Box, holding two mails and one file of
 * another kind. It logs on through the Outlook namespace and checks that a shown FolderForm lists
 * only the mails, in file-name order, with sender, subject and unread highlight.
 */
using System;
using System.IO;
using Xunit;

using Outlook;

namespace QuaviLor.Dashboard.OutlookMail.Tests
{
	public class FolderFormTests
	{
		[Fact]
		public void ListsTheFoldersMailsInOrder()
		{
			string strStore = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			OutlookMailControlTests.WriteFile(strStore, "Box/a.eml", "SenderName: Anna\nSubject: Hi\nUnRead: true\n");
			OutlookMailControlTests.WriteFile(strStore, "Box/b.eml", "SenderName: Lea\nSubject: Lunch\n");
			// Only .eml files become MailItems, so FolderForm_Load skips this one and the list
			// holds two items.
			OutlookMailControlTests.WriteFile(strStore, "Box/c.vcf", "FN:Tom");
			Environment.SetEnvironmentVariable("OUTLOOK_STORE", strStore);
			NameSpace nameSpace = new ApplicationClass().GetNamespace("MAPI");
			nameSpace.Logon("", "", false, false);

			FolderForm form = new FolderForm();
			form.Folder = nameSpace.Folders[1];
			// Load runs on Show. The folder still works after Logoff, which only drops the
			// namespace's own reference.
			nameSpace.Logoff();
			form.Show();

			MailListBox.MailListBox lstMails = (MailListBox.MailListBox) form.Controls[0];
			Assert.Equal("Box", form.Text);
			Assert.Equal(2, lstMails.Items.Count);
			Assert.Equal("Anna", lstMails.GetItem(0).Text);
			Assert.Equal("Hi", lstMails.GetItem(0).SubText);
			Assert.True(lstMails.GetItem(0).Highlight);
			Assert.Equal("Lea", lstMails.GetItem(1).Text);
			Assert.Equal("Lunch", lstMails.GetItem(1).SubText);
			Assert.False(lstMails.GetItem(1).Highlight);

			form.Close();
			Directory.Delete(strStore, true);
		}
	}
}
