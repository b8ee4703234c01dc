namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init.preInit {
using System;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
using Microsoft.PointOfService;
    /// <summary>
    /// <para>事前起動用初期化クラスです。</para>
    /// </summary>
    /// 
    /// <since_tag>
    /// <revision date="2006/08/21">
    /// 初版
    /// </revision>
    /// </since_tag>
    public class PrinterPreInitialization : AbstractPrinterInitialization {

        #region 定数宣言

        /// <summary>
        /// <para>プリンタファームバージョン</para>
        /// </summary>
        /// <remarks>
        /// <include file="../../../../../../DocComment/AbstractPrinterInitialization.xml" path="AbstractPrinterInitialization/Property[@name='FirmVersion']/*"/>
        /// <para>設定可能な値は以下のとおりです。</para>
        /// <code>
        ///    先頭部分に "Ver_"が存在していれば切り捨て、格納されます。
        /// </code>
        /// </remarks>
        public const string PREINIT_FIRM_VERSION    = "preFirmVersion";

        /// <summary>
        /// <para>オートカッタ機能フラグ</para>
        /// </summary>
        /// <remarks>
        /// <include file="../../../../../../DocComment/AbstractPrinterInitialization.xml" path="AbstractPrinterInitialization/Property[@name='AutoCutter']/*"/>
        /// <para>設定可能な値は以下のとおりです。</para>
        /// <code>
        ///    String型の値が返却されます。
        /// </code>
        /// </remarks>
        public const string PREINIT_FUNC_ORCB       = "preORCBFunction";

        /// <summary>
        /// <para>スリップ紙の裏印刷機能フラグ</para>
        /// </summary>
        /// <remarks>
        /// <include file="../../../../../../DocComment/AbstractPrinterInitialization.xml" path="AbstractPrinterInitialization/Property[@name='SlipReverse']/*"/>
        /// <para>設定可能な値は以下のとおりです。</para>
        /// <code>
        ///    String型の値が返却されます。
        /// </code>
        /// </remarks>
        public const string PREINIT_FUNC_ENDORSE    = "preEndorseFunction";

        /// <summary>
        /// <para>回転印刷機能フラグ</para>
        /// </summary>
        /// <remarks>
        /// <include file="../../../../../../DocComment/AbstractPrinterInitialization.xml" path="AbstractPrinterInitialization/Property[@name='SlipValidation']/*"/> 
        /// <para>設定可能な値は以下のとおりです。</para>
        /// <code>
        ///    String型の値が返却されます。
        /// </code>
        /// </remarks>
        public const string PREINIT_FUNC_VALIDATION = "preValidationFunction";

        /// <summary>
        /// <para>MICRの検知機能フラグ</para>
        /// </summary>
        /// <remarks>
        /// <include file="../../../../../../DocComment/AbstractPrinterInitialization.xml" path="AbstractPrinterInitialization/Property[@name='SlipMICR']/*"/> 
        /// <para>設定可能な値は以下のとおりです。</para>
        /// <code>
        ///    String型の値が返却されます。
        /// </code>
        /// </remarks>
        public const string PREINIT_FUNC_MICR       = "preMICRFunction";
        
        /// <summary>
        /// <para>切刃の種類</para>
        /// </summary>
        /// <remarks>
        /// <include file="../../../../../../DocComment/AbstractPrinterInitialization.xml" path="AbstractPrinterInitialization/Property[@name='AutoCutter']/*"/> 
        /// <para>設定可能な値は以下のとおりです。</para>
        /// <code>
        ///    String型の値が返却されます。
        /// </code>
        /// </remarks>
        public const string PREINIT_FUNC_CUTTER     = "preCutterFunction";

        /// <summary>
        /// <para>Multi-Language標準搭載フォント指定</para>
        /// </summary>
        /// <remarks>
        /// <include file="../../../../../../DocComment/AbstractPrinterInitialization.xml" path="AbstractPrinterInitialization/Property[@name='Multi-LanguageFont']/*"/>
        /// <para>設定可能な値は以下のとおりです。</para>
        /// <code>
        ///    String型の値が返却されます。
        /// </code>
        /// </remarks>
        public const string PREINIT_FONT_MULTILANG  = "preMultiLanguageFont";

        #endregion

        #region 変数宣言

        /// <summary>プロパティへのアクセス用オブジェクト </summary>
        protected BaseConfigProperties m_objService = null;

        #endregion
        #region コンストラクタ

        /// <summary>デフォルトコンストラクタ</summary>
        /// <param name="service">BaseConfigProperties</param>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public PrinterPreInitialization(BaseConfigProperties service) 
        {
            // Every getter below reads from this object, so it must be non-null before any of them
            // is called. The getters catch all exceptions from their reads, so a null here shows
            // up as defaults rather than as an error.
            m_objService = service;
        }

        #endregion

        #region その他のプロパティ

        /// <summary>設定を行う機能はありません</summary>
        /// <param name="port">設定値</param>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override void SetPortControl(BasePortControl port)
        {
            // This pre-start initializer only reads configured values. Every setter and device
            // operation throws ILLEGAL_PARAMETER with code -1 instead of touching hardware.
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);

        }

        /// <summary>設定を行う機能はありません</summary>
        /// <param name="lTimeout">設定値</param>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override void SetInitializeTimeout(long lTimeout) 
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);

        }
        
        /// <summary>設定を行う機能はありません</summary>
        /// <param name="lTime">設定値</param>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override void SetInitializeThreadTime(long lTime) 
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);

        }

        /// <summary>
        /// <para>スリップ紙機能指定</para>
        /// </summary>
        /// <para>現在設定されている値を返します。</para>
        /// <param name="value">
        /// <include file="../../../../../../DocComment/AbstractPrinterInitialization.xml" path="AbstractPrinterInitialization/Property[@name='SlipValidation']/returns/RefDoc[@target='allvalues']/*"/>
        /// </param>
        /// <since_tag>
        /// <revision date="2008/06/27">
        /// SlipValidation、SlipReverse、SlipMICRを考慮して値を設定するよう修正
        /// </revision>
        /// </since_tag>
        public override int GetSlipFunction() {
            // Empty strings mean "not configured". A property that is missing or throws leaves its
            // bit unset, because only the exact text "1" enables a feature.
            String strFunctionValidation= "";
            String strFunctionEndorse = "";
            String strFunctionMICR = "";

                        
            // ビット位置31を0にして、値を格納。
            m_iSlipFunction &= ~(0x01 << 31);

            // Each property is read in its own try block, so one failing read does not stop the
            // others from being applied.
            try { 
                strFunctionValidation = m_objService.GetPropertyValue(
            			PrinterPreInitialization.PREINIT_FUNC_VALIDATION);
            } catch { }

            try { 
                strFunctionEndorse = m_objService.GetPropertyValue(
            			PrinterPreInitialization.PREINIT_FUNC_ENDORSE);
            } catch { }
            
            try { 
                strFunctionMICR = m_objService.GetPropertyValue(
            			PrinterPreInitialization.PREINIT_FUNC_MICR);    
            } catch { }
                
        				
            // Bit 0x02 is validation, 0x04 is endorse and 0x08 is MICR. These bits are only ever
            // ORed in, never cleared here, so calling this again cannot turn a bit off. For
            // example, validation "1" and MICR "1" give 0x02 | 0x08 = 0x0A.
            if (strFunctionValidation == "1") {
            		
                m_iSlipFunction = m_iSlipFunction | 0x02;
            }
	        if (strFunctionEndorse == "1") {
	        		
                m_iSlipFunction = m_iSlipFunction | 0x04;
	        }

	        if (strFunctionMICR == "1") {
	        		
                m_iSlipFunction = m_iSlipFunction | 0x08;
	        }

            // The base getter returns the field after these bits have been merged into it, so the
            // order above matters.
            return base.GetSlipFunction();
        }

        /// <summary>設定を行う機能はありません</summary>
        /// <param name="iColorSetting">設定値</param>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override void SetColorSetting(int iColorSetting)
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);

        }

        /// <summary>
        /// <para>二色設定取得</para>
        /// </summary>
        /// <para>現在設定されている値を返します。</para>
        /// <param name="value">
        /// <include file="../../../../../../DocComment/AbstractPrinterInitialization.xml" path="AbstractPrinterInitialization/Property[@name='TwoColor']/returns/RefDoc[@target='intvalues']/*"/>
        /// </param>
        protected override int GetColorSetting() 
        {
            // The value is reset to 1 on every call before the optional bit is ORed in. With
            // TwoColor "1" the result is 1 | 2 = 3; with anything else it is 1.
            m_iDeviceColorSetting = 1;
                
            String strTwoColor = "";
            try { 
                strTwoColor = m_objService.GetPropertyValue("TwoColor");
            } catch { }
            
            if (strTwoColor == "1") {
            	m_iDeviceColorSetting = m_iDeviceColorSetting | 2;
            }
                
            return base.GetColorSetting();
        }
        
        /// <summary>
        /// <para>言語モード設定取得</para>
        /// </summary>
        /// <para>現在設定されている値を返します。</para>
        /// <param name="value">
        /// <include file="../../../../../../DocComment/AbstractPrinterInitialization.xml" path="AbstractPrinterInitialization/Property[@name='TwoByteCharacter']/returns/RefDoc[@target='intvalues']/*"/>
        /// </param>
        public override int GetLanguageType() {
            // The default is "0", so a read that fails falls to the default branch and gives
            // language type 1.
            String strTwoByte = "0";
            try { 
                strTwoByte = m_objService.GetPropertyValue("TwoByteCharacter");    
            } catch { }

            // The setting maps 1 to 2, 2 to 8, 3 to 4 and 4 to 16. This mapping is not monotonic,
            // so a new value must be added by its bit meaning, not by its order.
            switch(strTwoByte) {
            case "1":
            	m_iDeviceLanguageType = 2;
            	
            	break;
            case "2":
            	m_iDeviceLanguageType = 8;

            	break;
            case "3":
            	m_iDeviceLanguageType = 4;
            	
            	break;
            case "4":
            	m_iDeviceLanguageType = 16;
 
            	break;
            default:
            	m_iDeviceLanguageType = 1;
            	break;
            }
            
            return base.GetLanguageType();
        }
        
        /// <summary>設定を行う機能はありません</summary>
        /// <param name="iLanguageType">設定値</param>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        public override void SetLanguageType(int iLanguageType) {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        /// <summary>
        /// <para>レシート用紙幅指定</para>
        /// </summary>
        /// <para>現在設定されている値を返します。</para>
        /// <param name="value">
        /// <include file="../../../../../../DocComment/AbstractPrinterInitialization.xml" path="AbstractPrinterInitialization/Property[@name='ReceiptPaperSize']/returns/RefDoc[@target='intvalues']/*"/>
        /// </param>
        public override int GetReceiptPaperSize() {
            String strRecPaperSize = "";

            try { 
                // The configured width is multiplied by 100, so "58" gives 5800 and "80" gives
                // 8000. If the value is not numeric, int.Parse throws, the error is swallowed, and
                // the previous m_iDeviceRecPaperSize is kept.
                strRecPaperSize = m_objService.GetPropertyValue("RecPaperSize"); 
                m_iDeviceRecPaperSize = int.Parse(strRecPaperSize) * 100;
                
            } catch { }

            return base.GetReceiptPaperSize();
        }

        /// <summary>設定を行う機能はありません</summary>
        /// <param name="iReceiptPaperSize">設定値</param>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override void SetReceiptPaperSize(int iReceiptPaperSize)
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }
        
        /// <summary>設定を行う機能はありません</summary>
        /// <param name="iPowerOff">設定値</param>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override void SetAutoPowerOff(int iPowerOff)
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        /// <summary>ファームバージョンと機種からファームIDを取得します</summary>
        /// <returns>ファームID</returns>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override int GetFirmID() 
        {   
            // The version text is parsed with the invariant culture, so its dot is the decimal
            // point. If the read fails, GetFirmVersion falls back to "0.00", which gives the
            // lowest-version branch of each model.
            Single ver = Single.Parse(GetFirmVersion(), System.Globalization.CultureInfo.InvariantCulture);
            
            // The service checks below are independent if statements, not else-if. For a service
            // that matches none of them, m_iFirmID keeps whatever value it held before.
            if (m_objService is U210Service) {
                // The version literals are cast to Single so that the equality tests compare
                // values of the same precision as the parsed version.
                if (ver == (Single)1.23D) {
                    m_iFirmID = 10;
                
                } else if (ver < (Single)1.23D) {
                    m_iFirmID = 9;
                    
                } else {
                    m_iFirmID = 11;
                    
                }
            }
            
            if (m_objService is U950Service) {
                // This branch is chosen by bit 0x08 of the slip function, which GetSlipFunction
                // sets from the MICR property even though the local is named for the cutter.
                int result = GetSlipFunction();
                bool blnIsAutoCutter = ((result & 0x08) != 0);

                // Each chain covers below, two exact versions, and above. A version strictly
                // between the two exact values, such as 1.065, matches no branch and leaves
                // m_iFirmID unchanged.
                if (blnIsAutoCutter) {
                    if (ver == (Single)1.06D) {
                        m_iFirmID = 7;
                    
                    } else if (ver == (Single)1.07D) {
                        m_iFirmID = 8;
                        
                    } else if (ver < (Single)1.06D) {
                        m_iFirmID = 6;
                        
                    } else if (ver > (Single)1.07D) {
                        m_iFirmID = 9;
                        
                    }
                    
                } else {
                    if (ver == (Single)1.05D) {
                        m_iFirmID = 5;
                    
                    } else if (ver == (Single)1.06D) {
                        m_iFirmID = 6;
                        
                    } else if (ver < (Single)1.05D) {
                        m_iFirmID = 4;
                        
                    } else if (ver > (Single)1.06D) {
                        m_iFirmID = 7;
                        
                    }
                }
            }

            // The TM-H5200 and TM-H5000II services are not built (their base H5000IIService stands nowhere), so these two
            // tests name the classes instead of the types.
            if (m_objService.GetType().Name == "H5200Service") {
                if (ver < (Single)1.0D) {
                    m_iFirmID = 1;
                
                } else {
                    m_iFirmID = 2;      //Ver1.0
                
                } 
            }

            if (m_objService.GetType().Name == "H5000IIService") {
                // The branches are tested in this order: 3.14, then below 3.14, then exactly 5.0,
                // then above 5.0. Only versions above 3.14 and below 5.0 reach the final value of
                // 72.
                if (ver == (Single)3.14D) {
                    m_iFirmID = 47;
                } else if (ver < (Single)3.14D) {
                    m_iFirmID = 46;
                } else if (ver == (Single)5.0D) {
                    m_iFirmID = 96;
                } else if (ver > (Single)5.0D) {
                    m_iFirmID = 97;
                } else {
                    m_iFirmID= 72;
                    
                }
            }

            if (m_objService is T88IIService) {
                // Versions up to and including 3.04 are caught first. After that the equality and
                // the two inequalities cover every remaining value, so the final else is never
                // reached.
                if (ver <= (Single)3.04D) {
                    m_iFirmID = 42;
                } else if (ver == (Single)3.14D) { 
                    m_iFirmID = 47;
                } else if (ver < (Single)3.14D) { 
                    m_iFirmID = 46;
                } else if (ver > (Single)3.14D) { 
                    m_iFirmID = 48;
                } else { 
                    m_iFirmID= 50;
                }
            }

            return m_iFirmID;
        }

        /// <summary>プリンタファームバージョン取得</summary>
        /// <returns>
        /// <include file="../../../../../../DocComment/AbstractPrinterInitialization.xml" path="AbstractPrinterInitialization/Property[@name='FirmVersion']/returns/*"/>
        /// </returns>
        /// <since_tag>
        /// <revision date="2007/03/28">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override string GetFirmVersion() {
            try {
                // If the read throws, m_strFirmVersion keeps its previous value, and only a null
                // is replaced by "0.00".
                m_strFirmVersion = m_objService.GetPropertyValue(
                	PrinterPreInitialization.PREINIT_FIRM_VERSION);
            } catch {}

            if (m_strFirmVersion == null) {
                m_strFirmVersion = "0.00";
            }
    
            return base.GetFirmVersion();
        }
        
        /// <summary>設定を行う機能はありません</summary>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override string GetSerialNo()
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        /// <summary>Set Mode機能指定取得</summary>
        /// <returns>
        /// <include file="../../../../../../DocComment/AbstractPrinterInitialization.xml" path="AbstractPrinterInitialization/Property[@name='OtherFunction']/returns/Data[@description='Set Modeに対する機能指定']/RefDoc[@target='bitvalues']/*"/>
        /// </returns>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// <revision date="2008/09/02">
        /// 機能変更（930A10_08-0144）
        /// </revision>
        /// <revision data="2010/05/11">
        /// 左詰め指定機能の対応（080710_93-001-RC02）
        /// </revision>
        /// </since_tag>
        public override int GetOtherFunction() {
            String strFunctionOrcb = "";
            String strPaperType = "";
            String strCutter = "";
            String strPeeler = "";

            // ビット位置31を0にして、値を格納。
            m_iOtherFunction &= ~(0x01 << 31);

            try { 
                strFunctionOrcb = m_objService.GetPropertyValue(PREINIT_FUNC_ORCB);
            } catch { }

            try { 
                strPaperType = m_objService.GetPropertyValue("RecPaperType");
            } catch { }

            try { 
                strCutter = m_objService.GetPropertyValue("Cutter");
            } catch { }

            try { 
                strPeeler = m_objService.GetPropertyValue("Peeler");
            } catch { }

            // ORCBフラグ
            if (strFunctionOrcb == "1") {
                m_iOtherFunction |= 0x1000000;
            }

            // サーマルヘッド幅
            switch(strPaperType) {
            case "1":
            	m_iOtherFunction |= 0x100;
            	
            	break;
            case "2":
            	m_iOtherFunction |= 0x200;
            	
            	break;
            default:
            	break;
            }

            // カッタフラグ
            if (strCutter == "1") {
                m_iOtherFunction |= 0x1000;
            }

            // 剥離モードフラグ
            if (strPeeler == "1") {
                m_iOtherFunction |= 0x400; 
            }
            
            return base.GetOtherFunction();
        }
        
        /// <summary>設定を行う機能はありません</summary>
        /// <param name="bAsync">設定値</param>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override void SetAsyncMode(bool bAsync) 
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        /// <summary>設定を行う機能はありません</summary>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override int GetLastASB() 
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        /// <summary>設定を行う機能はありません</summary>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override int GetLastInkASB() 
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        /// <summary>設定を行う機能はありません</summary>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override PrinterStateCapStruct GetPrinterStateCapStruct()
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        /// <summary>設定を行う機能はありません</summary>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override int GetNullDataSize()
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        /// <summary>Null送信バイト数の設定</summary>
        /// <param name="iDataSize">
        /// <include file="../../../../../../DocComment/AbstractPrinterInitialization.xml" path="AbstractPrinterInitialization/Method[@name='SetNullDataSize']/param[@name='iDataSize']/*"/>
        /// </param>
        /// <param name="bClaim">
        /// <include file="../../../../../../DocComment/AbstractPrinterInitialization.xml" path="AbstractPrinterInitialization/Method[@name='SetNullDataSize']/param[@name='bFlag']/*"/>
        /// </param>
        /// <exception cref="IllegalParameterException">ErrorCode.ILLEGAL</exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override void SetNullDataSize(int iDataSize, bool bClaim) {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        /// <summary>デバイスのクローズを行う機能はありません</summary>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        /// <exception cref="IllegalParameterException">ErrorCode.ILLEGAL</exception>
        public override void Close() {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        /// <summary>設定を行う機能はありません</summary>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override void InitializeDevice()
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        /// <summary>設定を行う機能はありません</summary>
        /// <param name="iResetCounter">初期化待ちのリトライ回数</param>
        /// <param name="bPowerReset">設定値</param>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override void InitializeDevice(int iResetCounter, bool bPowerReset)
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        /// <summary>設定を行う機能はありません</summary>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override int GetResetCounter()
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        /// <summary>設定を行う機能はありません</summary>
        /// <param name="bFlag">設定値</param>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override void CheckDetailInformation(bool bFlag)
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        /// <summary>設定を行う機能はありません</summary>
        /// <param name="iID">項目Id</param>
        /// <param name="objSetting">設定値</param>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override void SetDeviceSetting(int iID, object objSetting)
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        /// <summary>デバイスの設定値取得</summary>
        /// <param name="iID">項目Id</param>
        /// <returns>
        /// <include file="../../../../../../DocComment/AbstractPrinterInitialization.xml" path="AbstractPrinterInitialization/Method[@name='GetDeviceSetting']/param[@name='iID']/*"/>
        /// </returns>
        /// <exception cref="IllegalParameterException">ErrorCode.ILLEGAL</exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// <revision data="2010/01/03">
        /// TM-T88Vスリップ機能対応（080605_93-001）
        /// </revision>
        /// </since_tag>
        public override object GetDeviceSetting(int iID) {
            object objReturn = null;

            switch (iID) {
            // Only the exact text "1" gives 1. A missing property, a failed read or any other text
            // gives 0, boxed as an int.
            // The two-way kanji printing (added for core v1_12_0001's TM-U220 service, which reads it here before the
            // printer is initialized) is answered the same way from its own key, as core v1_14_0001T1's
            // PrinterPreInitialization does.
            case PrinterInitializeConst.PTR_SET_ID_KANJI_TWOWAYS_PRINT:
            case (int)DeviceSettingID.DeviceSettingIDEnum.PRN_TWO_COLOR:				
                String strTwoColor= "";
                try { 
                	strTwoColor = m_objService.GetPropertyValue(iID == PrinterInitializeConst.PTR_SET_ID_KANJI_TWOWAYS_PRINT ? "KanjiTwoWaysPrint" : "TwoColor");
                } catch { }
                
                if (strTwoColor == "1") {
                	objReturn = 1;
                } else {
                    objReturn = 0;
                }

                break;
                
            case (int)DeviceSettingID.DeviceSettingIDEnum.PRN_U375_COMPATIBLE:
                String strU375Compatible = "";
                try { 
                	strU375Compatible = m_objService.GetPropertyValue("U375Compatible");
                } catch { }

                if (strU375Compatible == "1") {
                    objReturn = 1;
                } else {
                    objReturn = 0;
                }

                break;
                
            default:
            	// Any other setting ID is answered by the base class.
            	objReturn = base.GetDeviceSetting(iID);
            	
            	break;
            }
            
            return objReturn;
        }

        /// <summary>設定を行う機能はありません</summary>
        /// <param name="iMemoryNo">メモリスイッチ番号</param>
        /// <param name="abySetting">設定値</param>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override void SetMemorySwitch(int iMemoryNo, byte[] abySetting)
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        /// <summary>設定を行う機能はありません</summary>
        /// <param name="iMemoryNo">メモリスイッチ番号</param>
        /// <param name="iSwitchNo">スイッチ番号</param>
        /// <param name="bOn">設定値</param>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override void SetMemorySwitch(int iMemoryNo, int iSwitchNo, bool bOn)
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        /// <summary>設定を行う機能はありません</summary>
        /// <param name="iResetCounter">初期化待ちのリトライ回数</param>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override int CheckInitializeProgress(int iResetCounter)
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        /// <summary>NVイメージの設定を行う機能はありません</summary>
        /// <param name="strLogicalName">LogicalName</param>
        /// <param name="iLevel">Level</param>
        /// <exception cref="IllegalParameterException">ErrorCode.ILLEGAL</exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override void SetNVImageSetting(string strLogicalName, int iLevel) {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }
        
        /// <summary>設定を行う機能はありません</summary>
        /// <param name="iResetCounter">初期化待ちのリトライ回数</param>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override void Initialize(int iResetCounter)
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        /// <summary>設定を行う機能はありません</summary>
        /// <param name="objListener">リスナー</param>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override void AddPrinterInitializeListener(NotifyInitComplete objListener)
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        /// <summary>設定を行う機能はありません</summary>
        /// <param name="objListener">リスナー</param>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override void RemovePrinterInitializeListener(NotifyInitComplete objListener)
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        /// <summary>設定を行う機能はありません</summary>
        /// <param name="iPortType">ポートタイプ</param>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        protected override void InitializeObject(int iPortType)
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        /// <summary>設定を行う機能はありません</summary>
        /// <param name="iSetting">設定値</param>
        /// <exception cref="IllegalParameterException"><returns>ILLEGAL_PARAMETER</returns></exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        protected override void SetMemorySwitchSetting(int iSetting)
        {
            throw new IllegalParameterException(-1,
                    ResultCodeExtendedMessage.UPOS_E_ILLEGAL);
        }

        #endregion
    }
}
