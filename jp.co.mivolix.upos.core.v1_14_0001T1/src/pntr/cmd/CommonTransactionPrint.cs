/*
 * Collects print data for one transaction as a list of byte arrays and returns it as one
 * concatenated array, along with printer-setting references and accumulated print statistics for
 * that data. Callers add with AppendData, read with GetData, and empty the buffer with FlushData,
 * which also resets the statistics. The mode (11 or 12, default 12) can change only while the
 * buffer is empty, so data collected under one mode is never mixed with another.
 * GetStatisticsPrintStruct hands out a copy of the counts and resets them, and SetPrintSetting
 * carries the transmit image size from the previous setting to its replacement.
 */
using System.Collections;
using System.IO;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	/// <summary>
	/// <para>中間ドライバと上位ドライバとで取り扱う印刷データを共有化する
	/// ためのクラス。<br />
	/// 印刷データはバッファリング形式で管理され、任意のタイミングにて
	/// バッファのクリア処理を行うことができるようになっている。<br />
	/// バッファリングされたデータは任意のタイミングにて取得することが可能
	/// であり、また追加も行うことができるようになっている。<br />
	/// このデータのバッファリング機能によって「印刷前処理・印刷後処理」を
	/// 印刷データの前後に随時付加することにより、プロトコルの差を吸収する。<br />
	/// また、本クラスでは印刷／リアルタイムのモード確認も行うことができる。<br />
	/// 各モードをセットするときは、以前にセットされていたモードで
	/// バッファにキャッシュしている印刷データが残っている場合には成功せず
	/// {@link jp.co.mivolix.upos.agent.core.exception.PrinterCommandException jp.co.mivolix.upos.agent.core.exception.PrinterCommandException }が throw される。
	///  印刷モードで送信されるべき本来のデータの順番を維持するため、
	/// 前回セットされたモードから印刷モードへの切り替えを行う、
	/// あるいは印刷モードから他のモードに切り替えを行う際は
	/// 印刷モードで受信された印刷データに対して印字処理を行われていることを保証する必要がある。</para>
	/// </summary>
	/// <remarks>
	/// このクラスでは、印刷データの処理を行うと同時に、以下の処理をバッファ内に
	/// 保持するインスタンスに保持させる。
	/// 印刷統計情報設定処理
	/// ※バッファリングすることによってプロパティの整合性を保証する。</remarks>
	public class CommonTransactionPrint : BaseTransactionPrint
	{
		#region フィールド

		/// <summary>
		/// 印刷開始時にセットされる印刷状態を表すクラス
		/// </summary>
		protected BasePrinterSetting m_objStartPrinterSetting = null;

		/// <summary>
		/// 印刷バッファリング時にセットされる印刷状態を表すクラス
		/// </summary>
		protected BasePrinterSetting m_objBufferingPrinterSetting = null;

		/// <summary>
		/// プリント集計データ
		/// </summary>
		protected StatisticsPrintStruct m_objPrintStruct = null;

		/// <summary>
		/// バッファリングした印刷データ
		/// </summary>
		protected ArrayList m_vBufferedData = new ArrayList(0);

		/// <summary>
		/// トランザクションモード
		/// </summary>
		protected int m_iTransactionMode = 12;

		#endregion

		#region コンストラクタ

		/// <summary>
		/// <para>フィールドの初期化を行う。</para>
		/// </summary>
		public CommonTransactionPrint()
		{
		}

		#endregion

		#region パブリック関数

		/// <summary>
		/// <para>バッファリングした印刷データを取得する。<br />
		/// サブクラスは返却用の印刷データを集計して返却する。</para>
		/// </summary>
		/// <returns>バッファリングした印刷データ</returns>
		public virtual byte[] GetData()
		{
			byte[] data = null;
			byte[] returnByte = null;

			// An empty buffer returns a fresh zero-length array rather than null.
			if (m_vBufferedData.Count == 0)
			{
				return new byte[0];
			}
			var stream = new MemoryStream();
			stream.Flush();
			// Arrays are written in the order they were appended; the buffer itself is left as it
			// is, so repeated calls return the same bytes until FlushData runs.
			for (var i = 0; i < m_vBufferedData.Count; i++)
			{
				data = (byte[]) m_vBufferedData[i];
				stream.Write(data, 0, data.Length);
			}
			returnByte = stream.ToArray();
			return returnByte;
		}

		/// <summary>
		/// <para>バッファリング時の印刷状態を取得する。<br />
		/// 下位クラスが保持する{@link PrinterSetting jp.co.mivolix.upos.pntr.prop.PrinterSetting}の
		/// インスタンスへの参照を取得する。<br />
		/// 配下のクラスは単発処理の場合は、データをバッファリングした時点での印刷状態を、印刷モードの場合は、
		/// データをバッファリングした最新の印刷状態を参照することになる。</para>
		/// </summary>
		/// <returns>印刷状態クラスへの参照</returns>
		public virtual BasePrinterSetting GetPrintSetting()
		{
			return (m_objBufferingPrinterSetting);
		}

		/// <summary>
		/// <para>下位クラスが保持する印字状態のインスタンスへの参照をセットする。</para>
		/// </summary>
		/// <param name="objPrintSetting">印刷状態クラス</param>
		public virtual void SetPrintSetting(BasePrinterSetting objPrintSetting)
		{
			// The new setting receives the previous one's transmit image size through
			// IncrementTransmitImageSize before the reference is replaced; if either side is null
			// nothing is carried over, and passing null simply clears the reference.
			if (m_objBufferingPrinterSetting != null && objPrintSetting != null)
			{
				var iImageSize = m_objBufferingPrinterSetting.GetTransmitImageSize();
				objPrintSetting.IncrementTransmitImageSize(iImageSize);
			}
			m_objBufferingPrinterSetting = objPrintSetting;
		}

		/// <summary>
		/// <para>バッファリング開始時の印刷状態を取得する。<br />
		/// 下位クラスが保持する{@link PrinterSetting jp.co.mivolix.upos.pntr.prop.PrinterSetting}の
		/// インスタンスへの参照を取得する。</para>
		/// </summary>
		/// <returns>印刷状態クラスへの参照</returns>
		public virtual BasePrinterSetting GetStartSetting()
		{
			return (m_objStartPrinterSetting);
		}

		/// <summary>
		/// <para>下位クラスが保持する印字状態のインスタンスへの参照をセットする。</para>
		/// </summary>
		/// <param name="objPrinterSetting">印刷状態クラス</param>
		public virtual void SetStartSetting(BasePrinterSetting objPrinterSetting)
		{
			m_objStartPrinterSetting = objPrinterSetting;
		}

		/// <summary>
		/// <para>サブクラスは自らクラスの現在の印刷データバッファに格納した
		/// 印刷データが、リアルタイム・印刷モード/機能モードのいずれの印刷に対応した
		/// 印刷データであるかを返却する。</para>
		/// </summary>
		/// <returns>可能値：TEMPORALITY_MODE, TEMPORALITY_FUNCTION, NORMAL_PRINT</returns>
		public virtual int GetMode()
		{
			return (m_iTransactionMode);
		}

		/// <summary>
		/// <para>明示的に印刷データがリアルタイム・印刷モード／機能モードのいずれの印字データかを指定する。
		/// 大分類でフィールドの初期化及び動作の処理を共通化させ、
		/// 小分類でフィールドの初期化及び動作の処理を差別化させる。<br />
		/// 各モードをセットするときは、以前にセットされていたモードで
		/// バッファにキャッシュしている印刷データが残っている場合には成功せず
		/// {@link jp.co.mivolix.upos.agent.core.exception.PrinterCommandException jp.co.mivolix.upos.agent.core.exception.PrinterCommandException }が throw される。<br />
		///  印刷モードで送信されるべき本来のデータの順番を維持するため、
		/// 前回セットされたモードから印刷モードへの切り替えを行う、あるいは、
		/// 印刷モードから他のモードに切り替えを行う際は、
		/// 印刷モードで受信された印刷データに対して印字処理を行われていることを保証する必要がある。</para>
		/// </summary>
		/// <param name="iMode">可能値：11(トランザクション), 12(通常)</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">不正なパラメータ</exception>
		/// <exception cref="PrinterCommandException">不正なトランザクションモード</exception>
		public virtual void SetMode(int iMode)
		{
			// Only 11 and 12 are valid; anything else throws IllegalParameterException with code
			// 1004.
			if (iMode != 11 &&
				iMode != 12)
			{
				throw new IllegalParameterException(1004, "CommonTransactionPrint");
			}
			// Switching to a different mode while buffered data remains throws
			// PrinterCommandException; setting the current mode again is allowed even with data
			// buffered.
			if (m_iTransactionMode != iMode &&
				m_vBufferedData.Count != 0)
			{
				throw new PrinterCommandException(-1, "CommonTransactionPrint:setMode");
			}
			m_iTransactionMode = iMode;
		}

		/// <summary>
		/// <para>蓄積したプリント集計データの複製を取得し、蓄積値をリセットする。</para>
		/// </summary>
		/// <returns>取得したプリント集計データ</returns>
		public virtual StatisticsPrintStruct GetStatisticsPrintStruct()
		{
			StatisticsPrintStruct objStatisticsPrintStruct;

			// Returns null until IncrementPrintData has stored a first set of counts.
			if (m_objPrintStruct == null)
			{
				return null;
			}
			// The clone is taken before the reset, so the caller keeps the counts while the held
			// instance starts again from its reset values.
			objStatisticsPrintStruct = (StatisticsPrintStruct) m_objPrintStruct.Clone();
			m_objPrintStruct.ResetCountData();
			return objStatisticsPrintStruct;
		}

		/// <summary>
		/// <para>中間ドライバが保持するデータバッファに対し印刷データを追加する。</para>
		/// </summary>
		/// <param name="abyCommandData">追加する印刷データ</param>
		public virtual void AppendData(byte[] abyCommandData)
		{
			// Null and empty arrays are dropped, so every buffered element is non-empty; the array
			// reference itself is stored, so later changes to it by the caller show up in GetData.
			if (abyCommandData == null || abyCommandData.Length == 0)
			{
				return;
			}
			m_vBufferedData.Add(abyCommandData);
		}

		/// <summary>
		/// <para>印字バッファをクリアし、蓄積したプリント集計データをリセットする。</para>
		/// </summary>
		public virtual void FlushData()
		{
			// Clearing the buffer also resets the held counts, so the next
			// GetStatisticsPrintStruct reports nothing from the discarded data.
			m_vBufferedData.Clear();
			if (m_objPrintStruct != null)
			{
				m_objPrintStruct.ResetCountData();
			}
		}

		/// <summary>
		/// <para>{ @link OPOSPOSPrinter# writeStatistics} で印刷統計情報データを書き込み先に送信した際に呼ばれ、書き込み完了した印刷統計情報データを加算する。</para>
		/// </summary>
		/// <param name="objPrintStruct">加算するプリント集計データ</param>
		public virtual void IncrementPrintData(StatisticsPrintStruct objPrintStruct)
		{
			// A null argument leaves the held counts untouched.
			if (objPrintStruct == null)
			{
				return;
			}
			//　格納対象のプリント集計データが無い場合は作成
			if (m_objPrintStruct == null)
			{
				// The first call stores a clone rather than the passed instance, so later changes
				// by the caller do not reach the held counts.
				m_objPrintStruct = (StatisticsPrintStruct) objPrintStruct.Clone();
				return;
			}
			// Later calls pass each of the six counts from the argument to the matching setter on
			// the held instance.
			m_objPrintStruct.SetCharPrintedCount(objPrintStruct.GetCharPrintedCount());
			m_objPrintStruct.SetLinePrintedCount(objPrintStruct.GetLinePrintedCount());
			m_objPrintStruct.SetLineFeedCount(objPrintStruct.GetLineFeedCount());
			m_objPrintStruct.SetRecPaperCutCount(objPrintStruct.GetRecPaperCutCount());
			m_objPrintStruct.SetBarCodePrintedCount(objPrintStruct.GetBarCodePrintedCount());
			m_objPrintStruct.SetStampFireCount(objPrintStruct.GetStampFireCount());
		}
		#endregion
	}
}
