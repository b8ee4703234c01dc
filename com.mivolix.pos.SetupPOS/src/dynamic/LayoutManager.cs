/*
 * Arranges Windows Forms controls as stacked rows on a Panel that fills a parent control, with
 * labels and controls lined up on a shared center column. Callers add controls or nested
 * LayoutManagers through Add, which wraps each one in a LayoutElement subclass and appends it to
 * the list. Layout then asks every element for its left width, right width and height, picks the
 * center column and a starting y, and has each element place itself in list order. Nested managers
 * become growable rows: they share the spare height, and each lays out its own content once it is
 * sized. Hide, Show, Resize and setParent can re-run Layout, but Add and Remove never do, and
 * removing an element disposes its controls unless the same control is being re-added.
 */
namespace com.mivolix.pos.SetupPOS.dynamic
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;
    using com.mivolix.pos.SetupPOS.dynamic.data;
    using com.mivolix.pos.SetupPOS.util;

    /// <summary>
    /// LayoutManager
    /// </summary>
    internal class LayoutManager
    {
        /// <summary>
        /// Horizonal Spacing size
        /// </summary>
        internal const int HorizonalSpacing = 5;   

        /// <summary>
        /// Vertical Spacing size
        /// </summary>
        internal const int VerticalSpacing = 5;   

        /// <summary>
        /// Edge space
        /// </summary>
        internal const int EdgeSpace = 1;         

        /// <summary>
        /// Parent Control
        /// </summary>
        protected Control m_objParent;         

        /// <summary>
        /// Panel
        /// </summary>
        protected Panel m_objPanel;            

        /// <summary>
        /// Element List
        /// </summary>
        private ArrayList m_objElementList = new ArrayList();   

        /// <summary>
        /// Graphics
        /// </summary>
        private static Graphics m_objGraphics;               

        /// <summary>
        /// True while a managed control is being re-added with a new element
        /// </summary>
        private bool m_bReplacing = false;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="objParent"></param>
        internal LayoutManager(Control objParent)
        {
            // The panel is attached to the parent at once; the parameterless constructor leaves it
            // detached until setParent is called.
            m_objParent = objParent;
            m_objPanel = new Panel();
            m_objParent.Controls.Add(m_objPanel);
            m_objPanel.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// constructor
        /// </summary>
        internal LayoutManager()
        {
            m_objParent = null;
            m_objPanel = new Panel();
            m_objPanel.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Set Parent Control
        /// </summary>
        /// <param name="objParent">Parent Control</param>
        internal void setParent(Control objParent)
        {
            // Passing the current parent again, including null twice, only re-runs Layout, which
            // returns at once when there are no rows.
            if (m_objParent == objParent)
            {
                Layout();
                return;
            }
            // The panel is detached from any earlier parent before it moves; a null argument
            // leaves it detached and with no parent.
            if (m_objParent != null)
            {
                m_objParent.Controls.Remove(m_objPanel);
                m_objParent = null;
            }
            if (objParent == null)
            {
                return;
            }
            m_objParent = objParent;
            // The panel takes the new parent's client size before Layout runs, because Layout
            // centres the rows against the panel's client size; attaching and docking follow.
            m_objPanel.Size = m_objParent.ClientSize;
            Layout();
            m_objParent.Controls.Add(m_objPanel);
            m_objPanel.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Add Method
        /// </summary>
        /// <param name="objChild">LayoutManager</param>
        /// <param name="objLabel">DataLabel</param>
        /// <param name="objDataToolTip">DataToolTip</param>
        internal void Add(LayoutManager objChild, DataLabel objLabel, DataToolTip objDataToolTip)
        {
            // A null label or tool-tip wrapper becomes a null string, meaning no label text and no
            // tool tip.
            Add(objChild, objLabel == null ? null : objLabel.Value, objDataToolTip == null ? null : objDataToolTip.Value);
        }

        /// <summary>
        /// Add Method
        /// </summary>
        /// <param name="objControl">Control</param>
        /// <param name="objLabel">DataLabel</param>
        /// <param name="objDataToolTip">DataToolTip</param>
        internal void Add(Control objControl, DataLabel objLabel, DataToolTip objDataToolTip)
        {
            // The label goes on the left when there is no DataLabel or its Location is 0; any
            // other Location puts it on the right.
            Add(objControl, objLabel == null ? null : objLabel.Value, objLabel == null ? true : (objLabel.Location == 0), objDataToolTip == null ? null : objDataToolTip.Value);
        }


        /// <summary>
        /// Add Method
        /// </summary>
        /// <param name="objChild">LayoutManager</param>
        /// <param name="strLabel">Label Text</param>
        /// <param name="strToolTip">Tool tip Text</param>
        internal void Add(LayoutManager objChild, String strLabel, String strToolTip)
        {
            // Nothing is added when the child's container or this panel is already disposed, for
            // example this panel after Unload; the case is only logged.
            if (objChild.m_objParent.IsDisposed || m_objPanel.IsDisposed)
            {
                Log.Fatal("adding disposed object");
                return;
            }
            // A nested manager is found by its container control, so adding the same child again
            // replaces its earlier row, and the new row is appended at the end of the list.
            LayoutElement objElement = GetElement(objChild.m_objParent);
            if (objElement != null)
            {
                objElement.Remove();
                m_objElementList.Remove(objElement);
                objElement = null;
            }
            m_objElementList.Add(new LayoutManagerElement(this, objChild, strLabel, strToolTip));
        }

        /// <summary>
        /// Add Method
        /// </summary>
        /// <param name="objControl">Control</param>
        /// <param name="strLabel">String label</param>
        /// <param name="bLeftLabel">label will be at left</param>
        /// <param name="strToolTip">String tool tip</param>
        internal void Add(Control objControl, String strLabel, bool bLeftLabel, String strToolTip = null)
        {
            // A disposed control, or this panel after Unload, is refused, and the only trace is a
            // log entry.
            if (objControl.IsDisposed || m_objPanel.IsDisposed)
            {
                Log.Fatal("adding disposed object");
                return;
            }
            // This replaces any earlier element for the same control; the earlier element's
            // Remove keeps that control undisposed so it can be wrapped again.
            LayoutElement objElement = GetElement(objControl);
            if (objElement != null)
            {
                // The flag is set only around this one Remove call, so every other removal still
                // disposes the control.
                m_bReplacing = true;
                objElement.Remove();
                m_bReplacing = false;
                m_objElementList.Remove(objElement);
                objElement = null;
            }
            // A check box carries its own text and gets a LayoutCheckBox with no separate Label,
            // while every other control gets a Label beside it. List order is the top-to-bottom
            // row order, so a replaced control moves to the bottom row.
            if (objControl is CheckBox)
            {
                m_objElementList.Add(new LayoutCheckBox(this, (CheckBox)objControl, strLabel, bLeftLabel, strToolTip));
            }
            else
            {
                m_objElementList.Add(new LayoutElement(this, objControl, strLabel, bLeftLabel, strToolTip));
            }
        }

        /// <summary>
        /// Remove the specified Control
        /// </summary>
        /// <param name="objControl">Control</param>
        internal void Remove(Control objControl)
        {
            // Controls that are not managed are ignored.
            LayoutElement objElement = GetElement(objControl);
            if (objElement == null)
            {
                return;
            }
            // The element's Remove disposes the control and its label, and the other rows keep
            // their positions until Layout runs again.
            objElement.Remove();
            m_objElementList.Remove(objElement);
        }

        /// <summary>
        /// Unload
        /// </summary>
        internal void Unload()
        {

            // Elements are removed from the front until the list is empty; nested managers unload
            // recursively through their own elements' Remove.
            while (m_objElementList.Count > 0)
            {
                ((LayoutElement)m_objElementList[0]).Remove();
                m_objElementList.Remove((LayoutElement)m_objElementList[0]);
            }
            if (m_objParent != null)
            {
                if (m_objParent.Parent != null)
                {
                    // A TabPage container is first moved within its TabControl. If it lies before
                    // the selected tab, the assignments shift each page after it, up to the
                    // selected index, one place left, and it takes the selected index: with pages
                    // A B C D, B at 1 and D selected at 3, the order becomes A C D B.
                    if (m_objParent is TabPage && m_objParent.Parent is TabControl)
                    {
                        TabControl objTabControl = (TabControl)m_objParent.Parent;
                        int iThis = objTabControl.TabPages.IndexOf((TabPage)m_objParent);
                        int iSelect = objTabControl.SelectedIndex;
                        if (iThis != iSelect)
                        {
                            if (iThis < iSelect)
                            {
                                for (int i = iThis; i < iSelect; i++)
                                {
                                    objTabControl.TabPages[i] = objTabControl.TabPages[i + 1];
                                }
                                objTabControl.TabPages[iSelect] = (TabPage)m_objParent;
                            }
                            else if (iThis > ++iSelect)
                            {
                                // The condition above increments iSelect, so here it holds the
                                // selected index plus one, and the page moves there while the
                                // pages between shift right: with A B C D, D at 3 and A selected
                                // at 0, the order becomes A D B C. A page directly after the
                                // selected one is left in place.
                                for (int i = iThis; i > iSelect; i--)
                                {
                                    objTabControl.TabPages[i] = objTabControl.TabPages[i - 1];
                                }
                                objTabControl.TabPages[iSelect] = (TabPage)m_objParent;
                            }
                        }
                    }
                    // The container is removed from its own parent, the panel is detached, and the
                    // container is disposed, so this manager cannot be reused after Unload.
                    m_objParent.Parent.Controls.Remove(m_objParent);
                }
                m_objParent.Controls.Remove(m_objPanel);
                m_objParent.Dispose();
            }
            // The panel is disposed even when there is no parent; from then on every Add call only
            // logs.
            m_objPanel.Dispose();
        }

        /// <summary>
        /// Hide the specified Control
        /// </summary>
        /// <param name="objControl">Control</param>
        internal void Hide(Control objControl)
        {
            LayoutElement objElement = GetElement(objControl);
            if (objElement == null)
            {
                return;
            }
            // Layout runs only when visibility actually changes. A hidden row measures zero in
            // every width and height, so the remaining rows close up.
            if (objElement.Visible)
            {
                objElement.Visible = false;
                Layout();
            }
        }

        /// <summary>
        /// Show the specified Control
        /// </summary>
        /// <param name="objControl">Control</param>
        internal void Show(Control objControl)
        {
            LayoutElement objElement = GetElement(objControl);
            if (objElement == null)
            {
                return;
            }
            if (!objElement.Visible)
            {
                objElement.Visible = true;
                Layout();
            }
        }

        /// <summary>
        /// Resize or Layout the specified Control
        /// </summary>
        /// <param name="objControl">Control</param>
        internal void Resize(Control objControl)
        {
            // Any managed control triggers a full Layout, because one control's new size can move
            // the center column and every later row.
            if (GetElement(objControl) == null)
            {
                return;
            }
            Layout();
        }

        // Local method

        /// <summary>
        /// Read all elements
        /// </summary>
        /// <param name="objControl">Control</param>
        /// <returns>LayoutElement</returns>
        protected LayoutElement GetElement(Control objControl)
        {
            // Linear search that returns the first element whose control matches by reference; for
            // a nested manager that control is the child's container, or its panel when the child
            // had no parent.
            foreach (LayoutElement objElement in m_objElementList)
            {
                if (objElement.IsElement(objControl))
                {
                    return objElement;
                }
            }
            return null;
        }

        /// <summary>
        /// Horizonal Width Size
        /// </summary>
        internal int Width
        {
            // Width needed to show every row: the widest single row, or the two column maxima plus
            // the 5-pixel gap if that is larger, plus 2 pixels, plus the parent's border (outer
            // width minus the panel's client width) when there is a parent. For example, maxima of
            // 80 and 120 give 205, and a parent 300 wide around a 290-wide client area gives 205 +
            // 10 + 2 = 217.
            get
            {
                int iMaxLeftWidth = 0;
                int iMaxRightWidth = 0;
                int iMaxTotalWidth = 0;
                foreach (LayoutElement objElement in m_objElementList)
                {
                    iMaxLeftWidth = Math.Max(iMaxLeftWidth, objElement.LeftWidth);
                    iMaxRightWidth = Math.Max(iMaxRightWidth, objElement.RightWidth);
                    iMaxTotalWidth = Math.Max(iMaxTotalWidth, objElement.TotalWidth);
                }
                iMaxTotalWidth = Math.Max(iMaxTotalWidth, iMaxLeftWidth + iMaxRightWidth + 5);
                if (m_objParent == null)
                {
                    return iMaxTotalWidth + 1 + 1;
                }
                else
                {
                    return iMaxTotalWidth + m_objParent.Bounds.Width - m_objPanel.ClientSize.Width + 1 + 1;
                }
            }
        }

        /// <summary>
        /// Vertical Height Size
        /// </summary>
        internal int Height
        {
            // Sums the row heights, each of which already includes 5 pixels of spacing below it.
            // With a parent, the last row's spacing is dropped and the parent's border height plus
            // 2 is added: two 20-pixel controls give 50, then 45 plus the border plus 2.
            get
            {
                int iHeight = 0;
                foreach (LayoutElement objElement in m_objElementList)
                {
                    iHeight += objElement.Height;
                }
                if (m_objParent == null)
                {
                    return iHeight + 1 + 1;
                }
                else
                {
                    return iHeight - 5 + m_objParent.Bounds.Height - m_objPanel.ClientSize.Height + 1 + 1;
                }
            }
        }

        /// <summary>
        /// Layouts the specified Control
        /// </summary>
        internal void Layout()
        {
            if (m_objElementList.Count == 0)
            {
                return;
            }
            // Only LeftWidth and RightWidth build the columns here; nested managers report zero
            // for both, so they never move the center column.
            int iMaxLeftWidth = 0;
            int iMaxRightWidth = 0;
            int iHeight = 0;
            int iTotalWidth = 0;
            int iCountDynamicElements = 0;
            foreach (LayoutElement objElement in m_objElementList)
            {
                iMaxLeftWidth = Math.Max(iMaxLeftWidth, objElement.LeftWidth);
                iMaxRightWidth = Math.Max(iMaxRightWidth, objElement.RightWidth);
                iHeight += objElement.Height;
                // Only visible nested managers count as growable.
                if (objElement.Growable)
                {
                    iCountDynamicElements++;
                }
            }
            // Drops the 5-pixel spacing counted below the last row.
            iHeight -= 5;

            // Horizonal Center
            iTotalWidth = iMaxLeftWidth + iMaxRightWidth + 5;

            // The center column is the x where left parts end and right parts begin. When the
            // panel is narrower than both columns, the rows start at the left edge; otherwise the
            // block is centred: maxima of 80 and 120 give a total of 205, and in a 305-pixel panel
            // the center is 80 + (305 - 205) / 2 = 130.
            int iHorizonalCenter = m_objPanel.ClientSize.Width < iTotalWidth ? iMaxLeftWidth : iMaxLeftWidth + (m_objPanel.ClientSize.Width - iTotalWidth) / 2;

            // Vertical
            int iVerticalExtra = m_objPanel.ClientSize.Height < iHeight ? 0 : m_objPanel.ClientSize.Height - iHeight;
            // The spare height is 0 whenever the content does not fit.
            int iVerticalLocation = 0;
            // Without growable rows, the block starts a third of the way into the spare height, so
            // a 400-pixel panel with 250 pixels of content starts at 50. Otherwise the rows start
            // at the top and each growable row gets an equal share, 75 each for two rows, with any
            // remainder dropped by integer division.
            if (iCountDynamicElements == 0)
            {
                iVerticalLocation = iVerticalExtra / 3;
            }
            else
            {
                iVerticalExtra /= iCountDynamicElements;
            }

            // Locate
            m_objPanel.Visible = false;
            foreach (LayoutElement objElement in m_objElementList)
            {
                // Each element places itself at the running y and returns the height it used,
                // which moves the next row down; hidden rows return 0, and plain rows ignore the
                // extra height.
                iVerticalLocation += objElement.Locate(iHorizonalCenter, iVerticalLocation, iVerticalExtra);
            }
            m_objPanel.Visible = true;
        }

        /// <summary>
        /// Get the string width
        /// </summary>
        /// <param name="objControl">Control</param>
        /// <param name="strText">Target text</param>
        /// <returns>Critical text size</returns>
        internal static int StringWidth(Control objControl, String strText)
        {
            // One Graphics object, created from MainFrame.Instance on first use, is shared by
            // every manager for measuring, so that frame must exist before the first call.
            if (m_objGraphics == null)
            {
                m_objGraphics = MainFrame.Instance.CreateGraphics();
            }
            Font objFont = objControl.Font;
            // Text for every control except a ComboBox is measured in a font one size larger,
            // which widens the result; 5 pixels are added on top of the measured width.
            if (!(objControl is ComboBox))
            {
                objFont = new Font(objControl.Font.FontFamily, objControl.Font.Size + 1, objControl.Font.Style, objControl.Font.Unit, objControl.Font.GdiCharSet);
            }
            return m_objGraphics.MeasureString(strText, objFont).ToSize().Width + 5;
        }

        /// <summary>
        /// Layout element for individual controls
        /// </summary>
        protected class LayoutElement
        {
            /// <summary>
            /// LayoutManager
            /// </summary>
            protected LayoutManager m_objParent;               

            /// <summary>
            /// Control
            /// </summary>
            protected Control m_objControl;

            /// <summary>
            /// Label
            /// </summary>
            protected Label m_objLabel;                     

            /// <summary>
            /// Tool tip
            /// </summary>
            protected ToolTip m_objTooltip;                  

            /// <summary>
            /// label at left
            /// </summary>
            protected bool m_bLeftLabel = true;           

            /// <summary>
            /// Control visible
            /// </summary>
            protected bool m_bVisible = true;

            /// <summary>
            /// LayoutElement
            /// </summary>
            protected LayoutElement()
            {
            }

            /// <summary>
            /// LayoutElement 
            /// </summary>
            /// <param name="objParent">LayoutManager</param>
            /// <param name="objControl">Control</param>
            /// <param name="strLabel">String</param>
            /// <param name="bLeftLabel">Label will be at left</param>
            /// <param name="strToolTip">String</param>
            internal LayoutElement(LayoutManager objParent, Control objControl, String strLabel, bool bLeftLabel, String strToolTip)
            {
                // A Label is always created, even without text; with a null label it keeps the
                // Label's default width and still takes up space in its column.
                m_objParent = objParent;
                m_objControl = objControl;
                m_objLabel = new Label();
                m_bLeftLabel = bLeftLabel;
                if (strLabel != null)
                {
                    m_objLabel.Name = strLabel;
                    m_objLabel.Text = strLabel;
                    m_objLabel.Width = StringWidth(m_objLabel, strLabel);
                }
                // The same tip text is attached to both the control and its label.
                if (strToolTip != null)
                {
                    m_objTooltip = new System.Windows.Forms.ToolTip();
                    m_objTooltip.SetToolTip(m_objControl, strToolTip);
                    m_objTooltip.SetToolTip(m_objLabel, strToolTip);
                }
                // A label left of the center aligns right so its text ends at the center; a label
                // on the right aligns left so its text starts there.
                m_objLabel.TextAlign = m_bLeftLabel ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
                // The label copies the control's current visibility, but m_bVisible stays true, so
                // a control hidden beforehand still counts in the layout until Hide is called.
                m_objLabel.Visible = m_objControl.Visible;
                // Anchor and Dock are cleared so the positions Locate sets are not changed when
                // the panel resizes.
                m_objControl.Anchor = AnchorStyles.None;
                m_objControl.Dock = DockStyle.None;
                m_objControl.TabStop = true;
                m_objLabel.Anchor = AnchorStyles.None;
                m_objLabel.Dock = DockStyle.None;
                m_objLabel.TabStop = false;
                // The label is made at least as tall as the control so its middle-aligned text
                // lines up with the control.
                m_objLabel.Height = Math.Max(m_objLabel.Height, m_objControl.Height);
                if (m_bLeftLabel)
                {
                    m_objParent.m_objPanel.Controls.Add(m_objLabel);
                    m_objParent.m_objPanel.Controls.Add(m_objControl);
                }
                else
                {
                    m_objParent.m_objPanel.Controls.Add(m_objControl);
                    m_objParent.m_objPanel.Controls.Add(m_objLabel);
                }
            }

            /// <summary>
            /// Get the Total horizonal  element width size
            /// </summary>
            internal virtual int TotalWidth
            {
                // Label, control and the 5-pixel gap between them; this value is read only by the
                // manager's Width property.
                get
                {
                    if (m_bVisible == false)
                    {
                        return 0;
                    }
                    return m_objLabel.Width + m_objControl.Width + 5;
                }
            }

            /// <summary>
            /// Get the Left horizonal  element width size
            /// </summary>
            internal virtual int LeftWidth
            {
                // The part left of the center column is the label when it sits on the left and the
                // control otherwise; a hidden row gives 0, so it does not widen the column.
                get
                {
                    if (m_bVisible)
                    {
                        if (m_bLeftLabel)
                        {
                            return m_objLabel.Width;
                        }
                        else
                        {
                            return m_objControl.Width;
                        }
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Get the Right horizonal  element width size
            /// </summary>
            internal virtual int RightWidth
            {
                get
                {
                    if (m_bVisible)
                    {
                        if (m_bLeftLabel)
                        {
                            return m_objControl.Width;
                        }
                        else
                        {
                            return m_objLabel.Width;
                        }
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Get the Vertical element height size
            /// </summary>
            internal virtual int Height
            {
                // Control height plus 5 pixels of spacing; the label's height is not counted.
                get
                {
                    if (m_bVisible == false)
                    {
                        return 0;
                    }
                    return m_objControl.Height + 5;
                }
            }

            /// <summary>
            /// Position Size
            /// </summary>
            /// <param name="iHorizonalCenter">Horizonal Center</param>
            /// <param name="iVerticalLocation">Vertical Location</param>
            /// <param name="iVerticalExtra">Vertical Extra</param>
            /// <returns>Control Height Size</returns>
            internal virtual int Locate(int iHorizonalCenter, int iVerticalLocation, int iVerticalExtra)
            {
                // With the label on the left, its right edge sits on the center and the control
                // starts HorizonalSpacing to the right: with the center at 130 and a 60-pixel
                // label, the label goes to x 70 and the control to 135. With the label on the
                // right the two swap, so the control ends at the center. The returned height
                // matches Height.
                if (m_bVisible == false)
                {
                    return 0;
                }
                Point objPointLabel = new Point(0, iVerticalLocation);
                Point objPointControl = new Point(iHorizonalCenter + HorizonalSpacing, iVerticalLocation);
                if (m_bLeftLabel)
                {
                    objPointLabel.X = iHorizonalCenter - m_objLabel.Width;
                    m_objLabel.Location = objPointLabel;
                    m_objControl.Location = objPointControl;
                }
                else
                {
                    objPointLabel.X = iHorizonalCenter - m_objControl.Width;
                    m_objControl.Location = objPointLabel;
                    m_objLabel.Location = objPointControl;
                }
                return m_objControl.Height + 5;
            }

            /// <summary>
            /// This method checks whether the Control is an element
            /// </summary>
            /// <param name="objControl">Control</param>
            /// <returns>
            ///      true if the Control is an element. 
            /// 　　 false if the Control is not an element.
            /// </returns>
            internal virtual bool IsElement(Control objControl)
            {
                // Matches by reference only.
                return m_objControl == objControl;
            }

            /// <summary>
            /// Control visible
            /// </summary>
            internal virtual bool Visible
            {
                // Sets both control and label; the label is null for nested-manager rows, which
                // use this setter. Rows move only when Layout runs again.
                set
                {
                    m_bVisible = value;
                    m_objControl.Visible = value;
                    if (m_objLabel != null)
                    {
                        m_objLabel.Visible = value;
                    }
                }
                get { return m_bVisible; }
            }

            /// <summary>
            /// Remove the specified Control
            /// </summary>
            internal virtual void Remove()
            {
                // The label and tool tip belong to the element and are disposed on every removal.
                if (m_objLabel != null)
                {
                    m_objParent.m_objPanel.Controls.Remove(m_objLabel);
                }
                m_objParent.m_objPanel.Controls.Remove(m_objControl);
                if (m_objTooltip != null)
                {
                    m_objTooltip.Dispose();
                }
                if (m_objLabel != null)
                {
                    m_objLabel.Dispose();
                }
                // Unless it is being re-added, the control is disposed too, so an element cannot
                // be re-added after removal.
                if (!m_objParent.m_bReplacing)
                {
                    m_objControl.Dispose();
                }
            }

            /// <summary>
            /// Dynamic allocation
            /// </summary>
            internal virtual bool Growable
            {
                // Plain rows never receive spare vertical height.
                get
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Layout element for check boxes
        /// </summary>
        protected class LayoutCheckBox : LayoutElement
        {
            // Specifications of size when euqal to 96dpi
            private static int CHECKBOXWIDTH = 14;	// pixel
            /// <summary>
            /// The check box's own height is this value plus one pixel above and below, and its row
            /// advances by this value plus 5.
            /// </summary>
            private static int CHECKBOXHEIGHT = 16;	// pixel

            /// <summary>
            /// LayoutCheckBox
            /// </summary>
            /// <param name="objParent">LayoutManager</param>
            /// <param name="objControl">Control</param>
            /// <param name="strLabel">String</param>
            /// <param name="bLeftLabel">bool</param>
            /// <param name="strToolTip">String</param>
            internal LayoutCheckBox(LayoutManager objParent, CheckBox objControl, String strLabel, bool bLeftLabel, String strToolTip)
            {
                // There is no separate Label: the check box's own Text acts as the label, so only
                // this one control goes onto the panel.
                m_objParent = objParent;
                m_objControl = objControl;
                m_objLabel = null;
                m_bLeftLabel = bLeftLabel;
                // The height is fixed at 18 pixels whatever the font.
                m_objControl.Height = CHECKBOXHEIGHT + 1 + 1;
                if (strLabel != null)
                {
                    m_objControl.Name = strLabel;
                    m_objControl.Text = strLabel;
                    // The width covers the text (StringWidth, which includes its own 5-pixel pad),
                    // the 5-pixel spacing and the 14-pixel box, so text measuring 50 gives 69.
                    // Without text the control is an 18-pixel square.
                    m_objControl.Width = StringWidth(objControl, strLabel) + HorizonalSpacing + CHECKBOXWIDTH;
                }
                else
                {
                    m_objControl.Width = m_objControl.Height;
                }
                // For a left label the box is drawn on the right and the text is right-aligned, so
                // the text sits left of the center column and the box right of it; otherwise the
                // reverse.
                objControl.CheckAlign = bLeftLabel ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
                objControl.TextAlign = bLeftLabel ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
                if (strToolTip != null)
                {
                    m_objTooltip = new System.Windows.Forms.ToolTip();
                    m_objTooltip.SetToolTip(m_objControl, strToolTip);
                }
                m_objControl.Anchor = AnchorStyles.None;
                m_objControl.Dock = DockStyle.None;
                m_objControl.TabStop = true;
                m_objParent.m_objPanel.Controls.Add(m_objControl);
            }

            /// <summary>
            /// Get the vertical check box width size
            /// </summary>
            internal override int TotalWidth
            {
                get
                {
                    if (m_bVisible == false)
                    {
                        return 0;
                    }
                    return m_objControl.Width;
                }
            }

            /// <summary>
            /// Get the left horizonal check box width size
            /// </summary>
            internal override int LeftWidth
            {
                // Splits the control into a text part and a box part so it lines up with the other
                // rows: for the 69-pixel example with a left label, LeftWidth is 69 - 14 - 5 = 50
                // and RightWidth is 14.
                get
                {
                    if (m_bVisible)
                    {
                        if (m_bLeftLabel)
                        {
                            return m_objControl.Width - CHECKBOXWIDTH - 5;
                        }
                        else
                        {
                            return CHECKBOXWIDTH;
                        }
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Get the right horizonal check box width size
            /// </summary>
            internal override int RightWidth
            {
                get
                {
                    if (m_bVisible)
                    {
                        if (m_bLeftLabel)
                        {
                            return CHECKBOXWIDTH;
                        }
                        else
                        {
                            return m_objControl.Width - CHECKBOXWIDTH - 5;
                        }
                    }
                    return 0;
                }
            }

            /// <summary>
            ///  Get the vertical check box height size
            /// </summary>
            internal override int Height
            {
                get
                {
                    if (m_bVisible == false)
                    {
                        return 0;
                    }
                    return CHECKBOXHEIGHT + 5;
                }
            }

            /// <summary>
            /// Position Size
            /// </summary>
            /// <param name="iHorizonalCenter">Horizonal Center</param>
            /// <param name="iVerticalLocation">Vertical Location</param>
            /// <param name="iVerticalExtra">Vertical Extra</param>
            /// <returns>Control Height Size</returns>
            internal override int Locate(int iHorizonalCenter, int iVerticalLocation, int iVerticalExtra)
            {
                if (m_bVisible == false)
                {
                    return 0;
                }
                // The left edge is set so the text part ends at the center column; with the box on
                // the right, the box then spans center + 5 to center + 19, the same start as other
                // rows' controls. The control sits one pixel higher than the row's y.
                m_objControl.Location = new Point(iHorizonalCenter - LeftWidth, iVerticalLocation - 1);
                return CHECKBOXHEIGHT + 5;
            }

            /// <summary>
            /// Control visible(check box)
            /// </summary>
            internal override bool Visible
            {
                set
                {
                    // There is no separate label to hide.
                    m_bVisible = value;
                    m_objControl.Visible = value;
                }
                get { return m_bVisible; }
            }

            /// <summary>
            /// Remove the specified Control(check box)
            /// </summary>
            internal override void Remove()
            {
                // Only the control and the tool tip need releasing, and the control is kept when
                // it is being re-added.
                m_objParent.m_objPanel.Controls.Remove(m_objControl);
                if (m_objTooltip != null)
                {
                    m_objTooltip.Dispose();
                }
                if (!m_objParent.m_bReplacing)
                {
                    m_objControl.Dispose();
                }
            }
        }

        /// <summary>
        /// Layout element for elements that have internal layout.
        /// </summary>
        protected class LayoutManagerElement : LayoutElement
        {
            /// <summary>
            /// LayoutManager
            /// </summary>
            protected LayoutManager m_objChild;

            /// <summary>
            /// LayoutManagerElement
            /// </summary>
            /// <param name="objParent">LayoutManager</param>
            /// <param name="objChild">LayoutManager</param>
            /// <param name="strLabel">String</param>
            /// <param name="strToolTip">String</param>
            internal LayoutManagerElement(LayoutManager objParent, LayoutManager objChild, String strLabel, String strToolTip)
            {
                // The row's control is the child's container; when the child has no parent, the
                // child's bare panel is used instead and an error is logged.
                m_objParent = objParent;
                m_objChild = objChild;
                if (objChild.m_objParent == null)
                {
                    Log.Error("This message should never be read");
                    m_objControl = objChild.m_objPanel;
                }
                else
                {
                    m_objControl = objChild.m_objParent;
                }

                // The control is anchored on all sides so it stretches with this panel; Locate
                // sets the anchors again for each row.
                m_objControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                m_objControl.Dock = DockStyle.None;
                m_objControl.TabStop = false;
                if (strToolTip != null)
                {
                    m_objTooltip = new System.Windows.Forms.ToolTip();
                    m_objTooltip.SetToolTip(m_objControl, strToolTip);
                    m_objTooltip.SetToolTip(m_objChild.m_objPanel, strToolTip);
                }
                // The label text names and titles the container and the child's panel instead of
                // creating a Label.
                if (strLabel != null)
                {
                    m_objControl.Name = strLabel;
                    m_objControl.Text = strLabel;
                    m_objChild.m_objPanel.Name = strLabel;
                    m_objChild.m_objPanel.Text = strLabel;
                }
                m_objParent.m_objPanel.Controls.Add(m_objControl);
            }

            /// <summary>
            /// Get the Left horizonal  element width size
            /// </summary>
            internal override int LeftWidth
            {
                // Zero left and right widths keep nested rows out of the center-column
                // calculation; their width shows only through TotalWidth in the Width property.
                get
                {
                    return 0;
                }
            }

            /// <summary>
            /// Get the Right horizonal  element width size
            /// </summary>
            internal override int RightWidth
            {
                get
                {
                    return 0;
                }
            }

            /// <summary>
            /// Get the Total horizonal  element width size
            /// </summary>
            internal override int TotalWidth
            {
                get
                {
                    if (m_bVisible == false)
                    {
                        return 0;
                    }
                    return m_objChild.Width;
                }
            }

            /// <summary>
            /// Get the Vertical element height size
            /// </summary>
            internal override int Height
            {
                get
                {
                    if (m_bVisible == false)
                    {
                        return 0;
                    }
                    // The child's needed height plus 5 spacing; Locate adds this row's share of
                    // the spare height.
                    return m_objChild.Height + 5;
                }
            }

            /// <summary>
            /// Position Size
            /// </summary>
            /// <param name="iHorizonalCenter">Horizonal Center</param>
            /// <param name="iVerticalLocation">Vertical Location</param>
            /// <param name="iVerticalExtra">Vertical Extra</param>
            /// <returns>Control Height Size</returns>
            internal override int Locate(int iHorizonalCenter, int iVerticalLocation, int iVerticalExtra)
            {
                if (m_bVisible == false)
                {
                    return 0;
                }
                // Only a row placed at the very top keeps the top anchor; lower rows are anchored
                // to the bottom, left and right.
                if (iVerticalLocation == 0)
                {
                    m_objControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                }
                else
                {
                    m_objControl.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                }
                // The height is the child's needed height plus this row's share of spare height.
                // The bounds span the panel width inset by one pixel on each side and the height
                // inset by two, so a child height of 100 and a share of 75 give 173 pixels and a
                // returned 180.
                int iControlHeight = m_objChild.Height + iVerticalExtra;
                m_objControl.Bounds = new Rectangle(m_objParent.m_objPanel.Left + 1, m_objParent.m_objPanel.Top + iVerticalLocation + 1, m_objParent.m_objPanel.ClientSize.Width - 1 - 1, iControlHeight - 1 - 1);

                // The child is laid out after its container is sized, so its fill-docked panel
                // centres against the new size.
                m_objChild.Layout();
                return iControlHeight + 5;
            }

            /// <summary>
            /// Remove the specified Control
            /// </summary>
            internal override void Remove()
            {
                // Unloading the child disposes its rows, and its container when it has one; the
                // container is then detached and disposed here whatever the replacing flag says.
                m_objChild.Unload();
                if (m_objTooltip != null)
                {
                    m_objTooltip.Dispose();
                }
                m_objParent.m_objPanel.Controls.Remove(m_objControl);
                m_objControl.Dispose();
            }

            /// <summary>
            /// Dynamic allocation
            /// </summary>
            internal override bool Growable
            {
                // Visible nested rows share the spare height.
                get { return m_bVisible; }
            }
        }
    }
}
