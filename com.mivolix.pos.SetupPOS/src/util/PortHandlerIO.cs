namespace com.mivolix.pos.SetupPOS.util {

using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml;

/**
 * The super class for platform dependent process of port handling.
 * 
 * @version 1.00
 * 
 */
internal class PortHandlerIO {

    /// <summary>
    /// Only the sign bit is set, so as an int the value is negative; unchecked is required because
    /// 0x80000000 is above int's positive range.
    /// </summary>
    protected internal const int PH_ERROR = (unchecked((int)0x80000000));

    /// <summary>
    /// PH_IOCTL is ORed into every configuration control code below, while PH_LOCK_REQUIRED is
    /// added only to the add-port and delete-port codes.
    /// </summary>
    protected internal const int PH_IOCTL = 0x40000000;
    protected internal const int PH_LOCK_REQUIRED = 0x20000000;

    /// <summary>
    /// Group values sit in bits 16 to 18, above the low function number; for example PHE_PORT_POWER
    /// is 0x60000 | 0x1 = 0x60001.
    /// </summary>
    protected internal const int PH_GROUP_SERVICE = 0x10000;
    protected internal const int PH_GROUP_DEVICE_ID = 0x40000;
    protected internal const int PH_GROUP_PORT = 0x60000;
    protected internal const int PHE_PORT_POWER = (PH_GROUP_PORT | 0x1);
    protected internal const int PHE_PORT_DATA = (PH_GROUP_PORT | 0x2);

    protected internal const int PH_GROUP_CONFIGURATION = 0x70000;
    /// <summary>
    /// Worked value: 0x40000000 | 0x70000 | 0x0002 = 0x40070002; the add-port code below also
    /// carries the lock bit, giving 0x40000000 | 0x20000000 | 0x70000 | 0x0003 = 0x60070003.
    /// </summary>
    protected internal const int PH_CONFIG_ENUM_PORTS = (PH_IOCTL | PH_GROUP_CONFIGURATION | 0x0002);
    protected internal const int PH_CONFIG_ADD_PORT = (PH_IOCTL | PH_LOCK_REQUIRED | PH_GROUP_CONFIGURATION | 0x0003);
    protected internal const int PH_CONFIG_DELETE_PORT = (PH_IOCTL | PH_LOCK_REQUIRED | PH_GROUP_CONFIGURATION | 0x0004);
    /// <summary>
    /// The string-property reply is decoded below as UTF-16 text, and the number-property reply is
    /// read as a 4-byte int from the start of the buffer.
    /// </summary>
    protected internal const int PH_CONFIG_GET_STRING_PROPERTY = (PH_IOCTL | PH_GROUP_CONFIGURATION | 0x000b);
    protected internal const int PH_CONFIG_GET_NUMBER_PROPERTY = (PH_IOCTL | PH_GROUP_CONFIGURATION | 0x000a);
    protected internal const int PH_CONFIG_GET = (PH_IOCTL | PH_GROUP_CONFIGURATION | 0x0005);
    protected internal const int PH_CONFIG_GET_UI = (PH_IOCTL | PH_GROUP_CONFIGURATION | 0x0007);
    /// <summary>
    /// The reply to this request is parsed below as an XML document whose option elements carry
    /// port names in their value attribute.
    /// </summary>
    protected internal const int PH_CONFIG_REQUEST_NEW_PORT = (PH_IOCTL | PH_GROUP_CONFIGURATION | 0x0008);

    /*! @enum PHJNI_xxx(Function result)
	@constant PHJNI_SUCCESS				Success
	@constant PHJNI_INVALID_HANDLE		Invalid handle.
	@constant PHJNI_INVALID_CONFIGURATION	Configuration data are incorrect or unnecessary.
	@constant PHJNI_INVALID_PARAMETER	Parameter failed validation.
	@constant PHJNI_NOT_SUPPORTED		This function is not supported.
	@constant PHJNI_UNEXPECTED_WIN32_ERROR	An error occurred in the Win32 API.
	@constant PHJNI_ALLOCATION_ERROR		An error occurred while memory secures.
	@constant PHJNI_INSUFFICIENT_MEMORY	Not enough memory.
	@constant PHJNI_NO_DATA				"There is no data." Chiefly when read to write information is insufficient.
	@constant PHJNI_LOCK_REQUIRED		Mutex information is insufficient.
	@constant PHJNI_NO_CONNECTION		The connection of the device cannot be verified.
	@constant PHJNI_TIMEOUT				Time was over until the data transfer is completed.
	@constant PHJNI_PENDING				"An exception has occurred. State transition can be carried out depending on the exception. and. processing is not completed. There is a possibility that processing may complete by the following operation.Don't call execution in the noes of processing without understanding processing.
										 Please handle it in the description of the port driver about the operational details. Moreover, it is handled as equivalent to PHJNI_SUCCESS because of the work around. "
	@constant PHJNI_PERMISSION_ERROR	The access was denied.
	@constant PHJNI_NOT_MIVOLIX			It is not a supported device, or it is not connected.
	@constant PHJNI_PORT_OPEN_FAILURE	It occurs when the port cannot open by port conflict.
	@constant PHJNI_PORT_IO_ERROR		It occurs when the printer driver is motionless.
	@constant PHJNI_PORT_POWER_OFF		The printer is power off.
	@constant PHJNI_PORT_BUSY			The printer is busy.
	@constant PHJNI_ILLEGAL_ERROR		 Error occurs within the port driver.(when unsupported control code etc.) 
   */
    protected internal const int PHJNI_SUCCESS = 0x00;
    /// <summary>
    /// Zero means success and every failure code is negative. Callers in this class test only for
    /// equality with PHJNI_SUCCESS, so any nonzero code, PHJNI_PENDING included, takes their
    /// failure branch.
    /// </summary>
    protected internal const int PHJNI_INVALID_HANDLE = -0x01;
    protected internal const int PHJNI_INVALID_CONFIGURATION = -0x02;
    protected internal const int PHJNI_INVALID_PARAMETER = -0x03;
    protected internal const int PHJNI_NOT_SUPPORTED = -0x04;
    protected internal const int PHJNI_UNEXPECTED_WIN32_ERROR = -0x05;
    protected internal const int PHJNI_ALLOCATION_ERROR = -0x06;
    protected internal const int PHJNI_INSUFFICIENT_MEMORY = -0x07;
    protected internal const int PHJNI_NO_DATA = -0x08;
    protected internal const int PHJNI_LOCK_REQUIRED = -0x09;
    protected internal const int PHJNI_NO_CONNECTION = -0x0a;
    protected internal const int PHJNI_TIMEOUT = -0x0b;
    protected internal const int PHJNI_PENDING = -0x0c;
    protected internal const int PHJNI_PERMISSION_ERROR = -0x0d;
    protected internal const int PHJNI_NOT_MIVOLIX = -0x0e;
    protected internal const int PHJNI_PORT_OPEN_FAILURE = -0x0f;
    protected internal const int PHJNI_PORT_IO_ERROR = -0x10;
    protected internal const int PHJNI_PORT_POWER_OFF = -0x11;
    protected internal const int PHJNI_PORT_BUSY = -0x12;
    protected internal const int PHJNI_ILLEGAL_ERROR = -0x64; 

	/// <summary>
	/// These caches are static, so every instance shares them; they stay null until the first
	/// update. The getters return these list objects themselves, so a later Clear or Add is seen by
	/// anyone holding them.
	/// </summary>
	static protected ArrayList m_listSerialPorts = null;
	static protected ArrayList m_listParallelPorts = null;
    /// <summary>
    /// This UTF-16 little-endian encoder builds every request, matching the Encoding.Unicode
    /// decoding applied to replies; GetBytes writes no byte-order mark.
    /// </summary>
    static protected UnicodeEncoding encoding = new System.Text.UnicodeEncoding();

    /// <summary>
    /// The port name is marshalled as a UTF-16 string and the native handle comes back through the
    /// out parameter.
    /// </summary>
    [DllImport("MivolixPHJNI_2_0001.dll", EntryPoint="CS_Open",CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
    static protected extern int CS_Open(String PortName, out IntPtr pHandle);

    [DllImport("MivolixPHJNI_2_0001.dll", EntryPoint="CS_Close")]
    static protected extern int CS_Close(IntPtr Handle);

    /// <summary>
    /// WrittenBytes is a one-element array that receives the count of bytes actually written.
    /// </summary>
    [DllImport("MivolixPHJNI_2_0001.dll", EntryPoint="CS_Write")]
    static protected extern int CS_Write(IntPtr Handle, [In] byte[] SendData, int DataBytes, [Out] int[] WrittenBytes);

    /// <summary>
    /// ReceiveArea is filled up to AreaBytes, and the number of bytes received is returned in
    /// ReceiveBytes[0].
    /// </summary>
    [DllImport("MivolixPHJNI_2_0001.dll", EntryPoint="CS_Read")]
    static protected extern int CS_Read(IntPtr Handle, [Out] byte[] ReceiveArea, int AreaBytes, [Out] int[] ReceiveBytes);

    [DllImport("MivolixPHJNI_2_0001.dll", EntryPoint="CS_Clear")]
    static protected extern int CS_Clear(IntPtr Handle);

    /// <summary>
    /// SendData may be null with DataBytes 0, as the enumeration calls below pass; the reply goes
    /// into ReceiveArea and its byte count into ReceiveBytes[0].
    /// </summary>
    [DllImport("MivolixPHJNI_2_0001.dll", EntryPoint="CS_IOCtl")]
    static protected extern int CS_IOCtl(IntPtr Handle, int ControlID, [In] byte[] SendData, int DataBytes, byte[] ReceiveArea, int AreaBytes, [Out] int[] ReceiveBytes);

    /**
     * constructor goes here.
     */ 
    public PortHandlerIO() {
    }

	/// <summary>
	/// The caller supplies a one-element array that receives the handle widened to long; the handle
	/// is stored even when the native call fails, so check the return code before using it.
	/// </summary>
	protected int Open(String PortName, long[] pHandle) {

        int ret;
        IntPtr handle;

        ret = CS_Open(PortName, out handle);
        pHandle[0] = (long)handle;
        return ret;
    }

	/// <summary>
	/// These wrappers only cast the long handle back to IntPtr and pass the native result code
	/// through unchanged.
	/// </summary>
	protected int Close(long Handle) {
		return CS_Close((IntPtr)Handle);
	}

	protected int Write(long Handle, byte[] SendData, int DataBytes, int[] WrittenBytes) {
		return CS_Write((IntPtr)Handle, SendData, DataBytes, WrittenBytes);
	}

	protected int Read(long Handle, byte[] ReceiveArea, int AreaBytes, int[] ReceiveBytes) {
		return CS_Read((IntPtr)Handle, ReceiveArea, AreaBytes, ReceiveBytes);
	}

	protected int Clear(long Handle) {
		return CS_Clear((IntPtr)Handle);
	}
	
	protected int IOCtl(long Handle, int ControlID, byte[] SendData, int DataBytes, byte[] ReceiveArea, int AreaBytes, int[] ReceiveBytes) {
		return CS_IOCtl((IntPtr)Handle, ControlID, SendData, DataBytes, ReceiveArea, AreaBytes, ReceiveBytes);
	}

	/// <summary>
	/// Trims trailing UTF-16 null characters from a reply, two bytes at a time from the end,
	/// stopping at the first pair that is not both zero. Example: len 10 with bytes 6 to 9 zero and
	/// byte 5 nonzero gives 10, then 8, then 6, and returns 6. Nulls inside the text are kept, so
	/// separators survive for Split. If the whole range is zero and len is even, the result is 0.
	/// An index exception is logged and the count reached so far is returned.
	/// </summary>
	protected int GetBytesWithoutNull(byte[] b, int len){
		int num = len;
		int i;
		try {
			for(i = len-1; i >= 1; i -= 2) {
				if((b[i] != 0) || (b[i-1] != 0)) {
					break;
				}
				num -= 2;
			}
		} catch(Exception ex) {
			Log.Warn(ex);
		}
		return num;
	}
	
	/// <summary>
	/// Does nothing unless one of the two lists is null or empty. Otherwise it reads ports from the
	/// TM pipe and then the DM pipe, and finally from the new-port option list. It appends only
	/// names not already present, so a serial list that was already filled keeps its entries and
	/// gains new ones.
	/// </summary>
	protected void EPurasPortsListUpdate() {
		try {
			if(m_listSerialPorts == null || m_listSerialPorts.Count == 0 || m_listParallelPorts == null || m_listParallelPorts.Count == 0) {
				if(m_listSerialPorts == null) {
					m_listSerialPorts = new ArrayList();
				}
				if(m_listParallelPorts == null) {
					m_listParallelPorts = new ArrayList();
				}
				bool result = true;
				long[] pHandle1 = new long[1];long handle1 = 0;
				long[] pHandle2 = new long[1];long handle2 = 0;
				byte[] SendData;
				int Bytes = 0;
				// One 1,000,000-byte buffer is reused for every IOCtl here, so each reply must be
				// decoded before the next call overwrites it.
				byte[] ReceiveArea = new byte[1000000];
				int AreaBytes = ReceiveArea.Length;
				int[] ReceiveBytes = new Int32[1];
				int len = 0;
				String gotStr;
				String[] ports;
				int n = 0;
				// Both pipes must open. The && short-circuits, so the DM pipe is not opened when
				// the TM pipe fails, and if either open fails nothing is read and the lists are
				// left as they are.
				if(Open("pipe://TM",pHandle1) == PHJNI_SUCCESS && Open("pipe://DM",pHandle2) == PHJNI_SUCCESS) {
					try {
						handle1 = pHandle1[0];
						handle2 = pHandle2[0];
						// The enumeration reply is a list of UTF-16 port names separated by nulls;
						// trimming the trailing nulls first means, for example, "A\0B\0\0" splits
						// into just "A" and "B".
						if(IOCtl(handle1,PH_CONFIG_ENUM_PORTS,null,0,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
							len = GetBytesWithoutNull(ReceiveArea,ReceiveBytes[0]);
							if(len > 0) {
								gotStr = System.Text.Encoding.Unicode.GetString(ReceiveArea,0,len);
								ports = gotStr.Split(new char[]{'\0'});
								n = ports.Length;
								if(n > 0) {
									for(int i = 0;i < n; i++) {
										String line = ports[i];
										// The property request is the port's name, the property
										// path and a terminating null, all in UTF-16; for a
										// one-character name "X" that is 11 characters, so 22
										// bytes.
										SendData = encoding.GetBytes(line+"/PortType"+(char)0);
										Bytes = SendData.Length;
										if(IOCtl(handle1,PH_CONFIG_GET_STRING_PROPERTY,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
											len = GetBytesWithoutNull(ReceiveArea,ReceiveBytes[0]);
											if(len > 0) {
												String portType = System.Text.Encoding.Unicode.GetString(ReceiveArea,0,len);
												// Only ports whose type is exactly "COM" or "LPT"
												// have their name read. That name is then sorted by
												// prefix, and a name starting with neither is
												// dropped.
												if(portType.Equals("COM") || portType.Equals("LPT")) {
													SendData = encoding.GetBytes(line+"/PortName"+(char)0);
													Bytes = SendData.Length;
													if(IOCtl(handle1,PH_CONFIG_GET_STRING_PROPERTY,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
														len = GetBytesWithoutNull(ReceiveArea,ReceiveBytes[0]);
														if(len > 0) {
															String portName = System.Text.Encoding.Unicode.GetString(ReceiveArea,0,len);
															if(portName.StartsWith("COM")) {
																if(!m_listSerialPorts.Contains(portName)) {
																	m_listSerialPorts.Add(portName);
																}
															} else if(portName.StartsWith("LPT")){
																if(!m_listParallelPorts.Contains(portName)) {
																	m_listParallelPorts.Add(portName);
																}
															}
														}
													} else {
														// A failed name or type query ends this loop and
														// marks the whole update as failed, which later
														// clears both lists.
														result = false;
														break;
													}
												}
											}
										} else {
											result = false;
											break;
										}
									}
								}
							}
						} else {
							result = false;
						}
						// The DM pipe is read only if the TM pass succeeded, using the same
						// type-then-name steps and the same de-duplication.
						if(result) {
							if(IOCtl(handle2,PH_CONFIG_ENUM_PORTS,null,0,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
								len = GetBytesWithoutNull(ReceiveArea,ReceiveBytes[0]);
								if(len > 0) {
									gotStr = System.Text.Encoding.Unicode.GetString(ReceiveArea,0,len);
									ports = gotStr.Split(new char[]{'\0'});
									n = ports.Length;
									if(n > 0) {
										for(int i = 0;i < n; i++) {
											String line = ports[i];
											SendData = encoding.GetBytes(line+"/PortType"+(char)0);
											Bytes = SendData.Length;
											if(IOCtl(handle2,PH_CONFIG_GET_STRING_PROPERTY,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
												len = GetBytesWithoutNull(ReceiveArea,ReceiveBytes[0]);
												if(len > 0) {
													String portType = System.Text.Encoding.Unicode.GetString(ReceiveArea,0,len);
													if(portType.Equals("COM") || portType.Equals("LPT")) {
														SendData = encoding.GetBytes(line+"/PortName"+(char)0);
														Bytes = SendData.Length;
														if(IOCtl(handle2,PH_CONFIG_GET_STRING_PROPERTY,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
															len = GetBytesWithoutNull(ReceiveArea,ReceiveBytes[0]);
															if(len > 0) {
																String portName = System.Text.Encoding.Unicode.GetString(ReceiveArea,0,len);
																if(portName.StartsWith("COM")) {
																	if(!m_listSerialPorts.Contains(portName)) {
																		m_listSerialPorts.Add(portName);
																	}
																} else if(portName.StartsWith("LPT")){
																	if(!m_listParallelPorts.Contains(portName)) {
																		m_listParallelPorts.Add(portName);
																	}
																}
															}
														} else {
															result = false;
															break;
														}
													}
												}
											} else {
												result = false;
												break;
											}
										}
									}
								}
							}
						}
						// The new-port request sends a single UTF-16 null, 2 bytes, and its reply
						// lists further candidate port names as XML.
						if(result) {
							SendData = encoding.GetBytes("\0");
							Bytes = SendData.Length;
							if(IOCtl(handle1,PH_CONFIG_REQUEST_NEW_PORT,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
								len = GetBytesWithoutNull(ReceiveArea,ReceiveBytes[0]);
								if(len > 0) {
									System.IO.MemoryStream stream = new System.IO.MemoryStream(ReceiveArea,0,len);
									if(stream.Length > 0) {
										System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
										// Setting XmlResolver to null stops Load from resolving
										// any external DTD or entity the reply refers to.
										doc.XmlResolver = null;
										doc.Load(stream);
										// Each option's value attribute is tested for COM followed
										// by digits first, then LPT followed by digits. IsMatch is
										// unanchored, so any value containing, say, "COM12" goes
										// to the serial list.
										XmlNodeList elementList = doc.GetElementsByTagName("option");
										for(int i = 0;i<elementList.Count;i++)
										{
											XmlNode el = elementList.Item(i);
											XmlAttributeCollection at = el.Attributes;
											if(el != null && el.NodeType == XmlNodeType.Element && at != null) {
												// An option without a value attribute makes
												// GetNamedItem return null and this line throw; the
												// catch below then marks the update as failed.
												String v = at.GetNamedItem("value").Value;
												if(v != null && Regex.IsMatch(v,"COM\\d+")) {
													if(!m_listSerialPorts.Contains(v)) {
														m_listSerialPorts.Add(v);
													}
												} else if(v != null && Regex.IsMatch(v,"LPT\\d+")) {
													if(!m_listParallelPorts.Contains(v)) {
														m_listParallelPorts.Add(v);
													}
												}
											}
										}
									}
								}
							} else {
								result = false;
							}
						}
					} catch(Exception ex) {
						// Any exception marks failure. The handles are closed after the try block,
						// so they are closed on both the normal and the exception path.
						result = false;
						Log.Warn(ex);
					}
					Close(handle1);
					Close(handle2);
				}
				// On failure both lists are emptied, so the next getter call runs the whole
				// enumeration again.
				if(!result) {
					m_listSerialPorts.Clear();
					m_listParallelPorts.Clear();
				}
			}
		} catch(Exception ex) {
			Log.Warn(ex);
		}
	}

	/// <summary>
	/// Uses the same emptiness test as the update, so an empty parallel list also triggers a
	/// refresh here, and the reverse holds for the parallel getter. The static list is returned
	/// without copying.
	/// </summary>
	public ArrayList EPurasGetSerialPorts(){
        // Need update dynamically
        if (m_listSerialPorts == null || m_listSerialPorts.Count == 0 || m_listParallelPorts == null || m_listParallelPorts.Count == 0)
        {		    
			EPurasPortsListUpdate();
        }
		return m_listSerialPorts;
	}
	
	public ArrayList EPurasGetParallelPorts(){
        // Need update dynamically
        if (m_listSerialPorts == null || m_listSerialPorts.Count == 0 || m_listParallelPorts == null || m_listParallelPorts.Count == 0)
        {		    
			EPurasPortsListUpdate();
        }
		return m_listParallelPorts;
	}

	/// <summary>
	/// A plain record for one port read from a pipe. m_PortType -1 means unset, and m_PipeType
	/// defaults to 0, which is PIPE_TM. Which name field is filled depends on the type: serial uses
	/// m_SerialPortName plus the numeric settings, parallel uses m_ParallelPortName, TM USB uses
	/// m_ModelName, and network uses m_NetPortName.
	/// </summary>
	public class EPurasPort {
	
		public EPurasPort() {
		}
	
		 /**
		  * 
		  * 
		  * Initializes a new instance of the EPurasPort class.
		  * 
		  * @param portType
		  *                 The port type of com.mivolix.pos.SetupPOS.util.EPurasPort
		  * 
		  */
		 public EPurasPort(int portType) {
			 m_PortType = portType;
		 }

		 /**
		  * 
		  * 
		  * Initializes a new instance of the EPurasPort class.
		  * 
		  * @param LogicalPortName
		  *                 The logical port name of com.mivolix.pos.SetupPOS.util.EPurasPort
		  * 
		  */
		 public EPurasPort(String LogicalPortName) {
			 m_LogicalPortName = LogicalPortName;
		 }

		/// <summary>
		/// The two open names are used to open the pipes. EPURAS_PIPE_TM is put in front of the
		/// logical name of a reused TM port, and EPURAS_PIPE in front of a name returned by an add
		/// request.
		/// </summary>
		public const String EPURAS_OPEN_FOR_ALL_TM = "pipe://TM";
		public const String EPURAS_OPEN_FOR_ALL_DM = "pipe://DM";
		
		public const String EPURAS_PIPE	= "pipe://";
		public const String EPURAS_PIPE_TM	= "pipe://TM/";

		/// <summary>
		/// "TM" and "DM" are written into the ConfigurationPath of add requests, and "TM" is
		/// replaced by "DM" in the logical port names of line-display entries.
		/// </summary>
		public const String EPURAS_TM	= "TM";
		public const String EPURAS_DM	= "DM";
		
		public const String EPURAS_LINEDISPLAY	= "LineDisplay";
		public const String EPURAS_CASHDRAWER	= "CashDrawer";
		
		/// <summary>
		/// An existing serial port is reused only if its flow value equals this constant, and newly
		/// added serial ports are always given FlowControl 2.
		/// </summary>
		public const int EPURAS_SERIAL_PORT_FLOW_TYPE_HW = 2;

		public const int PIPE_TM	= 0;
		public const int PIPE_DM	= 1;		
		
		/// <summary>
		/// These codes are compared with Int32.Parse(entry["PortType"]). Ethernet and wireless
		/// count as the same kind when entries and ports are matched.
		/// </summary>
		public const int PORT_SERIAL		= 0;
		public const int PORT_PARALLEL		= 1;
		public const int PORT_USB			= 2;
		public const int PORT_ETHERNET		= 3;
		public const int PORT_WIRELESS		= 5;
		
		public int m_PipeType = 0;
		public int m_PortType = (-1);
		public String m_LogicalPortName = null;
		public String m_SerialPortName = null;
		public int m_iBaudRate = 0;
		public int m_iBitLength = 0;
		public int m_iParity = 0;
		public int m_iStopBits = 0;
		public int m_iFlowType = 0;
		public bool m_bDtrDsrFlow;
		public bool m_bRtsCtsFlow;
		public String m_ModelName = null;
		public String m_ParallelPortName = null;
		public String m_NetPortName = null;
		
	}
	
	/// <summary>
	/// Brings the pipes' port configuration in line with the entries and writes each entry's
	/// "LogicalPortName" in place. It returns true only when every required IOCtl succeeds. It
	/// returns false on any failed call or exception, and also when no entry has "EPurasSupport"
	/// equal to "TRUE", because result is set true only inside the open-pipe block.
	/// </summary>
	public bool EPurasPortUpdate(Entry[] entries) {
		bool result = false;
		ArrayList deleteAdd = new ArrayList();
		ArrayList logicalNamesAdd = new ArrayList();
		ArrayList listTmPorts = new ArrayList();
		ArrayList deleteConfigAddDm = new ArrayList();
		ArrayList addTmPorts = new ArrayList();
		Hashtable dmTmTable = new Hashtable();
		Hashtable dmConfigAddTable = new Hashtable();
		ArrayList deleteConfigTm = new ArrayList();
		ArrayList deleteConfigDm = new ArrayList();
		ArrayList configAddTm = new ArrayList();
		ArrayList configAddDm = new ArrayList();
		try {
			for(int i = 0; i < entries.Length; i++) {
				Entry entry = entries[i];
				// Only entries whose "EPurasSupport" value is exactly "TRUE" take part; each is
				// put into both working lists.
				if(entry["EPurasSupport"] != null && entry["EPurasSupport"].Equals("TRUE")) {
					configAddTm.Add(entry);
					configAddDm.Add(entry);
				}
			}
			// Splits the supported entries into one representative per physical port (deleteAdd)
			// and the rest sharing it (deleteConfigAddDm). Example: A and B on COM1 with equal
			// settings and different names. Processing A, B moves to deleteConfigAddDm and A moves
			// to deleteAdd; processing B then finds configAddDm empty. Entries sharing A's
			// LogicalName.Name all go to deleteAdd.
			foreach(Entry entryConfigAdd in configAddTm) {
				// The index runs backwards so that removing the current item from configAddDm does
				// not shift items still to be visited.
				for(int j = configAddDm.Count; j > 0; j--) {
					Entry entryDelete = (Entry)configAddDm[j-1];
					if(entryDelete["LogicalName.Name"].Equals(entryConfigAdd["LogicalName.Name"])) {
						deleteAdd.Add(entryDelete);
						configAddDm.Remove(entryDelete);
						continue;
					}
					// A non-numeric PortType throws a FormatException here, which the outer catch
					// turns into a false result.
					int confAddPortType = Int32.Parse(entryConfigAdd["PortType"]);
					int delPortType = Int32.Parse(entryDelete["PortType"]);
					if(confAddPortType == delPortType ||
							(confAddPortType == EPurasPort.PORT_ETHERNET && delPortType == EPurasPort.PORT_WIRELESS) ||
							(delPortType == EPurasPort.PORT_ETHERNET && confAddPortType == EPurasPort.PORT_WIRELESS)) {
						switch(confAddPortType) {
							case EPurasPort.PORT_SERIAL:
								if(!entryConfigAdd["PortName"].Equals(entryDelete["PortName"]) ||
										!entryConfigAdd["BaudRate"].Equals(entryDelete["BaudRate"]) ||
										!entryConfigAdd["BitLength"].Equals(entryDelete["BitLength"]) ||
										!entryConfigAdd["Parity"].Equals(entryDelete["Parity"]) ||
										!entryConfigAdd["StopBits"].Equals(entryDelete["StopBits"]) ||
										!entryConfigAdd["FlowType"].Equals(entryDelete["FlowType"])) {
									// Inside the switch, continue moves on to the next configAddDm
									// item, so an entry whose settings differ stays in configAddDm
									// and is not treated as sharing the port.
									continue;
								}
								break;
							case EPurasPort.PORT_PARALLEL:
								if(!entryConfigAdd["PortName"].Equals(entryDelete["PortName"])) {
									continue;
								}
								break;
							case EPurasPort.PORT_USB:
								if(!entryConfigAdd["PortName"].Equals(entryDelete["PortName"])) {
									continue;
								}
								break;
							case EPurasPort.PORT_ETHERNET:
							case EPurasPort.PORT_WIRELESS:
								if(!entryConfigAdd["PortName"].Equals(entryDelete["PortName"])) {
									continue;
								}
								break;
							default:
								continue;
						}
						deleteConfigAddDm.Add(entryDelete);
						configAddDm.Remove(entryDelete);
					}
				}
			}
			long[] pHandle1 = new long[1];long handle1 = 0;
			long[] pHandle2 = new long[1];long handle2 = 0;
			bool ret;
			byte[] SendData;
			int Bytes = 0;
			// This 1,000-byte reply buffer is reused by every IOCtl in this method.
			byte[] ReceiveArea = new byte[1000];
			int AreaBytes = ReceiveArea.Length;
			int[] ReceiveBytes = new Int32[1];
			int len = 0;
			String gotStr;
			String[] ports;
			int n = 0;
			// No pipe is opened and nothing is changed unless at least one representative entry
			// exists.
			if(deleteAdd.Count > 0) {
				if(Open("pipe://TM",pHandle1) == PHJNI_SUCCESS && Open("pipe://DM",pHandle2) == PHJNI_SUCCESS) {
					try {
						ret = true;
						handle1 = pHandle1[0];
						handle2 = pHandle2[0];
						if(IOCtl(handle1,PH_CONFIG_ENUM_PORTS,null,0,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
							len = GetBytesWithoutNull(ReceiveArea,ReceiveBytes[0]);
							if(len > 0) {
								gotStr = System.Text.Encoding.Unicode.GetString(ReceiveArea,0,len);
								ports = gotStr.Split(new char[]{'\0'});
								n = ports.Length;
								if(n > 0) {
									for(int i = 0;i < n; i++) {
										String line = ports[i];
										SendData = encoding.GetBytes(line+"/PortType"+(char)0);
										Bytes = SendData.Length;
										if(IOCtl(handle1,PH_CONFIG_GET_STRING_PROPERTY,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
											len = GetBytesWithoutNull(ReceiveArea,ReceiveBytes[0]);
											if(len > 0) {
												EPurasPort localEpurasTm = null;
												String portType = System.Text.Encoding.Unicode.GetString(ReceiveArea,0,len);
												// The port type is matched by substring in the order
												// NET, USB, COM, LPT, so the first match decides;
												// any other type leaves localEpurasTm null and the
												// port is not recorded.
												if(portType.IndexOf("NET") != (-1)) {
													localEpurasTm = new EPurasPort(EPurasPort.PORT_ETHERNET);
													localEpurasTm.m_LogicalPortName = line;
													SendData = encoding.GetBytes(line+"/PortName"+(char)0);
													Bytes = SendData.Length;
													if(IOCtl(handle1,PH_CONFIG_GET_STRING_PROPERTY,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
														len = GetBytesWithoutNull(ReceiveArea,ReceiveBytes[0]);
														localEpurasTm.m_NetPortName = System.Text.Encoding.Unicode.GetString(ReceiveArea,0,len);
													} else {
														// A failed property read sets ret false, but the
														// remaining reads for this port still run; the loop
														// stops only after this port, at the check below.
														ret = false;
													}
												} else if(portType.IndexOf("USB") != (-1)) {
													localEpurasTm = new EPurasPort(EPurasPort.PORT_USB);
													localEpurasTm.m_LogicalPortName = line;
													SendData = encoding.GetBytes(line+"/ModelName"+(char)0);
													Bytes = SendData.Length;
													if(IOCtl(handle1,PH_CONFIG_GET_STRING_PROPERTY,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
														len = GetBytesWithoutNull(ReceiveArea,ReceiveBytes[0]);
														localEpurasTm.m_ModelName = System.Text.Encoding.Unicode.GetString(ReceiveArea,0,len);
													} else {
														ret = false;
													}
												} else if(portType.IndexOf("COM") != (-1)) {
													localEpurasTm = new EPurasPort(EPurasPort.PORT_SERIAL);
													localEpurasTm.m_LogicalPortName = line;
													SendData = encoding.GetBytes(line+"/PortName"+(char)0);
													Bytes = SendData.Length;
													if(IOCtl(handle1,PH_CONFIG_GET_STRING_PROPERTY,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
														len = GetBytesWithoutNull(ReceiveArea,ReceiveBytes[0]);
														localEpurasTm.m_SerialPortName = System.Text.Encoding.Unicode.GetString(ReceiveArea,0,len);
													} else {
														ret = false;
													}
													SendData = encoding.GetBytes(line+"/BaudRate"+(char)0);
													Bytes = SendData.Length;
													if(IOCtl(handle1,PH_CONFIG_GET_NUMBER_PROPERTY,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
														len = ReceiveBytes[0];
														// The number property is the first 4 bytes of the
														// reply read as an int in the machine's byte order.
														localEpurasTm.m_iBaudRate = System.BitConverter.ToInt32(ReceiveArea,0);
													} else {
														ret = false;
													}
													SendData = encoding.GetBytes(line+"/ByteSize"+(char)0);
													Bytes = SendData.Length;
													if(IOCtl(handle1,PH_CONFIG_GET_NUMBER_PROPERTY,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
														len = ReceiveBytes[0];
														localEpurasTm.m_iBitLength = System.BitConverter.ToInt32(ReceiveArea,0);
													} else {
														ret = false;
													}
													SendData = encoding.GetBytes(line+"/StopBits"+(char)0);
													Bytes = SendData.Length;
													if(IOCtl(handle1,PH_CONFIG_GET_NUMBER_PROPERTY,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
														len = ReceiveBytes[0];
														localEpurasTm.m_iStopBits = System.BitConverter.ToInt32(ReceiveArea,0);
													} else {
														ret = false;
													}
													SendData = encoding.GetBytes(line+"/Parity"+(char)0);
													Bytes = SendData.Length;
													if(IOCtl(handle1,PH_CONFIG_GET_NUMBER_PROPERTY,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
														len = ReceiveBytes[0];
														localEpurasTm.m_iParity = System.BitConverter.ToInt32(ReceiveArea,0);
													} else {
														ret = false;
													}
													SendData = encoding.GetBytes(line+"/FlowControl"+(char)0);
													Bytes = SendData.Length;
													if(IOCtl(handle1,PH_CONFIG_GET_NUMBER_PROPERTY,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
														len = ReceiveBytes[0];
														localEpurasTm.m_iFlowType = System.BitConverter.ToInt32(ReceiveArea,0);
													} else {
														ret = false;
													}
												} else if(portType.IndexOf("LPT") != (-1)) {
													localEpurasTm = new EPurasPort(EPurasPort.PORT_PARALLEL);
													localEpurasTm.m_LogicalPortName = line;
													SendData = encoding.GetBytes(line+"/PortName"+(char)0);
													Bytes = SendData.Length;
													if(IOCtl(handle1,PH_CONFIG_GET_STRING_PROPERTY,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
														len = GetBytesWithoutNull(ReceiveArea,ReceiveBytes[0]);
														localEpurasTm.m_ParallelPortName = System.Text.Encoding.Unicode.GetString(ReceiveArea,0,len);
													} else {
														ret = false;
													}
												}
												
												// Only ports whose every read succeeded are
												// recorded; logicalNamesAdd keeps DM ports with the
												// same logical name out of listTmPorts.
												if(ret && localEpurasTm != null) {
													// Add the port to listTmPorts.
													listTmPorts.Add(localEpurasTm);
													logicalNamesAdd.Add(localEpurasTm.m_LogicalPortName);
												}
											}
										} else {
											ret = false;
										}
										if(!ret) {
											break;
										}
									}
								}
							}
						} else {
							ret = false;
						}
						
						// The DM pipe is read even when the TM pass has already set ret false; the
						// outcome is only checked at the if(ret) below.
						if(IOCtl(handle2,PH_CONFIG_ENUM_PORTS,null,0,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
							len = GetBytesWithoutNull(ReceiveArea,ReceiveBytes[0]);
							if(len > 0) {
								gotStr = System.Text.Encoding.Unicode.GetString(ReceiveArea,0,len);
								ports = gotStr.Split(new char[]{'\0'});
								n = ports.Length;
								if(n > 0) {
									for(int i = 0;i < n; i++) {
										String line = ports[i];
										SendData = encoding.GetBytes(line+"/PortType"+(char)0);
										Bytes = SendData.Length;
										if(IOCtl(handle2,PH_CONFIG_GET_STRING_PROPERTY,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
											len = GetBytesWithoutNull(ReceiveArea,ReceiveBytes[0]);
											if(len > 0) {
												EPurasPort localEpurasDm = null;
												String portType = System.Text.Encoding.Unicode.GetString(ReceiveArea,0,len);
												// Only USB and COM types are recognised on the DM
												// pipe. USB ports get no properties read, and both
												// are marked PIPE_DM.
												if(portType.IndexOf("USB") != (-1)) {
													localEpurasDm = new EPurasPort(EPurasPort.PORT_USB);
													localEpurasDm.m_PipeType = EPurasPort.PIPE_DM;
													localEpurasDm.m_LogicalPortName = line;
												} else if(portType.IndexOf("COM") != (-1)) {
													localEpurasDm = new EPurasPort(EPurasPort.PORT_SERIAL);
													localEpurasDm.m_PipeType = EPurasPort.PIPE_DM;
													localEpurasDm.m_LogicalPortName = line;
													SendData = encoding.GetBytes(line+"/PortName"+(char)0);
													Bytes = SendData.Length;
													if(IOCtl(handle2,PH_CONFIG_GET_STRING_PROPERTY,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
														len = GetBytesWithoutNull(ReceiveArea,ReceiveBytes[0]);
														localEpurasDm.m_SerialPortName = System.Text.Encoding.Unicode.GetString(ReceiveArea,0,len);
													} else {
														ret = false;
													}
													SendData = encoding.GetBytes(line+"/BaudRate"+(char)0);
													Bytes = SendData.Length;
													if(IOCtl(handle2,PH_CONFIG_GET_NUMBER_PROPERTY,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
														len = ReceiveBytes[0];
														localEpurasDm.m_iBaudRate = System.BitConverter.ToInt32(ReceiveArea,0);
													} else {
														ret = false;
													}
													SendData = encoding.GetBytes(line+"/ByteSize"+(char)0);
													Bytes = SendData.Length;
													if(IOCtl(handle2,PH_CONFIG_GET_NUMBER_PROPERTY,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
														len = ReceiveBytes[0];
														localEpurasDm.m_iBitLength = System.BitConverter.ToInt32(ReceiveArea,0);
													} else {
														ret = false;
													}
													SendData = encoding.GetBytes(line+"/StopBits"+(char)0);
													Bytes = SendData.Length;
													if(IOCtl(handle2,PH_CONFIG_GET_NUMBER_PROPERTY,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
														len = ReceiveBytes[0];
														localEpurasDm.m_iStopBits = System.BitConverter.ToInt32(ReceiveArea,0);
													} else {
														ret = false;
													}
													SendData = encoding.GetBytes(line+"/Parity"+(char)0);
													Bytes = SendData.Length;
													if(IOCtl(handle2,PH_CONFIG_GET_NUMBER_PROPERTY,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
														len = ReceiveBytes[0];
														localEpurasDm.m_iParity = System.BitConverter.ToInt32(ReceiveArea,0);
													} else {
														ret = false;
													}
													SendData = encoding.GetBytes(line+"/FlowControl"+(char)0);
													Bytes = SendData.Length;
													if(IOCtl(handle2,PH_CONFIG_GET_NUMBER_PROPERTY,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
														len = ReceiveBytes[0];
														localEpurasDm.m_iFlowType = System.BitConverter.ToInt32(ReceiveArea,0);
													} else {
														ret = false;
													}
												}
												if(ret && localEpurasDm != null) {
													// Remember the DM port and add it to listTmPorts if it is new.
													dmTmTable.Add(localEpurasDm.m_LogicalPortName, localEpurasDm);
													if(!logicalNamesAdd.Contains(localEpurasDm.m_LogicalPortName)) {
														logicalNamesAdd.Add(localEpurasDm.m_LogicalPortName);
														listTmPorts.Add(localEpurasDm);
													}
												}

											}
										} else {
											ret = false;
										}
										if(!ret) {
											break;
										}
									}
								}
							}
						} else {
							ret = false;
						}
						
						if(ret) {
							// Compare deleteAdd with listTmPorts and collect the ports to delete and to add.
							if(listTmPorts.Count == 0) {
								addTmPorts.AddRange(deleteAdd);
							} else {
								foreach(Entry entry in deleteAdd) {
									bool flag = false;
									int delPortType = Int32.Parse(entry["PortType"]);
									switch(delPortType) {
										case EPurasPort.PORT_SERIAL:
											// A serial entry is matched by physical port name, and
											// the first match ends the search. The port is reused
											// only when baud rate, bit length, parity and stop
											// bits equal the entry, flow is 2 and it sits on the
											// TM pipe. Otherwise it is queued for deletion on its
											// own pipe and the entry for adding.
											foreach(EPurasPort port in listTmPorts) {
												if(port.m_PortType == EPurasPort.PORT_SERIAL && port.m_SerialPortName.Equals(entry["PortName"])) {
													flag = true;
													if(port.m_iBaudRate == Int32.Parse(entry["BaudRate"]) &&
															port.m_iBitLength == Int32.Parse(entry["BitLength"]) &&
															port.m_iParity == Int32.Parse(entry["Parity"]) &&
															port.m_iStopBits == Int32.Parse(entry["StopBits"]) &&
															port.m_iFlowType == EPurasPort.EPURAS_SERIAL_PORT_FLOW_TYPE_HW &&
															port.m_PipeType == EPurasPort.PIPE_TM) {
														
														entry["LogicalPortName"] = EPurasPort.EPURAS_PIPE_TM + port.m_LogicalPortName;
													} else {
														if(port.m_PipeType == EPurasPort.PIPE_DM) {
															deleteConfigDm.Add(port);
														} else {
															deleteConfigTm.Add(port);
														}
														addTmPorts.Add(entry);
													}
													break;
												}
											}
											break;
										// Parallel, USB and network entries are matched by name
										// only and are never queued for deletion; USB compares the
										// TM model name with the entry's PortName.
										case EPurasPort.PORT_PARALLEL:
											foreach(EPurasPort port in listTmPorts) {
												if(port.m_PortType == EPurasPort.PORT_PARALLEL && port.m_ParallelPortName.Equals(entry["PortName"])) {
													flag = true;
													entry["LogicalPortName"] = EPurasPort.EPURAS_PIPE_TM + port.m_LogicalPortName;
													break;
												}
											}
											break;
										case EPurasPort.PORT_USB:
											foreach(EPurasPort port in listTmPorts) {
												if(port.m_PortType == EPurasPort.PORT_USB && port.m_ModelName != null && port.m_ModelName.Equals(entry["PortName"])) {
													flag = true;
													entry["LogicalPortName"] = EPurasPort.EPURAS_PIPE_TM + port.m_LogicalPortName;
													break;
												}
											}												
											break;
										case EPurasPort.PORT_ETHERNET:
										case EPurasPort.PORT_WIRELESS:												
											foreach(EPurasPort port in listTmPorts) {
												// Only PORT_ETHERNET is checked, because TM ports of
												// NET type are always recorded as Ethernet.
												if(port.m_PortType == EPurasPort.PORT_ETHERNET && port.m_NetPortName.Equals(entry["PortName"])) {
													flag = true;
													entry["LogicalPortName"] = EPurasPort.EPURAS_PIPE_TM + port.m_LogicalPortName;
													break;
												}
											}
											break;
									}
									// An entry that matched no existing port is queued for adding.
									if(!flag) {// Add the entry to addTmPorts
										addTmPorts.Add(entry);
									}
								}
							}
							
							// Delete EPURAS_OPEN_FOR_ALL_DM
							if(deleteConfigTm.Count > 0) {
								// Each TM port being deleted also has its DM port of the same
								// logical name, if one was read, queued for deletion.
								foreach(EPurasPort port in deleteConfigTm) {
									if(dmTmTable.ContainsKey(port.m_LogicalPortName)) {
										deleteConfigDm.Add(dmTmTable[port.m_LogicalPortName]);
									}
								}
							}
							
							// DM deletions run before TM deletions, then additions. The first
							// failed IOCtl stops its loop, and ret being false skips every later
							// step.
							if(deleteConfigDm.Count > 0) {
								foreach(EPurasPort port in deleteConfigDm) {
									SendData = encoding.GetBytes(port.m_LogicalPortName+(char)0);
									Bytes = SendData.Length;
									if(IOCtl(handle2,PH_CONFIG_DELETE_PORT,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) != PHJNI_SUCCESS) {
										ret = false;
										break;
									}
								}
							}
							
							if(ret && deleteConfigTm.Count > 0) {
								foreach(EPurasPort port in deleteConfigTm) {
									SendData = encoding.GetBytes(port.m_LogicalPortName+(char)0);
									Bytes = SendData.Length;
									if(IOCtl(handle1,PH_CONFIG_DELETE_PORT,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) != PHJNI_SUCCESS) {
										ret = false;
										break;
									}
								}
							}
							
							if(ret && addTmPorts.Count > 0) {
								foreach(Entry entry in addTmPorts) {
									int confAddPortType = Int32.Parse(entry["PortType"]);
									switch(confAddPortType) {
										case EPurasPort.PORT_SERIAL:
											SendData = encoding.GetBytes("<xmlroot>\r\n<property id=\"ConfigurationPath\" type=\"string\" value=\""+EPurasPort.EPURAS_TM+"\"/>\r\n<property id=\"PortType\" type=\"string\" value=\"COM\"/>\r\n<property id=\"PortName\" type=\"string\" value=\""+entry["PortName"]+"\"/>\r\n<property id=\"BaudRate\" type=\"number\" value=\""+entry["BaudRate"]+"\"/>\r\n<property id=\"ByteSize\" type=\"number\" value=\""+entry["BitLength"]+"\"/>\r\n<property id=\"Parity\" type=\"number\" value=\""+entry["Parity"]+"\"/>\r\n<property id=\"StopBits\" type=\"number\" value=\""+entry["StopBits"]+"\"/>\r\n<property id=\"FlowControl\" type=\"number\" value=\"2\"/>\r\n</xmlroot>\r\n");
											Bytes = SendData.Length;
											if(IOCtl(handle1,PH_CONFIG_ADD_PORT,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
												len = GetBytesWithoutNull(ReceiveArea,ReceiveBytes[0]);
												entry["LogicalPortName"] = EPurasPort.EPURAS_PIPE + System.Text.Encoding.Unicode.GetString(ReceiveArea,0,len);
											} else {
												ret = false;
											}
											break;
										case EPurasPort.PORT_PARALLEL:
											SendData = encoding.GetBytes("<xmlroot>\r\n<property id=\"ConfigurationPath\" type=\"string\" value=\""+EPurasPort.EPURAS_TM+"\"/>\r\n<property id=\"PortType\" type=\"string\" value=\"LPT\"/>\r\n<property id=\"PortName\" type=\"string\" value=\""+entry["PortName"]+"\"/>\r\n</xmlroot>\r\n");
											Bytes = SendData.Length;
											if(IOCtl(handle1,PH_CONFIG_ADD_PORT,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
												len = GetBytesWithoutNull(ReceiveArea,ReceiveBytes[0]);
												entry["LogicalPortName"] = EPurasPort.EPURAS_PIPE + System.Text.Encoding.Unicode.GetString(ReceiveArea,0,len);
											} else {
												ret = false;
											}
											break;
										case EPurasPort.PORT_USB:
											SendData = encoding.GetBytes("<xmlroot>\r\n<property id=\"ConfigurationPath\" type=\"string\" value=\""+EPurasPort.EPURAS_TM+"\"/>\r\n<property id=\"PortType\" type=\"string\" value=\"USB\"/>\r\n<property id=\"ModelName\" type=\"string\" value=\""+entry["PortName"]+"\"/>\r\n</xmlroot>\r\n");
											Bytes = SendData.Length;
											if(IOCtl(handle1,PH_CONFIG_ADD_PORT,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
												len = GetBytesWithoutNull(ReceiveArea,ReceiveBytes[0]);
												entry["LogicalPortName"] = EPurasPort.EPURAS_PIPE + System.Text.Encoding.Unicode.GetString(ReceiveArea,0,len);
											} else {
												ret = false;
											}
											break;
										case EPurasPort.PORT_ETHERNET:
										case EPurasPort.PORT_WIRELESS:
											SendData = encoding.GetBytes("<xmlroot>\r\n<property id=\"ConfigurationPath\" type=\"string\" value=\""+EPurasPort.EPURAS_TM+"\"/>\r\n<property id=\"PortType\" type=\"string\" value=\"NET\"/>\r\n<property id=\"PortName\" type=\"string\" value=\""+entry["PortName"]+"\"/>\r\n</xmlroot>\r\n");
											Bytes = SendData.Length;
											if(IOCtl(handle1,PH_CONFIG_ADD_PORT,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
												len = GetBytesWithoutNull(ReceiveArea,ReceiveBytes[0]);
												entry["LogicalPortName"] = EPurasPort.EPURAS_PIPE + System.Text.Encoding.Unicode.GetString(ReceiveArea,0,len);
											} else {
												ret = false;
											}
											break;
									}
								}
							}

							// Update the logical port names of the entries.
							if(ret) {	
								// For each representative, each sharer in deleteConfigAddDm with
								// the same port and settings gets the representative's logical
								// name. The sharer is then removed so it is matched only once.
								// Unlike the reuse check above, FlowType is also compared here.
								foreach(Entry entry in deleteAdd) {
									if(deleteConfigAddDm.Count > 0) {
										for(int j = deleteConfigAddDm.Count; j > 0; j--) {
											Entry entryDelete = (Entry)deleteConfigAddDm[j-1];
											int entryPortType = Int32.Parse(entry["PortType"]);
											int delPortType = Int32.Parse(entryDelete["PortType"]);
											if(entryPortType == delPortType ||
													(entryPortType == EPurasPort.PORT_ETHERNET && delPortType == EPurasPort.PORT_WIRELESS) ||
													(delPortType == EPurasPort.PORT_ETHERNET && entryPortType == EPurasPort.PORT_WIRELESS)) {
												bool equal = false;
												switch(entryPortType) {
													case EPurasPort.PORT_SERIAL:
														if(entry["PortName"].Equals(entryDelete["PortName"]) &&
																entry["BaudRate"].Equals(entryDelete["BaudRate"]) &&
																entry["BitLength"].Equals(entryDelete["BitLength"]) &&
																entry["Parity"].Equals(entryDelete["Parity"]) &&
																entry["StopBits"].Equals(entryDelete["StopBits"]) &&
																entry["FlowType"].Equals(entryDelete["FlowType"])) {
																equal = true;
														}
														break;
													case EPurasPort.PORT_PARALLEL:
														if(entry["PortName"].Equals(entryDelete["PortName"])) {
															equal = true;
														}
														break;
													case EPurasPort.PORT_USB:
														if(entry["PortName"].Equals(entryDelete["PortName"])) {
															equal = true;
														}
														break;
													case EPurasPort.PORT_ETHERNET:
													case EPurasPort.PORT_WIRELESS:
														if(entry["PortName"].Equals(entryDelete["PortName"])) {
															equal = true;
														}
														break;
												}
												if(equal) {
													entryDelete["LogicalPortName"] = entry["LogicalPortName"];
													if(entryDelete["ServiceObject.Type"].Equals(EPurasPort.EPURAS_LINEDISPLAY)) {
														entryDelete["LogicalPortName"] = entryDelete["LogicalPortName"].Replace(EPurasPort.EPURAS_TM,EPurasPort.EPURAS_DM);
														String strTM = entry["LogicalPortName"];
														String caseNameDM = strTM.Substring(strTM.LastIndexOf("/")+1);
														// If the representative was newly added, the key is
														// queued unless already queued. If it was reused,
														// the key is queued only when no DM port of that
														// name was read and it is not already queued;
														// Hashtable.Contains checks keys.
														if(addTmPorts.Contains(entry)) {
															if(!dmConfigAddTable.ContainsKey(caseNameDM)) {
																dmConfigAddTable.Add(caseNameDM,entryDelete);
															}
														} else {
															if(!dmTmTable.ContainsKey(caseNameDM) && 
																	!dmConfigAddTable.Contains(caseNameDM)) {
																dmConfigAddTable.Add(caseNameDM,entryDelete);
															}
														}
													}
													deleteConfigAddDm.Remove(entryDelete);
												}
											}
										}
									}
									// The representative itself gets the same DM rewrite and
									// queuing as its sharers above. The first entry queued for a
									// key wins, and later entries keep their rewritten name.
									if(entry["ServiceObject.Type"].Equals(EPurasPort.EPURAS_LINEDISPLAY)) {
										entry["LogicalPortName"] = entry["LogicalPortName"].Replace(EPurasPort.EPURAS_TM,EPurasPort.EPURAS_DM);
										String strTM = entry["LogicalPortName"];
										String caseNameDM = strTM.Substring(strTM.LastIndexOf("/")+1);
										if(addTmPorts.Contains(entry)) {
											if(!dmConfigAddTable.ContainsKey(caseNameDM)) {
												dmConfigAddTable.Add(caseNameDM,entry);
											}
										} else {
											if(!dmTmTable.ContainsKey(caseNameDM) && 
														!dmConfigAddTable.Contains(caseNameDM)) {
												dmConfigAddTable.Add(caseNameDM,entry);
											}
										}
									}
								}
							}
							
							// Add EPURAS_OPEN_FOR_ALL_DM
							if(ret && dmConfigAddTable.Count > 0) {
								foreach(DictionaryEntry addDmEntry in dmConfigAddTable) {
									String strTM = (String)addDmEntry.Key;
									Entry entry = (Entry)addDmEntry.Value;
									
									int entryPortType = Int32.Parse(entry["PortType"]);
									switch(entryPortType) {
										case EPurasPort.PORT_SERIAL:												
											SendData = encoding.GetBytes("<xmlroot>\r\n<property id=\"ConfigurationPath\" type=\"string\" value=\""+EPurasPort.EPURAS_DM+"/"+strTM+"\"/>\r\n<property id=\"PortType\" type=\"string\" value=\"COM\"/>\r\n<property id=\"PortName\" type=\"string\" value=\""+entry["PortName"]+"\"/>\r\n</xmlroot>\r\n");
											Bytes = SendData.Length;
											if(IOCtl(handle2,PH_CONFIG_ADD_PORT,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
												len = GetBytesWithoutNull(ReceiveArea,ReceiveBytes[0]);
												entry["LogicalPortName"] = EPurasPort.EPURAS_PIPE + System.Text.Encoding.Unicode.GetString(ReceiveArea,0,len);
											} else {
												ret = false;
											}
											break;
										case EPurasPort.PORT_USB:										
											SendData = encoding.GetBytes("<xmlroot>\r\n<property id=\"ConfigurationPath\" type=\"string\" value=\""+EPurasPort.EPURAS_DM+"/"+strTM+"\"/>\r\n<property id=\"PortType\" type=\"string\" value=\"USB\"/>\r\n</xmlroot>\r\n");
											Bytes = SendData.Length;
											if(IOCtl(handle2,PH_CONFIG_ADD_PORT,SendData,Bytes,ReceiveArea,AreaBytes,ReceiveBytes) == PHJNI_SUCCESS) {
												len = GetBytesWithoutNull(ReceiveArea,ReceiveBytes[0]);
												entry["LogicalPortName"] = EPurasPort.EPURAS_PIPE + System.Text.Encoding.Unicode.GetString(ReceiveArea,0,len);
											} else {
												ret = false;
											}
											break;
									}
								}
							}
							
							// result becomes true only here, after every delete and add step has
							// succeeded.
							if(ret) {
								result = true;
							}
						}
					} catch(Exception ex) {
						// An exception is logged and leaves result false; both handles are still
						// closed below.
						Log.Warn(ex);
					}
					Close(handle1);
					Close(handle2);
				}
			}
		} catch(Exception ex) {
			Log.Warn(ex);
		}
		return result;
	}
}
}
