using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using com.mivolix.pos.SetupPOS.prop;
using com.mivolix.pos.SetupPOS.util;
using com.mivolix.pos.SetupPOS.@dynamic;
using com.mivolix.pos.SetupPOS.@dynamic.ui;
using com.mivolix.pos.SetupPOS.@dynamic.events;

namespace com.mivolix.pos.SetupPOS
{
	/// <summary>
	/// A custom dialog to handling changing the logical name for a printer
	/// </summary>
	internal class ChangeLDNDialog : Form
	{
		/// <summary> Status bar for showing messages </summary>
		private System.Windows.Forms.StatusBar  m_objStatusBar;
		/// <summary> the OK button for completing this dialog </summary>
		private System.Windows.Forms.Button     m_objOKButton;
		/// <summary> the cancel button for canceling this dialog </summary>
		private System.Windows.Forms.Button     m_objCancelButton;
		/// <summary> the panel holding our UIPage </summary>
		private System.Windows.Forms.Panel      m_objParentPanel;

		/// <summary> the instance of the UIParent </summary>
		private UIParent m_objUIParent;

		/// <summary> A flag to indicate if the user has selected OK or NOT </summary>
		private bool                        m_bOKSelected    = false;

		/// <summary> Required designer variable </summary>
		private System.ComponentModel.Container m_objComponents = null;


		/// <summary>
		/// Construct this control
		/// </summary>
		internal ChangeLDNDialog() : base()
		{
			// Button texts and the title are set in Display, because they are localized there.
			InitializeComponent();
		}

		/// <summary>
		/// Called to dispose the components
		/// </summary>
		/// <param name="bDisposing">flag to indicate if disposing resources</param>
		protected override void Dispose( bool bDisposing )
		{
			if( bDisposing && (m_objComponents != null) )
			{
				m_objComponents.Dispose();
			}
			base.Dispose( bDisposing );
		}

		#region Designer generated code
		/// <summary>
		/// This method is required for Windows Form Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_objStatusBar = new System.Windows.Forms.StatusBar();
			this.m_objOKButton = new System.Windows.Forms.Button();
			this.m_objCancelButton = new System.Windows.Forms.Button();
			this.m_objParentPanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// m_objStatusBar
			// 
			this.m_objStatusBar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_objStatusBar.Location = new System.Drawing.Point(0, 201);
			this.m_objStatusBar.Name = "m_objStatusBar";
			this.m_objStatusBar.Size = new System.Drawing.Size(342, 22);
			this.m_objStatusBar.SizingGrip = false;
			this.m_objStatusBar.TabIndex = 0;
			// 
			// m_objOKButton
			// 
			this.m_objOKButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.m_objOKButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_objOKButton.Location = new System.Drawing.Point(182, 178);
			this.m_objOKButton.Name = "m_objOKButton";
			this.m_objOKButton.TabIndex = 1;
			this.m_objOKButton.Click += new System.EventHandler(OKButtonClicked);
			// 
			// m_objCancelButton
			// 
			this.m_objCancelButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.m_objCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_objCancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_objCancelButton.Location = new System.Drawing.Point(262, 178);
			this.m_objCancelButton.Name = "m_objCancelButton";
			this.m_objCancelButton.TabIndex = 2;
			this.m_objCancelButton.Click += new System.EventHandler(CancelButtonClicked);
			// 
			// m_objParentPanel
			// 
			this.m_objParentPanel.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.m_objParentPanel.Location = new System.Drawing.Point(0, 0);
			this.m_objParentPanel.Name = "m_objParentPanel";
			this.m_objParentPanel.Size = new System.Drawing.Size(342, 178);
			this.m_objParentPanel.TabIndex = 3;
			// 
			// ChangeLDNDialog
			//
			ImageHelper objImageHelper = ImageHelper.Instance;
			try
			{
				this.Icon = objImageHelper.GetIcon("pos.ico");
			}
			catch (SetupPOSException objSPE)
			{
				Log.Error(objSPE);
			}
			finally
			{
				objImageHelper.Release();
			}
			// 
			this.AcceptButton = this.m_objOKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_objCancelButton;
			this.ClientSize = new System.Drawing.Size(342, 223);
			this.Controls.Add(this.m_objParentPanel);
			this.Controls.Add(this.m_objCancelButton);
			this.Controls.Add(this.m_objOKButton);
			this.Controls.Add(this.m_objStatusBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChangeLDNDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}      
		#endregion

