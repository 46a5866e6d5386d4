using System;
using System.Drawing;
using System.Windows.Forms;

using QuaviLor.Dashboard.Components.Attributes;
using QuaviLor.Dashboard.OutlookMail;

namespace QuaviLor.Dashboard.Example
{
	/// <summary>
	/// Does the dashboard host's part: one window holding one OutlookMailControl.
	/// </summary>
	public class Program
	{
		private static OutlookMailControl control;

		/// <summary>
		/// Starts the component the way the dashboard does.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			Type type = typeof(OutlookMailControl);
			Form form = new Form();
			form.Text = ((ComponentTitleAttribute) Attribute.GetCustomAttribute(type, typeof(ComponentTitleAttribute))).Title;

			// The icon is the one of the component assembly's images whose file name the attribute
			// gives.
			string strIcon = ((ComponentIconAttribute) Attribute.GetCustomAttribute(type, typeof(ComponentIconAttribute))).Icon;
			foreach (string strResource in type.Assembly.GetManifestResourceNames())
				if (strResource.EndsWith(".Images." + strIcon))
					form.Icon = new Icon(type.Assembly.GetManifestResourceStream(strResource));

			control = new OutlookMailControl();
			control.Dock = DockStyle.Top;
			control.Height = ((InitialHeightAttribute) Attribute.GetCustomAttribute(type, typeof(InitialHeightAttribute))).Height;
			form.Controls.Add(control);
			control.InitializeControl();

			form.Closed += new EventHandler(Form_Closed);
			Application.Run(form);
		}

		/// <summary>
		/// Closes the component with its window.
		/// </summary>
		private static void Form_Closed(object sender, EventArgs e)
		{
			control.ClosingComponent();
		}
	}
}
