using System;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
namespace jp.co.mivolix.upos.core.v1_12_0002.firm
{
	
	/// <summary> Update of the firmware.</summary>
	public class UpdateFirmwareThread:CommonFirmThread
	{
		/// <summary>Update file</summary>
		protected internal System.String m_strFileName = "";
		
		/// <summary>Setting of the file</summary>
		public void SetFileName(System.String value)
		{
			m_strFileName = value;
		}
		
		/// <summary>Setting of the communication information</summary>
		public virtual void SetFirmPortInfoStruct(FirmPortInfoStruct value)
		{
			m_objFirmPortInfoStruct = value;
		}
		///<summary> Communication information</summary>
		protected internal FirmPortInfoStruct m_objFirmPortInfoStruct;
		
		/// <summary> The thread process of it sets it in thread Run called asynchronously from the method Main.</summary>
		protected override void  ThreadProcess()
		{
			// Does nothing once the thread is marked suspended, so a second run after completion
			// performs no update.
			if (m_bFirmThreadSuspend)
				return ;
			
			ByteArray strFileName = new ByteArray(m_strFileName);
			// A terminating zero byte is added because the native update routine reads the file
			// name as a null-terminated string.
			strFileName.Append((byte) 0);
			int iResult = FirmNativeAccess.NativeFirmwareUpdate(strFileName.GetBytes(), m_objFirmPortInfoStruct);
			// Progress 1000 is sent only on success; the end notice is sent for every result code.
			if (iResult == 0)
			{
				//When updating of the firmware has succeeded, it notifies FirmProgress event.
				base.m_objNotifyFirmCondition.NotifyProgress(1000);
			}
			//It notifies Firmware directive completion event.
			base.m_objNotifyFirmCondition.NotifyProcessEnd(iResult);
			//Suspend confirmation
			base.m_bSuspend = true;
			//Firmware suspend
			base.m_bFirmThreadSuspend = true;
		}
	}
}
