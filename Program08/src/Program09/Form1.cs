/*
 * Runs a one-form Windows Forms program that prints a fixed sample receipt to a named printer and
 * reports the outcome from the printer's status monitor. A print click opens monitoring through
 * StatusAPI and enables callbacks. It then spools a PrintDocument whose PrintPage handler draws a
 * logo and text, and polls until StatusMonitoring flags completion or an error. The click handler
 * and the callback share printStatus, isFinish and cancelErr; the flags are reset before each job
 * and read after the wait to choose the message and whether to send CancelError. Monitoring is
 * closed at the end of each click that opened it, unless an exception jumps to the catch.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace Program09
{
    /// <summary>
    /// Step6　コールバック処理
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
    {
        #region Variable

        /// <summary> プリンタ名 </summary>
        private const string PRINTER_NAME = "MIVOLIX TM-T88V Receipt";

        internal System.Windows.Forms.Button cmdClose;
        internal System.Windows.Forms.GroupBox GroupBox1;
        internal System.Windows.Forms.Button cmdPrint;
        /// <summary>
        /// Hidden at design time; it exists only to carry the resource logo image that
        /// pdPrint_PrintPage draws onto the receipt.
        /// </summary>
        internal System.Windows.Forms.PictureBox pbImage;

        /// <summary> status API object </summary>
        private com.mivolix.pos.driver.StatusAPI m_objAPI = null;

        /// <summary> monitor flag </summary>
        private volatile bool isFinish = false;

        /// <summary> cancel error flag </summary>
        private bool cancelErr = false;

        /// <summary> 印字ステータス </summary>
        private com.mivolix.pos.driver.ASB printStatus;

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion

        #region constructor

        /// <summary>
        /// The handler is attached once for the form's lifetime; each print then calls
        /// SetStatusBack before printing and CancelStatusBack once a final status arrives.
        /// </summary>
        public Form1()
        {
			//デザイナ サポートに必要なコール

			InitializeComponent();


			// StatusAPIのインスタンス化
			m_objAPI = new com.mivolix.pos.driver.StatusAPI();

            //StatusCallbackデリゲート(StatusCallback)の生成
			//StatusCallback(コールバック関数)の設定
			m_objAPI.StatusCallback += new com.mivolix.pos.driver.StatusAPI.StatusCallbackHandler(StatusMonitoring);
        }

        #endregion

        #region Dispose

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; components stays null unless the
            // designer adds non-control components, hence the null check.
            if(disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Base disposal releases the child controls, including the buttons and pbImage.
            base.Dispose(disposing);
        }

        #endregion

        #region Designer Function

            //*****************************
            //* デザイナサポート ルーチン
            //* コードエディタによる修正は出来ません。
            //*****************************
		
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コードエディタで修正しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.cmdClose = new System.Windows.Forms.Button();
            this.GroupBox1 = new System.Windows.Forms.GroupBox();
            this.cmdPrint = new System.Windows.Forms.Button();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.GroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdClose
            // 
            this.cmdClose.Location = new System.Drawing.Point(261, 89);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(75, 23);
            this.cmdClose.TabIndex = 13;
            this.cmdClose.Text = "終了";
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // GroupBox1
            // 
            this.GroupBox1.Controls.Add(this.cmdPrint);
            this.GroupBox1.Location = new System.Drawing.Point(10, 11);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Size = new System.Drawing.Size(325, 75);
            this.GroupBox1.TabIndex = 12;
            this.GroupBox1.TabStop = false;
            this.GroupBox1.Text = "レシート印字";
            // 
            // cmdPrint
            // 
            this.cmdPrint.Location = new System.Drawing.Point(124, 28);
            this.cmdPrint.Name = "cmdPrint";
            this.cmdPrint.Size = new System.Drawing.Size(75, 23);
            this.cmdPrint.TabIndex = 0;
            this.cmdPrint.Text = "印字";
            this.cmdPrint.Click += new System.EventHandler(this.cmdPrint_Click);
            // 
            // pbImage
            // 
            this.pbImage.Image = ((System.Drawing.Image)(resources.GetObject("pbImage.Image")));
            this.pbImage.Location = new System.Drawing.Point(10, 88);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(64, 24);
            this.pbImage.TabIndex = 14;
            this.pbImage.TabStop = false;
            this.pbImage.Visible = false;
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(345, 124);
            this.Controls.Add(this.pbImage);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.GroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Step6　コールバック処理";
            this.GroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region main

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main() 
        {
            // Blocks until the form closes; the STAThread attribute gives Windows Forms the
            // single-threaded apartment it requires.
            Application.Run(new Form1());
        }

        #endregion
        #region cmdPrint_Click event

        /// <summary>
        /// [印字]ボタン押下時の処理。
        /// </summary>
        private void cmdPrint_Click(object sender, System.EventArgs e)
        {
            // A new document per click, so PrintPage gets exactly one handler per job.
            PrintDocument pd = new PrintDocument();

            pd.PrintPage += new PrintPageEventHandler(pdPrint_PrintPage);

            // Set before opening the monitor because the same name is read back and passed to
            // OpenMonPrinter.
            pd.PrinterSettings.PrinterName = PRINTER_NAME;

            try
            {
                // 監視プリンタのオープン
                if (m_objAPI.OpenMonPrinter(
                        com.mivolix.pos.driver.OpenType.PRINTER,
                        pd.PrinterSettings.PrinterName) == com.mivolix.pos.driver.ErrorCode.SUCCESS)
                {
                    // 成功
                    isFinish = false;   //monitor flag
                    // Resetting both flags before registering the callback keeps a previous job's
                    // result from ending this job's wait early or triggering a stale CancelError.
                    cancelErr = false;  //cancel error flag

                    // callback関数を登録する
                    if (m_objAPI.SetStatusBack() == com.mivolix.pos.driver.ErrorCode.SUCCESS)
                    {
                        // 登録成功
                        // 指定した監視プリンタが接続されているかをチェック
                        if(pd.PrinterSettings.IsValid)
                        {
                            // ドキュメントを印刷
                            pd.DocumentName = "Testing";
                            // Print raises PrintPage to render the receipt; whether printing
                            // finished is learned from the status callback, not from this call
                            // returning.
                            pd.Print();

                            // 印字終了を待つ
                            do
                            {
                                // isFinish is volatile, so each pass re-reads it. On the pass that
                                // sees true, callbacks are cancelled once and the loop exits.
                                // There is no timeout, so the loop returns only after
                                // StatusMonitoring sets the flag.
                                if(isFinish)
                                {
                                    // コールバックのキャンセル
                                    m_objAPI.CancelStatusBack();
                                }
                            }while(!isFinish);
                            // ステータスメッセージを表示する
                            this.DisplayStatusMessage();
							
							//error occurred
							if (cancelErr)
							{
								// エラー解除コマンドを発行する
								m_objAPI.CancelError();
							}
                        }
                        else
                        {
                            // IsValid is false when PrinterName names no installed printer;
                            // monitoring stays open here and is closed below.
                            MessageBox.Show("プリンタを利用できません。", "Program08",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        // Reached when registration fails. Close still runs afterwards because the
                        // open succeeded.
                        MessageBox.Show("コールバック関数の登録に失敗しました。", "Program08",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
					
					// 監視プリンタのクローズ
					if (m_objAPI.CloseMonPrinter() != com.mivolix.pos.driver.ErrorCode.SUCCESS)
					{
						// Runs whenever the open succeeded, whatever happened to registration or
						// printing.
						MessageBox.Show("監視プリンタのクローズに失敗しました。", "Program08",
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
                }
                else
                {
                    // Nothing was opened, so nothing is closed on this path.
                    MessageBox.Show("監視プリンタのオープンに失敗しました。", "Program08",
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch
            {
                // The bare catch takes any exception from the whole sequence, including Print, and
                // skips CloseMonPrinter.
                MessageBox.Show("StatusAPIのロードに失敗しました。", "Program08",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion
        #region Page print

        /// <summary>
        /// 印刷ページイベント。
        /// </summary>
        private void pdPrint_PrintPage(object sender, PrintPageEventArgs e)
        {
            // フォントによる印刷イメージのばらつきを防ぐため "Point単位" で印刷を行う

            Font font = new Font("ＭＳ ゴシック", 9.5f, FontStyle.Regular, GraphicsUnit.Point);
            // Sets drawing units to points, so every x, y and size below is in points.
            e.Graphics.PageUnit = GraphicsUnit.Point;

            float x;       //x座標
            float y;       //y座標
            float height;  //フォント高さ

            //ロゴ一列目
            x = 79; x = x - 0;
            y = 0; y = y - 0;
            e.Graphics.DrawImage(pbImage.Image, x, y, pbImage.Image.Width - 13, pbImage.Image.Height - 10);
            // Line pitch is the font height reduced by 4 and drives every step down the first text
            // block.
            height = font.GetHeight(e.Graphics) - 4;

            //文字一列目
            x = 10; x = x - 0;
            // First text line sits 26 points plus one pitch below the top. For example, if
            // GetHeight gave 14, the pitch is 10 and this line is at y = 36, the next at 46.
            y = 26; y = y - 0 + height;
            e.Graphics.DrawString("○○県××市△△町1-2-3", font, Brushes.Black, x, y);
            //文字二列目
            y = y + height;
            e.Graphics.DrawString("            TEL  9999-99-9999  レジ #2", font, Brushes.Black, x, y);

            //文字一列目
            y = y + height;
            // Drawn 2 points higher than y, but y itself advances unshifted, so later lines keep
            // the regular pitch.
            e.Graphics.DrawString("        2007年10月23日 (火)   14：24", font, Brushes.Black, x, y - 2);

            // Leaves a gap of 2.8 pitches before the item list; with a pitch of 10 that is 28
            // points.
            y = y + height * 2.8f;
            e.Graphics.DrawString("りんご                        ￥2,000", font, Brushes.Black, x, y);

            y = y + height;
            e.Graphics.DrawString("ぶどう                        ￥3,000", font, Brushes.Black, x, y);

            y = y + height;
            e.Graphics.DrawString("バナナ                        ￥4,000", font, Brushes.Black, x, y);

            y = y + height;
            e.Graphics.DrawString("レモン                        ￥5,000", font, Brushes.Black, x, y);

            y = y + height;
            e.Graphics.DrawString("夏蜜柑                        ￥6,000", font, Brushes.Black, x, y);

            // A wider gap of 3.4 pitches separates the items from the subtotal.
            y = y + height * 3.4f;
            e.Graphics.DrawString("小計                         ￥20,000", font, Brushes.Black, x, y);

            y = y + height;
            e.Graphics.DrawString("消費税 5.0%                   ￥1,000", font, Brushes.Black, x, y);

            y = y + height;
            // Underscores drawn as a rule line above the total.
            e.Graphics.DrawString("_____________________________________", font, Brushes.Black, x, y);

            font = new Font("ＭＳ 明朝", 19, FontStyle.Regular, GraphicsUnit.Point);
            // The larger font's full height is used without the reduction by 4, and y moves by it
            // before the total is drawn.
            height = font.GetHeight(e.Graphics);
            y = y + height;
            // Offset one point left and up from the regular text position.
            e.Graphics.DrawString("合計      ￥21,000", font, Brushes.Black, x - 1, y - 1);

            font = new Font("ＭＳ ゴシック", 9.5f, FontStyle.Regular, GraphicsUnit.Point);
            // The pitch is now the full 9.5-point height, no longer reduced by 4, so the last two
            // lines are spaced wider than the first block.
            height = font.GetHeight(e.Graphics);
            // A gap of 3.8 pitches follows the total.
            y = y + height * 3.8f;
            e.Graphics.DrawString("お預り                     ￥25,000", font, Brushes.Black, x, y);

            y = y + height;
            // Setting HasMorePages false ends the job after this single page.
            e.Graphics.DrawString("お釣り                      ￥4,000", font, Brushes.Black, x, y);

			// 印刷するページが残っているかどうか
            e.HasMorePages = false;
        }

        #endregion

        #region Callback function (status monitoring)

        /// <summary>
        /// コールバック処理
        /// </summary>
        /// <param name="status">印字ステータス</param>
        public void StatusMonitoring(com.mivolix.pos.driver.ASB status)
        {
            //印字終了
            if (status.ToString().Contains(com.mivolix.pos.driver.ASB.PRINT_SUCCESS.ToString()))
            {
                // Matching compares string forms by substring, so a status whose text contains
                // PRINT_SUCCESS ends the wait. The error check below still runs on the same
                // status.
                printStatus = status;
                isFinish = true;
            }

            //エラー発生
            if ((status.ToString().Contains(com.mivolix.pos.driver.ASB.NO_RESPONSE.ToString())) ||
                (status.ToString().Contains(com.mivolix.pos.driver.ASB.COVER_OPEN.ToString())) ||
                (status.ToString().Contains(com.mivolix.pos.driver.ASB.CUTTER.ToString())) ||
                (status.ToString().Contains(com.mivolix.pos.driver.ASB.RECEIPT_EMPTY.ToString())))
            {
                // Any of the four error names ends the wait and marks that CancelError must be
                // sent after the wait. A status matching both checks is stored identically either
                // way.
                printStatus = status;
                isFinish = true;
                cancelErr = true;
            }
        }

        #endregion
        #region Display status message

        /// <summary>
        /// ステータスメッセージ表示
        /// </summary>
        private void DisplayStatusMessage()
        {
            //印字終了
            if (printStatus.ToString().Contains(com.mivolix.pos.driver.ASB.PRINT_SUCCESS.ToString()))
            {
                // Success takes priority: if the text contains PRINT_SUCCESS, no error message is
                // shown even when an error name is also present.
                MessageBox.Show("印字が終了しました。", "Program08",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                //プリンタ応答なし
                if (printStatus.ToString().Contains(com.mivolix.pos.driver.ASB.NO_RESPONSE.ToString()))
                {
                    // The remaining checks run in a fixed order, no response, then cover open,
                    // then cutter, then paper out, and only the first match is shown.
                    MessageBox.Show("プリンタの応答がありません。", "Program08",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    //カバー・オープン ステータス
                    if (printStatus.ToString().Contains(com.mivolix.pos.driver.ASB.COVER_OPEN.ToString()))
                    {
                        MessageBox.Show("カバーが開いています。", "Program08",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        //カッター・エラー
                        if (printStatus.ToString().Contains(com.mivolix.pos.driver.ASB.CUTTER.ToString()))
                        {
                            MessageBox.Show("カットエラーが発生しました。", "Program08",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            //用紙切れ時
                            if (printStatus.ToString().Contains(com.mivolix.pos.driver.ASB.RECEIPT_EMPTY.ToString()))
                            {
                                // If none of the names match, no message is shown at all.
                                MessageBox.Show("ロール紙がなくなりました。", "Program08",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }
                }
            }
        }

        #endregion

		// クローズボタンクリック時
		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			// Closing the main form ends Application.Run in Main and disposes the form.
			Close();
		}
    }
}
