/*
 * Keeps one shared statistics object per save-file name and counts how many callers have opened
 * it. On a miss, CreateInstance loads the device's category table, builds the class named in
 * StatisticsDataStruct by reflection, calls Open and registers the object with a count of one. On
 * a hit it checks the type name and raises the count. DeleteInstance lowers the count and at zero
 * closes the object and drops the entry, so each successful CreateInstance needs one
 * DeleteInstance with the same name.
 */
using System;
using System.Reflection;
using jp.co.mivolix.pos.comm.v4_0001;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.stat
{
	/// <summary>
	/// 統計情報ファクトリは、　デバイス情報を保持したクラスを介して、デバイス情報の生成・削除を行います。
	/// </summary>
	public class StatisticsFactory
	{
		/// <summary>
		/// デバイス情報を保持したクラスの静的フィールド
		///  保存ファイル名称に対するオブジェクトのハッシュテーブル
		/// </summary>
		static public System.Collections.Hashtable g_objSaveFile; 
       
		/// <summary>
		/// クラスの静的初期化を行います。
		/// </summary>
		static StatisticsFactory()
		{
			g_objSaveFile = new System.Collections.Hashtable(0);
		}

		/// <summary>
		/// コンストラクタを参照させません。
		/// </summary>
		private StatisticsFactory()
		{	}

		/// <summary>
		/// 保存ファイル名称を取得します。
		/// </summary>
		/// <param name="strCategoryName">カテゴリ名称</param>
		/// <param name="objDataStruct">デバイス情報を保持した汎用クラス</param>
		/// <returns>保存ファイル名称</returns>
		public static string GetSaveFileName(
			String strCategoryName, StatisticsDataStruct objDataStruct)
		{
			string strSaveFileName = "";
			// Joins group, physical name and, if present, serial number with dots: category "X" in
			// group "Statistics", physical name "P" and serial "123" give "Statistics.P.123". A
			// category absent from the table stands in for its own group.
			strSaveFileName = 
				(new StatisticsCategory(objDataStruct.GetPhysicalName()))
				.GetCategoryGroup(strCategoryName) + "." + 
				objDataStruct.GetPhysicalName();
			if (objDataStruct.GetSerialNumber().Length > 0)
			{
				strSaveFileName = strSaveFileName + "." + objDataStruct.GetSerialNumber();
			}

			return strSaveFileName;
		}

		/// <summary>
		/// 統計情報生成を生成してオブジェクトを返します。
		/// </summary>
		/// <param name="strSaveFileName">保存ファイル名称</param>
		/// <param name="strCategoryName">カテゴリ統計名称</param>
		/// <param name="objDataStruct">デバイス情報を保持した汎用クラス</param>
		/// <param name="objPortControl">ポート制御</param>
		/// <returns>情報生成クラスのオブジェクト</returns>
		public static BaseStatistics CreateInstance(string strSaveFileName, 
			string strCategoryName, 
			StatisticsDataStruct objDataStruct, BasePortControl objPortControl)
		{
			//* 戻り値
			BaseStatistics retObj = null;
			//* デバイスの統計情報保持クラス
			DeviceStatisticsStruct infoStruct = null;
            
			if (objDataStruct == null)
			{
				return null;
			}
			// クラス名称 又は定義ファイル名称が""の場合はnullを返す
			if (
				objDataStruct.GetClassName().Equals("")
				|| objDataStruct.GetPhysicalName().Equals("")
				)
			{
				// An empty class or physical name means the device is not described, so nothing is
				// created or counted.
				return null;
			}
			//保持しているデバイス情報があるかどうか探す、無い場合はnull
			infoStruct = (DeviceStatisticsStruct)g_objSaveFile[strSaveFileName];
			if (infoStruct == null)
			{
				//無い場合は新規に作成・登録する
				try
				{
					StatisticsCategory category = 
						new StatisticsCategory(objDataStruct.GetPhysicalName());
					string strCategoryGroup = category.GetCategoryGroup(strCategoryName);
					// Categories in one group yield the same save-file name, so the object is
					// opened with the whole group's category list.
					string[] categories = category.GetCategories(strCategoryGroup);

					//* デバイスの統計情報クラスの生成
					if (objDataStruct.GetAssemName() == null ||
						objDataStruct.GetAssemName().Equals(""))
					{
						// Without an assembly name, the class name is resolved with Type.GetType
						// and built with its parameterless constructor. If the type or constructor
						// is not found, the resulting exception is caught below.
						retObj = (BaseStatistics)Type.GetType(objDataStruct.GetClassName()).GetConstructor(Type.EmptyTypes).Invoke(null);
					}
					else
					{
						// With an assembly name, Activator.CreateInstance loads it and Unwrap
						// takes the new object out of the returned handle.
						retObj = (BaseStatistics)System.Activator.CreateInstance(objDataStruct.GetAssemName(), objDataStruct.GetClassName()).Unwrap();
					}
					//統計情報の保持オブジェクトを開く。OPEN処理は各統計情報の保持オブジェクトで行います。
					retObj.Open(objDataStruct, objPortControl, categories, strSaveFileName);

					//* デバイスの統計情報保持クラスに保存
					infoStruct = new StatisticsFactory().GetStatisticsStruct();
					infoStruct.SetObject(retObj);
					//アクセスカウントのインクリメント
					infoStruct.IncrementOpenCounter();
				}
				catch(Exception)
				{
					// Any failure while loading, building or opening returns null without touching
					// the table, so a later call with the same name tries again.
					return null;
				}
				//ハッシュテーブルに統計情報の保持する構造体を格納し、さらに次回以降のアクセス時に取得してきたインスタンスを返却する
				g_objSaveFile[strSaveFileName] = infoStruct;
			}
			else
			{
				//クラス名称の比較
				retObj = infoStruct.GetObject();
				// A cached object of another type is refused with null, and its count is left
				// unchanged.
				if (!retObj.GetType().FullName.Equals(objDataStruct.GetClassName()))
				{
					return null;
				}
				//アクセスカウントのインクリメント
				infoStruct.IncrementOpenCounter();
			}
			//新規作成のオブジェクトまたは登録済みのオブジェクトのいずれかを返す
			return retObj;
		}
        
		/// <summary>
		/// 統計情報生成を削除します。
		/// </summary>
		/// <param name="strSaveFileName">保存ファイル名称</param>
		public static void DeleteInstance(string strSaveFileName)
		{
			if (strSaveFileName == null || strSaveFileName.Length == 0)
			{
				return ;
			}
			DeviceStatisticsStruct infoStruct;
			infoStruct = (DeviceStatisticsStruct)g_objSaveFile[strSaveFileName];
			if (infoStruct != null)
			{
				infoStruct.DecrementOpenCounter();
				// Only the last DeleteInstance for a name closes the object; earlier calls just
				// lower the count, and unknown names are ignored.
				if (infoStruct.IsOpenCounterEmpty())
				{
					infoStruct.GetObject().Close();
					infoStruct.SetObject(null);
					g_objSaveFile.Remove(strSaveFileName);
				}
			}
		}
		
		/// <summary>
		/// デバイス情報結果の取得
		/// </summary>
		/// <returns>統計情報</returns>
		private DeviceStatisticsStruct GetStatisticsStruct()
		{
			// CreateInstance makes a throwaway factory just to reach this instance method.
			return new DeviceStatisticsStruct(this);
		}
        
		/// <summary>
		/// デバイスの統計情報を保持する構造体、クラスのフィールドの代わりに使う
		/// </summary>
		private class DeviceStatisticsStruct
		{
			/// <summary>　Openを行った数　</summary>
			private int m_iOpenCounter; 
			/// <summary>　統計情報　</summary>
			private BaseStatistics m_objStatistics;
			/// <summary>　生成元ファクトリ　</summary>
            private StatisticsFactory m_objFactory;
			public DeviceStatisticsStruct(StatisticsFactory objFactory) 
			{
				m_objFactory = objFactory;
			}

			///<summary> Open処理を行った数がゼロか
			/// </summary>
			public virtual bool IsOpenCounterEmpty()
			{
				return m_iOpenCounter == 0;
			}
            
			///<summary> 保持しているデバイスの統計情報を返す
			/// </summary>
			public virtual BaseStatistics GetObject()
			{
				return m_objStatistics;
			}
            
			///<summary> 保持しているデバイスの統計情報を設定
			/// </summary>
			public virtual void SetObject(BaseStatistics objStatistics)
			{
				m_objStatistics = objStatistics;
			}
            
			///<summary> Open処理を行った数 +1
			/// </summary>
			public virtual void IncrementOpenCounter()
			{
				m_iOpenCounter++;
			}
            
			///<summary> Open処理を行った数 -1
			/// </summary>
			public virtual void DecrementOpenCounter()
			{
				m_iOpenCounter--;
				// The count never goes below zero, so an extra decrement still reads as empty.
				if (m_iOpenCounter < 0)
				{
					m_iOpenCounter = 0;
				}
			}
		}

	}
}
