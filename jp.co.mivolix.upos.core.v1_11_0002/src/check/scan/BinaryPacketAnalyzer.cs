/*
 * Parses packets that have a five-byte header: two fixed bytes, a status byte at index 2 and a
 * little-endian payload length in bytes 3 and 4. CheckPacket validates that frame. The block
 * checks read the payload from offset 5 and then take the read state from the status byte.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.check.scan
{
	/// <summary> バイナリ通信方式のパケット解析クラス</summary>
	public class BinaryPacketAnalyzer : CommonPacketAnalyzer
	{
		/// <summary>インスタンスの初期化を行います。</summary>
		public BinaryPacketAnalyzer() : base()
		{
		}

		/// <summary>ファイル情報ブロックのチェックを行います。</summary>
		/// <param name="abyData">解析するパケットデータ</param>
		/// <returns>読込状態</returns>
		protected override int CheckFileInfoBlock(byte[] abyData)
		{
			int iRet = 0;
			// The status byte is examined only when the file information parses with result 1; any
			// other result is returned as it is.
			iRet = AnalyzeFileInformationData(abyData, 5);
			if (iRet == 1)
			{
				iRet = CheckReadState(abyData[2]);
			}
			return iRet;
		}

		/// <summary>サイズ情報ブロックのチェックを行います。</summary>
		/// <param name="abyData">解析するパケットデータ</param>
		/// <returns>読込状態</returns>
		protected override int CheckSizeInfoBlock(byte[] abyData)
		{
			int iRet = 0;
			AnalyzeSizeInformationData(abyData, 5);
			iRet = CheckReadState(abyData[2]);
			return iRet;
		}

		/// <summary>画像データブロックのチェックを行います。</summary>
		/// <param name="abyData">解析するパケットデータ</param>
		/// <returns>読込状態</returns>
		protected override int CheckImageDataBlock(byte[] abyData)
		{
			int iRet = 0;
			int iOffset = 5;
			int iLength = abyData.Length - iOffset;
			// Everything after the header is appended to the shared stream, so image data builds
			// up across packets.
			m_objByteStream.Write(abyData, iOffset, iLength);
			iRet = CheckReadState(abyData[2]);
			return iRet;
		}

		/// <summary>パケットの妥当性を確認します。</summary>
		/// <param name="abyData">確認対象のパケット</param>
		/// <returns>妥当な場合には true。妥当でない場合、false。</returns>
		protected override bool CheckPacket(byte[] abyData)
		{
			if (abyData == null)
			{
				return false;
			}
			if (abyData.Length < 5)
			{
				return false;
			}
			if ((abyData[0] != 83) || (abyData[1] != 32))
			{
				return false;
			}
			int iDataLen = 0;
			iDataLen = abyData[3] & 0x00ff;
			// Length is byte 3 plus byte 4 shifted left by 8. For example, 0x10 and 0x01 give
			// 0x0110 = 272, so the packet must be 277 bytes long.
			iDataLen = (iDataLen | ((abyData[4] & 0x00ff) << 8));
			if ((iDataLen + 5) != abyData.Length)
			{
				return false;
			}
			return true;
		}

		/// <summary>機器状態の取得を行います。</summary>
		/// <param name="abyData"> 対象データ</param>
		/// <returns> 機器状態</returns>
		protected override int GetIdentificationStatus(byte[] abyData)
		{
			return abyData[2] & 0x00ff;
		}

		/// <summary>ブロックコードの取得を行います。</summary>
		/// <param name="abyData"> 対象データ</param>
		/// <returns> ブロックコード </returns>
		protected override int GetBlockCode(byte[] abyData)
		{
			return abyData[5] & 0x00ff;
		}
	}
}
