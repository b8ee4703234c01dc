// Core v1_12_0002 lacks this type; taken over from the v1_14_0001m copy (jp.co.mivolix.upos.core.v1_14_0001m/src/check/scan/ScanCapStruct.cs).
using System;
using CommonStruct = jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct;
namespace jp.co.mivolix.upos.core.v1_12_0002.check.scan
{
	
	/// <summary>
	/// Holds which optional scanner features are available. Every flag is false until it is set.
	/// </summary>
	public class ScanCapStruct:CommonStruct
	{
		
		//
		// Sharpness support
		//
		private bool m_bSupportSharpness;
		//
		// Memory storage support
		//
		private bool m_bSupportStorage;
		//
		// Binary drawing support
		//
		private bool m_bSupportBinary;
		// 
		//  Card support
		// 
		private bool m_bSupportCard;
		
		//
		// Constructor
		//
		public ScanCapStruct():base()
		{
		}
		
		//
		// Acquire the value of up
		//
		public virtual bool GetSupportSharpness()
		{
			return m_bSupportSharpness;
		}
		
		//
		// Define the value of up
		//
		public virtual void  SetSupportSharpness(bool bSupportSharpness)
		{
			this.m_bSupportSharpness = bSupportSharpness;
		}
		
		//
		// Acquire the value of up
		//
		public virtual bool GetSupportStorage()
		{
			return m_bSupportStorage;
		}
		
		//
		// Define the value of up
		//
		public virtual void  SetSupportStorage(bool bSupportStorage)
		{
			this.m_bSupportStorage = bSupportStorage;
		}
		
		//
		// Acquire the value of up
		//
		public virtual bool GetSupportBinary()
		{
			return m_bSupportBinary;
		}
		
		//
		// Define the value of up
		//
		public virtual void  SetSupportBinary(bool bSupportBinary)
		{
			this.m_bSupportBinary = bSupportBinary;
		}


		// 
		//  Acquire the value of B card support up
		// 
		public virtual bool GetSupportCard()
		{
			return m_bSupportCard;
		}
		
		// 
		//  Define the value of B card support up
		// 
		public virtual void  SetSupportCard(bool bSupportCard)
		{
			this.m_bSupportCard = bSupportCard;
		}
	}
}
