using System;
using System.Drawing;
using System.Windows.Forms;
using com.mivolix.pos.SetupPOS.prop;
using com.mivolix.pos.SetupPOS.util;
using System.Reflection;

namespace com.mivolix.pos.SetupPOS
{
	/// <summary>
	/// AboutDialog displays information about this application.
	/// The dialog will be displayed via Help->About
	/// </summary>
	internal class AboutDialog : Form
	{
		/// <summary>
		/// Creates an instance of the class and sets up the form.
		/// </summary>
		internal AboutDialog() : base()
		{
			// All labels, texts and helpers are set up here; the localization and property
			// singletons are released before the constructor returns.
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			// Create objects
			Button objOKButton      = new Button();
			Label  objCopyright     = new Label();
			GroupBox objGroupBox    = new GroupBox();

			Label  objXMLVersion    = new Label();
			Label  objRESVersion    = new Label();
			Label  objJVMVersion    = new Label();

			// Suspend control layout (to speed layout)
			objGroupBox.SuspendLayout();
			this.SuspendLayout();

			// objOKButton, an OK button to click to close the dialog
			objOKButton.Location = new Point(344, 200);
			objOKButton.Name     = "objOKButton";
			objOKButton.Size     = new Size( 75, 23);
			objOKButton.Click   += this.OKButtonClicked;

			// objCopyright, a Copyright notice label
			objCopyright.AutoSize = true;
			objCopyright.Location = new Point(8, 168);
			objCopyright.Name     = "objCopyright";

			// objGroupBox, a group box to hold the 3 version labels
			objGroupBox.Anchor   = System.Windows.Forms.AnchorStyles.Top
                                       | System.Windows.Forms.AnchorStyles.Left;
			objGroupBox.Controls.Add(objRESVersion);
			objGroupBox.Controls.Add(objXMLVersion);
			objGroupBox.Controls.Add(objJVMVersion);
			objGroupBox.Location = new Point(8, 8);
			objGroupBox.Size     = new Size(408, 144);

			// objRESVersion, a label for the resource bundle version
			objRESVersion.Anchor = System.Windows.Forms.AnchorStyles.Top
                                       | System.Windows.Forms.AnchorStyles.Left;
			objRESVersion.AutoSize = true;
			objRESVersion.Location = new Point(8, 80);

			// objXMLVersion, a Label for the xml version
			objXMLVersion.Anchor   = System.Windows.Forms.AnchorStyles.Top
                                         | System.Windows.Forms.AnchorStyles.Left;
			objXMLVersion.AutoSize = true;
			objXMLVersion.Location = new Point( 8, 16);

			// objJVMVersion, a Label for the application title
			objJVMVersion.Anchor = System.Windows.Forms.AnchorStyles.Top
				                       | System.Windows.Forms.AnchorStyles.Left;
			objJVMVersion.AutoSize = true;
			objJVMVersion.Location = new Point(8, 48);

			Localize      objLocalize   = Localize.Instance;
			SetupPOSProps objProperties = SetupPOSProps.Instance;
			AssemblyHelper objXMLHelper = null;
			AssemblyHelper objResHelper = null;

			try 
			{
				// Set properties on the controls
				// "About"
				this.Text                   = objLocalize.GetString("AboutSetupPOS");
				// "OK"
				objOKButton.Text            = objLocalize.GetString("OK");

				// Get assembly information
				objXMLHelper = objProperties.GetAssemblyHelper("Location.SetupXML");
				objResHelper = objProperties.GetAssemblyHelper("Location.SetupRES");

				// Title of this application
				string strJVMTitle = ((AssemblyTitleAttribute)Assembly.GetExecutingAssembly().
						                  GetCustomAttributes(typeof(AssemblyTitleAttribute), true)[0]).Title;
				objJVMVersion.Text = strJVMTitle;
				// Version of the Setup XML file
				objXMLVersion.Text = objXMLHelper.Title;
				// Version of the Strings resource bundle
				objRESVersion.Text = objResHelper.Title;

				// "Copyright"
				objCopyright.Text  = objLocalize.GetString("Copyright");

				this.ShowInTaskbar = false;
				// Pressing Return should dismiss the dialog
				this.AcceptButton  = objOKButton;
				// Pressing Esc should dismiss the dialog
				this.CancelButton  = objOKButton;


			}
			finally
			{
				// release assemblies
				if (objXMLHelper != null)
				{
					objProperties.Free(objXMLHelper);
				}
				if (objResHelper != null)
				{
					objProperties.Free(objResHelper);
				}
				// release resources
				objProperties.Release();
				objLocalize.Release();
			}


			// Set size
			this.Size				= new Size( 432, 256);

			// Add controls to the form
			this.Controls.Add(objGroupBox);
			this.Controls.Add(objCopyright);
			this.Controls.Add(objOKButton);

			// Enable the components
			this.Enabled             = true;
			
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox	 = false;
			this.MinimizeBox	 = false;
			this.StartPosition	 = FormStartPosition.CenterParent;

			// Resume layout
			objGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Handles the click events for the OK button
		/// </summary>
		/// <param name="objSender">the object that sent this event</param>
		/// <param name="objEventArgs">arguments for the event</param>
		private void OKButtonClicked(object objSender, EventArgs objEventArgs)
		{
			// Cancel closes the modal dialog the same way as Esc, since both buttons map to this
			// handler.
			this.DialogResult = DialogResult.Cancel;
		}
	}
}
