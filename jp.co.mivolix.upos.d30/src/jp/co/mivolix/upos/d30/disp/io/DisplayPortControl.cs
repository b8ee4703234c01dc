/*
 * Display port control that works out the actual port type while creating the printer, querying a
 * USB device through IoControl. When a POS printer name is configured and the port is not USB, it
 * builds the printer state, initializer and response analyzer from configuration, then initializes
 * the printer and registers its listeners. GetBaseTime turns the serial baud rate, or a fixed rate
 * for other port types, into the base send time.
 */
namespace jp.co.mivolix.upos.d30.disp.io
{
	using System;
	using jp.co.mivolix.pos.comm.v4_0001;
	using jp.co.mivolix.uposcommon.util;
	using jp.co.mivolix.upos.core.v1_12_0001.pntr.init;
	using jp.co.mivolix.upos.core.v1_12_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using PortTypeConst = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.Constant;
using PrinterStateFactory = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateFactory;
using CommonProperties = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties;

	/// <summary>
	/// 通信ポートを制御するクラスです。
	/// </summary>
	public class DisplayPortControl : jp.co.mivolix.upos.core.v1_14_0001T1.disp.io.DisplayPortControl
	{
		/// <summary>
		/// 基本時間(ms/10000bit)を取得します。
		/// </summary>
		/// <returns>基本時間(ms/10000bit)</returns>
		protected override float GetBaseTime()
		{
			float fltSendBaseTime = 0;
			int   even_intWork    = 0;

			// 本体通信ポート

			if(m_objDisplayPortStruct.GetPortType() == 0)
			{
				if(m_objDisplayPortStruct.GetPortInitStruct() is SerialInitStruct)
				{
					even_intWork = ((SerialInitStruct)m_objDisplayPortStruct.GetPortInitStruct()).GetBaudRate();

				}
			}
			else
			{
				even_intWork = 11520;

			}

			// Example: a baud rate of 9600 gives 10000 / 9600 ≈ 1.042, and the fixed 11520 gives
			// about 0.868.
			fltSendBaseTime = 10000f / even_intWork;

			return fltSendBaseTime;
		}

		/// <summary>
		/// POSPrinterのインスタンスを生成します。
		/// </summary>

		protected override void CreatePrinterInstance(UPOSEntry objEntry)
		{
		 	// ﾊﾞｰｼﾞｮﾝ
			string strUposVersion = CommonProperties.GetUposVersion();

			PortHandlerIOStruct objPrinterStatus = new PortHandlerIOStruct();
			byte[]              data             = null;
			int                 port_type        = 0;

			if(m_objDisplayPortStruct.GetPortType() == PortTypeConst.USB)
			{
				// For USB, the device is queried so that the port type it reports can replace the
				// generic USB value.
				objPrinterStatus = GetUSBPortType(this.m_objPort);

				data = objPrinterStatus.GetRecvData();
				// The first four received bytes are packed into one int by shifting: bytes 0,0,0,2
				// give 2, and a first byte of 1 adds 1 << 28.
				port_type = (data[0] << 28) + (data[1] << 20) + (data[2] << 12) + data[3];
			}
			else
			{
				port_type = m_objDisplayPortStruct.GetPortType();
			}

			// Printer objects are built only when a POS printer name is set and the resolved type
			// is not USB.
			if(!m_objDisplayPortStruct.GetPOSPrinterName().Equals("") &&
				port_type != PortTypeConst.USB)
			{

				// Each setting read swallows its exception, so a missing or unreadable entry
				// leaves the field at its current value.
				try
				{
					m_bOfflineCommandExecuteSetting = objEntry.GetBooleanValue("OfflineExecutionDevice");
				}
				catch (Exception)
				{	
				}

				try
				{
					m_bOfflineCommandExecute        = objEntry.GetBooleanValue("OfflineExecutionInitializeSetting");
				}
				catch (Exception)
				{	
				}

				m_objBaseConfirmState   = PrinterStateFactory.CreateInstance(objEntry, m_objDisplayPortStruct.GetPOSPrinterName());

				m_objPrinterInit        = PrinterInitializeFactory.CreateInstance(m_objPort, m_objDisplayPortStruct.GetPrinterInitClassName(), m_objDisplayPortStruct.GetPrinterInitAssemName());

				m_objBasePrinterResponse = ResponseAnalyzerFactory.CreateInstance(m_objPort, m_objDisplayPortStruct.GetPrinterAnalyzerClassName(), m_objDisplayPortStruct.GetPrinterAnalyzerAssemName());

			  	if(!IsPOSPrinterInstance())
			  	{
			  		// インスタンスを正しく生成できない場合は、例外を上げる。
			  		throw new DisplayIOException(DisplayIOConst.DISPLAY_ERROR_OFFLINE, "Failed to create an instance of the printer.");
			  	}

				// 初期化

				InitalizePrinter();

				// 応答解析でのポーリング通知
				if (strUposVersion == "true")
				{
			  		// Response polling notifications are subscribed only when the version setting
			  		// string equals "true".
			  		m_objBasePrinterResponse.AddPrinterResponseListener(new NotifyPrinterResponse(this.NotifyPrinterResponse), false);

				}
			  	m_objPrinterInit.AddPrinterInitializeListener(new NotifyInitComplete(this.NotifyInitComplete));
			}
			// The output buffer size is read whatever the port type or printer setting, and if the
			// read fails the field keeps its value.
			try
			{
				m_iXmlOutputBufferSize					= objEntry.GetIntValue("OutputBufferSize");
			}
			catch (Exception)
			{	
			}
		}
		/// <summary>
		/// PortHandlerのステータスを返します。
		/// </summary>
		/// <param name="objPort">通信ポート</param>
		/// <returns>ポートハンドラI/Oを返します</returns>

		protected PortHandlerIOStruct GetUSBPortType(BasePortControl objPort)
		{
			// The request uses command ID 1 with no send data and a 127-byte receive buffer, and
			// with a null port it is returned unsent.
			PortHandlerIOStruct ioctl_data = new PortHandlerIOStruct();
			byte[] send_data = null;
			byte[] recv_buf = new byte[127];

			ioctl_data.SetCommandID(1);
			ioctl_data.SetSendData(send_data, 0);
			ioctl_data.SetRecvBuffer(recv_buf);
			ioctl_data.SetRecvByte(0);

			if (objPort == null)
				return (ioctl_data);

			// The current async mode is saved so that the finally block can restore it even if
			// IoControl throws.
			bool mode = objPort.GetAsyncMode();
			try
			{
				objPort.SetAsyncMode(false);
			}
			catch (Exception e)
			{
			}
			try
			{
				objPort.IoControl(ioctl_data);
			}
			catch (Exception e)
			{
			}
			finally
			{
				try
				{
					objPort.SetAsyncMode(mode);
				}
				catch (Exception e)
				{
				}
			}
			// Every exception is swallowed, so the caller gets the struct back whether or not the
			// request reached the device.
			return (ioctl_data);
		}
	}
}
