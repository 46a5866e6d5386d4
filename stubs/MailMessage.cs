// Stand-in for the mail library's message class, which can't be had here: it holds only the
// fields that MailListBoxItem reads.
using System;

namespace QuaviLor.Email.Core
{
	/// <summary>
	/// A mail message.
	/// </summary>
	public class MailMessage
	{
		private string strFrom;

		private string[] astrToList;

		private string strSubject;

		private DateTime dtReceived;

		private DateTime dtSent;

		/// <summary>
		/// Gets or sets the sender.
		/// </summary>
		public string From
		{
			get
			{
				return strFrom;
			}
			set
			{
				strFrom = value;
			}
		}

		/// <summary>
		/// Gets or sets the recipients.
		/// </summary>
		public string[] ToList
		{
			get
			{
				return astrToList;
			}
			set
			{
				astrToList = value;
			}
		}

		/// <summary>
		/// Gets or sets the subject.
		/// </summary>
		public string Subject
		{
			get
			{
				return strSubject;
			}
			set
			{
				strSubject = value;
			}
		}

		/// <summary>
		/// Gets or sets when the message was received.
		/// </summary>
		public DateTime Received
		{
			get
			{
				return dtReceived;
			}
			set
			{
				dtReceived = value;
			}
		}

		/// <summary>
		/// Gets or sets when the message was sent.
		/// </summary>
		public DateTime Sent
		{
			get
			{
				return dtSent;
			}
			set
			{
				dtSent = value;
			}
		}
	}
}
