/*
 * Pressing Print creates a print document for a fixed printer name, opens a status monitor for
 * that printer and starts a polling timer. Each tick tries to take an exclusive lock on the
 * printer: on success Print stops polling, prints one page, unlocks and closes the monitor; on
 * failure a wait message and Cancel button appear and the next tick tries again. The StatusAPI
 * object created in Form1_Load is shared by every handler, and ClosePrinter is the single place
 * where the monitor is closed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using com.mivolix.pos.driver;

namespace Program14
{
    public partial class Form1 : Form
    {
        private const string PRINTER_NAME = "MIVOLIX TM-T88V Receipt";

        /// <summary>
        /// Created once in Form1_Load, so every handler assumes the form has loaded before it runs.
        /// </summary>
        private StatusAPI m_objAPI;

        private void Form1_Load(object sender, EventArgs e)
        {
            m_objAPI = new StatusAPI();

            // The wait message and Cancel button stay hidden until a tick fails to get the lock.
            lblMessage.Visible = false;
            cmdCancel.Visible = false;

            // Timer.Interval is in milliseconds, so while polling a lock attempt is made five
            // times a second.
            tmrTimer.Interval = 200;
        }

        private PrintDocument _pdPrint;

        /// <summary>
        /// The setter moves the PrintPage handler from the old document to the new one, so each
        /// Print click's new document has pdPrint_Print attached once.
        /// </summary>
        private PrintDocument pdPrint
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _pdPrint;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_pdPrint is not null)
                {
                    _pdPrint.PrintPage -= pdPrint_Print;
                }
                _pdPrint = value;
                if (_pdPrint is not null)
                {
                    _pdPrint.PrintPage += pdPrint_Print;
                }
            }
        }

        private void cmdPrint_Click(object sender, EventArgs e)
        {
            pdPrint = new PrintDocument();

            pdPrint.PrinterSettings.PrinterName = PRINTER_NAME;

            try
            {
                // The timer is started only here, after the monitor opened, so ticks only call
                // LockPrinter on an open monitor.
                if (m_objAPI.OpenMonPrinter(OpenType.Printer, PRINTER_NAME)
                    == ErrorCode.Success)
                {
                    tmrTimer.Start();
                }
                else
                {
                    _ = MessageBox.Show("Failed to open printer status monitor.",
                        "Program14", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                _ = MessageBox.Show("Failed to open StatusAPI.",
                    "Program14", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            }
        }

        private void pdPrint_Print(object sender, PrintPageEventArgs e)
        {
            var drawFont = new Font("Lucida Console", 8, FontStyle.Regular,
                        GraphicsUnit.Point);
            // Points as page unit make the 8-point font and the offsets 6 and 4 share one unit.
            e.Graphics.PageUnit = GraphicsUnit.Point;
            e.Graphics.DrawString("Hello APD!", drawFont, Brushes.Black, 6, 4);
            e.HasMorePages = false;
        }

        private void tmrTimer_Tick(object sender, EventArgs e)
        {
            // A failed lock leaves the timer running, so polling continues until a lock succeeds
            // or Cancel is pressed.
            if (m_objAPI.LockPrinter(10) == ErrorCode.Success)
            {
                Print();
            }
            else
            {
                lblMessage.Visible = true;
                cmdCancel.Visible = true;
            }
        }

        private void Print()
        {
            // Polling ends as soon as the lock is held, before the page is printed.
            tmrTimer.Stop();
            tmrTimer.Dispose();
            lblMessage.Visible = false;
            cmdCancel.Visible = false;

            // False when PrinterName does not name an installed printer.
            if (pdPrint.PrinterSettings.IsValid)
            {
                pdPrint.DocumentName = "Testing";
                pdPrint.Print();

                // The monitor is closed only when the unlock succeeds; otherwise a warning is
                // shown and it stays open.
                if (m_objAPI.UnlockPrinter() == ErrorCode.Success)
                {
                    ClosePrinter();
                }
                else
                {
                    _ = MessageBox.Show("Failed to unlock printer.",
                        "Program14", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }
            else
            {
                // On this path the lock is still released and the monitor closed before the
                // warning appears.
                tmrTimer.Stop();
                _ = m_objAPI.UnlockPrinter();
                ClosePrinter();
                _ = MessageBox.Show("Printer is not available.",
                    "Program14", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }

        private void ClosePrinter()
        {
            // Skips closing when the API object is not valid.
            if (m_objAPI.IsValid)
            {
                if (m_objAPI.CloseMonPrinter() != ErrorCode.Success)
                {
                    _ = MessageBox.Show("Failed to close printer status monitor.",
                        "Program14", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            tmrTimer.Stop();
            lblMessage.Visible = false;
            cmdCancel.Visible = false;
            _ = MessageBox.Show("Print job cancelled.",
                "Program14", MessageBoxButtons.OK,
                MessageBoxIcon.Information);
            // Cancel becomes visible only after a failed lock attempt, so this path closes the
            // monitor without calling UnlockPrinter.
            ClosePrinter();
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            // The monitor is closed before the form itself closes.
            ClosePrinter();
            Close();
        }
    }
}
