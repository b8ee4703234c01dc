// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/disp/glyph/GlyphRegistryInfo.cs).
using System;
using System.Collections;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.glyph
{
	/// <summary>
	/// RegistryCodeとGlyphData登録情報管理・
	/// </summary>
	public class GlyphRegistryInfo
	{
		#region CONSTRUCTOR

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public GlyphRegistryInfo()
		{
		}
		#endregion

		#region METHOD

		/// <summary>
		/// 登録済みの登録コードの昇順の配列を返します。
		/// </summary>
		/// <returns>登録コードの配列</returns>
		public virtual int[] GetAllRegistryCode()
		{
			// Hashtable key order is not defined, so the keys are copied and then sorted to give
			// an ascending result.
			lock (this)
			{
				int iCount = m_objMap.Count;
				int[] aiRet = new int[iCount];
				object[] aobjCode = new object[iCount];
				m_objMap.Keys.CopyTo(aobjCode, 0);
				for (int i = 0; i < iCount; i++)
				{
					aiRet[i] = (int)aobjCode[i];
				}
				Array.Sort(aiRet);
				return aiRet;
			}
		}
		
		/// <summary>
		/// 保持情報を初期化する。
		/// </summary>
		/// <param name="iMaxCount">登録可能数</param>
		public virtual void InitializeInstance(int iMaxCount)
		{
			lock (this)
			{
				// 登録情報の保存領域インスタンスの生成
				m_objMap = new Hashtable();
				// Any earlier registrations are discarded. This must be called before every other
				// method, because they all dereference m_objMap.
				m_iMaxCount = iMaxCount;
			}
		}

		/// <summary>
		/// インスタンスを破棄する。
		/// </summary>
		public virtual void  DeleteInstance()
		{
			lock (this)
			{
				// 情報を破棄
				m_objMap.Clear();
				// After this call, every method throws until InitializeInstance is called again.
				m_objMap = null;
			}
		}

		/// <summary>
		/// 登録情報を追加する。
		/// </summary>
		/// <param name="iCode">登録コード</param>
		/// <param name="abyData">対象の行データ</param>
		/// <exception cref="DisplayGlyphException">DisplayGlyphException</exception>
		public virtual void  Add(int iCode, byte[] abyData)
		{
			lock (this)
			{
				// 登録コード
				int iKeyCode = iCode; 
				// 登録数を超えていなか
				if (CheckRegistrationCode(iCode) == false)
				{
					throw new DisplayGlyphException(2, "Cannot register Glyphs any more.");
				}
				
				// すでに登録済みの場合は削除する
				if (m_objMap.ContainsKey(iKeyCode))
				{
					// Re-registering an existing code replaces its data and does not count against
					// the limit.
					m_objMap.Remove(iKeyCode);
				}

				// 新規登録
				m_objMap.Add(iKeyCode, abyData);
			}
		}
		/// <summary>
		/// 登録情報を削除する。
		/// </summary>
		/// <param name="iCode">削除対象のコード</param>
		public virtual void  Remove(int iCode)
		{
			lock (this)
			{
				// 削除対象のkey
				int iKeyCode = iCode;
				
				// 登録情報を削除する
				m_objMap.Remove(iKeyCode);
			}
		}
		/// <summary>
		/// 最大登録数を超えていなかチェックする。
		/// </summary>
		/// <param name="iCode">対象のコード</param>
		/// <returns>判定結果 True:OK False:NG</returns>
		public virtual bool CheckRegistrationCode(int iCode)
		{
			lock (this)
			{
				bool bRet = true;
				int iKeyCode = iCode;
				// 登録数を超えていないか
				if (m_objMap.Count >= m_iMaxCount && !m_objMap.ContainsKey(iKeyCode))
				{
					bRet = false;
				}

				return bRet;
			}
		}
		/// <summary>
		/// 指定された文字コードのデータを返す
		/// </summary>
		/// <param name="iCode">対象の行データ</param>
		/// <returns>tmpRet</returns>
		/// <exception cref="IllegalParameterException">不正なパラメータ</exception>
		public virtual byte[] GetGlyphData(int iCode)
		{
			lock (this)
			{
				int iMapCode = iCode;
				// 登録データが見つからない
				if (!m_objMap.ContainsKey(iMapCode))
				{
					//不正なパラメータエラー
					throw new IllegalParameterException(1004, "iCode");
				}

				byte[] tmpRet = (byte[])m_objMap[iMapCode];
				return tmpRet;
			}
		}
		#endregion

		#region MEMBER VARIABLE

		/// <summary>登録情報の保存領域</summary>
		protected Hashtable m_objMap;

		/// <summary>登録可能数</summary>
		protected int m_iMaxCount;

		#endregion
	}
}
