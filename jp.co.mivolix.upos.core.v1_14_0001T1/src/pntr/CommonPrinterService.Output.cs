using System;
using System.Runtime.InteropServices;

using jp.co.mivolix.upos;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.nv;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
using jp.co.mivolix.upos.core.v1_14_0001T1.firm;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon;

using Opos.PointOfService.BasicShimServiceObjects;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	/// <summary>
	/// <para>Hold Printer function.</para>	
	/// </summary>
	/// <since>1.00 (2007/07/19)</since>
	/// <since>4.00 (2008/01/16)</since>
	/// <version>5.00</version>
public abstract partial class CommonPrinterService : PosPrinterShimBasic, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.BaseAccessToService, CheckHealthCallback, CheckHealthCallbackInteractive, jp.co.mivolix.uposcommon.util.BaseConfigProperties, jp.co.mivolix.upos.core.v1_14_0001T1.firm.BaseNotifyFirmProcess, jp.co.mivolix.upos.core.v1_14_0001T1.firm.BaseFirmEventListener, Service.jp.co.mivolix.upos.BaseGetConfirmState
{
	//
	// メソッド (非公開)
	//

	///	<summary>
	/// <para>Delete NVImage.</para>
	/// </summary>
	///
	///	<param name = "iData">
	/// <para>Store image management number. It is the number of input data.</para>
	///	</param>
	///	 
	///	<exception cref="PosControlException">
	///	<para>It signals error by UPOS exception. </para>
	///	<para>
	/// <see cref="ErrorCode"/>.<see cref="ErrorCode.Illegal"/>
	/// : Function is not supported</para>	
	///	</exception>
	/// <since>5.00</since>
	protected virtual void DeleteNVImage(int iData)
	{
		// Check for Support-NVImage.
		if (m_objNVControl != null)
		{
			int iMaxMemoryIndex = 20;
			int[] aiMemoryIndex = new int[]{0, 1};
			
			byte[] abyCommand = new byte[]{};
			int iCommandLength = 0;
			int iMemoryIndex = 0;
			
			try
			{
				for (int j = 0; j < aiMemoryIndex.Length; j++)
				{
					iMemoryIndex = aiMemoryIndex[j];
					// Confirm the printer condition for each memory.
					if (m_aobjSetBitmap[iMemoryIndex] != null)
					{
						// When offline commands can run, the condition is checked with -1 instead
						// of the memory index, so an offline printer does not block the delete.
						if ( m_bOfflineCommandExecute == false )
						{
							m_objConfirmState.ConfirmCondition(iMemoryIndex);
						}
						else
						{
							m_objConfirmState.ConfirmCondition(-1);
						}
					}
				}
			}
			catch (IllegalParameterException uE)
			{
				// The UPOS error code here is -1 with extended code 0, unlike the Illegal/1004
				// codes used for parameter errors elsewhere.
				throw new PosControlException(uE.GetMessage(), (ErrorCode)(-1), 0, uE);
			}
			catch (PrinterStateException sE)
			{
				throw m_objUPOSExceptionCreator.CreatePosControlException(sE, false);
			}

			// From the image management number, key code was removed.
			m_objNVControl.DeleteKeyCode(iData);
			
			
			// -1 means every stored image: one delete command is sent, then every bitmap slot that
			// still holds a key code is cleared.
			if (iData == -1)
			{
				try
				{
					// Acquired the byte array of information that was effected.
					abyCommand = m_objNVControl.GetDeleteNVImageCommand(iData);
					// Send an instruction to print.
					SendOutputCommand(abyCommand, true, true);
					
					// Collect statistical information when you delete the logo (const = 2007: DELETE_NV_LOGO_COUNT).
					m_objServiceHelper.CountData(2007, 1);
					
					// Delete every bitmap that has a key code.
					for (int j = 0; j < aiMemoryIndex.Length; j++)
					{
						if (m_aobjSetBitmap[j] != null)
						{
							// Key code slots are numbered 1 to iMaxMemoryIndex inclusive; slot 0
							// is never examined.
							for (int i = 1; i <= iMaxMemoryIndex; i++)
							{
								// GetKeyCode returns -1 for an empty slot.
								if (m_aobjSetBitmap[j].GetKeyCode(i) != -1)
								{
									DeleteBitmap(aiMemoryIndex[j], i, false);
								}
							}
						}
					}
				}
				catch(PosControlException trownPE)
				{
					throw trownPE;
				}
				catch (IllegalParameterException uE)
				{
					throw new PosControlException(uE.GetMessage(), (ErrorCode)(-1), 0, uE);
				}
			}
			else
			{
				// Key code index
				int iKeyCodeIndex = 0;
				// Memory index
				int iMemIndex = 0;
				try
				{
					// It will retrieve the specified key code from all the bitmap information.
					for (int j = 0; j < aiMemoryIndex.Length; j++)
					{
						if (m_aobjSetBitmap[j] != null)
						{
							for (int i = 1; i <= iMaxMemoryIndex; i++)
							{
								// Is key code of the selecting command?
								if (m_aobjSetBitmap[j].GetKeyCode(i) != -1 && 
									m_aobjSetBitmap[j].GetKeyCode(i) == iData)
								{
									iMemIndex = j;
									iKeyCodeIndex = i;
									iCommandLength++;
									abyCommand = m_objNVControl.GetDeleteNVImageCommand(iData);
									break;
								}
							}
							if (abyCommand.Length != 0)
							{
								break;
							}
						}
					}
				
					if (abyCommand.Length != 0 && iCommandLength > 0)
					{
						SendOutputCommand(abyCommand, true, true);
						
						// Collect statistical information when you delete the logo (const = 2007: DELETE_NV_LOGO_COUNT).
						m_objServiceHelper.CountData(2007, 1);
						DeleteBitmap(aiMemoryIndex[iMemIndex], iKeyCodeIndex, false);
					}
				}
				catch (PosControlException trownPE)
				{
					throw trownPE;
				}
				catch (IllegalParameterException uE)
				{
					throw new PosControlException(uE.GetMessage(), (ErrorCode)(-1), 0, uE);
				}
			}
		}
		else
		{
			throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
		}
	}
	
