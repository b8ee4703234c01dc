namespace jp.co.mivolix.uposcommon.core.v1_11_0003.util
{
	
	//***********************************************************
	//
	//Unicode変換DLLでバイト配列
	//
	//***********************************************************
	public class UnicodeConvStruct
	{

        //==========================================
        //ここから Unicode変換DLL 戻り値アドレス指定
        //==========================================
        public const int INDEX_CHAR_CODE = 0;
        public const int INDEX_TABLE_INFO = 1;
        public const int INDEX_ISET_INFO = 2;

		//変換後のコマンド
		private byte[] m_baCommand;
		
		/// <summary> コードページを変更するコマンド
		/// 一連の文字列の中でコードページを変更する場合、
		/// そのコードページ変更要求と、そのコードページに該当しない文字を
		/// 埋めるために必要な空白サイズの配列
		/// ２バイト単位で表現される変更要求と空白サイズが１セットで
		/// 在りその個数が(配列数/2)になる
		/// 
		/// 配列（個数：1つの変換テーブルに対する要素数(ページ変更コマンド＋指定ページ＋空白文字デフォルト＋空白サイズ＋終了判定０)のn倍数）
		/// </summary>
		private byte[] m_baISetInfos = new byte[0];
		
		/// <summary> コードページ変更要求とそのときの空白の数を表す配列
		/// 
		/// 2バイト単位ではないため注意が必要
		/// 
		/// </summary>
		private byte[] m_baTableInfos = new byte[0];
		
		//------------------
		// getter
		//------------------
		
		public virtual byte[] Command
		{
			get
			{
				return m_baCommand;
			}
			
			set
			{
				m_baCommand = value;
			}
			
		}
		
		//最後の変換テーブル情報
		public virtual int LastTableInfo
		{
			get
			{
				if (m_baTableInfos.Length == 0)
				{
					return -1;
				}
				return m_baTableInfos[m_baTableInfos.Length - 1];
			}
		}
		
		//最初の変換テーブルの長さ情報
		public virtual int FirstTableInfo
		{
			get
			{
				if (m_baTableInfos.Length == 0)
				{
					return -1;
				}
				return m_baTableInfos[4];
			}
		}
		
		//変換テーブルのペア数
		public virtual int TableInfoCount
		{
			get
			{
				if (m_baTableInfos.Length > 0)
				{
					return m_baTableInfos.Length / 5;
				}
				return 0;
			}
		}
		
		//コードページ変更配列のペア数
		public virtual int ICharInfoCount
		{
			get
			{
				if (m_baISetInfos.Length > 0)
				{
					return m_baISetInfos.Length / 5;
				}
				return 0;
			}
		}
		
		//最後のコードページ変更情報
		public virtual int LastICharInfo
		{
			get
			{
				if (m_baISetInfos.Length == 0)
				{
					return -1;
				}
				return m_baISetInfos[m_baISetInfos.Length - 1];
			}
		}
		
		//最初のコードページ変更情報
		public virtual int FirstIcharInfo
		{
			get
			{
				if (m_baISetInfos.Length == 0)
				{
					return -1;
				}
				return m_baISetInfos[4];
			}
		}
		
		//-------------------------------
		//変換テーブルの情報をセットする
		//-------------------------------
		public virtual void  SetTableInfo(byte[] baTableInfos)
		{
			
			//引数のTableInfoをセット
			m_baTableInfos = baTableInfos;
		}
		
		//------------------------------
		//変換テーブルの情報を取る
		//------------------------------
		public virtual byte[] GetTableInfo()
		{
			return m_baTableInfos;
		}
		
		//------------------------------
		//個別の変換テーブルの情報を取る
		//------------------------------
		public virtual byte[] GetTableInfo(int iIndex)
		{
			
			if ((iIndex + 1) * 5 > m_baTableInfos.Length)
			{
				//引数が配列を超える場合はnull
				return null;
			}
			
			
			//サイズ情報の配列を小分けにして返送する
			byte[] baTableInfo = new byte[5];
			
			//情報から必要な 分だけコピー
			//(配列、コピー元の位置、コピー先の配列、コピー先の位置（常に0）、コピー元の範囲(該当範囲の最初から最後まで))
			System.Array.Copy(m_baTableInfos, iIndex * 5, baTableInfo, 0, 5);
			
			//戻す
			return baTableInfo;
		}
		
		//---------------------------------
		//コードページの更新情報をセット
		//---------------------------------
		public virtual void  SetICharInfo(byte[] baISetInfos)
		{
			
			//引数のpIsetInfoをセット
			m_baISetInfos = baISetInfos;
		}
		
		//--------------------------------
		//コードページ更新情報を返す
		//--------------------------------
		public virtual byte[] GetICharInfo()
		{
			return m_baISetInfos;
		}
		
		//-------------------------------
		//個別のコードページ更新情報を返す
		//-------------------------------
		public virtual byte[] GetICharInfo(int iIndex)
		{
			
			//引数が配列を超える場合はnull
			if ((iIndex + 1) * 5 > m_baISetInfos.Length)
			{
				return null;
			}
			
			//引数が配列を超えないならちゃんと配列を返す
			byte[] baICharInfo = new byte[5];
			
			//情報から必要な 分だけコピー
			//(配列、コピー元の位置、コピー先の配列、コピー先の位置（常に0）、コピー元の範囲(該当範囲の最初から最後まで))
			System.Array.Copy(m_baISetInfos, iIndex * 5, baICharInfo, 0, 5);
			return baICharInfo;
		}
	}
}
