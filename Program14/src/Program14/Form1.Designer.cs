namespace Program14
{
    using System.Resources;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Drawing;
    using Microsoft.VisualBasic.CompilerServices;

    [DesignerGenerated()]
    public partial class Form1 : Form
    {
        private IContainer components;
        private Timer _tmrTimer;

        internal virtual Timer tmrTimer
        {
            [DebuggerNonUserCode()]
            get
            {
                return _tmrTimer;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                if (_tmrTimer is not null)
                {
                    _tmrTimer.Tick -= tmrTimer_Tick;
                }

                _tmrTimer = value;
                if (_tmrTimer is not null)
                {
                    _tmrTimer.Tick += tmrTimer_Tick;
                }
            }
        }

        private Label _lblMessage;

        private Label lblMessage
        {
            [DebuggerNonUserCode()]
            get
            {
                return _lblMessage;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _lblMessage = value;
            }
        }

        private Button _cmdClose;

        private Button cmdClose
        {
            [DebuggerNonUserCode()]
            get
            {
                return _cmdClose;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                if (_cmdClose is not null)
                {
                    _cmdClose.Click -= cmdClose_Click;
                }

                _cmdClose = value;
                if (_cmdClose is not null)
                {
                    _cmdClose.Click += cmdClose_Click;
                }
            }
        }

        private Button _cmdCancel;

        private Button cmdCancel
        {
            [DebuggerNonUserCode()]
            get
            {
                return _cmdCancel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                if (_cmdCancel is not null)
                {
                    _cmdCancel.Click -= cmdCancel_Click;
                }

                _cmdCancel = value;
                if (_cmdCancel is not null)
                {
                    _cmdCancel.Click += cmdCancel_Click;
                }
            }
        }

        private GroupBox _groupBox1;

        private GroupBox groupBox1
        {
            [DebuggerNonUserCode()]
            get
            {
                return _groupBox1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _groupBox1 = value;
            }
        }

        private Button _cmdPrint;

        private Button cmdPrint
        {
            [DebuggerNonUserCode()]
            get
            {
                return _cmdPrint;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                if (_cmdPrint is not null)
                {
                    _cmdPrint.Click -= cmdPrint_Click;
                }

                _cmdPrint = value;
                if (_cmdPrint is not null)
                {
                    _cmdPrint.Click += cmdPrint_Click;
                }
            }
        }

        [DebuggerNonUserCode()]
        public Form1()
        {
            Load += Form1_Load;
            InitializeComponent();
        }

        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components is not null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tmrTimer = new System.Windows.Forms.Timer(components);
            lblMessage = new System.Windows.Forms.Label();
            cmdClose = new System.Windows.Forms.Button();
            cmdCancel = new System.Windows.Forms.Button();
            groupBox1 = new System.Windows.Forms.GroupBox();
            cmdPrint = new System.Windows.Forms.Button();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // lblMessage
            // 
            lblMessage.AutoSize = true;
            lblMessage.Location = new System.Drawing.Point(32, 102);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new System.Drawing.Size(189, 13);
            lblMessage.TabIndex = 11;
            lblMessage.Text = "Please wait for printer to be available...";
            // 
            // cmdClose
            // 
            cmdClose.Location = new System.Drawing.Point(175, 132);
            cmdClose.Name = "cmdClose";
            cmdClose.Size = new System.Drawing.Size(75, 23);
            cmdClose.TabIndex = 10;
            cmdClose.Text = "Close";
            cmdClose.UseVisualStyleBackColor = true;
            // 
            // cmdCancel
            // 
            cmdCancel.Location = new System.Drawing.Point(84, 132);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new System.Drawing.Size(75, 23);
            cmdCancel.TabIndex = 9;
            cmdCancel.Text = "Cancel";
            cmdCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(cmdPrint);
            groupBox1.Location = new System.Drawing.Point(32, 12);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(268, 80);
            groupBox1.TabIndex = 8;
            groupBox1.TabStop = false;
            groupBox1.Text = "Receipt";
            // 
            // cmdPrint
            // 
            cmdPrint.Location = new System.Drawing.Point(92, 28);
            cmdPrint.Name = "cmdPrint";
            cmdPrint.Size = new System.Drawing.Size(75, 23);
            cmdPrint.TabIndex = 0;
            cmdPrint.Text = "Print";
            cmdPrint.UseVisualStyleBackColor = true;
            // 
            // Form1
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(333, 167);
            Controls.Add(lblMessage);
            Controls.Add(cmdClose);
            Controls.Add(cmdCancel);
            Controls.Add(groupBox1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Form1";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Step12   Exclusive control of sharing printer";
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
