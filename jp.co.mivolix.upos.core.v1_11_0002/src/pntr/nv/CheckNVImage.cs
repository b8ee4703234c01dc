/*
 * Compares the key codes read from a printer with the NV image settings for a logical name and
 * level, and returns the printer bytes needed to bring them into line: register images, delete
 * selected codes, or delete all. GetNVImageSetting fetches the NVImageControl through
 * NVImage.GetInstance and stores it in m_nvControl, which AddNVImage then uses. It then branches
 * on the result of CompareKeyCode and its failure list.
 */
using System;
using System.IO;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;//CommonConvert

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.nv
{
	/// <summary>
	/// NVイメージ照合クラス.
	/// </summary>
	/// <version> 1.0 </version>
	public class CheckNVImage
	{
		/// <summary>
		/// NVイメージ管理情報インスタンス
		/// </summary>
		protected NVImageControl m_nvControl;
		
		// ************************************************************************
		// 
		// 概要   : NVイメージ照合コマンドを取得する.
		// 引数   : 
		// 
		//		 strLogicalName : ロジカル名 [NOTNULL]
		//		 abyCurrentKeyCode : キーコード(照合前) [NOTNULL]
		//		 iLevel : NVイメージ
		//			
		// 戻り値 : byte[] : NVイメージ設定用コマンド
		//			
		// ------------------------------------------------------------------------
		public virtual byte[] GetNVImageSetting(System.String strLogicalName, byte[] abyCurrentKeyCode, int iLevel)
		{
			// This empty array is returned when the comparison result is neither 1 nor -1.
			byte[] retCommand = new byte[0];
			
			//NVImageControlのインスタンスを初期化
			m_nvControl = NVImage.GetInstance(strLogicalName, iLevel);
			//取得したKeyCodeに対して、照合を行う
			System.String strKeyCode;
			int[] aiBitKeyCode;
			int iRet;
			int[] aiNoMatchKeyCode;
			
			// The raw bytes become a string, which is then turned into the int key codes that
			// CompareKeyCode takes.
			strKeyCode = new System.String(CommonConvert.ToCharArray(abyCurrentKeyCode));
			
			//Keycodeの変換を行う。
			aiBitKeyCode = NVImageControl.ConvertKeyCodeStringToIntArray(strKeyCode, false);
			
			//照合を行う。 
			iRet = m_nvControl.CompareKeyCode(aiBitKeyCode, false);
			// The failure list is read right after the comparison and used by both branches below.
			aiNoMatchKeyCode = m_nvControl.GetFailureKeyCode();
			if (iRet == 1)
			{
				// 追加
				if (aiNoMatchKeyCode == null || (aiNoMatchKeyCode.Length == 0))
				{
					// If the result is 1 but the failure list is empty, the comparison is run
					// again against an empty key list, and that run's failure list is registered.
					// DeleteNVImage(null) returns an empty array, so the stream holds only the
					// registration bytes.
					MemoryStream objStream = new MemoryStream();
					try
					{
						objStream.Write(DeleteNVImage(null), 0, DeleteNVImage(null).Length);
						m_nvControl.CompareKeyCode(new int[]{}, false);
						aiNoMatchKeyCode = m_nvControl.GetFailureKeyCode();
						objStream.Write(AddNVImage(aiNoMatchKeyCode), 0, AddNVImage(aiNoMatchKeyCode).Length);
					}
					catch (IOException)
					{
						//Do Nothing;
					}
					retCommand = objStream.ToArray();
				}
				else
				{
					retCommand = AddNVImage(aiNoMatchKeyCode);
				}
			}
			else if (iRet == - 1)
			{
				// 削除
				if (iLevel == 1)
				{
					// At level 1, only the mismatched codes are deleted. Other levels send the
					// delete-all command and also clear every key code in the control with
					// DeleteKeyCode(-1).
					retCommand = DeleteNVImage(aiNoMatchKeyCode);
				}
				else
				{
					retCommand = DeleteAllNVImage();
					m_nvControl.DeleteKeyCode(-1);
				}
			}
			
			return retCommand;
		}
		
      /// <summary>
      /// 指定されたキーコードのイメージを登録するコマンドを作成します
      /// </summary>
      /// <param name="aiNoMatchKeyCode">登録対象キーコードの配列</param>
      /// <returns>NVイメージ登録コマンド</returns>
		protected virtual byte[] AddNVImage(int[] aiNoMatchKeyCode)
		{
			return m_nvControl.GetNVCommand(aiNoMatchKeyCode);
		}
		
		// ************************************************************************
		// 
		// 概要   : 指定したキーコードの削除コマンドを取得する
		// 引数   : 
		// 
		//		 aiNoMatchKeyCode : 削除対象キーコードの配列
		//			
		// 戻り値 : byte[] : キーコード削除コマンド
		//			
		// ------------------------------------------------------------------------
		protected virtual byte[] DeleteNVImage(int[] aiNoMatchKeyCode)
		{
			// コマンド格納配列生成
			MemoryStream objStream = new MemoryStream();
			// This fixed prefix is written once for each key code, followed by that code's
			// converted bytes, so three codes give three prefix-plus-code records.
			byte[] abyCommand = new byte[]{0x1D, (byte) '(', (byte) 'L', 0x04, 0x00, (byte) '0', (byte) 'B'};
			byte[] abyKeyCodeIndex = new byte[2]; 
			
			// A null list gives an empty command.
			if (aiNoMatchKeyCode == null)
			{
				return objStream.ToArray();
			}
			
			// 削除対象キーコード分繰り返す。
			for (int i = 0; i < aiNoMatchKeyCode.Length; i++)
			{
				// キーコードの変換
				abyKeyCodeIndex = CommonConvert.ToByteArray(NVImageControl.ConvertIntToDeviceKeyCode(aiNoMatchKeyCode[i]));
				
				// コマンドの生成
				try
				{
					byte[] abyClone;
					abyClone = (byte[]) abyCommand.Clone();
					objStream.Write(abyClone, 0, abyClone.Length);
					byte[] abyExtClodey;
					abyExtClodey = (byte[]) abyKeyCodeIndex.Clone();
					objStream.Write(abyExtClodey, 0, abyExtClodey.Length);
				}
				catch (IOException)
				{
					//Do Nothing;
				}
			}
			// コマンドを取得する
			return objStream.ToArray(); // コマンド生成
		}
		
		/// <summary> すべてのNVイメージを削除するコマンドを取得します </summary>
      /// <returns> すべてのNVイメージを削除するコマンド </returns>
		protected virtual byte[] DeleteAllNVImage()
		{
			// 全部のNVイメージを削除
			byte[] abyDelCommand = new byte[]{0x1D, (byte) '(', (byte) 'L', 0x05, 0x00, (byte) '0', (byte) 'A', (byte) 'C', (byte) 'L', (byte) 'R'};
			
			// The same fixed bytes are returned every time, independent of any key list.
			return abyDelCommand;
		}
	}
}
