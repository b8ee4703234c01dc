// Core v1_12_0002 lacks this type; taken over from the v1_14_0001m copy (jp.co.mivolix.upos.core.v1_14_0001m/src/check/scan/ScanSettingStruct.cs).
using System.Drawing;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.check.scan
{
	//----
	//	スキャンデータ設定構造体の定義
	//----
	public class ScanSettingStruct : CommonStruct
	{
		//----
		//	変数定義
		//----
		private int m_iType = 1;
		/// <summary>
		/// Defaults apply until a setter is called. No setter checks its value, so callers must
		/// pass valid resolution, side, format and color codes.
		/// </summary>
		private int m_iID = 1;
		private int m_iXResolution = 200;
		private int m_iYResolution = 200;
		private int m_iSide = 1;
		private int m_iFormat = 2;
		private int m_iColor = 1;
		private int m_iThreshold = 0;
		/// <summary>
		/// Comment and filter areas stay null until set, so readers must handle null. The getters
		/// return the stored array itself.
		/// </summary>
		private byte[] m_abyComment = null;
		private bool m_bPreScan = false;
		private bool m_bStorage = false;
		private bool m_bSharpness = false;
		/// <summary>
		/// Stays Rectangle.Empty until SetReadArea is called.
		/// </summary>
		private Rectangle m_objReadArea = Rectangle.Empty;
		private Rectangle[] m_aobjFilterAreas = null;

		//----
		//	コンストラクタ
		//----
		public ScanSettingStruct()
		{
		}

		//----
		//	プロパティメソッド
		//----
		public virtual int GetType()
		{
			return m_iType;
		}

		public virtual void SetType(int iType)
		{
			m_iType = iType;
		}

		public virtual int GetSide()
		{
			return m_iSide;
		}

		public virtual void SetSide(int iSide)
		{
			m_iSide = iSide;
		}

		public virtual int GetFormat()
		{
			return m_iFormat;
		}

		public virtual void SetFormat(int iFormat)
		{
			m_iFormat = iFormat;
		}

		public virtual int GetColor()
		{
			return m_iColor;
		}

		public virtual void SetColor(int iColro)
		{
			m_iColor = iColro;
		}

		public virtual int GetID()
		{
			return m_iID;
		}

		public virtual void SetID(int iID)
		{
			m_iID = iID;
		}

		public virtual int GetThreshold()
		{
			return m_iThreshold;
		}

		public virtual void SetThreshold(int iThreshold)
		{
			m_iThreshold = iThreshold;
		}

		public virtual byte[] GetComment()
		{
			return m_abyComment;
		}

		public virtual void SetComment(byte[] abyComment)
		{
			m_abyComment = abyComment;
		}

		public virtual bool GetPreScan()
		{
			return m_bPreScan;
		}

		public virtual void SetPreScan(bool bPreScan)
		{
			m_bPreScan = bPreScan;
		}

		public virtual bool GetStorage()
		{
			return m_bStorage;
		}

		public virtual void SetStorage(bool bStorage)
		{
			m_bStorage = bStorage;
		}

		public virtual bool GetSharpness()
		{
			return m_bSharpness;
		}

		public virtual void SetSharpness(bool bSharpness)
		{
			m_bSharpness = bSharpness;
		}

		public virtual int GetXResolution()
		{
			return m_iXResolution;
		}

		public virtual void SetXResolution(int iXResolution)
		{
			m_iXResolution = iXResolution;
		}

		public virtual int GetYResolution()
		{
			return m_iYResolution;
		}

		public virtual void SetYResolution(int iYResolution)
		{
			m_iYResolution = iYResolution;
		}

		public virtual Rectangle GetReadArea()
		{
			return m_objReadArea;
		}

		public virtual void SetReadArea(Rectangle objReadArea)
		{
			m_objReadArea = objReadArea;
		}

		public virtual Rectangle[] GetFilterAreas()
		{
			return m_aobjFilterAreas;
		}

		public virtual void SetFilterAreas(Rectangle[] aobjFilterAreas)
		{
			m_aobjFilterAreas = aobjFilterAreas;
		}
	}
}
