using System;
using System.IO;


namespace jp.co.mivolix.pos.comm.v3_0001
{
	public class LogPortIO : BasePortIO, BasePortUSBSerialCompatible
	{
		
		protected BasePortIO m_portInner = null;				///<summary>wrapped port</summary>
		protected int m_iLogLevel = (int)LOG_LEVEL.LOG_NORMAL;	///<summary>Acquisition level log</summary>
		protected int m_iLogMaxLen = 10240;						///<summary>The maximum log file size</summary>
		protected string m_strLogFileName = null;               ///<summary>Log file name</summary>
		protected FileInfo m_objFile = null;                    ///<summary>Record the log file information</summary>
		protected int m_iLastPower = (int)POWER_ST.INVALID_POWER;		///<summary>Previous power state for the change log</summary>
		protected int m_iLastPortState = (int)PORT_ST.INVALID_STATUS;	///@brief Previous port state for the change log
		protected int m_iLastFlowControl = (int)FLOW_CONTROL.INVALID_FLOW_CONTROL;		///@brief Previous flow control state for the change log
		protected string m_strLineFeed = Environment.NewLine;

		
		///<summary>Constructor</summary>
		///@attention none
		///@param none
		///@return none
		///@see none
		public LogPortIO( )
		{
		}
	
		
		///@please refer to base class<see cref="opos.io.comm.BasePortIO#Init"></see>start.
		///@see opos.io.comm.PortInitStruct
		///@please refer to base class<see cref="opos.io.comm.BasePortIO#Init"></see>end.
		public virtual void Init( PortInitStruct pii ) //
		{
			//Confirm the unit is not initialized yet, throw if already
			if( m_portInner != null )
			{
				// A second Init without a Term in between is rejected, even though the error
				// code's name suggests the opposite.
				throw new CommControlException( ASSERT.UNINITED_OBJECT );
			}

			//Acquire the log settings
			PortLogStruct pls = pii.GetLogStruct();
			if( pls == null )
			{
				throw new CommControlException( ASSERT.INVALID_STRUCT );
			}
			m_strLogFileName = pls.GetLogFileName();
			m_iLogLevel = pls.GetLogLevel();
			m_iLogMaxLen = pls.GetLogMaxSize();
			if ((m_strLogFileName == null) || (m_strLogFileName.Equals("")))
			{
				throw new CommControlException(ASSERT.INVALID_STRUCT);
			}

			//Initialization - log activation
			InitializeLog( m_strLogFileName );

			//Port class
			try
			{
				string strAsmName = pii.GetAssemblyName();
				if( strAsmName == null || "".Equals( strAsmName ) )
				{
					// When no assembly name is given, the class name must be resolvable by
					// Type.GetType, meaning it is assembly-qualified or lives in a loaded
					// assembly. Otherwise ioIns is null and the NullReferenceException becomes
					// INVALID_STRUCT below.
					Type ioIns = Type.GetType( pii.GetIoClassName() );
					System.Reflection.ConstructorInfo objConstructorInfo = ioIns.GetConstructor( Type.EmptyTypes );
					m_portInner = (BasePortIO)objConstructorInfo.Invoke( null );
				}
				else
				{
					System.Runtime.Remoting.ObjectHandle ioIns;
					Object ioObj;
					try
					{
						// The value is first tried as an assembly display name. If that throws, it
						// is retried as a file path.
						ioIns = Activator.CreateInstance(strAsmName, pii.GetIoClassName());
					}
					catch
					{
						ioIns = System.Activator.CreateInstanceFrom(strAsmName, pii.GetIoClassName());
					}
					ioObj = ioIns.Unwrap();
					if( !(ioObj is BasePortIO) )
					{
						throw new CommControlException( ASSERT.INVALID_STRUCT, "IoClassNameプロパティで指定されたクラスは有効なI/Oクラスではありません。" );
					}
					m_portInner = (BasePortIO)ioObj;
				}
			}
			catch( CommControlException e )
			{
				// This rethrow is needed because the next catch would otherwise rewrap the
				// CommControlException into INVALID_STRUCT and lose its code.
				throw e;
			}
			catch( Exception e )
			{
				throw new CommControlException( ASSERT.INVALID_STRUCT, e.Message );
			}
			try
			{
				m_portInner.Init( pii );
			}
			catch( CommControlException e )
			{
				// A failed inner Init leaves the wrapper uninitialized, so Init can be called
				// again.
				m_portInner = null;
				ExitLog();
				throw e;
			}
		}
	
		
		///<summary>Log output is initialized ready.</summary>
		///<remarks>
		///@attention none
		///@param strFileName log file path
		///@see none
		///</remarks>
		protected virtual void InitializeLog( string strFileName )
		{
			FileInfo objFi = new FileInfo( strFileName );
			if( objFi.Exists )
			{
				//Write to the file if you have the authority to confirm
				FileStream io = null;
				try
				{
					// Opening for write only checks for permission. OpenWrite does not truncate,
					// so the existing contents are kept.
					io = File.OpenWrite( strFileName );
					io.Close();
				}
				catch
				{
					throw new CommControlException(ASSERT.LOG_FILE_NOT_WRITEABLE, m_strLogFileName + " ファイルは書き込みできません。");
				}
				io = null;
				//--- Write to the file if you have the authority to confirm
			} else
			{
				//file creation
				try
				{
					objFi.Create().Close();
				} catch (Exception)
				{
					throw new CommControlException(ASSERT.LOG_FILE_NOT_WRITEABLE, m_strLogFileName + " ファイルはの生成に失敗しました。");
				}
				//--- file creation
			}
			m_objFile = objFi;
		}
	
		
		///<summary>Log output to finish the end process.</summary>
		///@see none
		///@param none
		///@return none
		protected virtual void ExitLog( ) //
		{
			//Clear the log file information
			m_objFile = null;
		}
	
		
		///@please refer to base class<see cref="opos.io.comm.BasePortIO#Term"></see>start.
		///@see none
		///@please refer to base class<see cref="opos.io.comm.BasePortIO#Term"></see>end.
		public virtual void Term()
		{
			try
			{
				// If the inner Term throws, m_portInner is kept and the log stays active.
				m_portInner.Term();
			}
			catch (CommControlException e)
			{
				throw e;
			}
			//Eliminate the wrapped port
			m_portInner = null;
			//Log processing Shutdown
			ExitLog();
		}
	
		
		///@please refer to base class<see cref="opos.io.comm.BasePortIO#PortOpen"></see>start.
		///@see none
		///@please refer to base class<see cref="opos.io.comm.BasePortIO#PortOpen"></see>end
		public virtual void PortOpen( )
		{
			lock( this )
			{
				if( m_portInner == null )
				{
					throw new CommControlException( ASSERT.NO_PORT_OPEN );
				}

				System.Text.StringBuilder sbLog = new System.Text.StringBuilder();
				// Nothing is written before the call completes. The start line, then either END or
				// the exception, are written together in the finally block as one log line.
				sbLog.Append(GetWriteMethodStartLog( (int)LOG_LEVEL.LOG_NORMAL, "PortOpen", null, 0 ));
				try
				{
					m_portInner.PortOpen();
					sbLog.Append(GetWriteEnd((int)LOG_LEVEL.LOG_NORMAL, "PortOpen"));
				}
				catch( CommControlException e )
				{
					sbLog.Append(GetWriteExceptionLog((int)LOG_LEVEL.LOG_NORMAL, e));
					throw e;
				}
				finally
				{
					WriteLogFile( (int)LOG_LEVEL.LOG_NORMAL, sbLog.ToString());
				}
			}
		}
	
			
		///@please refer to base class<see cref="opos.io.comm.BasePortIO#PortClose"></see>start.
		///@see none
		///@please refer to base class<see cref="opos.io.comm.BasePortIO#PortClose"></see>end
		public virtual void PortClose( )
		{
			lock( this )
			{
				if( m_portInner == null )
				{
					throw new CommControlException( ASSERT.NO_PORT_OPEN );
				}
				
				System.Text.StringBuilder sbLog = new System.Text.StringBuilder();
				sbLog.Append(GetWriteMethodStartLog( (int)LOG_LEVEL.LOG_NORMAL, "PortClose", null, 0 ));
				try
				{
					m_portInner.PortClose();
					sbLog.Append(GetWriteEnd((int)LOG_LEVEL.LOG_NORMAL, "PortClose"));
				}
				catch( CommControlException e )
				{
					sbLog.Append(GetWriteExceptionLog((int)LOG_LEVEL.LOG_NORMAL, e));
					throw e;
				}
				finally
				{
					WriteLogFile( (int)LOG_LEVEL.LOG_NORMAL, sbLog.ToString());
				}
			}
		}

		
		/// @copydoc opos::io::comm::BasePortIO::PortReconnect()
		public virtual void PortReconnect()
		{
			lock( this )
			{
				if( m_portInner == null )
				{
					throw new CommControlException( ASSERT.NO_PORT_OPEN );
				}
				
				System.Text.StringBuilder sbLog = new System.Text.StringBuilder();
				sbLog.Append(GetWriteMethodStartLog( (int)LOG_LEVEL.LOG_NORMAL, "PortReconnect", null, 0 ));
				try
				{
					m_portInner.PortReconnect();
					sbLog.Append(GetWriteEnd((int)LOG_LEVEL.LOG_NORMAL, "PortReconnect"));
				}
				catch( CommControlException e )
				{
					sbLog.Append(GetWriteExceptionLog((int)LOG_LEVEL.LOG_NORMAL, e));
					throw e;
				}
				finally
				{
					WriteLogFile( (int)LOG_LEVEL.LOG_NORMAL, sbLog.ToString());
				}
			}
		}

	
		///@please refer to base class<see cref="opos.io.comm.BasePortIO#PortReset"></see>start.
		///@see none
		///@please refer to base class<see cref="opos.io.comm.BasePortIO#PortReset"></see>end
		public virtual void PortReset( )
		{
			lock( this )
			{
				if( m_portInner == null )
				{
					throw new CommControlException( ASSERT.NO_PORT_OPEN );
				}

				System.Text.StringBuilder sbLog = new System.Text.StringBuilder();
				sbLog.Append(GetWriteMethodStartLog( (int)LOG_LEVEL.LOG_NORMAL, "PortReset", null, 0 ));
				try
				{
					m_portInner.PortReset();
					sbLog.Append(GetWriteEnd((int)LOG_LEVEL.LOG_NORMAL, "PortReset"));
				}
				catch( CommControlException e )
				{
					sbLog.Append(GetWriteExceptionLog((int)LOG_LEVEL.LOG_NORMAL, e));
					throw e;
				}
				finally
				{
					WriteLogFile( (int)LOG_LEVEL.LOG_NORMAL, sbLog.ToString());
				}
			}
		}////End of the function [PortReset]
		
	
		///@please refer to base class<see cref="opos.io.comm.BasePortIO#PortWrite"></see>start.
		///@see none
		///@please refer to base class<see cref="opos.io.comm.BasePortIO#PortWrite"></see>end
		public virtual int PortWrite(byte[] abyData, int iOffset, int iOutputLength)
		{
			lock( this )
			{
				if( m_portInner == null )
				{
					throw new CommControlException( ASSERT.NO_PORT_OPEN );
				}

				int iRetVal = 0;
				System.Text.StringBuilder sbLog = new System.Text.StringBuilder();
				Object[] objParam = new Object[3];
				objParam[0] = "<< abyData >>";
				objParam[1] = iOffset;
				objParam[2] = iOutputLength;
				sbLog.Append(GetWriteMethodStartLog( (int)LOG_LEVEL.LOG_DEBUGING, "PortWrite", objParam, 3 ));
				try
				{
					// The dump is written only when iOffset is 0, so a buffer sent in several
					// chunks is dumped once. The dump always covers the whole array, whatever
					// iOutputLength is, and throws if abyData is null.
					if (iOffset == 0)
					{
						sbLog.Append("\t<< abyData dump start >>" + m_strLineFeed);
						sbLog.Append(GetWriteBin( (int)LOG_LEVEL.LOG_DEBUGING, abyData, abyData.Length ));
						sbLog.Append("\t<< abyData dump end   >>" + m_strLineFeed);
						// The start line and dump are flushed here, before the write, so they
						// reach the log even if the inner write blocks. The exception path below
						// appends to the same builder, so those lines can be written a second
						// time.
						WriteLogFile((int)LOG_LEVEL.LOG_DEBUGING, sbLog.ToString());
					}
					iRetVal = m_portInner.PortWrite(abyData, iOffset, iOutputLength);
					// The end line is logged only when this call wrote through to the end of the
					// buffer. A partial write leaves no END entry, and the caller is expected to
					// call again with a larger offset.
					if (abyData.Length == iOffset + iRetVal)
					{
						sbLog = new System.Text.StringBuilder();
						sbLog.Append(GetWriteEnd((int)LOG_LEVEL.LOG_DEBUGING, "PortWrite", iRetVal));
						WriteLogFile((int)LOG_LEVEL.LOG_DEBUGING, sbLog.ToString());
					}
				}
				catch( CommControlException e )
				{
					sbLog.Append(GetWriteExceptionLog((int)LOG_LEVEL.LOG_DEBUGING, e));
					WriteLogFile((int)LOG_LEVEL.LOG_DEBUGING, sbLog.ToString());
					throw e;
				}
				return iRetVal;
			}
		}
	
		
		///@please refer to base class<see cref="opos.io.comm.BasePortIO#PortWrite"></see>start.
		///@see none
		///@please refer to base class<see cref="opos.io.comm.BasePortIO#PortWrite"></see>end
		public virtual int PortWrite(byte[] abyData, int iOffset, int iOutputLength, int iTimeout)
		{
			lock( this )
			{
				if( m_portInner == null )
				{
					throw new CommControlException( ASSERT.NO_PORT_OPEN );
				}
				
				int iRetVal = 0;
				System.Text.StringBuilder sbLog = new System.Text.StringBuilder();
				Object[] objParam = new Object[4];
				objParam[0] = "<< abyData >>";
				objParam[1] = iOffset;
				objParam[2] = iOutputLength;
				objParam[3] = iTimeout;
				sbLog.Append(GetWriteMethodStartLog( (int)LOG_LEVEL.LOG_DEBUGING, "PortWrite", objParam, 4 ));
				try
				{
					if (iOffset == 0)
					{
						sbLog.Append("\t<< abyData dump start >>" + m_strLineFeed);
						sbLog.Append(GetWriteBin( (int)LOG_LEVEL.LOG_DEBUGING, abyData, abyData.Length ));
						sbLog.Append("\t<< abyData dump end   >>" + m_strLineFeed);
						WriteLogFile((int)LOG_LEVEL.LOG_DEBUGING, sbLog.ToString());
					}
					iRetVal = m_portInner.PortWrite(abyData, iOffset, iOutputLength, iTimeout);
					if (abyData.Length == iOffset + iRetVal)
					{
						sbLog = new System.Text.StringBuilder();
						sbLog.Append(GetWriteEnd((int)LOG_LEVEL.LOG_DEBUGING, "PortWrite", iRetVal));
						WriteLogFile((int)LOG_LEVEL.LOG_DEBUGING, sbLog.ToString());
					}
				}
				catch( CommControlException e )
				{
					sbLog.Append(GetWriteExceptionLog((int)LOG_LEVEL.LOG_DEBUGING, e));
					WriteLogFile((int)LOG_LEVEL.LOG_DEBUGING, sbLog.ToString());
					throw e;
				}
				return iRetVal;
			}
		}
	
