using System;
using System.Drawing;
using System.Windows.Forms;
using com.mivolix.pos.SetupPOS.prop;
using com.mivolix.pos.SetupPOS.util;
using com.mivolix.pos.SetupPOS.@dynamic;
using com.mivolix.pos.SetupPOS.@dynamic.ui;
using com.mivolix.pos.SetupPOS.@dynamic.events;

namespace com.mivolix.pos.SetupPOS
{
	/// <summary>
	/// AddEntryDialog is the main modal dialog for adding a printer.
	/// </summary>
	internal class AddEntryDialog : EntryControl
	{
		/// <summary> the form that this dialog is based off of </summary>
		private System.Windows.Forms.Form	m_objAddDialogForm = new Form();

		/// <summary> Button to go back one page </summary>
		private Button m_objPreviousButton;
		/// <summary> Button to go forward one page </summary>
		private Button m_objNextButton;
		/// <summary> Button to cancel this dialog </summary>
		private Button m_objCancelButton;
		/// <summary> Status bar for showing messages </summary>
		private StatusBar m_objStatusBar;
		/// <summary> Parent panel for UIPages </summary>
		private Panel m_objParentPanel;

		/// <summary> A flag to indicate if the user has selected the button 'OK' </summary>
		private bool		m_bEntryAdded                   = false;

		/// <summary> the current UIPage that is being displayed </summary>
		private UIPage		m_objCurrentPage				= null;

		/// <summary> Singleton to handle resource bundle access </summary>
		private Localize m_objLocalize = Localize.Instance;
		/// <summary> Singleton to handle properties </summary>
		private SetupPOSProps m_objSetupPOSProps = SetupPOSProps.Instance;

		/// <summary> Reference to the main frame </summary>
		private MainFrame m_objMainFrame = MainFrame.Instance;

		/// <summary>
		/// The wizard form is built by hand; the buttons are placed from the client height so they
		/// sit just above the status bar.
		/// </summary>
		internal AddEntryDialog() : base()
		{
			// Setup the UI
			m_objAddDialogForm.SuspendLayout();
			// "Add a Device Driver"
			m_objAddDialogForm.Text                 = m_objLocalize.GetString("AddEntry");
			m_objAddDialogForm.Size                 = new Size(480, 480);
			m_objAddDialogForm.AutoScaleBaseSize    = new System.Drawing.Size(5, 13);
			m_objAddDialogForm.FormBorderStyle      = FormBorderStyle.FixedDialog;
			m_objAddDialogForm.MaximizeBox          = false;
			m_objAddDialogForm.MinimizeBox          = false;
			m_objAddDialogForm.Name				    = "AddEntry";
			m_objAddDialogForm.ShowInTaskbar        = false;
			m_objAddDialogForm.StartPosition        = FormStartPosition.CenterParent;
			ImageHelper objImageHelper = ImageHelper.Instance;
			try
			{
				m_objAddDialogForm.Icon = objImageHelper.GetIcon("pos.ico");
			}
			catch (SetupPOSException objSPE)
			{
				Log.Error(objSPE);
			}
			finally
			{
				objImageHelper.Release();
			}
			Size objSize = m_objAddDialogForm.ClientSize;

			// Status bar with copyright
			m_objStatusBar		                    = new StatusBar();
			m_objStatusBar.ImeMode					= ImeMode.NoControl;
			m_objStatusBar.Size						= new Size(472, 22);
			// The status bar is pinned to the bottom of the client area, so its height is
			// subtracted from every row placed above it.
			m_objStatusBar.Location					= new Point(0, objSize.Height - m_objStatusBar.Height);
			m_objStatusBar.SizingGrip               = false;

			// Previous button
			m_objPreviousButton                     = new Button();
			m_objPreviousButton.Anchor              = AnchorStyles.Bottom | AnchorStyles.Right;
			m_objPreviousButton.Enabled             = false;
			m_objPreviousButton.ImeMode				= ImeMode.NoControl;
			// For example, with a client height of 446, a status bar of 22 and a button of 23, the
			// button top is 401.
			m_objPreviousButton.Location            = new Point(229,objSize.Height - m_objStatusBar.Height - m_objPreviousButton.Height);
			m_objPreviousButton.TabIndex            = 1;
			// "Prev"
			m_objPreviousButton.Text                = m_objLocalize.GetString("Prev");
			m_objPreviousButton.Click              += this.PreviousButtonClicked;

			// Next button
			m_objNextButton                         = new Button();
			m_objNextButton.Anchor                  = AnchorStyles.Bottom | AnchorStyles.Right;
			m_objNextButton.ImeMode					= ImeMode.NoControl;
			m_objNextButton.Location                = new Point(309, objSize.Height
					                                          - m_objStatusBar.Height - m_objNextButton.Height);
			m_objNextButton.TabIndex                = 2;
			// "Next"
			m_objNextButton.Text                    = m_objLocalize.GetString("Next");
			m_objNextButton.Click                  += this.NextButtonClicked;

			// Cancel button
			m_objCancelButton			            = new Button();
			m_objCancelButton.Anchor                = AnchorStyles.Bottom | AnchorStyles.Right;
			m_objCancelButton.DialogResult          = DialogResult.Cancel;
			m_objCancelButton.ImeMode				= ImeMode.NoControl;
			m_objCancelButton.Location              = new Point(389, objSize.Height
					                                          - m_objStatusBar.Height - m_objCancelButton.Height);
			m_objCancelButton.TabIndex              = 3;
			// "Cancel"
			m_objCancelButton.Text                  = m_objLocalize.GetString("Cancel");
			m_objCancelButton.Click                += this.CancelButtonClicked;
			// The parent panel is shrunk by the tallest button so that the pages never overlap the
			// button row.
			int iActionRegionHeight = Math.Max(Math.Max(m_objPreviousButton.Height,
				                           m_objNextButton.Height), m_objCancelButton.Height);;

			// Return => Next
			m_objAddDialogForm.AcceptButton         = m_objNextButton;
			// Escape -> Cancel
			m_objAddDialogForm.CancelButton         = m_objCancelButton;

			// Parent Panel
			m_objParentPanel                        = new Panel();
			m_objParentPanel.Anchor                 = AnchorStyles.Top | AnchorStyles.Bottom |
			                                          AnchorStyles.Left | AnchorStyles.Right;
			m_objParentPanel.Location               = new Point(0, 0);
			m_objParentPanel.Size                   = new Size(466, objSize.Height -
			                                          m_objStatusBar.Height - iActionRegionHeight);

			// Add controls to the form
			m_objAddDialogForm.Controls.Add(m_objParentPanel);
			m_objAddDialogForm.Controls.Add(m_objStatusBar);
			m_objAddDialogForm.Controls.Add(m_objCancelButton);
			m_objAddDialogForm.Controls.Add(m_objNextButton);
			m_objAddDialogForm.Controls.Add(m_objPreviousButton);

			// Resume layout
			m_objAddDialogForm.ResumeLayout(false);
		}

