// Stand-in for the dashboard host's component API: the dashboard itself can't run here, so this
// holds only the members that OutlookMailControl calls, and the attributes that the host reads.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaviLor.Dashboard.Components
{
	/// <summary>
	/// Base class of a component that sits in the dashboard's window.
	/// </summary>
	public class ComponentControl : UserControl
	{
		/// <summary>
		/// The component menu, made by <see cref="CreateComponentMenu"/>.
		/// </summary>
		protected ContextMenu thisComponentMenu;

		/// <summary>
		/// The theme's text colour, read by <see cref="CheckThemeElements"/>.
		/// </summary>
		protected Color v2colTextColor;

		/// <summary>
		/// Reads the theme, then builds the component menu.
		/// </summary>
		public virtual void InitializeControl()
		{
			CheckThemeElements();
			CreateComponentMenu();
		}

		/// <summary>
		/// Reads the theme: its text colour is the control's ForeColor.
		/// </summary>
		public virtual void CheckThemeElements()
		{
			v2colTextColor = ForeColor;
		}

		/// <summary>
		/// Makes a new, empty component menu and sets it as the control's ContextMenu.
		/// </summary>
		public virtual void CreateComponentMenu()
		{
			thisComponentMenu = new ContextMenu();
			ContextMenu = thisComponentMenu;
		}

		/// <summary>
		/// Called by the host when the component is closed.
		/// </summary>
		public virtual void ClosingComponent()
		{
		}

		/// <summary>
		/// Sets the component's height at once.
		/// </summary>
		/// <param name="nHeight">The new height.</param>
		public void ResizeComponentToNoAnim(int nHeight)
		{
			Height = nHeight;
		}
	}
}

namespace QuaviLor.Dashboard.Components.Attributes
{
	/// <summary>
	/// The title that the host shows for a component.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ComponentTitleAttribute : Attribute
	{
		private string strTitle;

		/// <summary>
		/// Gets the title.
		/// </summary>
		public string Title
		{
			get
			{
				return strTitle;
			}
		}

		/// <summary>
		/// Initializes a new instance of the ComponentTitleAttribute class.
		/// </summary>
		public ComponentTitleAttribute(string title)
		{
			strTitle = title;
		}
	}

	/// <summary>
	/// The file name of the icon, among the component assembly's images, that the host shows.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ComponentIconAttribute : Attribute
	{
		private string strIcon;

		/// <summary>
		/// Gets the icon's file name.
		/// </summary>
		public string Icon
		{
			get
			{
				return strIcon;
			}
		}

		/// <summary>
		/// Initializes a new instance of the ComponentIconAttribute class.
		/// </summary>
		public ComponentIconAttribute(string icon)
		{
			strIcon = icon;
		}
	}

	/// <summary>
	/// The height that the host gives a component when it is added.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class InitialHeightAttribute : Attribute
	{
		private int nHeight;

		/// <summary>
		/// Gets the height.
		/// </summary>
		public int Height
		{
			get
			{
				return nHeight;
			}
		}

		/// <summary>
		/// Initializes a new instance of the InitialHeightAttribute class.
		/// </summary>
		public InitialHeightAttribute(int height)
		{
			nHeight = height;
		}
	}
}