		///@please refer to base class<see cref="opos.io.comm.BasePortIO#PortWrite"></see>start.
		///@see none
		///@please refer to base class<see cref="opos.io.comm.BasePortIO#PortWrite"></see>end
		public virtual int PortWrite(byte[] abyData, int iOffset, int iOutputLength, int iMaxOutputSize, int iTimeout)
		{
			lock( this )
			{
				if( m_portInner == null )
				{
					throw new CommControlException( ASSERT.NO_PORT_OPEN );
				}
				
				int iRetVal = 0;
				System.Text.StringBuilder sbLog = new System.Text.StringBuilder();
				Object[] objParam = new Object[5];
				objParam[0] = "<< abyData >>";
				objParam[1] = iOffset;
				objParam[2] = iOutputLength;
				objParam[3] = iTimeout;
				objParam[4] = iMaxOutputSize;
				sbLog.Append(GetWriteMethodStartLog( (int)LOG_LEVEL.LOG_DEBUGING, "PortWrite", objParam, 5 ));
				try
				{
					if (iOffset == 0)
					{
						sbLog.Append("\t<< abyData dump start >>" + m_strLineFeed);
						sbLog.Append(GetWriteBin( (int)LOG_LEVEL.LOG_DEBUGING, abyData, abyData.Length ));
						sbLog.Append("\t<< abyData dump end   >>" + m_strLineFeed);
						WriteLogFile((int)LOG_LEVEL.LOG_DEBUGING, sbLog.ToString());
					}
					iRetVal = m_portInner.PortWrite(abyData, iOffset, iOutputLength, iMaxOutputSize, iTimeout);
					if (abyData.Length == iOffset + iRetVal)
					{
						sbLog = new System.Text.StringBuilder();
						sbLog.Append(GetWriteEnd((int)LOG_LEVEL.LOG_DEBUGING, "PortWrite", iRetVal));
						WriteLogFile((int)LOG_LEVEL.LOG_DEBUGING, sbLog.ToString());
					}
				}
				catch( CommControlException e )
				{
					sbLog.Append(GetWriteExceptionLog((int)LOG_LEVEL.LOG_DEBUGING, e));
					WriteLogFile((int)LOG_LEVEL.LOG_DEBUGING, sbLog.ToString());
					throw e;
				}
				return iRetVal;
			}
		}
	
		
		///@please refer to base class<see cref="opos.io.comm.BasePortIO#PortRead"></see>start.
		///@see none
		///@please refer to base class<see cref="opos.io.comm.BasePortIO#PortRead"></see>end
		public virtual int PortRead(byte[] abyDataBuffer, int iLength)
		{
			lock( this )
			{
				if( m_portInner == null )
				{
					throw new CommControlException( ASSERT.NO_PORT_OPEN );
				}
				
				int iRetVal = 0;
				System.Text.StringBuilder sbLog = new System.Text.StringBuilder();
				Object[] objParam = new Object[2];
				objParam[0] = "<< abyDataBuffer >>";
				objParam[1] = iLength;
				sbLog.Append(GetWriteMethodStartLog( (int)LOG_LEVEL.LOG_DEBUGING, "PortRead", objParam, 2 ));
				try
				{
					iRetVal = m_portInner.PortRead(abyDataBuffer, iLength);
					// A read that returns 0 bytes writes nothing at all, not even the start line.
					// This keeps polling reads from filling the log.
					if (iRetVal > 0 )
					{
						sbLog.Append("\t<< abyDataBuffer dump start >>");
						sbLog.Append(GetWriteBin( (int)LOG_LEVEL.LOG_DEBUGING, abyDataBuffer, iRetVal ));
						sbLog.Append("\t<< abyDataBuffer dump end   >>" + m_strLineFeed);
						sbLog.Append(GetWriteEnd((int)LOG_LEVEL.LOG_DEBUGING, "PortRead", iRetVal));
						WriteLogFile((int)LOG_LEVEL.LOG_DEBUGING, sbLog.ToString());
					}
				}
				catch( CommControlException e )
				{
					sbLog.Append(GetWriteExceptionLog((int)LOG_LEVEL.LOG_DEBUGING, e));
					WriteLogFile((int)LOG_LEVEL.LOG_DEBUGING, sbLog.ToString());
					throw e;
				}
				return iRetVal;
			}
		}
	
		
		
