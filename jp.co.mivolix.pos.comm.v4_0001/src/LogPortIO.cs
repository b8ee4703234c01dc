/*
 * Wraps a port I/O object that Init creates by reflection, and passes the port calls on to it.
 * Each call's arguments, results, exceptions and transferred bytes are recorded in a text log
 * file. An entry is written only when its level (1 for lifecycle and status, 2 for control, 3 for
 * data) is at or below the configured log level, and the status queries log only when the value
 * changes. Before each append the file size is checked; past the configured maximum, the file is
 * renamed with an old_ prefix and a new one is started. Init must succeed before any port call,
 * and Term releases the inner port and the log. NetInitStruct holds network settings with defaults
 * and field-wise equality.
 */
using System;
using System.Text;
using System.Runtime.Remoting;
using System.Reflection;
using System.IO;

using jp.co.mivolix.pos.comm.v3_0001;

namespace jp.co.mivolix.pos.comm.v4_0001
{
    /// <summary>
    /// Decorator with the same port interface as the object it wraps. Each port method checks
    /// m_portInner, takes lock(this), logs around the inner call and rethrows any
    /// CommControlException after logging it.
    /// </summary>
    public class LogPortIO : BasePortIO, BasePortUSBSerialCompatible
    {
        /// <summary>
        /// Port object that the calls are passed to. It is null before Init, after Term and after a
        /// failed inner Init. While it is null, the port methods throw NO_PORT_OPEN and IsPortOpen
        /// returns false.
        /// </summary>
        protected BasePortIO m_portInner = null;

        /// <summary>
        /// Highest level that is written: a message of level n is kept only when n &lt;= this
        /// value, so 0 logs nothing and 3 adds data dumps. Init replaces it from the log struct.
        /// </summary>
        protected int m_iLogLevel = 1;
        /// <summary>
        /// Limit that CheckFileLength compares with the log file's length in bytes. Init replaces
        /// it.
        /// </summary>
        protected int m_iLogMaxLen = 10240;
        /// <summary>
        /// Configured log path, kept so CheckFileLength can recreate the file after moving the full
        /// one aside.
        /// </summary>
        protected string m_strLogFileName = null;
        /// <summary>
        /// FileInfo of the current log file. InitializeLog sets it, ExitLog clears it, and
        /// WriteLogFile locks on it while appending.
        /// </summary>
        protected FileInfo m_objFile = null;

        /// <summary>
        /// Last power status written to the log, shared by both CheckPowerStatus overloads. Because
        /// it starts at -2, the first result is logged unless the inner port itself returns -2.
        /// </summary>
        protected int m_iLastPower = -2;
        /// <summary>
        /// Last CheckPortStatus result written to the log. Because it starts at -1, the first
        /// result is logged unless it is -1.
        /// </summary>
        protected int m_iLastPortState = -1;
        /// <summary>
        /// Last GetFlowControl result written to the log, with the same -1 start as
        /// m_iLastPortState.
        /// </summary>
        protected int m_iLastFlowControl = -1;

        /// <summary>
        /// Line break placed after the dump markers inside read and write entries. WriteLogFile
        /// adds its own line break after each whole entry.
        /// </summary>
        protected string m_strLineFeed = Environment.NewLine;

        public LogPortIO() : base()
        {
        }

        /// <summary>
        /// The order matters. The log file is verified first, so an unwritable path fails before
        /// any port object exists. Then the inner port is created from pii's class and assembly
        /// names and initialized with the same pii. Calling Init while an inner port is already set
        /// throws UNINITED_OBJECT. During creation, exceptions other than CommControlException are
        /// wrapped as INVALID_STRUCT carrying their message.
        /// </summary>
        public virtual void Init(PortInitStruct pii)
        {
            if (m_portInner != null)
            {
                throw new CommControlException(ASSERT.UNINITED_OBJECT);
            }
            PortLogStruct pls = pii.GetLogStruct();
            if (pls == null)
            {
                throw new CommControlException(ASSERT.INVALID_STRUCT);
            }
            m_strLogFileName = pls.GetLogFileName();
            m_iLogLevel = pls.GetLogLevel();
            m_iLogMaxLen = pls.GetLogMaxSize();
            // The name is checked only after the level and size were copied, so those two fields
            // keep the new values even when Init throws here.
            if (m_strLogFileName == null || m_strLogFileName.Equals(""))
            {
                throw new CommControlException(ASSERT.INVALID_STRUCT);
            }
            // Throws LOG_FILE_NOT_WRITEABLE when the file can be neither opened nor created.
            // Nothing is created yet at this point.
            InitializeLog(m_strLogFileName);

            try
            {
                String instAssemblyName = pii.GetAssemblyName();
                if (instAssemblyName == null || "".Equals(instAssemblyName))
                {
                    // Without an assembly name, Type.GetType finds only assembly-qualified names
                    // or types in the calling assembly and the core library. A null type, or a
                    // type with no parameterless constructor, leads to a NullReferenceException,
                    // which the general catch turns into INVALID_STRUCT.
                    Type instType = Type.GetType(pii.GetIoClassName());
                    ConstructorInfo instConst = instType.GetConstructor(Type.EmptyTypes);
                    m_portInner = (BasePortIO)instConst.Invoke(null);
                }
                else
                {
                    ObjectHandle insAssembly;
                    try
                    {
                        // Tries instAssemblyName first as an assembly display name to load. If
                        // that throws for any reason, the same string is retried as a file path
                        // through CreateInstanceFrom, and that call's exception goes to the outer
                        // catch.
                        insAssembly = Activator.CreateInstance(
                            instAssemblyName, pii.GetIoClassName());
                    }
                    catch
                    {
                        insAssembly = Activator.CreateInstanceFrom(
                            instAssemblyName, pii.GetIoClassName());
                    }
                    // Unwrap yields the created object. A type that is not a BasePortIO is
                    // rejected with an INVALID_STRUCT that explains itself, rather than failing at
                    // the cast.
                    Object instPort = insAssembly.Unwrap();
                    if (!(instPort is BasePortIO))
                    {
                        throw new CommControlException(ASSERT.INVALID_STRUCT,
                            "IoClassNameプロパティで指定されたクラスは有効なI/Oクラスではありません。");
                    }
                    m_portInner = (BasePortIO)instPort;
                }
            }
            catch (CommControlException ec)
            {
                // Already a port exception, so it is rethrown here and the general catch below
                // does not wrap it a second time.
                throw ec;
            }
            catch (Exception e)
            {
                throw new CommControlException(ASSERT.INVALID_STRUCT, e.Message);
            }

            try
            {
                // The inner port receives the same init struct, log settings included. If it fails
                // with a CommControlException, the inner reference and the log file are dropped,
                // so Init can be called again.
                m_portInner.Init(pii);
            }
            catch (CommControlException ec)
            {
                m_portInner = null;
                ExitLog();
                throw ec;
            }

        }

