/*
 * Builds page-mode areas of type UnicodePageModeArea_UTF8 for the CommonPageModeManager base by
 * overriding its area factory. A device info XML file name and a UnicodeCharacterControl are
 * stored through the setters and handed to every area created afterwards, together with the base's
 * station, size, density, command creator, capability, bitmap and start setting. Call the setters
 * before areas are created.
 */
using System;
using System.Drawing;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	/// <summary>
	/// UnicodePageModeManager(UTF8)
	/// </summary>
	public class UnicodePageModeManager_UTF8 : CommonPageModeManager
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
			// Defaults to an empty string, and areas created before this call keep the value they
			// were given.
			m_strDeviceInfoFileName = strDeviceInfoFileName;
		}

		/// <summary>
		/// キャラクタ制御情報インスタンス設定
		/// </summary>
		/// <param name="objUnicodeCharacterControl">キャラクタ制御情報インスタンス</param>
		public virtual void SetUnicodeCharacterControl(UnicodeCharacterControl objUnicodeCharacterControl)
		{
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
			objPageModeArea = new UnicodePageModeArea_UTF8();
			// Kept outside the try, so an initialization failure propagates while later setup
			// failures do not.
			objPageModeArea.InitializePageMode(m_iTargetStationIndex, m_objMaxPageModeSize, m_iPageModeDensity);
			try
			{
				objPageModeArea.SetCommandCreator(m_objCommandCreator);
				objPageModeArea.SetDeviceCapability(m_objDeviceCapabilityStruct);
				objPageModeArea.SetImageInstance(m_objSetBitmap);
				objPageModeArea.SetStartSetting((BasePrinterSetting)(m_objStartPrinterSetting.Clone()));
				objPageModeArea.SetPageModeArea(objArea);

				((UnicodePageModeArea_UTF8)objPageModeArea).SetDeviceInfoFileName(m_strDeviceInfoFileName);
				((UnicodePageModeArea_UTF8)objPageModeArea).SetUnicodeCharacterControl(m_objUnicodeCharacterControl);
			}
			catch
			{
			}

			// Any exception in the setup block is swallowed and the possibly partial area is
			// returned. The casts to UnicodePageModeArea_UTF8 hold because the instance was
			// created with that type.
			return objPageModeArea;
		}
		#endregion
	}
}