		/// <summary>
		/// Handles the click events for the OK button
		/// </summary>
		/// <param name="objSender">the object that sent this event</param>
		/// <param name="objEventArgs">arguments for the event</param>
		private void OKButtonClicked(object objSender, EventArgs objEventArgs)
		{
			this.m_bOKSelected = true;
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Handles the click events for the cancel button
		/// </summary>
		/// <param name="objSender">the object that sent this event</param>
		/// <param name="objEventArgs">arguments for the event</param>
		private void CancelButtonClicked(object objSender, EventArgs objEventArgs)
		{
			this.m_bOKSelected = false;
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Called to display this dialog. This will block until the user has completed
		/// the changing the ldn. 
		/// </summary>
		/// <param name="objEntry">the entry to modify</param>
		/// <returns>true if OK</returns>
		internal bool Display(Entry objEntry)
		{
			this.m_objUIParent = new UIParent(objEntry);
			Localize objLocalize = Localize.Instance;
			// The strings are read before Release, since the localization singleton is released
			// right afterwards.
			Text=objLocalize.GetString("ChangeLogicalName");
			m_objOKButton.Text=objLocalize.GetString("OK");
			m_objCancelButton.Text=objLocalize.GetString("Cancel");
			// release strings
			objLocalize.Release();
			// Both handlers are static events shared by every UIParent, so each handler checks
			// that the event comes from this dialog's UIParent.
			UIParent.EntryValidateEvent += new UIParent.EntryValidationHandler(this.EntryValidation);
			UIParent.PageEvent += new UIParent.PageEventHandler(this.PagesUpdated);
			SetupPOSProps objSetupPosProperties = SetupPOSProps.Instance;
			AssemblyHelper objAssemblyHelper = null;
			Stream objInput = null;
			try
			{
				objAssemblyHelper = objSetupPosProperties.GetAssemblyHelper("Location.SetupXML");
				objInput = objAssemblyHelper.GetEntryInputStream("SetupXML.SetupXML.ChangeLDNDialog.xml");
				Log.Info("Loading...SetupXML.SetupXML.ChangeLDNDialog.xml");
				DynamicUIParser.Parse(objInput, m_objUIParent);
				// Firing page 0 as added makes PagesUpdated place the parsed page into the parent
				// panel before the dialog opens.
				this.m_objUIParent.FirePageEvent(PageEventArgs.EVENT_PAGE_LOAD,0);
			}
			finally
			{
				// release stream
				if (objInput != null)
				{
					try
					{
						// A failed close is only logged, so it does not hide a parse error or stop
						// the dialog from opening.
						objInput.Close();
					}
					catch (IOException objException)
					{
						Log.Warn(objException);
					}
				}
				// release assembly
				if (objAssemblyHelper != null)
				{
					objSetupPosProperties.Free(objAssemblyHelper);
				}			
				// release resources
				objSetupPosProperties.Release();
			}
			// This blocks until OK or Cancel; closing the dialog any other way leaves the flag
			// false.
			this.ShowDialog(MainFrame.Instance);
			return this.m_bOKSelected;
		}

		/// <summary>
		/// Called by the UIParent to indicate an entry validation event
		/// </summary>
		/// <param name="objSender">sender of the event</param>
		/// <param name="objValidationArgs">arguments for the validation event</param>
		internal void EntryValidation(object objSender, EntryValidationArgs objValidationArgs)
		{
			if (objSender != this.m_objUIParent)
			{
				return;
			}

			switch (objValidationArgs.Type)
			{
				case EntryValidationArgs.EVENT_ENTRY_INVALID:
					this.m_objStatusBar.Text = objValidationArgs.Message;
					// OK stays disabled while the logical name is invalid.
					m_objOKButton.Enabled = false;
					break;

				case EntryValidationArgs.EVENT_ENTRY_VALID:
					this.m_objStatusBar.Text = objValidationArgs.Message;
					m_objOKButton.Enabled = true;
					break;
			}
		}

		/// <summary>
		/// Called when a page is updated
		/// </summary>
		internal virtual void PagesUpdated(object objSender, PageEventArgs objPageEventArgs)
		{
			if (this.m_objUIParent != objPageEventArgs.UIParent)
			{
				Log.Warn("UIParent does not match!");
				return;
			}
			// The page is looked up from the sender's children by the index in the event.
			UIPage objUIPage = (UIPage)objPageEventArgs.UIParent.Children[objPageEventArgs.Index];
			if (objPageEventArgs.Type == PageEventArgs.EVENT_PAGE_LOAD)
			{
				// A page is attached to the panel before Initialize, then shown.
				objUIPage.Show(m_objParentPanel);
				objUIPage.Initialize();
				objUIPage.Show();
			}
		}
  }
}
