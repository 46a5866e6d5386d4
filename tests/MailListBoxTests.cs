/*
 * Tests MailListBoxItem and MailListBox on their own, with no window and no store. They check what
 * an item shows for a received and a sent message, which item is selected once the selected ones
 * are removed, and how far the left button must move before OnDragging is raised.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

using QuaviLor.Email.Core;
using QuaviLor.Dashboard.OutlookMail.MailListBox;

namespace QuaviLor.Dashboard.OutlookMail.Tests
{
	public class MailListBoxTests
	{
		/// <summary>
		/// Lets a test press and move the mouse on the list.
		/// </summary>
		private class MouseListBox : MailListBox.MailListBox
		{
			/// <summary>
			/// OnMouseDown and OnMouseMove are protected, so this subclass exposes them. Each event
			/// has one click and no wheel delta.
			/// </summary>
			public void Mouse(bool bDown, MouseButtons button, int nX, int nY)
			{
				MouseEventArgs e = new MouseEventArgs(button, 1, nX, nY, 0);
				if (bDown)
					OnMouseDown(e);
				else
					OnMouseMove(e);
			}
		}

		private static MailListBoxItem Item(string strFrom)
		{
			MailMessage message = new MailMessage();
			message.From = strFrom;
			message.Subject = "";
			return new MailListBoxItem(message, false);
		}

		[Fact]
		public void ItemShowsSenderOrRecipientWithTheirDates()
		{
			MailMessage message = new MailMessage();
			message.From = "Anna";
			message.ToList = new string[] { "Tom", "Lea" };
			message.Subject = "Hi";
			message.Received = new DateTime(2026, 12, 1, 9, 14, 0);
			message.Sent = new DateTime(2026, 11, 30, 18, 2, 0);

			MailListBoxItem received = new MailListBoxItem(message, false);
			Assert.Equal("Anna", received.Text);
			Assert.Equal("Hi", received.SubText);
			// A received item shows the sender and the subject, and its right text is the Received
			// time in the current culture's short date and time.
			Assert.Equal(message.Received.ToShortDateString() + " " + message.Received.ToShortTimeString(), received.RightText);

			// A sent item shows the first recipient and the Sent time.
			MailListBoxItem sent = new MailListBoxItem(message, true);
			Assert.Equal("Tom", sent.Text);
			Assert.Equal(message.Sent.ToShortDateString() + " " + message.Sent.ToShortTimeString(), sent.RightText);
			// The test expects Text to be read from the message each time it is asked, so clearing
			// ToList turns it into "".
			message.ToList = null;
			Assert.Equal("", sent.Text);
		}

		[Fact]
		public void RemovingSelectedItemsSelectsTheOneAbove()
		{
			MailListBox.MailListBox lstMails = new MailListBox.MailListBox();
			// An empty list gives null here rather than throwing.
			Assert.Null(lstMails.GetItem(0));
			MailListBoxItem[] items = new MailListBoxItem[] { Item("a"), Item("b"), Item("c"), Item("d"), Item("e") };
			foreach (MailListBoxItem item in items)
				lstMails.AddItem(item);

			// Selecting in reverse order still gives the items back in index order.
			lstMails.SetSelected(3, true);
			lstMails.SetSelected(2, true);
			Assert.Equal(new MailListBoxItem[] { items[2], items[3] }, lstMails.GetSelectedItems());

			// Removing c and d leaves a, b, e and selects b, the item above the first one removed.
			lstMails.RemoveSelectedItems();
			Assert.Equal(new MailListBoxItem[] { items[0], items[1], items[4] }, lstMails.Items.Cast<MailListBoxItem>().ToArray());
			Assert.Equal(new MailListBoxItem[] { items[1] }, lstMails.GetSelectedItems());

			lstMails.ClearSelected();
			lstMails.SetSelected(0, true);
			// With nothing above index 0, the expected selection is b, the item that now sits at
			// index 0.
			lstMails.RemoveSelectedItems();
			Assert.Equal(new MailListBoxItem[] { items[1] }, lstMails.GetSelectedItems());

			// Removing b leaves e alone, selected at index 0.
			lstMails.RemoveSelectedItems();
			Assert.Equal(new MailListBoxItem[] { items[4] }, lstMails.GetSelectedItems());
			Assert.Equal(0, lstMails.SelectedIndex);
		}

		[Fact]
		public void DraggingStartsPastFourPixelsOfTheLeftButton()
		{
			MouseListBox lstMails = new MouseListBox();
			int nDrags = 0;
			lstMails.OnDragging += delegate { nDrags++; };

			// The press is at (10, 10). Moves of 4 pixels on each axis start no drag, and neither
			// does a move with the right button. A move to (10, 15), 5 pixels down, raises
			// OnDragging once.
			lstMails.Mouse(true, MouseButtons.Left, 10, 10);
			lstMails.Mouse(false, MouseButtons.Left, 14, 6);
			lstMails.Mouse(false, MouseButtons.Left, 6, 14);
			Assert.Equal(0, nDrags);
			lstMails.Mouse(false, MouseButtons.Right, 20, 10);
			Assert.Equal(0, nDrags);
			lstMails.Mouse(false, MouseButtons.Left, 10, 15);
			Assert.Equal(1, nDrags);
		}
	}
}