        /// <summary>
        /// Confirms the log file is writable before anything is logged. An existing file is opened
        /// for writing and closed at once; File.OpenWrite does not truncate, so its contents stay.
        /// A missing file is created empty. m_objFile is set only on success. CheckFileLength calls
        /// this again after moving a full log aside.
        /// </summary>
        protected virtual void InitializeLog(string strFileName)
        {
            FileInfo fiTemp = new FileInfo(strFileName);
            if (fiTemp.Exists)
            {
                FileStream fiTempStream = null;
                try
                {
                    fiTempStream = File.OpenWrite(strFileName);
                    fiTempStream.Close();
                }
                catch
                {
                    throw new CommControlException(ASSERT.LOG_FILE_NOT_WRITEABLE, m_strLogFileName + " ファイルは書き込みできません。");
                }
                fiTempStream = null;

            }
            else
            {
                try
                {
                    fiTemp.Create().Close();
                }
                catch (Exception)
                {
                    throw new CommControlException(ASSERT.LOG_FILE_NOT_WRITEABLE, m_strLogFileName + " ファイルはの生成に失敗しました。");
                }
            }
            m_objFile = fiTemp;
        }

        /// <summary>
        /// Only drops the FileInfo. No stream is held between writes, because WriteLogFile opens
        /// and closes the file for each entry.
        /// </summary>
        protected virtual void ExitLog()
        {
            m_objFile = null;
        }

        /// <summary>
        /// Terminates the inner port first. If that throws, the exception propagates with
        /// m_portInner and the log file still set. Only after success are both cleared, and from
        /// then on the port methods throw NO_PORT_OPEN until Init runs again.
        /// </summary>
        public virtual void Term()
        {
            try
            {
                m_portInner.Term();
            }
            catch (CommControlException ec)
            {
                throw ec;
            }
            m_portInner = null;
            ExitLog();
        }

        /// <summary>
        /// The start line and the END or exception text are gathered in one builder, and the
        /// finally writes them as a single level-1 entry, so the outcome is recorded whether the
        /// call returns or throws. Nothing separates the two parts, so a success reads as
        /// "timestamp:PortOpen( )timestamp:PortOpen END" on one line.
        /// </summary>
        public virtual void PortOpen()
        {
            lock (this)
            {
                if (m_portInner == null)
                {
                    throw new CommControlException(ASSERT.NO_PORT_OPEN);
                }
                StringBuilder sb = new StringBuilder();
                sb.Append(GetWriteMethodStartLog(1, "PortOpen", null, 0));
                try
                {
                    m_portInner.PortOpen();
                    sb.Append(GetWriteEnd(1, "PortOpen"));
                }
                catch (CommControlException ec)
                {
                    sb.Append(GetWriteExceptionLog(1, ec));
                    throw ec;
                }
                finally
                {
                    WriteLogFile(1, sb.ToString());
                }
            }
        }

        /// <summary>
        /// Logged as one level-1 entry around the inner PortClose, the same way as PortOpen.
        /// </summary>
        public virtual void PortClose()
        {
            lock (this)
            {
                if (m_portInner == null)
                {
                    throw new CommControlException(ASSERT.NO_PORT_OPEN);
                }
                StringBuilder sb = new StringBuilder();
                sb.Append(GetWriteMethodStartLog(1, "PortClose", null, 0));
                try
                {
                    m_portInner.PortClose();
                    sb.Append(GetWriteEnd(1, "PortClose"));
                }
                catch (CommControlException ec)
                {
                    sb.Append(GetWriteExceptionLog(1, ec));
                    throw ec;
                }
                finally
                {
                    WriteLogFile(1, sb.ToString());
                }
            }
        }

        /// <summary>
        /// Logged as one level-1 entry around the inner PortReconnect, the same way as PortOpen.
        /// </summary>
        public virtual void PortReconnect()
        {
            lock (this)
            {
                if (m_portInner == null)
                {
                    throw new CommControlException(ASSERT.NO_PORT_OPEN);
                }
                StringBuilder sb = new StringBuilder();
                sb.Append(GetWriteMethodStartLog(1, "PortReconnect", null, 0));
                try
                {
                    m_portInner.PortReconnect();
                    sb.Append(GetWriteEnd(1, "PortReconnect"));
                }
                catch (CommControlException ec)
                {
                    sb.Append(GetWriteExceptionLog(1, ec));
                    throw ec;
                }
                finally
                {
                    WriteLogFile(1, sb.ToString());
                }
            }
        }

