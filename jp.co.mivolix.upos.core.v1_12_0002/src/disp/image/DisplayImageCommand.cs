// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/disp/image/DisplayImageCommand.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002.disp.image
{
	/// <summary> 表示画像のコマンドを作成するコマンドクラス</summary>
	public class DisplayImageCommand
	{
		
		/// <summary> Image処理のコマンド設定値「US ( F」</summary>
		protected internal byte[] m_abyUS_F_Header = new byte[]{31, 40, 70};
		
		/// <summary>表示データの表示コマンドを取得する。</summary>
		/// <param name="iWidth">横幅
		/// </param>
		/// <param name="iHeight">縦高さ
		/// </param>
		/// <param name="abyData">設定データ
		/// </param>
		/// <returns> 表示コマンド
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual byte[] CreateDisplayImageCommand(int iWidth, int iHeight, byte[] abyData)
		{
			
			// Length low byte, length high byte, then function code 5.
			byte[] abyUS_LEN_FUNC = new byte[3];
			
			byte[] abyCMD = new byte[]{48, 1, 1, (byte) ((iWidth) & (0x00ff)), (byte) ((iWidth >> 8) & (0x00ff)), (byte) ((iHeight) & (0x00ff)), (byte) ((iHeight >> 8) & (0x00ff))};
			
			
			// The length counts the 7 parameter bytes, the data and one more byte. For example, 3
			// bytes of data give 7+3+1=11, sent as 0x0B 0x00.
			int iSize = abyCMD.Length + abyData.Length + 1;
			
			abyUS_LEN_FUNC[0] = (byte) ((iSize) & (0x00ff));
			abyUS_LEN_FUNC[1] = (byte) ((iSize >> 8) & (0x00ff));
			// Function 5 is used to show column data; the download command below uses function 2.
			abyUS_LEN_FUNC[2] = 5;
			
			System.IO.MemoryStream objOutStream = new System.IO.MemoryStream();
			
			
			WriteStream(objOutStream, m_abyUS_F_Header);
			WriteStream(objOutStream, abyUS_LEN_FUNC);
			WriteStream(objOutStream, abyCMD);
			WriteStream(objOutStream, abyData);
			
			
			byte[] abyCommand = DestroyStream(objOutStream);
			objOutStream = null;
			return abyCommand;
		}
		
		/// <summary>指定された外字データのダウンロードコマンドを取得する。</summary>
		/// <param name="iDownloadCount">ダウンロードする個数
		/// </param>
		/// <param name="abyDownloadData">ダウンロード外字データ
		/// </param>
		/// <returns> ダウンロードコマンド
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual byte[] CreateDownloadImageCommand(int iDownloadCount, byte[] abyDownloadData)
		{
			
			// Length low byte, length high byte, function code 2, then the image count.
			byte[] abyUS_LEN_FUNC = new byte[4];
			
			// The 2 extra bytes are the function byte and the count byte. For example, 100 data
			// bytes give a length of 102.
			int iSize = abyDownloadData.Length + 2;
			abyUS_LEN_FUNC[0] = (byte) ((iSize) & (0x00ff));
			abyUS_LEN_FUNC[1] = (byte) ((iSize >> 8) & (0x00ff));
			abyUS_LEN_FUNC[2] = 2;
			// Only the low byte of the count is sent, so a count above 255 would wrap.
			abyUS_LEN_FUNC[3] = (byte) ((iDownloadCount) & (0x00ff));
			
			System.IO.MemoryStream objOutStream = new System.IO.MemoryStream();
			
			
			WriteStream(objOutStream, m_abyUS_F_Header);
			WriteStream(objOutStream, abyUS_LEN_FUNC);
			WriteStream(objOutStream, abyDownloadData);
			
			
			byte[] abyCommand = DestroyStream(objOutStream);
			objOutStream = null;
			return abyCommand;
		}
		
		/// <summary>指定された番号で外字データの表示コマンドを取得する。</summary>
		/// <param name="iNumber">登録外字の外字データ番号
		/// </param>
		/// <param name="iStartX">出力領域の左上端に相当する画像の基点をドット単位で指定
		/// </param>
		/// <param name="iStartY">出力領域の左上端に相当する画像の基点をドット単位で指定
		/// </param>
		/// <param name="iWidth">出力領域のドット数単位で指定
		/// </param>
		/// <param name="iHeight">出力領域のドット数単位で指定
		/// </param>
		/// <returns> 外字データの表示コマンド
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual byte[] CreateShowImageCommand(int iNumber, int iStartX, int iStartY, int iWidth, int iHeight)
		{
			
			byte[] abyCommand = new byte[14];
			
			// This fixed prefix replaces the computed length field: a length of 12 with high byte
			// 0 matches the 14-byte array minus the 2 length bytes. Function 3 selects show.
			abyCommand[0] = 12;
			abyCommand[1] = 0;
			abyCommand[2] = 3;
			// Only the low byte of the device number is sent; device numbers stay in the range 1
			// to 100.
			abyCommand[3] = (byte) ((iNumber) & (0x00ff));
			
			abyCommand[4] = 1;
			abyCommand[5] = 1;
			
			abyCommand[6] = (byte) ((iStartX) & (0x00ff));
			abyCommand[7] = (byte) ((iStartX >> 8) & (0x00ff));
			
			abyCommand[8] = (byte) ((iStartY) & (0x00ff));
			abyCommand[9] = (byte) ((iStartY >> 8) & (0x00ff));
			
			abyCommand[10] = (byte) ((iWidth) & (0x00ff));
			abyCommand[11] = (byte) ((iWidth >> 8) & (0x00ff));
			
			abyCommand[12] = (byte) ((iHeight) & (0x00ff));
			abyCommand[13] = (byte) ((iHeight >> 8) & (0x00ff));
			
			System.IO.MemoryStream objOutStream = new System.IO.MemoryStream();
			
			WriteStream(objOutStream, m_abyUS_F_Header);
			WriteStream(objOutStream, abyCommand);
			
			byte[] abyOut = DestroyStream(objOutStream);
			objOutStream = null;
			return abyOut;
		}
		
		/// <summary>ストリームに書き込む。</summary>
		/// <param name="objStream">出力ストリーム
		/// </param>
		/// <param name="abyData">バイナリデータ
		/// </param>
		/// <since> 1.0
		/// </since>
		protected internal virtual void  WriteStream(System.IO.MemoryStream objStream, byte[] abyData)
		{
			
			try
			{
				
				// MemoryStream writes do not raise IOException here, so the empty catch only keeps
				// the method signature simple.
				objStream.Write(abyData, 0, abyData.Length);
			}
			catch (System.IO.IOException)
			{
			}
		}
		
		/// <summary>ストリームを破棄する。</summary>
		/// <param name="objStream">出力ストリーム
		/// </param>
		/// <returns> コマンドデータ
		/// </returns>
		/// <since> 1.0
		/// </since>
		protected internal virtual byte[] DestroyStream(System.IO.MemoryStream objStream)
		{
			
			// The bytes are copied before Close, because the stream cannot be read after it is
			// closed.
			byte[] abyOut = objStream.ToArray();
			
			try
			{
				
				objStream.Close();
			}
			catch (System.IO.IOException)
			{
			}
			
			return abyOut;
		}
	}
}
