/*
 * Drives a parallel port opened as a plain Win32 file handle, filling in the open, close, read,
 * write and timeout hooks of CommonParallelIO. PortOpenImpl must succeed before the other hooks
 * are called, since they all use the handle it stores in m_objPortHandle. InitializePortSetting
 * then applies the timeouts held by the base class. Status and flow queries return fixed values
 * instead of asking the device: power status is always -1, port status is always OK, and DTR/DSR
 * is the only flow mode accepted.
 */
using System;
using jp.co.mivolix.pos.comm.v3_0001;
namespace jp.co.mivolix.pos.comm
{
    public class StandardParallelIO : CommonParallelIO
    {
        /// <summary>
        /// Holds the Win32 handle. -1 means "not open", which matches the value CreateFile returns
        /// on failure.
        /// </summary>
        protected IntPtr m_objPortHandle = IntPtr.Zero;
        public StandardParallelIO() : base()
        {
          // Start in the closed state, replacing the Zero initializer, so that checks against -1
          // hold before the first open.
          m_objPortHandle = (System.IntPtr)(- 1);
        }

        protected override void PortOpenImpl()
        {
            // Share mode 0 asks for exclusive access, so a second opener of the same port fails
            // with access denied.
            m_objPortHandle = Win32API.CreateFile(m_strPortName, Win32API.GENERIC_READ | Win32API.GENERIC_WRITE, 0, IntPtr.Zero, Win32API.OPEN_EXISTING, 0, IntPtr.Zero);
            if (m_objPortHandle.Equals((System.IntPtr)(- 1)))
            {
                int iError = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                // Maps the failure reason to a port error. Access denied becomes device busy, file
                // not found becomes a bad device name, and any other code is reported as a general
                // failure with the numeric code as text.
                switch (iError)
                {
                    case Win32API.ERROR_ACCESS_DENIED:
                        ThrowCommException(PortControlConst.CTL_ERR_DEVICE_BUSY);
                        break;
                    case Win32API.ERROR_FILE_NOT_FOUND:
                        ThrowCommException(PortControlConst.CTL_ERR_DEVICE_SPEC);
                        break;
                    default:
                        ThrowCommException(PortControlConst.CTL_ERR_FAILURE, System.Convert.ToString(iError));
                        break;
                }
            }
        }

        protected override void InitializePortSetting()
        {
            SetCommunicationTimeout(m_iOutputTimeout, m_iInputTimeout);
        }

        /// <param name="iOutput">出力タイムアウト</param>
        /// <param name="iInput">入力タイムアウト</param>
        protected override void SetCommunicationTimeout(int iOutput, int iInput)
        {
            // The read interval is 1 ms and both multipliers are zero, so the timeouts do not grow
            // with length. For example, iInput = 500 lets a read wait at most 500 ms in total, and
            // a 1 ms gap after received data also ends it. Writes end after iOutput ms whatever
            // their size. A negative timeout makes Convert.ToUInt32 throw OverflowException before
            // any call.
            Win32API.COMMTIMEOUTS cto = new Win32API.COMMTIMEOUTS();
            cto.ReadIntervalTimeout = 1;
            cto.ReadTotalTimeoutMultiplier = 0;
            cto.ReadTotalTimeoutConstant = System.Convert.ToUInt32(iInput);
            cto.WriteTotalTimeoutMultiplier = 0;
            cto.WriteTotalTimeoutConstant = System.Convert.ToUInt32(iOutput);
            UnmanagedMemory unmanaged = new UnmanagedMemory();
            unmanaged.PinnedLock(cto);
            bool bRet = Win32API.SetCommTimeouts(m_objPortHandle, ref cto);
            // The structure is pinned only for the duration of the SetCommTimeouts call.
            unmanaged.PinnedUnLock();
            if (!bRet)
            {
                ThrowCommException(PortControlConst.CTL_ERR_FAILURE);
            }
        }

        protected override void PortCloseImpl()
        {
            // The result of CloseHandle is not checked. The handle is reset anyway, so a later
            // open starts from the closed state.
            Win32API.CloseHandle(m_objPortHandle);
            m_objPortHandle = (System.IntPtr)(- 1);
        }