        /// <summary>
        /// Logged as one level-1 entry around the inner PortReset, the same way as PortOpen.
        /// </summary>
        public virtual void PortReset()
        {
            lock (this)
            {
                if (m_portInner == null)
                {
                    throw new CommControlException(ASSERT.NO_PORT_OPEN);
                }
                StringBuilder sb = new StringBuilder();
                sb.Append(GetWriteMethodStartLog(1, "PortReset", null, 0));
                try
                {
                    m_portInner.PortReset();
                    sb.Append(GetWriteEnd(1, "PortReset"));
                }
                catch (CommControlException ec)
                {
                    sb.Append(GetWriteExceptionLog(1, ec));
                    throw ec;
                }
                finally
                {
                    WriteLogFile(1, sb.ToString());
                }
            }
        }

        /// <summary>
        /// Level-3 logging for writes that may be split over several calls with a rising offset.
        /// The start line and a dump of the whole array, not just the slice, are written before the
        /// inner call, and only when iOffset is 0. The END line is written only when the call
        /// reaches the array's end. For example, a 100-byte array sent as offset 0 returning 60,
        /// then offset 60 returning 40, logs one start line, one dump and one END, because 100 ==
        /// 60 + 40.
        /// </summary>
        public virtual int PortWrite(byte[] abyData, int iOffset, int iOutputLength)
        {
            lock (this)
            {
                if (m_portInner == null)
                {
                    throw new CommControlException(ASSERT.NO_PORT_OPEN);
                }
                int result = 0;
                StringBuilder sb = new StringBuilder();
                // The buffer appears as a placeholder in the parameter list; its bytes go into the
                // dump instead.
                object[] objParam = new object[] { "<< abyData >>", iOffset, iOutputLength };
                sb.Append(GetWriteMethodStartLog(3, "PortWrite", objParam, 3));

                try
                {
                    // With a nonzero offset nothing is logged on the way in, so continuation calls
                    // add no start line or dump.
                    if (iOffset == 0)
                    {
                        sb.Append("\t<< abyData dump start >>" + m_strLineFeed);
                        sb.Append(GetWriteBin(3, abyData, abyData.Length));
                        sb.Append("\t<< abyData dump end   >>" + m_strLineFeed);
                        WriteLogFile(3, sb.ToString());
                    }
                    result = m_portInner.PortWrite(abyData, iOffset, iOutputLength);
                    // The END line is written only once the bytes sent so far reach the array
                    // length. A partial write returns its count without logging it.
                    if (abyData.Length == iOffset + result)
                    {
                        sb = new StringBuilder();
                        sb.Append(GetWriteEnd(3, "PortWrite", result));
                        WriteLogFile(3, sb.ToString());
                    }
                }
                catch (CommControlException ec)
                {
                    // On failure the exception is appended to the same builder. With iOffset 0,
                    // the entry therefore repeats the start line and dump that were already
                    // written, followed by the exception.
                    sb.Append(GetWriteExceptionLog(3, ec));
                    WriteLogFile(3, sb.ToString());
                    throw ec;
                }
                return result;
            }
        }
        /// <summary>
        /// Same logging as the three-argument PortWrite, with iTimeout added to the logged
        /// parameters and passed to the inner port.
        /// </summary>
        public virtual int PortWrite(byte[] abyData, int iOffset, int iOutputLength, int iTimeout)
        {
            lock (this)
            {
                if (m_portInner == null)
                {
                    throw new CommControlException(ASSERT.NO_PORT_OPEN);
                }
                int result = 0;
                StringBuilder sb = new StringBuilder();
                object[] objParam = new object[] { "<< abyData >>", iOffset, iOutputLength, iTimeout };
                sb.Append(GetWriteMethodStartLog(3, "PortWrite", objParam, 4));
                try
                {
                    if (iOffset == 0)
                    {
                        sb.Append("\t<< abyData dump start >>" + m_strLineFeed);
                        sb.Append(GetWriteBin(3, abyData, abyData.Length));
                        sb.Append("\t<< abyData dump end   >>" + m_strLineFeed);
                        WriteLogFile(3, sb.ToString());
                    }
                    result = m_portInner.PortWrite(abyData, iOffset, iOutputLength, iTimeout);
                    if (abyData.Length == iOffset + result)
                    {
                        sb = new StringBuilder();
                        sb.Append(GetWriteEnd(3, "PortWrite", result));
                        WriteLogFile(3, sb.ToString());
                    }
                }
                catch (CommControlException ec)
                {
                    sb.Append(GetWriteExceptionLog(3, ec));
                    WriteLogFile(3, sb.ToString());
                    throw ec;
                }
                return result;
            }
        }
        /// <summary>
        /// Same logging as the other PortWrite overloads. The logged list puts iTimeout before
        /// iMaxOutputSize, the reverse of the parameter order, while the inner call receives them
        /// in parameter order.
        /// </summary>
        public virtual int PortWrite(byte[] abyData, int iOffset, int iOutputLength, int iMaxOutputSize, int iTimeout)
        {
            lock (this)
            {
                if (m_portInner == null)
                {
                    throw new CommControlException(ASSERT.NO_PORT_OPEN);
                }
                int result = 0;
                StringBuilder sb = new StringBuilder();
                object[] objParam = new object[] { "<< abyData >>", iOffset, iOutputLength, iTimeout, iMaxOutputSize };
                sb.Append(GetWriteMethodStartLog(3, "PortWrite", objParam, 5));
                try
                {
                    if (iOffset == 0)
                    {
                        sb.Append("\t<< abyData dump start >>" + m_strLineFeed);
                        sb.Append(GetWriteBin(3, abyData, abyData.Length));
                        sb.Append("\t<< abyData dump end   >>" + m_strLineFeed);
                        WriteLogFile(3, sb.ToString());
                    }
                    result = m_portInner.PortWrite(abyData, iOffset, iOutputLength, iMaxOutputSize, iTimeout);
                    if (abyData.Length == iOffset + result)
                    {
                        sb = new StringBuilder();
                        sb.Append(GetWriteEnd(3, "PortWrite", result));
                        WriteLogFile(3, sb.ToString());
                    }
                }
                catch (CommControlException ec)
                {
                    sb.Append(GetWriteExceptionLog(3, ec));
                    WriteLogFile(3, sb.ToString());
                    throw ec;
                }
                return result;
            }
        }
        /// <summary>
        /// A read returning 0 or less logs nothing. Its start line stays in the builder and is
        /// discarded, so polling that finds no data leaves no entries. When bytes arrive, the start
        /// line, a dump of exactly result bytes and the byte count are written as one level-3
        /// entry. An exception is logged with the start line and rethrown.
        /// </summary>
        public virtual int PortRead(byte[] abyDataBuffer, int iLength)
        {
            lock(this)
            {
                if (m_portInner == null)
                {
                    throw new CommControlException(ASSERT.NO_PORT_OPEN);
                }
                int result = 0;
                StringBuilder sb = new StringBuilder();
                object[] objParam = new object[] { "<< abyDataBuffer >>", iLength };
                sb.Append(GetWriteMethodStartLog(3, "PortRead", objParam, 2));
                try
                {
                    result = m_portInner.PortRead(abyDataBuffer, iLength);
                    if (result > 0)
                    {
                        // The dump marker has no line break after it, so the hex bytes follow it
                        // on the same line.
                        sb.Append("\t<< abyDataBuffer dump start >>");
                        sb.Append(GetWriteBin(3, abyDataBuffer, result));
                        sb.Append("\t<< abyDataBuffer dump end   >>" + m_strLineFeed);
                        sb.Append(GetWriteEnd(3, "PortRead", result));
                        WriteLogFile(3, sb.ToString());
                    }
                }
                catch (CommControlException ec)
                {
                    sb.Append(GetWriteExceptionLog(3, ec));
                    WriteLogFile(3, sb.ToString());
                    throw(ec);
                }
                return result;
            }          
        }
        /// <summary>
        /// Same as the two-argument PortRead, with iTimeout logged and passed on.
        /// </summary>
        public virtual int PortRead(byte[] abyDataBuffer, int iLength, int iTimeout)
        {
            lock (this)
            {
                if (m_portInner == null)
                {
                    throw new CommControlException(ASSERT.NO_PORT_OPEN);
                }
                int result = 0;
                StringBuilder sb = new StringBuilder();
                object[] objParam = new object[] { "<< abyDataBuffer >>", iLength, iTimeout };
                sb.Append(GetWriteMethodStartLog(3, "PortRead", objParam, 3));
                try
                {
                    result = m_portInner.PortRead(abyDataBuffer, iLength, iTimeout);
                    if (result > 0)
                    {
                        sb.Append("\t<< abyDataBuffer dump start >>");
                        sb.Append(GetWriteBin(3, abyDataBuffer, result));
                        sb.Append("\t<< abyDataBuffer dump end   >>" + m_strLineFeed);
                        sb.Append(GetWriteEnd(3, "PortRead", result));
                        WriteLogFile(3, sb.ToString());
                    }
                }
                catch (CommControlException ec)
                {
                    sb.Append(GetWriteExceptionLog(3, ec));
                    WriteLogFile(3, sb.ToString());
                    throw (ec);
                }
                return result;
            }
        }

