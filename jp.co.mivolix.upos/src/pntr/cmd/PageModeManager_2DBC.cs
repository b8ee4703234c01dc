/*
 * Supplies page-mode areas of type PageModeArea_2DBC to the common page-mode manager.
 * CreatePageModeAreaInstance initialises each area with the manager's station index, maximum size
 * and density, then hands it the manager's shared helpers.
 */
namespace jp.co.mivolix.upos.pntr.cmd
{
    using System.Drawing;
    using jp.co.mivolix.upos.pntr.barcode;
    using jp.co.mivolix.upos.pntr.prop;
    using jp.co.mivolix.uposcommon;
    using jp.co.mivolix.uposcommon.util;
    public class PageModeManager_2DBC : CommonPageModeManager
    {
		#region Set information of a setting of the PageMode
		/// <summary>
		/// Create a <see cref="PageModeArea_2DBC"/>.
		/// </summary>
		/// <param name="objArea">The print area of PageMode.</param>
		/// <returns>The created page mode area.</returns>
		protected override BasePageModeArea CreatePageModeAreaInstance(Rectangle objArea){
			BasePageModeArea objPageModeArea = null;
			objPageModeArea = new PageModeArea_2DBC();
			objPageModeArea.InitializePageMode(m_iTargetStationIndex, m_objMaxPageModeSize, m_iPageModeDensity);
			// If any setter throws IllegalParameterException, the remaining setters are skipped
			// and the area is still returned.
			try{
				objPageModeArea.SetCommandCreator(m_objCommandCreator);
				objPageModeArea.SetDeviceCapability(m_objDeviceCapabilityStruct);
				objPageModeArea.SetImageInstance(m_objSetBitmap);
				// The area receives the result of Clone, not m_objStartPrinterSetting itself.
				objPageModeArea.SetStartSetting((BasePrinterSetting)m_objStartPrinterSetting.Clone());
				objPageModeArea.SetPageModeArea(objArea);
			}
			catch(IllegalParameterException){
			}
			return objPageModeArea;
		}
		#endregion
    }
}
