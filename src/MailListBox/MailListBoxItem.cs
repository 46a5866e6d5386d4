using QuaviLor.Email.Core;

namespace QuaviLor.Dashboard.OutlookMail.MailListBox
{
	/// <summary>
	/// <see cref="MailListBoxItem"/> describes an item which is to be used inside an <see cref="MailListBox"/>.
	/// </summary>
	public class MailListBoxItem
	{
		#region Variables

		/// <summary>
		/// New items start highlighted, so they are drawn as unread until Highlight is cleared.
		/// </summary>
		private bool bHighlight = true;

		private bool bShowTo = false;

		private bool bSelected = false;

		private MailMessage message = null;

		#endregion

		#region Properties

		/// <summary>
		/// Contains the <see cref="MailMessage"/> of the <see cref="MailListBoxItem"/>.
		/// </summary>
		public MailMessage Message
		{
			get
			{
				return message;
			}
		}

		/// <summary>
		/// Gets or sets wether this item is selected.
		/// </summary>
		public bool Selected
		{
			get
			{
				return bSelected;
			}

			set
			{
				bSelected = value;
			}
		}

		/// <summary>
		/// Gets or sets wether this item is highlighted.
		/// </summary>
		public bool Highlight
		{
			get
			{
				return bHighlight;
			}

			set
			{
				bHighlight = value;
			}
		}

		/// <summary>
		/// Gets the first line of text to appear in the item.
		/// </summary>
		public string Text
		{
			get
			{
				// With ShowTo the first line shows the first recipient instead of the sender, and
				// is empty when there is no recipient list.
				if (!bShowTo)
					return message.From;
				else
					if (message.ToList != null)
					return message.ToList[0];
				else
					return "";
			}
		}

		/// <summary>
		/// Gets the second line of text to appear in the item.
		/// </summary>
		public string SubText
		{
			get
			{
				return message.Subject;
			}
		}

		/// <summary>
		/// Get the text which appears on the right side in the MailListBoxItem. Contains the date of the mail, when it was sent or received.
		/// </summary>
		public string RightText
		{
			get
			{
				// Received items show the received time; ShowTo items show the sent time, matching
				// the field the first line shows.
				if (!bShowTo)
					return message.Received.ToShortDateString() + " " + message.Received.ToShortTimeString();
				else
					return message.Sent.ToShortDateString() + " " + message.Sent.ToShortTimeString();
			}
		}

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="MailListBoxItem"/> with a given <see cref="MailMessage"/>.
		/// </summary>
		/// <param name="emailMessage">The <see cref="MailMessage"/> for the item.</param>
		/// <param name="ShowTo">Wether this item describes an object which is not received. <value>true</value> shows the To: field instead of the From: field.</param>
		public MailListBoxItem (MailMessage emailMessage, bool ShowTo) 
		{
			// The message is not checked for null; Text, SubText and RightText all read it.
			bShowTo = ShowTo;
			message = emailMessage;
		}
	}
}
