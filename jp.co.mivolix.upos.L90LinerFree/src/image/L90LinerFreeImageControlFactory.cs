/*
 * Chooses the bitmap printing and bitmap setting classes for a device. With auto scaling on, it
 * fills the class-name struct from the device's XML settings and then swaps in
 * L90LinerFreePrintBitmap or L90LinerFreeSetBitmap, whose alignment commands rescale horizontal
 * positions. With the flag off, which is the default, both methods hand off to ImageControlFactory
 * unchanged. SetAutoScaling must be called before the Create methods, because they read the flag
 * on every call.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.uposcommon.util.XML;

namespace jp.co.mivolix.upos.L90LinerFree.pntr.image
{
    /// <summary>
    /// Bit-Image印刷用クラスを生成するクラスです
    /// </summary>
    public class L90LinerFreeImageControlFactory : ImageControlFactory
    {
        #region 定数/変数定義
        /// <summary>
        /// 自動判別
        /// </summary>
        protected bool m_bAutoScaling;
        #endregion

        #region コントロールメソッド

        /// <summary>
        /// 自動判別かどうかを設定します。
        /// </summary>
        /// <param name="bAutoScaling">自動判別</param>
        public virtual void SetAutoScaling(bool bAutoScaling)
        {
            m_bAutoScaling = bAutoScaling;
        }

        /// <summary>
        /// 指定された機種引数から印刷用クラスを生成する。
        /// </summary>
        /// <param name="deviceInfo">指定された機種の引数</param>
        /// <returns>指定された機種の印刷用クラスのインスタンス</returns>
        public override BasePrintBitmap CreatePrintBitmap(BaseXMLDeviceInfo deviceInfo)
        {
            // Only the auto-scaling path returns null for a null deviceInfo; the other path leaves
            // null handling to the base class.
            if (!m_bAutoScaling)
            {
                return base.CreatePrintBitmap(deviceInfo);
            }
            else
            {
                if (deviceInfo == null)
                {
                    return null;
                }

                // 機種情報の値を設定する
                ImageClassNameStruct objClassNameStruct = new ImageClassNameStruct();
                // The eight GetValue calls run in order, and any XMLParserException silently
                // aborts the rest, including the class-name substitution below. A parse failure on
                // one key therefore yields a partly filled struct that still names the device's
                // own print-bitmap class.
                try
                {
                    objClassNameStruct.SetCheckImageFileClassName(deviceInfo.GetValue("CheckImageFile"));
                    objClassNameStruct.SetCheckImageFileClassAssemName(deviceInfo.GetValue("CheckImageFileAssem"));
                    objClassNameStruct.SetCommandFactoryClassName(deviceInfo.GetValue("ImageCommandFactory"));
                    objClassNameStruct.SetCommandFactoryClassAssemName(deviceInfo.GetValue("ImageCommandFactoryAssem"));
                    objClassNameStruct.SetPrintBitmapClassName(deviceInfo.GetValue("PrintBitmap"));
                    objClassNameStruct.SetPrintBitmapClassAssemName(deviceInfo.GetValue("PrintBitmapAssem"));
                    objClassNameStruct.SetSetBitmapClassName(deviceInfo.GetValue("SetBitmap"));
                    objClassNameStruct.SetSetBitmapClassAssemName(deviceInfo.GetValue("SetBitmapAssem"));

                    //--------->L90LinerFree コードの差分（差込）
                    objClassNameStruct.SetPrintBitmapClassName("jp.co.mivolix.upos.L90LinerFree.pntr.image.L90LinerFreePrintBitmap");
                    objClassNameStruct.SetPrintBitmapClassAssemName("Mivolix.opos.tm.service.L90LinerFree");
                    //---------<L90LinerFree コードの差分（差込）

                }
                catch (XMLParserException)
                {
                }

                // Passes the struct to the overload that takes an ImageClassNameStruct. Only the
                // print-bitmap name and assembly were replaced; the set-bitmap and other class
                // names are whatever the device settings supplied.
                return CreatePrintBitmap(objClassNameStruct);
            }
        }

        /// <summary>
        /// 指定された機種引数から設定用クラスを生成する。
        /// </summary>
        /// <param name="deviceInfo">指定された機種の引数</param>
        /// <returns>指定された機種の設定用クラスのインスタンス</returns>
        public override BaseSetBitmap CreateSetBitmap(BaseXMLDeviceInfo deviceInfo)
        {
            // Mirrors CreatePrintBitmap, including the null return and the swallowed parse error,
            // but overrides only the set-bitmap class and assembly names.
            if (!m_bAutoScaling)
            {
                return base.CreateSetBitmap(deviceInfo);
            }
            else
            {
                if (deviceInfo == null)
                {
                    return null;
                }

                // 機種情報の値を設定する
                ImageClassNameStruct objClassNameStruct = new ImageClassNameStruct();
                try
                {
                    objClassNameStruct.SetCheckImageFileClassName(deviceInfo.GetValue("CheckImageFile"));
                    objClassNameStruct.SetCheckImageFileClassAssemName(deviceInfo.GetValue("CheckImageFileAssem"));
                    objClassNameStruct.SetCommandFactoryClassName(deviceInfo.GetValue("ImageCommandFactory"));
                    objClassNameStruct.SetCommandFactoryClassAssemName(deviceInfo.GetValue("ImageCommandFactoryAssem"));
                    objClassNameStruct.SetPrintBitmapClassName(deviceInfo.GetValue("PrintBitmap"));
                    objClassNameStruct.SetPrintBitmapClassAssemName(deviceInfo.GetValue("PrintBitmapAssem"));
                    objClassNameStruct.SetSetBitmapClassName(deviceInfo.GetValue("SetBitmap"));
                    objClassNameStruct.SetSetBitmapClassAssemName(deviceInfo.GetValue("SetBitmapAssem"));

                    //--------->L90LinerFree コードの差分（差込）
                    objClassNameStruct.SetSetBitmapClassName("jp.co.mivolix.upos.L90LinerFree.pntr.image.L90LinerFreeSetBitmap");
                    objClassNameStruct.SetSetBitmapClassAssemName("Mivolix.opos.tm.service.L90LinerFree");
                    //---------<L90LinerFree コードの差分（差込）

                }
                catch (XMLParserException)
                {
                }

                // If the XML read failed before the substitution, the struct still carries the
                // device's own SetBitmap names, so a class without this package's rescaled
                // alignment is built.
                return CreateSetBitmap(objClassNameStruct);
            }
        }

        #endregion
    }
}
