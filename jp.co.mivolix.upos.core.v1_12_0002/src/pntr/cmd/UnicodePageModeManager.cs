// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/cmd/UnicodePageModeManager.cs).
using System;
using System.Drawing;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using UnicodeCharacterControl = jp.co.mivolix.uposcommon.core.v1_12_0002.util.UnicodeCharacterControl;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
	/// <summary>
	/// Unicodeページモード処理管理クラス
	/// </summary>
	public class UnicodePageModeManager : CommonPageModeManager
	{
		#region メンバ変数

		/// <summary>デバイス情報XMLファイル名</summary>
		private String m_strDeviceInfoFileName = "";
		
		/// <summary>キャラクタ制御情報インスタンス</summary>
		protected UnicodeCharacterControl m_objUnicodeCharacterControl;
		#endregion

		#region  プロパティ設定メソッド
		
		/// <summary>
		/// デバイス情報XMLファイル名設定
		/// </summary>
		/// <param name="strDeviceInfoFileName">デバイス情報XMLファイル名</param>
		public virtual void SetDeviceInfoFileName(String strDeviceInfoFileName)
		{
			// Stored here and handed to each area created afterwards; areas made before this call
			// keep the earlier name.
			m_strDeviceInfoFileName = strDeviceInfoFileName;
		}

		/// <summary>
		/// キャラクタ制御情報インスタンス設定
		/// </summary>
		/// <param name="objUnicodeCharacterControl">キャラクタ制御情報インスタンス</param>
		public virtual void SetUnicodeCharacterControl(UnicodeCharacterControl objUnicodeCharacterControl)
		{
			// The same character control instance is shared by every area this manager creates.
			m_objUnicodeCharacterControl = objUnicodeCharacterControl;
		}

		#endregion

		#region  モード領域管理メソッド

		/// <summary>
		/// ページモード領域インスタンス生成
		/// </summary>
		/// <param name="objArea">印刷領域</param>
		/// <returns>領域インスタンス</returns>
		protected override BasePageModeArea CreatePageModeAreaInstance(Rectangle objArea)
		{
			//領域を新規生成
			BasePageModeArea objPageModeArea = null;
			objPageModeArea = new UnicodePageModeArea();
			objPageModeArea.InitializePageMode(m_iTargetStationIndex, m_objMaxPageModeSize, m_iPageModeDensity);
			// Failures in the steps below are swallowed, so the area is still returned even if it
			// is only partly set up; InitializePageMode runs outside this guard and its exceptions
			// reach the caller.
			try
			{
				objPageModeArea.SetCommandCreator(m_objCommandCreator);
				objPageModeArea.SetDeviceCapability(m_objDeviceCapabilityStruct);
				objPageModeArea.SetImageInstance(m_objSetBitmap);
				// Each area gets its own clone of the start setting, so changes one area makes to
				// its settings do not reach the manager's copy or other areas.
				objPageModeArea.SetStartSetting((BasePrinterSetting)(m_objStartPrinterSetting.Clone()));
				// The Unicode-specific values are set only after the common setup, and are skipped
				// if any earlier setter throws.
				objPageModeArea.SetPageModeArea(objArea);

				((UnicodePageModeArea)objPageModeArea).SetDeviceInfoFileName(m_strDeviceInfoFileName);
				((UnicodePageModeArea)objPageModeArea).SetUnicodeCharacterControl(m_objUnicodeCharacterControl);
			}
			catch
			{
			}

			return objPageModeArea;
		}
		#endregion
	}
}
