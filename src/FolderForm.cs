using System;
using System.Windows.Forms;

using QuaviLor.Email.Core;
using QuaviLor.Dashboard.OutlookMail.MailListBox;
using Outlook;

namespace QuaviLor.Dashboard.OutlookMail
{
	/// <summary>
	/// Window listing the mails of one Outlook folder.
	/// </summary>
	public class FolderForm : Form
	{
		#region Variables

		private MAPIFolder folder = null;

		private MailListBox.MailListBox lstMails;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the Outlook folder whose mails are listed.
		/// </summary>
		public MAPIFolder Folder
		{
			get
			{
				return folder;
			}
			set
			{
				folder = value;
			}
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the FolderForm class.
		/// </summary>
		public FolderForm()
		{
			InitializeComponent();
		}

		#endregion

		/// <summary>
		/// Builds the window: one MailListBox filling it.
		/// </summary>
		private void InitializeComponent()
		{
			this.lstMails = new MailListBox.MailListBox();
			this.lstMails.Dock = DockStyle.Fill;
			this.Controls.Add(this.lstMails);
			this.Name = "FolderForm";
			this.Load += new EventHandler(FolderForm_Load);
		}

		#region Eventhandlers

		/// <summary>
		/// Captions the window with the folder's name and lists the folder's mails.
		/// </summary>
		/// <param name="sender">FolderForm</param>
		/// <param name="e">EventArgs</param>
		private void FolderForm_Load(object sender, EventArgs e)
		{
			Text = folder.Name;

			// Outlook collections are 1-based; items that are no mail are left out.
			for (int nItem = 1; nItem <= folder.Items.Count; nItem++)
			{
				MailItem mail = folder.Items[nItem] as MailItem;
				if (mail == null)
					continue;

				MailMessage message = new MailMessage();
				message.From = mail.SenderName;
				if (mail.To != "")
				{
					message.ToList = mail.To.Split(';');
					for (int nTo = 0; nTo < message.ToList.Length; nTo++)
						message.ToList[nTo] = message.ToList[nTo].Trim();
				}
				message.Subject = mail.Subject;
				message.Received = mail.ReceivedTime;
				message.Sent = mail.SentOn;

				MailListBoxItem item = new MailListBoxItem(message, false);
				item.Highlight = mail.UnRead;
				lstMails.AddItem(item);
			}
		}

		#endregion
	}
}
