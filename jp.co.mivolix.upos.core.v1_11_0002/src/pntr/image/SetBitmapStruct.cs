/*
 * Holds the results of preparing a bitmap for a printer: raw command bytes, image data for normal
 * and 90-degree output, sizing and alignment values, a checksum, nested command and sideways-print
 * objects, and the source file name. The constructor and Reset put every field into the same
 * starting state, with the checksum at -1 instead of 0. Getters and setters pass stored references
 * straight through, so callers share arrays and nested objects with this instance. Clone makes
 * copies instead: it copies the byte data element by element and clones the nested objects through
 * their own Clone. The setting-command getter and the printing-command getter switch the setting
 * field between null and an empty array, which changes what later readers and Clone see.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image {
	/// <summary>
	/// 印刷用のビットマップデータを保持するデータ構造を示します。
	/// </summary>
	public class SetBitmapStruct
    {
        #region フィールド
        /// <summary>
        /// May be null or a zero-length array; GetSettingCommand and GetPrintingCommand convert
        /// between these two states.
        /// </summary>
        private byte[] m_abySettingCommand;

		private byte[] m_abyPrintingCommand;

		/// <summary>
		/// A jagged array, so each inner array can have its own length; Clone copies each inner
		/// array separately.
		/// </summary>
		private byte[][] m_abyPrimaryColorData;

		private byte[][] m_abyCostomColorData;

        /// <summary>
        /// These two fields hold the 90-degree counterparts of the two drawing-data sets above and
        /// are copied by Clone in the same way.
        /// </summary>
        private byte[][] m_abyPrimaryColorData90;

        private byte[][] m_abyCostomColorData90;

		private int m_iMaxPaperWidth;

		private bool m_bAdjustingWithDMA;

		private int m_iAlignment;

        private int m_iImageWidth;

        protected int m_iImageHeight;

        /// <summary>
        /// Starts at -1 here and in Reset, not at 0; Clone carries the value over unchanged.
        /// </summary>
        private int m_iCheckSum = -1;

        /// <summary>
        /// These nested objects are cloned by Clone, so a copy never shares them with the original.
        /// </summary>
        private ImageCommandStruct m_ImageCommandStruct;

        private ImageCommandStruct m_SidewayImageCommandStruct;

        private SidewayPrintImageStruct m_SidewayPrintImageStruct;

        private string m_strFileName = "";
        #endregion


        #region 公開メソッド
        public SetBitmapStruct() {
            // Reset is the single definition of the starting values, so a new object and a reset
            // one are in the same state.
            Reset();
		}
		

		/// <summary>
		/// 設定データコマンドを返します。
		/// </summary>
		/// <returns>設定データコマンド</returns>
		public virtual byte[] GetSettingCommand() {
            //Nullの場合、空の配列に置き換える
            if(m_abySettingCommand==null)
            {
                // The zero-length array is stored in the field, so later calls return the same
                // instance and callers can read Length without a null check.
                m_abySettingCommand = new byte[0];            
            }
            return m_abySettingCommand;

		}
		
		/// <summary>
		/// 設定データコマンドをセットします。
		/// </summary>
		/// <param name="abySettingCommand">設定データコマンド</param>
		public virtual void SetSettingCommand(byte[] abySettingCommand) {
			// Stores the caller's array reference without copying it, so later changes to that
			// array are visible through this object; the other array setters behave the same way.
			m_abySettingCommand = abySettingCommand;
		}


		/// <summary>
		/// 印刷データコマンドを返します。
		/// </summary>
		/// <returns>印刷データコマンド</returns>
		public virtual byte[] GetPrintingCommand() {

            //柔軟な対応を行えるように、設定コマンドがない場合はNullを入れる
            if(m_abySettingCommand!=null && m_abySettingCommand.Length==0)
            {
                // This changes the setting field even though the method returns the printing
                // command. For example, calling GetSettingCommand on a new object stores an empty
                // array, and a later GetPrintingCommand sets that field back to null.
                m_abySettingCommand = null;
            }
            return m_abyPrintingCommand;
		}
		
		/// <summary>
		/// 印刷データコマンドをセットします。
		/// </summary>
		/// <param name="abyPrintingCommand">印刷データコマンド</param>
		public virtual void SetPrintingCommand(byte[] abyPrintingCommand) {
			m_abyPrintingCommand = abyPrintingCommand;
		}

		/// <summary>
		/// プライマリビットマップの描画データを返します。
		/// </summary>
		/// <returns>プライマリビットマップの描画データ</returns>
		public virtual byte[][] GetPrimaryColorData() {
			// Returns the stored jagged array itself; only Clone gives an independent copy.
			return m_abyPrimaryColorData;
		}
		
		/// <summary>
		/// プライマリビットマップの描画データをセットします。
		/// </summary>
		/// <param name="abyPrimaryColorData">プライマリビットマップの描画データ</param>
		public virtual void SetPrimaryColorData(byte[][] abyPrimaryColorData) {
			m_abyPrimaryColorData = abyPrimaryColorData;
		}
		
		/// <summary>
		/// セカンダリビットマップの描画データを返します。
		/// </summary>
		/// <returns>セカンダリビットマップの描画データ</returns>
		public virtual byte[][] GetCustomColorData() {
			return m_abyCostomColorData;
		}
		
		/// <summary>
		/// セカンダリビットマップの描画データをセットします。
		/// </summary>
		/// <param name="abyCostomColorData">セカンダリビットマップの描画データ</param>
		public virtual void SetCustomColorData(byte[][] abyCostomColorData) {
			m_abyCostomColorData = abyCostomColorData;
		}

        /// <summary>
        /// プライマリビットマップ90度印刷下処理生成データを返します。
        /// </summary>
        /// <returns>プライマリビットマップ90度印刷下処理生成データ</returns>
        public virtual byte[][] GetPrimaryColorData90() {
            return m_abyPrimaryColorData90;
        }

        /// <summary>
        /// プライマリビットマップ90度印刷下処理生成データをセットします。
        /// </summary>
        /// <param name="abyPrimaryColorData">プライマリビットマップ90度印刷下処理生成データ</param>
        public virtual void SetPrimaryColorData90(byte[][] abyPrimaryColorData) {

            m_abyPrimaryColorData90 = abyPrimaryColorData;
        }

        /// <summary>
        /// カスタムビットマップ90度印刷下処理生成データを返します。
        /// </summary>
        /// <returns>カスタムビットマップ90度印刷下処理生成データ</returns>
        public virtual byte[][] GetCostomColorData90() {

            return m_abyCostomColorData90;
        }

        /// <summary>
        /// カスタムビットマップ90度印刷下処理生成データをセットします。
        /// </summary>
        /// <param name="abyCostomColorData">カスタムビットマップ90度印刷下処理生成データ</param>
        public virtual void SetCostomColorData90(byte[][] abyCostomColorData) {
            m_abyCostomColorData90 = abyCostomColorData;
        }

		/// <summary>
		/// プリンタで印刷可能な印刷領域の最大幅を返します。
		/// </summary>
		/// <returns>プリンタで印刷可能な印刷領域の最大幅</returns>
		public virtual int GetMaxPaperWidth() {
			return m_iMaxPaperWidth;
		}
		
		/// <summary>
		/// プリンタで印刷可能な印刷領域の最大幅をセットします。
		/// </summary>
		/// <param name="iMaxPaperWidth">プリンタで印刷可能な印刷領域の最大幅</param>
		public virtual void SetMaxPaperWidth(int iMaxPaperWidth) {
			m_iMaxPaperWidth = iMaxPaperWidth;
		}

		/// <summary>
		/// アダプティブ DMA の調整自動化機能の印刷方式を返します。
		/// </summary>
		/// <returns>アダプティブ DMA の調整自動化機能の印刷方式</returns>
		public virtual bool GetAdjustingWithDMA() {
			return m_bAdjustingWithDMA;
		}
		
		/// <summary>
		/// アダプティブ DMA の調整自動化機能の印刷方式をセットします。
		/// </summary>
		/// <param name="bAdjustingWithDMA">アダプティブ DMA の調整自動化機能の印刷方式</param>
		public virtual void SetAdjustingWithDMA(bool bAdjustingWithDMA) {
			m_bAdjustingWithDMA = bAdjustingWithDMA;
		}

		/// <summary>
		/// 印字位置調整の情報を返します。
		/// </summary>
		/// <returns>印字位置調整の情報</returns>
		public virtual int GetAlignment() {
			return m_iAlignment;
		}

        /// <summary>
        /// 印字位置調整の情報をセットします。
        /// </summary>
        /// <param name="iAlignment">印字位置調整の情報</param>
        public virtual void SetAlignment(int iAlignment) {
			m_iAlignment = iAlignment;
		}
		
		/// <summary>
		/// 画像の横幅を返します。
		/// </summary>
		/// <returns>画像の横幅</returns>
		public virtual int GetImageWidth() {
			return m_iImageWidth;
		}

        /// <summary>
        /// 画像の横幅をセットします。
        /// </summary>
        /// <param name="iImageWidth">画像の横幅</param>
        public virtual void SetImageWidth(int iImageWidth) {
			m_iImageWidth = iImageWidth;
		}
		
		/// <summary>
		/// 画像の縦の高さを返します。
		/// </summary>
		/// <returns>画像の縦の高さ</returns>
		public virtual int GetImageHeight() {
			return m_iImageHeight;
		}
		
		/// <summary>
		/// 画像の縦の高さをセットします。
		/// </summary>
		/// <param name="iImageHeight">画像の縦の高さ</param>
		public virtual void SetImageHeight(int iImageHeight) {
			m_iImageHeight = iImageHeight;
		}

        /// <summary>
        /// 画像アップロードの際のチェックサム値を返します。
        /// </summary>
        /// <returns>画像アップロードの際のチェックサム値</returns>
        public virtual int GetCheckSum()
        {
            return m_iCheckSum;
        }

        /// <summary>
        /// 画像アップロードの際のチェックサム値をセットします。
        /// </summary>
        /// <param name="iCheckSum">画像アップロードの際のチェックサム値</param>
        public virtual void SetCheckSum(int iCheckSum)
        {
            m_iCheckSum = iCheckSum;
        }

        /// <summary>
        /// 画像アップロード、印刷用のコマンドを返します。
        /// </summary>
        /// <returns>画像アップロード、印刷用のコマンド</returns>
        public virtual ImageCommandStruct GetImageCommandStruct()
        {
            return m_ImageCommandStruct;
        }

        /// <summary>
        /// 画像アップロード、印刷用のコマンドをセットします。
        /// </summary>
        /// <param name="imageCommandStruct">画像アップロード、印刷用のコマンド</param>
        public virtual void SetImageCommandStruct(ImageCommandStruct imageCommandStruct)
        {
            m_ImageCommandStruct = imageCommandStruct;
        }

        /// <summary>
        /// 90度回転画像アップロード、印刷用のコマンドを返します。
        /// </summary>
        /// <return>90度回転画像アップロード、印刷用のコマンド</return>
        public virtual ImageCommandStruct GetSidewayImageCommandStruct()
        {
            return m_SidewayImageCommandStruct;
        }

        /// <summary>
        /// 90度回転画像アップロード、印刷用のコマンドをセットします。
        /// </summary>
        /// <param name="sidewayImageCommandStruct">90度回転画像アップロード、印刷用のコマンド</param>
        public virtual void SetSidewayImageCommandStruct(ImageCommandStruct sidewayImageCommandStruct)
        {
            m_SidewayImageCommandStruct = sidewayImageCommandStruct;
        }
        
        /// <summary>
        /// 90度回転印刷で使用する印刷情報を返します。
        /// </summary>
        /// <return>90度回転印刷で使用する印刷情報</return>
        public virtual SidewayPrintImageStruct GetSidewayPrintImageStruct()
        {
            return m_SidewayPrintImageStruct;
        }

        /// <summary>
        /// 90度回転印刷で使用する印刷情報をセットします。
        /// </summary>
        /// <param name="sidewayPrintImageStruct">90度回転印刷で使用する印刷情報</param>
        public virtual void SetSidewayPrintImageStruct(SidewayPrintImageStruct sidewayPrintImageStruct)
        {
            m_SidewayPrintImageStruct = sidewayPrintImageStruct;
        }

        /// <summary>
        /// 変換元の画像ファイル名を返します。
        /// </summary>
        /// <returns>変換元の画像ファイル名</returns>
        public virtual string GetFileName() {
			return m_strFileName;
		}

        /// <summary>
        /// 変換元の画像ファイル名をセットします。
        /// </summary>
        /// <param name="strFileName">変換元の画像ファイル名</param>
        public virtual void SetFileName(string strFileName) {
			// Replacing null with "" means GetFileName never returns null; on a new or reset
			// object the name is also "".
			if (strFileName == null) {
				m_strFileName = "";
				return;
			}
			m_strFileName = strFileName;
		}

        /// <summary>
        /// オブジェクトを初期状態にリセットします。
        /// </summary>
        public virtual void Reset()
        {
            m_abySettingCommand = null;
            m_abyPrintingCommand = null;
            m_abyPrimaryColorData = null;
            m_abyCostomColorData = null;
            m_abyPrimaryColorData90 = null;
            m_abyCostomColorData90 = null;
            m_iMaxPaperWidth = 0;
            m_bAdjustingWithDMA = false;
            m_iAlignment = 0;
            m_iImageWidth = 0;
            m_iImageHeight = 0;
            // Reset restores -1, matching the field initializer, so a reset checksum cannot be
            // mistaken for a stored 0.
            m_iCheckSum = -1;
            m_ImageCommandStruct = null;
            m_SidewayImageCommandStruct = null;
            m_SidewayPrintImageStruct = null;
            m_strFileName = "";
        }

        #region Object メソッドのオーバーライド
        /// <summary>
		/// この SetBitmapStruct オブジェクトのコピーを作成します。
		/// </summary>
		/// <returns>この SetBitmapStruct オブジェクトのコピー</returns>
		public virtual object Clone() {
			// The new instance starts from Reset's defaults, and each field is then set explicitly
			// from this object.
			SetBitmapStruct clone = new SetBitmapStruct();
			clone.SetImageHeight(m_iImageHeight);
			clone.SetImageWidth(m_iImageWidth);
			clone.SetAdjustingWithDMA(m_bAdjustingWithDMA);
			clone.SetAlignment(m_iAlignment);
			clone.SetMaxPaperWidth(m_iMaxPaperWidth);
            clone.SetCheckSum(m_iCheckSum);
            
            // An empty array becomes null in the copy instead of a new empty array. For example, a
            // printing command of length 0 is cloned as null, and the array properties below
            // follow the same rule.
            if (m_abyPrintingCommand == null || m_abyPrintingCommand.Length == 0) {
				clone.SetPrintingCommand(null);
			}
			else {
				byte[] pb = new byte[m_abyPrintingCommand.Length];
				Array.Copy(m_abyPrintingCommand, 0, pb, 0, m_abyPrintingCommand.Length);
				clone.SetPrintingCommand(pb);
			}

			// As a result, a setting command that GetSettingCommand has turned into an empty array
			// is cloned as null.
			if (m_abySettingCommand == null || m_abySettingCommand.Length == 0) {
				clone.SetSettingCommand(null);
			}
			else {
				byte[] pb = new byte[m_abySettingCommand.Length];
				Array.Copy(m_abySettingCommand, 0, pb, 0, m_abySettingCommand.Length);
				clone.SetSettingCommand(pb);
			}
			
			// Only non-null outer arrays with at least one row reach CreateByteArrayClone.
			if (m_abyPrimaryColorData == null || m_abyPrimaryColorData.Length == 0) {
				clone.SetPrimaryColorData(null);
			}
			else {
                clone.SetPrimaryColorData(CreateByteArrayClone(m_abyPrimaryColorData));
			}
			
			if (m_abyCostomColorData == null || m_abyCostomColorData.Length == 0) {
				clone.SetCustomColorData(null);
			}
			else {
                clone.SetCustomColorData(CreateByteArrayClone(m_abyCostomColorData));
			}

            if (m_abyPrimaryColorData90 == null || m_abyPrimaryColorData90.Length == 0) {
                clone.SetPrimaryColorData90(null);
            }
            else {
                clone.SetPrimaryColorData90(CreateByteArrayClone(m_abyPrimaryColorData90));
            }

            if (m_abyCostomColorData90 == null || m_abyCostomColorData90.Length == 0) {
                clone.SetCostomColorData90(null);
            }
            else {
                clone.SetCostomColorData90(CreateByteArrayClone(m_abyCostomColorData90));

            }

			if (m_ImageCommandStruct == null) {
				clone.SetImageCommandStruct(null);
			}
			else {
				// The copy gets its own nested object through ImageCommandStruct.Clone; how deep
				// that copy goes depends on that class.
				clone.SetImageCommandStruct((ImageCommandStruct)m_ImageCommandStruct.Clone());
			}

			if (m_SidewayImageCommandStruct == null) {
				clone.SetSidewayImageCommandStruct(null);
			}
			else {
				clone.SetSidewayImageCommandStruct((ImageCommandStruct)m_SidewayImageCommandStruct.Clone());
			}

            if (m_SidewayPrintImageStruct == null) {
                clone.SetSidewayPrintImageStruct(null);
            }
            else {
                clone.SetSidewayPrintImageStruct((SidewayPrintImageStruct)m_SidewayPrintImageStruct.Clone());
            }

			return clone;
		}
		#endregion
        #endregion


        #region 保護メソッド
        /// <summary>
        /// 引数で指定された配列と同じ配列を返します。
        /// </summary>
        /// <param name="abyOrgData">コピー元の配列</param>
        /// <returns>byte[][]配列</returns>
        protected virtual byte[][] CreateByteArrayClone(byte[][] abyOrgData)
        {
            // Precondition: abyOrgData and every row in it must be non-null, because reading
            // Length on a null row throws NullReferenceException.
            byte[][] abyData = new byte[abyOrgData.Length][];

            for (int i = 0; i < abyOrgData.Length; i++) {
                // Every new row is sized from the length of its own source row. For example, if
                // row 0 has 48 bytes and row 2 has 40, row 2 of the copy also has 40 bytes.
                abyData[i] = new byte[abyOrgData[i].Length];
            }
            // The second pass copies each row's bytes up to that row's own length; zero-length
            // rows become empty rows in the copy.
            for (int i = 0; i < abyOrgData.Length; i++) {
                Array.Copy(abyOrgData[i], 0, abyData[i], 0, abyOrgData[i].Length);
            }

            // The returned arrays are new, so writing to the copy never changes the source data.
            return abyData;
        }
        #endregion
    }
}
