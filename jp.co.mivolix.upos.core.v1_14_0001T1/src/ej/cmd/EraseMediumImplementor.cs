/*
 * Runs a worker thread that erases an electronic journal by deleting the device's journal files
 * (.ejl, then .ejm) from the directory reported by the journal service. SetInstance must run first
 * to wire the file objects and service and read the device name, logical name and directory.
 * SetAsync then picks the mode before the thread starts. While it works, the class records its
 * progress in the service's erasing-content state (busy, suspended, idle or error). In
 * asynchronous mode the result is reported as an OutputComplete or DeviceError event; in
 * synchronous mode failures are thrown to the caller.
 */
using System;
using System.Threading;
using System.IO;
using Microsoft.PointOfService;
using jp.co.mivolix.upos;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.state;
namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.cmd
{
	public class EraseMediumImplementor : jp.co.mivolix.uposcommon.core.v1_14_0001.util.MivolixCommonThread
	{
		/// <summary>
		/// Folder searched for journal files, filled by SetInstance from the service header.
		/// </summary>
		protected string m_Directory;
		/// <summary>
		/// Used only in asynchronous mode, as the ID carried by the OutputComplete event.
		/// </summary>
		protected int m_OutputID;
		protected AccessToEJService m_EJService;
		protected string m_LogicalName;
		protected string m_DeviceName;
		protected BinaryIO m_BinaryIO;
		protected MarkerIO m_MarkerIO;
		/// <summary>
		/// Set by SetInstance; until then SetAsync and ThreadProcess throw EJException code 19.
		/// </summary>
		protected bool m_IsInit;
		protected bool m_bAsync;
		/// <summary>
		/// Initialize instance.
		/// </summary>
		/// <param name="binaryIO">BinaryIO instance
		/// </param>
		/// <param name="markerIO">MarkerIO instance
		/// </param>
		/// <param name="ejService">AccessToEJService instance
		/// </param>
		public virtual void SetInstance(BinaryIO binaryIO, MarkerIO markerIO, AccessToEJService ejService)
		{
			// A null service still marks the instance initialized but leaves the names and
			// directory unset; the file version is read and discarded.
			this.m_MarkerIO = markerIO;
			this.m_BinaryIO = binaryIO;
			this.m_EJService = ejService;
			System.String fileVersion = "";
			if (m_EJService != null)
			{
				m_EJService.GetHeaderVeriSpecifics(out m_LogicalName, out m_DeviceName, out fileVersion, out m_Directory);
			}
			this.m_IsInit = true;
		}
		
		/// <summary>
		/// Initialize end.
		/// </summary>
		/// <param name="Async">Async
		/// </param>
		/// <param name="OutputID">OutputID
		/// </param>
		public virtual void  SetAsync(bool Async, int OutputID)
		{
			if (!this.m_IsInit)
			{
				throw new EJException(19, "Thread not initialized");
			}
			
			this.m_bAsync = Async;
			if (Async)
			{
				this.m_OutputID = OutputID;
			}
			else
			{
				// Synchronous mode sets the base class sleep timeout to zero and keeps the
				// previous output ID.
				this.m_lSleepTimeout = 0;
			}
		}
		
		/// <summary>
        /// Thread resumes from suspend
		/// </summary>
		public override void  ResumeThread()
		{
			base.ResumeThread();
            this.m_EJService.GetEJProperties().GetStateStruct().SetErasingContentState(jp.co.mivolix.upos.core.v1_14_0001T1.ej.state.EJState.EJ_BUSY);
			// Only asynchronous mode copies the service's overall state into its common state.
			if (this.m_bAsync)
			{
				int state = this.m_EJService.GetEJProperties().GetState();
				this.m_EJService.SetCommonState(state);
			}
		}
		
		/// <summary>
        /// Suspend Thread
		/// </summary>
		public override void SuspendThread()
		{
			base.SuspendThread();
            this.m_EJService.GetEJProperties().GetStateStruct().SetErasingContentState(jp.co.mivolix.upos.core.v1_14_0001T1.ej.state.EJState.EJ_SUSPENDED);
		}
		
		/// <summary>
        /// Thread stop
		/// </summary>
        public override void StopThread()
        {
            // The state is set to idle before the base stop runs.
            this.m_EJService.GetEJProperties().GetStateStruct().SetErasingContentState(jp.co.mivolix.upos.core.v1_14_0001T1.ej.state.EJState.EJ_IDLE);
            base.StopThread();
        }

		/// <summary>
        /// Thread start
		/// </summary>
		public override void  Start()
		{
			base.Start();
		}
		
		/// <summary>
        /// Thread Main Process.
		/// </summary>
		public override void  Run()
		{
            this.m_EJService.GetEJProperties().GetStateStruct().SetErasingContentState(jp.co.mivolix.upos.core.v1_14_0001T1.ej.state.EJState.EJ_BUSY);
			if (this.m_bAsync)
			{
				int state = this.m_EJService.GetEJProperties().GetState();
				this.m_EJService.SetCommonState(state);
			}

			// Flags are cleared on entry so a stop or suspend left from an earlier run does not
			// end this one at once.
			this.m_bStop = false;
			this.m_bSuspend = false;
			while (!this.m_bStop)
			{
				if (this.m_bSuspend)
				{
					try
					{
						lock (this)
						{
							this.m_bSuspendedThread = true;
							// Waits at most one second (1000 ms times ticks per millisecond), then
							// loops to recheck the stop and suspend flags.
							System.Threading.Monitor.Wait(this, new System.TimeSpan(1000 * System.TimeSpan.TicksPerMillisecond));
						}
					}
					catch (System.Exception e)
					{
					}
				}
				else
				{
					this.m_bSuspendedThread = false;
					try 
					{
						// Only interrupt and null reference exceptions are swallowed, so an
						// EJException from the synchronous path leaves Run.
						ThreadProcess();
					}
					catch (ThreadInterruptedException e)
					{
					}
					catch (System.NullReferenceException e)
					{
					}
				}
			}								
		}
		
		/// <summary>
        /// Confirm running thread.
		/// </summary>
		/// <returns>TRUE:Alive；FALSE:Stopping
		/// </returns>
		public override bool IsAlive()
		{
			// Reports not alive when no thread object has been created yet.
			if (this.m_objThread == null)
			{
				return false;
			}
			return base.IsAlive();
		}
		
		/// <summary>
        /// ThreadMainProcess
		/// </summary>
		///
		protected override void  ThreadProcess()
		{
			if (!this.m_IsInit)
			{
				throw new EJException(19, "Thread is run before initialized");
			}
			
			if (this.m_bSuspend)
			{
				Interrupt();
				return ;
			}
			
			
			try
			{
				// Open journal files are closed and marker contents unloaded before the files are
				// deleted.
				this.m_BinaryIO.CloseCurrentFile();
				this.m_MarkerIO.CloseCurrentFile();
				this.m_MarkerIO.UnLoadMarkerContents();
				
				if (!(new DirectoryInfo(this.m_Directory)).Exists)
				{
					throw new EJException(19, "Directory does not exist");
				}
			}
			catch (System.Exception e)
			{
				// Asynchronous failure sets the error state, fires a DeviceError (extended code
				// 202, retry) and stops the loop; synchronous failure resets to idle and rethrows.
				if (this.m_bAsync)
				{
                    this.m_EJService.GetEJProperties().GetStateStruct().SetErasingContentState(jp.co.mivolix.upos.core.v1_14_0001T1.ej.state.EJState.EJ_ERROR);
                    DeviceErrorEventArgs deea = new DeviceErrorEventArgs(ErrorCode.Extended, 202, ErrorLocus.Output, ErrorResponse.Retry);
					this.m_EJService.FireOposEvent(deea, this);
					this.m_bStop = true;
					return ;
				}
				else
				{
                    this.m_EJService.GetEJProperties().GetStateStruct().SetErasingContentState(jp.co.mivolix.upos.core.v1_14_0001T1.ej.state.EJState.EJ_IDLE);
					throw ;
				}
			}
			
			try
			{
				System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(m_Directory);
				// With device name "D" and logical name "L", the patterns are "D_L*.ejl" and
				// "D_L*.ejm".
				System.String H_key = this.m_DeviceName + "_" + this.m_LogicalName;
				System.IO.FileInfo[] fiList;
				fiList = dir.GetFiles(H_key + "*.ejl");
				foreach (System.IO.FileInfo fi in fiList)
				{
					fi.Delete();
					// A stop request seen after a deletion returns at once, leaving the remaining
					// files, the erasing state and the events as they are.
					if (m_bStop)
					{
						return;
					}
				}
				fiList = dir.GetFiles(H_key + "*.ejm");
				foreach (System.IO.FileInfo fi in fiList)
				{
					fi.Delete();
					if (m_bStop)
					{
						return;
					}
				}
				
                this.m_EJService.GetEJProperties().GetStateStruct().SetErasingContentState(jp.co.mivolix.upos.core.v1_14_0001T1.ej.state.EJState.EJ_IDLE);
				
				if (this.m_bAsync)
				{
					OutputCompleteEventArgs oea = new OutputCompleteEventArgs(this.m_OutputID);
					this.m_EJService.FireOposEvent(oea, this);
				}
				
				// One complete pass ends the run loop.
				this.m_bStop = true;
			}
			catch (System.Exception e)
			{
				if (this.m_bAsync)
				{
                    this.m_EJService.GetEJProperties().GetStateStruct().SetErasingContentState(jp.co.mivolix.upos.core.v1_14_0001T1.ej.state.EJState.EJ_ERROR);
                    DeviceErrorEventArgs deea = new DeviceErrorEventArgs(ErrorCode.Extended, 202, ErrorLocus.Output, ErrorResponse.Retry);
					this.m_EJService.FireOposEvent(deea, this);
					this.m_bStop = true;
				}
				else
				{
					this.m_EJService.GetEJProperties().GetStateStruct().SetErasingContentState(jp.co.mivolix.upos.core.v1_14_0001T1.ej.state.EJState.EJ_IDLE);
					// Synchronous deletion errors reach the caller as EJException code 17.
					throw new EJException(17, "Fail to erase medium");
				}
			}
		}
	}
}
