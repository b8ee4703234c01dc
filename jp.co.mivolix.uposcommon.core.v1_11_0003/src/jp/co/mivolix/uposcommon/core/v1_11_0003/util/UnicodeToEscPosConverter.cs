namespace jp.co.mivolix.uposcommon.core.v1_11_0003.util
{
	
	//********************************************************************
	// ユニコードDLL制御クラス
	//********************************************************************
	public class UnicodeToEscPosConverter
	{
		
		//ユニコードハンドル
		protected internal int m_iUnicodeHandle = - 1;

		//サポートが無いため、文字による空白補完が必要なページ
		private int[] m_iaUnicodeSupportBlankPage;
		
		//対象外のページ
		private int[] m_iaOutOfTargetPage;
		
		static UnicodeToEscPosConverter()
		{
			opos.process.NativeInitializer.InitializeNativeModule("UnicodeNativeAccessBridge_1_11_0003.dll");
		}

		//==============================================================
		//ユニコードハンドルを返す
		//==============================================================
		public int GetHandle()
		{
			return m_iUnicodeHandle;
		}
		
		//************************************************************************
		//Unicode変換DLL初期化関数
		//
		// 解説：
		//	ユニコードライブラリを初期化します。
		//
		// 記述例：
		//	CsNativeInitializeModule(”UNICODEアドレス継承機構モデル名”)
		//
		// 注意事項：
		//	なし
		//
		// 引数：
		// 	File Name  	（I ）　文字列	対象とするUNICODEアドレス継承機構のアドレス継承機構モデル名(ハードウェアの処理モデル名称を指定) 
		//
		// 戻り値：
		//	0以上		：正常（UNICODEアドレス継承機構モデルに対応したハンドル、以降、この値をハンドルと表現する）
		//               ‐1				：ファイル確保/オープン失敗（DLLのみがオープンしている場合、ファイルのオープンに失敗した場合）
		//               ‐2				：ファイルフォーマット不良
		//               ‐3				：メモリ確保失敗
		//               ‐4				：指定されたアドレス継承機構モデル名の変換テーブルが存在する
		//               ‐6				：UNICODEアドレス継承機構モデル名にNULLが指定された
		//               
		//		
		//************************************************************************
		[System.Runtime.InteropServices.DllImport("UnicodeNativeAccessBridge_1_11_0003.dll")]
		private static extern short CsNativeInitializeModule(byte[] FileName);
		
		private static short InitializeModule(System.String strDeviceName)
		{
			//string＞char＞byteに変換
			//末尾にNULLを付ける
			byte[] byDeviceName = System.Text.Encoding.UTF8.GetBytes(strDeviceName + "\0");
			
			short usResult = CsNativeInitializeModule(byDeviceName);
			return usResult;
		}
		
		//************************************************************************
		//Unicode変換DLL終了関数
		//
		// 解説：
		//	ユニコードライブラリを終了します。
		//
		// 記述例：
		//	CsNativeUninitializeModule()
		//
		// 注意事項：
		//	なし
		//
		// 引数：
		// 	なし
		//
		// 戻り値：
		//	０				:正常
		//	-5				：アンロードしようとしたときに、DLLがロードされていない状態となっている
		//             	
		//	0以上			：アンロード失敗（このDLLをロードしている、他のアプリケーションがある場合）
		//               	 (失敗時の指定値（0以上の値）は、他にこのDLLをロードしているアプリケーションの件数を意味する)
		//		
		//************************************************************************
		[System.Runtime.InteropServices.DllImport("UnicodeNativeAccessBridge_1_11_0003.dll")]
		private static extern short CsNativeUninitializeModule();
		
		private static short UninitializeModule()
		{
			return CsNativeUninitializeModule();
		}

		//************************************************************************
		//Unicodeコード→指定言語コード変換１DLL制御関数
		//
		// 解説：
		//	変換DLLに制御を渡し、変換テーブルを参照し指定の言語コードに変換させます。
		//
		// 記述例：
		//	CsNativeUnicodeComvertData1(handle　First　, Data　, Lang　,　CharCodeLength　,　TableInfoLength　,　IsetInfoLength)
		//
		// 注意事項：
		//	なし
		//
		// 引数：
		// 	Handle	 		(I ) Int16 	UNICODEアドレス継承機構モデルに対応したハンドル
		// 	Data	 		(I ) Byte 	Unicode文字列
		// 	Lang	  		(I ) Int32 		　変換結果を指定言語コードに変換させる際の言語コードを指定します。
		// 	CharnCodeLength		(O ) Int32		戻り値の０のとき文字列長が格納される領域へのポインタを渡します
		// 	TableInfoLength		(O ) Int32 	テーブル情報の個数
		// 	IsetInfoLength		(O ) Int32	　文字セット情報の個数
		//
		// 戻り値：
		//	０		：正常（指定言語コードへの変換に成功した）
		//       ‐1		：Handleの値が不正（不正な値を指定した場合）
		//       ‐2		：Dataの値が不正（Unicodeにおける不整合値、データ終端識別（0x0000）を発見できない、処理対象データ長が0の場合）
		//       ‐3		：Langの値が不正（指定言語コードに存在しない値を指定した場合）
		//       ‐5			：DLLが初期化されていない
		//       ‐6		：UNICODEアドレス継承機構変換テーブルの異常
		//       ‐9		：オブジェクト生成失敗（コンバータのオブジェクト生成に失敗した場合）
		//
		//************************************************************************
		[System.Runtime.InteropServices.DllImport("UnicodeNativeAccessBridge_1_11_0003.dll")]
		private static extern short CsNativeUnicodeComvertData1(short sHandle, byte[] Data, int CodePage, 
		                                                        uint[] pulCharCodeLength, 
		                                                        uint[] pulTableInfoLength,
		                                                        uint[] pulISetInfoLength);
		
		//==============================================================
		private static short UnicodeComvertData(short sHandle, System.String strData, int iCodePage, byte[][] byOutputData)
		{
			short ret;
			byte[] byWork;
			uint[] pulCharCodeLength = new uint[1];
			uint[] pulTableInfoLength = new uint[1];
			uint[] pulISetInfoLength = new uint[1];

			// string＞char＞byteに変換
			// 末尾にNULLを付ける
			byWork = System.Text.Encoding.Unicode.GetBytes(strData + "\0");
			
			//変換結果格納領域を確保するために必要な変換データのサイズを算出する
			ret = CsNativeUnicodeComvertData1(sHandle, byWork, iCodePage, pulCharCodeLength, pulTableInfoLength, pulISetInfoLength);

			//エラーの場合
			if (ret != 0)
			{
				return ret;
			}

			//サイズ指定から算出されたサイズ分確保する
			byte[] byCharCode = new byte[(System.Int32) pulCharCodeLength[0]];
			byte[] byTableInfo = new byte[(System.Int32) pulTableInfoLength[0]];
			byte[] byISetInfo = new byte[(System.Int32) pulISetInfoLength[0]];
			
			//再度メソッドを呼んで、変換データ格納領域を渡す
			ret = CsNativeUnicodeComvertData2(sHandle,
			                                  byCharCode,
			                                  pulCharCodeLength[0],
			                                  byTableInfo,
			                                  pulTableInfoLength[0],
			                                  byISetInfo,
			                                  pulISetInfoLength[0]);

			//エラーの場合
			if (ret != 0)
			{
				return ret;
			}

			byOutputData[0] = byCharCode;
			byOutputData[1] = byTableInfo;
			byOutputData[2] = byISetInfo;
			return 0;
		}
		
		//**********************************************************
		//Unicodeコード→指定言語コード変換２DLL制御関数
		//**********************************************************
		[System.Runtime.InteropServices.DllImport("UnicodeNativeAccessBridge_1_11_0003.dll")]
		private static extern short CsNativeUnicodeComvertData2(short sHandle, byte[] pucCharCode, uint ulCharCodeLength, byte[] pucTableInfo, uint ulTableInfoLength, byte[] pucISetInfo, uint ulISetInfoLength);
		
		//初期化
		public UnicodeToEscPosConverter(System.String strDeviceName, int[] iaUnicodeSupportBlankPage, int[] iaOutOfTargetPage)
		{
			m_iUnicodeHandle = InitializeModule(strDeviceName);
			
			//空白補間ページの設定
			m_iaUnicodeSupportBlankPage = iaUnicodeSupportBlankPage;
			
			//対象外ページの設定
			m_iaOutOfTargetPage = iaOutOfTargetPage;
		}
		
		//終了
		~UnicodeToEscPosConverter()
		{
			UninitializeModule();
		}
		
		//*****************************************************************
		//コードページ判定
		//
		//引数
		//	int iCodePage		判定するページ
		//戻り値
		//	bool				対象か否か
		//*****************************************************************
		public bool IsConvertTargetCodePage(int iCodePage)
		{
			//そもそもチェックが必要ないならTRUE
			if (iCodePage == - 1 || m_iaOutOfTargetPage == null)
			{
				return true;
			}
			
			//指定値を検索する
			for (int i = 0; i < m_iaOutOfTargetPage.Length; i++)
			{
				if (m_iaOutOfTargetPage[i] == iCodePage)
				{
					//対象外ページなのでFALSE
					return false;
				}
			}
			//対象外ページを指定されていない
			return true;
		}
		
		//************************************************************************
		//指定コード変換
		//
		// 解説：
		//	指定したページの変換を行う
		//
		// 記述例：
		//	ComvertData(strCommand,iCodePage);
		//
		// 引数：
		// 	strData	 	ユニコード文字列
		// 	iCodePage	コードページ
		//
		// 戻り値：
		//	UnicodeConvStruct	変換したバイト配列
		//************************************************************************
		public virtual UnicodeConvStruct ComvertData(System.String strData, int pCodePages)
		{
			
			byte[][] byOutputData = new byte[3][];
			//変換して結果を取得
			short ret = UnicodeComvertData((short) m_iUnicodeHandle, strData, pCodePages, byOutputData);
			
			//戻り構造体を作成
			UnicodeConvStruct outUnicodeConvStruct = new UnicodeConvStruct();
			if (ret < 0)
			{
				//変換できなかった場合は戻り値をnullにしておく
				outUnicodeConvStruct.Command = null;
				
				//エラーを返す
				throw new IllegalParameterException(1004, "UnicodeDLL:" + ret);
			}
			
			//変換値格納
			outUnicodeConvStruct.Command = byOutputData[UnicodeConvStruct.INDEX_CHAR_CODE];
			
			//変換テーブル情報が設定されていれば戻す
			if (byOutputData[UnicodeConvStruct.INDEX_TABLE_INFO] != null && byOutputData[1].Length > 0)
			{
				outUnicodeConvStruct.SetTableInfo(byOutputData[UnicodeConvStruct.INDEX_TABLE_INFO]);
			}
			
			//ページ変更情報もちゃんと設定されていれば戻す
			if (byOutputData[UnicodeConvStruct.INDEX_ISET_INFO] != null && byOutputData[2].Length > 0)
			{
				outUnicodeConvStruct.SetICharInfo(byOutputData[UnicodeConvStruct.INDEX_ISET_INFO]);
			}
			return outUnicodeConvStruct;
		}
	}
}