	///	<summary>
	/// <para>Parses the string of the storage count mode.</para>
	/// </summary>
	///
	///	<returns>
	///		<para>Values of the storage count mode.</para>
	///	</returns>
	///	<param name = "strCountMode">
	/// <para>String of the storage count mode.</para>
	///	</param>
	///	 
	///	<exception cref="PosControlException">
	///	<para>When the string is not in the defined format.</para>
	///	</exception>
	/// <since>5.00</since>
	protected virtual int[] ParseCountMode(string strCountMode)
	{
		// An empty or null mode string is rejected before Split, which would otherwise yield one
		// field and fail the count test with the same error.
		if (strCountMode == null || strCountMode == "")
		{
			throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
		}
		
		char[] acDelimiterChar = new char[]{';'};
		// Field string to separate the parameters of the storage count mode is passed.
		string[] astrCountMode = strCountMode.Split(acDelimiterChar);
		
		// It is the output data.
		int[] aiCountMode = new int[astrCountMode.Length];
		
		// In five parameters, Check whether there are no missing.
		if (aiCountMode.Length != 5)
		{
			throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
		}
		// Converts it to an integer from the string.
		for (int i = 0; i < aiCountMode.Length; i++)
		{
			// Int32.Parse throws FormatException or OverflowException for non-numeric fields;
			// neither is caught here, so they reach the caller unwrapped.
			aiCountMode[i] = Int32.Parse(astrCountMode[i].Trim());
		}
		// Range check of the 1st value.
		if (aiCountMode[ 0 ] > 0xffff )
		{
			throw new PosControlException(
				"The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
		}
		// Range check of the 2nd value.
		if (aiCountMode[ 1 ] > 0xffff )
		{
			throw new PosControlException(
				"The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
		}
		// Range check of the 3rd value.
		if (aiCountMode[ 2 ] > 0xff )
		{
			throw new PosControlException(
				"The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
		}
		// Range check of the 4th value.
		if (aiCountMode[ 3 ] > 0xff )
		{
			throw new PosControlException(
				"The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
		}
		// Range check of the 5th value.
		if (aiCountMode[ 4 ] > 0xffff )
		{
			throw new PosControlException(
				"The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
		}
		return aiCountMode;
	}
	
	///	<summary>
	/// <para>Recovers the error.</para>
	/// </summary>
	/// <since>5.00</since>
	protected virtual void RecoverError()
	{
		int iStation = m_objPrinterSetting.GetStation();
		// No selected station or no command builder for it means there is nothing to clear, so the
		// call returns quietly instead of failing.
		if (iStation == -1 || m_aobjCommandSetter[iStation] == null)
		{
			return;
		}
		byte[] abyCommand = m_aobjCommandSetter[iStation].GetCommandClearError();
		// An empty clear command means the model has no clear-error support, which is reported as
		// Illegal/1003.
		if (abyCommand.Length != 0)
		{
			// Transmit type 1 is passed explicitly here instead of the configured
			// m_iXmlOutputCompleteType.
			SendOutputCommand(abyCommand, 1, false, true);
			// Properties are refreshed after the clear so they reflect the printer's state after
			// the error.
			m_objDeviceSetting.UpdateProperties(null);
		}
		else
		{
			throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
		}
	}
	
	///	<summary>
	/// <para>Execute the LABEL format command.</para>
	/// </summary>
	///
	///	<param name = "iCommand">
	/// <para>Print command.<br/>	
	///SETCOUNTER 400<br/>	
	///SETCOUNTERMODE 401<br/>	
	///PRINTCOUNTER_TO_OPERATE 402<br/>	
	///COUNT_ERROR 403</para>
	///	</param>
	///	<param name = "iData">
	/// <para>A counter in character format.</para>
	///	</param>
	///	<param name = "object_Renamed">
	/// <para>Number of printing of the counter into the LABEL format.</para>
	///	</param>
	///	 
	///	<exception cref="PosControlException">
	///	<para>It signals error by UPOS exception. </para>
	///	<para>
	/// <see cref="ErrorCode"/>.<see cref="ErrorCode.Illegal"/>
	/// : Parameter specification error</para>	
	///	</exception>
	/// <since>5.00</since>
	protected virtual void ExecuteLabelCommand(int iCommand, int iData, object object_Renamed)
	{
		// Bit 0x100 of the other-function flags marks label counter support; without it every
		// counter command is refused.
		if ((m_objPrinterInit.GetOtherFunction() & 256) != 256)
		{
			throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
		}
		
		//
		// Variable
		//
		
		byte[] abyData = null;
		// All counter commands go to station index 0, and their commands come from
		// m_aobjCommandSetter[0] whatever station is selected.
		int iStation = 0;
		
		//
		// Command routing
		//
		
		switch (iCommand)
		{
			// SETCOUNTER
			case 400 :
				// Only 0, 1 and 2 are accepted for the counter format selector.
				if (iData != 2 &&
					iData != 1 &&
					iData != 0)
				{
					throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				
				if (object_Renamed == null || !(object_Renamed is string))
				{
					throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				
				int iCounter = 0;
				
				try
				{
					// Only FormatException is mapped; a number outside the Int32 range throws
					// OverflowException, which is not caught here.
					iCounter = Int32.Parse((string) object_Renamed);
				}
				catch (System.FormatException)
				{
					throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				
				// The counter value must be between 0 and 5 inclusive.
				if (iCounter > 5 || iCounter < 0)
				{
					throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				
				abyData = m_aobjCommandSetter[0].GetCommandCounterFormat(iCounter, iData);
				
				if (abyData.Length != 0)
				{
					// We send a command.
					SendOutputCommand(iStation, abyData, true, true);
				}
				else
				{
					throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
				}
				break;
			// SETCOUNTERMODE
			case 401 :
				if (object_Renamed == null || !(object_Renamed is string))
				{
					throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				
				// In the position storage counter of command data is generated.
				// About Array
				// ArrayNum = 0 アドレス
				// ArrayNum = 1 カウンタ目視印刷回数を超えたときの動作
				// ArrayNum = 2 ロール紙のペーパー切れ判定回数
				// ArrayNum = 3 カッター位置からタグ入り口の距離
				// ArrayNum = 4 ヘッド位置からカッター位置の距離（ヘッドからタグ入り口の距離）
				
				// CounterMode of the parsing parameter.
				int[] aiCounterMode = ParseCountMode((string) object_Renamed);
				abyData = m_aobjCommandSetter[0].GetCommandCounterMode(aiCounterMode[0], aiCounterMode[1], aiCounterMode[2], aiCounterMode[3], aiCounterMode[4]);
				
				if (abyData.Length != 0)
				{
					// We send a command.
					SendOutputCommand(iStation, abyData, true, true);
				}
				else
				{
					throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
				}
				break;
			// PRINTCOUNTER_TO_OPERATE
			case 402 :
				// The position storage counter of the command creates.
				abyData = m_aobjCommandSetter[0].GetCommandCounterPrint();
				if (abyData.Length != 0)
				{
					// We send a command.
					SendOutputCommand(iStation, abyData, true, true);
				}
				else
				{
					throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
				}
				break;
			// COUNT_ERROR
			case 403 :
				// Counter position of the command to create storage.
				if (iData > 65535 || iData < 0)
				{
					throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				abyData = m_aobjCommandSetter[0].GetCommandCounterValue(iData);
				
				if (abyData.Length != 0)
				{
					// We send a command.
					SendOutputCommand(iStation, abyData, true, true);
				}
				else
				{
					throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
				}
				break;
				
		}
	}

	/// <summary>
	/// <para>Obtains the supported function.</para>	
	/// </summary>
	///
	///	<returns>
	///		<para>Support for PosPrinter.capXXX An integer that represents the function of 'to or' .</para>
	///	</returns>
	/// <since>5.00</since>
	protected virtual int GetSupportFunction()
	{
		return m_iSupportFunction;
	}

	/// <summary>
	/// <para>Obtains the print condition offline to use in OfflineCondition property.</para>	
	/// </summary>
	///
	///	<param name = "aiData">
	/// <para>OfflineCondition Property Example Set the value in.
	/// This is instance of System.Int32[]. The size of the array should be one.</para>
	///	</param>
	///	 
	///	<exception cref="PosControlException">
	///	<para>It signals error by UPOS exception.
	/// </para>	
	///	<para>
	/// <see cref="ErrorCode"/>.
	/// <see cref="ErrorCode.Illegal"/>
	/// : Parameter specification error</para>	
	///	</exception>	
	/// <since>5.00</since>
	protected virtual void GetOfflineCondition(int[] aiData)
	{
		// 入力データのエラーチェック
		if (aiData == null || aiData.Length != 1)
		{
			throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
		}
		
		// オフラインコマンドを実行しない場合
		if (m_bOfflineCommandExecute == false)
		{
			throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
		}
		
		
		// OfflineCondition プロパティセット用の値を保存する変数
		int iResult = 0;
		// 印字状態
		PrinterStatePropStruct prop = m_objConfirmState.GetPrinterPropStruct();
		
		// 状態が決まったかどうかのフラグ
		bool bResultFlag = false;
		
		// 電源の状態チェック
		if (bResultFlag == false)
		{
			if (prop.GetPowerState() == (int) Microsoft.PointOfService.PowerState.Off)
			{
				iResult = 5;
				bResultFlag = true;
			}
		}
		
		// エラーステイタスのチェック (5001)
		if (bResultFlag == false)
		{
			if (prop.GetErrorState() == 5001)
			{
				iResult = 5;
				bResultFlag = true;
			}
		}
		
		// エラーステイタスのチェック (5004)
		if (bResultFlag == false)
		{
			if (prop.GetErrorState() == 5004)
			{
				iResult = 5;
				bResultFlag = true;
			}
		}
		
		// エラーステイタスのチェック (5002, 5003)
		if (bResultFlag == false)
		{
			if (prop.GetErrorState() == 5002 || prop.GetErrorState() == 5003)
			{
				iResult = 4;
				bResultFlag = true;
			}
		}
		
		// オフライン状態のチェック
		if (bResultFlag == false)
		{
			bool bRecOffline = prop.GetRecOffline();
			bool bSlpOffline = prop.GetSlpOffline();
			bool bOfflineExecute = prop.GetOfflineExecute();
			if (bResultFlag == false)
			{
				// Receipt offline alone gives 1 and slip offline alone gives 2; both offline gives
				// 3 only when offline execution is not in progress, otherwise the check falls
				// through to the power test.
				if (bRecOffline && !bSlpOffline)
				{
					iResult = 1;
					bResultFlag = true;
				}
			}
			if (bResultFlag == false)
			{
				if (!bRecOffline && bSlpOffline)
				{
					iResult = 2;
					bResultFlag = true;
				}
			}
			if (bResultFlag == false)
			{
				if (bRecOffline && bSlpOffline && !bOfflineExecute)
				{
					iResult = 3;
					bResultFlag = true;
				}
			}
		}
		
		// パワー状態チェック
		if (bResultFlag == false)
		{
			int iPowerState = prop.GetPowerState();
			if (iPowerState == (int) Microsoft.PointOfService.PowerState.OffOffline ||
				iPowerState == (int) Microsoft.PointOfService.PowerState.Offline)
			{
				iResult = 5;
				bResultFlag = true;
			}
		}
		
		aiData[0] = iResult;
	}

	///	<summary>
	/// <para>Data to be sent to the printer outputs to the printer.</para>
	/// </summary>
	///
	///	<param name = "abyCommand">
	/// <para>Data to send to the printer.</para>
	///	</param>
	///	<param name = "bFlow">
	/// <para>If true is the output to the printer as a user-specific commands.';' false.</para>
	///	</param>
	///	<param name = "bAppendDevice">
	/// <para>If true is flow control, performed device-specific.</para>
	///	</param>
	///	 
	///	<exception cref="PosControlException">
	///	<para>I returned exception occurred in this method. Users will be notified by exceptions in the response environment </para>
	///	</exception>
	/// <since>1.00</since>
	protected virtual void SendOutputCommand(byte[] abyCommand, bool bFlow, bool bAppendDevice)
	{
		// The value of a printed text in the transmit instruction.
		SendOutputCommand(abyCommand, m_iXmlOutputCompleteType , bFlow, bAppendDevice, -1);
	}
	
	/// <summary>
	/// <para>Data to be sent to the printer outputs to the printer.</para>	
	/// </summary>
	///
	///	<param name = "abyCommand">
	/// <para>Data to send to the printer.</para>
	///	</param>
	///	<param name = "bFlow">
	/// <para>If true is the output to the printer as user-specific commands, false.</para>
	///	</param>
	///	<param name = "bAppendDevice">
	/// <para>If true is flow control, performed device-specific.
	/// </para>	
	///	</param>
	///	<param name = "iPortTimeout">
	/// <para>The timeout value for sending to the printer specified data. 
	/// If an integer of less than zero is set and execute the value of initialization processing.
	/// </para>	
	///	</param>
	///	 
	///	<exception cref="PosControlException">
	///	<para>It occurred in this method to the return exception 
	/// of the case..</para>	
	/// </exception>	
	/// <since>1.00</since>
	protected virtual void SendOutputCommand(byte[] abyCommand, bool bFlow, bool bAppendDevice, int iPortTimeout)
	{
		// The value of a printed text in the transmit instruction.
		SendOutputCommand(abyCommand, m_iXmlOutputCompleteType , bFlow, bAppendDevice, iPortTimeout);
	}
	
	///	<summary>
	/// <para>Data to be sent to the printer outputs to the printer.</para>
	/// </summary>
	///
	///	<param name = "abyCommand">
	/// <para>Data to send to the printer.</para>
	///	</param>
	///	<param name = "iTransmitType">
	/// <para>The value of the printing text for more output.</para>
	///	</param>
	///	<param name = "bFlow">
	/// <para>If true is the output to the printer as user-specific commands, false.</para>
	///	</param>
	///	<param name = "bAppendDevice">
	/// <para>If true is flow control, performed device-specific.</para>
	///	</param>
	///	 
	///	<exception cref="PosControlException">
	///	<para>It occurred in this method to the Return exception in the case of.</para>
	///	</exception>
	/// <since>1.00</since>
	protected virtual void SendOutputCommand(byte[] abyCommand, int iTransmitType, bool bFlow, bool bAppendDevice)
	{
		// The value of a printed text in the transmit instruction.
		SendOutputCommand(abyCommand, iTransmitType, bFlow, bAppendDevice, -1);
	}
	
	/// <summary>
	/// <para>Data to be sent to the printer outputs to the printer.</para>	
	/// </summary>
	///
	///	<param name = "abyCommand">
	/// <para>Data to send to the printer.</para>
	///	</param>
	///	<param name = "iTransmitType">
	/// <para>The value of the printing text for the transmit instruction.</para>	
	///	</param>
	///	<param name = "bFlow">
	/// <para>If true is the output to the printer as user-specific commands, false.
	/// </para>	
	///	</param>
	///	<param name = "bAppendDevice">
	/// <para>If true is flow control, performed device-specific.</para>
	///	</param>
	///	<param name = "iPortTimeout">
	/// <para>The timeout value for sending to the printer specified data. 
	/// If an integer of less than zero is set and execute the value of initialization processing.
	/// </para>	
	///	</param>
	///	 
	///	<exception cref="PosControlException">
	///	<para>It occurred in this method to the Return exception 
	/// of the case.</para>	
	///	</exception>
	/// <since>1.00</since>
	protected virtual void SendOutputCommand(byte[] abyCommand, int iTransmitType, bool bFlow, bool bAppendDevice, int iPortTimeout)
	{
		// Do not append LF.
		SendOutputCommand( abyCommand , iTransmitType , bFlow, bAppendDevice, iPortTimeout, false);
	}
	
	///	<summary>
	/// <para>Data to be sent to the printer outputs to the printer.</para>
	/// </summary>
	///
	///	<param name = "abyCommand">
	/// <para>Data to send to the printer.</para>
	///	</param>
	///	<param name = "iTransmitType">
	/// <para>The value of the printing text for the transmit instruction.</para>	
	///	</param>
	///	<param name = "bFlow">
	/// <para>If true is the output to the printer as user-specific commands, false.
	/// </para>	
	///	</param>
	///	<param name = "bAppendDevice">
	/// <para>Whether or not the flow control will all perform device-specific process.</para>
	///	</param>
	///	<param name = "iPortTimeout">
	/// <para>The timeout value for sending to the printer specified data. 
	/// If an integer of less than zero is set and execute the value of initialization processing.
	/// </para>	
	///	</param>
	///	<param name = "bAppendLF">
	/// <para>Whether to add a line feed to a printer command.<br/>	
	///True : Add.<br/>	
	///False: Do not add.</para>
	///	</param>
	///	 
	///	<exception cref="PosControlException">
	///	<para>It returned exception occurred in this method.
	/// Users will be notified by exceptions in the response environment.</para>	
	///	</exception>
	/// <since>3.00</since>
	protected virtual void SendOutputCommand(byte[] abyCommand, int iTransmitType, bool bFlow, bool bAppendDevice, int iPortTimeout, bool bAppendLF)
	{
		OutputDataStruct outputData = new OutputDataStruct();
		
		// When the output to the printer data to set the device-specific information.
		outputData.SetDataInformation(abyCommand, null, null, bAppendDevice, bAppendLF);
		
		// You set the port timeout value.
		outputData.SetPortTimeout(iPortTimeout);
		
		// I put the printer data.
		SendOutputData(outputData, iTransmitType, false, bFlow, false);
	}

	///	<summary>
	/// <para>Data to be sent to the printer outputs to the printer.</para>
	/// </summary>
	///
	///	<param name = "iStationIndex">
	/// <para>Index of Station.</para>
	///	</param>
	///	<param name = "abyCommand">
	/// <para>Data to send to the printer.</para>
	///	</param>
	///	<param name = "bFlow">
	/// <para>If true is the output to the printer as user-specific commands, false.</para>
	///	</param>
	///	<param name = "bAppendDevice">
	/// <para>If true is flow control, performed device-specific.</para>
	///	</param>
	///	 
	///	<exception cref="PosControlException">
	///	<para>I returned exception occurred in this method. 
	/// Users will be notified by exceptions in the response environment.</para>	
	///	<para>
	/// <see cref="ErrorCode"/>.<see cref="ErrorCode.Busy"/> : Asynchronous output device is being used</para>	
	///	</exception>
	/// <since>1.00</since>
	protected virtual void SendOutputCommand(int iStationIndex, byte[] abyCommand, bool bFlow, bool bAppendDevice)
	{
		SendOutputCommand(iStationIndex, abyCommand, m_iXmlOutputCompleteType, bFlow, bAppendDevice);
	}
	
	/// <summary>
	/// <para>Data to be sent to the printer outputs to the printer.</para>	
	/// </summary>
	///
	///	<param name = "iStationIndex">
	/// <para>Index of Station.</para>
	///	</param>
	///	<param name = "abyCommand">
	/// <para>Data to send to the printer.</para>
	///	</param>
	///	<param name = "iTransmitType">
	/// <para>The value of the printing text for the transmit instruction.</para>	
	///	</param>
	///	<param name = "bFlow">
	/// <para>If true is the output to the printer as user-specific commands, false.</para>
	///	</param>
	///	<param name = "bAppendDevice">
	/// <para>Whether or not the flow control will all perform device-specific process.
	///</para>	
	///	</param>
	///	 
	///	<exception cref="PosControlException">
	///	<para>I returned exception occurred in this method. 
	/// Users will be notified by exceptions in the response environment.</para>	
	///	<para>
	/// <see cref="ErrorCode"/>.<see cref="ErrorCode.Busy"/> : Asynchronous output device is being used</para>	
	///	</exception>
	/// <since>1.00</since>
	protected virtual void SendOutputCommand(int iStationIndex, byte[] abyCommand, int iTransmitType, bool bFlow, bool bAppendDevice)
	{
		OutputDataStruct outputData = new OutputDataStruct();
		
		// Get the Station set of information about the device chosen on request.
		BasePrinterSetting prop = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
		BasePrinterSetting propNoChange = (BasePrinterSetting) prop.Clone();
		
		// When the output to the printer data to set the device-specific information.
		outputData.SetDataInformation(abyCommand, prop, propNoChange, bAppendDevice);
		
		SendOutputData(outputData, iTransmitType, false, bFlow, false);
	}

	///	<summary>
	/// <para>Output the data to the printer.</para>
	/// </summary>
	///
	///	<param name = "outputData">
	/// <para>Class to which the output data.</para>
	///	</param>
	///	<param name = "bAsync">
	/// <para>Flag to indicate whether asynchronous printing. True asynchronous output, synchronous output False.</para>
	///	</param>
	///	<param name = "bFlow">
	/// <para>A flag indicating whether or not the internal flow of control needs to send to the printer data. 
	/// True only control, only data output set to false.
	/// </para>	
	///	</param>
	///	<param name = "bImmediate">
	/// <para>Flag to indicate whether to the synchronous print immediately.</para>
	///	</param>
	///	 
	///	<exception cref="PosControlException">
	///	<para>In this method, return an exception to the Return instance.
	/// </para>	
	/// </exception>	
	/// <since>5.00</since>
	protected virtual void SendOutputData(OutputDataStruct outputData, bool bAsync, bool bFlow, bool bImmediate)
	{
		// The value of a printed text in the transmit instruction.
		SendOutputData(outputData, m_iXmlOutputCompleteType, bAsync, bFlow, bImmediate);
	}
	
	/// <summary>
	/// <para>Output the data to the printer.</para>	
	/// </summary>
	///
	///	<param name = "outputData">
	/// <para>Class to which the output data.
	///</para>	
	///	</param>
	///	<param name = "iTransmitType">
	/// <para>The value of the printing text for the transmit instruction.</para>	
	///	</param>
	///	<param name = "bAsync">
	/// <para>Flag to indicate whether asynchronous printing. True asynchronous output, synchronous output False.
	///</para>	
	///	</param>
	///	<param name = "bFlow">
	/// <para>A flag indicating whether or not the internal flow of control needs to send to the printer data. 
	/// True only control, only data output set to false.</para>
	///	</param>
	///	<param name = "bImmediate">
	/// <para>Flag to indicate whether to the synchronous print immediately.</para>
	///	</param>
	///	 
	///	<exception cref="PosControlException">
	///	<para>Returned when the output fails.</para>
	///	</exception>
	/// <since>5.00</since>
	protected virtual void SendOutputData(OutputDataStruct outputData, int iTransmitType, bool bAsync, bool bFlow, bool bImmediate)
	{
		// In compatible mode the initialization check is skipped, so output can be attempted
		// before initialization has completed.
		if ( m_bCompatibleMode == false )
		{
			CheckInitialized();
		}
		
		// End the insertion while the form is moving.
		if (outputData.GetStationIndex()[0] == 1)
		{
			if (m_objConfirmState.GetPrinterPropStruct().GetSlipSelect() == 1124)
			{
				EndInsertion();
			}
		}
		// Synchronous output is not allowed while the asynchronous queue still holds data.
		if (bAsync == false && bImmediate == false && m_objDataQueue.IsEmpty() == false)
		{
			throw new PosControlException( "Under asynchronous output.", ErrorCode.Busy);
		}
		
		// About Flow
		int iFlow = 1;
		
		if (bFlow == false)
		{
			iFlow = 0;
		}
		
		// Store the output time in milliseconds.
		if (m_bCreateResponseCommand == true)
		{
			// Ticks are 100 ns units, so dividing by 10000 gives milliseconds; for example
			// 50,000,000 ticks become 5000 ms.
			m_lDirectIOOutputTime = System.DateTime.Now.Ticks / 10000L;
			m_bCreateResponseCommand = false;
		}
		
		// It will hold the print ID.
		int iPrintID = m_objProperties.GetOutputID();
		
		// The state change, the output ID increment and the enqueue happen under the queue lock so
		// that each queued job gets a unique, increasing ID.
		if (bAsync && bImmediate == false)
		{
			lock ((Object) m_objDataQueue)
			{
				// In the case of a new data, Processing status set to BUSY.
				if (CommonProperties.State == Microsoft.PointOfService.ControlState.Idle)
				{
					CommonProperties.State = Microsoft.PointOfService.ControlState.Busy;
				}
				
				// Set the printer state class the state of asynchronous printing.
				if (m_objConfirmState != null)
				{
					m_objConfirmState.SetAsyncOutput(true);
				}
				
				// The iPrintID increment.
				iPrintID++;
				m_objProperties.SetOutputID(iPrintID);
				
				// Set the output information.
				outputData.SetTransmitInformation(iPrintID, iFlow, iTransmitType, m_lXmlTransmitTimeout, m_iXmlOutputBufferSize);
				
				// Stores the data in the queue.
				m_objDataQueue.SetData(outputData);
			}
		}
		else
		{
			// Set the output information.
			outputData.SetTransmitInformation(iPrintID, iFlow, iTransmitType, m_lXmlTransmitTimeout, m_iXmlOutputBufferSize);
			
			m_objOutputToPrinter.OutputToPrinter(outputData);
		}
	}

	///	<summary>
	/// <para>Registers the printed data to the print statistics information.</para>
	/// </summary>
	///
	///	<param name = "objPrintStruct">
	/// <para>Structure that contains the print data.</para>
	///	</param>
	/// <since>3.00</since>
	protected void SetPrintedData(StatisticsPrintStruct objPrintStruct)
	{
		if (m_objServiceHelper.m_objStatistics == null || objPrintStruct == null)
		{
			// If there is no object instance print statistics.
			return;
		}

		m_objServiceHelper.SetPrintData(objPrintStruct);
	}

	//
	// Processing related to the NotifyInfo interface
	//

	///	<summary>
	/// <para>Receive notification of status changes.</para>
	/// </summary>
	///
	///	<param name = "event_Renamed">
	///	<para>Status change information.</para>
	///	</param>
	///	<since>1.00</since>
	public virtual void UpdateState(StateEvent event_Renamed)
	{
		if (event_Renamed == null)
		{
			return;
		}
		
		// Notifications that arrive while the device is disabled are dropped, not deferred.
		if (base.DeviceEnabled == false)
		{
			return;
		}
		
		// Obtain the event type and the state.
		int iEventType = event_Renamed.GetEventType();
		int iState = event_Renamed.GetState();
		switch (iEventType)
		{
			// Status update
			case 1 : 
				UpdateStatusUpdate(iState);
				break;
			
			// Specifics data
			case 2 : 
				UpdateSpecifics(iState);
				break;
			
			// Callback error
			case 3 : 
				SetErrorCount(iState);
				break;
		}
	}
	
	///	<summary>
	/// <para>Receive notification of status changes.</para>
	/// </summary>
	///
	///	<param name = "iState">
	///	<para>Contents of status changes.</para>
	///	</param>
	///	<since>1.00</since>
	protected virtual void UpdateStatusUpdate(int iState)
	{
		// Upon receiving an event, updates the prop.
		UpdateStateProperties();
		
		// Power state values are queued only with power notification enabled; other states are
		// always queued.
		switch (iState)
		{
			case (int) Microsoft.PointOfService.PowerState.Online: 
			case (int) Microsoft.PointOfService.PowerState.Off: 
			case (int) Microsoft.PointOfService.PowerState.Offline: 
			case (int) Microsoft.PointOfService.PowerState.OffOffline: 
				
				// Power events are only queued when power notification is enabled.
				if (base.PowerNotify != PowerNotification.Enabled)
				{
					return;
				}
				
				break;
			
			default: 
				break;
		}
		
		StatusUpdateEventArgs statusEvent = new StatusUpdateEventArgs(iState);
		QueueEvent(statusEvent);
	}
	
	///	<summary>
	/// <para>Updates information of the Printer state class.</para>
	/// </summary>
	/// <since>1.00</since>
	protected virtual void UpdateStateProperties()
	{
		try
		{
			PrinterStatePropStruct propStruct = m_objConfirmState.GetPrinterPropStruct();
			
			// Update Status
			for (int iCount = 0; iCount < 3; iCount++)
			{
				// Only if a capability
				if (GetCapPresent(iCount))
				{
					int iPaperState = propStruct.GetPaperState(iCount);
					if (iPaperState == 0)
					{
						m_objProperties.SetStnNearEnd(false, iCount);
						m_objProperties.SetStnEmpty(false, iCount);
					}
					else if (iPaperState == 1)
					{
						m_objProperties.SetStnNearEnd(true, iCount);
						m_objProperties.SetStnEmpty(false, iCount);
					}
					else
					{
						m_objProperties.SetStnNearEnd(false, iCount);
						m_objProperties.SetStnEmpty(true, iCount);
					}
				}
			}
			
			
			// Cover opens are counted only on the closed-to-open transition, so repeated
			// notifications while the cover stays open count once.
			if (m_objProperties.GetCoverOpen() == false && propStruct.GetCoverOpen() == true)
			{
				int iStationIndex = m_objPrinterSetting.GetStation();
				switch (iStationIndex)
				{
					case 0 : 
						// In the case of cover open (const = 2016: COVER_OPEN_COUNT),
						m_objServiceHelper.CountData(2016, 1);
						break;
					
					case 1 : 
						// Turned to form in the case of cover open (const = 2020: PAPER_READY_COVER_OPEN_COUNT)
						m_objServiceHelper.CountData(2020, 1);
						break;
					
					default : 
						// In the case of cover open (const = 2016: COVER_OPEN_COUNT),
						m_objServiceHelper.CountData(2016, 1);
						break;
				}
			}
			m_objProperties.SetCoverOpen(propStruct.GetCoverOpen());
			
			// Only if PowerNotifycation enable, store power state.
			if (base.PowerNotify == PowerNotification.Enabled)
			{
				// Set the electric state.
				int iPowerState = propStruct.GetPowerState();
				
				// If the state could not be obtained, "Offline" is set ("OffOffline" with standard power reporting).
				if (iPowerState == 0)
				{
					iPowerState = (int) Microsoft.PointOfService.PowerState.Offline;
					
					if (CommonProperties.CapPowerReporting == Microsoft.PointOfService.PowerReporting.Standard)
					{
						iPowerState = (int) Microsoft.PointOfService.PowerState.OffOffline;
					}
				}
				// USB serial compatible mode, the USB connection state to switch the power state.
				if (m_bUSBSerialCompatible == true)
				{
					if (iPowerState == (int) Microsoft.PointOfService.PowerState.Off ||
						iPowerState == (int) Microsoft.PointOfService.PowerState.Offline)
					{
						iPowerState = (int) Microsoft.PointOfService.PowerState.OffOffline;
					}
				}
				// Any value other than the four known power states is reported as Online.
				switch (iPowerState)
				{
					case (int) Microsoft.PointOfService.PowerState.Online: 
						iPowerState = (int) Microsoft.PointOfService.PowerState.Online;
						break;
					case (int) Microsoft.PointOfService.PowerState.Off: 
						iPowerState = (int) Microsoft.PointOfService.PowerState.Off;
						break;
					case (int) Microsoft.PointOfService.PowerState.Offline: 
						iPowerState = (int) Microsoft.PointOfService.PowerState.Offline;
						break;
					case (int) Microsoft.PointOfService.PowerState.OffOffline: 
						iPowerState = (int) Microsoft.PointOfService.PowerState.OffOffline;
						break;
					default:
						iPowerState = (int) Microsoft.PointOfService.PowerState.Online;
						break;
				}
				
				m_objProperties.SetPowerState(iPowerState);
			}
		}
		catch (IllegalParameterException)
		{
			// Processing continues if failed to update the printer state.
		}
	}
	
	///	<summary>
	/// <para>Receive notification of status changes.</para>
	/// </summary>
	///
	///	<param name = "iState">
	///	<para>Contents of status changes.</para>
	///	</param>
	///	<since>1.00</since>
	protected virtual void UpdateSpecifics(int iState)
	{
		// State 3 does not change the slip side; it only marks a slip cancel, which is handled on
		// the next status response.
		if (iState == 3)
		{
			m_bCancelSlip = true;
			return;
		}
		
		// Print side of the slip.
		int iSlipSide = 0;
		
		switch (iState)
		{
			case 1 : 
				iSlipSide = 1;
				break;
			
			case 2 : 
				iSlipSide = 2;
				break;
			
			default: 
				iSlipSide = 0;
				break;
		}
		
		UpdateSlipProperties(iSlipSide);
	}
	
	///	<summary>
	/// <para>Updates Slip Properties.</para>
	/// </summary>
	///
	///	<param name = "iSlipSide">
	///	<para>Print side of the slip.</para>
	///	</param>
	///	<since>1.00</since>
	protected virtual void UpdateSlipProperties(int iSlipSide)
	{
		m_objProperties.SetSlpPrintSide(iSlipSide);
		int iNewDefaultStation = 1;
		
		try
		{
			switch (iSlipSide)
			{
				case 1 : 
					if (m_iCurrentSlipIndex >= 0)
					{
						iNewDefaultStation = 1;
					}
					else
					{
						iNewDefaultStation = 1;
					}
					m_iLastSelectStation = 1;
					break;
				
				case 2 : 
					if (m_iCurrentSlipIndex >= 0)
					{
						iNewDefaultStation = 1;
					}
					else
					{
						iNewDefaultStation = 1;
					}
					m_iLastSelectStation = 1;
					break;
				
				default: 
					if (m_iCurrentSlipIndex >= 0)
					{
						iNewDefaultStation = 0;
					}
					else
					{
						iNewDefaultStation = 0;
					}
					// With no slip side the default station reverts to 0 and the last selection is
					// reset; with either slip side station 1 is selected.
					ResetDefaultStation();
					break;
			}
			
			// Both property default station select in the column clear the device side.
			m_objDeviceSetting.SetStation(-1);
			m_objPrinterSetting.SetStation(iNewDefaultStation);
		}
		catch (System.Exception) 
		{
		}
	}
	
	///	<summary>
	/// <para>Error cancel.</para>
	/// </summary>
	/// <since>1.00</since>
	protected virtual void CancelErrorCondition()
	{
		int iStation = m_objPrinterSetting.GetStation();
		// With no valid station, station 0's command builder is used for the clear.
		if (iStation == -1 || m_aobjCommandSetter[iStation] == null)
		{
			iStation = 0;
		}
		
		int iOtherFunc = m_objPrinterInit.GetOtherFunction();
		byte[] abyCommand = new byte[]{};
		
		// Waiting for messages to cancel if after the error is cleared the data 
		// remains in the printer still data must be cleared.
		if ((iOtherFunc & 0x200000) != 0)
		{
			// Discard buffered data
			ClearWritingData( true );
			abyCommand = m_aobjCommandSetter[iStation].GetCommandClearData();
		}
		else
		{
			abyCommand = m_aobjCommandSetter[iStation].GetCommandClearError();
		}
		
		try
		{
			// A flag in order to clear the status changes.
			m_objConfirmState.SetClear(true);
			
			OutputDataStruct outputData = new OutputDataStruct();
			
			outputData.SetDataInformation(abyCommand, null, null, true);
			
			// Immediate-request mode is entered before the send and always left in finally, so the
			// asynchronous thread is not left paused.
			m_objAsyncThread.WaitImmediateRequest(true, m_lXmlTransmitTimeout);
			// The wait-for-print is suspended only around this send, which is made immediate so it
			// passes a non-empty async queue.
			m_objOutputToPrinter.SetIgnoreWaitForPrint(true);
			SendOutputData(outputData, 1, false, false, true);
			m_objOutputToPrinter.SetIgnoreWaitForPrint(false);
			
			m_objDeviceSetting.UpdateProperties(null);
		}
		catch (PosControlException)
		{
			// The clear flag is turned off when the error could not be cleared.
			m_objConfirmState.SetClear(false);
		}
		finally
		{
			m_objOutputToPrinter.SetIgnoreWaitForPrint(false);
			// Stop sending priority instruction.
			m_objAsyncThread.WaitImmediateRequest(false, m_lXmlTransmitTimeout);
		}
	}

	//
	// Manage the process in accordance with an initialization and callback notification of initialization complete event.
	//
	
	///	<summary>
	/// <para>The notification of initialization completed.</para>
	/// </summary>
	///
	///	<param name = "event_Renamed">
	/// <para>Initialized event.</para>
	///	</param>
	/// <since>1.00</since>
	public virtual void NotifyInitComplete(jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init.PrinterInitializeEvent event_Renamed)
	{
		String strVersion = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
		if ( m_bCompatibleMode == false )
		{
			// Enable the device when DeviceEnabled was requested during initialization.
			if (m_bDuringDeviceEnabled)
			{
				EnableDevice();
				m_bDuringDeviceEnabled = false;
			}
			// This class is initialized.
			m_bInitialized = true;
		}
		
		// Device Statistics correspondence.
		if (m_bXmlSupportStats)
		{
			// Statistics are saved and, if needed, rebuilt only when the reset count differs from
			// the one seen at claim.
			if (event_Renamed.GetResetCount() != m_iClaimResetCounter)
			{
				// Notify the statistics helper of the re-initialization.
				m_objServiceHelper.NotifyInitialization(false, event_Renamed.GetResetCount());
				
				// Save statistical information.
				m_objServiceHelper.SaveStatisticsData(false);
				
				// When the serial number of the device differs from the retained one, the statistics instance is regenerated.
				if (m_objPrinterInit.GetSerialNo() != null && m_objPrinterInit.GetSerialNo().Length != 0 
					&& m_objServiceHelper.GetDeviceSerialNumber() != null && m_objServiceHelper.GetDeviceSerialNumber().Length != 0 
					&& !m_objServiceHelper.GetDeviceSerialNumber().Equals(m_objPrinterInit.GetSerialNo()) )
				{
					// Delete the old instance.
					m_objServiceHelper.DeleteStatisticsInstance();
					
					// Generation of information the service is gathering (serial number information, etc.).
					m_objServiceHelper.CreateDataStruct(
						m_strXmlStatisticsClass, 
						m_strXmlStatisticsClassAssem, 
						m_objPrinterInit.GetSerialNo(),
						m_objPrinterInit.GetFirmVersion(),
						m_objPortInitStruct.GetPortType(),
						m_strPhysicalDeviceName);
					m_objServiceHelper.CreateStatisticsInstance(m_objPort);
				}
			}
		}
		
		// Set the information when the device is cold reset.
		if (event_Renamed.GetResetCount() > m_iResetCounter)
		{
			if (m_objDeviceSetting != null)
			{
				// Property Refresh.
				m_objDeviceSetting.UpdateProperties(null);
				// Specific printer setting.
				if (m_objPrinterSetting != null)
				{
					// The Unicode settings depend on device setting 2: 2 selects character set 8,
					// 4 or 16 select 0 or 15 by configuration, anything else selects 0. Kanji mode
					// is always -1.
					switch ((int)m_objPrinterInit.GetDeviceSetting(2))
					{
						case 2:
							m_objPrinterSetting.SetInternationalCharForUnicode(8);
							m_objPrinterSetting.SetKanjiModeForUnicode(-1);
							break;
						
						case 4:
						case 16:
							if (m_bXMLDefalutICSMatchingUnicodeModule)
							{
								m_objPrinterSetting.SetInternationalCharForUnicode(0);
							}
							else
							{
								m_objPrinterSetting.SetInternationalCharForUnicode(15);
							}
							m_objPrinterSetting.SetKanjiModeForUnicode(-1);
							break;
						
						default:
							m_objPrinterSetting.SetInternationalCharForUnicode(0);
							m_objPrinterSetting.SetKanjiModeForUnicode(-1);
							break;
					}
				}
			}
		}
		// Unicode settings when the device was not reset.
		else if (m_objPrinterSetting != null)
		{
			switch ((int)m_objPrinterInit.GetDeviceSetting(2))
			{
				case 2:
					m_objPrinterSetting.SetInternationalCharForUnicode(8);
					m_objPrinterSetting.SetKanjiModeForUnicode(-1);
					break;
				
				case 4:
				case 16:
					if (m_bXMLDefalutICSMatchingUnicodeModule)
					{
						m_objPrinterSetting.SetInternationalCharForUnicode(0);
					}
					else
					{
						m_objPrinterSetting.SetInternationalCharForUnicode(15);
					}
					m_objPrinterSetting.SetKanjiModeForUnicode(-1);
					break;
				
				default:
					m_objPrinterSetting.SetInternationalCharForUnicode(0);
					m_objPrinterSetting.SetKanjiModeForUnicode(-1);
					break;
			}
		}
		
		// Was obtained during initialization settings and method offline execute.
		jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateCapStruct stcps = m_objPrinterInit.GetPrinterStateCapStruct();
		// The offline-execute flag is read only here, so GetOfflineCondition and DeleteNVImage use
		// the default until initialization completes.
		m_bOfflineCommandExecute = stcps.GetOfflineCommandExecuteFunction();
		m_objServiceHelper.SetOfflineCommandExecute(m_bOfflineCommandExecute);
		
		// Print state notification initialization complete.
		m_objConfirmState.EndInitialize(event_Renamed.GetResetCount());
	}
	
	///	<summary>
	/// <para>Receive notification from callback device.
	/// </para>	
	/// </summary>
	///
	///	<param name = "event_Renamed">
	/// <para>Printer response event.</para>
	///	</param>
	/// <since>1.00</since>
	public virtual void NotifyPrinterResponse(PrinterResponseEvent event_Renamed)
	{
		if (event_Renamed == null)
		{
			return ;
		}
		
		// If nobody uses the target does not receive
		if (base.DeviceEnabled == false)
		{
			return ;
		}
		
		// Received data, to distinguish the response type from the event.
		int iResType = event_Renamed.GetResponseType();
		
		switch (iResType)
		{
			case 1 : 
				
				//　キャンセル中の場合はエラーリカバリを行なう。
				if (m_bCancelSlip == true)
				{
					CancelErrorCondition();
					m_bCancelSlip = false;
				}
				if (m_bClearError == true)
				{
					CancelErrorCondition();
					m_bClearError = false;
				}
				m_iASBResponse = event_Renamed.GetResponseInt();
				break;

			case 8 :
				NotifyPowerEvent(event_Renamed);
				m_iPowerResponse = event_Renamed.GetResponseInt();
				break;

			case 64 :
				byte[] abyData = event_Renamed.GetResponseByteArray();
				// Responses shorter than three bytes are ignored; the code reads index 1 and needs
				// the full header.
				if (abyData.Length < 3)
				{
					return ;
				}
				// The second byte selects the response kind; masking with 0xff turns the
				// signed-looking byte into 0..255 before it is passed on.
				int iMsb = (abyData[1]);
				iMsb &= 0xff;
				ConvertGSResponse(iMsb, abyData);
				CheckDirectIOEvent(abyData);
				break;
			
			case 1024 :
				abyData = event_Renamed.GetResponseByteArray();
				if (abyData.Length < 3)
				{
					return ;
				}
				int iResponseContent = abyData[1];
				iResponseContent &= 0xff;
				// Keep the response data when the response content is 0x3A.
				if (iResponseContent == 0x3A)
				{
					m_abyResponseData = abyData;
				}
				break;
			
			case 32 :
			case 65536 :
				FireResponseEvent(event_Renamed.GetResponseByte());
				break;
			
			case 256 :
				// Melody end response.
				abyData = event_Renamed.GetResponseByteArray();
				// A melody end needs four or more bytes with header 0x37 0x54 0x30 and status
				// 0x00; anything else is ignored.
				if (abyData.Length < 4 ||
					abyData[0] != 0x37 ||
					abyData[1] != 0x54 ||
					abyData[2] != 0x30)
				{
					break;
				}
				if (abyData[3] != 0x00)
				{
					break;
				}
				m_bMelodyStop = true;
				break;

			case 512 :
				CheckDirectIOEvent(event_Renamed.GetResponseByteArray());
				break;
			
			default :
				break;
		}
	}
	
	///	<summary>
	/// <para>Direct IO event.</para>
	/// </summary>
	///
	///	<param name = "abyData">
	/// <para>Data to be QueueEvent in DirectIOEvent.</para>
	///	</param>
	///	<since>5.00</since>
	protected virtual void CheckDirectIOEvent(byte[] abyData)
	{
		if (abyData == null || abyData.Length == 0)
		{
			return ;
		}
		// Only the listed response kinds after 0x37 are forwarded; every 0x5F response is
		// forwarded. Other first bytes raise no event.
		if (abyData[0] == 0x37)
		{
			// A one-byte array starting with 0x37 throws IndexOutOfRangeException here, because
			// only empty arrays are rejected above.
			byte byResponseContent = abyData[1];
			
			if (byResponseContent == 0x28
				|| byResponseContent == 0x29
				|| byResponseContent == 0x2B
				|| (byResponseContent >= 0x30 && byResponseContent <= 0x32)
				|| byResponseContent == 0x3A
				|| (byResponseContent >= 0x3F && byResponseContent <= 0x44)
				|| (byResponseContent >= 0x70 && byResponseContent <= 0x74)
				|| byResponseContent == 0x76)
			{
				FireResponseEvent(abyData);
			}
		}
		else if (abyData[0] == 0x5F)
		{
			FireResponseEvent(abyData);
		}		

	}

}
}