        /// <summary>
        /// Level 3, like the data calls, with iClear in the start line. The finally writes the
        /// start line and the END or exception as one entry.
        /// </summary>
        public virtual void PortClear(int iClear)
        {
            lock (this)
            {
                if (m_portInner == null)
                {
                    throw new CommControlException(ASSERT.NO_PORT_OPEN);
                }
                StringBuilder sb = new StringBuilder();
                object[] objParam = new object[] { iClear };
                sb.Append(GetWriteMethodStartLog(3, "PortClear", objParam, 1));
                try
                {
                    m_portInner.PortClear(iClear);
                    sb.Append(GetWriteEnd(3, "PortClear"));
                }
                catch (CommControlException ec)
                {
                    sb.Append(GetWriteExceptionLog(3, ec));
                    throw(ec);
                }
                finally
                {
                    WriteLogFile(3, sb.ToString());
                }
            }
        }

        /// <summary>
        /// Level 2. The struct is shown through its own ToString, which decides how much of it
        /// appears in the log.
        /// </summary>
        public virtual void PortIoControl(CommonIOStruct cis)
        {
            lock (this)
            {
                if (m_portInner == null)
                {
                    throw new CommControlException(ASSERT.NO_PORT_OPEN);
                }
                StringBuilder sb = new StringBuilder();
                object[] objParam = new object[] { cis };
                sb.Append(GetWriteMethodStartLog(2, "PortIoControl", objParam, 1));
                try
                {
                    m_portInner.PortIoControl(cis);
                    sb.Append(GetWriteEnd(2, "PortIoControl"));
                }
                catch (CommControlException ec)
                {
                    sb.Append(GetWriteExceptionLog(2, ec));
                    throw(ec);
                }
                finally
                {
                    WriteLogFile(2, sb.ToString());
                }
            }
        }

