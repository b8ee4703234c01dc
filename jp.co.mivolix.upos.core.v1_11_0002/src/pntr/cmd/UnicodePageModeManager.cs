/*
 * Page-mode manager that builds UnicodePageModeArea instances, handing each new area the manager's
 * own settings plus the device info file name stored by SetDeviceInfoFileName.
 */
using System;
using System.Drawing;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd
{
    public class UnicodePageModeManager : CommonPageModeManager
    {
        /// <summary>
        /// Starts empty, so an area created before SetDeviceInfoFileName is called receives an
        /// empty name.
        /// </summary>
        String m_strDeviceInfoFileName = "";

        /// <summary>
        /// デバイス情報ファイル名をセットする。
        /// </summary>
        /// <param name="strDeviceInfoFileName">デバイス情報ファイル名</param>
        public virtual void SetDeviceInfoFileName(String strDeviceInfoFileName)
        {
            m_strDeviceInfoFileName = strDeviceInfoFileName;
        }

        /// <summary>
        /// BasePageManagerにおけるページインスタンスを生成する。
        /// </summary>
        /// <param name="objArea">ページモードエリア</param>
        /// <returns>ページモードクラスのインスタンス。
        /// null: インスタンスの生成に失敗した場合</returns>
        protected override BasePageModeArea CreatePageModeAreaInstance(Rectangle objArea)
        {
            BasePageModeArea objRetObj = null; 
            
            objRetObj = new UnicodePageModeArea();
            // InitializePageMode runs outside the try block, so an exception here reaches the
            // caller.
            objRetObj.InitializePageMode(this.m_iTargetStationIndex, this.m_objMaxPageModeSize, this.m_iPageModeDensity);
            // An exception from any setter below skips the remaining setters, but the catch
            // discards it and the partly configured area is still returned, not null.
            try 
            {
                objRetObj.SetCommandCreator(this.m_objCommandCreator);
                objRetObj.SetDeviceCapability(this.m_objDeviceCapabilityStruct);
                objRetObj.SetImageInstance(this.m_objSetBitmap);
                objRetObj.SetStartSetting((BasePrinterSetting)this.m_objStartPrinterSetting.Clone());
                objRetObj.SetPageModeArea(objArea);
                ((UnicodePageModeArea)objRetObj).SetDeviceInfoFileName(this.m_strDeviceInfoFileName);
            }
            catch
            {
            }

            return objRetObj;
        }
    }
}