		/// <summary>
		/// Called to display this dialog. This will block until the user has completed
		/// the process of creating a new entry or cancels out. If true is returned, the
		/// user has completed the new entry creation, else false is returned and the entry
		/// has been discarded.
		/// </summary>
		/// <param name="objEntry">a new entry to setup</param>
		/// <exception cref="SetupPOSException">if creation fails</exception>
		/// <returns>true if successfully created the entry</returns>
		internal bool Display(Entry objEntry)
		{
			if (objEntry == null)
			{
				throw new SetupPOSException("objEntry == null");
			}
			// The entry must be set before the UIParent is built, because the pages load from it.
			m_objEntry = objEntry;

			try
			{
				// Setup the UI Parent
				m_objUIParent = new UIParent(m_objEntry);
				// This subscribes to a static event, so handlers from other UIParents also arrive;
				// EntryValidation filters on the sender.
				UIParent.EntryValidateEvent += this.EntryValidation;
				BeginLoading();

				// Do first page
				m_objCurrentPage = (UIPage)m_listUIPages[0];
				m_objCurrentPage.Show();
				UpdateButtons();

				// This blocks until a button handler sets DialogResult.
				m_objAddDialogForm.ShowDialog(m_objMainFrame);

				UIParent.PageEvent -= this.objPageHandler;

				// Return if we completed the full entry creation
				return m_bEntryAdded;
			}
			catch (Exception objException)
			{
				// Any failure is wrapped, so callers only see SetupPOSException, and only the
				// message is kept.
				throw new SetupPOSException(objException.Message);
			}
			finally
			{
				// Cleanup errors are logged and not rethrown, so they cannot hide the result or
				// the original exception.
				try
				{
					m_objSetupPOSProps.Release();
					m_objLocalize.Release();
					if (m_objUIParent != null)
					{
						m_objUIParent.Unload();
					}
					Log.Info("The Add Entry dialog is now disposed.");
				}
				catch (SetupPOSException objSpe)
				{
					Log.Error(objSpe);
				}
			}
		}

		/// <summary>
		/// Called by the UIParent to indicate an entry validation event
		/// </summary>
		/// <param name="objSender">sender of the event</param>
		/// <param name="objValidationArgs">arguments for the validation event</param>
		internal void EntryValidation(object objSender, EntryValidationArgs objValidationArgs)
		{
			// Events from other UIParents share the same static event and are ignored.
			if (objSender != m_objUIParent)
			{
				return;
			}

			switch (objValidationArgs.Type)
			{
				case EntryValidationArgs.EVENT_ENTRY_INVALID:
					m_objMainFrame.StatusBarText = objValidationArgs.Message;
					// An error disables Next, so the user cannot leave a page with invalid data.
					SetMessage(objValidationArgs.Message, false);
					break;

				case EntryValidationArgs.EVENT_ENTRY_VALID:
					m_objMainFrame.StatusBarText = objValidationArgs.Message;
					SetMessage(objValidationArgs.Message, true);
					break;
			}
		}