        /// <summary>
        /// Status polling is logged only on change. The entry is written only when the result
        /// differs from m_iLastPower, which is then updated. With results 1, 1, 0, 1, only the
        /// first, third and fourth calls are logged. Exceptions are always logged and leave
        /// m_iLastPower unchanged.
        /// </summary>
        public virtual int CheckPowerStatus()
        {
            lock (this)
            {
                if (m_portInner == null)
                {
                    throw new CommControlException(ASSERT.NO_PORT_OPEN);
                }
                int result = 0;
                StringBuilder sb = new StringBuilder();
                sb.Append(GetWriteMethodStartLog(1, "CheckPowerStatus", null, 0));
                try
                {
                    result = m_portInner.CheckPowerStatus();
                    sb.Append(GetWriteEnd(1, "CheckPowerStatus", result));
                    if (m_iLastPower != result)
                    {
                        WriteLogFile(1, sb.ToString());
                        m_iLastPower = result;
                    }
                }
                catch (CommControlException ec)
                {
                    sb.Append(GetWriteExceptionLog(1, ec));
                    WriteLogFile(1, sb.ToString());
                    throw(ec);
                }
                return result;
            }
        }

        /// <summary>
        /// Shares m_iLastPower with the parameterless overload, so a value already logged by one
        /// overload is not logged again by the other. iFlow appears in the start line.
        /// </summary>
        public virtual int CheckPowerStatus(int iFlow)
        {
            lock (this)
            {
                if (m_portInner == null)
                {
                    throw new CommControlException(ASSERT.NO_PORT_OPEN);
                }
                int result = 0;
                StringBuilder sb = new StringBuilder();
                object[] objParam = new object[] { iFlow };
                sb.Append(GetWriteMethodStartLog(1, "CheckPowerStatus", objParam, 1));

                try
                {
                    result = m_portInner.CheckPowerStatus(iFlow);
                    sb.Append(GetWriteEnd(1, "CheckPowerStatus", result));
                    if (m_iLastPower != result)
                    {
                        WriteLogFile(1, sb.ToString());
                        m_iLastPower = result;
                    }
                }
                catch (CommControlException ec)
                {
                    sb.Append(GetWriteExceptionLog(1, ec));
                    WriteLogFile(1, sb.ToString());
                    throw(ec);
                }
                return result;
            }
        }

        /// <summary>
        /// Logs only on change, tracked in m_iLastPortState, like CheckPowerStatus.
        /// </summary>
        public virtual int CheckPortStatus()
        {
            lock (this)
            {
                if (m_portInner == null)
                {
                    throw new CommControlException(ASSERT.NO_PORT_OPEN);
                }
                int result = 0;
                StringBuilder sb = new StringBuilder();
                sb.Append(GetWriteMethodStartLog(1, "CheckPortStatus", null, 0));
                try
                {
                    result = m_portInner.CheckPortStatus();
                    sb.Append(GetWriteEnd(1, "CheckPortStatus", result));
                    if (m_iLastPortState != result)
                    {
                        WriteLogFile(1, sb.ToString());
                        m_iLastPortState = result;
                    }
                }
                catch (CommControlException ec)
                {
                    sb.Append(GetWriteExceptionLog(1, ec));
                    WriteLogFile(1, sb.ToString());
                    throw(ec);
                }
                return result;
            }          
        }

        /// <summary>
        /// Level 2. Every call is logged as one entry, whether or not the flow type changed.
        /// </summary>
        public virtual void SetFlowType(int iFlow)
        {
            lock (this)
            {
                if (m_portInner == null)
                {
                    throw new CommControlException(ASSERT.NO_PORT_OPEN);
                }
                StringBuilder sb = new StringBuilder();
                object[] objParam = new object[] { iFlow };
                sb.Append(GetWriteMethodStartLog(2, "SetFlowType", objParam, 1));
                try
                {
                    m_portInner.SetFlowType(iFlow);
                    sb.Append(GetWriteEnd(2, "SetFlowType"));
                }
                catch (CommControlException ec)
                {
                    sb.Append(GetWriteExceptionLog(2, ec));
                    throw(ec);
                }
                finally
                {
                    WriteLogFile(2, sb.ToString());
                }
            }
        }

        /// <summary>
        /// Unlike GetFlowControl, every call is logged as one level-1 entry with its result.
        /// </summary>
        public virtual int GetFlowType()
        {
            lock (this)
            {
                if (m_portInner == null)
                {
                    throw new CommControlException(ASSERT.NO_PORT_OPEN);
                }
                int result = 0;
                StringBuilder sb = new StringBuilder();
                sb.Append(GetWriteMethodStartLog(1, "GetFlowType", null, 0));
                try
                {
                    result = m_portInner.GetFlowType();
                    sb.Append(GetWriteEnd(1, "GetFlowType", result));
                }
                catch (CommControlException ec)
                {
                    sb.Append(GetWriteExceptionLog(1, ec));
                    throw(ec);
                }
                finally
                {
                    WriteLogFile(1, sb.ToString());
                }
                return result;
            }            
        }

