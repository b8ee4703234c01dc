/*
 * Erases one device's electronic journal files on a worker thread, in either synchronous or
 * asynchronous mode. SetInstance must run first: it hands over the binary and marker IO objects
 * and the service, and reads the device name, logical name and managed directory. SetAsync and
 * ThreadProcess throw EJException 19 if called before it. Run keeps calling ThreadProcess until
 * m_bStop is set, and each lifecycle method writes the erasing-content state (busy, suspended,
 * idle or error) to the service's state struct. Async runs report the outcome through OPOS events,
 * while sync runs report it through exceptions.
 */
using System;
using System.Runtime;
using Microsoft.PointOfService;


namespace jp.co.mivolix.upos.ej.cmd
{
	
	/// <summary>
	/// Class that implements an erase content medium
	/// </summary>
	public class EraseMediumImplementor :jp.co.mivolix.uposcommon.util.MivolixCommonThread
	{
		//---------------------------------------------------------------------
		// Constant, Variable
		protected string m_Directory;						// Directory managed
		
		// For OutputComplete event
		protected int m_OutputID;							// ID to put the OutputCompleteEvent
		/// <summary>
		/// Supplies the header values, the state struct and event firing; nearly every later step
		/// dereferences it.
		/// </summary>
		protected AccessToEJService m_EJService;
		protected string m_LogicalName;
		protected string m_DeviceName;
		protected jp.co.mivolix.upos.ej.io.BinaryIO m_BinaryIO;
		protected jp.co.mivolix.upos.ej.io.MarkerIO m_MarkerIO;
		/// <summary>
		/// Set only by SetInstance, and checked by SetAsync and ThreadProcess.
		/// </summary>
		protected bool m_IsInit;
		protected bool m_bAsync;

		/// <summary>
		/// IO classes will pass at the initialization
		/// </summary>
		public virtual void  SetInstance(jp.co.mivolix.upos.ej.io.BinaryIO binaryIO,jp.co.mivolix.upos.ej.io.MarkerIO markerIO,AccessToEJService ejService)
		{
			m_MarkerIO = markerIO;
			m_BinaryIO = binaryIO;
			m_EJService = ejService;
			
			string strErrorText = "";
			
			if (m_EJService != null)
			{
				// The error text only satisfies the out parameter and is not kept; with a null
				// service, the names and directory stay null.
				m_EJService.GetHeaderVeriSpecifics(out m_LogicalName, out m_DeviceName, out strErrorText, out m_Directory);
			}
			
			m_IsInit = true;
		}
		
		
		//---------------------------------------------------------------------
		// Thread process method
		
		/// <summary>
		/// Sets the async mode and the output ID
		/// </summary>
		public virtual void  SetAsync(bool Async, int OutputID)
		{
			if (m_IsInit != true)
				throw new EJException(19, "Thread not initialized");
			
			this.m_bAsync = Async;

			// Only async runs keep the output ID, because only they fire OutputCompleteEvent.
			if (Async)
			{
				this.m_OutputID = OutputID;
			}
			else
			{
				// Sync mode clears the sleep timeout inherited from the base thread.
				this.m_lSleepTimeout = 0;
			}
		}

		public override void ResumeThread()
		{
			base.ResumeThread();
			m_EJService.GetEJProperties().GetStateStruct().SetErasingContentState(jp.co.mivolix.upos.ej.state.EJState.EJ_BUSY);
			// In async mode, the combined device state is pushed to the service right after the
			// erasing state becomes busy.
			if (this.m_bAsync == true)
			{
				int iDevState = m_EJService.GetEJProperties().GetState();
				m_EJService.SetCommonState(iDevState);
			}
		}
		public override void SuspendThread()
		{
			base.SuspendThread();
			m_EJService.GetEJProperties().GetStateStruct().SetErasingContentState(jp.co.mivolix.upos.ej.state.EJState.EJ_SUSPENDED);
		}
		public override void StopThread()
		{
			// The state is set to idle before the base stop, so it already reads idle when the
			// thread ends.
			m_EJService.GetEJProperties().GetStateStruct().SetErasingContentState(jp.co.mivolix.upos.ej.state.EJState.EJ_IDLE);
			base.StopThread();
		}
		public override void Start()
		{
			base.Start();
		}
		public override void Run()
		{
			m_EJService.GetEJProperties().GetStateStruct().SetErasingContentState(jp.co.mivolix.upos.ej.state.EJState.EJ_BUSY);
			if (this.m_bAsync == true)
			{
				int iDevState = m_EJService.GetEJProperties().GetState();
				m_EJService.SetCommonState(iDevState);
			}

			// Start Thread Process
			m_bStop = false;
			m_bSuspend = false;
			while (m_bStop == false)
			{
				if (m_bSuspend)
				{
					try
					{
						lock (this)
						{
							m_bSuspendedThread = true;
							// Waits at most 1000 ms per pass, so a resume or stop is noticed
							// within about a second even without a pulse.
							System.Threading.Monitor.Wait(this, 1000);
						}
					}
					catch
					{
					}
				}
				else
				{
					m_bSuspendedThread = false;
					try
					{
						// Only ThreadInterruptedException is swallowed here, so the sync-mode
						// exceptions thrown by ThreadProcess leave Run.
						this.ThreadProcess();
					}
					catch (System.Threading.ThreadInterruptedException)
					{
					}
				}
			}
		}
		public override bool IsAlive()
		{
			// A thread object that was never created counts as not alive.
			if (m_objThread == null)
			{
				return false;
			}
			return base.IsAlive();
		}