        protected override int PortWriteImpl(byte[] abyData, int iOffset, int iOutputLength)
        {
            // Writes at most one output buffer per call. With m_iOutputBufferSize 4096 and a
            // 10000-byte request, only the first 4096 bytes from iOffset go out and at most 4096
            // is returned, so the caller must loop over the rest.
            if (m_iOutputBufferSize < iOutputLength)
            {
                iOutputLength = m_iOutputBufferSize;
            }
            UInt32 iLength = System.Convert.ToUInt32(iOutputLength);
            UInt32 iWriteLenRet = 0;
            int iOutputLengthRet = 0;
            UnmanagedMemory unmanaged = new UnmanagedMemory();
            try
            {
                // Copies the requested slice into its own array because WriteFile sends from the
                // array's first element. An out-of-range offset throws here, and the catch turns
                // that into a result of 0.
                byte[] bytes = new byte[iOutputLength];
                Array.Copy(abyData, iOffset, bytes, 0, bytes.Length);
                
                unmanaged.PinnedLock(bytes);
                
                if (Win32API.WriteFile(m_objPortHandle, bytes, iLength, out iWriteLenRet, IntPtr.Zero))
                {
                    iOutputLengthRet = System.Convert.ToInt32(iWriteLenRet);
                }
            }
            catch (System.Exception)
            {
                // Any exception, including one from the copy, is reported as zero bytes written
                // instead of being thrown.
                iOutputLengthRet = 0;
            }
            finally
            {
                unmanaged.PinnedUnLock();
            }
            return iOutputLengthRet;
        }

        protected override int PortReadImpl(byte[] abyDataBuffer, int iLength)
        {
            int iDataLength = iLength;
            if (iLength > m_iInputBufferSize)
            {
                iDataLength = m_iInputBufferSize;
            }
            int iReadCount = 0;
            UInt32 iDataLengthRet = 0;
            UInt32 iReadLen = System.Convert.ToUInt32(iLength);
            UnmanagedMemory unmanaged = new UnmanagedMemory();
            unmanaged.PinnedLock(abyDataBuffer);
            // Reads up to iLength bytes into the start of abyDataBuffer. The count actually
            // received comes back through iDataLengthRet.
            bool bRet = Win32API.ReadFile(m_objPortHandle, abyDataBuffer, iReadLen, out iDataLengthRet, IntPtr.Zero);
            unmanaged.PinnedUnLock();
            if (bRet)
            {
                iReadCount = System.Convert.ToInt32(iDataLengthRet);

                // A successful read of zero bytes is normally a timeout. It is treated as a
                // failure only when the last Win32 error is nonzero.
                if (iReadCount == 0)
                {
                    int iErrorCode = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                    if (iErrorCode != 0)
                    {
                        string strMsg = "Read error :" + System.Convert.ToString(iErrorCode);
                        ThrowCommException(PortControlConst.CTL_ERR_FAILURE, strMsg);
                    }
                }
            }
            // When nothing arrived and m_bSleepRead is set, a 25 ms pause keeps a polling caller
            // from spinning on an idle port.
            if (iReadCount == 0 && m_bSleepRead)
            {
                try
                {
                    System.Threading.Thread.Sleep(25);
                }
                catch
                {
                }
            }
            return iReadCount;
        }

        protected override int CheckPowerStatusImpl()
        {
            // This port type does no power detection and returns a fixed -1.
            return - 1;
        }

        /// <returns>CTL_PE_OK:正常,CTL_PE_FAILURE:パラレル接続失敗</returns>
        protected override int CheckPortStatusImpl()
        {
            return PortControlConst.CTL_PE_OK;
        }

        protected override void SetFlowTypeImpl(int iFlow)
        {
            // Only DTR/DSR is accepted. Any other mode raises PORT_ERROR_NOTSUPPORT, and nothing
            // is sent to the device.
            if (iFlow != PortControlConst.CTL_FLOW_DTR_DSR)
            {
                ThrowCommException(ICommControlConst.PORT_ERROR_NOTSUPPORT);
            }
        }

        /// <returns>フロー制御</returns>
        protected override int GetFlowTypeImpl()
        {
            return PortControlConst.CTL_FLOW_DTR_DSR;
        }

        /// <returns>出力能力</returns>
        protected override int GetCapPowerStatusImpl()
        {
            return 0;
        }

        /// <returns>制御方法</returns>
        protected override int GetFlowControlImpl()
        {
            return PortControlConst.CTL_FLOW_DTR_DSR;
        }
    }
}
