/*
 * Base for fixed-border modal dialogs: an options panel, laid out by a LayoutManager, fills the
 * form above a bottom-docked panel holding OK and Cancel buttons. InitializeComponent must run
 * before the other helpers, which read the controls it creates. Subclasses handle OK;
 * SetButtonSize has to come before SetButtonLocation and SetDialogSize, which read button widths
 * and panel height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using com.mivolix.pos.SetupPOS.prop;
using com.mivolix.pos.SetupPOS.util;
using com.mivolix.pos.SetupPOS.dynamic;
namespace com.mivolix.pos.SetupPOS
{
	internal abstract class SimpleDialog : Form
	{
		protected const int EXTRAWIDTH = 21;

		protected LayoutManager m_objLayoutManager;
		protected Panel m_objOptionsPanel;
		protected Panel m_objButtonsPanel;
		protected Button m_objCancelButton;
		protected Button m_objOKButton;

		protected SetupPOSProps m_objSetupPOSProps = SetupPOSProps.Instance;
		protected Localize m_objLocalize = Localize.Instance;

		protected abstract void OKButtonClicked(object objSender, EventArgs objEventArgs);

		protected void InitializeComponent()
		{
			SuspendLayout();

			m_objOptionsPanel						= new Panel();
			m_objOptionsPanel.Anchor				= AnchorStyles.Top;
			m_objOptionsPanel.Anchor				|= AnchorStyles.Left;
			m_objOptionsPanel.Dock					= DockStyle.Fill;
			m_objOptionsPanel.TabIndex				= 1;

			m_objButtonsPanel						= new Panel();
			m_objButtonsPanel.Dock					= DockStyle.Bottom;
			m_objButtonsPanel.Location				= new Point(0, 288);
			m_objButtonsPanel.TabIndex				= 0;

			m_objOKButton							= new Button();
			m_objOKButton.Anchor						= AnchorStyles.Bottom;
			m_objOKButton.Anchor					|= AnchorStyles.Right;
			m_objOKButton.TabIndex					= 0;
			m_objOKButton.Click						+= new EventHandler(OKButtonClicked);

			m_objCancelButton						= new Button();
			m_objCancelButton.Anchor				= AnchorStyles.Bottom;
			m_objCancelButton.Anchor				|= AnchorStyles.Right;
			m_objCancelButton.TabIndex				= 1;
			m_objCancelButton.Click					+= new EventHandler(CancelButtonClicked);

			m_objButtonsPanel.Controls.Add(m_objOKButton);
			m_objButtonsPanel.Controls.Add(m_objCancelButton);
			Controls.Add(m_objOptionsPanel);
			Controls.Add(m_objButtonsPanel);

			m_objLayoutManager						= new LayoutManager(m_objOptionsPanel);

			AutoScaleBaseSize						= new Size(6, 15);
			FormBorderStyle							= FormBorderStyle.FixedDialog;
			MaximizeBox								= false;
			MinimizeBox								= false;
			ShowInTaskbar							= false;
			AcceptButton							= m_objOKButton;
			CancelButton							= m_objCancelButton;
			StartPosition							= FormStartPosition.CenterParent;

			Closing									+= new CancelEventHandler(DialogClosing);

			ResumeLayout(false);
		}

		/// <summary>
		/// Runs on every close, releasing the shared props and localize instances and setting
		/// DialogResult to Cancel.
		/// </summary>
		protected void DialogClosing(object objSender, CancelEventArgs objEventArgs)
		{
			// Release resources
			m_objSetupPOSProps.Release();
			m_objLocalize.Release();

			DialogResult = DialogResult.Cancel;
		}

		protected void AddTitleBarImage()
		{
			ImageHelper objImageHelper = ImageHelper.Instance;
			try
			{
				Icon		= objImageHelper.GetIcon("pos.ico");
			}
			catch (SetupPOSException eee)
			{
				Log.Error(eee);
			}
			finally
			{
				objImageHelper.Release();
			}
		}

		protected void AddLayoutManager(LayoutManager objChild, string strLabel = null, string strTooltip = null)
		{
			m_objLayoutManager.Add(objChild, strLabel, strTooltip);
		}

		protected void ManageLayout()
		{
			m_objLayoutManager.Layout();
		}

		/// <summary>
		/// Both buttons get the wider caption width plus 5, so captions of 30 and 44 px give both a
		/// width of 49.
		/// </summary>
		protected void SetButtonSize()
		{
			int nMax;
			int nWidth;

			nMax																= LayoutManager.StringWidth(m_objOKButton, m_objOKButton.Text);
			nWidth																= LayoutManager.StringWidth(m_objCancelButton, m_objCancelButton.Text);
			if (nWidth > nMax)
			{
				nMax															= nWidth;
			}

			m_objOKButton.Width													= nMax + 5;
			m_objCancelButton.Width												= nMax + 5;
			m_objButtonsPanel.Height											= m_objOKButton.Height + 10;
		}

		protected void SetButtonLocation()
		{
			// Cancel sits flush with the right client edge, 5 px above the panel bottom; OK sits 5
			// px to its left, so a 300 px client width and 49 px buttons put Cancel at x 251 and
			// OK at x 197.
			int nX																= ClientSize.Width - m_objCancelButton.Width;
			int nY																= m_objButtonsPanel.Height - 5 - m_objCancelButton.Height;
			m_objCancelButton.Location											= new Point(nX, nY);
			nX																	= ClientSize.Width - (5 + 2 * m_objCancelButton.Width);
			m_objOKButton.Location												= new Point(nX, nY);
		}

		protected void ResizeDropDownBox(ComboBox objComboBox)
		{
			int nWidth															= 0;
			foreach (object objItem in objComboBox.Items)
			{
				int nItemWidth													= LayoutManager.StringWidth(objComboBox, objItem.ToString());
				if (nWidth < nItemWidth)
				{
					nWidth														= nItemWidth;
				}
			}
			// An empty item list still yields a width of EXTRAWIDTH.
			objComboBox.Width													= nWidth + EXTRAWIDTH;
		}

		protected void SetDialogSize()
		{
			// Calculate width
			int nWidth															= m_objLayoutManager.Width + (Bounds.Width - ClientSize.Width);

			// Calculate height
			int nHeight															= m_objLayoutManager.Height + (Bounds.Height - ClientSize.Height);
			nHeight																+= m_objButtonsPanel.Height;

			// Border sizes are added so the client area fits the layout, and each side is kept at
			// least half its configured minimum.
			Size																= new Size(Math.Max(nWidth, m_objSetupPOSProps.GetInt("Size.Width.Min")/2), Math.Max(nHeight, m_objSetupPOSProps.GetInt("Size.Height.Min")/2));
		}

		protected void CancelButtonClicked(object objSender, EventArgs objEventArgs)
		{
			DialogResult														= DialogResult.Cancel;
		}
	}
}