		/// <summary>
		/// Erases the journal files of this device from the managed directory
		/// </summary>
		protected override void ThreadProcess()
		{
			if (m_IsInit != true)
				throw new EJException(19, "Thread is run before initialized");

			if (m_bSuspend)
			{
				// A suspend seen here interrupts and returns, so the next loop pass enters the
				// wait branch instead.
				Interrupt();
				return;
			}

			try
			{
				// 結果ファイルを閉じる
				m_BinaryIO.CloseCurrentFile();
				m_MarkerIO.CloseCurrentFile();
				
				// The loaded marker contents are dropped so that a later erase starts from a clean state
				m_MarkerIO.UnLoadMarkerContents();

				if (System.IO.Directory.Exists(m_Directory) != true)
				{
					throw new EJException(19, "Directory does not exist");
				}
			}
			catch (System.Exception)
			{
				// On an async failure, the state is set to error, a DeviceErrorEvent with Extended
				// code 202, Output locus and Retry is fired, and the loop stops; a sync failure
				// resets the state to idle and rethrows the original exception.
				if (m_bAsync == true)
				{
					// set error state
					m_EJService.GetEJProperties().GetStateStruct().SetErasingContentState(jp.co.mivolix.upos.ej.state.EJState.EJ_ERROR);
					// fire an error with EXTENDED, RETRY
					DeviceErrorEventArgs oposEventErr = new DeviceErrorEventArgs(ErrorCode.Extended, 202, ErrorLocus.Output, ErrorResponse.Retry);
					m_EJService.FireOposEvent(oposEventErr, this);
					m_bStop = true;
					return;
				}
				else
				{
					// set state
					m_EJService.GetEJProperties().GetStateStruct().SetErasingContentState(jp.co.mivolix.upos.ej.state.EJState.EJ_IDLE);
					
					throw;
				}
			}

			try
			{
				// 電子ジャグファイルの一覧を取得
				System.IO.DirectoryInfo directory_info = new System.IO.DirectoryInfo(m_Directory);

				// For device "D" and logical name "L" the patterns become D_L*.ejl and D_L*.ejm,
				// so other devices' files in the same directory are kept.
				string strFileBase = m_DeviceName + "_" + m_LogicalName;

				// 電子ジャグファイルを削除
				foreach (System.IO.FileInfo ejljrFile in directory_info.GetFiles(strFileBase + "*.ejl"))
				{
					ejljrFile.Delete();
					
					// A stop requested during deletion ends the pass at once, leaving the
					// remaining files and the current state as they are.
					if (m_bStop)
					{
						return ;
					}
				}

				// 改ざん防止用ファイルを削除
				foreach (System.IO.FileInfo emjFile in directory_info.GetFiles(strFileBase + "*.ejm"))
				{
					emjFile.Delete();
					
					if (m_bStop)
					{
						return ;
					}
				}

				// ステータスを IDLE に戻す
				m_EJService.GetEJProperties().GetStateStruct().SetErasingContentState(jp.co.mivolix.upos.ej.state.EJState.EJ_IDLE);

				if (this.m_bAsync == true)
				{
					OutputCompleteEventArgs oposEvent = new OutputCompleteEventArgs(m_OutputID);
					m_EJService.FireOposEvent(oposEvent, this);
				}

				// One successful pass ends the loop.
				m_bStop  = true;
			}
			catch (System.Exception)
			{
				// Same handling as the first catch, except that sync mode throws EJException 17 in
				// place of the original error.
				if (m_bAsync == true)
				{
					// set error state
					m_EJService.GetEJProperties().GetStateStruct().SetErasingContentState(jp.co.mivolix.upos.ej.state.EJState.EJ_ERROR);

					// fire an error with EXTENDED, RETRY
					DeviceErrorEventArgs oposEventErr = new DeviceErrorEventArgs(ErrorCode.Extended, 202, ErrorLocus.Output, ErrorResponse.Retry);
					m_EJService.FireOposEvent(oposEventErr, this);
					m_bStop = true;
				}
				else
				{
					// set state
					m_EJService.GetEJProperties().GetStateStruct().SetErasingContentState(jp.co.mivolix.upos.ej.state.EJState.EJ_IDLE);
					
					// set exception
					throw new EJException(17, "Fail to erase medium");
				}
			}
		}
}
}