        /// <summary>
        /// Every call is logged as one level-1 entry with its result. No previous value is tracked.
        /// </summary>
        public virtual int GetCapPowerStatus()
        {
            lock (this)
            {

                if (m_portInner == null)
                {
                    throw new CommControlException(ASSERT.NO_PORT_OPEN);
                }
                int result = 0;
                StringBuilder sb = new StringBuilder();
                sb.Append(GetWriteMethodStartLog(1, "GetCapPowerStatus", null, 0));
                try
                {
                    result = m_portInner.GetCapPowerStatus();
                    sb.Append(GetWriteEnd(1, "GetCapPowerStatus", result));
                }
                catch (CommControlException ec)
                {
                    sb.Append(GetWriteExceptionLog(1, ec));
                    throw(ec);
                }
                finally
                {
                    WriteLogFile(1, sb.ToString());
                }
                return result;
            }            
        }

        /// <summary>
        /// Logs only on change, tracked in m_iLastFlowControl, like CheckPowerStatus.
        /// </summary>
        public virtual int GetFlowControl()
        {
            lock (this)
            {

                if (m_portInner == null)
                {
                    throw new CommControlException(ASSERT.NO_PORT_OPEN);
                }
                int result = 0;
                StringBuilder sb = new StringBuilder();
                sb.Append(GetWriteMethodStartLog(1, "GetFlowControl", null, 0));
                try
                {
                    result = m_portInner.GetFlowControl();
                    sb.Append(GetWriteEnd(1, "GetFlowControl", result));
                    if (m_iLastFlowControl != result)
                    {
                        WriteLogFile(1, sb.ToString());
                        m_iLastFlowControl = result;
                    }
                }
                catch (CommControlException ec)
                {
                    sb.Append(GetWriteExceptionLog(1, ec));
                    WriteLogFile(1, sb.ToString());
                    throw(ec);
                }
                return result;
            }
        }

        /// <summary>
        /// Returns false instead of throwing when no inner port is set. The start and result lines
        /// are written as two separate entries through WriteMethodStartLog and WriteEnd. Exceptions
        /// from the inner call propagate without being logged.
        /// </summary>
        public virtual bool IsPortOpen()
        {
            lock (this)
            {
                if (m_portInner == null)
                {
                    return false;
                }
                bool result = false;
                WriteMethodStartLog(1, "IsPortOpen", null, 0);
                result = m_portInner.IsPortOpen();
                WriteEnd(1, "IsPortOpen", result);
                return result;
            }
        }

        /// <summary>
        /// The start line is written at once as its own entry, and the END or exception goes into
        /// the builder that the finally writes. The returned name itself is not logged.
        /// </summary>
        public String GetPortName()
        {
            lock (this)
            {
                if (m_portInner == null)
                {
                    throw new CommControlException(ASSERT.NO_PORT_OPEN);
                }
                string result = "";
                StringBuilder sb = new StringBuilder();
                WriteMethodStartLog(1, "GetPortName", null, 0);
                try
                {
                    result = m_portInner.GetPortName();
                    sb.Append(GetWriteEnd(1, "GetPortName"));
                }
                catch (CommControlException ec)
                {
                    sb.Append(GetWriteExceptionLog(1, ec));
                    throw(ec);
                }
                finally
                {
                    WriteLogFile(1, sb.ToString());
                }
                return result;
            }            
        }

        /// <summary>
        /// Builds "timestamp:name( p1, p2)" from the first iCount entries of aobjParam, printing
        /// null entries as [null]. It returns an empty string when iLevel is above m_iLogLevel, so
        /// callers can append the result without checking. iCount must not exceed the array length,
        /// and a null array works only with iCount 0.
        /// </summary>
        protected virtual string GetWriteMethodStartLog(int iLevel, string strData, object[] aobjParam, int iCount)
        {
            if (iLevel > m_iLogLevel)
            {
                return "";
            }
            DateTime dt = DateTime.Now;
            StringBuilder sb = new StringBuilder(dt.ToString("yyyy/MM/dd HH:mm:ss:"));
            // The millisecond is padded to four digits, so 45 ms is appended as 0045 after the
            // seconds.
            sb.Append(dt.Millisecond.ToString("0000"));
            sb.Append(":");
            sb.Append(strData);
            sb.Append("( ");
            for (int i = 0; i < iCount; i++)
            {
                if (aobjParam[i] != null)
                {
                    sb.Append(aobjParam[i].ToString());
                }
                else
                {
                    sb.Append("[null]");
                }
                // The separator goes only between parameters, so two parameters give "( a, b)" and
                // none give "( )".
                if (i + 1 < iCount)
                {
                    sb.Append(", ");
                }
            }
            sb.Append(")");

            return sb.ToString();
        }

        /// <summary>
        /// Writes the start line as its own entry and does nothing when the level filter returned
        /// an empty string.
        /// </summary>
        protected virtual void WriteMethodStartLog(int iLevel, string strData, object[] aobjParam, int iCount)
        {
            string strMessage = GetWriteMethodStartLog(iLevel, strData, aobjParam, iCount);
            if (strMessage == null || strMessage.Length == 0)
            {
                return;
            }
            WriteLogFile(iLevel, strMessage);
        }

        /// <summary>
        /// END line without a result. Like the other Get builders, it returns an empty string when
        /// filtered out by level.
        /// </summary>
        protected virtual string GetWriteEnd(int iLevel, string strMethod)
        {
            if (iLevel > m_iLogLevel)
            {
                return "";
            }
            string strLog = null;
            DateTime dt = DateTime.Now;
            strLog = dt.ToString("yyyy/MM/dd HH:mm:ss:") + dt.Millisecond.ToString("0000");
            strLog += ":";
            strLog += strMethod;
            strLog += " END";
            return strLog;
        }

        /// <summary>
        /// Writes the END line as a separate entry and skips it when filtered out by level.
        /// </summary>
        protected virtual void WriteEnd(int iLevel, string strMethod)
        {
            string strMessage = GetWriteEnd(iLevel, strMethod);
            if (strMessage == null || strMessage.Length == 0)
            {
                return;
            }
            WriteLogFile(iLevel, strMessage);
        }