		///@please refer to base class<see cref="opos.io.comm.BasePortIO#PortRead"></see>start.
		///@see none
		///@please refer to base class<see cref="opos.io.comm.BasePortIO#PortRead"></see>end
		public virtual int PortRead(byte[] abyDataBuffer, int iLength, int iTimeout)
		{
			lock( this )
			{
				if( m_portInner == null )
				{
					throw new CommControlException( ASSERT.NO_PORT_OPEN );
				}
				
				int iRetVal = 0;
				System.Text.StringBuilder sbLog = new System.Text.StringBuilder();
				Object[] objParam = new Object[3];
				objParam[0] = "<< abyDataBuffer >>";
				objParam[1] = iLength;
				objParam[2] = iTimeout;
				sbLog.Append(GetWriteMethodStartLog( (int)LOG_LEVEL.LOG_DEBUGING, "PortRead", objParam, 3 ));
				try
				{
					iRetVal = m_portInner.PortRead(abyDataBuffer, iLength, iTimeout);
					if (iRetVal > 0 )
					{
						sbLog.Append("\t<< abyDataBuffer dump start >>");
						sbLog.Append(GetWriteBin( (int)LOG_LEVEL.LOG_DEBUGING, abyDataBuffer, iRetVal ));
						sbLog.Append("\t<< abyDataBuffer dump end   >>" + m_strLineFeed);
						sbLog.Append(GetWriteEnd((int)LOG_LEVEL.LOG_DEBUGING, "PortRead", iRetVal));
						WriteLogFile((int)LOG_LEVEL.LOG_DEBUGING, sbLog.ToString());
					}
				}
				catch( CommControlException e )
				{
					sbLog.Append(GetWriteExceptionLog((int)LOG_LEVEL.LOG_DEBUGING, e));
					WriteLogFile((int)LOG_LEVEL.LOG_DEBUGING, sbLog.ToString());
					throw e;
				}
				return iRetVal;
			}
		}
	
		
		/// @see opos.io.comm.BasePortIO#PortClear
		public virtual void PortClear(int iClear)
		{
			lock( this )
			{
				if( m_portInner == null )
				{
					throw new CommControlException( ASSERT.NO_PORT_OPEN );
				}
				
				System.Text.StringBuilder sbLog = new System.Text.StringBuilder();
				Object[] objParam = new Object[1];
				objParam[0] = iClear;
				sbLog.Append(GetWriteMethodStartLog((int)LOG_LEVEL.LOG_DEBUGING, "PortClear", objParam, 1));
				try
				{
					m_portInner.PortClear(iClear);
					sbLog.Append(GetWriteEnd((int)LOG_LEVEL.LOG_DEBUGING, "PortClear"));
				}
				catch (CommControlException e)
				{
					sbLog.Append(GetWriteExceptionLog((int)LOG_LEVEL.LOG_DEBUGING, e));
					throw e;
				}
				finally
				{
					WriteLogFile((int)LOG_LEVEL.LOG_DEBUGING, sbLog.ToString());
				}
			}
		}
	
		
		///@see opos.io.comm.BasePortIO#PortIoControl
		///@see opos.io.comm.CommonIOStruct
		public virtual void PortIoControl(CommonIOStruct cis)
		{
			lock( this )
			{
				if( m_portInner == null )
				{
					throw new CommControlException( ASSERT.NO_PORT_OPEN );
				}
				
				System.Text.StringBuilder sbLog = new System.Text.StringBuilder();
				Object[] objParam = new Object[1];
				objParam[0] = cis;
				sbLog.Append(GetWriteMethodStartLog((int)LOG_LEVEL.LOG_DETAIL, "PortIoControl", objParam, 1));
				try
				{
					m_portInner.PortIoControl(cis);
					sbLog.Append(GetWriteEnd((int)LOG_LEVEL.LOG_DETAIL, "PortIoControl"));
				}
				catch (CommControlException e)
				{
					sbLog.Append(GetWriteExceptionLog((int)LOG_LEVEL.LOG_DETAIL, e));
					throw e;
				}
				finally
				{
					WriteLogFile((int)LOG_LEVEL.LOG_DETAIL, sbLog.ToString());
				}
			}
		}
	
		
		///@Please refer to the base class<seealso cref="jp.co.mivolix.pos.comm.BasePortIO#CheckPowerStatus()"></seealso> start.
		///@see none
		///@Please refer to the base class<seealso cref="opos.io.comm.BasePortIO#CheckPowerStatus"></seealso> end
		public virtual int CheckPowerStatus()
		{
			lock( this )
			{
				if( m_portInner == null )
				{
					throw new CommControlException( ASSERT.NO_PORT_OPEN );
				}

				int iRetVal = 0;
				System.Text.StringBuilder sbLog = new System.Text.StringBuilder();
				sbLog.Append(GetWriteMethodStartLog( (int)LOG_LEVEL.LOG_NORMAL, "CheckPowerStatus", null, 0 ));
				try
				{
					iRetVal = m_portInner.CheckPowerStatus();
					sbLog.Append(GetWriteEnd((int)LOG_LEVEL.LOG_NORMAL, "CheckPowerStatus", iRetVal));
					// Print only if there is a change
					if (m_iLastPower != iRetVal)
					{
						WriteLogFile((int)LOG_LEVEL.LOG_NORMAL, sbLog.ToString());
						m_iLastPower = iRetVal;
					}
				}
				catch( CommControlException e )
				{
					sbLog.Append(GetWriteExceptionLog((int)LOG_LEVEL.LOG_NORMAL, e));
					WriteLogFile((int)LOG_LEVEL.LOG_NORMAL, sbLog.ToString());
					throw e;
				}
				return iRetVal;
			}
		}
		
		
		///@Please refer to the base class<seealso cref="jp.co.mivolix.pos.comm.BasePortIO#CheckPowerStatus(int)"></seealso> start.
		///@see none
		///@Please refer to the base class<seealso cref="opos.io.comm.BasePortIO#CheckPowerStatus"></seealso> end
		public virtual int CheckPowerStatus(int iFlow)
		{
			lock( this )
			{
				if( m_portInner == null )
				{
					throw new CommControlException( ASSERT.NO_PORT_OPEN );
				}

				int iRetVal = 0;
				System.Text.StringBuilder sbLog = new System.Text.StringBuilder();
				Object[] objParam = new Object[1];
				objParam[0] = iFlow;
				sbLog.Append(GetWriteMethodStartLog( (int)LOG_LEVEL.LOG_NORMAL, "CheckPowerStatus", objParam, 1 ));
				try
				{
					iRetVal = m_portInner.CheckPowerStatus(iFlow);
					sbLog.Append(GetWriteEnd((int)LOG_LEVEL.LOG_NORMAL, "CheckPowerStatus", iRetVal));
					// Print only if there is a change
					if (m_iLastPower != iRetVal)
					{
						WriteLogFile((int)LOG_LEVEL.LOG_NORMAL, sbLog.ToString());
						m_iLastPower = iRetVal;
					}
				}
				catch( CommControlException e )
				{
					sbLog.Append(GetWriteExceptionLog((int)LOG_LEVEL.LOG_NORMAL, e));
					WriteLogFile((int)LOG_LEVEL.LOG_NORMAL, sbLog.ToString());
					throw e;
				}
				return iRetVal;
			}
		}
	
		
		///@Please refer to the base class<seealso cref="jp.co.mivolix.pos.comm.BasePortIO#CheckPortStatus()"></seealso> start.
		///@see none
		///@Please refer to the base class<seealso cref="opos.io.comm.BasePortIO#CheckPortStatus"></seealso> end
		public virtual int CheckPortStatus()
		{
			lock( this )
			{
				if( m_portInner == null )
				{
					throw new CommControlException( ASSERT.NO_PORT_OPEN );
				}

				int iRetVal = 0;
				System.Text.StringBuilder sbLog = new System.Text.StringBuilder();
				sbLog.Append(GetWriteMethodStartLog( (int)LOG_LEVEL.LOG_NORMAL, "CheckPortStatus", null, 0 ));
				try
				{
					iRetVal = m_portInner.CheckPortStatus();
					sbLog.Append(GetWriteEnd((int)LOG_LEVEL.LOG_NORMAL, "CheckPortStatus", iRetVal));
					// Print only if there is a change
					if (m_iLastPortState != iRetVal)
					{
						WriteLogFile((int)LOG_LEVEL.LOG_NORMAL, sbLog.ToString());
						m_iLastPortState = iRetVal;
					}
				}
				catch( CommControlException e )
				{
					sbLog.Append(GetWriteExceptionLog((int)LOG_LEVEL.LOG_NORMAL, e));
					WriteLogFile((int)LOG_LEVEL.LOG_NORMAL, sbLog.ToString());
					throw e;
				}
				return iRetVal;
			}
		}
		
		
		
