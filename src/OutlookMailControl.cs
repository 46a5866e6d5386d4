using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;

using QuaviLor.Dashboard.Components;
using QuaviLor.Dashboard.Components.Attributes;
using Outlook;

namespace QuaviLor.Dashboard.OutlookMail
{
	/// <summary>
	/// Outlook mail folder component.
	/// </summary>
	[ComponentTitle("Outlook Mail")]
	[ComponentIcon("outlook.ico")]
	[InitialHeight(50)]
	public class OutlookMailControl : ComponentControl
	{
		#region Variables

		private LinkLabel[] lnkFolders;

		private Bitmap bmpFolder = new Bitmap (Assembly.GetExecutingAssembly().GetManifestResourceStream("QuaviLor.Dashboard.OutlookMail.Images.defaultfolder.gif"));

		private ArrayList alFolders = new ArrayList();

		/// <summary>
		/// A single Outlook application object lives as long as the control and is quit in
		/// ClosingComponent.
		/// </summary>
		private ApplicationClass application = new ApplicationClass();

		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructor, Dispose

		/// <summary>
		/// Initializes a new instance of the OutlookMailControl class.
		/// </summary>
		public OutlookMailControl() 
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (lnkFolders != null)
				{
					foreach (LinkLabel lnkFolder in lnkFolders)
					{
						// Handlers are detached before disposing so no link still points back at
						// this control.
						lnkFolder.LinkClicked -= new LinkLabelLinkClickedEventHandler(OutlookMailControl_LinkClicked);
						lnkFolder.Dispose();
					}
				}
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Functions
		/// <summary>
		/// Initializes the OutlookMailControl.
		/// </summary>
		public override void InitializeControl()
		{
			base.InitializeControl();
			InitializeMailFolders();
		}

		/// <summary>
		/// Overrides the <see cref="CheckThemeElements"/> method to check additional theme elements.
		/// </summary>
		public override void CheckThemeElements()
		{
			base.CheckThemeElements();
			if (lnkFolders != null)
			{
				foreach (LinkLabel lnkFolder in lnkFolders)
					lnkFolder.LinkColor = v2colTextColor;
			}
		}

		/// <summary>
		/// Overrides the ClosingComponent method. Closes Outlook.
		/// </summary>
		public override void ClosingComponent()
		{
			base.ClosingComponent ();
			// Quits Outlook so the automation instance does not outlive the component.
			application.Quit();
		}

		/// <summary>
		/// Creates a complete new component menu.
		/// </summary>
		public override void CreateComponentMenu ()
		{
			base.CreateComponentMenu ();
			// Index 0 puts Refresh at the top of the component menu.
			thisComponentMenu.MenuItems.Add(0, new MenuItem ("Refresh", new EventHandler (RefreshClick)));
		}

		#endregion

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "OutlookMailControl";
			this.Paint += new PaintEventHandler(OutlookMailControl_Paint);
		}

		/// <summary>
		/// Initializes the outlook mail folders.
		/// </summary>
		private void InitializeMailFolders ()
		{
			//Dispose old mail folders, if any
			if (lnkFolders != null)
			{
				foreach (LinkLabel lnkFolder in lnkFolders)
				{
					lnkFolder.LinkClicked -= new LinkLabelLinkClickedEventHandler(OutlookMailControl_LinkClicked);
					lnkFolder.Hide();
					lnkFolder.Dispose();
				}
			}
			
			//Garbage collect manually, because component may have been inactive for a while now
			GC.Collect();

			//Log on to mapi
			NameSpace nameSpace = application.GetNamespace("MAPI");
			// Empty profile and password with no dialog log on using the default profile.
			nameSpace.Logon ("", "", false, false);

			Outlook.Folders folders = nameSpace.Folders;
			alFolders.Clear();
			// Outlook collections are 1-based, so the loop runs from 1 through Count.
			for (int nFolder = 1; nFolder <= folders.Count; nFolder++)
				InitializeSingleFolder (folders[nFolder]);

			// Links start at 21 pixels, below the title area, and each takes 16 pixels; the Paint
			// handler draws the folder icons at the same positions.
			int nPos = 21;
			lnkFolders = new LinkLabel[alFolders.Count];
			for (int nFolder = 0; nFolder < alFolders.Count; nFolder++)
			{
				lnkFolders[nFolder] = new LinkLabel ();
				lnkFolders[nFolder].Text = ((Outlook.MAPIFolder)alFolders[nFolder]).Name;
				lnkFolders[nFolder].Parent = this;
				lnkFolders[nFolder].Top = nPos;
				lnkFolders[nFolder].Left = 26;
				lnkFolders[nFolder].Width = Width - 31;
				lnkFolders[nFolder].Height = 16;
				lnkFolders[nFolder].LinkColor = v2colTextColor;
				lnkFolders[nFolder].BackColor = Color.Transparent;

				lnkFolders[nFolder].LinkClicked += new LinkLabelLinkClickedEventHandler(OutlookMailControl_LinkClicked);

				lnkFolders[nFolder].Tag = alFolders[nFolder];
				lnkFolders[nFolder].Show();

				nPos += 16;
			}

			//Resize control to fit heights
			ResizeComponentToNoAnim (nPos + 4);

			// Logoff happens only after all folder names have been read into the links.
			nameSpace.Logoff();
		}

		/// <summary>
		/// Iterates through all subfolders of a mailfolder to find out if this folder has to be shown.
		/// </summary>
		/// <param name="folder">The folder to start from.</param>
		private void InitializeSingleFolder (MAPIFolder folder)
		{
			// Subfolders are visited first, so children are listed before their parent.
			for (int nFolder = 1; nFolder <= folder.Folders.Count; nFolder++)
				InitializeSingleFolder (folder.Folders[nFolder]);
			
			//Check for anything but the 'general' contacts folder which does not contain mails
			bool bHasMailItems = false;
			// A folder is listed once any item is a MailItem; the scan stops at the first one
			// found.
			for (int nItem = 1; nItem <= folder.Items.Count; nItem++)
				if (folder.Items[nItem] is Outlook.MailItem)
				{
					bHasMailItems = true;
					break;
				}

			// IndexOf keeps a folder from being added twice.
			if (bHasMailItems && alFolders.IndexOf(folder) == -1)
				alFolders.Add(folder);
		}

		#region Eventhandlers

		/// <summary>
		/// Paints the additional graphics in this module.
		/// </summary>
		/// <param name="sender">OutlookMailControl</param>
		/// <param name="e">PaintEventArgs</param>
		private void OutlookMailControl_Paint(object sender, PaintEventArgs e)
		{
			if (lnkFolders == null)
				return;

			//Paint icons
			for (int nIcons = 0; nIcons < lnkFolders.Length; nIcons++)
				e.Graphics.DrawImage(bmpFolder,new Rectangle(5,21+(16 * nIcons), 16, 16), 0,0,16,16, GraphicsUnit.Pixel);
		}

		/// <summary>
		/// Opens an Outlook folder when its link label is clicked.
		/// </summary>
		/// <param name="sender">LinkLabel</param>
		/// <param name="e">LinkLabelLinkClickedEventArgs</param>
		private void OutlookMailControl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) 
		{
			FolderForm form = new FolderForm ();
			form.Folder = (Outlook.MAPIFolder) ((LinkLabel)sender).Tag;
			// The dialog is modal, so the dashboard waits until the folder window is closed, and
			// then frees it.
			form.ShowDialog ();
			form.Dispose ();
		}
		#endregion

		#region Contextmenu Eventhandlers
		private void RefreshClick(object sender, EventArgs e)
		{
			InitializeMailFolders();
		}
		#endregion
	}
}