        /// <summary>
        /// END line with an int result, formatted as "timestamp:name Result = n".
        /// </summary>
        protected virtual string GetWriteEnd(int iLevel, string strMethod, int iResult)
        {
            if (iLevel > m_iLogLevel)
            {
                return "";
            }
            string strLog = null;
            DateTime dt = DateTime.Now;
            strLog = dt.ToString("yyyy/MM/dd HH:mm:ss:") + dt.Millisecond.ToString("0000");
            strLog += ":";
            strLog += strMethod;
            strLog += " Result = ";
            strLog += iResult.ToString();
            return strLog;
        }

        protected virtual void WriteEnd(int iLevel, string strMethod, int iResult)
        {
            string strMessage = GetWriteEnd(iLevel, strMethod, iResult);
            if (strMessage == null || strMessage.Length == 0)
            {
                return;
            }
            WriteLogFile(iLevel, strMessage);
        }

        /// <summary>
        /// Same format with a bool result, which bool.ToString prints as True or False.
        /// </summary>
        protected virtual string GetWriteEnd(int iLevel, string strMethod, bool bResult)
        {
            if (iLevel > m_iLogLevel)
            {
                return "";
            }
            string strLog = null;
            DateTime dt = DateTime.Now;
            strLog = dt.ToString("yyyy/MM/dd HH:mm:ss:") + dt.Millisecond.ToString("0000");
            strLog += ":";
            strLog += strMethod;
            strLog += " Result = ";
            strLog += bResult.ToString();
            return strLog;
        }

        protected virtual void WriteEnd(int iLevel, string strMethod, bool bResult)
        {
            string strMessage = GetWriteEnd(iLevel, strMethod, bResult);
            if (strMessage == null || strMessage.Length == 0)
            {
                return;
            }
            WriteLogFile(iLevel, strMessage);
        }

    /// <summary>
    /// All entries pass through here. After the level check, CheckFileLength may rotate the file
    /// before this entry is appended. The text is then appended with a line break by a writer that
    /// is opened and closed on every call. An error while appending is swallowed, so it does not
    /// reach the port call. Text that passes the level check but is empty still adds an empty line.
    /// </summary>
    protected virtual void WriteLogFile(int iLevel, string strData)
    {
      if (iLevel > m_iLogLevel)
      {
        return;
      }
      CheckFileLength(strData);
      // Locks on the current FileInfo. After a rotation m_objFile is a new object, so later writes
      // lock on that one.
      lock (m_objFile)
      {
        try
        {
          StreamWriter swFile = null;
          swFile = m_objFile.AppendText();
          swFile.WriteLine(strData);
          swFile.Flush();
          swFile.Close();
          swFile = null;
        }
        catch (System.Exception)
        {
          // do nothing
        }
      }
    }

    /// <summary>
    /// Uses Exception.ToString, so the entry holds the exception type, message and stack trace
    /// across several lines.
    /// </summary>
    protected virtual string GetWriteExceptionLog(int iLevel, System.Exception e)
    {
      if (iLevel > m_iLogLevel)
      {
        return "";
      }
      return e.ToString();
    }

        protected virtual void WriteExceptionLog(int iLevel, System.Exception e)
        {
            string strMessage = GetWriteExceptionLog(iLevel, e);
            if (strMessage == null || strMessage.Length == 0)
            {
                return;
            }
            WriteLogFile(iLevel, strMessage);
        }

