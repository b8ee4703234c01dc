/*
 * Builds a small tool that lists point-of-service devices found by PosExplorer in a tree and runs
 * an interactive CheckHealth on the selected one. InitializeTree fills the tree once at startup
 * with devices that match a fixed manufacturer name and compatibility level. Each device node's
 * Tag holds its DeviceInfo, and the tooltip, selection and button handlers all use that Tag to
 * tell device nodes from type nodes. Clicking the button opens, claims where needed, enables,
 * health-checks and closes the device, and any exception chain is written to the trace box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System.Text;
using Microsoft.PointOfService;

namespace CheckHealthTest
{
    public class MainForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.Container components;
        /// <summary>
        /// Top-level nodes are device types; child nodes carry a DeviceInfo in Tag, and type nodes
        /// have no Tag.
        /// </summary>
        private System.Windows.Forms.TreeView m_objDeviceTree;
        private System.Windows.Forms.Panel m_objPanel;
        /// <summary>
        /// Receives formatted exception chains; ExecuteCheckHealth clears it at the start of each
        /// run.
        /// </summary>
        private System.Windows.Forms.TextBox m_objTraceText;
        /// <summary>
        /// Must be created before InitializeTree runs, since the tree is filled from its GetDevices
        /// result.
        /// </summary>
        private PosExplorer m_objExplorer;
        private System.Windows.Forms.Button btnCheckHealth;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Shows the CheckHealthText reported by the device after each attempt, including attempts
        /// where CheckHealth threw.
        /// </summary>
        private System.Windows.Forms.TextBox m_objHealthText;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolTip m_objToolTip;
        /// <summary>
        /// Caches the text last given to the tooltip so it is only reset when the hovered content
        /// changes; it must never be null, because MouseMove calls Equals on it.
        /// </summary>
        string m_strToolTipInfo;

        /// <summary>
        /// InitializeComponent must run first so the tree control exists, and m_objExplorer must be
        /// set before InitializeTree uses it.
        /// </summary>
        public MainForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Set object
            m_objExplorer = new PosExplorer();

            m_objToolTip = new ToolTip();
            m_objToolTip.InitialDelay = 10;
            // Starting with an empty string matches the tooltip's initial hidden state, so leaving
            // a device node with no prior tooltip does nothing.
            m_strToolTipInfo = "";

            // Initialize tree
            InitializeTree();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is released here; the tooltip created in the constructor
            // is not added to it.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_objDeviceTree = new System.Windows.Forms.TreeView();
            this.m_objPanel = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_objHealthText = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.m_objTraceText = new System.Windows.Forms.TextBox();
            this.btnCheckHealth = new System.Windows.Forms.Button();
            this.m_objPanel.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_objDeviceTree
            // 
            this.m_objDeviceTree.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_objDeviceTree.HideSelection = false;
            this.m_objDeviceTree.ImageIndex = -1;
            this.m_objDeviceTree.Location = new System.Drawing.Point(0, 0);
            this.m_objDeviceTree.Name = "m_objDeviceTree";
            this.m_objDeviceTree.SelectedImageIndex = -1;
            this.m_objDeviceTree.Size = new System.Drawing.Size(144, 390);
            this.m_objDeviceTree.Sorted = true;
            this.m_objDeviceTree.TabIndex = 0;
            this.m_objDeviceTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_objDeviceTree_AfterSelect);
            this.m_objDeviceTree.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_objDeviceTree_MouseMove);
            // 
            // m_objPanel
            // 
            this.m_objPanel.Controls.Add(this.panel2);
            this.m_objPanel.Controls.Add(this.panel1);
            this.m_objPanel.Controls.Add(this.label2);
            this.m_objPanel.Controls.Add(this.m_objTraceText);
            this.m_objPanel.Controls.Add(this.btnCheckHealth);
            this.m_objPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_objPanel.Location = new System.Drawing.Point(144, 0);
            this.m_objPanel.Name = "m_objPanel";
            this.m_objPanel.Size = new System.Drawing.Size(490, 390);
            this.m_objPanel.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_objHealthText);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 86);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(490, 24);
            this.panel2.TabIndex = 8;
            // 
            // m_objHealthText
            // 
            this.m_objHealthText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_objHealthText.Location = new System.Drawing.Point(104, 0);
            this.m_objHealthText.Name = "m_objHealthText";
            this.m_objHealthText.ReadOnly = true;
            this.m_objHealthText.Size = new System.Drawing.Size(370, 19);
            this.m_objHealthText.TabIndex = 7;
            this.m_objHealthText.Text = "";
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Right;
            this.label3.Location = new System.Drawing.Point(474, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(16, 24);
            this.label3.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 24);
            this.label1.TabIndex = 6;
            this.label1.Text = "CheckHealthText";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 110);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(490, 24);
            this.panel1.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label2.Location = new System.Drawing.Point(0, 134);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(490, 16);
            this.label2.TabIndex = 6;
            this.label2.Text = "Exception Information";
            // 
            // m_objTraceText
            // 
            this.m_objTraceText.BackColor = System.Drawing.SystemColors.Window;
            this.m_objTraceText.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_objTraceText.Location = new System.Drawing.Point(0, 150);
            this.m_objTraceText.Multiline = true;
            this.m_objTraceText.Name = "m_objTraceText";
            this.m_objTraceText.ReadOnly = true;
            this.m_objTraceText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.m_objTraceText.Size = new System.Drawing.Size(490, 240);
            this.m_objTraceText.TabIndex = 4;
            this.m_objTraceText.Text = "";
            this.m_objTraceText.WordWrap = false;
            // 
            // btnCheckHealth
            // 
            this.btnCheckHealth.Location = new System.Drawing.Point(8, 16);
            this.btnCheckHealth.Name = "btnCheckHealth";
            this.btnCheckHealth.Size = new System.Drawing.Size(136, 48);
            this.btnCheckHealth.TabIndex = 2;
            this.btnCheckHealth.Text = "CheckHealth";
            this.btnCheckHealth.Click += new System.EventHandler(this.btnCheckHealth_Click);
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(634, 390);
            this.Controls.Add(this.m_objPanel);
            this.Controls.Add(this.m_objDeviceTree);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "CheckHealth ｲ簗ﾔ";
            this.m_objPanel.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main() 
        {
            Application.Run(new MainForm());
        }

        /// <summary>
        /// Initialize device tree.
        /// </summary>
        protected void InitializeTree()
        {
            // Groups matching devices by type: the Hashtable maps a type string to its node, which
            // is created on the first device of that type, so types with no matching device get no
            // node.
            DeviceCollection objDevices = m_objExplorer.GetDevices();
            Hashtable objTable = new Hashtable();
            TreeNode objDeviceNode = null;
            TreeNode objTypeNode = null;
            string strLogicalName = null;

            // Get device
            foreach (DeviceInfo objInfo in objDevices)
            {
                // Vendor's service object device only.
                if (objInfo.ManufacturerName == "IXVOMEX MIVOLIX" &&
                    objInfo.Compatibility == DeviceCompatibilities.CompatibilityLevel1 &&
                    objInfo.LogicalNames != null && objInfo.LogicalNames.Length > 0)
                {
                    // Only the first logical name labels the node; the tooltip lists them all.
                    strLogicalName = objInfo.LogicalNames[0];

                    // Get device type node
                    objTypeNode = (TreeNode)objTable[objInfo.Type];

                    // Is the node already created?
                    if (objTypeNode == null)
                    {
                        objTypeNode = new TreeNode(objInfo.Type);
                    }

                    // Create device node
                    objDeviceNode = new TreeNode(strLogicalName);
                    // The DeviceInfo in Tag is what later lets the handlers pass the exact device
                    // to CreateInstance.
                    objDeviceNode.Tag = objInfo;

                    // Add device node
                    objTypeNode.Nodes.Add(objDeviceNode);

                    // Replace device type node
                    objTable[objInfo.Type] = objTypeNode;
                }
            }

            // Display tree
            this.SuspendLayout();
            // Clearing first keeps a repeated call from duplicating nodes; the tree's Sorted
            // setting orders the type nodes whatever order the Hashtable yields them in.
            m_objDeviceTree.Nodes.Clear();
            foreach (DictionaryEntry objEntry in objTable)
            {
                m_objDeviceTree.Nodes.Add((TreeNode)objEntry.Value);
            }
            this.ResumeLayout(true);

            objTable.Clear();
        }

        /// <summary>
        /// Process on click CheckHealth button.
        /// Execute CheckHealth.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCheckHealth_Click(object sender, System.EventArgs e)
        {
            TreeNode objNode = m_objDeviceTree.SelectedNode;
            // The button is enabled before anything is selected, so this check also guards against
            // type nodes and an empty selection.
            if (objNode != null && objNode.Tag is DeviceInfo)
            {
                try
                {
                    ExecuteCheckHealth((DeviceInfo)(objNode.Tag));
                }
                catch (Exception exception)
                {
                    Exception innerException = exception;
                    StringBuilder objSb = new StringBuilder();

                    objSb.Append("================== Exception =====================\r\n");

                    // Walks the InnerException chain, writing one block per exception; for
                    // example, a PosControlException wrapping one other exception yields two
                    // blocks separated by the InnerException divider.
                    do
                    {
                        objSb.AppendFormat("{0}\r\n", innerException.GetType().FullName);

                        if (innerException is PosControlException)
                        {
                            // ErrorCode/ErrorCodeExtended only exist in PosControlException
                            PosControlException objPosException = (PosControlException)innerException;
                            // ErrorCode is printed both as its enum name and as its integer value,
                            // followed by the extended code.
                            objSb.AppendFormat("ErrorCode : {0} ({1})\r\nErrorCodeExtended : {2}\r\n",
                                objPosException.ErrorCode, (int)objPosException.ErrorCode, objPosException.ErrorCodeExtended);
                        }

                        objSb.AppendFormat("Message : {0}\r\n", innerException.Message);
                        objSb.AppendFormat("Target : {0}\r\n", innerException.TargetSite);
                        objSb.Append("## StackTrace ##\r\n");
                        objSb.Append(innerException.StackTrace);
                        objSb.Append("\r\n");

                        // Nested exception
                        innerException = innerException.InnerException;

                        if (innerException != null)
                        {
                            objSb.Append("---------InnerException-----------\r\n");
                        }

                    } while (innerException != null);

                    objSb.Append("\r\n");

                    // Appending rather than replacing keeps anything already in the trace box,
                    // which ExecuteCheckHealth cleared when this run began.
                    m_objTraceText.AppendText(objSb.ToString());
                }
            }
        }

        /// <summary>
        /// Displayed and a tool tip is hidden according to the mouse movement. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_objDeviceTree_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only device nodes produce a tooltip; hovering a type node or empty space takes the
            // else branch and hides it.
            TreeNode objNode = m_objDeviceTree.GetNodeAt(e.X, e.Y);
            if (objNode != null && objNode.Tag is DeviceInfo)
            {
                DeviceInfo objDeviceInfo = (DeviceInfo)objNode.Tag;
                TextWriter objWriter = new StringWriter();
                objWriter.Flush();
                objWriter.WriteLine("Compatibility : {0}", objDeviceInfo.Compatibility);
                objWriter.WriteLine("Description : {0}", objDeviceInfo.Description);
                objWriter.WriteLine("HardwareDescription : {0}", objDeviceInfo.HardwareDescription);
                objWriter.WriteLine("HardwareId : {0}", objDeviceInfo.HardwareId);
                objWriter.WriteLine("HardwarePath : {0}", objDeviceInfo.HardwarePath);
                objWriter.WriteLine("IsDefault : {0}", objDeviceInfo.IsDefault);
                objWriter.WriteLine("LogicalName :");
                if (objDeviceInfo.LogicalNames != null)
                {
                    foreach (string objLNN in objDeviceInfo.LogicalNames)
                    {
                        objWriter.WriteLine("        {0}", objLNN);
                    }
                }
                objWriter.WriteLine("ManufacturerName : {0}", objDeviceInfo.ManufacturerName);
                objWriter.WriteLine("ServiceObjectName : {0}", objDeviceInfo.ServiceObjectName);
                objWriter.WriteLine("AssemblyVersion : {0}", objDeviceInfo.ServiceObjectVersion);
                objWriter.WriteLine("Type : {0}", objDeviceInfo.Type);
                // The last line uses Write rather than WriteLine, so the tooltip text has no
                // trailing newline.
                objWriter.Write("UposVersion : {0}", objDeviceInfo.UposVersion);

                // Confirm whether the tool tip content is changed
                if (!m_strToolTipInfo.Equals(objWriter.ToString()))
                {
                    // Change of tool tip information
                    m_objToolTip.SetToolTip(m_objDeviceTree, objWriter.ToString());
                    m_strToolTipInfo = objWriter.ToString();
                }
            }
            else
            {
                // Confirm whether the tool tip content is changed
                if (!m_strToolTipInfo.Equals(""))
                {
                    // Hide tool tip
                    m_objToolTip.SetToolTip(m_objDeviceTree, "");
                    m_strToolTipInfo = "";
                }
            }
        }

        /// <summary>
        /// Execute CheckHealth.
        /// </summary>
        /// <param name="objInfo"></param>
        private void ExecuteCheckHealth(DeviceInfo objInfo)
        {
            // Creation happens before the text boxes are cleared, so if CreateInstance throws, the
            // previous results stay visible and the exception is reported by the click handler.
            PosCommon objDevice = m_objExplorer.CreateInstance(objInfo);

            m_objHealthText.Text = "";
            m_objTraceText.Clear();
            
            try
            {
                // Open
                objDevice.Open();

                // Claim
                if (objInfo.Type != "Keylock" && objInfo.Type != "MotionSensor" && objInfo.Type != "AltaNo")
                {
                    // The three listed types are opened and enabled without a claim; every other
                    // type is claimed with a 1000 millisecond timeout, and a failed claim throws
                    // to the caller.
                    objDevice.Claim(1000);
                }

                // Enable
                objDevice.DeviceEnabled = true;

                // The inner finally shows CheckHealthText even when CheckHealth throws; the outer
                // finally then still closes the device.
                try
                {
                    // Execute CheckHealth.
                    objDevice.CheckHealth(Microsoft.PointOfService.HealthCheckLevel.Interactive);
                }
                finally
                {
                    // Display the result of CheckHealthText.
                    m_objHealthText.Text = objDevice.CheckHealthText;
                }
            }
            finally
            {
                // A failure in Close is swallowed so it cannot replace the exception from Open,
                // Claim, Enable or CheckHealth that is propagating to the click handler.
                try
                {
                    // Close
                    objDevice.Close();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Enable the CheckHealth button only when a device node is selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_objDeviceTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            TreeNode objNode = e.Node;
            // Type nodes have no Tag, so only device nodes enable the button.
            if (objNode != null && objNode.Tag is DeviceInfo)
            {
                btnCheckHealth.Enabled = true;
            }
            else
            {
                btnCheckHealth.Enabled = false;
            }
        }
    }
}
