/*
 * Holds command strings for page-mode (sideways) printing and turns them, together with numbers
 * from the caller, into printer byte sequences. Each Set method accepts only an empty string or
 * one exact command string for its slot, stores it in the matching protected field, and throws
 * IllegalParameterException for anything else; null counts as empty. Each Get method reads that
 * field and emits bytes only when it holds the expected command, otherwise an empty array, so an
 * empty setting switches a command off. Two-byte numbers are split into value % 256 and value /
 * 256 and appended low part first.
 */
using System;
using System.Drawing;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	/// <summary>
	/// Every method is virtual, so a subclass can accept other command strings or build different
	/// bytes while keeping the same fields; the fields start empty, so no getter emits anything
	/// until its setter has stored a command.
	/// </summary>
	public class CommonSidewayCommand
	{
		#region バーチャルコマンド格納に利用

		/// <summary>
		/// 横方向絶対印字位置指定コマンド格納
		/// </summary>
		protected string m_strHorizontalPosition = "";

		/// <summary>
		/// 縦方向絶対印字位置指定コマンド格納
		/// </summary>
		protected string m_strVerticalPosition = "";

		/// <summary>
		/// ページ開始コマンド格納
		/// </summary>
		protected string m_strPageBegin = "";

		/// <summary>
		/// 標準密度のページモード開始コマンド格納
		/// </summary>
		protected string m_strPageModeBeginNormal = "";

		/// <summary>
		/// ハーフドット密度のページモード開始コマンド格納
		/// </summary>
		protected string m_strPageModeBeginHalfDot = "";

		/// <summary>
		/// ページクリアコマンド格納
		/// </summary>
		protected string m_strPageModeClear = "";

		/// <summary>
		/// リアルページェット印刷方向指定コマンド格納
		/// </summary>
		protected string m_strPageModePrintDirection = "";

		/// <summary>
		/// ページェット印刷領域指定コマンド格納
		/// </summary>
		protected string m_strPageModePrintArea = "";

		/// <summary>
		/// ページ印刷コマンド格納
		/// </summary>
		protected string m_strPagePrint = "";

		/// <summary>
		/// 印刷データ上下反転コマンド格納
		/// </summary>
		protected string m_strUpsideDown = "";

		/// <summary>
		/// ページ印刷キャンセルコマンド格納
		/// </summary>
		protected string m_strPageCancel = "";

		/// <summary>
		/// ページ印刷サイズ指定コマンド格納
		/// </summary>
		protected string m_strPagePrintableAreaSize = "";

		#endregion

		#region コンストラクタ

		/// <summary>
		/// <para>フィールドの初期化を行う。<br />
		/// プロトコルの分類で初期化するべき項目をオーバーロードして初期値を返却する。</para>
		/// </summary>
		public CommonSidewayCommand()
		{
		}

		#endregion

		#region パブリック関数

		/// <summary>
		/// <para>PTR_S_POSITION_HORIZONTALS(・_VERTICAL,)にそれぞれ対応したコマンドを
		/// セットする関数。<br />
		/// PTR_S_POSITIONS一致するコマンド以外は {@link jp.co.mivolix.upos.agent.core.exception.IllegalParameterException jp.co.mivolix.upos.agent.core.exception.IllegalParameterException } を throw する。</para>
		/// </summary>
		/// <param name="iDirection">入力されたプロパティ値</param>
		/// <param name="strNewCommand">セットしたいコマンド文字列</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">不正パラメータ</exception>
		public virtual void SetCommandPosition(int iDirection, String strNewCommand)
		{
			// Null is folded into the empty string so the Equals checks below cannot fail on it,
			// and a null argument switches the command off.
			if (strNewCommand == null) strNewCommand = "";
			// Direction 0 sets the horizontal slot and 1 the vertical one; any other value matches
			// no case, so nothing is stored and nothing is thrown.
			switch(iDirection)
			{
				case 0:
					m_strHorizontalPosition = null;
					if (strNewCommand.Equals("") || strNewCommand.Equals("\u001B$"))
					{
						m_strHorizontalPosition = strNewCommand;
					} else {
						throw new IllegalParameterException(-1,"Illegal value was set in PTR_CMD_DIRECTION_X of setCommandPosition.");
					}
					break;
				case 1:
					m_strVerticalPosition = null;
					if (strNewCommand.Equals("") || strNewCommand.Equals("\u001D$"))
					{
						m_strVerticalPosition = strNewCommand;
					} else {
						throw new IllegalParameterException(-1,"Illegal value was set in PTR_CMD_DIRECTION_Y of setCommandPosition.");
					}
					break;
			}
		}

		/// <summary>
		/// <para>プロパティ値が入力され任意パラメータに変換してから下位クラスに処理要求を行う、返却はバイト配列。</para>
		/// </summary>
		/// <param name="iDirection">PTR_S_POSITION_HORIZONTAL/VERTICALどちらか</param>
		/// <param name="iPosition">任意パラメータ</param>
		/// <returns>下位クラスから返却された印字データ</returns>
		public virtual byte[] GetCommandPosition(int iDirection, int iPosition)
		{
			// Starting from an empty array means an unknown direction, or a slot not holding its
			// expected command, yields zero bytes rather than null.
			var abyPosition = new byte[0];
			var objByteArray = new ByteArray();
			switch(iDirection)
			{
				case 0:
					if (m_strHorizontalPosition.Equals("\u001B$"))
					{
						// The position is split into a low part and a high part, appended after
						// the command in that order; for example 300 gives x = 44 and y = 1, since
						// 300 = 1 * 256 + 44.
						int x = iPosition % 256;
						int y = iPosition / 256;
						objByteArray.Append(m_strHorizontalPosition);
						objByteArray.Append(x);
						objByteArray.Append(y);
						abyPosition = objByteArray.GetBytes();
					}
					break;
				case 1:
					if (m_strVerticalPosition.Equals("\u001D$"))
					{
						// Same split and order as the horizontal case, behind the vertical
						// command.
						int x = iPosition % 256;
						int y = iPosition / 256;
						objByteArray.Append(m_strVerticalPosition);
						objByteArray.Append(x);
						objByteArray.Append(y);
						abyPosition = objByteArray.GetBytes();
					}
					break;
			}
			return (abyPosition);
		}

		/// <summary>
		/// <para>PTR_S_PAGEMODE_BEGIN_COMMANDにそれぞれ対応したコマンドを
		/// セットする関数。<br />
		/// PTR_S_PAGEMODE_BEGIN_COMMANDに一致するコマンド以外は {@link jp.co.mivolix.upos.agent.core.exception.IllegalParameterException jp.co.mivolix.upos.agent.core.exception.IllegalParameterException } を throw する。</para>
		/// </summary>
		/// <param name="strNewCommand">セットしたいコマンド文字列</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">不正パラメータ</exception>
		public virtual void SetCommandPageBegin(String strNewCommand)
		{
			// Null becomes empty here too, so null switches the page-begin command off.
			if (strNewCommand == null) strNewCommand = "";
					m_strPageBegin = null;
			if (strNewCommand.Equals("") || strNewCommand.Equals("\u001BL\u001BW"))
			{
				m_strPageBegin = strNewCommand;
			}
			else
			{
				throw new IllegalParameterException(-1,"Illegal value was set in setCommandPageBegin.");
			}
		}

		/// <summary>
		/// <para>プロパティ値が入力され任意パラメータに変換してから下位クラスに処理要求を行う、返却はバイト配列。</para>
		/// </summary>
		/// <param name="iRotate">回転方向(258 または 257)</param>
		/// <param name="iWidth">任意パラメータ(横)</param>
		/// <param name="iHeight">任意パラメータ(縦)</param>
		/// <returns>印字データ</returns>
		public virtual byte[] GetCommandPageBegin(int iRotate, int iWidth, int iHeight)
		{
			var abyPageBegin = new byte[0];
			var objByteArray = new ByteArray();

			// Only rotation values 258 and 257 are handled; anything else, or a negative width or
			// height, returns an empty array before the stored command is even checked.
			if (iRotate != 258 && iRotate != 257) return abyPageBegin;
			if (iWidth < 0 || iHeight < 0) return abyPageBegin;
					int x, y;
			if (m_strPageBegin.Equals("\u001BL\u001BW"))
			{
				// Width and height are each split into value % 256 and value / 256; for width 512
				// and height 300 this gives x = 0, y = 2, w = 44, z = 1.
				x =  iWidth % 256;
				y = iWidth / 256;
				int w = iHeight % 256;
				int z = iHeight / 256;
				objByteArray.Append(m_strPageBegin);
				// Four zero values go ahead of the size pairs, so the sequence is the stored
				// command, four zeros, width low, width high, height low, height high, then the
				// rotation suffix.
				objByteArray.Append(0x00);
				objByteArray.Append(0x00);
				objByteArray.Append(0x00);
				objByteArray.Append(0x00);
				objByteArray.Append(x);
				objByteArray.Append(y);
				objByteArray.Append(w);
				objByteArray.Append(z);
				if (iRotate == 258)
				{
					objByteArray.Append("\u001BT1");
				}
				else if (iRotate == 257)
				{
					objByteArray.Append("\u001BT3");
				}
				abyPageBegin = objByteArray.GetBytes();
			}
			return abyPageBegin;
		}

		/// <summary>
		/// <para>PTR_S_PAGEMODE_BEGINにそれぞれ対応したコマンドを
		/// セットする関数。<br />
		/// PTR_S_PAGEMODE_BEGINに一致するコマンド以外は {@link jp.co.mivolix.upos.agent.core.exception.IllegalParameterException jp.co.mivolix.upos.agent.core.exception.IllegalParameterException } を throw する。</para>
		/// </summary>
		/// <param name="iDensity">PTR_CMD_PAGEMODEがセットしている値</param>
		/// <param name="strNewCommand">セットしたいコマンド文字列</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">不正パラメータ</exception>
		public virtual void SetCommandPageModeBegin(int iDensity,string strNewCommand)
		{
			if (strNewCommand == null) strNewCommand = "";
			// The error flag starts true and is cleared only by an accepted value, so an unknown
			// density throws just as a wrong string does, unlike SetCommandPosition, which ignores
			// unknown directions.
			var blErr = true;

			switch(iDensity)
			{
				case 0 :
					if (strNewCommand.Equals("") || strNewCommand.Equals("\u001BL"))
					{
						m_strPageModeBeginNormal = strNewCommand;
						blErr = false;
					}
					break;
				case 1 :
					if (strNewCommand.Equals("") || strNewCommand.Equals("\u001CL"))
					{
						m_strPageModeBeginHalfDot = strNewCommand;
						blErr = false;
					}
					break;
			}
			if (blErr) throw new IllegalParameterException(-1,"Illegal value was set in setCommandPageModeBegin.");
		}

		/// <summary>
		/// <para>プロパティ値が入力され任意パラメータに変換してから下位クラスに処理要求を行う、返却はバイト配列。</para>
		/// </summary>
		/// <param name="iDensity">印字密度</param>
		/// <returns>印字データ</returns>
		public virtual byte[] GetCommandPageModeBegin(int iDensity)
		{
			var abyPageModePrintDirection = new byte[0];
			var objByteArray = new ByteArray();

			// Unlike the other getters, this one appends the stored string without comparing it to
			// an expected command; densities other than 0 and 1 return an empty array.
			switch(iDensity)
			{
				case 0:
					objByteArray.Append(m_strPageModeBeginNormal);
					abyPageModePrintDirection = objByteArray.GetBytes();
					break;
				case 1:
					objByteArray.Append(m_strPageModeBeginHalfDot);
					abyPageModePrintDirection = objByteArray.GetBytes();
					break;
			}
			return abyPageModePrintDirection;
		}

		/// <summary>
		/// <para>PTR_S_PAGEMODE_CLEARにそれぞれ対応したコマンドを
		/// セットする関数。<br />
		/// PTR_S_PAGEMODE_CLEARに一致するコマンド以外は {@link jp.co.mivolix.upos.agent.core.exception.IllegalParameterException jp.co.mivolix.upos.agent.core.exception.IllegalParameterException } を throw する。</para>
		/// </summary>
		/// <param name="strNewCommand">セットしたいコマンド文字列</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">不正パラメータ</exception>
		public virtual void SetCommandPageModeClear(string strNewCommand)
		{
			if (strNewCommand == null) strNewCommand = "";
			m_strPageModeClear = null;
					if (strNewCommand.Equals("") || strNewCommand.Equals("\u0018"))
			{
				m_strPageModeClear = strNewCommand;
			}
			else
			{
				throw new IllegalParameterException(-1,"Illegal value was set in setCommandPageModeClear.");
			}
		}

		/// <summary>
		/// <para>プロパティ値が入力され任意パラメータに変換してから下位クラスに処理要求を行う、返却はバイト配列。</para>
		/// </summary>
		/// <returns>印字データ</returns>
		public virtual byte[] GetCommandPageModeClear()
		{
			var abyPageModeClear = new byte[0];
					// The byte is written directly rather than through ByteArray, so the output is
					// exactly one byte, 24.
					if (m_strPageModeClear.Equals("\u0018"))
			{
				abyPageModeClear = new byte[1];
						abyPageModeClear[0] = 24;
			}
			return (abyPageModeClear);
		}

		/// <summary>
		/// <para>PTR_S_PAGEMODE_PRINT_DIRECTIONにそれぞれ対応したコマンドを
		/// セットする関数。<br />
		/// PTR_S_PAGEMODE_PRINT_DIRECTIONに一致するコマンド以外は {@link jp.co.mivolix.upos.agent.core.exception.IllegalParameterException jp.co.mivolix.upos.agent.core.exception.IllegalParameterException } を throw する。</para>
		/// </summary>
		/// <param name="strNewCommand">セットしたいコマンド文字列</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">不正パラメータ</exception>
		public virtual void SetCommandPageModePrintDirection(string strNewCommand)
		{
			if (strNewCommand == null) strNewCommand = "";
					bool blErr = true;

			if (strNewCommand.Equals("") || strNewCommand.Equals("\u001BT"))
			{
				m_strPageModePrintDirection = strNewCommand;
				blErr = false;
			}
			if (blErr) throw new IllegalParameterException(-1,"Illegal value was set in setCommandPageModePrintDirection.");
		}

		/// <summary>
		/// <para>プロパティ値が入力され任意パラメータに変換してから下位クラスに処理要求を行う、返却はバイト配列。</para>
		/// </summary>
		/// <param name="iDirection">PTR_S_PAGEMODE_PRINT_DIRECTION(PTR_PM_LEFT_TO_RIGHT,PTR_PM_BOTTOM_TO_TOP,PTR_PM_RIGHT_TO_LEFT, PTR_PM_TOP_TO_BOTTOM)</param>
		/// <returns>印字データ</returns>
		public virtual byte[] GetCommandPageModePrintDirection(int iDirection)
		{
			var abyPageModePrintDirection = new byte[0];
			var byDirection = (byte)0;
			var objByteArray = new ByteArray();

			// Direction values 1 through 4 map to the parameter bytes 0 through 3 (for example 3
			// gives 0x02); any other value returns an empty array before the stored command is
			// checked.
			switch(iDirection)
			{
				case 1:
					byDirection = 0x00;
					break;
				case 2:
					byDirection = 0x01;
					break;
				case 3:
					byDirection = 0x02;
					break;
				case 4:
					byDirection = 0x03;
					break;
				default:
					return (abyPageModePrintDirection);
			}
			if (!m_strPageModePrintDirection.Equals("\u001BT")) return (abyPageModePrintDirection);
			objByteArray.Append(m_strPageModePrintDirection);
	        objByteArray.Append(byDirection);
	        abyPageModePrintDirection = objByteArray.GetBytes();
	        return abyPageModePrintDirection;
		}

		/// <summary>
		/// <para>PTR_S_PAGEMODE_PRINT_AREAにそれぞれ対応したコマンドを
		/// セットする関数。<br />
		/// PTR_S_PAGEMODE_PRINT_AREAに一致するコマンド以外は {@link jp.co.mivolix.upos.agent.core.exception.IllegalParameterException jp.co.mivolix.upos.agent.core.exception.IllegalParameterException } を throw する。</para>
		/// </summary>
		/// <param name="strNewCommand">セットしたいコマンド文字列</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">不正パラメータ</exception>
		public virtual void SetCommandPageModePrintArea(string strNewCommand)
		{
			if (strNewCommand == null) strNewCommand = "";
			var blErr = true;

			if (strNewCommand.Equals("") || strNewCommand.Equals("\u001BW"))
			{
				m_strPageModePrintArea = strNewCommand;
				blErr = false;
			}
			if (blErr) throw new IllegalParameterException(-1,"Illegal value was set in setCommandPageModePrintArea.");
		}

		/// <summary>
		/// <para>プロパティ値が入力され任意パラメータに変換してから下位クラスに処理要求を行う、返却はバイト配列。</para>
		/// </summary>
		/// <param name="objArea">印刷領域</param>
		/// <returns>印字データ</returns>
		public virtual byte[] GetCommandPageModePrintArea(Rectangle objArea)
		{
			var abyPageModePrintArea = new byte[0];
			var x = 0;
			var y = 0;
			var w = 0;
			var z = 0;
			var dBase = 0;
			var dOffset = 0;
			var dWidth = 0;
			var dHeight = 0;
			var objByteArray = new ByteArray();

			if ((object)objArea == null || !((object)objArea is Rectangle)) return abyPageModePrintArea;
			// Each of X, Y, Width and Height must lie in 0..65535 so it fits the two-part split
			// below; any value outside that range returns an empty array.
			if (objArea.X < 0 || objArea.X > 65535 || objArea.Y < 0 || objArea.Y > 65535 ||
				objArea.Width < 0 || objArea.Width > 65535 || objArea.Height < 0 || objArea.Height > 65535)
				return abyPageModePrintArea;
			// Here x, w, dBase and dWidth hold the high parts (value / 256) and y, z, dOffset and
			// dHeight the low parts (value % 256); for X = 300, x = 1 and y = 44.
			x = objArea.X / 256;
			y = objArea.X % 256;
			w = objArea.Y / 256;
			z = objArea.Y % 256;
			dBase = objArea.Width / 256;
			dOffset = objArea.Width % 256;
			dWidth = objArea.Height / 256;
			dHeight = objArea.Height % 256;
			if (!m_strPageModePrintArea.Equals("\u001BW")) return abyPageModePrintArea;
			// Eight values follow the command: X low, X high, Y low, Y high, Width low, Width
			// high, Height low, Height high.
			objByteArray.Append(m_strPageModePrintArea);
			objByteArray.Append(y);
			objByteArray.Append(x);
			objByteArray.Append(z);
			objByteArray.Append(w);
			objByteArray.Append(dOffset);
			objByteArray.Append(dBase);
			objByteArray.Append(dHeight);
			objByteArray.Append(dWidth);
			abyPageModePrintArea = objByteArray.GetBytes();
			return abyPageModePrintArea;
		}

		/// <summary>
		/// <para>PTR_S_PAGEMODE_PRINTにそれぞれ対応したコマンドを
		/// セットする関数。<br />
		/// PTR_S_PAGEMODE_PRINTに一致するコマンド以外は {@link jp.co.mivolix.upos.agent.core.exception.IllegalParameterException jp.co.mivolix.upos.agent.core.exception.IllegalParameterException } を throw する。</para>
		/// </summary>
		/// <param name="strNewCommand">セットしたいコマンド文字列</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">不正パラメータ</exception>
		public virtual void SetCommandPagePrint(string strNewCommand)
		{
			if (strNewCommand == null) strNewCommand = "";
			m_strPagePrint = null;
					if (strNewCommand.Equals("") || strNewCommand.Equals("\u000C"))
			{
				m_strPagePrint = strNewCommand;
			}
			else
			{
				throw new IllegalParameterException(-1,"Illegal value was set in setCommandPagePrint.");
			}
		}

		/// <summary>
		/// <para>プロパティ値が入力され任意パラメータに変換してから下位クラスに処理要求を行う、返却はバイト配列。</para>
		/// </summary>
		/// <returns>印字データ</returns>
		public virtual byte[] GetCommandPagePrint()
		{
			var abyPagePrint = new byte[0];
					if (m_strPagePrint.Equals("\u000C"))
			{
				abyPagePrint = new byte[1];
						abyPagePrint[0] = 12;
			}
			return (abyPagePrint);
		}

		/// <summary>
		/// <para>PTR_S_PAGEMODE_UPSIDE_DOWNにそれぞれ対応したコマンドを
		/// セットする関数。<br />
		/// PTR_S_PAGEMODE_UPSIDE_DOWNに一致するコマンド以外は {@link jp.co.mivolix.upos.agent.core.exception.IllegalParameterException jp.co.mivolix.upos.agent.core.exception.IllegalParameterException } を throw する。</para>
		/// </summary>
		/// <param name="strNewCommand">セットしたいコマンド文字列</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">不正パラメータ</exception>
		public virtual void SetCommandUpsideDown(string strNewCommand)
		{
			if (strNewCommand == null) strNewCommand = "";
			m_strUpsideDown = null;
					if (strNewCommand.Equals("") || strNewCommand.Equals("\u001B{"))
			{
				m_strUpsideDown = strNewCommand;
			}
			else
			{
				throw new IllegalParameterException(-1,"Illegal value was set in setCommandUpsideDown.");
			}
		}

		/// <summary>
		/// <para>プロパティ値が入力され任意パラメータに変換してから下位クラスに処理要求を行う、返却はバイト配列。</para>
		/// </summary>
		/// <param name="bUpsideDown">
		/// true: 上下反転する<br/>
		/// false: 反転の解除
		/// </param>
		/// <returns>印字データ</returns>
		public virtual byte[] GetCommandUpsideDown(bool bUpsideDown)
		{
			var abyPageModeUpsideDoun = new byte[0];
			if(m_strUpsideDown.Equals("\u001B{"))
			{
				byte byValue;
				var objByteArray = new ByteArray();
				// true appends 1 and false appends 0 after the command, so the same slot both
				// turns the inversion on and turns it off.
				if (bUpsideDown)
				{
						byValue = 1;
				}
				else
				{
						byValue = 0;
				}
				objByteArray.Append(m_strUpsideDown);
				objByteArray.Append(byValue);
				abyPageModeUpsideDoun = objByteArray.GetBytes();
			}
			return (abyPageModeUpsideDoun);
		}

		/// <summary>
		/// <para>PTR_S_PAGEMODE_CANCELにそれぞれ対応したコマンドを
		/// セットする関数。<br />
		/// PTR_S_PAGEMODE_CANCELに一致するコマンド以外は {@link jp.co.mivolix.upos.agent.core.exception.IllegalParameterException jp.co.mivolix.upos.agent.core.exception.IllegalParameterException } を throw する。</para>
		/// </summary>
		/// <param name="strNewCommand">セットしたいコマンド文字列</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">不正パラメータ</exception>
		public virtual void SetCommandPageCancel(string strNewCommand)
		{
			if (strNewCommand == null) strNewCommand = "";
			m_strPageCancel = null;
					if (strNewCommand.Equals("") || strNewCommand.Equals("\u001BS") || strNewCommand.Equals("\u0018"))
			{
				m_strPageCancel = strNewCommand;
			}
			else
			{
				throw new IllegalParameterException(-1,"Illegal value was set in setCommandPageCancel.");
			}
		}

		/// <summary>
		/// <para>プロパティ値が入力され任意パラメータに変換してから下位クラスに処理要求を行う、返却はバイト配列。</para>
		/// </summary>
		/// <returns>印字データ</returns>
		public virtual byte[] GetCommandPageCancel()
		{
			var abyPageCancel = new byte[0];
			var objByteArray = new ByteArray();
					if (m_strPageCancel.Equals("\u001BS"))
			{
				objByteArray.Append(m_strPageCancel);
				abyPageCancel = objByteArray.GetBytes();
			}
					else if (m_strPageCancel.Equals("\u0018"))
			{
				objByteArray.Append(m_strPageCancel);
						objByteArray.Append("\u001BW\0\0\0\0\0\0\0\0");
				objByteArray.Append("\u000C");
						abyPageCancel = objByteArray.GetBytes();
			}
			return (abyPageCancel);
		}

		/// <summary>
		/// <para>PTR_S_PAGEMODE_PRINTABLE_AREA_SIZEにそれぞれ対応したコマンドを
		/// セットする関数。<br />
		/// PTR_S_PAGEMODE_PRINTABLE_AREA_SIZEに一致するコマンド以外は {@link jp.co.mivolix.upos.agent.core.exception.IllegalParameterException jp.co.mivolix.upos.agent.core.exception.IllegalParameterException } を throw する。</para>
		/// </summary>
		/// <param name="strNewCommand">セットしたいコマンド文字列</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">不正パラメータ</exception>
		public virtual void SetCommandPagePrintableAreaSize(string strNewCommand)
		{
			if (strNewCommand == null) strNewCommand = "";
			m_strPagePrintableAreaSize = null;
					// Besides empty, only this exact literal is accepted;
					// GetCommandPagePrintableAreaSize compares against the same literal, so both
					// must change together.
					if (strNewCommand.Equals("") || strNewCommand.Equals("\u001D(P\u0008\00"))
			{
				m_strPagePrintableAreaSize = strNewCommand;
			}
			else
			{
				throw new IllegalParameterException(-1,"Illegal value was set in setCommandPagePrintableAreaSize.");
			}
		}

		/// <summary>
		/// <para>プロパティ値が入力され任意パラメータに変換してから下位クラスに処理要求を行う、返却はバイト配列。</para>
		/// </summary>
		/// <param name="iWidth">任意値パラメータ</param>
		/// <param name="iHeight">任意値パラメータ</param>
		/// <param name="iOffset">任意値パラメータ</param>
		/// <param name="iColor">任意値パラメータ</param>
		/// <returns>印字データ</returns>
		public virtual byte[] GetCommandPagePrintableAreaSize(int iWidth,int iHeight,int iOffset,int iColor)
		{
			var abyPagePrintableAreaSize = new byte[0];
			var objByteArray = new ByteArray();

			if (m_strPagePrintableAreaSize.Equals("\u001D(P\u0008\00"))
			{
				// Width and height must be 1..65535, offset 0..65535 and color 1..3; any other
				// value returns an empty array even though the command is set.
				if (iWidth > 0xFFFF || iWidth < 1 || iHeight > 0xFFFF || iHeight < 1 || iOffset > 0xFFFF || iOffset < 0 || iColor > 3 || iColor < 1) return abyPagePrintableAreaSize;
						// As in GetCommandPageModePrintArea, x, w and dBase hold the high parts
						// and y, z and dOffset the low parts; width 600 gives x = 2 and y = 88,
						// since 600 = 2 * 256 + 88.
						int x = iWidth / 256;
						int y = iWidth % 256;
						int w = iHeight / 256;
				int z = iHeight % 256;
						int dBase = iOffset / 256;
				int dOffset = iOffset % 256;
				// Order after the command: width low, width high, height low, height high, offset
				// low, offset high, then color as a single value.
				objByteArray.Append(m_strPagePrintableAreaSize);
				objByteArray.Append(y);
				objByteArray.Append(x);
				objByteArray.Append(z);
				objByteArray.Append(w);
				objByteArray.Append(dOffset);
				objByteArray.Append(dBase);
				objByteArray.Append(iColor);
				abyPagePrintableAreaSize = objByteArray.GetBytes();
			}
			return (abyPagePrintableAreaSize);
		}
		#endregion
	}
}