        /// <summary>
        /// Hex dump of the first iLength bytes in lowercase hex without zero padding, each byte
        /// after a space, all behind one tab. For example, bytes 0x02, 0x1B, 0x0A give a tab
        /// followed by " 2 1b a". iLength must not exceed the array length, and a null array gives
        /// [null].
        /// </summary>
        protected virtual string GetWriteBin(int iLevel, byte[] abyData, int iLength)
        {
            if (iLevel > m_iLogLevel)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("\t");
            if (abyData != null)
            {
                for (int i = 0; i < iLength; i++)
                {
                    sb.Append(" ");
                    sb.Append(System.Convert.ToString(abyData[i], 16));
                }
            }
            else
            {
                sb.Append("[null]");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes a dump as its own entry; the port methods instead put GetWriteBin output inside
        /// their combined entries.
        /// </summary>
        protected virtual void WriteBin(int iLevel, byte[] abyData, int iLength)
        {
            string strMessage = GetWriteBin(iLevel, abyData, iLength);
            if (strMessage == null || strMessage.Length == 0)
            {
                return;
            }
            WriteLogFile(iLevel, strMessage);
        }

        /// <summary>
        /// Rotates the log once it has grown past m_iLogMaxLen bytes. The file is renamed to old_
        /// plus its name, any earlier old_ file is replaced, and a new empty log is created.
        /// Refresh is needed because FileInfo caches Exists and Length. The check runs before each
        /// append, so the file can pass the limit by one entry: with a limit of 10240 and a
        /// 10200-byte file, a 100-byte entry makes 10300, and the next write rotates.
        /// </summary>
        protected virtual void CheckFileLength(string strData)
        {
            long lngFileLength = 0;
            m_objFile.Refresh();
            // A missing file is left alone; the next AppendText creates it.
            if (!m_objFile.Exists)
            {
                return;
            }
            lngFileLength = m_objFile.Length;
            if (m_iLogMaxLen >= lngFileLength)
            {
                return;
            }
            else
            {
                //The log size was exceeded.
                string strDirectory = "";
                string strFileName = "";

                FileInfo fi = m_objFile;
                strDirectory = fi.FullName;
                strFileName = fi.Name;

                if (strDirectory == null || strFileName == null)
                {
                    return;
                }
                // Removes the file name from the end of the full path, leaving the directory part
                // in which the old_ name is built.
                strDirectory = strDirectory.Substring(0, strDirectory.Length - strFileName.Length);
                strFileName = "old_" + strFileName;
                FileInfo fiTemp = new FileInfo(strDirectory + @"\" + strFileName);
                // Only one previous generation is kept, because an earlier old_ file is deleted
                // before the move. A new FileInfo is made afterwards so its state is read again.
                if (fiTemp.Exists)
                {
                    fiTemp.Delete();
                    fiTemp = new FileInfo(strDirectory + @"\" + strFileName);
                }
                // ExitLog clears m_objFile before the move; the local fi still holds the reference
                // so the catch can restore it.
                ExitLog();
                // If MoveTo throws here, the current file is kept and logging continues in it.
                try
                {
                    fi.MoveTo(fiTemp.FullName);
                }
                catch (Exception)
                {
                    m_objFile = fi;
                    return;
                }
                // After a successful move the old reference is dropped, and InitializeLog creates
                // a new empty file at the configured path.
                m_objFile = null;
                fi = null;
                try
                {
                    // A failure to recreate the log is swallowed. m_objFile then refers to the
                    // missing file, and the next write tries to create it again.
                    InitializeLog(m_strLogFileName);
                }
                catch (CommControlException)
                {
                    m_objFile = new FileInfo(m_strLogFileName);
                }
            }
        }

        /// <summary>
        /// Passed on only when an inner port exists and implements BasePortUSBSerialCompatible;
        /// otherwise the call does nothing. Unlike the port methods, it neither locks nor logs.
        /// </summary>
        public void SetUSBSerialMode(bool bSet)
        {
            if (null != m_portInner && m_portInner is BasePortUSBSerialCompatible) {

                ((BasePortUSBSerialCompatible)m_portInner).SetUSBSerialMode(bSet);
            }
        }
    }

    /// <summary>
    /// Network settings on top of PortInitStruct, with defaults for the TCP and UDP ports, the UDP
    /// send and receive timeouts, the retry count and interval, and an offline count. The setters
    /// store values as given, without range checks.
    /// </summary>
    public class NetInitStruct : PortInitStruct
    {
        protected int m_iTcpPort = 9100;
        protected int m_iUdpPort = 3289;
        protected int m_iUdpTransmitTimeout = 1000;
        protected int m_iUdpReceiveTimeout = 1000;
        protected int m_iUdpRetryCount = 3;
        protected int m_iUdpRetryIntervalTime = 50;
        protected int m_iOfflineCount = 2;

        public NetInitStruct() : base()
        {

        }

        public virtual int GetTcpPort()
        {
            return m_iTcpPort;
        }

        public virtual void SetTcpPort(int iPort)
        {
            m_iTcpPort = iPort;
        }

        public virtual int GetUdpPort()
        {
            return m_iUdpPort;
        }

        public virtual void SetUdpPort(int iPort)
        {
            m_iUdpPort = iPort;
        }

        public virtual int GetUdpTransmitTimeout()
        {
            return m_iUdpTransmitTimeout;
        }

        public virtual void SetUdpTransmitTimeout(int iTimeout)
        {
            m_iUdpTransmitTimeout = iTimeout;
        }

        public virtual int GetUdpReceiveTimeout()
        {
            return m_iUdpReceiveTimeout;
        }

        public virtual void SetUdpReceiveTimeout(int iTimeout)
        {
            m_iUdpReceiveTimeout = iTimeout;
        }

        public virtual int GetUdpRetryCount()
        {
            return m_iUdpRetryCount;
        }

        public virtual void SetUdpRetryCount(int iRetryCount)
        {
            m_iUdpRetryCount = iRetryCount;
        }

        public virtual int GetUdpRetryIntervalTime()
        {
            return m_iUdpRetryIntervalTime;
        }

        public virtual void SetUdpRetryIntervalTime(int iRetryIntervalTime)
        {
            m_iUdpRetryIntervalTime = iRetryIntervalTime;
        }

        public virtual int GetOfflineCount()
        {
            return m_iOfflineCount;
        }

        public virtual void SetOfflineCount(int iOfflineCount)
        {
            m_iOfflineCount = iOfflineCount;
        }

        /// <summary>
        /// True only for another NetInitStruct, subclasses included, whose seven network fields all
        /// match and for which base.Equals is also true. A null argument fails the is check and
        /// returns false.
        /// </summary>
        public override bool Equals(object objEquals)
        {
            if (!(objEquals is NetInitStruct))
            {
                return false;
            }

            NetInitStruct nisTemp2 = (NetInitStruct)objEquals;
            if ((m_iTcpPort != nisTemp2.m_iTcpPort) ||
                (m_iUdpPort != nisTemp2.m_iUdpPort) ||
                (m_iUdpTransmitTimeout != nisTemp2.m_iUdpTransmitTimeout) ||
                (m_iUdpReceiveTimeout != nisTemp2.m_iUdpReceiveTimeout) ||
                (m_iUdpRetryCount != nisTemp2.m_iUdpRetryCount) ||
                (m_iUdpRetryIntervalTime != nisTemp2.m_iUdpRetryIntervalTime) ||
                (m_iOfflineCount != nisTemp2.m_iOfflineCount))
            {
                return false;
            }
            return base.Equals(objEquals);
        }
    }
}