		///@Please refer to the base class<seealso cref="jp.co.mivolix.pos.comm.BasePortIO#SetFlowType(int)"></seealso> start.
		///@see none
		///@Please refer to the base class<seealso cref="opos.io.comm.BasePortIO#SetFlowType()"></seealso> END
		public virtual void SetFlowType(int iFlow)
		{
			lock( this )
			{
				if( m_portInner == null )
				{
					throw new CommControlException( ASSERT.NO_PORT_OPEN );
				}

				System.Text.StringBuilder sbLog = new System.Text.StringBuilder();
				Object[] objParam = new Object[1];
				objParam[0] = iFlow;
				sbLog.Append(GetWriteMethodStartLog( (int)LOG_LEVEL.LOG_DETAIL, "SetFlowType", objParam, 1 ));
				try
				{
					m_portInner.SetFlowType(iFlow);
					sbLog.Append(GetWriteEnd((int)LOG_LEVEL.LOG_DETAIL, "SetFlowType"));
				}
				catch( CommControlException e )
				{
					sbLog.Append(GetWriteExceptionLog((int)LOG_LEVEL.LOG_DETAIL, e));
					throw e;
				}
				finally
				{
					WriteLogFile( (int)LOG_LEVEL.LOG_DETAIL, sbLog.ToString());
				}
			}
		}
		
		
		///@Please refer to the base class<seealso cref="jp.co.mivolix.pos.comm.BasePortIO#GetFlowType()"></seealso> start.
		///@see none
		///@Please refer to the base class<seealso cref="opos.io.comm.BasePortIO#GetFlowType()"></seealso> END
		public virtual int GetFlowType()
		{
			lock( this )
			{
				if( m_portInner == null )
				{
					throw new CommControlException( ASSERT.NO_PORT_OPEN );
				}

				int iRetVal = 0;
				System.Text.StringBuilder sbLog = new System.Text.StringBuilder();
				sbLog.Append(GetWriteMethodStartLog( (int)LOG_LEVEL.LOG_NORMAL, "GetFlowType", null, 0 ));
				try
				{
					iRetVal = m_portInner.GetFlowType();
					sbLog.Append(GetWriteEnd((int)LOG_LEVEL.LOG_NORMAL, "GetFlowType", iRetVal));
				}
				catch( CommControlException e )
				{
					sbLog.Append(GetWriteExceptionLog((int)LOG_LEVEL.LOG_NORMAL, e));
					throw e;
				}
				finally
				{
					WriteLogFile((int)LOG_LEVEL.LOG_NORMAL, sbLog.ToString());
				}
				return iRetVal;
			}
		}
		
		
		///@see opos.io.comm.BasePortIO#GetCapPowerStatus
		/// @return power status capability
		public virtual int GetCapPowerStatus()
		{
			lock( this )
			{
				if( m_portInner == null )
				{
					throw new CommControlException( ASSERT.NO_PORT_OPEN );
				}
				
				int iRetVal = 0;
				System.Text.StringBuilder sbLog = new System.Text.StringBuilder();
				sbLog.Append(GetWriteMethodStartLog( (int)LOG_LEVEL.LOG_NORMAL, "GetCapPowerStatus", null, 0 ));
				try
				{
					iRetVal = m_portInner.GetCapPowerStatus();
					sbLog.Append(GetWriteEnd((int)LOG_LEVEL.LOG_NORMAL, "GetCapPowerStatus", iRetVal));
				}
				catch (CommControlException e)
				{
					sbLog.Append(GetWriteExceptionLog((int)LOG_LEVEL.LOG_NORMAL, e));
					throw e;
				}
				finally
				{
					WriteLogFile((int)LOG_LEVEL.LOG_NORMAL, sbLog.ToString());
				}
				return iRetVal;
			}
		}

		
		///@see opos.io.comm.BasePortIO#GetFlowControl
		/// @return flow control value
		public virtual int GetFlowControl()
		{
			lock( this )
			{
				if( m_portInner == null )
				{
					throw new CommControlException( ASSERT.NO_PORT_OPEN );
				}
				
				int iRetVal = 0;
				System.Text.StringBuilder sbLog = new System.Text.StringBuilder();
				sbLog.Append(GetWriteMethodStartLog( (int)LOG_LEVEL.LOG_NORMAL, "GetFlowControl", null, 0 ));
				try
				{
					iRetVal = m_portInner.GetFlowControl();
					sbLog.Append(GetWriteEnd((int)LOG_LEVEL.LOG_NORMAL, "GetFlowControl", iRetVal));
					// Print only if there is a change
					if (m_iLastFlowControl != iRetVal)
					{
						WriteLogFile((int)LOG_LEVEL.LOG_NORMAL, sbLog.ToString());
						m_iLastFlowControl = iRetVal;
					}
				}
				catch( CommControlException e )
				{
					sbLog.Append(GetWriteExceptionLog((int)LOG_LEVEL.LOG_NORMAL, e));
					WriteLogFile((int)LOG_LEVEL.LOG_NORMAL, sbLog.ToString());
					throw e;
				}
				return iRetVal;
			}
		}
	
		
		///@Please refer to the base class<seealso cref="jp.co.mivolix.pos.comm.BasePortIO#IsPortOpen()"></seealso> start.
		///@see none
		///@Please refer to the base class<seealso cref="opos.io.comm.BasePortIO#IsPortOpen()"></seealso> END
		public virtual bool IsPortOpen()
		{
			lock( this )
			{
				if( m_portInner == null )
				{
					return false;
				}

				bool bRetVal = false;
				// IsPortOpen writes its start and end lines separately instead of building them in
				// one buffer. It has no exception handling, so an inner exception passes through
				// unlogged.
				WriteMethodStartLog( (int)LOG_LEVEL.LOG_NORMAL, "IsPortOpen", null, 0 );
				bRetVal = m_portInner.IsPortOpen();
				WriteEnd((int)LOG_LEVEL.LOG_NORMAL, "IsPortOpen", bRetVal);
				return bRetVal;
			}
		}

		
		///@Please refer to the base class<seealso cref="opos.io.comm.BasePortIO#GetPortName()"></seealso> start.
		///@see none
		///@Please refer to the base class<seealso cref="opos.io.comm.BasePortIO#GetPortName()"></seealso> END
		public string GetPortName()
		{
			lock( this )
			{
				if( m_portInner == null )
				{
					throw new CommControlException( ASSERT.NO_PORT_OPEN );
				}

				string strRetVal = "";
				System.Text.StringBuilder sbLog = new System.Text.StringBuilder();
				// The start line is written straight to the file, not added to sbLog. The END line
				// below gives no returned name.
				WriteMethodStartLog( (int)LOG_LEVEL.LOG_NORMAL, "GetPortName", null, 0 );
				try
				{
					strRetVal = m_portInner.GetPortName();
					sbLog.Append(GetWriteEnd((int)LOG_LEVEL.LOG_NORMAL, "GetPortName"));
				}
				catch (CommControlException e)
				{
					sbLog.Append(GetWriteExceptionLog((int)LOG_LEVEL.LOG_NORMAL, e));
					throw e;
				}
				finally
				{
					WriteLogFile((int)LOG_LEVEL.LOG_NORMAL, sbLog.ToString());
				}
				return strRetVal;
			}
		}