		/// <summary>
		/// Overridden to load the page into a panel of its own inside the parent panel.
		/// </summary>
		/// <param name="iIndex">the index of the page</param>
		internal override void Load(int iIndex)
		{
			if (iIndex < 0 || iIndex >= m_listUIPages.Count)
			{
				throw new SetupPOSException("Invalid load index");
			}

			// Load components
			Panel objTempPanel = new Panel();
			// Each page gets its own filled panel inside the parent panel, so showing and hiding a
			// page only toggles that panel.
			m_objParentPanel.Controls.Add(objTempPanel);
			objTempPanel.Dock    = DockStyle.Fill;

			UIPage objUIPage = (UIPage)m_listUIPages[iIndex];
			objUIPage.Show(objTempPanel);
			objUIPage.Initialize();
			// Pages load hidden; only the current page is shown by Display or the navigation
			// handlers.
			objUIPage.Hide();
			UpdateButtons();
		}

		internal override void Unload(int iIndex)
		{
			int iCurrentIndex = m_listUIPages.IndexOf(m_objCurrentPage);
			// When the page being removed is showing, move away first; from the first page move
			// forward, otherwise move back.
			if (iIndex == iCurrentIndex && m_listUIPages.Count > 1)
			{
				if (iCurrentIndex == 0)
				{
					NextButtonClicked(null,null);
				}
				else
				{
					PreviousButtonClicked(null,null);
				}
			}
			if (iCurrentIndex == 1 && iIndex == 0)
			{
				// Don't allow going back to the sending page. The unload method
				// will remove the sending page, but the back button must be
				// disabled to disable access to where the page used to exist.
				m_objPreviousButton.Enabled = false;
			}
			// Once only the last two pages remain at or after the removed index, Next becomes
			// Done.
			if (iIndex >=  m_listUIPages.Count - 2) // 2 = Sending & Done pages.
			{
				// Don't allow the user to complete the wizard. All the UI pages
				// have disappeared, so the user should just be left to hit the
				// done button.
				m_objNextButton.Text = m_objLocalize.GetString("Done");
			}

		}

		/// <summary>
		/// Updates the state of the buttons per the current page that is displayed
		/// </summary>
		private void UpdateButtons()
		{
			if (m_objCurrentPage == null)
			{
				return;
			}

			int iCurrentIndex  = m_listUIPages.IndexOf(m_objCurrentPage);
			// IndexOf returns -1 when the current page is no longer in the list, and that case
			// counts as the first page.
			bool bFirstUIPage  = iCurrentIndex <= 0;
			bool bLastUIPage   = iCurrentIndex >= (m_listUIPages.Count - 1);

			// Update the buttons
			m_objPreviousButton.Enabled = !bFirstUIPage;
			if (bLastUIPage)
			{
				// "Done"
				m_objNextButton.Text    = m_objLocalize.GetString("Done");
			}
			else
			{
				// "Next"
				m_objNextButton.Text    = m_objLocalize.GetString("Next");
			}
		}

		/// <summary>
		/// Handles the click events for the previous button
		/// </summary>
		/// <param name="objSender">the object that sent this event</param>
		/// <param name="objEventArgs">arguments for the event</param>
		private void PreviousButtonClicked(object objSender, EventArgs objEventArgs)
		{
			int iPrevIndex = m_listUIPages.IndexOf(m_objCurrentPage);
			if (iPrevIndex < 1)
			{
				// the first page is being displayed, there is no previous page
				return;
			}

			m_objCurrentPage.Hide();
			m_objCurrentPage = (UIPage)m_listUIPages[iPrevIndex-1];
			m_objCurrentPage.Show();
			UpdateButtons();
		}

		/// <summary>
		/// Handles the click events for the cancel button
		/// </summary>
		/// <param name="objSender">the object that sent this event</param>
		/// <param name="objEventArgs">arguments for the event</param>
		private void CancelButtonClicked(object objSender, EventArgs objEventArgs)
		{
			m_objAddDialogForm.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Handles the click events for the next button
		/// </summary>
		/// <param name="objSender">the object that sent this event</param>
		/// <param name="objEventArgs">arguments for the event</param>
		private void NextButtonClicked(object objSender, EventArgs objEventArgs)
		{
			int iNextIndex = m_listUIPages.IndexOf(m_objCurrentPage);

			// Pressing Next on the last page completes the wizard instead of moving on.
			if (iNextIndex >= (m_listUIPages.Count-1))
			{
				// The last page: the entry is complete
				m_bEntryAdded = true;
				m_objAddDialogForm.DialogResult = DialogResult.OK;
				// The serial port setting is updated only after a completed wizard, never on
				// cancel.
				this.UpdateSerialPortSetting();
			}
			else
			{
				// more pages need to be updated.
				m_objCurrentPage.Hide();
				m_objCurrentPage = (UIPage)m_listUIPages[iNextIndex+1];
				m_objCurrentPage.Show();
				UpdateButtons();
			}
		}

		/// <summary>
		/// Set the specified message to the status bar, and disable/enable the next button
		/// </summary>
		private void SetMessage(string strMessage, bool bValid)
		{
			if (bValid)
			{
				this.m_objNextButton.Enabled = true;
			}
			else
			{
				this.m_objNextButton.Enabled = false;
			}
			this.m_objStatusBar.Text = strMessage;
		}
	}
}
