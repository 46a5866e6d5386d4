using System;
using System.Collections;
using System.Reflection;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using QuaviLor.Email.Core;

namespace QuaviLor.Dashboard.OutlookMail.MailListBox
{
	/// <summary>
	/// Owner-drawn list of mail items: each item keeps its own Selected flag, resynced from
	/// SelectedItems on every selection change, and painting reads that flag rather than the list
	/// box state.
	/// </summary>
	public class MailListBox: ListBox 
	{
		private Bitmap bmpOpen;

		private Bitmap bmpClosed;

		private Color startColor = Color.FromArgb(255, 244, 204);

		private Color endColor = Color.FromArgb(255, 208, 145);

		private Color textColor = Color.Black;

		private Color subtextColor = Color.Gray;

		private Color unhighColor = Color.Gray;
	
		private int nMouseX = -1;

		private int nMouseY = -1;

		/// <summary>
		/// Event occurs when dragging on the mailitems startes.
		/// </summary>
		public event EventHandler OnDragging;

		#region Properties

		/// <summary>
		/// Gets or sets the highlight start color
		/// </summary>
		public Color StartColor 
		{
			get
			{
				return startColor;
			}
			set
			{
				startColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the highlight end color
		/// </summary>
		public Color EndColor 
		{
			get
			{
				return endColor;
			}
			set
			{
				endColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the text color for the title texts.
		/// </summary>
		public Color TextColor 
		{
			get
			{
				return textColor;
			}
			set
			{
				textColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the text color for the subtitle text.
		/// </summary>
		public Color SubTextColor 
		{
			get
			{
				return subtextColor;
			}
			set
			{
				subtextColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the color for the unhighligted items.
		/// </summary>
		public Color UnHighColor 
		{
			get
			{
				return unhighColor;
			}
			set
			{
				unhighColor = value;
			}
		}

		#endregion

		/// <summary>
		/// Creates a new instance of the MailListBox class.
		/// </summary>
		public MailListBox(): base()
		{
			// OwnerDrawVariable is what makes OnMeasureItem run, so each row gets the two-line
			// height computed there.
			DrawMode = DrawMode.OwnerDrawVariable;
			// All painting in WM_PAINT plus double buffering keeps the gradient rows from
			// flickering when the list is invalidated.
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);

			SelectionMode = SelectionMode.MultiExtended;

			// Manifest resource names are namespace plus file name; renaming the image files or
			// the default namespace makes the stream null and the constructor throws.
			bmpOpen = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("QuaviLor.Dashboard.OutlookMail.Images.envelope2-open.bmp"));
			bmpClosed = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("QuaviLor.Dashboard.OutlookMail.Images.envelope2-closed.bmp"));
		}
		
		/// <summary>
		/// This function adds another item to the MailListBox.
		/// </summary>
		/// <param name="newItem">The item which is being added.</param>
		public void AddItem (MailListBoxItem newItem) 
		{
			Items.Add(newItem);
		}
		
		/// <summary>
		/// Gets the item at the required index.
		/// </summary>
		/// <param name="nCounter">Index value</param>
		/// <returns>The <see cref="MailListBoxItem"/>.</returns>
		public MailListBoxItem GetItem (int nCounter)
		{
			// Only an empty list returns null; an index outside a non-empty list still throws.
			if (Items.Count == 0)
				return null;
			else
				return (MailListBoxItem) Items[nCounter];
		}

		/// <summary>
		/// Gets the selected item at the required index.
		/// </summary>
		/// <param name="nCounter">Index value.</param>
		/// <returns>The <see cref="MailListBoxItem"/> or null if not selected.</returns>
		public MailListBoxItem GetSelectedItem (int nCounter)
		{
			// Returns null only when nothing is selected; the index counts within SelectedItems,
			// not Items.
			if (SelectedItems.Count == 0)
				return null;
			else
				return (MailListBoxItem) SelectedItems[nCounter];
		}

		/// <summary>
		/// Gets an array of the selected items.
		/// </summary>
		/// <returns>An <see cref="Array"/> of the selected <see cref="MailListBoxItem"/>s.</returns>
		public MailListBoxItem[] GetSelectedItems()
		{
			// Reads each item's own Selected flag, so the result is in list order.
			ArrayList alSelected = new ArrayList();

			int nCounter;
			for (nCounter = 0; nCounter <Items.Count; nCounter++)
				if (((MailListBoxItem) Items[nCounter]).Selected)
					alSelected.Add(Items[nCounter]);
			
			MailListBoxItem[] mSelected = new MailListBoxItem[alSelected.Count];
			for (int nSelected = 0; nSelected < alSelected.Count; nSelected++)
				mSelected[nSelected] = (MailListBoxItem) alSelected[nSelected];

			return mSelected;
		}

		/// <summary>
		/// Removes the selected items from the MailListBox.
		/// </summary>
		public void RemoveSelectedItems()
		{
			// Remembers the first selected index so the item just above it can be selected after
			// removal.
			int nFirstSelected = -1;

			ArrayList alSelected = new ArrayList();
			for (int nCounter = 0; nCounter < Items.Count; nCounter ++)
				if (((MailListBoxItem) Items[nCounter]).Selected)
				{
					if (nFirstSelected == -1) 
						nFirstSelected = nCounter;

					alSelected.Add(Items[nCounter]);
				}

			// Removal happens after the scan because removing while walking Items by index would
			// skip entries.
			for (int nCounter = 0; nCounter < alSelected.Count; nCounter++)
				Items.Remove(alSelected[nCounter]);

			//Update gui
			if (Items.Count == 0)
				return;
			else if (Items.Count == 1) 
			{
				((MailListBoxItem) Items[0]).Selected = true;
				SelectedIndex = 0;
				Invalidate();
			} 
			else 
			{
				// nFirstSelected is -1 only when nothing was selected, and then the selection is
				// left alone.
				if (nFirstSelected != -1) 
				{
					// Example: removing items 0 and 1 selects the new item 0; removing item 3
					// selects item 2.
					if (nFirstSelected - 1 < 0) 
					{
						((MailListBoxItem) Items[0]).Selected = true;
						SelectedIndex = 0;
					} 
					else 
					{
						((MailListBoxItem) Items[nFirstSelected - 1]).Selected = true;
						SelectedIndex = nFirstSelected - 1;
					}
					// Raised by hand so the per-item Selected flags are resynced and listeners see
					// the new selection.
					OnSelectedIndexChanged(null);
				}
				Invalidate();
			}
		}

		/// <summary>
		/// Calculate the item height.
		/// </summary>
		/// <param name="e">MeasureItem eventargs.</param>
		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			// Two text lines plus 6 pixels of padding; example: a 13-pixel font gives 13 * 2 + 6 =
			// 32.
			e.ItemHeight = (Font.Height * 2) + 6;
			base.OnMeasureItem (e);
		}

		/// <summary>
		/// Paints the items as mails with a gradient highlight based on wether the item is highlighted.
		/// </summary>
		/// <param name="e">DrawItem eventargs.</param>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			string strHighLine1;
			try
			{
				// The index can be out of range while items are being removed, so drawing that row
				// is skipped.
				strHighLine1 = ((MailListBoxItem) Items[e.Index]).Text;
			}
			catch (ArgumentOutOfRangeException)
			{
				return;
			}

			if (((MailListBoxItem) Items[e.Index]).Selected)
			{
				//Draw gradient
				LinearGradientBrush brshGradient = new LinearGradientBrush(new Rectangle (e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height), startColor, endColor, LinearGradientMode.ForwardDiagonal);
				e.Graphics.FillRectangle (brshGradient, e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);
				e.Graphics.DrawRectangle (System.Drawing.Pens.Silver, e.Bounds.Left, e.Bounds.Top, e.Bounds.Width - 1, e.Bounds.Height - 1);
				brshGradient.Dispose();
			}
			else
			{
				//Standard white
				e.Graphics.FillRectangle (Brushes.White, e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);
			}

			//Draw envelope
			ImageAttributes imgAttr = new ImageAttributes();
			// Fuchsia pixels in the envelope bitmaps are drawn transparent.
			imgAttr.SetColorKey (Color.Fuchsia, Color.Fuchsia);
			// The bold font and the subtext brush are made once a row and freed with imgAttr below.
			Font fntBold = new Font (Font.FontFamily, Font.Size, FontStyle.Bold);
			SolidBrush brshSubtext = new SolidBrush (subtextColor);

			string strHighLine2 = ((MailListBoxItem) Items[e.Index]).SubText;
			// Sender and subject may hold &lt; and &gt; entities, which are shown as the literal
			// angle brackets.
			strHighLine1 = strHighLine1.Replace ("&lt;", "<").Replace("&gt;", ">");
			strHighLine2 = strHighLine2.Replace ("&lt;", "<").Replace("&gt;", ">");
			// Highlight marks an unread mail: closed envelope and text in TextColor; otherwise
			// open envelope and text in UnHighColor.
			if (((MailListBoxItem) Items[e.Index]).Highlight)
			{
				e.Graphics.DrawImage(bmpClosed, new Rectangle (e.Bounds.Left + 2, e.Bounds.Top + 2 , 16, 16), 0,0,16,16, GraphicsUnit.Pixel, imgAttr);
				using (SolidBrush brshText = new SolidBrush (textColor))
					e.Graphics.DrawString(strHighLine1, fntBold, brshText, e.Bounds.Left + 20, e.Bounds.Top + 2);
				// The second line begins one font height plus 4 pixels below the top, matching the
				// 6-pixel padding in OnMeasureItem.
				e.Graphics.DrawString(strHighLine2, Font, brshSubtext, e.Bounds.Left + 20, e.Bounds.Top + Font.Height + 4);
			}
			else
			{
				e.Graphics.DrawImage(bmpOpen, new Rectangle (e.Bounds.Left + 2, e.Bounds.Top + 2, 16, 16), 0,0,16,16, GraphicsUnit.Pixel, imgAttr);
				using (SolidBrush brshUnhigh = new SolidBrush (unhighColor))
					e.Graphics.DrawString(strHighLine1, fntBold, brshUnhigh, e.Bounds.Left + 20, e.Bounds.Top + 2);
				e.Graphics.DrawString(strHighLine2, Font, brshSubtext, e.Bounds.Left + 20, e.Bounds.Top + Font.Height + 4);
			}
			fntBold.Dispose();
			brshSubtext.Dispose();
			imgAttr.Dispose();

			base.OnDrawItem(e);
		}

		/// <summary>
		/// Handles the selection of the items. Updates the graphics.
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			//All items mark unselected
			for (int nCounter = 0; nCounter < Items.Count; nCounter++)
					((MailListBoxItem) Items[nCounter]).Selected = false;

			//Selection list update
			for (int nCounter = 0; nCounter < SelectedItems.Count; nCounter++)
					((MailListBoxItem) SelectedItems[nCounter]).Selected = true;

			//Repaint
			Invalidate();
			
			base.OnSelectedIndexChanged (e);
		}

		/// <summary>
		/// Stores the press point so OnMouseMove can measure how far the pointer has moved.
		/// </summary>
		protected override void OnMouseDown (MouseEventArgs e)
		{
			nMouseX = e.X;
			nMouseY = e.Y;
			base.OnMouseDown (e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				base.OnMouseMove (e);
			else
			{
				//Drag starte only, if mouse has been moved by 4 pixel
				if ((e.X < nMouseX - 4 | e.X > nMouseX + 4) | (e.Y < nMouseY - 4 | e.Y > nMouseY + 4))
					if (OnDragging != null)
						OnDragging (this, null);

				base.OnMouseMove (e);
			}
		}
	}
}
