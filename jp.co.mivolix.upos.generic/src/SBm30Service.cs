using System;
using System.Drawing;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.generic.pntr
{
    [ ServiceObject(DeviceType.PosPrinter, "SB-m30", "MIVOLIX SB-m30", 1, 14) ]
	public class SBm30Service : genericService
	{
	    //==================================================================
		// Member variables
		//==================================================================

        /// <summary> Column 36 emulation (font provided) is in use </summary>
        protected bool  m_bColumnEmulation36 = false;

        /// <summary> Column 34 emulation (font provided) is in use </summary>
        protected bool  m_bColumnEmulation34 = false;

        /// <summary> Column 30 emulation (font provided) is in use </summary>
        protected bool  m_bColumnEmulation30 = false;
        
        /// <summary> Printable area width when paper size is set to 80mm (0.1mm units) (Font provided column 36) </summary>
        protected int   m_iPropPaparWidth80mmColumnEmulate36 = 0;

        /// <summary> Printable area width when paper size is set to 80mm (0.1mm units) (Font provided column 34) </summary>
        protected int   m_iPropPaparWidth80mmColumnEmulate34 = 0;
                                                        
        /// <summary> Printable area width when paper size is set to 58mm (0.1mm units) (Font provided column 36) </summary>
        protected int   m_iPropPaparWidth58mmColumnEmulate36 = 0;

        /// <summary> Printable area width when paper size is set to 58mm (0.1mm units) (Font provided column 34) </summary>
        protected int   m_iPropPaparWidth58mmColumnEmulate34 = 0;

        /// <summary> Printable area width when paper size is set to 58mm (0.1mm units) (Font provided column 30) </summary>
        protected int   m_iPropPaparWidth58mmColumnEmulate30 = 0;

        /// <summary> Receipt print character per line (Standard characters A) (Paper size 58mm) (Font provided column 36) </summary>
        protected int   m_iPropRecLineCharsA58mmColumnEmulate36 = 0;

        /// <summary> Receipt print character per line (Standard characters A) (Paper size 58mm) (Font provided column 34) </summary>
        protected int   m_iPropRecLineCharsA58mmColumnEmulate34 = 0;
        
        /// <summary> Receipt print characters per line (standard characters A) (Paper size 58mm) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropRecLineCharsA58mmColumnEmulate30 = 0;

        /// <summary> Receipt print character per line (standard characters B) (Paper size 58mm) (Font provided column 36) </summary>
        protected int   m_iPropRecLineCharsB58mmColumnEmulate36 = 0;       

        /// <summary> Receipt print character per line (standard characters B) (Paper size 58mm) (Font provided column 34) </summary>
        protected int   m_iPropRecLineCharsB58mmColumnEmulate34 = 0;
        
        /// <summary> Receipt print characters per line (standard characters B) (Paper size 58mm) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropRecLineCharsB58mmColumnEmulate30 = 0;

        /// <summary> Receipt print character per line (Standard characters C) (Paper size 58mm) (Font provided column 36) </summary>
        protected int   m_iPropRecLineCharsC58mmColumnEmulate36 = 0;
               
        /// <summary> Receipt print character per line (Standard characters C) (Paper size 58mm) (Font provided column 34) </summary>
        protected int   m_iPropRecLineCharsC58mmColumnEmulate34 = 0;
        
        /// <summary> Receipt print characters per line (standard characters C) (Paper size 58mm) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropRecLineCharsC58mmColumnEmulate30 = 0;
        
        /// <summary> Print station logical column width in sideways mode(Paper size 58mm) (Font provided column 36)</summary>
        protected int   m_iPropRecSidewaysMaxLines58mmColumnEmulate36 = 0;

        /// <summary> Print station logical column width in sideways mode(Paper size 58mm) (Font provided column 34)</summary>
        protected int   m_iPropRecSidewaysMaxLines58mmColumnEmulate34 = 0;

        /// <summary> Print station logical column width in sideways mode(Paper size 58mm) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropRecSidewaysMaxLines58mmColumnEmulate30 = 0;
        
        /// <summary> Receipt print character per line (Standard characters A) (Paper size 80mm) (Font provided column 36) </summary>
        protected int   m_iPropRecLineCharsA80mmColumnEmulate36 = 0;

        /// <summary> Receipt print character per line (Standard characters A) (Paper size 80mm) (Font provided column 34) </summary>
        protected int   m_iPropRecLineCharsA80mmColumnEmulate34 = 0;
        
        /// <summary> Receipt print characters per line (standard characters A) (Paper size 80mm) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropRecLineCharsA80mmColumnEmulate30 = 0;

        /// <summary> Receipt print character per line (standard characters B) (Paper size 80mm) (Font provided column 36) </summary>
        protected int   m_iPropRecLineCharsB80mmColumnEmulate36 = 0;
        
        /// <summary> Receipt print character per line (standard characters B) (Paper size 80mm) (Font provided column 34) </summary>
        protected int   m_iPropRecLineCharsB80mmColumnEmulate34 = 0;

        /// <summary> Receipt print characters per line (standard characters B) (Paper size 80mm) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropRecLineCharsB80mmColumnEmulate30 = 0;

        /// <summary> Receipt print character per line (Standard characters C) (Paper size 80mm) (Font provided column 36) </summary>
        protected int   m_iPropRecLineCharsC80mmColumnEmulate36 = 0;

        /// <summary> Receipt print character per line (Standard characters C) (Paper size 80mm) (Font provided column 34) </summary>
        protected int   m_iPropRecLineCharsC80mmColumnEmulate34 = 0;
        
        /// <summary> Receipt print characters per line (standard characters C) (Paper size 80mm) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropRecLineCharsC80mmColumnEmulate30 = 0;
        
        /// <summary> Print station logical column width in sideways mode(Paper size 80mm) (column 36)</summary>
        protected int   m_iPropRecSidewaysMaxLines80mmColumnEmulate36 = 0;

        /// <summary> Print station logical column width in sideways mode(Paper size 80mm) (column 34)</summary>
        protected int   m_iPropRecSidewaysMaxLines80mmColumnEmulate34 = 0;

        /// <summary> Character width in ANK font A (0.1mm units) (Font provided column 36)</summary>
        protected int   m_iPropCharacterWidthANKFontAColumnEmulate36 = 0;

        /// <summary> Character height in ANK font A (0.1mm units) (Font provided column 36)</summary> 
        protected int   m_iPropCharacterHeightANKFontAColumnEmulate36 = 0;

        /// <summary> Base line dots in ANK font A (dots) (Font provided column 36)</summary>
        protected int   m_iPropBaseLineDotsANKFontAColumnEmulate36 = 0;

        /// <summary> Character width in ANK font B (0.1mm units) (Font provided column 36) </summary>
        protected int   m_iPropCharacterWidthANKFontBColumnEmulate36 = 0;

        /// <summary> Character height in ANK font B (0.1mm units) (Font provided column 36) </summary> 
        protected int   m_iPropCharacterHeightANKFontBColumnEmulate36 = 0;

        /// <summary> Base line dots in ANK font B (dots) (Font provided column 36)</summary>
        protected int   m_iPropBaseLineDotsANKFontBColumnEmulate36 = 0;

        /// <summary> Character width in ANK font C (0.1mm units) (Font provided column 36)</summary> 
        protected int   m_iPropCharacterWidthANKFontCColumnEmulate36 = 0;

        /// <summary> Character height in ANK font C (0.1mm units) (Font provided column 36)</summary> 
        protected int   m_iPropCharacterHeightANKFontCColumnEmulate36 = 0;

        /// <summary> Base line dots in ANK font C (dots) (Font provided column 36)</summary>
        protected int   m_iPropBaseLineDotsANKFontCColumnEmulate36 = 0;
          
        /// <summary> Character width in Japanese font A (0.1mm units) (Font provided column 36)</summary> 
        protected int   m_iPropCharacterWidthJPFontAColumnEmulate36 = 0; 

        /// <summary> Character height in Japanese font A (0.1mm units) (Font provided column 36)</summary>
        protected int   m_iPropCharacterHeightJPFontAColumnEmulate36 = 0;

        /// <summary> Base line dots in Japanese font A (dots) (Font provided column 36)</summary>
        protected int   m_iPropBaseLineDotsJPFontAColumnEmulate36 = 0; 

        /// <summary> Character width in Japanese font B (0.1mm units) (Font provided column 36)</summary>
        protected int   m_iPropCharacterWidthJPFontBColumnEmulate36 = 0; 

        /// <summary> Character height in Japanese font B (0.1mm units) (Font provided column 36)</summary>
        protected int   m_iPropCharacterHeightJPFontBColumnEmulate36 = 0;

        /// <summary> Base line dots in Japanese font B (dots) (Font provided column 36)</summary>
        protected int   m_iPropBaseLineDotsJPFontBColumnEmulate36 = 0;
        
        /// <summary> Character width in Japanese font C (0.1mm units) (Font provided column 36)</summary> 
        protected int   m_iPropCharacterWidthJPFontCColumnEmulate36 = 0; 

        /// <summary> Character height in Japanese font C (0.1mm units) (Font provided column 36)</summary>
        protected int   m_iPropCharacterHeightJPFontCColumnEmulate36 = 0;

        /// <summary> Base line dots in Japanese font C (dots) (Font provided column 36)</summary>
        protected int   m_iPropBaseLineDotsJPFontCColumnEmulate36 = 0;
        
        /// <summary> Character width in Chinese(TC) font A (0.1mm units) (Font provided column 36)</summary>
        protected int   m_iPropCharacterWidthTCFontAColumnEmulate36 = 0;

        /// <summary> Character height in Chinese(TC) font A (0.1mm units) (Font provided column 36)</summary>
        protected int   m_iPropCharacterHeightTCFontAColumnEmulate36 = 0;

        /// <summary> Base line dots in Chinese(TC) font A (dots) (Font provided column 36)</summary>
        protected int   m_iPropBaseLineDotsTCFontAColumnEmulate36 = 0;

        /// <summary> Character width in Chinese(TC) font B (0.1mm units) (Font provided column 36)</summary>
        protected int   m_iPropCharacterWidthTCFontBColumnEmulate36 = 0;

        /// <summary> Character height in Chinese(TC) font B (0.1mm units) (Font provided column 36)</summary>
        protected int   m_iPropCharacterHeightTCFontBColumnEmulate36 = 0;

        /// <summary> Base line dots in Chinese(TC) font B (dots) (Font provided column 36)</summary>
        protected int   m_iPropBaseLineDotsTCFontBColumnEmulate36 = 0;
        
        /// <summary> Character width in Chinese(TC) font C (0.1mm units) (Font provided column 36)</summary>
        protected int   m_iPropCharacterWidthTCFontCColumnEmulate36 = 0;

        /// <summary> Character height in Chinese(TC) font C (0.1mm units) (Font provided column 36)</summary>
        protected int   m_iPropCharacterHeightTCFontCColumnEmulate36 = 0;

        /// <summary> Base line dots in Chinese(TC) font C (dots) (Font provided column 36)</summary>
        protected int   m_iPropBaseLineDotsTCFontCColumnEmulate36 = 0;
     
        /// <summary> Character width in Chinese(SC) font A (0.1mm units) (Font provided column 36)</summary>
        protected int   m_iPropCharacterWidthSCFontAColumnEmulate36 = 0; 

        /// <summary> Character height in Chinese(SC) font A (0.1mm units) (Font provided column 36)</summary>
        protected int   m_iPropCharacterHeightSCFontAColumnEmulate36 = 0;

        /// <summary> Base line dots in Chinese(SC) font A (dots) (Font provided column 36)</summary>
        protected int   m_iPropBaseLineDotsSCFontAColumnEmulate36 = 0;

        /// <summary> Character width in Chinese(SC) font B (0.1mm units) (Font provided column 36)</summary>
        protected int   m_iPropCharacterWidthSCFontBColumnEmulate36 = 0;

        /// <summary> Character height in Chinese(SC) font B (0.1mm units) (Font provided column 36)</summary>
        protected int   m_iPropCharacterHeightSCFontBColumnEmulate36 = 0;

        /// <summary> Base line dots in Chinese(SC) font B (dots) (Font provided column 36)</summary>
        protected int   m_iPropBaseLineDotsSCFontBColumnEmulate36 = 0;
        
        /// <summary> Character width in Chinese(SC) font C (0.1mm units) (Font provided column 36)</summary> 
        protected int   m_iPropCharacterWidthSCFontCColumnEmulate36 = 0; 

        /// <summary> Character height in Chinese(SC) font C (0.1mm units) (Font provided column 36)</summary>
        protected int   m_iPropCharacterHeightSCFontCColumnEmulate36 = 0;

        /// <summary> Base line dots in Chinese(SC) font C (dots) (Font provided column 36)</summary>
        protected int   m_iPropBaseLineDotsSCFontCColumnEmulate36 = 0;
        
        /// <summary> Character width in Korean font A (0.1mm units) (Font provided column 36)</summary>
        protected int   m_iPropCharacterWidthKOFontAColumnEmulate36 = 0;

        /// <summary> Character height in Korean font A (0.1mm units) (Font provided column 36)</summary>
        protected int   m_iPropCharacterHeightKOFontAColumnEmulate36 = 0;

        /// <summary> Base line dots in Korean font A (dots) (Font provided column 36)</summary>
        protected int   m_iPropBaseLineDotsKOFontAColumnEmulate36 = 0;

        /// <summary> Character width in Korean font B (0.1mm units) (Font provided column 36)</summary>
        protected int   m_iPropCharacterWidthKOFontBColumnEmulate36 = 0;

        /// <summary> Character height in Korean font B (0.1mm units) (Font provided column 36)</summary>
        protected int   m_iPropCharacterHeightKOFontBColumnEmulate36 = 0;

        /// <summary> Base line dots in Korean font B (dots) (Font provided column 36)</summary>
        protected int   m_iPropBaseLineDotsKOFontBColumnEmulate36 = 0;
        
        /// <summary> Character width in Korean font C (0.1mm units) (Font provided column 36)</summary>
        protected int   m_iPropCharacterWidthKOFontCColumnEmulate36 = 0;

        /// <summary> Character height in Korean font C (0.1mm units) (Font provided column 36)</summary>
        protected int   m_iPropCharacterHeightKOFontCColumnEmulate36 = 0;

        /// <summary> Base line dots in Korean font C (dots) (Font provided column 36)</summary>
        protected int   m_iPropBaseLineDotsKOFontCColumnEmulate36 = 0;

        /// <summary> Character width in ANK font A (0.1mm units) (Font provided column 34)</summary>
        protected int   m_iPropCharacterWidthANKFontAColumnEmulate34 = 0;

        /// <summary> Character height in ANK font A (0.1mm units) (Font provided column 34)</summary> 
        protected int   m_iPropCharacterHeightANKFontAColumnEmulate34 = 0;

        /// <summary> Base line dots in ANK font A (dots) (Font provided column 34)</summary>
        protected int   m_iPropBaseLineDotsANKFontAColumnEmulate34 = 0;

        /// <summary> Character width in ANK font B (0.1mm units) (Font provided column 34) </summary>
        protected int   m_iPropCharacterWidthANKFontBColumnEmulate34 = 0;

        /// <summary> Character height in ANK font B (0.1mm units) (Font provided column 34) </summary> 
        protected int   m_iPropCharacterHeightANKFontBColumnEmulate34 = 0;

        /// <summary> Base line dots in ANK font B (dots) (Font provided column 34)</summary>
        protected int   m_iPropBaseLineDotsANKFontBColumnEmulate34 = 0;

        /// <summary> Character width in ANK font C (0.1mm units) (Font provided column 34)</summary> 
        protected int   m_iPropCharacterWidthANKFontCColumnEmulate34 = 0;

        /// <summary> Character height in ANK font C (0.1mm units) (Font provided column 34)</summary> 
        protected int   m_iPropCharacterHeightANKFontCColumnEmulate34 = 0;

        /// <summary> Base line dots in ANK font C (dots) (Font provided column 34)</summary>
        protected int   m_iPropBaseLineDotsANKFontCColumnEmulate34 = 0;
          
        /// <summary> Character width in Japanese font A (0.1mm units) (Font provided column 34)</summary> 
        protected int   m_iPropCharacterWidthJPFontAColumnEmulate34 = 0; 

        /// <summary> Character height in Japanese font A (0.1mm units) (Font provided column 34)</summary>
        protected int   m_iPropCharacterHeightJPFontAColumnEmulate34 = 0;

        /// <summary> Base line dots in Japanese font A (dots) (Font provided column 34)</summary>
        protected int   m_iPropBaseLineDotsJPFontAColumnEmulate34 = 0; 

        /// <summary> Character width in Japanese font B (0.1mm units) (Font provided column 34)</summary>
        protected int   m_iPropCharacterWidthJPFontBColumnEmulate34 = 0; 

        /// <summary> Character height in Japanese font B (0.1mm units) (Font provided column 34)</summary>
        protected int   m_iPropCharacterHeightJPFontBColumnEmulate34 = 0;

        /// <summary> Base line dots in Japanese font B (dots) (Font provided column 34)</summary>
        protected int   m_iPropBaseLineDotsJPFontBColumnEmulate34 = 0;
        
        /// <summary> Character width in Japanese font C (0.1mm units) (Font provided column 34)</summary> 
        protected int   m_iPropCharacterWidthJPFontCColumnEmulate34 = 0; 

        /// <summary> Character height in Japanese font C (0.1mm units) (Font provided column 34)</summary>
        protected int   m_iPropCharacterHeightJPFontCColumnEmulate34 = 0;

        /// <summary> Base line dots in Japanese font C (dots) (Font provided column 34)</summary>
        protected int   m_iPropBaseLineDotsJPFontCColumnEmulate34 = 0;
        
        /// <summary> Character width in Chinese(TC) font A (0.1mm units) (Font provided column 34)</summary>
        protected int   m_iPropCharacterWidthTCFontAColumnEmulate34 = 0;

        /// <summary> Character height in Chinese(TC) font A (0.1mm units) (Font provided column 34)</summary>
        protected int   m_iPropCharacterHeightTCFontAColumnEmulate34 = 0;

        /// <summary> Base line dots in Chinese(TC) font A (dots) (Font provided column 34)</summary>
        protected int   m_iPropBaseLineDotsTCFontAColumnEmulate34 = 0;

        /// <summary> Character width in Chinese(TC) font B (0.1mm units) (Font provided column 34)</summary>
        protected int   m_iPropCharacterWidthTCFontBColumnEmulate34 = 0;

        /// <summary> Character height in Chinese(TC) font B (0.1mm units) (Font provided column 34)</summary>
        protected int   m_iPropCharacterHeightTCFontBColumnEmulate34 = 0;

        /// <summary> Base line dots in Chinese(TC) font B (dots) (Font provided column 34)</summary>
        protected int   m_iPropBaseLineDotsTCFontBColumnEmulate34 = 0;

        /// <summary> Character width in Chinese(TC) font C (0.1mm units) (Font provided column 34)</summary>
        protected int   m_iPropCharacterWidthTCFontCColumnEmulate34 = 0;

        /// <summary> Character height in Chinese(TC) font C (0.1mm units) (Font provided column 34)</summary>
        protected int   m_iPropCharacterHeightTCFontCColumnEmulate34 = 0;

        /// <summary> Base line dots in Chinese(TC) font C (dots) (Font provided column 34)</summary>
        protected int   m_iPropBaseLineDotsTCFontCColumnEmulate34 = 0;
     
        /// <summary> Character width in Chinese(SC) font A (0.1mm units) (Font provided column 34)</summary>
        protected int   m_iPropCharacterWidthSCFontAColumnEmulate34 = 0; 

        /// <summary> Character height in Chinese(SC) font A (0.1mm units) (Font provided column 34)</summary>
        protected int   m_iPropCharacterHeightSCFontAColumnEmulate34 = 0;

        /// <summary> Base line dots in Chinese(SC) font A (dots) (Font provided column 34)</summary>
        protected int   m_iPropBaseLineDotsSCFontAColumnEmulate34 = 0;

        /// <summary> Character width in Chinese(SC) font B (0.1mm units) (Font provided column 34)</summary>
        protected int   m_iPropCharacterWidthSCFontBColumnEmulate34 = 0;

        /// <summary> Character height in Chinese(SC) font B (0.1mm units) (Font provided column 34)</summary>
        protected int   m_iPropCharacterHeightSCFontBColumnEmulate34 = 0;

        /// <summary> Base line dots in Chinese(SC) font B (dots) (Font provided column 34)</summary>
        protected int   m_iPropBaseLineDotsSCFontBColumnEmulate34 = 0;
        
        /// <summary> Character width in Chinese(SC) font C (0.1mm units) (Font provided column 34)</summary> 
        protected int   m_iPropCharacterWidthSCFontCColumnEmulate34 = 0; 

        /// <summary> Character height in Chinese(SC) font C (0.1mm units) (Font provided column 34)</summary>
        protected int   m_iPropCharacterHeightSCFontCColumnEmulate34 = 0;

        /// <summary> Base line dots in Chinese(SC) font C (dots) (Font provided column 34)</summary>
        protected int   m_iPropBaseLineDotsSCFontCColumnEmulate34 = 0;
        
        /// <summary> Character width in Korean font A (0.1mm units) (Font provided column 34)</summary>
        protected int   m_iPropCharacterWidthKOFontAColumnEmulate34 = 0;

        /// <summary> Character height in Korean font A (0.1mm units) (Font provided column 34)</summary>
        protected int   m_iPropCharacterHeightKOFontAColumnEmulate34 = 0;

        /// <summary> Base line dots in Korean font A (dots) (Font provided column 34)</summary>
        protected int   m_iPropBaseLineDotsKOFontAColumnEmulate34 = 0;

        /// <summary> Character width in Korean font B (0.1mm units) (Font provided column 34)</summary>
        protected int   m_iPropCharacterWidthKOFontBColumnEmulate34 = 0;

        /// <summary> Character height in Korean font B (0.1mm units) (Font provided column 34)</summary>
        protected int   m_iPropCharacterHeightKOFontBColumnEmulate34 = 0;

        /// <summary> Base line dots in Korean font B (dots) (Font provided column 34)</summary>
        protected int   m_iPropBaseLineDotsKOFontBColumnEmulate34 = 0;
        
        /// <summary> Character width in Korean font C (0.1mm units) (Font provided column 34)</summary>
        protected int   m_iPropCharacterWidthKOFontCColumnEmulate34 = 0;

        /// <summary> Character height in Korean font C (0.1mm units) (Font provided column 34)</summary>
        protected int   m_iPropCharacterHeightKOFontCColumnEmulate34 = 0;

        /// <summary> Base line dots in Korean font C (dots) (Font provided column 34)</summary>
        protected int   m_iPropBaseLineDotsKOFontCColumnEmulate34 = 0;
        
        /// <summary> Character width in ANK font A (0.1mm units) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropCharacterWidthANKFontAColumnEmulate30 = 0;

        /// <summary> Character height in ANK font A (0.1mm units) (column 30 emulation compatible font provided)</summary> 
        protected int   m_iPropCharacterHeightANKFontAColumnEmulate30 = 0;

        /// <summary> Base line dots in ANK font A (dots) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropBaseLineDotsANKFontAColumnEmulate30 = 0;

        /// <summary> Character width in ANK font B (0.1mm units) (column 30 emulation compatible font provided) </summary>
        protected int   m_iPropCharacterWidthANKFontBColumnEmulate30 = 0;

        /// <summary> Character height in ANK font B (0.1mm units) (column 30 emulation compatible font provided) </summary> 
        protected int   m_iPropCharacterHeightANKFontBColumnEmulate30 = 0;

        /// <summary> Base line dots in ANK font B (dots) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropBaseLineDotsANKFontBColumnEmulate30 = 0;

        /// <summary> Character width in ANK font C (0.1mm units) (column 30 emulation compatible font provided)</summary> 
        protected int   m_iPropCharacterWidthANKFontCColumnEmulate30 = 0;

        /// <summary> Character height in ANK font C (0.1mm units) (column 30 emulation compatible font provided)</summary> 
        protected int   m_iPropCharacterHeightANKFontCColumnEmulate30 = 0;

        /// <summary> Base line dots in ANK font C (dots) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropBaseLineDotsANKFontCColumnEmulate30 = 0;
          
        /// <summary> Character width in Japanese font A (0.1mm units) (column 30 emulation compatible font provided)</summary> 
        protected int   m_iPropCharacterWidthJPFontAColumnEmulate30 = 0; 

        /// <summary> Character height in Japanese font A (0.1mm units) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropCharacterHeightJPFontAColumnEmulate30 = 0;

        /// <summary> Base line dots in Japanese font A (dots) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropBaseLineDotsJPFontAColumnEmulate30 = 0; 

        /// <summary> Character width in Japanese font B (0.1mm units) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropCharacterWidthJPFontBColumnEmulate30 = 0; 

        /// <summary> Character height in Japanese font B (0.1mm units) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropCharacterHeightJPFontBColumnEmulate30 = 0;

        /// <summary> Base line dots in Japanese font B (dots) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropBaseLineDotsJPFontBColumnEmulate30 = 0;
        
        /// <summary> Character width in Japanese font C (0.1mm units) (column 30 emulation compatible font provided)</summary> 
        protected int   m_iPropCharacterWidthJPFontCColumnEmulate30 = 0; 

        /// <summary> Character height in Japanese font C (0.1mm units) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropCharacterHeightJPFontCColumnEmulate30 = 0;

        /// <summary> Base line dots in Japanese font C (dots) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropBaseLineDotsJPFontCColumnEmulate30 = 0;
        
        /// <summary> Character width in Chinese(TC) font A (0.1mm units) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropCharacterWidthTCFontAColumnEmulate30 = 0;

        /// <summary> Character height in Chinese(TC) font A (0.1mm units) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropCharacterHeightTCFontAColumnEmulate30 = 0;

        /// <summary> Base line dots in Chinese(TC) font A (dots) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropBaseLineDotsTCFontAColumnEmulate30 = 0;

        /// <summary> Character width in Chinese(TC) font B (0.1mm units) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropCharacterWidthTCFontBColumnEmulate30 = 0;

        /// <summary> Character height in Chinese(TC) font B (0.1mm units) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropCharacterHeightTCFontBColumnEmulate30 = 0;

        /// <summary> Base line dots in Chinese(TC) font B (dots) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropBaseLineDotsTCFontBColumnEmulate30 = 0;
        
        /// <summary> Character width in Chinese(TC) font C (0.1mm units) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropCharacterWidthTCFontCColumnEmulate30 = 0;

        /// <summary> Character height in Chinese(TC) font C (0.1mm units) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropCharacterHeightTCFontCColumnEmulate30 = 0;

        /// <summary> Base line dots in Chinese(TC) font C (dots) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropBaseLineDotsTCFontCColumnEmulate30 = 0;
     
        /// <summary> Character width in Chinese(SC) font A (0.1mm units) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropCharacterWidthSCFontAColumnEmulate30 = 0; 

        /// <summary> Character height in Chinese(SC) font A (0.1mm units) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropCharacterHeightSCFontAColumnEmulate30 = 0;

        /// <summary> Base line dots in Chinese(SC) font A (dots) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropBaseLineDotsSCFontAColumnEmulate30 = 0;

        /// <summary> Character width in Chinese(SC) font B (0.1mm units) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropCharacterWidthSCFontBColumnEmulate30 = 0;

        /// <summary> Character height in Chinese(SC) font B (0.1mm units) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropCharacterHeightSCFontBColumnEmulate30 = 0;

        /// <summary> Base line dots in Chinese(SC) font B (dots) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropBaseLineDotsSCFontBColumnEmulate30 = 0;
        
        /// <summary> Character width in Chinese(SC) font C (0.1mm units) (column 30 emulation compatible font provided)</summary> 
        protected int   m_iPropCharacterWidthSCFontCColumnEmulate30 = 0; 

        /// <summary> Character height in Chinese(SC) font C (0.1mm units) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropCharacterHeightSCFontCColumnEmulate30 = 0;

        /// <summary> Base line dots in Chinese(SC) font C (dots) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropBaseLineDotsSCFontCColumnEmulate30 = 0;
        
        /// <summary> Character width in Korean font A (0.1mm units) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropCharacterWidthKOFontAColumnEmulate30 = 0;

        /// <summary> Character height in Korean font A (0.1mm units) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropCharacterHeightKOFontAColumnEmulate30 = 0;

        /// <summary> Base line dots in Korean font A (dots) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropBaseLineDotsKOFontAColumnEmulate30 = 0;

        /// <summary> Character width in Korean font B (0.1mm units) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropCharacterWidthKOFontBColumnEmulate30 = 0;

        /// <summary> Character height in Korean font B (0.1mm units) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropCharacterHeightKOFontBColumnEmulate30 = 0;

        /// <summary> Base line dots in Korean font B (dots) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropBaseLineDotsKOFontBColumnEmulate30 = 0;
        
        /// <summary> Character width in Korean font C (0.1mm units) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropCharacterWidthKOFontCColumnEmulate30 = 0;

        /// <summary> Character height in Korean font C (0.1mm units) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropCharacterHeightKOFontCColumnEmulate30 = 0;

        /// <summary> Base line dots in Korean font C (dots) (column 30 emulation compatible font provided)</summary>
        protected int   m_iPropBaseLineDotsKOFontCColumnEmulate30 = 0;
       

        /// <summary> Paper Size 58mm (column 36 emulation compatible font provided) </summary>
        protected string m_strPropSetupPOSRecPaperSize58mm_ColumnEmulate36 = "";

        /// <summary> Paper Size 58mm (column 34 emulation compatible font provided) </summary>
        protected string m_strPropSetupPOSRecPaperSize58mm_ColumnEmulate34 = "";
        
        /// <summary> Paper Size 58mm (column 30 emulation compatible font provided) </summary>
        protected string m_strPropSetupPOSRecPaperSize58mm_ColumnEmulate30 = "";

        /// <summary> Paper Size 80mm (column 36 emulation compatible font provided) </summary>
        protected string m_strPropSetupPOSRecPaperSize80mm_ColumnEmulate36 = "";
        
        /// <summary> Paper Size 80mm (column 34 emulation compatible font provided) </summary>
        protected string m_strPropSetupPOSRecPaperSize80mm_ColumnEmulate34 = "";

        /// <summary> Paper Size 80mm (column 30 emulation compatible font provided) </summary>
        protected string m_strPropSetupPOSRecPaperSize80mm_ColumnEmulate30 = "";


        /// <summary> Printer character type list supported by the printer 58mm 36 character emulation </summary>
        protected string m_strPropRecLineCharsList58mmColumnEmulate36 = "";
        
        /// <summary> Printer character type list supported by the printer 58mm 34 character emulation </summary>
        protected string m_strPropRecLineCharsList58mmColumnEmulate34 = "";
        
        /// <summary> Printer character type list supported by the printer 58mm 30 character emulation </summary>
        protected string m_strPropRecLineCharsList58mmColumnEmulate30 = "";

        /// <summary> Printer character type list supported by the printer 80mm 36 character emulation </summary>
        protected string m_strPropRecLineCharsList80mmColumnEmulate36 = "";
        
        /// <summary> Printer character type list supported by the printer 80mm 34 character emulation </summary>
        protected string m_strPropRecLineCharsList80mmColumnEmulate34 = "";

		//==================================================================
		// Constructor
		//==================================================================
		
		/// <summary> Basic constructor of class </summary>
		public SBm30Service()
		{
		}


        //==================================================================
		// Protected method
		//==================================================================

        /// <summary>
		/// Get the property value of the device from the registry and setting file.<br>
		/// </summary>
        protected override void SetPropertyFileValue()
		{
			try
			{
				base.SetPropertyFileValue();

                m_strPropSetupPOSRecPaperSize58mm_ColumnEmulate36 = GetPropertyValue("SetupPOSRecPaperSize58mm_ColumnEmulate36");
                m_strPropSetupPOSRecPaperSize58mm_ColumnEmulate34 = GetPropertyValue("SetupPOSRecPaperSize58mm_ColumnEmulate34");
                
                m_strPropSetupPOSRecPaperSize58mm_ColumnEmulate30 = GetPropertyValue("SetupPOSRecPaperSize58mm_ColumnEmulate30");

                m_strPropSetupPOSRecPaperSize80mm_ColumnEmulate36 = GetPropertyValue("SetupPOSRecPaperSize80mm_ColumnEmulate36");
                m_strPropSetupPOSRecPaperSize80mm_ColumnEmulate34 = GetPropertyValue("SetupPOSRecPaperSize80mm_ColumnEmulate34");
                
                m_strPropSetupPOSRecPaperSize80mm_ColumnEmulate30 = GetPropertyValue("SetupPOSRecPaperSize80mm_ColumnEmulate");

                m_iPropPaparWidth80mmColumnEmulate36 = m_objEntry.GetIntValue("PaparWidth80mmColumnEmulate36");
                m_iPropPaparWidth80mmColumnEmulate34 = m_objEntry.GetIntValue("PaparWidth80mmColumnEmulate34");

                m_iPropPaparWidth58mmColumnEmulate36 = m_objEntry.GetIntValue("PaparWidth58mmColumnEmulate36");
                m_iPropPaparWidth58mmColumnEmulate34 = m_objEntry.GetIntValue("PaparWidth58mmColumnEmulate34");
                
                m_iPropPaparWidth58mmColumnEmulate30 = m_objEntry.GetIntValue("PaparWidth58mmColumnEmulate30");

                m_iPropRecLineCharsA58mmColumnEmulate36 = m_objEntry.GetIntValue("RecLineCharsA58mmColumnEmulate36");
                m_iPropRecLineCharsA58mmColumnEmulate34 = m_objEntry.GetIntValue("RecLineCharsA58mmColumnEmulate34");
                
                m_iPropRecLineCharsA58mmColumnEmulate30 = m_objEntry.GetIntValue("RecLineCharsA58mmColumnEmulate30");

                m_iPropRecLineCharsB58mmColumnEmulate36 = m_objEntry.GetIntValue("RecLineCharsB58mmColumnEmulate36");
                m_iPropRecLineCharsB58mmColumnEmulate34 = m_objEntry.GetIntValue("RecLineCharsB58mmColumnEmulate34");
                
                m_iPropRecLineCharsB58mmColumnEmulate30 = m_objEntry.GetIntValue("RecLineCharsB58mmColumnEmulate30");

                m_iPropRecLineCharsC58mmColumnEmulate36 = m_objEntry.GetIntValue("RecLineCharsC58mmColumnEmulate36");
                m_iPropRecLineCharsC58mmColumnEmulate34 = m_objEntry.GetIntValue("RecLineCharsC58mmColumnEmulate34");
                
                m_iPropRecLineCharsC58mmColumnEmulate30 = m_objEntry.GetIntValue("RecLineCharsC58mmColumnEmulate30");

                m_strPropRecLineCharsList58mmColumnEmulate36 = GetPropertyValue("RecLineCharsList58mmColumnEmulate36");
                m_strPropRecLineCharsList58mmColumnEmulate34 = GetPropertyValue("RecLineCharsList58mmColumnEmulate34");
                
                m_strPropRecLineCharsList58mmColumnEmulate30 = GetPropertyValue("RecLineCharsList58mmColumnEmulate30");

                m_iPropRecSidewaysMaxLines58mmColumnEmulate36 = m_objEntry.GetIntValue("RecSidewaysMaxLines58mmColumnEmulate36");
                m_iPropRecSidewaysMaxLines58mmColumnEmulate34 = m_objEntry.GetIntValue("RecSidewaysMaxLines58mmColumnEmulate34");

                m_iPropRecSidewaysMaxLines58mmColumnEmulate30 = m_objEntry.GetIntValue("RecSidewaysMaxLines58mmColumnEmulate30");
                
                m_iPropRecLineCharsA80mmColumnEmulate36 = m_objEntry.GetIntValue("RecLineCharsA80mmColumnEmulate36");
                m_iPropRecLineCharsA80mmColumnEmulate34 = m_objEntry.GetIntValue("RecLineCharsA80mmColumnEmulate34");

                m_iPropRecLineCharsB80mmColumnEmulate36 = m_objEntry.GetIntValue("RecLineCharsB80mmColumnEmulate36");
                m_iPropRecLineCharsB80mmColumnEmulate34 = m_objEntry.GetIntValue("RecLineCharsB80mmColumnEmulate34"); 

                m_iPropRecLineCharsC80mmColumnEmulate36 = m_objEntry.GetIntValue("RecLineCharsC80mmColumnEmulate36");
                m_iPropRecLineCharsC80mmColumnEmulate34 = m_objEntry.GetIntValue("RecLineCharsC80mmColumnEmulate34"); 

                m_strPropRecLineCharsList80mmColumnEmulate36 = GetPropertyValue("RecLineCharsList80mmColumnEmulate36");
                m_strPropRecLineCharsList80mmColumnEmulate34 = GetPropertyValue("RecLineCharsList80mmColumnEmulate34");
                
                m_iPropRecSidewaysMaxLines80mmColumnEmulate36 = m_objEntry.GetIntValue("RecSidewaysMaxLines80mmColumnEmulate36");
                m_iPropRecSidewaysMaxLines80mmColumnEmulate34 = m_objEntry.GetIntValue("RecSidewaysMaxLines80mmColumnEmulate34");


                // Font A column 36
                m_iPropCharacterWidthANKFontAColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthANKFontAColumnEmulate36");
                m_iPropCharacterHeightANKFontAColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightANKFontAColumnEmulate36");

                m_iPropBaseLineDotsANKFontAColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsANKFontAColumnEmulate36");

                // Font B column 36
                m_iPropCharacterWidthANKFontBColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthANKFontBColumnEmulate36");
                m_iPropCharacterHeightANKFontBColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightANKFontBColumnEmulate36");

                m_iPropBaseLineDotsANKFontBColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsANKFontBColumnEmulate36");

                // Font C column 36
                m_iPropCharacterWidthANKFontCColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthANKFontCColumnEmulate36");
                m_iPropCharacterHeightANKFontCColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightANKFontCColumnEmulate36");

                m_iPropBaseLineDotsANKFontCColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsANKFontCColumnEmulate36");

                // Japanese font A column 36
                m_iPropCharacterWidthJPFontAColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthJPFontAColumnEmulate36");
                m_iPropCharacterHeightJPFontAColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightJPFontAColumnEmulate36");

                m_iPropBaseLineDotsJPFontAColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsJPFontAColumnEmulate36");

                // Japanese font B column 36
                m_iPropCharacterWidthJPFontBColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthJPFontBColumnEmulate36");
                m_iPropCharacterHeightJPFontBColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightJPFontBColumnEmulate36");

                m_iPropBaseLineDotsJPFontBColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsJPFontBColumnEmulate36");

                // Japanese font C column 36
                m_iPropCharacterWidthJPFontCColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthJPFontCColumnEmulate36");
                m_iPropCharacterHeightJPFontCColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightJPFontCColumnEmulate36");

                m_iPropBaseLineDotsJPFontCColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsJPFontCColumnEmulate36");

                // Chinese(TC) font A column 36
                m_iPropCharacterWidthTCFontAColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthTCFontAColumnEmulate36");
                m_iPropCharacterHeightTCFontAColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightTCFontAColumnEmulate36");

                m_iPropBaseLineDotsTCFontAColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsTCFontAColumnEmulate36");

                // Chinese(TC) font B column 36
                m_iPropCharacterWidthTCFontBColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthTCFontBColumnEmulate36");
                m_iPropCharacterHeightTCFontBColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightTCFontBColumnEmulate36");

                m_iPropBaseLineDotsTCFontBColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsTCFontBColumnEmulate36");

                // Chinese(TC) font C column 36
                m_iPropCharacterWidthTCFontCColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthTCFontCColumnEmulate36");
                m_iPropCharacterHeightTCFontCColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightTCFontCColumnEmulate36");

                m_iPropBaseLineDotsTCFontCColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsTCFontCColumnEmulate36");

                // Chinese(SC) font A column 36
                m_iPropCharacterWidthSCFontAColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthSCFontAColumnEmulate36");
                m_iPropCharacterHeightSCFontAColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightSCFontAColumnEmulate36");

                m_iPropBaseLineDotsSCFontAColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsSCFontAColumnEmulate36");

                // Chinese(SC) font B column 36
                m_iPropCharacterWidthSCFontBColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthSCFontBColumnEmulate36");
                m_iPropCharacterHeightSCFontBColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightSCFontBColumnEmulate36");

                m_iPropBaseLineDotsSCFontBColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsSCFontBColumnEmulate36");

                // Chinese(SC) font C column 36
                m_iPropCharacterWidthSCFontCColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthSCFontCColumnEmulate36");
                m_iPropCharacterHeightSCFontCColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightSCFontCColumnEmulate36");

                m_iPropBaseLineDotsSCFontCColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsSCFontCColumnEmulate36");

                // Korean font A column 36
                m_iPropCharacterWidthKOFontAColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthKOFontAColumnEmulate36");
                m_iPropCharacterHeightKOFontAColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightKOFontAColumnEmulate36");

                m_iPropBaseLineDotsKOFontAColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsKOFontAColumnEmulate36");

                // Korean font B column 36
                m_iPropCharacterWidthKOFontBColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthKOFontBColumnEmulate36");
                m_iPropCharacterHeightKOFontBColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightKOFontBColumnEmulate36");

                m_iPropBaseLineDotsKOFontBColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsKOFontBColumnEmulate36");

                // Korean font C column 36
                m_iPropCharacterWidthKOFontCColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthKOFontCColumnEmulate36");
                m_iPropCharacterHeightKOFontCColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightKOFontCColumnEmulate36");

                m_iPropBaseLineDotsKOFontCColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsKOFontCColumnEmulate36");


                // Font A column 34
                m_iPropCharacterWidthANKFontAColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthANKFontAColumnEmulate34");
                m_iPropCharacterHeightANKFontAColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightANKFontAColumnEmulate34");

                m_iPropBaseLineDotsANKFontAColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsANKFontAColumnEmulate34");

                // Font B column 34
                m_iPropCharacterWidthANKFontBColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthANKFontBColumnEmulate34");
                m_iPropCharacterHeightANKFontBColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightANKFontBColumnEmulate34");

                m_iPropBaseLineDotsANKFontBColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsANKFontBColumnEmulate34");

                // Font C column 34
                m_iPropCharacterWidthANKFontCColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthANKFontCColumnEmulate34");
                m_iPropCharacterHeightANKFontCColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightANKFontCColumnEmulate34");

                m_iPropBaseLineDotsANKFontCColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsANKFontCColumnEmulate34");

                // Japanese font A column 34
                m_iPropCharacterWidthJPFontAColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthJPFontAColumnEmulate34");
                m_iPropCharacterHeightJPFontAColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightJPFontAColumnEmulate34");

                m_iPropBaseLineDotsJPFontAColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsJPFontAColumnEmulate34");

                // Japanese font B column 34
                m_iPropCharacterWidthJPFontBColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthJPFontBColumnEmulate34");
                m_iPropCharacterHeightJPFontBColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightJPFontBColumnEmulate34");

                m_iPropBaseLineDotsJPFontBColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsJPFontBColumnEmulate34");

                // Japanese font C column 34
                m_iPropCharacterWidthJPFontCColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthJPFontCColumnEmulate34");
                m_iPropCharacterHeightJPFontCColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightJPFontCColumnEmulate34");

                m_iPropBaseLineDotsJPFontCColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsJPFontCColumnEmulate34");

                // Chinese(TC) font A column 34
                m_iPropCharacterWidthTCFontAColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthTCFontAColumnEmulate34");
                m_iPropCharacterHeightTCFontAColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightTCFontAColumnEmulate34");

                m_iPropBaseLineDotsTCFontAColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsTCFontAColumnEmulate34");

                // Chinese(TC) font B column 34
                m_iPropCharacterWidthTCFontBColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthTCFontBColumnEmulate34");
                m_iPropCharacterHeightTCFontBColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightTCFontBColumnEmulate34");

                m_iPropBaseLineDotsTCFontBColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsTCFontBColumnEmulate34");

                // Chinese(TC) font C column 34
                m_iPropCharacterWidthTCFontCColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthTCFontCColumnEmulate34");
                m_iPropCharacterHeightTCFontCColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightTCFontCColumnEmulate34");

                m_iPropBaseLineDotsTCFontCColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsTCFontCColumnEmulate34");

                // Chinese(SC) font A column 34
                m_iPropCharacterWidthSCFontAColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthSCFontAColumnEmulate34");
                m_iPropCharacterHeightSCFontAColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightSCFontAColumnEmulate34");

                m_iPropBaseLineDotsSCFontAColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsSCFontAColumnEmulate34");

                // Chinese(SC) font B column 34
                m_iPropCharacterWidthSCFontBColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthSCFontBColumnEmulate34");
                m_iPropCharacterHeightSCFontBColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightSCFontBColumnEmulate34");

                m_iPropBaseLineDotsSCFontBColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsSCFontBColumnEmulate34");

                // Chinese(SC) font C column 34
                m_iPropCharacterWidthSCFontCColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthSCFontCColumnEmulate34");
                m_iPropCharacterHeightSCFontCColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightSCFontCColumnEmulate34");

                m_iPropBaseLineDotsSCFontCColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsSCFontCColumnEmulate34");

                // Korean font A column 34
                m_iPropCharacterWidthKOFontAColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthKOFontAColumnEmulate34");
                m_iPropCharacterHeightKOFontAColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightKOFontAColumnEmulate34");

                m_iPropBaseLineDotsKOFontAColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsKOFontAColumnEmulate34");

                // Korean font B column 34
                m_iPropCharacterWidthKOFontBColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthKOFontBColumnEmulate34");
                m_iPropCharacterHeightKOFontBColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightKOFontBColumnEmulate34");

                m_iPropBaseLineDotsKOFontBColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsKOFontBColumnEmulate34");

                // Korean font C column 34
                m_iPropCharacterWidthKOFontCColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthKOFontCColumnEmulate34");
                m_iPropCharacterHeightKOFontCColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightKOFontCColumnEmulate34");

                m_iPropBaseLineDotsKOFontCColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsKOFontCColumnEmulate34");


                // Font A column 30
                m_iPropCharacterWidthANKFontAColumnEmulate30 = m_objEntry.GetIntValue("CharacterWidthANKFontAColumnEmulate30");
                m_iPropCharacterHeightANKFontAColumnEmulate30 = m_objEntry.GetIntValue("CharacterHeightANKFontAColumnEmulate30");

                m_iPropBaseLineDotsANKFontAColumnEmulate30 = m_objEntry.GetIntValue("BaseLineDotsANKFontAColumnEmulate30");

                // Font B column 30
                m_iPropCharacterWidthANKFontBColumnEmulate30 = m_objEntry.GetIntValue("CharacterWidthANKFontBColumnEmulate30");
                m_iPropCharacterHeightANKFontBColumnEmulate30 = m_objEntry.GetIntValue("CharacterHeightANKFontBColumnEmulate30");

                m_iPropBaseLineDotsANKFontBColumnEmulate30 = m_objEntry.GetIntValue("BaseLineDotsANKFontBColumnEmulate30");

                // Font C column 30
                m_iPropCharacterWidthANKFontCColumnEmulate30 = m_objEntry.GetIntValue("CharacterWidthANKFontCColumnEmulate30");
                m_iPropCharacterHeightANKFontCColumnEmulate30 = m_objEntry.GetIntValue("CharacterHeightANKFontCColumnEmulate30");

                m_iPropBaseLineDotsANKFontCColumnEmulate30 = m_objEntry.GetIntValue("BaseLineDotsANKFontCColumnEmulate30");

                // Japanese font A column 30
                m_iPropCharacterWidthJPFontAColumnEmulate30 = m_objEntry.GetIntValue("CharacterWidthJPFontAColumnEmulate30");
                m_iPropCharacterHeightJPFontAColumnEmulate30 = m_objEntry.GetIntValue("CharacterHeightJPFontAColumnEmulate30");

                m_iPropBaseLineDotsJPFontAColumnEmulate30 = m_objEntry.GetIntValue("BaseLineDotsJPFontAColumnEmulate30");

                // Japanese font B column 30
                m_iPropCharacterWidthJPFontBColumnEmulate30 = m_objEntry.GetIntValue("CharacterWidthJPFontBColumnEmulate30");
                m_iPropCharacterHeightJPFontBColumnEmulate30 = m_objEntry.GetIntValue("CharacterHeightJPFontBColumnEmulate30");

                m_iPropBaseLineDotsJPFontBColumnEmulate30 = m_objEntry.GetIntValue("BaseLineDotsJPFontBColumnEmulate30");

                // Japanese font C column 30
                m_iPropCharacterWidthJPFontCColumnEmulate30 = m_objEntry.GetIntValue("CharacterWidthJPFontCColumnEmulate30");
                m_iPropCharacterHeightJPFontCColumnEmulate30 = m_objEntry.GetIntValue("CharacterHeightJPFontCColumnEmulate30");

                m_iPropBaseLineDotsJPFontCColumnEmulate30 = m_objEntry.GetIntValue("BaseLineDotsJPFontCColumnEmulate30");

                // Chinese(TC) font A column 30
                m_iPropCharacterWidthTCFontAColumnEmulate30 = m_objEntry.GetIntValue("CharacterWidthTCFontAColumnEmulate30");
                m_iPropCharacterHeightTCFontAColumnEmulate30 = m_objEntry.GetIntValue("CharacterHeightTCFontAColumnEmulate30");

                m_iPropBaseLineDotsTCFontAColumnEmulate30 = m_objEntry.GetIntValue("BaseLineDotsTCFontAColumnEmulate30");

                // Chinese(TC) font B column 30
                m_iPropCharacterWidthTCFontBColumnEmulate30 = m_objEntry.GetIntValue("CharacterWidthTCFontBColumnEmulate30");
                m_iPropCharacterHeightTCFontBColumnEmulate30 = m_objEntry.GetIntValue("CharacterHeightTCFontBColumnEmulate30");

                m_iPropBaseLineDotsTCFontBColumnEmulate30 = m_objEntry.GetIntValue("BaseLineDotsTCFontBColumnEmulate30");

                // Chinese(TC) font C column 30
                m_iPropCharacterWidthTCFontCColumnEmulate30 = m_objEntry.GetIntValue("CharacterWidthTCFontCColumnEmulate30");
                m_iPropCharacterHeightTCFontCColumnEmulate30 = m_objEntry.GetIntValue("CharacterHeightTCFontCColumnEmulate30");

                m_iPropBaseLineDotsTCFontCColumnEmulate30 = m_objEntry.GetIntValue("BaseLineDotsTCFontCColumnEmulate30");

                // Chinese(SC) font A column 30
                m_iPropCharacterWidthSCFontAColumnEmulate30 = m_objEntry.GetIntValue("CharacterWidthSCFontAColumnEmulate30");
                m_iPropCharacterHeightSCFontAColumnEmulate30 = m_objEntry.GetIntValue("CharacterHeightSCFontAColumnEmulate30");

                m_iPropBaseLineDotsSCFontAColumnEmulate30 = m_objEntry.GetIntValue("BaseLineDotsSCFontAColumnEmulate30");

                // Chinese(SC) font B column 30
                m_iPropCharacterWidthSCFontBColumnEmulate30 = m_objEntry.GetIntValue("CharacterWidthSCFontBColumnEmulate30");
                m_iPropCharacterHeightSCFontBColumnEmulate30 = m_objEntry.GetIntValue("CharacterHeightSCFontBColumnEmulate30");

                m_iPropBaseLineDotsSCFontBColumnEmulate30 = m_objEntry.GetIntValue("BaseLineDotsSCFontBColumnEmulate30");

                // Chinese(SC) font C column 30
                m_iPropCharacterWidthSCFontCColumnEmulate30 = m_objEntry.GetIntValue("CharacterWidthSCFontCColumnEmulate30");
                m_iPropCharacterHeightSCFontCColumnEmulate30 = m_objEntry.GetIntValue("CharacterHeightSCFontCColumnEmulate30");

                m_iPropBaseLineDotsSCFontCColumnEmulate30 = m_objEntry.GetIntValue("BaseLineDotsSCFontCColumnEmulate30");

                // Korean font A column 30
                m_iPropCharacterWidthKOFontAColumnEmulate30 = m_objEntry.GetIntValue("CharacterWidthKOFontAColumnEmulate30");
                m_iPropCharacterHeightKOFontAColumnEmulate30 = m_objEntry.GetIntValue("CharacterHeightKOFontAColumnEmulate30");

                m_iPropBaseLineDotsKOFontAColumnEmulate30 = m_objEntry.GetIntValue("BaseLineDotsKOFontAColumnEmulate30");

                // Korean font B column 30
                m_iPropCharacterWidthKOFontBColumnEmulate30 = m_objEntry.GetIntValue("CharacterWidthKOFontBColumnEmulate30");
                m_iPropCharacterHeightKOFontBColumnEmulate30 = m_objEntry.GetIntValue("CharacterHeightKOFontBColumnEmulate30");

                m_iPropBaseLineDotsKOFontBColumnEmulate30 = m_objEntry.GetIntValue("BaseLineDotsKOFontBColumnEmulate30");

                // Korean font C column 30
                m_iPropCharacterWidthKOFontCColumnEmulate30 = m_objEntry.GetIntValue("CharacterWidthKOFontCColumnEmulate30");
                m_iPropCharacterHeightKOFontCColumnEmulate30 = m_objEntry.GetIntValue("CharacterHeightKOFontCColumnEmulate30");

                m_iPropBaseLineDotsKOFontCColumnEmulate30 = m_objEntry.GetIntValue("BaseLineDotsKOFontCColumnEmulate30");


            }
			catch ( Exception e )
			{
			    throw new PosControlException(e.Message, (ErrorCode)(-1), e);
			}
            
        }
        
        /// <summary>
		/// The initialize of the property related to the service.<br>
		/// </summary>
		protected override void InitializeServiceSetting()
		{
		    base.InitializeServiceSetting();

			try
			{
				// Get the paper size (get it in the character string)

				string strPropRecPaperSizeTmp = m_objEntry.GetStringValue("RecPaperSize");

				// Compare the paper size
                if(strPropRecPaperSizeTmp.Equals(m_strPropSetupPOSRecPaperSize58mm_ColumnEmulate) || strPropRecPaperSizeTmp.Equals(m_strPropSetupPOSRecPaperSize80mm_ColumnEmulate) || strPropRecPaperSizeTmp.Equals(m_strPropSetupPOSRecPaperSize80mm_ColumnEmulate30))
                {
                    m_bColumnEmulation = true;
                }
                else if(strPropRecPaperSizeTmp.Equals(m_strPropSetupPOSRecPaperSize58mm_ColumnEmulate36) || strPropRecPaperSizeTmp.Equals(m_strPropSetupPOSRecPaperSize80mm_ColumnEmulate36))
                {
                    m_bColumnEmulation36 = true;
                }
                else if(strPropRecPaperSizeTmp.Equals(m_strPropSetupPOSRecPaperSize58mm_ColumnEmulate34) || strPropRecPaperSizeTmp.Equals(m_strPropSetupPOSRecPaperSize80mm_ColumnEmulate34))
                {
                    m_bColumnEmulation34 = true;
                }
                else if(strPropRecPaperSizeTmp.Equals(m_strPropSetupPOSRecPaperSize58mm_ColumnEmulate30))
                {
                    m_bColumnEmulation30 = true;
                }
                else
                {
                    m_bColumnEmulation = false;
                    m_bColumnEmulation36 = false;
                    m_bColumnEmulation34 = false;
                    m_bColumnEmulation30 = false;
                }
				
                m_iXmlRecPaperSize = int.Parse( strPropRecPaperSizeTmp.Substring(0, 2) );
            }
			catch (Exception)
			{
                m_bColumnEmulation = false;
                m_bColumnEmulation36 = false;
                m_bColumnEmulation34 = false;
                m_bColumnEmulation30 = false;
			}
        }

        /// <summary>
		/// Update the device capability from the device information. <br>
		/// </summary>
		protected override void UpdateProperties()
		{
            //Already column 30 emulation specification
            if (!m_bColumnEmulation36 && !m_bColumnEmulation34 && !m_bColumnEmulation30)
            {
                base.UpdateProperties();
                return;
            }

            PrinterCommonProperties prop = m_objProperties; 

			// The station to use (receipt)
            int iStation = 0;		

            if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
            {
                this.UpdatePropertiesByExtentionFont();
                return;
            }
            // UTF-8/multi-font support changes ---------------------------------->
            if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) || m_objExFontHelper.IsExtendCodepageAvailable())
            {
                SetCharacterSetPropertiesByExtentionFont(64);
            }
            else
            {
                SetCharacterSetProperties(64);
            }
            // UTF-8/multi-font support changes <----------------------------------

			//Print paper height settings (paper settings)
            int iDeviceSetting = ((int)(this.m_objPrinterInit.GetDeviceSetting(iDeviceSettings.RECEIPT_COLUMN)));
			// Set the paper cut position ((Paper cut position setting) + (Current print position setting))
            int iPropPageModeMaxHeight = m_iPropPageModeMaxHeight;
			this.m_objCapStruct.SetMaxPageHeight(iPropPageModeMaxHeight , iStation);

            // Details (low-order byte) is "Paper settings"
            int iPageSize = (iDeviceSetting & 0xffff) / 100;

            int iPropPaparWidth80mm = this.m_iPropPaparWidth80mm;
            if ( iDeviceSetting == -1 || iDeviceSetting == int.MinValue )
            {
                iPageSize = m_iXmlRecPaperSize;
            }
            if (iPageSize == 0)
            {
                iPageSize = m_iXmlRecPaperSize;
            }

            if(m_bColumnEmulation36)
            {
                // Font provided
                switch ( iPageSize )
                {
                    case 58:
                        // 58mm
                        iPropPaparWidth80mm = this.m_iPropPaparWidth58mmColumnEmulate36;

                        if ( this.m_iXmlRecPaperSize != iPageSize )
                        {
                            // The font is reset because the font corresponding to 80mm was set 
                            // If column 30 emulation specification is not designated in this.m_aobjStationSetting[iArrayIndex].GetFontIndex()
                            this.m_aobjStationSetting[0].SetFontIndex( 1 );    // B for 58mm
                        }

                        if( this.m_aobjStationSetting[iStation].GetFontIndex() == 0 )
                        {
                            // For font A
                            prop.SetStnLineChars( m_iPropRecLineCharsA58mmColumnEmulate36 , iStation );                   
                        }
                        else if ( this.m_aobjStationSetting[iStation].GetFontIndex() == 2 )
                        {
                            // For font C
                            prop.SetStnLineChars( m_iPropRecLineCharsC58mmColumnEmulate36 , iStation );                   
                        }
                        else
                        {
                            // For font B
                            prop.SetStnLineChars( m_iPropRecLineCharsB58mmColumnEmulate36 , iStation );                   
                        }
                        
                        prop.SetStnLineCharsList(Array.ConvertAll<string, int> (this.m_strPropRecLineCharsList58mmColumnEmulate36.Split(','), int.Parse) , iStation);
                        prop.SetStnSidewaysMaxLines( m_iPropRecSidewaysMaxLines58mmColumnEmulate36 , iStation );
                        break;
                        
                    case 80:
                        // 80mm
                    default:
                        iPropPaparWidth80mm = this.m_iPropPaparWidth80mmColumnEmulate36;

                        if ( this.m_iXmlRecPaperSize != iPageSize )
                        {
                            // The font is reset because the font corresponding to 58mm was set 
                            // If column 30 emulation specification is not designated in this.m_aobjStationSetting[iArrayIndex].GetFontIndex()
                            this.m_aobjStationSetting[0].SetFontIndex( 0 );    // A for 80mm
                        }

                        if( this.m_aobjStationSetting[iStation].GetFontIndex() == 1 )
                        {
                            // For font B
                            prop.SetStnLineChars( m_iPropRecLineCharsB80mmColumnEmulate36 , iStation );                   
                        }
                        else if ( this.m_aobjStationSetting[iStation].GetFontIndex() == 2 )
                        {
                            // For font C
                            prop.SetStnLineChars( m_iPropRecLineCharsC80mmColumnEmulate36 , iStation );                   
                        }
                        else
                        {
                            // For font A
                            prop.SetStnLineChars( m_iPropRecLineCharsA80mmColumnEmulate36 , iStation );                   
                        }

                        prop.SetStnLineCharsList(Array.ConvertAll<string, int> (this.m_strPropRecLineCharsList80mmColumnEmulate36.Split(','), int.Parse) , iStation);
                        prop.SetStnSidewaysMaxLines( m_iPropRecSidewaysMaxLines80mmColumnEmulate36 , iStation );
                        break;
                }
            }
            else if(m_bColumnEmulation34)
            {
                // Font provided
                switch ( iPageSize )
                {
                    case 58:
                        // 58mm
                        iPropPaparWidth80mm = this.m_iPropPaparWidth58mmColumnEmulate34;

                        if ( this.m_iXmlRecPaperSize != iPageSize )
                        {
                            // The font is reset because the font corresponding to 80mm was set 
                            // If column 30 emulation specification is not designated in this.m_aobjStationSetting[iArrayIndex].GetFontIndex()
                            this.m_aobjStationSetting[0].SetFontIndex( 1 );    // B for 58mm
                        }

                        if( this.m_aobjStationSetting[iStation].GetFontIndex() == 0 )
                        {
                            // For font A
                            prop.SetStnLineChars( m_iPropRecLineCharsA58mmColumnEmulate34 , iStation );                   
                        }
                        else
                        {
                            // For font B
                            prop.SetStnLineChars( m_iPropRecLineCharsB58mmColumnEmulate34 , iStation );                   
                        }
                        
                        prop.SetStnLineCharsList(Array.ConvertAll<string, int> (this.m_strPropRecLineCharsList58mmColumnEmulate34.Split(','), int.Parse) , iStation);
                        prop.SetStnSidewaysMaxLines( m_iPropRecSidewaysMaxLines58mmColumnEmulate34 , iStation );
                        break;
                        
                    case 80:
                        // 80mm
                    default:
                        iPropPaparWidth80mm = this.m_iPropPaparWidth80mmColumnEmulate34;

                        if ( this.m_iXmlRecPaperSize != iPageSize )
                        {
                            // The font is reset because the font corresponding to 58mm was set 
                            // If column 30 emulation specification is not designated in this.m_aobjStationSetting[iArrayIndex].GetFontIndex()
                            this.m_aobjStationSetting[0].SetFontIndex( 0 );    // A for 80mm
                        }

                        if( this.m_aobjStationSetting[iStation].GetFontIndex() == 1 )
                        {
                            // For font B
                            prop.SetStnLineChars( m_iPropRecLineCharsB80mmColumnEmulate34 , iStation );                   
                        }
                        else
                        {
                            // For font A
                            prop.SetStnLineChars( m_iPropRecLineCharsA80mmColumnEmulate34 , iStation );                   
                        }

                        prop.SetStnLineCharsList(Array.ConvertAll<string, int> (this.m_strPropRecLineCharsList80mmColumnEmulate34.Split(','), int.Parse) , iStation);
                        prop.SetStnSidewaysMaxLines( m_iPropRecSidewaysMaxLines80mmColumnEmulate34 , iStation );
                        break;
                }
            }
            else if(m_bColumnEmulation30)
            {   
                // Original
                switch ( iPageSize )
                {
                    case 58:
                        // 58mm
                        iPropPaparWidth80mm = this.m_iPropPaparWidth58mmColumnEmulate30;

                        if ( this.m_iXmlRecPaperSize != iPageSize )
                        {
                            // The font is reset because the font corresponding to 80mm was set 
                            // If column 30 emulation specification is not designated in this.m_aobjStationSetting[iArrayIndex].GetFontIndex()
                            this.m_aobjStationSetting[0].SetFontIndex( 1 );    // B for 58mm
                        }

                        if( this.m_aobjStationSetting[iStation].GetFontIndex() == 0 )
                        {
                            // For font A
                            prop.SetStnLineChars( m_iPropRecLineCharsA58mmColumnEmulate30 , iStation );                   
                        }
                        else if ( this.m_aobjStationSetting[iStation].GetFontIndex() == 2 )
                        {
                            // For font C
                            prop.SetStnLineChars( m_iPropRecLineCharsC58mmColumnEmulate30 , iStation );                   
                        }
                        else
                        {
                            // For font B
                            prop.SetStnLineChars( m_iPropRecLineCharsB58mmColumnEmulate30 , iStation );                   
                        }
                        
                        prop.SetStnLineCharsList(Array.ConvertAll<string, int> (this.m_strPropRecLineCharsList58mmColumnEmulate30.Split(','), int.Parse) , iStation);
                        prop.SetStnSidewaysMaxLines( m_iPropRecSidewaysMaxLines58mmColumnEmulate30 , iStation );
                        break;
                        
                    case 80:
                        // 80mm
                    default:    
                        iPropPaparWidth80mm = this.m_iPropPaparWidth80mm_ColumnEmulate;

                        if ( this.m_iXmlRecPaperSize != iPageSize )
                        {
                            // The font is reset because the font corresponding to 58mm was set 
                            // If column 30 emulation specification is not designated in this.m_aobjStationSetting[iArrayIndex].GetFontIndex()
                            this.m_aobjStationSetting[0].SetFontIndex( 0 );    // A for 80mm
                        }

                        if( this.m_aobjStationSetting[iStation].GetFontIndex() == 1 )
                        {
                            // For font B
                            prop.SetStnLineChars( m_iPropRecLineCharsB80mm_ColumnEmulate , iStation );                   
                        }
                        else if ( this.m_aobjStationSetting[iStation].GetFontIndex() == 2 )
                        {
                            // For font C
                            prop.SetStnLineChars( m_iPropRecLineCharsC80mm_ColumnEmulate , iStation );                   
                        }
                        else
                        {
                            // For font A
                            prop.SetStnLineChars( m_iPropRecLineCharsA80mm_ColumnEmulate , iStation );                   
                        }

                        prop.SetStnLineCharsList(Array.ConvertAll<string, int> (this.m_strPropRecLineCharsList80mm_ColumnEmulate.Split(','), int.Parse) , iStation);
                        prop.SetStnSidewaysMaxLines( m_iPropRecSidewaysMaxLines80mm_ColumnEmulate , iStation );
                        break;
                }   
            }

			// Set the printable area width (in (0.1mm))
			prop.SetStnLineWidth( iPropPaparWidth80mm , iStation );

            // Printing area of the page mode setting
            prop.SetPageModeArea( new Size( iPropPaparWidth80mm, iPropPageModeMaxHeight ) , iStation );

			//Column specification processing
			this.UpdateSidewaysMaxLines(iStation);
			this.UpdateSidewaysMaxChars(iStation);

            // Independent setting
            long lIndependentFlag = 1280L;
            
            m_objPrinterSetting.SetIndependentProperties(lIndependentFlag);

            //SetupPrinterSetting
            m_objPrinterSetting.SetBuffer( false );
            m_objPrinterSetting.SetFontTypeface( 0 );
            m_objPrinterSetting.SetFontTypefaceName( "" );
            m_objPrinterSetting.SetIncludeEscSequence( 0 );
            m_objPrinterSetting.SetStation( iStation );
            this.m_objDeviceSetting = (BasePrinterSetting)this.m_objPrinterSetting.Clone();
            
            //Update the setting value
            m_objDeviceSetting.UpdateProperties(null);


            try
            {
                this.SetLineChars( 0 , prop.GetStnLineChars(iStation) );
            }
            catch ( Exception )
            {
            }

            UpdateRecLinesToPaperCut();

        }//UpdateProperties()

        /// <summary>
		/// Initialize the character used by the receipt print. <br>
		/// (Command setting processing)<br>
        /// Also make some additions and corrections to the character width, height, and baseline.<br>
		/// </summary>
		protected override void InitializeRecUsingCommand()
		{
            //Already column 30 emulation specification
            if (!m_bColumnEmulation36 && !m_bColumnEmulation34 && !m_bColumnEmulation30)
            {
                base.InitializeRecUsingCommand();
                return;
            }

			int iStation   = 0;		// The station to use (receipt)
			
			//----------------
			//Set the status in the receipt station
			//----------------

			//
			// Common part
			// 
			this.m_objCapStruct.SetDefaultCharHeight( m_iPropCharacterHeightANKFontB , iStation );				//Default character height
			this.m_objCapStruct.SetDefaultCharWidth( m_iPropCharacterWidthANKFontB , iStation );					//Default character width
			this.m_objCapStruct.SetCapAlignment ( m_bPropCapAlignment , iStation );								//Printer try to align
			this.m_objCapStruct.SetBaseLineDots( m_iPropBaseLineDotsANKFontB , iStation );							//Baseline output position
			this.m_objCapStruct.SetCapLeftMargin( m_bPropCapLeftMargin , iStation );								//Printer try to align margin
			this.m_objCapStruct.SetCapReverseVideo( m_bPropCapReverseVideo , iStation );							//Set printer to black/white reverse
			this.m_objCapStruct.SetCapShading ( m_bPropCapShading , iStation );									//Printer attempts to print shaded character
			this.m_objCapStruct.SetCutterType( this.m_iPropSupportSupportCutterFunction , iStation );							//Set to receipt cutter
			this.m_objCapStruct.SetDistanceHeadToCutter ( this.m_iPropDistanceHeadToCutter , iStation );				//Distance from print head to cutter
			
			this.m_objCapStruct.SetDistanceStampToCutter( 0 , iStation );				//Distance from the stamp to the cutter
			this.m_objCapStruct.SetFixedKanjiFont ( 0 , iStation );				//Set to Kanji mode to xxx mode to fix the font switch

			this.m_objCapStruct.SetHeadType ( 3 , iStation );					//Head type
			this.m_objCapStruct.SetKanjiFontNumber ( 1 , iStation );					//Set the font number for the Kanji
			this.m_objCapStruct.SetLineSpacingMax ( 255 , iStation );					//Set the maximum line spacing in dot
			this.m_objCapStruct.SetLineSpacingMin ( 1 , iStation );					//Set the minimum line spacing in dot
			this.m_objCapStruct.SetMaxTimesFontHeight ( 8 , iStation );				//Set the maximum multiple times character height in dot
			this.m_objCapStruct.SetMaxTimesFontWidth ( 8 , iStation );				//Set the maximum multiple times character width in dot
			this.m_objCapStruct.SetPrintDpiX ( this.m_iPropPrintDpiX , iStation );				//Set the X direction resolution print density dpi
			this.m_objCapStruct.SetPrintDpiY ( this.m_iPropPrintDpiY , iStation );				//Set the Y direction resolution print density dpi
			this.m_objCapStruct.SetReverseFeedMax ( 0 , iStation );				//Set the maximum reverse feed amount in dot
			this.m_objCapStruct.SetStationPresent ( true , iStation );				//Exist the printer receipt station
			this.m_objCapStruct.SetUnderLineThicknessMax ( 2 , iStation );				//Set the underline thickness in number of dots
			this.m_objCapStruct.SetARPInstall ( 1 , iStation );					//Set to operate under level 2 (pedestal and detachable cassette at the same time)
			this.m_objCapStruct.SetStrikeThrough ( true, iStation );

            int iPropPageModeMaxHeight = this.m_iPropPageModeMaxHeight;
			this.m_objCapStruct.SetMaxPageHeight( iPropPageModeMaxHeight , iStation );
			
			//
			// Note: Needed because making up the whole command to carry out the printing process by the print criteria
			// 
            #region Setting each font
            // ANK fonts A,B,C and Japanese fonts A,B,C
            if (!m_bPropSupportUTF8)
            {
                if(m_bColumnEmulation36)
                {
                    // Font provided column 36
                    //
			        CharacterInformationStruct chrInfoA = new CharacterInformationStruct();
			        chrInfoA.SetFontType(0);
			        chrInfoA.SetWidth( m_iPropCharacterWidthANKFontAColumnEmulate36 );
			        chrInfoA.SetHeight( m_iPropCharacterHeightANKFontAColumnEmulate36 );
			        chrInfoA.SetUnit(0);
			
			        CharacterInformationStruct chrInfoB = (CharacterInformationStruct)chrInfoA.Clone();
			        chrInfoB.SetFontType(1);
			        chrInfoB.SetWidth( m_iPropCharacterWidthANKFontBColumnEmulate36 );
			        chrInfoB.SetHeight( m_iPropCharacterHeightANKFontBColumnEmulate36 );
			        chrInfoB.SetUnit(0);

			        CharacterInformationStruct chrInfoC = (CharacterInformationStruct)chrInfoA.Clone();
			        chrInfoC.SetFontType(2);
			        chrInfoC.SetWidth( m_iPropCharacterWidthANKFontCColumnEmulate36 );
			        chrInfoC.SetHeight( m_iPropCharacterHeightANKFontCColumnEmulate36 );
			        chrInfoC.SetUnit(0);
			
			        // Set the attribute according to the property			
			        if ( m_iXmlTwoByteCharacter != 0 )
			        {
				        if(  m_iXmlTwoByteCharacter == 1)
				        {
					        // Shift_JIS
					        this.m_objCapStruct.SetKanjiFontNumber ( 2, iStation );
					        chrInfoA.SetKanjiWidth( m_iPropCharacterWidthJPFontAColumnEmulate36 );
					        chrInfoA.SetKanjiHeight( m_iPropCharacterHeightJPFontAColumnEmulate36 );
					        chrInfoA.SetKanjiUnit(0);
					
					        chrInfoB.SetKanjiWidth( m_iPropCharacterWidthJPFontBColumnEmulate36 );
					        chrInfoB.SetKanjiHeight( m_iPropCharacterHeightJPFontBColumnEmulate36 );
					        chrInfoB.SetKanjiUnit(0);

					        chrInfoC.SetKanjiWidth( m_iPropCharacterWidthJPFontCColumnEmulate36 );
					        chrInfoC.SetKanjiHeight( m_iPropCharacterHeightJPFontCColumnEmulate36 );
					        chrInfoC.SetKanjiUnit(0);
				        }
				        else if(  m_iXmlTwoByteCharacter == 3)
				        {
					        // BIG-5/BIG-5 HKSCS
					        this.m_objCapStruct.SetKanjiFontNumber ( 1 , iStation );
					        chrInfoA.SetKanjiWidth( m_iPropCharacterWidthTCFontAColumnEmulate36 );
					        chrInfoA.SetKanjiHeight( m_iPropCharacterHeightTCFontAColumnEmulate36 );
					        chrInfoA.SetKanjiUnit(0);
					
					        chrInfoB.SetKanjiWidth( m_iPropCharacterWidthTCFontBColumnEmulate36 );
					        chrInfoB.SetKanjiHeight( m_iPropCharacterHeightTCFontBColumnEmulate36);
					        chrInfoB.SetKanjiUnit(0);

					        chrInfoC.SetKanjiWidth( m_iPropCharacterWidthTCFontCColumnEmulate36 );
					        chrInfoC.SetKanjiHeight( m_iPropCharacterHeightTCFontCColumnEmulate36);
					        chrInfoC.SetKanjiUnit(0);
				        }
				        else if(  m_iXmlTwoByteCharacter == 4)
				        {
					        // GB18030
					        this.m_objCapStruct.SetKanjiFontNumber ( 1 , iStation );
					        chrInfoA.SetKanjiWidth( m_iPropCharacterWidthSCFontAColumnEmulate36 );
					        chrInfoA.SetKanjiHeight( m_iPropCharacterHeightSCFontAColumnEmulate36 );
					        chrInfoA.SetKanjiUnit(0);
					
					        chrInfoB.SetKanjiWidth( m_iPropCharacterWidthSCFontBColumnEmulate36 );
					        chrInfoB.SetKanjiHeight( m_iPropCharacterHeightSCFontBColumnEmulate36 );
					        chrInfoB.SetKanjiUnit(0);

					        chrInfoC.SetKanjiWidth( m_iPropCharacterWidthSCFontCColumnEmulate36 );
					        chrInfoC.SetKanjiHeight( m_iPropCharacterHeightSCFontCColumnEmulate36);
					        chrInfoC.SetKanjiUnit(0);
				        }
			        }



			        // Specify the font structure variable 
			        this.m_objCapStruct.SetFontInfo( chrInfoA , 0 , iStation );		//A
			        this.m_objCapStruct.SetFontInfo( chrInfoB , 1 , iStation );		//B
			        this.m_objCapStruct.SetFontInfo( chrInfoC , 2 , iStation );		//C
                }
                else if(m_bColumnEmulation34)
                {
                    // Font provided column 34
                    //
			        CharacterInformationStruct chrInfoA = new CharacterInformationStruct();
			        chrInfoA.SetFontType(0);
			        chrInfoA.SetWidth(m_iPropCharacterWidthANKFontAColumnEmulate34);
			        chrInfoA.SetHeight(m_iPropCharacterHeightANKFontAColumnEmulate34);
			        chrInfoA.SetUnit(0);
			
			        CharacterInformationStruct chrInfoB = (CharacterInformationStruct)chrInfoA.Clone();
			        chrInfoB.SetFontType(1);
			        chrInfoB.SetWidth(m_iPropCharacterWidthANKFontBColumnEmulate34);
			        chrInfoB.SetHeight(m_iPropCharacterHeightANKFontBColumnEmulate34);
			        chrInfoB.SetUnit(0);

			        // Set the attribute according to the property			
			        if ( m_iXmlTwoByteCharacter != 0 )
			        {
				        if( m_iXmlTwoByteCharacter == 1)
				        {
					        // Shift_JIS
					        this.m_objCapStruct.SetKanjiFontNumber ( 2, iStation );
					        chrInfoA.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate34);
					        chrInfoA.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate34);
					        chrInfoA.SetKanjiUnit(0);
					
					        chrInfoB.SetKanjiWidth(m_iPropCharacterWidthJPFontBColumnEmulate34);
					        chrInfoB.SetKanjiHeight(m_iPropCharacterHeightJPFontBColumnEmulate34);
					        chrInfoB.SetKanjiUnit(0);
				        }
				        else if( m_iXmlTwoByteCharacter == 3)
				        {
					        // BIG-5/BIG-5 HKSCS
					        this.m_objCapStruct.SetKanjiFontNumber ( 1 , iStation );
					        chrInfoA.SetKanjiWidth(m_iPropCharacterWidthTCFontAColumnEmulate34);
					        chrInfoA.SetKanjiHeight(m_iPropCharacterHeightTCFontAColumnEmulate34);
					        chrInfoA.SetKanjiUnit(0);
					
					        chrInfoB.SetKanjiWidth(m_iPropCharacterWidthTCFontBColumnEmulate34);
					        chrInfoB.SetKanjiHeight(m_iPropCharacterHeightTCFontBColumnEmulate34);
					        chrInfoB.SetKanjiUnit(0);
				        }
				        else if( m_iXmlTwoByteCharacter == 4)
				        {
					        // GB18030
					        this.m_objCapStruct.SetKanjiFontNumber ( 1 , iStation );
					        chrInfoA.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate34);
					        chrInfoA.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate34);
					        chrInfoA.SetKanjiUnit(0);
					
					        chrInfoB.SetKanjiWidth(m_iPropCharacterWidthSCFontBColumnEmulate34);
					        chrInfoB.SetKanjiHeight(m_iPropCharacterHeightSCFontBColumnEmulate34);
					        chrInfoB.SetKanjiUnit(0);
				        }
			        }

			        // Specify the font structure variable 
			        this.m_objCapStruct.SetFontInfo( chrInfoA , 0 , iStation );		//A
			        this.m_objCapStruct.SetFontInfo( chrInfoB , 1 , iStation );		//B
                }
                else if(m_bColumnEmulation30)
                {
                    // Original column 30
                    //
			        CharacterInformationStruct chrInfoA = new CharacterInformationStruct();
			        chrInfoA.SetFontType(0);
			        chrInfoA.SetWidth(m_iPropCharacterWidthANKFontAColumnEmulate30);
			        chrInfoA.SetHeight(m_iPropCharacterHeightANKFontAColumnEmulate30);
			        chrInfoA.SetUnit(0);
			
			        CharacterInformationStruct chrInfoB = (CharacterInformationStruct)chrInfoA.Clone();
			        chrInfoB.SetFontType(1);
			        chrInfoB.SetWidth(m_iPropCharacterWidthANKFontBColumnEmulate30);
			        chrInfoB.SetHeight(m_iPropCharacterHeightANKFontBColumnEmulate30);
			        chrInfoB.SetUnit(0);

			        CharacterInformationStruct chrInfoC = (CharacterInformationStruct)chrInfoA.Clone();
			        chrInfoC.SetFontType(2);
			        chrInfoC.SetWidth(m_iPropCharacterWidthANKFontCColumnEmulate30);
			        chrInfoC.SetHeight(m_iPropCharacterHeightANKFontCColumnEmulate30);
			        chrInfoC.SetUnit(0);
			
			        // Set the attribute according to the property			
			        if ( m_iXmlTwoByteCharacter != 0 )
			        {
				        if( m_iXmlTwoByteCharacter == 1)
				        {
					        // Shift_JIS
					        this.m_objCapStruct.SetKanjiFontNumber ( 2, iStation );
					        chrInfoA.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate30);
					        chrInfoA.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate30);
					        chrInfoA.SetKanjiUnit(0);
					
					        chrInfoB.SetKanjiWidth(m_iPropCharacterWidthJPFontBColumnEmulate30);
					        chrInfoB.SetKanjiHeight(m_iPropCharacterHeightJPFontBColumnEmulate30);
					        chrInfoB.SetKanjiUnit(0);
				        }
				        else if( m_iXmlTwoByteCharacter == 3)
				        {
					        // BIG-5/BIG-5 HKSCS
					        this.m_objCapStruct.SetKanjiFontNumber ( 1 , iStation );
					        chrInfoA.SetKanjiWidth(m_iPropCharacterWidthTCFontAColumnEmulate30);
					        chrInfoA.SetKanjiHeight(m_iPropCharacterHeightTCFontAColumnEmulate30);
					        chrInfoA.SetKanjiUnit(0);
					
					        chrInfoB.SetKanjiWidth(m_iPropCharacterWidthTCFontBColumnEmulate30);
					        chrInfoB.SetKanjiHeight(m_iPropCharacterHeightTCFontBColumnEmulate30);
					        chrInfoB.SetKanjiUnit(0);
				        }
				        else if( m_iXmlTwoByteCharacter == 4)
				        {
					        // GB18030
					        this.m_objCapStruct.SetKanjiFontNumber ( 1 , iStation );
					        chrInfoA.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate30);
					        chrInfoA.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate30);
					        chrInfoA.SetKanjiUnit(0);
					
					        chrInfoB.SetKanjiWidth(m_iPropCharacterWidthSCFontBColumnEmulate30);
					        chrInfoB.SetKanjiHeight(m_iPropCharacterHeightSCFontBColumnEmulate30);
					        chrInfoB.SetKanjiUnit(0);
				        }
			        }

			        // Specify the font structure variable 
			        this.m_objCapStruct.SetFontInfo( chrInfoA , 0 , iStation );		//A
			        this.m_objCapStruct.SetFontInfo( chrInfoB , 1 , iStation );		//B
                }
            }
            else
            {
                if(m_bColumnEmulation36)
                {
                    // Font provided column 36
                    //
			        CharacterInformationStruct chrInfoA = new CharacterInformationStruct();
			        chrInfoA.SetFontType(0);
			        chrInfoA.SetWidth(m_iPropCharacterWidthANKFontAColumnEmulate36);
			        chrInfoA.SetHeight(m_iPropCharacterHeightANKFontAColumnEmulate36);
			        chrInfoA.SetUnit(0);
                    chrInfoA.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate36);
                    chrInfoA.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate36);
                    chrInfoA.SetKanjiUnit(0);

			        CharacterInformationStruct chrInfoB = (CharacterInformationStruct)chrInfoA.Clone();
			        chrInfoB.SetFontType(1);
			        chrInfoB.SetWidth(m_iPropCharacterWidthANKFontBColumnEmulate36);
			        chrInfoB.SetHeight(m_iPropCharacterHeightANKFontBColumnEmulate36);
			        chrInfoB.SetUnit(0);
			        chrInfoB.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate36);
			        chrInfoB.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate36);
			        chrInfoB.SetKanjiUnit(0);

			        CharacterInformationStruct chrInfoC = (CharacterInformationStruct)chrInfoA.Clone();
			        chrInfoC.SetFontType(2);
			        chrInfoC.SetWidth(m_iPropCharacterWidthANKFontCColumnEmulate36);
			        chrInfoC.SetHeight(m_iPropCharacterHeightANKFontCColumnEmulate36);
			        chrInfoC.SetUnit(0);
			
			        // Set the attribute according to the property			
			        if ( m_iXmlDefaultCodePage == 932)
			        {
                        this.m_objCapStruct.SetKanjiFontNumber(2, iStation);
                        chrInfoA.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate36);
                        chrInfoA.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate36);
                        chrInfoA.SetKanjiUnit(0);

                        chrInfoB.SetKanjiWidth(m_iPropCharacterWidthJPFontBColumnEmulate36);
                        chrInfoB.SetKanjiHeight(m_iPropCharacterHeightJPFontBColumnEmulate36);
                        chrInfoB.SetKanjiUnit(0);

                        chrInfoC.SetKanjiWidth(m_iPropCharacterWidthJPFontCColumnEmulate36);
                        chrInfoC.SetKanjiHeight(m_iPropCharacterHeightJPFontCColumnEmulate36);
                        chrInfoC.SetKanjiUnit(0);
			        }
			        else if ( m_iXmlDefaultCodePage == 949 )
			        {
                        this.m_objCapStruct.SetKanjiFontNumber(2, iStation);
                        chrInfoA.SetKanjiWidth(m_iPropCharacterWidthKOFontAColumnEmulate36);
                        chrInfoA.SetKanjiHeight(m_iPropCharacterHeightKOFontAColumnEmulate36);
                        chrInfoA.SetKanjiUnit(0);

                        chrInfoB.SetKanjiWidth(m_iPropCharacterWidthKOFontBColumnEmulate36);
                        chrInfoB.SetKanjiHeight(m_iPropCharacterHeightKOFontBColumnEmulate36);
                        chrInfoB.SetKanjiUnit(0);

                        chrInfoC.SetKanjiWidth(m_iPropCharacterWidthKOFontBColumnEmulate36);
                        chrInfoC.SetKanjiHeight(m_iPropCharacterHeightKOFontBColumnEmulate36);
                        chrInfoC.SetKanjiUnit(0);
			        }
                    else
                    {
                        this.m_objCapStruct.SetKanjiFontNumber(1, iStation);
                        chrInfoA.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate36);
                        chrInfoA.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate36);
                        chrInfoA.SetKanjiUnit(0);

                        chrInfoB.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate36);
                        chrInfoB.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate36);
                        chrInfoB.SetKanjiUnit(0);

                        chrInfoC.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate36);
                        chrInfoC.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate36);
                        chrInfoC.SetKanjiUnit(0);
			        }

			        // Specify the font structure variable 
			        this.m_objCapStruct.SetFontInfo( chrInfoA , 0 , iStation );		//A
			        this.m_objCapStruct.SetFontInfo( chrInfoB , 1 , iStation );		//B
			        this.m_objCapStruct.SetFontInfo( chrInfoC , 2 , iStation );		//C
                }
                else if(m_bColumnEmulation34)
                {
                    // Font provided column 34
                    //
			        CharacterInformationStruct chrInfoA = new CharacterInformationStruct();
			        chrInfoA.SetFontType(0);
			        chrInfoA.SetWidth(m_iPropCharacterWidthANKFontAColumnEmulate34);
			        chrInfoA.SetHeight(m_iPropCharacterHeightANKFontAColumnEmulate34);
			        chrInfoA.SetUnit(0);
                    chrInfoA.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate34);
                    chrInfoA.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate34);
                    chrInfoA.SetKanjiUnit(0);

			        CharacterInformationStruct chrInfoB = (CharacterInformationStruct)chrInfoA.Clone();
			        chrInfoB.SetFontType(1);
			        chrInfoB.SetWidth(m_iPropCharacterWidthANKFontBColumnEmulate34);
			        chrInfoB.SetHeight(m_iPropCharacterHeightANKFontBColumnEmulate34);
			        chrInfoB.SetUnit(0);
			        chrInfoB.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate34);
			        chrInfoB.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate34);
			        chrInfoB.SetKanjiUnit(0);
			
			        // Set the attribute according to the property			
			        if ( m_iXmlDefaultCodePage == 932)
			        {
                        this.m_objCapStruct.SetKanjiFontNumber(2, iStation);
                        chrInfoA.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate34);
                        chrInfoA.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate34);
                        chrInfoA.SetKanjiUnit(0);

                        chrInfoB.SetKanjiWidth(m_iPropCharacterWidthJPFontBColumnEmulate34);
                        chrInfoB.SetKanjiHeight(m_iPropCharacterHeightJPFontBColumnEmulate34);
                        chrInfoB.SetKanjiUnit(0);
			        }
			        else if ( m_iXmlDefaultCodePage == 949 )
			        {
                        this.m_objCapStruct.SetKanjiFontNumber(2, iStation);
                        chrInfoA.SetKanjiWidth(m_iPropCharacterWidthKOFontAColumnEmulate34);
                        chrInfoA.SetKanjiHeight(m_iPropCharacterHeightKOFontAColumnEmulate34);
                        chrInfoA.SetKanjiUnit(0);

                        chrInfoB.SetKanjiWidth(m_iPropCharacterWidthKOFontBColumnEmulate34);
                        chrInfoB.SetKanjiHeight(m_iPropCharacterHeightKOFontBColumnEmulate34);
                        chrInfoB.SetKanjiUnit(0);
			        }
                    else
                    {
                        this.m_objCapStruct.SetKanjiFontNumber(1, iStation);
                        chrInfoA.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate34);
                        chrInfoA.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate34);
                        chrInfoA.SetKanjiUnit(0);

                        chrInfoB.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate34);
                        chrInfoB.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate34);
                        chrInfoB.SetKanjiUnit(0);
                    }

			        // Specify the font structure variable 
			        this.m_objCapStruct.SetFontInfo( chrInfoA , 0 , iStation );		//A
			        this.m_objCapStruct.SetFontInfo( chrInfoB , 1 , iStation );		//B
                }
                else if(m_bColumnEmulation30)
                {
                    // Original column 30
                    //
			        CharacterInformationStruct chrInfoA = new CharacterInformationStruct();
			        chrInfoA.SetFontType(0);
			        chrInfoA.SetWidth(m_iPropCharacterWidthANKFontAColumnEmulate30);
			        chrInfoA.SetHeight(m_iPropCharacterHeightANKFontAColumnEmulate30);
			        chrInfoA.SetUnit(0);
                    chrInfoA.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate30);
                    chrInfoA.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate30);
                    chrInfoA.SetKanjiUnit(0);

			        CharacterInformationStruct chrInfoB = (CharacterInformationStruct)chrInfoA.Clone();
			        chrInfoB.SetFontType(1);
			        chrInfoB.SetWidth(m_iPropCharacterWidthANKFontBColumnEmulate30);
			        chrInfoB.SetHeight(m_iPropCharacterHeightANKFontBColumnEmulate30);
			        chrInfoB.SetUnit(0);
			        chrInfoB.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate30);
			        chrInfoB.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate30);
			        chrInfoB.SetKanjiUnit(0);

			        CharacterInformationStruct chrInfoC = (CharacterInformationStruct)chrInfoA.Clone();
			        chrInfoC.SetFontType(2);
			        chrInfoC.SetWidth(m_iPropCharacterWidthANKFontCColumnEmulate30);
			        chrInfoC.SetHeight(m_iPropCharacterHeightANKFontCColumnEmulate30);
			        chrInfoC.SetUnit(0);
			        chrInfoC.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate30);
			        chrInfoC.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate30);
			        chrInfoC.SetKanjiUnit(0);
			
			        // Set the attribute according to the property			
			        if ( m_iXmlDefaultCodePage == 932)
			        {
                        this.m_objCapStruct.SetKanjiFontNumber(2, iStation);
                        chrInfoA.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate30);
                        chrInfoA.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate30);
                        chrInfoA.SetKanjiUnit(0);

                        chrInfoB.SetKanjiWidth(m_iPropCharacterWidthJPFontBColumnEmulate30);
                        chrInfoB.SetKanjiHeight(m_iPropCharacterHeightJPFontBColumnEmulate30);
                        chrInfoB.SetKanjiUnit(0);

                        chrInfoC.SetKanjiWidth(m_iPropCharacterWidthJPFontCColumnEmulate30);
                        chrInfoC.SetKanjiHeight(m_iPropCharacterHeightJPFontCColumnEmulate30);
                        chrInfoC.SetKanjiUnit(0);
			        }
			        else if ( m_iXmlDefaultCodePage == 949 )
			        {
                        this.m_objCapStruct.SetKanjiFontNumber(2, iStation);
                        chrInfoA.SetKanjiWidth(m_iPropCharacterWidthKOFontAColumnEmulate30);
                        chrInfoA.SetKanjiHeight(m_iPropCharacterHeightKOFontAColumnEmulate30);
                        chrInfoA.SetKanjiUnit(0);

                        chrInfoB.SetKanjiWidth(m_iPropCharacterWidthKOFontBColumnEmulate30);
                        chrInfoB.SetKanjiHeight(m_iPropCharacterHeightKOFontBColumnEmulate30);
                        chrInfoB.SetKanjiUnit(0);

                        chrInfoC.SetKanjiWidth(m_iPropCharacterWidthKOFontCColumnEmulate30);
                        chrInfoC.SetKanjiHeight(m_iPropCharacterHeightKOFontCColumnEmulate30);
                        chrInfoC.SetKanjiUnit(0);
			        }
                    else
                    {
                        this.m_objCapStruct.SetKanjiFontNumber(1, iStation);
                        chrInfoA.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate30);
                        chrInfoA.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate30);
                        chrInfoA.SetKanjiUnit(0);

                        chrInfoB.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate30);
                        chrInfoB.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate30);
                        chrInfoB.SetKanjiUnit(0);

                        chrInfoC.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate30);
                        chrInfoC.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate30);
                        chrInfoC.SetKanjiUnit(0);
			        }

			        // Specify the font structure variable 
			        this.m_objCapStruct.SetFontInfo( chrInfoA , 0 , iStation );		//A
			        this.m_objCapStruct.SetFontInfo( chrInfoB , 1 , iStation );		//B
			        this.m_objCapStruct.SetFontInfo( chrInfoC , 2 , iStation );		//C
                }
            }
            
            if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStation))
            {
                m_objCapStruct = m_objExFontHelper.UpdateCapabilityStruct(m_objCapStruct);
            }
            this.m_aobjCommandSetter[iStation].SetDeviceCapability(this.m_objCapStruct);

            #endregion


            try
            {
                //Set the command used
                this.m_aobjCommandSetter[iStation].SetCommandAlignment( "\u001Ba" );					//Alignment
                this.m_aobjCommandSetter[iStation].SetCommandBold( "\u001BE" );						//emphasize
                this.m_aobjCommandSetter[iStation].SetCommandClearData( "" );						//Clear output
                this.m_aobjCommandSetter[iStation].SetCommandClearError( "" );						//Clear error
                this.m_aobjCommandSetter[iStation].SetCommandCodepage( "\u001Bt" );					//Specify the codepage
                if ( this.m_bXmlTwoColor )
                {
                    this.m_aobjCommandSetter[iStation].SetCommandColor( "\u001D(N\u0002\u00000" );              //Color printing (Only for Japan.) If unsupported, leave blank
                }
                else
                {
                    this.m_aobjCommandSetter[iStation].SetCommandColor( "" );                            //Color printing (Only for Japan.) If unsupported, leave blank
                }
                this.m_aobjCommandSetter[iStation].SetCommandCutter( "\u001D(V\u0002\u00000" );				//Cutter "Feed paper cut"
                this.m_aobjCommandSetter[iStation].SetCommandCutterFuncB( "\u001D(V\u0003\u00001" );			//Paper cut (cut mode)		
                this.m_aobjCommandSetter[iStation].SetReservedCutCommand( "\u001D(V\u0003\u00003" );			//Paper cut (feed + cut mode)
                this.m_aobjCommandSetter[iStation].SetCommandFont( "\u001BM" );						//Font change (16-dot-font)
                this.m_aobjCommandSetter[iStation].SetCommandFontSize( "\u001D!" );					//Font size
                this.m_aobjCommandSetter[iStation].SetCommandFontType( "\u001BM" );					//Character type change (16-dot-font
                this.m_aobjCommandSetter[iStation].SetCommandGetMaintenance( "\u001Dg2" );			//Acquire the parts information during printer hardware maintenance
                this.m_aobjCommandSetter[iStation].SetCommandGetStatusRealTime( "\u0010\u0004" );		//Status transmission in real time
                this.m_aobjCommandSetter[iStation].SetCommandInternationalChar( "\u001BR" );			//International support
                this.m_aobjCommandSetter[iStation].SetCommandKanjiUnderline( "\u001C-" );				//Japanese All position underline
                this.m_aobjCommandSetter[iStation].SetCommandLeftMargin( "\u001DL" );					//Left margin
                this.m_aobjCommandSetter[iStation].SetCommandLineHead( "\u001Bd\u0001" );				//Line head paragraph change
                this.m_aobjCommandSetter[iStation].SetCommandPageBegin( "\u001BL\u001BW" );				//Page beginning of page mode
                this.m_aobjCommandSetter[iStation].SetCommandPageCancel( "\u0018" );					//Page mode cancel and clear print buffer
                this.m_aobjCommandSetter[iStation].SetCommandPagePrint( "\u000C" );					//Print the page in page mode
                this.m_aobjCommandSetter[iStation].SetCommandPanelSwitch( "\u001Bc5" );			//LF key validation setting
                this.m_aobjCommandSetter[iStation].SetCommandPosition( 0 , "\u001B$" );				//Absolute position in X direction
                this.m_aobjCommandSetter[iStation].SetCommandPosition( 1 , "\u001D$" );				//Absolute position in Y direction
                this.m_aobjCommandSetter[iStation].SetCommandPrintFlashBitmap( "\u001Cp" );			//Printing flash memory bitmaps
                this.m_aobjCommandSetter[iStation].SetCommandPrintFlashBitmap2( "\u001D(L\u0006" );		//User specified multiple sizes
                this.m_aobjCommandSetter[iStation].SetCommandPrintLF( "\u001Bd" );					//LF while printing
                this.m_aobjCommandSetter[iStation].SetCommandQuality( "\u001Db" );					//Print speed priority - print quality priority
                this.m_aobjCommandSetter[iStation].SetCommandResetMaintenance( "\u001Dg0" );		//Initialize the parts information during printer hardware maintenance
                this.m_aobjCommandSetter[iStation].SetCommandReverseVideo( "\u001DB" );				//Black/white reverse (per character)
                this.m_aobjCommandSetter[iStation].SetCommandSelectPrinter( "\u001B=\u0001" );			//Printer selection
                this.m_aobjCommandSetter[iStation].SetCommandSetLF( "\u001B3" );					//Set the line spacing
                this.m_aobjCommandSetter[iStation].SetCommandUnderline( "\u001B-" );					//Underline processing
                this.m_aobjCommandSetter[iStation].SetCommandUnitFeed( "\u001BJ" );					//Feed n/203,n/180 inch
                this.m_aobjCommandSetter[iStation].SetCommandUpsideDown( "\u001B{" );					//Up/down printing
                this.m_aobjCommandSetter[iStation].SetCommandPageModeBegin( 0 , "\u001BL" );			//Page mode start
                this.m_aobjCommandSetter[iStation].SetCommandPageModeClear( "\u0018" );				//Page clear in page mode
                this.m_aobjCommandSetter[iStation].SetCommandPageModePrintDirection( "\u001BT" );		//Print direction in page mode
                this.m_aobjCommandSetter[iStation].SetCommandPageModePrintArea( "\u001BW" );			//Print position in page mode

                // UTF-8/multi-font support changes ---------------------------------->
                if((this.m_iXmlTwoByteCharacter == 1) || (m_bPropSupportUTF8))
                 // UTF-8/multi-font support changes <----------------------------------
                {
                    // Set the command if the 2-byte language property is specified
                    this.m_aobjCommandSetter[iStation].SetCommandKanjiFont("\u001C(A\u0002\u00000");
                }

                this.m_aobjCommandSetter[iStation].SetSoundMelodyCommand("\u001B(A\u0003\u0000a");
            }
            catch ( IllegalParameterException e )
            {
                throw new PosControlException(e.Message, (ErrorCode)(-1), e);
            }

            int station = 1;
            if (!m_bPropSupportUTF8)
            {
                // Specify the drawing character width by the attribute specified by the printer
                switch (m_iXmlTwoByteCharacter)
                {
                    case 1:
                        station = 2;
                        break;

                    case 2:
                        station = 8;
                        break;

                    case 3:
                        station = 4;
                        break;

                    case 4:
                        station = 16;
                        break;

                    default:
                        station = 1;
                        break;
                }
            }
            else
            {
                station = 64;
            }

            SetCharacterSetPropertiesByExtentionFont(station);

            // Set the melody parameter settings
            m_iMelodyParameter = new int[7][];

            m_iMelodyParameter[0] = new int[] {
                1,
                1,
                1200
            };
            m_iMelodyParameter[1] = new int[] {
                2,
                2,
                1200
            };
            m_iMelodyParameter[2] = new int[] {
                3,
                3,
                1500
            };
            m_iMelodyParameter[3] = new int[] {
                4,
                4,
                800
            };
            m_iMelodyParameter[4] = new int[] {
                5,
                5,
                1200
            };
            m_iMelodyParameter[5] = new int[] {
                100,
                6,
                600
            };
            m_iMelodyParameter[6] = new int[] {
                101,
                7,
                600
            };

        }//InitializeRecUsingCommand()

        /// <summary>
		/// The initialize of the  print buffer corresponding to the receipt print (character initialization).<br>
		/// </summary>
		protected override void SetRecCharcterFontInfo()
        {
            //Already column 30 emulation specification
            if (!m_bColumnEmulation36 && !m_bColumnEmulation34 && !m_bColumnEmulation30)
            {
                base.SetRecCharcterFontInfo();
                return;
            }

            //
            // Only when using UTF-8 support/flexible multiple font function (when font setting file exists)
            //
            if ((this.m_objExFontHelper != null) && m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
            {
                this.SetRecCharcterFontInfoByExtentionFont();
                return;
            }
            base.SetRecCharcterFontInfo();

            PrinterCommonProperties prop = m_objProperties;

            // The station to use (receipt)
            int iStation = 0;
            
            // Potential languages
            int iLanguage = 1;

            // UTF-8/multi-font support changes ---------------------------------->
            if (m_bPropSupportUTF8)
            {
                iLanguage = 64;
            }
            else
            {
                if(this.m_objPrinterInit != null)
                {
                    // Kanji setting of the printer
                    iLanguage = ((int)(this.m_objPrinterInit.GetDeviceSetting(iDeviceSettings.LANGUAGE_SETTING)));
                }
                else
                {
                    // Specify the drawing character width by the attribute specified by the printer
                    switch (m_iXmlTwoByteCharacter)
                    {
                        case 1:
                            iLanguage = 2;
                            break;

                        case 2:
                            iLanguage = 8;
                            break;

                        case 3:
                            iLanguage = 4;
                            break;

                        case 4:
                            iLanguage = 16;
                            break;

                        default:
                            iLanguage = 1;
                            break;
                    }
                }
            }
            // UTF-8/multi-font support changes <----------------------------------

            if(m_bColumnEmulation36)
            {
                if ((iLanguage == 2) || ((iLanguage == 64) && (m_objProperties.GetCharacterSet() == 932)))
                {
                    // Japanese font (however, in UTF-8 mode, it is Japanese environment (932))

                    // Determine the font with the current font index
                    switch ( this.m_aobjStationSetting[iStation].GetFontIndex() )
                    {
                        case 0: //ANK font A
                            prop.SetStnLineHeight( m_iPropCharacterHeightANKFontAColumnEmulate36 , iStation );
                            this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontAColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontAColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontAColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightJPFontAColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthJPFontAColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsJPFontAColumnEmulate36 );
                            break;

                        case 1: //ANK font B
                            prop.SetStnLineHeight( m_iPropCharacterHeightANKFontBColumnEmulate36 , iStation );
                            this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontBColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontBColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontBColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightJPFontBColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthJPFontBColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsJPFontBColumnEmulate36 );
                            break;

                        case 2: //ANK font C
                            prop.SetStnLineHeight( m_iPropCharacterHeightANKFontCColumnEmulate36 , iStation );
                            this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontCColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontCColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontCColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightJPFontCColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthJPFontCColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsJPFontCColumnEmulate36 );
                            break;

                        default:
                            break;

                    }
                }
                else if ((iLanguage == 64) && (m_objProperties.GetCharacterSet() == 949))
                {
                    // Korean fonts
                    // Determine the font with the current font index
                    switch ( this.m_aobjStationSetting[iStation].GetFontIndex() )
                    {
                        case 0: //ANK font A
                            prop.SetStnLineHeight( m_iPropCharacterHeightANKFontAColumnEmulate36 , iStation );
                            this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontAColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontAColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontAColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightKOFontAColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthKOFontAColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsKOFontAColumnEmulate36 );
                            break;
    
                        case 1: //ANK font B
                            prop.SetStnLineHeight( m_iPropCharacterHeightANKFontBColumnEmulate36 , iStation );
                            this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontBColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontBColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontBColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightKOFontBColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthKOFontBColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsKOFontBColumnEmulate36 );
                            break;

                        case 2: //ANK font C
                            prop.SetStnLineHeight( m_iPropCharacterHeightANKFontCColumnEmulate36 , iStation );
                            this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontCColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontCColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontCColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightKOFontCColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthKOFontCColumnEmulate36 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsKOFontCColumnEmulate36 );
                            break;

                        default:
                            break;
                    }
                }
                else
                {
                    if ((iLanguage == 4) || (iLanguage == 16) || ((iLanguage == 64) && (m_objProperties.GetCharacterSet() == 936)) || ((iLanguage == 64) && (m_objProperties.GetCharacterSet() == 950)))
                    {
                        // Simplified Chinese, Traditional Chinese (However, if it is UTF-8 mode, it should already be Simplified Chinese (936), Traditional Chinese (950))
                        // Determine the font with the current font index
                        switch ( this.m_aobjStationSetting[iStation].GetFontIndex() )
                        {
                            case 0: //ANK font A
                                prop.SetStnLineHeight( m_iPropCharacterHeightANKFontAColumnEmulate36 , iStation );
                                this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontAColumnEmulate36 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontAColumnEmulate36 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontAColumnEmulate36 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightSCFontAColumnEmulate36 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthSCFontAColumnEmulate36 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsSCFontAColumnEmulate36 );
                                break;
    
                            case 1: //ANK font B
                                prop.SetStnLineHeight( m_iPropCharacterHeightANKFontBColumnEmulate36 , iStation );
                                this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontBColumnEmulate36 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontBColumnEmulate36 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontBColumnEmulate36 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightSCFontBColumnEmulate36 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthSCFontBColumnEmulate36 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsSCFontBColumnEmulate36 );
                                break;

                            case 2: //ANK font C
                                prop.SetStnLineHeight( m_iPropCharacterHeightANKFontCColumnEmulate36 , iStation );
                                this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontCColumnEmulate36 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontCColumnEmulate36 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontCColumnEmulate36 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightSCFontCColumnEmulate36 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthSCFontCColumnEmulate36 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsSCFontCColumnEmulate36 );
                                break;

                            default:
                                break;
                        }
                    }
                    else
                    {
                        // Languages other than Japanese
                        // Determine the font with the current font index
                        switch ( this.m_aobjStationSetting[iStation].GetFontIndex() )
                        {
                            case 0: //ANK font A
                                prop.SetStnLineHeight( m_iPropCharacterHeightANKFontAColumnEmulate36 , iStation );
                                this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontAColumnEmulate36 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontAColumnEmulate36 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontAColumnEmulate36 );
                                break;

                            case 1: //ANK font B
                                prop.SetStnLineHeight( m_iPropCharacterHeightANKFontBColumnEmulate36 , iStation );
                                this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontBColumnEmulate36 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontBColumnEmulate36 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontBColumnEmulate36 );
                                break;

                            case 2: //ANK font C
                                prop.SetStnLineHeight( m_iPropCharacterHeightANKFontCColumnEmulate36 , iStation );
                                this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontCColumnEmulate36 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontCColumnEmulate36 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontCColumnEmulate36 );
                                break;

                            default:
                                break;

                        }
                    }
                }
            }
            else if(m_bColumnEmulation34)
            {
                if ((iLanguage == 2) || ((iLanguage == 64) && (m_objProperties.GetCharacterSet() == 932)))
                {
                    // Japanese font (however, in UTF-8 mode, it is Japanese environment (932))

                    // Determine the font with the current font index
                    switch ( this.m_aobjStationSetting[iStation].GetFontIndex() )
                    {
                        case 0: //ANK font A
                            prop.SetStnLineHeight( m_iPropCharacterHeightANKFontAColumnEmulate34 , iStation );
                            this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontAColumnEmulate34 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontAColumnEmulate34 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontAColumnEmulate34 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightJPFontAColumnEmulate34 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthJPFontAColumnEmulate34 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsJPFontAColumnEmulate34 );
                            break;

                        case 1: //ANK font B
                            prop.SetStnLineHeight( m_iPropCharacterHeightANKFontBColumnEmulate34 , iStation );
                            this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontBColumnEmulate34 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontBColumnEmulate34 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontBColumnEmulate34 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightJPFontBColumnEmulate34 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthJPFontBColumnEmulate34 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsJPFontBColumnEmulate34 );
                            break;

                        default:
                            break;

                    }
                }
                else if ((iLanguage == 64) && (m_objProperties.GetCharacterSet() == 949))
                {
                    // Korean fonts
                    // Determine the font with the current font index
                    switch ( this.m_aobjStationSetting[iStation].GetFontIndex() )
                    {
                        case 0: //ANK font A
                            prop.SetStnLineHeight( m_iPropCharacterHeightANKFontAColumnEmulate34 , iStation );
                            this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontAColumnEmulate34 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontAColumnEmulate34 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontAColumnEmulate34 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightKOFontAColumnEmulate34 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthKOFontAColumnEmulate34 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsKOFontAColumnEmulate34 );
                            break;
    
                        case 1: //ANK font B
                            prop.SetStnLineHeight( m_iPropCharacterHeightANKFontBColumnEmulate34 , iStation );
                            this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontBColumnEmulate34 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontBColumnEmulate34 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontBColumnEmulate34 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightKOFontBColumnEmulate34 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthKOFontBColumnEmulate34 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsKOFontBColumnEmulate34 );
                            break;

                        default:
                            break;
                    }
                }
                else
                {
                    if ((iLanguage == 4) || (iLanguage == 16) || ((iLanguage == 64) && (m_objProperties.GetCharacterSet() == 936)) || ((iLanguage == 64) && (m_objProperties.GetCharacterSet() == 950)))
                    {
                        // Simplified Chinese, Traditional Chinese (However, if it is UTF-8 mode, it should already be Simplified Chinese (936), Traditional Chinese (950))
                        // Determine the font with the current font index
                        switch ( this.m_aobjStationSetting[iStation].GetFontIndex() )
                        {
                            case 0: //ANK font A
                                prop.SetStnLineHeight( m_iPropCharacterHeightANKFontAColumnEmulate34 , iStation );
                                this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontAColumnEmulate34 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontAColumnEmulate34 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontAColumnEmulate34 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightSCFontAColumnEmulate34 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthSCFontAColumnEmulate34 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsSCFontAColumnEmulate34 );
                                break;
    
                            case 1: //ANK font B
                                prop.SetStnLineHeight( m_iPropCharacterHeightANKFontBColumnEmulate34 , iStation );
                                this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontBColumnEmulate34 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontBColumnEmulate34 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontBColumnEmulate34 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightSCFontBColumnEmulate34 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthSCFontBColumnEmulate34 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsSCFontBColumnEmulate34 );
                                break;

                            default:
                                break;
                        }
                    }
                    else
                    {
                        // Languages other than Japanese
                        // Determine the font with the current font index
                        switch ( this.m_aobjStationSetting[iStation].GetFontIndex() )
                        {
                            case 0: //ANK font A
                                prop.SetStnLineHeight( m_iPropCharacterHeightANKFontAColumnEmulate34 , iStation );
                                this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontAColumnEmulate34 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontAColumnEmulate34 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontAColumnEmulate34 );
                                break;

                            case 1: //ANK font B
                                prop.SetStnLineHeight( m_iPropCharacterHeightANKFontBColumnEmulate34 , iStation );
                                this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontBColumnEmulate34 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontBColumnEmulate34 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontBColumnEmulate34 );
                                break;
                        }
                    }
                }
            }
            else if(m_bColumnEmulation30)
            {
                if ((iLanguage == 2) || ((iLanguage == 64) && (m_objProperties.GetCharacterSet() == 932)))
                {
                    // Japanese font (however, in UTF-8 mode, it is Japanese environment (932))

                    // Determine the font with the current font index
                    switch ( this.m_aobjStationSetting[iStation].GetFontIndex() )
                    {
                        case 0: //ANK font A
                            prop.SetStnLineHeight( m_iPropCharacterHeightANKFontAColumnEmulate30 , iStation );
                            this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontAColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontAColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontAColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightJPFontAColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthJPFontAColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsJPFontAColumnEmulate30 );
                            break;

                        case 1: //ANK font B
                            prop.SetStnLineHeight( m_iPropCharacterHeightANKFontBColumnEmulate30 , iStation );
                            this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontBColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontBColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontBColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightJPFontBColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthJPFontBColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsJPFontBColumnEmulate30 );
                            break;

                        case 2: //ANK font C
                            prop.SetStnLineHeight( m_iPropCharacterHeightANKFontCColumnEmulate30 , iStation );
                            this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontCColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontCColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontCColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightJPFontCColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthJPFontCColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsJPFontCColumnEmulate30 );
                            break;

                        default:
                            break;

                    }
                }
                else if ((iLanguage == 64) && (m_objProperties.GetCharacterSet() == 949))
                {
                    // Korean fonts
                    // Determine the font with the current font index
                    switch ( this.m_aobjStationSetting[iStation].GetFontIndex() )
                    {
                        case 0: //ANK font A
                            prop.SetStnLineHeight( m_iPropCharacterHeightANKFontAColumnEmulate30 , iStation );
                            this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontAColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontAColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontAColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightKOFontAColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthKOFontAColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsKOFontAColumnEmulate30 );
                            break;
    
                        case 1: //ANK font B
                            prop.SetStnLineHeight( m_iPropCharacterHeightANKFontBColumnEmulate30 , iStation );
                            this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontBColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontBColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontBColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightKOFontBColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthKOFontBColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsKOFontBColumnEmulate30 );
                            break;

                        case 2: //ANK font C
                            prop.SetStnLineHeight( m_iPropCharacterHeightANKFontCColumnEmulate30 , iStation );
                            this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontCColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontCColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontCColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightKOFontCColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthKOFontCColumnEmulate30 );
                            this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsKOFontCColumnEmulate30 );
                            break;

                        default:
                            break;
                    }
                }
                else
                {
                    if ((iLanguage == 4) || (iLanguage == 16) || ((iLanguage == 64) && (m_objProperties.GetCharacterSet() == 936)) || ((iLanguage == 64) && (m_objProperties.GetCharacterSet() == 950)))
                    {
                        // Simplified Chinese, Traditional Chinese (However, if it is UTF-8 mode, it should already be Simplified Chinese (936), Traditional Chinese (950))
                        // Determine the font with the current font index
                        switch ( this.m_aobjStationSetting[iStation].GetFontIndex() )
                        {
                            case 0: //ANK font A
                                prop.SetStnLineHeight( m_iPropCharacterHeightANKFontAColumnEmulate30 , iStation );
                                this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontAColumnEmulate30 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontAColumnEmulate30 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontAColumnEmulate30 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightSCFontAColumnEmulate30 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthSCFontAColumnEmulate30 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsSCFontAColumnEmulate30 );
                                break;
    
                            case 1: //ANK font B
                                prop.SetStnLineHeight( m_iPropCharacterHeightANKFontBColumnEmulate30 , iStation );
                                this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontBColumnEmulate30 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontBColumnEmulate30 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontBColumnEmulate30 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightSCFontBColumnEmulate30 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthSCFontBColumnEmulate30 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsSCFontBColumnEmulate30 );
                                break;

                            case 2: //ANK font C
                                prop.SetStnLineHeight( m_iPropCharacterHeightANKFontCColumnEmulate30 , iStation );
                                this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontCColumnEmulate30 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontCColumnEmulate30 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontCColumnEmulate30 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight ( m_iPropCharacterHeightSCFontCColumnEmulate30 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth ( m_iPropCharacterWidthSCFontCColumnEmulate30 );
                                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine ( m_iPropBaseLineDotsSCFontCColumnEmulate30 );
                                break;

                            default:
                                break;
                        }
                    }
                    else
                    {
                        // Languages other than Japanese
                        // Determine the font with the current font index
                        switch ( this.m_aobjStationSetting[iStation].GetFontIndex() )
                        {
                            case 0: //ANK font A
                                prop.SetStnLineHeight( m_iPropCharacterHeightANKFontAColumnEmulate30 , iStation );
                                this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontAColumnEmulate30 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontAColumnEmulate30 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontAColumnEmulate30 );
                                break;

                            case 1: //ANK font B
                                prop.SetStnLineHeight( m_iPropCharacterHeightANKFontBColumnEmulate30 , iStation );
                                this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontBColumnEmulate30 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontBColumnEmulate30 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontBColumnEmulate30 );
                                break;

                            case 2: //ANK font C
                                prop.SetStnLineHeight( m_iPropCharacterHeightANKFontCColumnEmulate30 , iStation );
                                this.m_aobjStationSetting[iStation].SetCurrentCharHeight ( m_iPropCharacterHeightANKFontCColumnEmulate30 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharWidth ( m_iPropCharacterWidthANKFontCColumnEmulate30 );
                                this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine ( m_iPropBaseLineDotsANKFontCColumnEmulate30 );
                                break;

                            default:
                                break;
                        }
                    }
                }
            }

		    this.SetPrinterSetting(iStation);

        }//SetRecCharcterFontInfo()

        /// <summary>
		/// The initialize of the property related to the receipt print.<br>
		/// </summary>
		/// <remarks>* It loads the printer device capability (DeviceCapabilities).<br>
		/// And, from the command setting file (DeviceInfo), command details for clearing the print buffer<br>
		/// (escape sequence etc) are loaded. This method loads them, and makes a copy of the print buffer<br>
		/// (PrinterPrintData) and the print station attribute (StationSetting).</remarks>
		protected override void InitializeReceiptProperties()
		{
            //Already column 30 emulation specification
            if (!m_bColumnEmulation36 && !m_bColumnEmulation34 && !m_bColumnEmulation30)
            {
                base.InitializeReceiptProperties();
                return;
            }

			PrinterCommonProperties prop = m_objProperties;
			
			//Receipt station specification
			int iStation = 0;		//The station to use (receipt)

			prop.SetCapStn2Color(  m_bPropCapStn2Color, iStation );					//Printable in the station, and is 2 color printer
			prop.SetCapStnBarCode( m_bPropCapStnBarCode, iStation  );				//Possible to print bar codes in the station
			prop.SetCapStnBitmap( m_bPropCapStnBitmap, iStation );					//Possible to print bitmaps in the station
			prop.SetCapStnBold( m_bPropCapStnBold, iStation );						//Printable in the station and possible to print emphasizes
			prop.SetCapStnCartridgeSensor( m_iPropCapStnCartridgeSensor, iStation );			//Printable in the station and cartridge empty detected
			prop.SetCapStnColor( m_iPropCapStnColor, iStation );					//Printable in the cartridge color
			prop.SetCapStnDhigh( m_bPropCapStnDhigh, iStation );					//Printable in the station and possible to print a character which is twice vertically
			prop.SetCapStnDwide( m_bPropCapStnDwide, iStation );					//Printable in the station and possible to print a character which is twice horizontally
			prop.SetCapStnDwideDhigh( m_bPropCapStnDwideDhigh, iStation );				//Printable in the station and possible to print a character which is twice vertically and horizontally
			prop.SetCapStnEmptySensor( m_bPropCapStnEmptySensor, iStation );				//Printable in the station and possible to detect paper end
			prop.SetCapStnItalic( m_bPropCapStnItalic, iStation );					//Printable in the station and possible to print italic characters
			prop.SetCapStnLeft90( m_bPropCapStnLeft90, iStation );					//Printable in the station and possible to print left 90 degree rotation
			prop.SetCapRecMarkFeed( m_iPropCapRecMarkFeed );					//Printable in the receipt print station and possible to execute marked label feed
			prop.SetCapStnNearEndSensor( m_bPropCapStnNearEndSensor, iStation );			//Printable in the station and possible to detect paper end
			prop.SetCapRecPapercut( m_bPropCapRecPapercut );					//Printable in the receipt print station and possible to execute paper cut
			prop.SetCapStnPresent( m_bPropCapStnPresent, iStation );				//Printable in the station
			prop.SetCapStnRight90( m_bPropCapStnRight90, iStation );					//Printable in the station and possible to print right 90 degree rotation
			prop.SetCapStnRotate180( m_bPropCapStnRotate180, iStation );				//Printable in the station and possible to print 180 degree rotation
			prop.SetCapRecStamp( m_bPropCapRecStamp );						//Printable in the receipt print station and to print stamps
			prop.SetCapStnUnderline( m_bPropCapStnUnderline, iStation );				//Printable in the station and possible to print underline
            prop.SetCapStnPageMode( m_bPropCapStnPageMode, iStation );

			prop.SetStnBarCodeRotationList( new int[] { 1 , 
														257 ,
														258 ,
														259 }, iStation );

			prop.SetStnBitmapRotationList( new int[] { 1 , 
														257 ,
														258 ,
														259 }, iStation );

			prop.SetStnCartridgeState( 268435456 , iStation );
			prop.SetStnCurrentCartridge( 1 , iStation );
			prop.SetStnEmpty( false , iStation );
			prop.SetStnLetterQuality( false , iStation );


			//
			//Set the initialized value for this printer depending upon the paper size
			//

			// Set the number of print characters per line (Slash or comma separated of ",")
            if(m_bColumnEmulation36)
            {
                prop.SetStnLineChars( m_iPropRecLineCharsB80mmColumnEmulate36 , iStation );

                prop.SetStnLineCharsList(Array.ConvertAll<string, int> (this.m_strPropRecLineCharsList80mmColumnEmulate36.Split(','), int.Parse) , iStation);

                // Output area width
                prop.SetStnLineWidth( m_iPropPaparWidth80mmColumnEmulate36 , iStation );
            }
            else if(m_bColumnEmulation34)
            {
                prop.SetStnLineChars( m_iPropRecLineCharsB80mmColumnEmulate34 , iStation );

                prop.SetStnLineCharsList(Array.ConvertAll<string, int> (this.m_strPropRecLineCharsList80mmColumnEmulate34.Split(','), int.Parse) , iStation);

                // Output area width
                prop.SetStnLineWidth( m_iPropPaparWidth80mmColumnEmulate34 , iStation );
            }
            else if(m_bColumnEmulation30)
            {
                prop.SetStnLineChars( m_iPropRecLineCharsB80mm_ColumnEmulate , iStation );
                
                prop.SetStnLineCharsList(Array.ConvertAll<string, int> (this.m_strPropRecLineCharsList80mm_ColumnEmulate.Split(','), int.Parse) , iStation);

                // Output area width
                prop.SetStnLineWidth( m_iPropPaparWidth80mm_ColumnEmulate , iStation );
            }
            
            // Line height(B)
			prop.SetStnLineHeight( m_iPropCharacterHeightANKFontB , iStation );
			
			// Line spacing
			prop.SetStnLineSpacing( 30, iStation );
			
			// Standard values for the print area width for sideways printing 
			prop.SetStnSidewaysMaxChars( m_iPropRecSidewaysMaxChars80mm , iStation );

			// Standard values for the print area width for sideways printing 
			prop.SetStnSidewaysMaxLines( m_iPropRecSidewaysMaxLines80mm , iStation );

			// Standard values for the page mode descriptor
			prop.SetPageModeDescriptor( 15, iStation );
											
			// Standard values for page mode print direction 
			prop.SetPageModePrintDirection( 1, iStation );

			// Standard values for page mode print area
			prop.SetPageModePrintArea( new Rectangle( 0, 0, 0, 0 ), iStation );

            // Standard values of the page mode area
            prop.SetPageModeHorizontalPosition( 0, iStation );
            prop.SetPageModeVerticalPosition( 0, iStation );


			// UT property (Standard value for number of lines until paper cut when receipt printing is executed)
			prop.SetRecLinesToPaperCut( m_iPropRecLineToPaperCut80mm );
            int iPaperWidth = this.m_iPropPaparWidth80mm;
            int iPageModeMaxHeight = this.m_iPropPageModeMaxHeight;
			int iCurrentRecCharsPerLine = this.m_iPropRecLineCharsB80mm;
            if(m_bColumnEmulation36)
            {
                int iRecordPaperSize = m_iXmlRecPaperSize;     //Type of paper supported by recording in the cash register
                switch(iRecordPaperSize)
                {
                    case 58:
                        // 58mm
                        iCurrentRecCharsPerLine = this.m_iPropRecLineCharsB58mmColumnEmulate36;
                        prop.SetStnLineChars( m_iPropRecLineCharsB58mmColumnEmulate36 , iStation );

                        prop.SetStnLineCharsList(Array.ConvertAll<string, int> (this.m_strPropRecLineCharsList58mmColumnEmulate36.Split(','), int.Parse) , iStation);
                        prop.SetStnSidewaysMaxLines( m_iPropRecSidewaysMaxLines58mmColumnEmulate36 , iStation );

                        iPaperWidth = this.m_iPropPaparWidth58mmColumnEmulate36;
                        break;

                    case 80:
                        // 80mm
                    default:
                        iCurrentRecCharsPerLine = this.m_iPropRecLineCharsB80mmColumnEmulate36;
                        prop.SetStnLineChars( m_iPropRecLineCharsB80mmColumnEmulate36 , iStation );

                        prop.SetStnLineCharsList(Array.ConvertAll<string, int> (this.m_strPropRecLineCharsList80mmColumnEmulate36.Split(','), int.Parse) , iStation);
                        prop.SetStnSidewaysMaxLines( m_iPropRecSidewaysMaxLines80mmColumnEmulate36 , iStation );

                        iPaperWidth = this.m_iPropPaparWidth80mmColumnEmulate36;
                        break;
                }
            }
            else if(m_bColumnEmulation34)
            {
                int iRecordPaperSize = m_iXmlRecPaperSize;     //Type of paper supported by recording in the cash register
                switch(iRecordPaperSize)
                {
                    case 58:
                        // 58mm
                        iCurrentRecCharsPerLine = this.m_iPropRecLineCharsB58mmColumnEmulate34;
                        prop.SetStnLineChars( m_iPropRecLineCharsB58mmColumnEmulate34 , iStation );

                        prop.SetStnLineCharsList(Array.ConvertAll<string, int> (this.m_strPropRecLineCharsList58mmColumnEmulate34.Split(','), int.Parse) , iStation);
                        prop.SetStnSidewaysMaxLines( m_iPropRecSidewaysMaxLines58mmColumnEmulate34 , iStation );

                        iPaperWidth = this.m_iPropPaparWidth58mmColumnEmulate34;
                        break;

                    case 80:
                        // 80mm
                    default:
                        iCurrentRecCharsPerLine = this.m_iPropRecLineCharsB80mmColumnEmulate34;
                        prop.SetStnLineChars( m_iPropRecLineCharsB80mmColumnEmulate34 , iStation );

                        prop.SetStnLineCharsList(Array.ConvertAll<string, int> (this.m_strPropRecLineCharsList80mmColumnEmulate34.Split(','), int.Parse) , iStation);
                        prop.SetStnSidewaysMaxLines( m_iPropRecSidewaysMaxLines80mmColumnEmulate34 , iStation );

                        iPaperWidth = this.m_iPropPaparWidth80mmColumnEmulate34;
                        break;
                }
            }
            else if(m_bColumnEmulation30)
            {
                int iRecordPaperSize = m_iXmlRecPaperSize;     //Type of paper supported by recording in the cash register
                switch(iRecordPaperSize)
                {
                    case 58:
                        // 58mm
                        iCurrentRecCharsPerLine = this.m_iPropRecLineCharsB58mmColumnEmulate30;
                        prop.SetStnLineChars( m_iPropRecLineCharsB58mmColumnEmulate30 , iStation );
                        
                        prop.SetStnLineCharsList(Array.ConvertAll<string, int> (this.m_strPropRecLineCharsList58mmColumnEmulate30.Split(','), int.Parse) , iStation);
                        prop.SetStnSidewaysMaxLines( m_iPropRecSidewaysMaxLines58mmColumnEmulate30 , iStation );

                        iPaperWidth = this.m_iPropPaparWidth58mmColumnEmulate30;
                        break;

                    case 80:
                        // 80mm
                    default:
                        iCurrentRecCharsPerLine = this.m_iPropRecLineCharsB80mm_ColumnEmulate;
                        prop.SetStnLineChars( m_iPropRecLineCharsB80mm_ColumnEmulate , iStation );

                        prop.SetStnLineCharsList(Array.ConvertAll<string, int> (this.m_strPropRecLineCharsList80mm_ColumnEmulate.Split(','), int.Parse) , iStation);
                        prop.SetStnSidewaysMaxLines( m_iPropRecSidewaysMaxLines80mm_ColumnEmulate , iStation );

                        iPaperWidth = this.m_iPropPaparWidth80mm_ColumnEmulate;
                        break;
                }
            }

			// Standard values for the print area width for sideways printing 
			prop.SetStnSidewaysMaxChars( this.m_iPropPaparWidth80mm , iStation );

			// Printing area for page mode
            iPageModeMaxHeight = m_iPropPageModeMaxHeight;
            prop.SetPageModeArea( new Size( iPaperWidth , iPageModeMaxHeight) , iStation );

            // UT property (Standard value for number of lines until paper cut when receipt printing is executed)
            prop.SetRecLinesToPaperCut( m_iPropRecLineToPaperCut80mm );

			//--------------
			// Initialize the various attributes of the printer
			//--------------
			this.m_aobjStationSetting[iStation].SetFontIndex( 0 );					//Font index
			this.m_aobjStationSetting[iStation].SetAlignment( -1 );					//Alignment attribute
			if (m_bColumnEmulation36)
			{
                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight( m_iPropCharacterHeightJPFontBColumnEmulate36 );            //Multiple sizes character extra line height of Japanese font
                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth( m_iPropCharacterWidthJPFontBColumnEmulate36 );             //Twice horizontal character extra width of Japanese font
                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine( m_iPropBaseLineDotsJPFontBColumnEmulate36 );        //Twice vertical character extra character height of Japanese font
                this.m_aobjStationSetting[iStation].SetCurrentCharHeight( m_iPropCharacterHeightANKFontBColumnEmulate36 );				//Character height
                this.m_aobjStationSetting[iStation].SetCurrentCharWidth( m_iPropCharacterWidthANKFontBColumnEmulate36 );				//Character width
                this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine( m_iPropBaseLineDotsANKFontBColumnEmulate36 );			//Baseline output position
			}
			else if (m_bColumnEmulation34)
			{
                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight( m_iPropCharacterHeightJPFontBColumnEmulate34 );            //Multiple sizes character extra line height of Japanese font
                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth( m_iPropCharacterWidthJPFontBColumnEmulate34 );             //Twice horizontal character extra width of Japanese font
                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine( m_iPropBaseLineDotsJPFontBColumnEmulate34 );        //Twice vertical character extra character height of Japanese font
                this.m_aobjStationSetting[iStation].SetCurrentCharHeight( m_iPropCharacterHeightANKFontBColumnEmulate34 );				//Character height
                this.m_aobjStationSetting[iStation].SetCurrentCharWidth( m_iPropCharacterWidthANKFontBColumnEmulate34 );				//Character width
                this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine( m_iPropBaseLineDotsANKFontBColumnEmulate34 );			//Baseline output position
			}
			else if (m_bColumnEmulation30)
			{
                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight( m_iPropCharacterHeightJPFontBColumnEmulate30 );            //Multiple sizes character extra line height of Japanese font
                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth( m_iPropCharacterWidthJPFontBColumnEmulate30 );             //Twice horizontal character extra width of Japanese font
                this.m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine( m_iPropBaseLineDotsJPFontBColumnEmulate30 );        //Twice vertical character extra character height of Japanese font
                this.m_aobjStationSetting[iStation].SetCurrentCharHeight( m_iPropCharacterHeightANKFontBColumnEmulate30 );				//Character height
                this.m_aobjStationSetting[iStation].SetCurrentCharWidth( m_iPropCharacterWidthANKFontBColumnEmulate30 );				//Character width
                this.m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine( m_iPropBaseLineDotsANKFontBColumnEmulate30 );			//Baseline output position
			}
			this.m_aobjStationSetting[iStation].SetLeftMargin( 0 );								//Left margin in dot
			this.m_aobjStationSetting[iStation].SetLetterQuality( 0 );							//Print quality
			this.m_aobjStationSetting[iStation].SetLineHeight( 24 );						//Line height
			this.m_aobjStationSetting[iStation].SetLineSpacing( 30 );				//Line spacing
			this.m_aobjStationSetting[iStation].SetRotationMode( 1 );							//Rotate character
			
			this.SetPrinterSetting(iStation);
            
			if( !this.m_strXmlRecCharactersPerLine.Equals("") )
			{
				iCurrentRecCharsPerLine = int.Parse( this.m_strXmlRecCharactersPerLine );

				prop.SetStnLineChars( iCurrentRecCharsPerLine , iStation );
                if(m_bColumnEmulation36)
                {
                    switch(m_iXmlRecPaperSize)
                    {
                        case 58:
                            // 58mm
                        default:
                            if( iCurrentRecCharsPerLine == this.m_iPropRecLineCharsA58mmColumnEmulate36 )
                            {
                                this.m_aobjStationSetting[iStation].SetFontIndex( 0 );			//Font A
                            }
                            else if( iCurrentRecCharsPerLine == this.m_iPropRecLineCharsC58mmColumnEmulate36 )
                            {
                                this.m_aobjStationSetting[iStation].SetFontIndex( 2 );			//Font C
                            }
                            else
                            {
                                this.m_aobjStationSetting[iStation].SetFontIndex( 1 );			//Font B
                            }
                            break;
                            
                        case 80:
                            // 80mm
                            if( iCurrentRecCharsPerLine == this.m_iPropRecLineCharsA80mmColumnEmulate36 )
                            {
                                this.m_aobjStationSetting[iStation].SetFontIndex( 0 );			//Font A
                            }
                            else if( iCurrentRecCharsPerLine == this.m_iPropRecLineCharsC80mmColumnEmulate36 )
                            {
                                this.m_aobjStationSetting[iStation].SetFontIndex( 2 );			//Font C
                            }
                            else
                            {
                                this.m_aobjStationSetting[iStation].SetFontIndex( 1 );			//Font B
                            }

                            break;
                    }
                }
                else if(m_bColumnEmulation34)
                {
                    switch(m_iXmlRecPaperSize)
                    {
                        case 58:
                            // 58mm
                        default:
                            if( iCurrentRecCharsPerLine == this.m_iPropRecLineCharsA58mmColumnEmulate34 )
                            {
                                this.m_aobjStationSetting[iStation].SetFontIndex( 0 );			//Font A
                            }
                            else
                            {
                                this.m_aobjStationSetting[iStation].SetFontIndex( 1 );			//Font B
                            }
                            break;
                            
                        case 80:
                            // 80mm
                            if( iCurrentRecCharsPerLine == this.m_iPropRecLineCharsA80mmColumnEmulate34 )
                            {
                                this.m_aobjStationSetting[iStation].SetFontIndex( 0 );			//Font A
                            }
                            else
                            {
                                this.m_aobjStationSetting[iStation].SetFontIndex( 1 );			//Font B
                            }

                            break;
                    }
                }
                else if(m_bColumnEmulation30)
                {
                    switch(m_iXmlRecPaperSize)
                    {
                        case 58:
                            // 58mm
                        default:
                            if( iCurrentRecCharsPerLine == this.m_iPropRecLineCharsA58mmColumnEmulate30 )
                            {
                                this.m_aobjStationSetting[iStation].SetFontIndex( 0 );			//Font A
                            }
                            else if( iCurrentRecCharsPerLine == this.m_iPropRecLineCharsC58mmColumnEmulate30 )
                            {
                                this.m_aobjStationSetting[iStation].SetFontIndex( 2 );			//Font C
                            }
                            else
                            {
                                this.m_aobjStationSetting[iStation].SetFontIndex( 1 );			//Font B
                            }
                            break;
                            
                        case 80:
                            // 80mm
                            if( iCurrentRecCharsPerLine == this.m_iPropRecLineCharsA80mm_ColumnEmulate )
                            {
                                this.m_aobjStationSetting[iStation].SetFontIndex( 0 );			//Font A
                            }
                            else if( iCurrentRecCharsPerLine == this.m_iPropRecLineCharsC80mm_ColumnEmulate )
                            {
                                this.m_aobjStationSetting[iStation].SetFontIndex( 2 );			//Font C
                            }
                            else
                            {
                                this.m_aobjStationSetting[iStation].SetFontIndex( 1 );			//Font B
                            }

                            break;
                    }
                }
			}
			
			if( this.m_iXmlRecLineSpacing != -1 )
			{
				int iLengthRecLineSpa = this.m_iXmlRecLineSpacing;

				prop.SetStnLineSpacing( iLengthRecLineSpa , iStation );
                try
                {
                    //Set the line spacing.
                    this.SetLineSpacing(iStation, iLengthRecLineSpa, false);
                }
                catch (Exception)
                {
                }
			}

            try
            {
                this.SetLineChars( iStation , iCurrentRecCharsPerLine );
            }
            catch ( Exception )
            {
            }
		}//InitializeReceiptProperties()

        /// <summary>
		/// The device capability specification processing related to the command processing.<br>
		/// </summary>
		/// <remarks>Update the command setting and receipt print dependent setting according to the potential setting.</remarks>
        protected override void UpdateUsingCommand()
        {
            //Already column 30 emulation specification
            if (!m_bColumnEmulation36 && !m_bColumnEmulation34 && !m_bColumnEmulation30)
            {
                base.UpdateUsingCommand();
                return;
            }
            //
            //Specify the command specification for the receipt station
            //

            int         iStation      = 0;         //The station to use (receipt)
            int         iLanguage     = 0x01;
            //Depending upon the above (language) console settings to update the command
            int j = 0;

            CharacterInformationStruct chrInfoA = new CharacterInformationStruct();
            chrInfoA.SetFontType(0);
            chrInfoA.SetWidth(m_iPropCharacterWidthANKFontA);
            chrInfoA.SetHeight(m_iPropCharacterHeightANKFontA);
            chrInfoA.SetUnit(0);
            
            CharacterInformationStruct chrInfoB = new CharacterInformationStruct();
            chrInfoB.SetFontType(1);
            chrInfoB.SetWidth(m_iPropCharacterWidthANKFontB);
            chrInfoB.SetHeight(m_iPropCharacterHeightANKFontB);
            chrInfoB.SetUnit(0);

            CharacterInformationStruct chrInfoC = new CharacterInformationStruct();
            chrInfoC.SetFontType(2);
            chrInfoC.SetWidth(m_iPropCharacterWidthANKFontC);
            chrInfoC.SetHeight(m_iPropCharacterHeightANKFontC);
            chrInfoC.SetUnit(0);
            
            // UTF-8/multi-font support changes ---------------------------------->
            int[] charset;
            int[] codepages;
            // UTF-8/multi-font support changes <----------------------------------

            if (!m_bPropSupportUTF8)
            {
                try
                {
                    // Kanji setting of the printer
                    iLanguage = ((int)(this.m_objPrinterInit.GetDeviceSetting(iDeviceSettings.LANGUAGE_SETTING)));

                    if(m_bColumnEmulation36)
                    {
                        // Font provided column 36
                        chrInfoA.SetWidth(m_iPropCharacterWidthANKFontAColumnEmulate36);
                        chrInfoA.SetHeight(m_iPropCharacterHeightANKFontAColumnEmulate36);
                        chrInfoA.SetUnit(0);

                        chrInfoB.SetWidth(m_iPropCharacterWidthANKFontBColumnEmulate36);
                        chrInfoB.SetHeight(m_iPropCharacterHeightANKFontBColumnEmulate36);
                        chrInfoB.SetUnit(0);

                        chrInfoC.SetWidth(m_iPropCharacterWidthANKFontCColumnEmulate36);
                        chrInfoC.SetHeight(m_iPropCharacterHeightANKFontCColumnEmulate36);
                        chrInfoC.SetUnit(0);

                        // JP mode = Shift-JIS
                        if ( iLanguage == 1 )
                        {
                            // ANK mode
                            this.m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont( "" );
                            this.m_objCapStruct.SetKanjiFontNumber( 0 ,iStation );
                        }
                        else if ( iLanguage == 2 )
                        {
                            // Shift-JIS
                            j = 3;

                            this.m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont( "\u001C(A\u0002\u00000" );
                            this.m_objCapStruct.SetKanjiFontNumber( 3 ,iStation );

                            chrInfoA.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate36);
                            chrInfoA.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate36);
                            chrInfoA.SetKanjiUnit(0);

                            chrInfoB.SetKanjiWidth(m_iPropCharacterWidthJPFontBColumnEmulate36);
                            chrInfoB.SetKanjiHeight(m_iPropCharacterHeightJPFontBColumnEmulate36);
                            chrInfoB.SetKanjiUnit(0);

                            chrInfoC.SetKanjiWidth(m_iPropCharacterWidthJPFontCColumnEmulate36);
                            chrInfoC.SetKanjiHeight(m_iPropCharacterHeightJPFontCColumnEmulate36);
                            chrInfoC.SetKanjiUnit(0);
                        }
                        // JP mode = BIG5(HKSCS)
                        else if ( iLanguage == 4 )
                        {
                            // BIG5
                            j = 1;      //Set to 16-dot font in the ANK area

                            this.m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont( "" ); 
                            this.m_objCapStruct.SetKanjiFontNumber ( 1 ,iStation );
                            CharacterInformationStruct chrInf = null;
                            for ( int i = 0 ; i < 3 ; i++ )
                            {
                                //Remove the font information once and set the 16-dot font to the drawing width
                                chrInf = this.m_objCapStruct.GetFontInfo( i , iStation ); 
                                chrInf.SetKanjiWidth( 24 );
                                chrInf.SetKanjiHeight( 24 );
                                chrInf.SetKanjiUnit(0);
                                this.m_objCapStruct.SetFontInfo( chrInf , i , iStation );
                            }
                            
                            j = 1; 
                            
                            chrInfoA.SetKanjiWidth(m_iPropCharacterWidthTCFontAColumnEmulate36);
                            chrInfoA.SetKanjiHeight(m_iPropCharacterHeightTCFontAColumnEmulate36);
                            chrInfoA.SetKanjiUnit(0);

                            chrInfoB.SetKanjiWidth(m_iPropCharacterWidthTCFontAColumnEmulate36);
                            chrInfoB.SetKanjiHeight(m_iPropCharacterHeightTCFontAColumnEmulate36);
                            chrInfoB.SetKanjiUnit(0);

                            chrInfoC.SetKanjiWidth(m_iPropCharacterWidthTCFontAColumnEmulate36);
                            chrInfoC.SetKanjiHeight(m_iPropCharacterHeightTCFontAColumnEmulate36);
                            chrInfoC.SetKanjiUnit(0);
                        }
                        // JP mode = GB18030
                        else if ( iLanguage == 16 )
                        {
                            // GB18030
                            j = 1;      //Set to 16-dot font in the ANK area

                            this.m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont( "" ); 
                            this.m_objCapStruct.SetKanjiFontNumber ( 1 ,iStation );
                            CharacterInformationStruct chrInf = null;
                            for ( int i = 0 ; i < 3 ; i++ )
                            {
                                //Remove the font information once and set the 16-dot font to the drawing width
                                chrInf = this.m_objCapStruct.GetFontInfo( i , iStation ); 
                                chrInf.SetKanjiWidth( 24 );
                                chrInf.SetKanjiHeight( 24 );
                                chrInf.SetKanjiUnit(0);
                                this.m_objCapStruct.SetFontInfo( chrInf , i , iStation );
                            }
                            
                            j = 1; 
                            
                            chrInfoA.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate36);
                            chrInfoA.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate36);
                            chrInfoA.SetKanjiUnit(0);

                            chrInfoB.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate36);
                            chrInfoB.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate36);
                            chrInfoB.SetKanjiUnit(0);

                            chrInfoC.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate36);
                            chrInfoC.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate36);
                            chrInfoC.SetKanjiUnit(0);
                        }
                        else
                        {
                            this.m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont( "" );
                            this.m_objCapStruct.SetKanjiFontNumber( 0 ,iStation );
                        }

                        this.m_objCapStruct.SetFontInfo( chrInfoA , 0 , iStation );     //A
                        this.m_objCapStruct.SetFontInfo( chrInfoB , 1 , iStation );     //B
                        this.m_objCapStruct.SetFontInfo( chrInfoC , 2 , iStation );     //C
                    }
                    else if(m_bColumnEmulation34)
                    {
                        // Font provided column 34
                        chrInfoA.SetWidth(m_iPropCharacterWidthANKFontAColumnEmulate34);
                        chrInfoA.SetHeight(m_iPropCharacterHeightANKFontAColumnEmulate34);
                        chrInfoA.SetUnit(0);

                        chrInfoB.SetWidth(m_iPropCharacterWidthANKFontBColumnEmulate34);
                        chrInfoB.SetHeight(m_iPropCharacterHeightANKFontBColumnEmulate34);
                        chrInfoB.SetUnit(0);

                        // JP mode = Shift-JIS
                        if ( iLanguage == 1 )
                        {
                            // ANK mode
                            this.m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont( "" );
                            this.m_objCapStruct.SetKanjiFontNumber( 0 ,iStation );
                        }
                        else if ( iLanguage == 2 )
                        {
                            // Shift-JIS
                            j = 2;

                            this.m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont( "\u001C(A\u0002\u00000" );
                            this.m_objCapStruct.SetKanjiFontNumber( 2 ,iStation );

                            chrInfoA.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate34);
                            chrInfoA.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate34);
                            chrInfoA.SetKanjiUnit(0);

                            chrInfoB.SetKanjiWidth(m_iPropCharacterWidthJPFontBColumnEmulate34);
                            chrInfoB.SetKanjiHeight(m_iPropCharacterHeightJPFontBColumnEmulate34);
                            chrInfoB.SetKanjiUnit(0);
                        }
                        // JP mode = BIG5(HKSCS)
                        else if ( iLanguage == 4 )
                        {
                            // BIG5
                            j = 1;      //Set to 16-dot font in the ANK area

                            this.m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont( "" ); 
                            this.m_objCapStruct.SetKanjiFontNumber ( 1 ,iStation );
                            CharacterInformationStruct chrInf = null;
                            for ( int i = 0 ; i < 2 ; i++ )
                            {
                                //Remove the font information once and set the 16-dot font to the drawing width
                                chrInf = this.m_objCapStruct.GetFontInfo( i , iStation ); 
                                chrInf.SetKanjiWidth( 24 );
                                chrInf.SetKanjiHeight( 24 );
                                chrInf.SetKanjiUnit(0);
                                this.m_objCapStruct.SetFontInfo( chrInf , i , iStation );
                            }
                            
                            j = 1; 
                            
                            chrInfoA.SetKanjiWidth(m_iPropCharacterWidthTCFontAColumnEmulate34);
                            chrInfoA.SetKanjiHeight(m_iPropCharacterHeightTCFontAColumnEmulate34);
                            chrInfoA.SetKanjiUnit(0);

                            chrInfoB.SetKanjiWidth(m_iPropCharacterWidthTCFontAColumnEmulate34);
                            chrInfoB.SetKanjiHeight(m_iPropCharacterHeightTCFontAColumnEmulate34);
                            chrInfoB.SetKanjiUnit(0);
                        }
                        // JP mode = GB18030
                        else if ( iLanguage == 16 )
                        {
                            // GB18030
                            j = 1;      //Set to 16-dot font in the ANK area

                            this.m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont( "" ); 
                            this.m_objCapStruct.SetKanjiFontNumber ( 1 ,iStation );
                            CharacterInformationStruct chrInf = null;
                            for ( int i = 0 ; i < 2 ; i++ )
                            {
                                //Remove the font information once and set the 16-dot font to the drawing width
                                chrInf = this.m_objCapStruct.GetFontInfo( i , iStation ); 
                                chrInf.SetKanjiWidth( 24 );
                                chrInf.SetKanjiHeight( 24 );
                                chrInf.SetKanjiUnit(0);
                                this.m_objCapStruct.SetFontInfo( chrInf , i , iStation );
                            }
                            
                            j = 1; 
                            
                            chrInfoA.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate34);
                            chrInfoA.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate34);
                            chrInfoA.SetKanjiUnit(0);

                            chrInfoB.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate34);
                            chrInfoB.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate34);
                            chrInfoB.SetKanjiUnit(0);
                        }
                        else
                        {
                            this.m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont( "" );
                            this.m_objCapStruct.SetKanjiFontNumber( 0 ,iStation );
                        }

                        this.m_objCapStruct.SetFontInfo( chrInfoA , 0 , iStation );     //A
                        this.m_objCapStruct.SetFontInfo( chrInfoB , 1 , iStation );     //B
                    }
                    else if(m_bColumnEmulation30)
                    {
                        // Emulation
                        chrInfoA.SetWidth(m_iPropCharacterWidthANKFontAColumnEmulate30);
                        chrInfoA.SetHeight(m_iPropCharacterHeightANKFontAColumnEmulate30);
                        chrInfoA.SetUnit(0);

                        chrInfoB.SetWidth(m_iPropCharacterWidthANKFontBColumnEmulate30);
                        chrInfoB.SetHeight(m_iPropCharacterHeightANKFontBColumnEmulate30);
                        chrInfoB.SetUnit(0);

                        chrInfoC.SetWidth(m_iPropCharacterWidthANKFontCColumnEmulate30);
                        chrInfoC.SetHeight(m_iPropCharacterHeightANKFontCColumnEmulate30);
                        chrInfoC.SetUnit(0);

                        // JP mode = Shift-JIS
                        if ( iLanguage == 1 )
                        {
                            // ANK mode
                            this.m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont( "" );
                            this.m_objCapStruct.SetKanjiFontNumber( 0 ,iStation );
                        }
                        else if ( iLanguage == 2 )
                        {
                            // Shift-JIS
                            j = 3;

                            this.m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont( "\u001C(A\u0002\u00000" );
                            this.m_objCapStruct.SetKanjiFontNumber( 3 ,iStation );

                            chrInfoA.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate30);
                            chrInfoA.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate30);
                            chrInfoA.SetKanjiUnit(0);

                            chrInfoB.SetKanjiWidth(m_iPropCharacterWidthJPFontBColumnEmulate30);
                            chrInfoB.SetKanjiHeight(m_iPropCharacterHeightJPFontBColumnEmulate30);
                            chrInfoB.SetKanjiUnit(0);

                            chrInfoC.SetKanjiWidth(m_iPropCharacterWidthJPFontCColumnEmulate30);
                            chrInfoC.SetKanjiHeight(m_iPropCharacterHeightJPFontCColumnEmulate30);
                            chrInfoC.SetKanjiUnit(0);
                        }
                        // JP mode = BIG5(HKSCS)
                        else if ( iLanguage == 4 )
                        {
                            // BIG5
                            j = 1;      //Set to 16-dot font in the ANK area

                            this.m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont( "" ); 
                            this.m_objCapStruct.SetKanjiFontNumber ( 1 ,iStation );
                            CharacterInformationStruct chrInf = null;
                            for ( int i = 0 ; i < 3 ; i++ )
                            {
                                //Remove the font information once and set the 16-dot font to the drawing width
                                chrInf = this.m_objCapStruct.GetFontInfo( i , iStation ); 
                                chrInf.SetKanjiWidth( 24 );
                                chrInf.SetKanjiHeight( 24 );
                                chrInf.SetKanjiUnit(0);
                                this.m_objCapStruct.SetFontInfo( chrInf , i , iStation );
                            }
                            
                            j = 1; 
                            
                            chrInfoA.SetKanjiWidth(m_iPropCharacterWidthTCFontAColumnEmulate30);
                            chrInfoA.SetKanjiHeight(m_iPropCharacterHeightTCFontAColumnEmulate30);
                            chrInfoA.SetKanjiUnit(0);

                            chrInfoB.SetKanjiWidth(m_iPropCharacterWidthTCFontAColumnEmulate30);
                            chrInfoB.SetKanjiHeight(m_iPropCharacterHeightTCFontAColumnEmulate30);
                            chrInfoB.SetKanjiUnit(0);

                            chrInfoC.SetKanjiWidth(m_iPropCharacterWidthTCFontAColumnEmulate30);
                            chrInfoC.SetKanjiHeight(m_iPropCharacterHeightTCFontAColumnEmulate30);
                            chrInfoC.SetKanjiUnit(0);
                        }
                        // JP mode = GB18030
                        else if ( iLanguage == 16 )
                        {
                            // GB18030
                            j = 1;      //Set to 16-dot font in the ANK area

                            this.m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont( "" ); 
                            this.m_objCapStruct.SetKanjiFontNumber ( 1 ,iStation );
                            CharacterInformationStruct chrInf = null;
                            for ( int i = 0 ; i < 3 ; i++ )
                            {
                                //Remove the font information once and set the 16-dot font to the drawing width
                                chrInf = this.m_objCapStruct.GetFontInfo( i , iStation ); 
                                chrInf.SetKanjiWidth( 24 );
                                chrInf.SetKanjiHeight( 24 );
                                chrInf.SetKanjiUnit(0);
                                this.m_objCapStruct.SetFontInfo( chrInf , i , iStation );
                            }
                            
                            j = 1; 
                            
                            chrInfoA.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate30);
                            chrInfoA.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate30);
                            chrInfoA.SetKanjiUnit(0);

                            chrInfoB.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate30);
                            chrInfoB.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate30);
                            chrInfoB.SetKanjiUnit(0);

                            chrInfoC.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate30);
                            chrInfoC.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate30);
                            chrInfoC.SetKanjiUnit(0);
                        }
                        else
                        {
                            this.m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont( "" );
                            this.m_objCapStruct.SetKanjiFontNumber( 0 ,iStation );
                        }

                        this.m_objCapStruct.SetFontInfo( chrInfoA , 0 , iStation );     //A
                        this.m_objCapStruct.SetFontInfo( chrInfoB , 1 , iStation );     //B
                        this.m_objCapStruct.SetFontInfo( chrInfoC , 2 , iStation );     //C
                    }
                }
                catch ( Exception ) { }
                
                //Change the capability setting as appropriate
                this.m_objCapStruct.SetKanjiFontNumber( j , iStation );
                this.m_aobjCommandSetter[iStation].SetDeviceCapability(this.m_objCapStruct );
            }

            // UTF-8/multi-font support changes ---------------------------------->
            charset = m_objExFontHelper.GetFlexibleOnlyCodepage(0);
            if (charset != null)
            {
                codepages = new int[charset.Length + 1];
                for (int i = 0; i < charset.Length; i++)
                {
                    codepages[i] = charset[i];
                }
            }
            else
            {
                codepages= new int[1];
            }
            codepages[codepages.Length - 1] = 0xff;
            UnicodeByteArray.EnabledModule(GetDeviceInfoFileName(), m_objExFontHelper.GetExtendedBlankSet(), codepages);
        }// UpdateUsingCommand()

        /// <summary>
		/// Get the name qualified output command, for class generation.<br>
		/// </summary>
        protected override void GetCommandClassName()
        {
            //Already column 30 emulation specification
            if (!m_bColumnEmulation36 && !m_bColumnEmulation34 && !m_bColumnEmulation30)
            {
                base.GetCommandClassName();
                return;
            }

            base.GetCommandClassName();

            // User specified multiple sizes command can be resepected
            if(!m_astrXmlRotateClass[0].Equals(""))
            {
                if (!m_bPropSupportUTF8)
                {
                    m_astrXmlRotateClass[0] = "jp.co.mivolix.upos.generic.pntr.cmd.genericColumnEmulateRotatePrint";
                }
                else
                {
                    m_astrXmlRotateClass[0] = "jp.co.mivolix.upos.generic.pntr.cmd.generic_MltFontColumnEmulateRotatePrint";
                }
    
                m_astrXmlRotateClassAssem[0] = "Mivolix.opos.tm.service.generic";
            }
        }//GetCommandClassName
	}
}