		#region --- log process ---

		
		///<summary>Build the log line for a function start</summary>
		///@param iLevel log level
		///@param strData function name
		///@param aobjParam parameters of the function
		///@param iCount number of parameters
		///@retval "" when the log level is higher than the configured one
		///@retval otherwise the log string, such as
		///@retval abc(var1, var2, var3)
		protected virtual string GetWriteMethodStartLog(int iLevel, string strData, Object[] aobjParam, int iCount)
		{
			//Log level confirmation
			if (iLevel > m_iLogLevel)
			{
				//nothing to do
				return "";
			}

			DateTime dtm = DateTime.Now;
			System.Text.StringBuilder sbLog = new System.Text.StringBuilder(dtm.ToString("yyyy/MM/dd HH:mm:ss:"));
			// The milliseconds are padded to four digits, for example 7 ms becomes "0007".
			sbLog.Append(dtm.Millisecond.ToString("0000"));
			sbLog.Append(":");
			sbLog.Append(strData);
			sbLog.Append("( ");
			for( int i=0; i<iCount; i++ )
			{
				if( aobjParam[i] != null )
				{
					sbLog.Append( aobjParam[i].ToString() );
				} else
				{
					sbLog.Append( "[null]" );
				}
				if( i+1 < iCount )
				{
					sbLog.Append( ", " );
				}
			}
			sbLog.Append(")");
			return sbLog.ToString();
		}

		
		///<summary>Write the log line for a function start</summary>
		///@param iLevel log level
		///@param strData function name
		///@param aobjParam parameters of the function
		///@param iCount number of parameters
		///@remarks 
		///   <para>Written only when iLevel is not higher than the configured log level.</para>
		///   <para>The log line looks like
		///    abc(var1, var2, var3)  </para>
		protected virtual void WriteMethodStartLog(int iLevel, string strData, Object[] aobjParam, int iCount)
		{
			string log = GetWriteMethodStartLog(iLevel, strData, aobjParam, iCount);
			if (log == null || log.Length == 0)
				return;
			WriteLogFile(iLevel, log);
		}

		
		///<summary>Build the log line for a function end
		///@param iLevel log level
		///@param strMethod function name
		///@retval "" when the log level is higher than the configured one
		///@retval otherwise the log string, ending with END</summary>
		protected virtual string GetWriteEnd(int iLevel, string strMethod)
		{
			//Log level confirmation
			if (iLevel > m_iLogLevel)
			{
				//nothing to do
				return "";
			}
			
			String strLog = null;
			DateTime dtm = DateTime.Now;
			strLog=dtm.ToString("yyyy/MM/dd HH:mm:ss:") + dtm.Millisecond.ToString("0000");
			strLog += ":";
			strLog += strMethod;
			strLog += " END";
			return strLog;
		}

		
		///<summary>Write the log line for a function end
		///@param iLevel log level
		///@param strMethod function name
		///@remarks
		///   <para>Written only when iLevel is not higher than the configured log level.</para>
		///   <para>The log line ends with END.</para></summary>
		protected virtual void WriteEnd(int iLevel, string strMethod)
		{
			string log = GetWriteEnd(iLevel, strMethod);
			if (log == null || log.Length == 0)
				return;
			WriteLogFile(iLevel, log);
		}

		
		///<summary>Build the log line for a function end with its result
		///@param iLevel log level
		///@param strMethod function name
		///@param iResult result
		///@retval "" when the log level is higher than the configured one
		///@retval otherwise the log string</summary>
		protected virtual string GetWriteEnd(int iLevel, string strMethod, int iResult)
		{
			//Log level confirmation
			if (iLevel > m_iLogLevel)
			{
				//nothing to do
				return "";
			}

			String strLog = null;
			DateTime dtm = DateTime.Now;
			strLog = dtm.ToString("yyyy/MM/dd HH:mm:ss:") + dtm.Millisecond.ToString("0000");
			strLog += ":";
			strLog += strMethod;
			strLog += " Result = ";
			strLog += iResult.ToString();
			return strLog;
		}

		
		///<summary>Write the log line for a function end with its result</summary>
		///@param iLevel log level
		///@param strMethod function name
		///@param iResult result
		///@remarks
		///<para>Written only when iLevel is not higher than the configured log level.</para>
		///<para>( Result = iResult)</para>
		protected virtual void WriteEnd(int iLevel, string strMethod, int iResult)
		{
			string log = GetWriteEnd(iLevel, strMethod, iResult);
			if (log == null || log.Length == 0)
				return;
			WriteLogFile(iLevel, log);
		}

		
		///<summary>Build the log line for a function end with its result</summary>
		///@param iLevel log level
		///@param strMethod function name
		///@param bResult result
		///@retval "" when the log level is higher than the configured one
		///@retval otherwise the log string
		protected virtual string GetWriteEnd(int iLevel, string strMethod, Boolean bResult)
		{
			//Log level confirmation
			if (iLevel > m_iLogLevel)
			{
				//nothing to do
				return "";
			}
			
			String strLog = null;
			DateTime dtm = DateTime.Now;
			strLog=dtm.ToString("yyyy/MM/dd HH:mm:ss:") + dtm.Millisecond.ToString("0000");
			strLog += ":";
			strLog += strMethod;
			strLog += " Result = ";
			strLog += bResult.ToString();
			return strLog;
		}
		
		
		///<summary>Write the log line for a function end with its result</summary>
		///@param iLevel log level
		///@param strMethod function name
		///@param bResult result
		///@remarks
		///<para>Written only when iLevel is not higher than the configured log level.</para>
		///<para>( Result = bResult)</para>
		protected virtual void WriteEnd(int iLevel, string strMethod , Boolean bResult)
		{
			string log = GetWriteEnd(iLevel, strMethod, bResult);
			if (log == null || log.Length == 0)
				return;
			WriteLogFile(iLevel, log);
		}

		
		///<summary>Output to the log file.</summary>
		///@param iLevel log level
		///@param strData log string
		///@remarks 
		///<para>Written only when iLevel is not higher than the configured log level.</para>
		protected virtual void WriteLogFile(int iLevel, string strData)
		{
			//Log level confirmation
			if (iLevel > m_iLogLevel)
			{
				//nothing to do
				return;
			}
		
			//File-size management
			CheckFileLength(strData);
		
			// The lock is taken on the FileInfo object, but CheckFileLength above runs outside it
			// and may replace m_objFile, so two threads can rotate the file at once.
			lock (m_objFile)
			{
				try
				{
					StreamWriter sw = null;
					// Each line reopens the file in append mode, so nothing stays open between
					// calls. Any I/O failure here is swallowed, and logging never breaks the port
					// call.
					sw = m_objFile.AppendText();
					sw.WriteLine(strData);
					sw.Flush();
					sw.Close();
					sw = null;
				}
				catch (Exception)
				{
				}
			}
		}
	
		
		///<summary>Build the log for an exception.</summary>
		///@param iLevel log level
		///@param e caught exception
		///@retval "" when the log level is higher than the configured one
		///@retval otherwise the log string
		protected virtual string GetWriteExceptionLog(int iLevel, System.Exception e)
		{
			//Log level confirmation
			if (iLevel > m_iLogLevel )
			{
				//nothing to do
				return "";
			}
			return e.ToString();
		}
		
		
		///<summary>Write the log for an exception.</summary>
		///@param iLevel log level
		///@param e caught exception
		///@remarks 
		/// <para>Written only when iLevel is not higher than the configured log level.</para>
		protected virtual void WriteExceptionLog( int iLevel, System.Exception e )
		{
			string strLog = GetWriteExceptionLog(iLevel, e);
			if (strLog == null || strLog.Length == 0)
				return;
			WriteLogFile(iLevel, strLog);
		}

		
		///<summary>Build the hex dump log of binary data.</summary>
		///@param iLevel log level
		///@param abyData byte array
		///@param iLength effective length of abyData
		///@retval "" when the log level is higher than the configured one
		///@retval otherwise the log string
		protected virtual string GetWriteBin(int iLevel, byte[] abyData, int iLength)
		{
			//Log level confirmation
			if (iLevel > m_iLogLevel)
			{
				//nothing to do
				return "";
			}

			System.Text.StringBuilder sbLog = new System.Text.StringBuilder();
			sbLog.Append("\t");
			if (abyData != null)
			{
				for (int i = 0; i < iLength; i++)
				{	
					sbLog.Append( " " );
					// Each byte is written in hex with no zero padding, so 0x0A appears as "a" and
					// 0x00 as "0".
					sbLog.Append( Convert.ToString( abyData[i], 16 ) );
				};
			} else
			{
				sbLog.Append("[null]");
			}
			return sbLog.ToString();
		}

		
		///<summary>Write the hex dump log of binary data.</summary>
		///@param iLevel log level
		///@param abyData byte array
		///@param iLength effective length of abyData
		///@remarks
		///<para>Written only when iLevel is not higher than the configured log level.</para>
		protected virtual void WriteBin(int iLevel, byte[] abyData, int iLength)
		{
			string log = GetWriteBin(iLevel, abyData, iLength);
			if (log == null || log.Length == 0)
				return;
			WriteLogFile(iLevel, log);
		}
	
		
		///<summary>Check the log file size. When it exceeds the maximum length, the file is moved to a backup file.</summary>
		///@param strData log data
		protected virtual void CheckFileLength(String strData)
		{
			long l = 0;
		    m_objFile.Refresh();
			if (!m_objFile.Exists)
			{
				return;
			}
			l = m_objFile.Length ;
			// Rotation happens only once the file is already larger than m_iLogMaxLen, checked
			// before the new line is added. With the default 10240, a 10000-byte file takes one
			// more line even if that line is 500 bytes long. The file can therefore end up larger
			// than the limit by up to one entry.
			if( m_iLogMaxLen >= l)
			{
				return;
			} 

			string strFolderName = "";
			string strFileName	= "";
			System.IO.FileInfo fi = m_objFile;
			strFolderName = fi.FullName;
			strFileName = fi.Name;
			if(strFolderName == null || strFileName == null)
			{
				return;
			}
			// FullName minus Name leaves the directory with its trailing separator. The path built
			// below therefore contains a doubled backslash, which Windows treats as one.
			strFolderName = strFolderName.Substring(0, strFolderName.Length - strFileName.Length );
			// Only one backup generation is kept. An existing "old_" file is deleted before the
			// rename, so older data is lost.
			strFileName  = "old_" + strFileName;
			System.IO.FileInfo oldFile = new System.IO.FileInfo( (strFolderName + "\\" + strFileName ));
			//Delete the backup file if it already exists
			if(oldFile.Exists)
			{
				oldFile.Delete();
				//Reinspection
				oldFile = new System.IO.FileInfo( strFolderName + "\\" + strFileName );
			}
			// ExitLog clears m_objFile before the move. If MoveTo throws, the current log file is
			// kept and the rotation is tried again on the next write.
			ExitLog();
			//Rename the log file to the backup file name
			try
			{
				fi.MoveTo(oldFile.FullName);
			}
			catch (IOException)
			{
				m_objFile = fi;
				return;
			}
			m_objFile = null;
			// Log the files information initialization
			fi = null;
			//Reinitialize the logging
			try 
			{
				// This recreates an empty file under the original name. If that fails, the
				// exception is swallowed and m_objFile refers to the missing file, which the next
				// write creates again.
				this.InitializeLog(this.m_strLogFileName);
			} 
			catch(CommControlException) 
			{
				//Log initialization error should not occur 
				m_objFile = new FileInfo(this.m_strLogFileName);
			}
		}//End of function CheckFileLength
	
		#endregion
	
		#region Implements BasePortUSBSerialCompatible

		public void SetUSBSerialMode( bool bSet )
		{
			// This is a no-op before Init, or when the inner port does not support USB-serial
			// mode.
			if( m_portInner != null && m_portInner is BasePortUSBSerialCompatible )
			{
				((BasePortUSBSerialCompatible)m_portInner).SetUSBSerialMode( bSet );
			}
		}

		#endregion
	}//End of the class [LogPortIO]
}
