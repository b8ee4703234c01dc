/*
 * Keeps two static lists of the physical serial and parallel port names behind the PCS logical
 * ports, and reconciles the device entries coming from the driver list window with the logical
 * ports in the PCS configuration. EPurasPortUpdate first collects the entries that support ePuras
 * and folds together entries with the same settings. It then reads every PCS logical port into an
 * EPurasPort and either reuses a matching logical port, deletes it and adds a replacement, or adds
 * a brand-new one. The chosen logical name is written back into each entry's LogicalPortName.
 * GetEPurasPortList gives a separate read-only snapshot of PCS ports as PCSPortInfo objects keyed
 * by logical port name.
 */
using System;
using System.Collections;
using System.Text;

namespace com.mivolix.pos.SetupPOS.port
{

	/// <summary>
	/// Provides addition/deletion  of logical ports in Upos.xml and Pcs.pcs
	/// </summary>
	internal class UposPortConfig
	{

		//Maintaining a list of valid serial ports and parallel ports(valid ports = configured in pcs.pcs, found on the computer)
		static protected ArrayList m_listSerialPorts          = null;
		/// <summary>
		/// Both lists are static, so every instance shares one cache. They are created lazily and
		/// are never cleared, only appended to.
		/// </summary>
		static protected ArrayList m_listParallelPorts        = null;
		protected static UnicodeEncoding encoding             = new UnicodeEncoding();

		/// <summary> 
		/// Constructor 
		/// </summary>
		public UposPortConfig()
		{
		}

		/// <summary>
		/// Updated the port list 
		/// </summary>
		protected void EPurasPortsListUpdate()
		{
			//if the port list have already update at this time, do not update
			if (m_listSerialPorts  != null && m_listSerialPorts.Count  != 0 &&
				m_listParallelPorts != null && m_listParallelPorts.Count != 0)
				return;

			// Reached whenever either list is empty, so a machine with no parallel ports re-reads
			// PCS on each refresh; the Contains checks below keep names from being listed twice.
			if (m_listSerialPorts == null)
				m_listSerialPorts = new ArrayList();
			if (m_listParallelPorts == null)
				m_listParallelPorts = new ArrayList();

			//
			//update the entire list
			try 
			{
				//obtain the epuras port list from pcs configuration 
				PCSConfig pcs                 = new PCSConfig();
				// new char[1] is a one-element array holding '\0', so the enumerated names are
				// split on NUL characters and empty pieces are dropped.
				string [] ePurasPortArray     = pcs.EnumPortName().Split(new char[1], StringSplitOptions.RemoveEmptyEntries);

				// Bluetooth ports are filed under the serial list because they are exposed by name
				// like a COM port.
				String    physPort            = null;
				int       iPortType           = 0;
				//configuration to epuras configuration
				for (int i = 0; i < ePurasPortArray.Length; i++)
				{
					//get the port type
					iPortType = pcs.GetPortConfigNumber(ePurasPortArray[i], PCSConfig.CONFIG_PARAM_PORT_TYPE);
					//obtain the serial or parallel port name
					if (iPortType == PCSConfig.CONFIG_PARAM_PORT_SERIAL || iPortType == PCSConfig.CONFIG_PARAM_PORT_PARALLEL || iPortType == PCSConfig.CONFIG_PARAM_PORT_BLUETOOTH)
					{
						//Serial port, Parallel port, Wireless serial port
						physPort = pcs.GetPortConfigString(ePurasPortArray[i], PCSConfig.CONFIG_PARAM_NAME);
						//if the port is a serial port 
						if (iPortType == PCSConfig.CONFIG_PARAM_PORT_SERIAL)
						{
							//add this port to the serial list
							if(!m_listSerialPorts.Contains(physPort))
								m_listSerialPorts.Add(physPort);
						}
							//else the port is a parallel port
						else if (iPortType == PCSConfig.CONFIG_PARAM_PORT_PARALLEL)
						{
							//add this port to the parallel list
							if(!m_listParallelPorts.Contains(physPort))
								m_listParallelPorts.Add(physPort);
						}
						else if (iPortType == PCSConfig.CONFIG_PARAM_PORT_BLUETOOTH)
						{
							//Wireless Serial Port
							if(!m_listSerialPorts.Contains(physPort))
								m_listSerialPorts.Add(physPort);
						}
					}
				}
			}
			catch (Exception er)
			{
				// A PCS failure is only logged; the lists keep whatever was added before the
				// failure.
				com.mivolix.pos.SetupPOS.util.Log.Warn(er);
			}
		}

		/// <summary>
		/// Returns the serial port list
		/// </summary>
		/// <returns>
		///  ArrayList - Serial port list
		/// </returns>
		public ArrayList EPurasGetSerialPorts()
		{
			// Refreshes when either list is empty, not just the serial one; see
			// EPurasPortsListUpdate.
			if (m_listSerialPorts  == null || m_listSerialPorts.Count  == 0 ||
				m_listParallelPorts == null || m_listParallelPorts.Count == 0)
				EPurasPortsListUpdate();

			// Returns the shared static list itself, so a caller that changes it changes the cache
			// seen by every instance.
			return m_listSerialPorts;
		}

		/// <summary>
		/// Returns the parallel port list
		/// </summary>
		/// <returns>
		///  ArrayList - The parallel port list
		/// </returns>
		public ArrayList EPurasGetParallelPorts()
		{
			if (m_listSerialPorts  == null || m_listSerialPorts.Count  == 0 ||
				m_listParallelPorts == null || m_listParallelPorts.Count == 0)
				EPurasPortsListUpdate();
			return m_listParallelPorts;
		}

		/// <summary>
		/// Updates the port ePuras configuration
		/// </summary>
		/// <param name="entries"> port entries in XML (from driver list setting window)</param>
		///<returns> If update operation has been successful</returns>
		public bool EPurasPortUpdate(Entry[] entries)
		{
			// Stays false unless every step below completes; any exception (for example int.Parse
			// on a missing or non-numeric PortType) is caught at the end and the method returns
			// false.
			bool bUpdatedSuccess  = false;
			ArrayList XMLnotexist = new ArrayList();
			ArrayList ePurasPorts = new ArrayList();
			ArrayList PortsType   = new ArrayList();
			ArrayList ePurastoAdd = new ArrayList();
			ArrayList OldTrash    = new ArrayList();
			ArrayList useError    = new ArrayList();
			ArrayList EPTrash     = new ArrayList();
			ArrayList XMLNew      = new ArrayList();
			// Maps a placeholder logical port name containing "New" to every entry carrying it, so
			// one created USB port can be assigned to all of them at once.
			Hashtable specialNew  = new Hashtable();

			try
			{
				//store all entries supporting ePuras in a list 
				foreach(Entry en in entries)
				{
					// Only entries whose EPurasSupport value is exactly "TRUE" take part; all
					// others are ignored by the whole update.
					if(en["EPurasSupport"] != null && en["EPurasSupport"].Equals("TRUE"))
					{
						XMLNew.Add(en);
						XMLnotexist.Add(en);
					}
				}

				//deal with those currently actived ePurasLogicalPorts
				
				string myLPort; 
				foreach(Entry en1 in XMLNew)
				{
					myLPort = en1["LogicalPortName"];

					// Entries sharing a placeholder such as "USBNew1" are grouped here; the
					// Contains check stops the same entry being listed twice.
					if(myLPort != null && myLPort.IndexOf("New") != -1)
					{
						ArrayList al = (ArrayList)specialNew[myLPort];
						if(al == null)
						{
							al = new ArrayList();
							specialNew.Add(myLPort, al);
						}
						if(!al.Contains(en1))
						{
							al.Add(en1);
						}
					}
					// Walks XMLnotexist from the end so that removing the current item does not
					// shift the items still to be visited.
					for(int i = XMLnotexist.Count;i>0;i--)
					{
						Entry en2 = (Entry) XMLnotexist[i-1];
						// en1 is itself still in XMLnotexist unless an earlier pass removed it, so
						// it normally matches itself here and lands in useError. useError
						// therefore ends up holding one representative per logical device name.
						if(en2["LogicalName.Name"].Equals(en1["LogicalName.Name"]))
						{
							useError.Add(en2);
							XMLnotexist.Remove(en2);
						}
						else
						{
							// Two entries with different logical names but the same port settings
							// are treated as sharing one port. The later one goes to PortsType
							// instead of useError and receives the representative's logical port
							// name at the end.
							int XMLport = int.Parse(en1["PortType"]);
							int PCSPort = int.Parse(en2["PortType"]);

							// Ethernet and wireless LAN count as the same kind of port. For
							// example, types 3 and 5 are compared by PortName as if both were
							// Ethernet.
							if(XMLport == PCSPort || (XMLport == EPurasPort.PORT_ETHERNET && PCSPort == EPurasPort.PORT_WIRELESS) || (XMLport == EPurasPort.PORT_WIRELESS && PCSPort == EPurasPort.PORT_ETHERNET))
							{
								switch(XMLport)
								{
									//serial port
									case EPurasPort.PORT_SERIAL:
										if(en1["PortName"].Equals(en2["PortName"])    &&
											en1["BaudRate"].Equals(en2["BaudRate"])   &&
											en1["BitLength"].Equals(en2["BitLength"]) &&
											en1["Parity"].Equals(en2["Parity"])       &&
											en1["StopBits"].Equals(en2["StopBits"])   &&
											en1["FlowType"].Equals(en2["FlowType"])   )
										{
											// A serial duplicate must match all six line settings,
											// not just the COM name.
											PortsType.Add(en2);
											XMLnotexist.Remove(en2);
										}
										break;
									case EPurasPort.PORT_PARALLEL:
										if(en1["PortName"].Equals(en2["PortName"]))
										{
											PortsType.Add(en2);
											XMLnotexist.Remove(en2);
										}
										break;
										//virtual port filter
									case EPurasPort.PORT_USB:
										// USB duplicates are only dropped, not recorded in
										// PortsType, so they are not given a logical port name by
										// the final loop.
										if(en1["LogicalPortName"].Equals(en2["LogicalPortName"]))
										{
											XMLnotexist.Remove(en2);
										}
										break;
									case EPurasPort.PORT_ETHERNET:
										if(en1["PortName"].Equals(en2["PortName"]))
										{
											PortsType.Add(en2);
											XMLnotexist.Remove(en2);
										}
										break;
									case EPurasPort.PORT_WIRELESS:
										if(en1["PortName"].Equals(en2["PortName"]))
										{
											PortsType.Add(en2);
											XMLnotexist.Remove(en2);
										}
										break;
									case EPurasPort.PORT_BLUETOOTH:
										if(en1["PortName"].Equals(en2["PortName"]))
										{
											PortsType.Add(en2);
											XMLnotexist.Remove(en2);
										}
										break;
								}
							}
						}
					}
				}
				//if no entry has been found, there is nothing to update
				PCSConfig pcs;
				// No ePuras entries means nothing to reconcile. pcs is only created in the else
				// branch, which is why this branch must return.
				if(useError.Count == 0)
				{
					// all deleted in this case, regardless the type
					return false;
				}
				else
				{
					//read all logical ports from pcs
					pcs                    = new PCSConfig();
					// Builds an EPurasPort for every PCS logical port of a known type; ports of
					// any other type get no object and are skipped.
					string [] portNameList = pcs.EnumPortName().Split(new char[1],StringSplitOptions.RemoveEmptyEntries);
					EPurasPort ep          = null;

					for(int i = 0;i < portNameList.Length;i++)
					{
						ep = null;
						// The stop bits value stored here is in PCS form, which is why the serial
						// comparison below converts the entry's UPOS value first.
						switch(pcs.GetPortConfigNumber(portNameList[i], PCSConfig.CONFIG_PARAM_PORT_TYPE))
						{
								//if its type is SERIAL
							case PCSConfig.CONFIG_PARAM_PORT_SERIAL:
								ep = new EPurasPort(EPurasPort.PORT_SERIAL);
								ep.m_SerialPortName  = pcs.GetPortConfigString(portNameList[i], PCSConfig.CONFIG_PARAM_NAME);
								ep.m_iBaudRate       = pcs.GetPortConfigNumber(portNameList[i], PCSConfig.CONFIG_PARAM_BAUDRATE);
								ep.m_iBitLength      = pcs.GetPortConfigNumber(portNameList[i], PCSConfig.CONFIG_PARAM_DATABIT);
								ep.m_iStopBits       = pcs.GetPortConfigNumber(portNameList[i], PCSConfig.CONFIG_PARAM_STOPBITS);
								ep.m_iParity         = pcs.GetPortConfigNumber(portNameList[i], PCSConfig.CONFIG_PARAM_PARITY);
								ep.m_iFlowType       = pcs.GetPortConfigNumber(portNameList[i], PCSConfig.CONFIG_PARAM_HANDSHAKE);
								ep.m_iFlowTypeDM     = pcs.GetPortConfigNumber(portNameList[i], PCSConfig.CONFIG_PARAM_HANDSHAKE_DM);
								break;
								//if its type is PARALLEL
							case PCSConfig.CONFIG_PARAM_PORT_PARALLEL:
								ep = new EPurasPort(EPurasPort.PORT_PARALLEL);
								ep.m_ParallelPortName= pcs.GetPortConfigString(portNameList[i], PCSConfig.CONFIG_PARAM_NAME);
								break;
								//if its type is USB
							case PCSConfig.CONFIG_PARAM_PORT_USB:
								ep = new EPurasPort(EPurasPort.PORT_USB);
								ep.m_ModelName       = pcs.GetPortConfigString(portNameList[i], PCSConfig.CONFIG_PARAM_MODEL_NAME);
								break;
								//if its type is ETHERNET
							case PCSConfig.CONFIG_PARAM_PORT_ETHERNET:
								ep = new EPurasPort(EPurasPort.PORT_ETHERNET);
								ep.m_NetPortName     = pcs.GetPortConfigString(portNameList[i], PCSConfig.CONFIG_PARAM_NAME);
								break;
								//if its type is BLUETOOTH
							case PCSConfig.CONFIG_PARAM_PORT_BLUETOOTH:
								ep = new EPurasPort(EPurasPort.PORT_BLUETOOTH);
								ep.m_SerialPortName  = pcs.GetPortConfigString(portNameList[i], PCSConfig.CONFIG_PARAM_NAME);
								break;
						}

						// Each recognised port records its PCS logical name so a matching entry
						// can reuse it.
						if (ep != null)
						{
							ep.m_LogicalPortName = portNameList[i];
							ePurasPorts.Add(ep);
							EPTrash.Add(ep.m_LogicalPortName);
						}
					}

					//if there is no ePuras port in pcs, all entries are added
					if(ePurasPorts.Count == 0)
					{
						// With no known PCS ports, every representative entry is queued to be
						// created.
						ePurastoAdd.AddRange(useError);
					}
					else
					{
						foreach(Entry en in useError)
						{
							bool AddCheck = false;
							// For each entry only the first PCS port with the same physical name
							// is considered; the inner break stops the search there.
							int XMLpt     = int.Parse(en["PortType"]);

							switch(XMLpt)
							{	
									//serial port ?
								case EPurasPort.PORT_SERIAL:
									foreach(EPurasPort EPU in ePurasPorts)
									{
										if(EPU.m_PortType == EPurasPort.PORT_SERIAL)
										{
											if(EPU.m_SerialPortName.Equals(en["PortName"]))
											{
												AddCheck = true;
												// Reuse requires the same settings and the fixed
												// handshake pair 0 and 1 that new serial ports are
												// created with below. For example, a PCS port on
												// COM1 at a different baud rate is queued for
												// deletion and a fresh port is added with the
												// entry's settings.
												if(  EPU.m_iBaudRate    == int.Parse(en["BaudRate"])     &&
													EPU.m_iBitLength   == int.Parse(en["BitLength"])    &&
													EPU.m_iParity      == int.Parse(en["Parity"])       &&
													EPU.m_iStopBits    == ConvertStopUPOStoPCS(int.Parse(en["StopBits"])) &&
													EPU.m_iFlowType    == 0           &&
													EPU.m_iFlowTypeDM  == 1)
												{
													en["LogicalPortName"] = EPU.m_LogicalPortName;
												}
												else
												{
													OldTrash.Add(EPU);
													ePurastoAdd.Add(en);
												}
												break;
											}
										}
									}
									break;
									//parallel port ?
								case EPurasPort.PORT_PARALLEL:
									foreach(EPurasPort EPU in ePurasPorts)
									{
										if(EPU.m_PortType == EPurasPort.PORT_PARALLEL)
										{
											if(EPU.m_ParallelPortName.Equals(en["PortName"]))
											{
												AddCheck = true;
												en["LogicalPortName"] = EPU.m_LogicalPortName;
												break;
											}
										}
									}
									break;
									//USB port ?
								case EPurasPort.PORT_USB:
									foreach(EPurasPort EPU in ePurasPorts)
									{
										if(EPU.m_PortType == EPurasPort.PORT_USB)
										{
											// USB ports are matched on the PCS model name against
											// the entry's PortName, which is the model name
											// written by the fallback creation branch below.
											if(EPU.m_ModelName.Equals(en["PortName"]))
											{
												// An entry still carrying a "New" placeholder stops
												// the search without a match, so a fresh USB port is
												// always created for it. Note that a USB match never
												// copies the PCS logical name into the entry.
												if(en["LogicalPortName"].IndexOf("New") != -1)
												{
													break;
												}
												else
												{
													AddCheck = true;
												}
											}
											else if(EPU.m_ModelName.Equals("DM-D30") ||
												EPU.m_ModelName.Equals("DM-D70"))
											{
												// A ConnectionType that is missing or not a number
												// stays -1, so that entry cannot match a DM-D30 or
												// DM-D70 port.
												int ConnectionType = -1;
												try 
												{
													ConnectionType = int.Parse(en["ConnectionType"]);
												}
												catch(Exception) 
												{}
												  
												// Any existing DM-D30 or DM-D70 USB port counts as a
												// match for an entry whose ConnectionType is 0,
												// whatever that entry's PortName is.
												if(ConnectionType == 0)
												{
													if(en["LogicalPortName"].IndexOf("New") != -1)
													{
														break;
													}
													else
													{
														AddCheck = true;
													}
												}
											}
											else if(EPU.m_ModelName.Equals("TM-T60"))
											{
												if(en["LogicalPortName"].IndexOf("New") != -1)
												{
													break;
												}
												else
												{
													AddCheck = true;
												}
											}
											else if(EPU.m_ModelName.Equals("TM-J7200"))
											{
												if(en["LogicalPortName"].IndexOf("New") != -1)
												{
													break;
												}
												else
												{
													AddCheck = true;
												}
											}
											else if(EPU.m_ModelName.Equals("TM-J7700"))
											{
												if(en["LogicalPortName"].IndexOf("New") != -1)
												{
													break;
												}
												else
												{
													AddCheck = true;
												}
											}
										}
									}
									break;
									//Ethernet port ?
								case EPurasPort.PORT_ETHERNET:
								// Entries of either LAN type only match PCS Ethernet ports,
								// because wireless entries are also stored in PCS as Ethernet.
								case EPurasPort.PORT_WIRELESS:
									foreach(EPurasPort EPU in ePurasPorts)
									{
										if(EPU.m_PortType == EPurasPort.PORT_ETHERNET)
										{
											if(EPU.m_NetPortName.Equals(en["PortName"]))
											{
												AddCheck = true;
												en["LogicalPortName"] = EPU.m_LogicalPortName;
												break;
											}
										}
									}
									break;
									//Bluetooth
								case EPurasPort.PORT_BLUETOOTH:
									foreach(EPurasPort EPU in ePurasPorts)
									{
										if(EPU.m_PortType == EPurasPort.PORT_BLUETOOTH)
										{
											if(EPU.m_SerialPortName.Equals(en["PortName"]))
											{
												AddCheck = true;
												en["LogicalPortName"] = EPU.m_LogicalPortName;
												break;
											}
											else if (EPU.m_SerialPortName.Equals("") && en["PortName"].Equals("COMx"))
											{
												AddCheck = true;
												en["LogicalPortName"] = EPU.m_LogicalPortName;
												break;
											}
											else if (EPU.m_SerialPortName.StartsWith("COM") && en["PortName"].Equals("COMx"))
											{
												AddCheck = true;
												en["LogicalPortName"] = EPU.m_LogicalPortName;
												break;
											}
										}
									}
									break;
							}
							//no matching port has been found, so it has to be added
							if(!AddCheck)
							{
								// An entry with no matching PCS port of its type is queued for
								// creation.
								ePurastoAdd.Add(en);
							}
						}
					}
				}
				//if OldTrash.Count > 0, means there is some old epuras port need to be deleted
				//delete from pcs, not copy to epuras_ntxxx
				if(OldTrash.Count > 0)
				{
					// Outdated serial ports are deleted before any new port is added.
					foreach(EPurasPort trash in OldTrash)
					{
						pcs.DeletePort(trash.m_LogicalPortName);
					}
				}

				//if we still have something need to be added
				//so just add anything in that array
				if(ePurastoAdd.Count > 0)
				{
					// Each queued entry gets a new PCS logical port from AddPort, and its name is
					// written back into the entry's LogicalPortName.
					foreach(Entry en in ePurastoAdd)
					{
						//mainly check out what changes in the entry
						//we will deal with all changes that could happen 
						string newLogPort;
						int pcsPT = int.Parse(en["PortType"]);

						switch(pcsPT)
						{
								//new SERIAL port
							case EPurasPort.PORT_SERIAL:
								// Handshake is fixed at 0 and DM handshake at 1 whatever the
								// entry's FlowType, which is exactly what the reuse check above
								// expects.
								newLogPort = pcs.AddPort();
								pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_PORT_TYPE, PCSConfig.CONFIG_PARAM_PORT_SERIAL);
								pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_DEVICE_TYPE, 0);
								pcs.SetPortConfigString(newLogPort, PCSConfig.CONFIG_PARAM_NAME, en["PortName"]);
								pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_BAUDRATE, int.Parse(en["BaudRate"]));
								pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_DATABIT, int.Parse(en["BitLength"]));
								pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_PARITY, int.Parse(en["Parity"]));
								pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_STOPBITS, ConvertStopUPOStoPCS(int.Parse(en["StopBits"])));
								pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_HANDSHAKE, 0);
								pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_HANDSHAKE_DM, 1);
								en["LogicalPortName"] = newLogPort;
								break;
								//new PARALLEL
							case EPurasPort.PORT_PARALLEL:
								newLogPort = pcs.AddPort();
								pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_PORT_TYPE, PCSConfig.CONFIG_PARAM_PORT_PARALLEL);
								pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_DEVICE_TYPE, 0);
								pcs.SetPortConfigString(newLogPort, PCSConfig.CONFIG_PARAM_NAME, en["PortName"]);
								en["LogicalPortName"] = newLogPort;
								break;
								//new USB DEVICE
							case EPurasPort.PORT_USB:
								newLogPort = pcs.AddPort();

								pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_PORT_TYPE, PCSConfig.CONFIG_PARAM_PORT_USB);
								// A DM-D30 or DM-D70SA with ConnectionType 0 gets device type 2
								// and no device ID. DM-D70SA is stored under the model name
								// "DM-D70" so that the match phase recognises it later.
								if(en["PhysicalDevice"].Equals("DM-D30") && en["ConnectionType"].Equals("0"))
								{
									pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_DEVICE_TYPE, 2);
									pcs.SetPortConfigString(newLogPort, PCSConfig.CONFIG_PARAM_MODEL_NAME, en["PhysicalDevice"]);
								}
								else if (en["PhysicalDevice"].Equals("DM-D70SA") && en["ConnectionType"].Equals("0"))
								{
									pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_DEVICE_TYPE, 2);
									pcs.SetPortConfigString(newLogPort, PCSConfig.CONFIG_PARAM_MODEL_NAME, "DM-D70");
								}
								else if (en["PortName"].StartsWith("COM") && en["PhysicalDevice"].StartsWith("TM-T60"))
								{
									// These COM-named TM models keep their own model name and
									// DeviceID. int.Parse on a missing DeviceID throws and fails
									// the whole update.
									pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_DEVICE_TYPE, 0);
									pcs.SetPortConfigString(newLogPort, PCSConfig.CONFIG_PARAM_MODEL_NAME, en["PhysicalDevice"]);
									pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_DEVICE_ID, int.Parse(en["DeviceID"]));
								}
								else if (en["PortName"].StartsWith("COM") && en["PhysicalDevice"].Equals("TM-J7200"))
								{
									pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_DEVICE_TYPE, 0);
									pcs.SetPortConfigString(newLogPort, PCSConfig.CONFIG_PARAM_MODEL_NAME, en["PhysicalDevice"]);
									pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_DEVICE_ID, int.Parse(en["DeviceID"]));
								}
								else if (en["PortName"].StartsWith("COM") && en["PhysicalDevice"].Equals("TM-J7700"))
								{
									pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_DEVICE_TYPE, 0);
									pcs.SetPortConfigString(newLogPort, PCSConfig.CONFIG_PARAM_MODEL_NAME, en["PhysicalDevice"]);
									pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_DEVICE_ID, int.Parse(en["DeviceID"]));
								}
								else
								{
									// Otherwise PortName is stored as the model name, which is
									// what the USB match phase compares against.
									pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_DEVICE_TYPE, 0);
									pcs.SetPortConfigString(newLogPort, PCSConfig.CONFIG_PARAM_MODEL_NAME, en["PortName"]);
									pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_DEVICE_ID, int.Parse(en["DeviceID"]));
								}

								// The lookup uses the entry's placeholder name before any
								// reassignment. A placeholder entry sits in its own group, so this
								// loop sets the new name on it and on every other entry sharing
								// the placeholder; a USB entry without a placeholder is not given
								// the new name.
								ArrayList aaa = (ArrayList)specialNew[en["LogicalPortName"]];
								if(aaa != null)
								{
									for(int xx = 0; xx < aaa.Count; xx++)
                                    {
										((Entry)aaa[xx])["LogicalPortName"] = newLogPort;
									}
								}

								break;
								//new Ethernet DEVICE
							case EPurasPort.PORT_ETHERNET:
							// Wireless entries are created as PCS Ethernet ports, matching the
							// shared LAN handling above.
							case EPurasPort.PORT_WIRELESS:
								newLogPort = pcs.AddPort();
								pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_PORT_TYPE, PCSConfig.CONFIG_PARAM_PORT_ETHERNET);
								pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_DEVICE_TYPE, 0);
								pcs.SetPortConfigString(newLogPort, PCSConfig.CONFIG_PARAM_NAME, en["PortName"]);
								en["LogicalPortName"] = newLogPort;
								break;
								// new BLUETOOTH port
							case EPurasPort.PORT_BLUETOOTH:
								newLogPort = pcs.AddPort();
								pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_PORT_TYPE, PCSConfig.CONFIG_PARAM_PORT_BLUETOOTH);
								pcs.SetPortConfigNumber(newLogPort, PCSConfig.CONFIG_PARAM_DEVICE_TYPE, 0);
								// "COMx" is stored as an empty name, which the Bluetooth match
								// phase maps back to "COMx".
								if (en["PortName"].Equals("COMx"))
								{
									pcs.SetPortConfigString(newLogPort, PCSConfig.CONFIG_PARAM_NAME, "");
								}
								else
								{
									pcs.SetPortConfigString(newLogPort, PCSConfig.CONFIG_PARAM_NAME, en["PortName"]);
								}
								en["LogicalPortName"] = newLogPort;
								break;
						}
					}
				}
				//remove any repeating port before we update
				foreach(Entry en in useError)
				{
					//the XML port will only be removed when they are exactly the same
					if(PortsType.Count > 0)
					{
						// Entries folded away earlier in PortsType now take the representative's
						// logical port name, and each is removed once assigned. The loop runs
						// backwards so the removals do not skip entries.
						for(int i = PortsType.Count;i > 0; i--)
						{
							Entry old    = (Entry)PortsType[i-1];
							int XMLport = int.Parse(en["PortType"]);
							int PCSPort = int.Parse(old["PortType"]);

							if(XMLport == PCSPort || (XMLport == EPurasPort.PORT_ETHERNET && PCSPort == EPurasPort.PORT_WIRELESS) || (XMLport == EPurasPort.PORT_WIRELESS && PCSPort == EPurasPort.PORT_ETHERNET))
							{
								bool kl = false;
								switch(XMLport)
								{
									case EPurasPort.PORT_SERIAL:
										if(en["PortName"].Equals(old["PortName"])    &&
											en["BaudRate"].Equals(old["BaudRate"])   &&
											en["BitLength"].Equals(old["BitLength"]) &&
											en["Parity"].Equals(old["Parity"])       &&
											en["StopBits"].Equals(old["StopBits"])   &&
											en["FlowType"].Equals(old["FlowType"])   )
										{
											kl = true;
										}
										break;
									case EPurasPort.PORT_PARALLEL:
										if(en["PortName"].Equals(old["PortName"]))
										{
											kl = true;
										}
										break;
									case EPurasPort.PORT_ETHERNET:
										if(en["PortName"].Equals(old["PortName"]))
										{
											kl = true;
										}
										break;
									case EPurasPort.PORT_WIRELESS:
										if(en["PortName"].Equals(old["PortName"]))
										{
											kl = true;
										}
										break;
									case EPurasPort.PORT_BLUETOOTH:
										if(en["PortName"].Equals(old["PortName"]))
										{
											kl = true;
										}
										break;
								}
								if(kl)
								{
									// A folded entry shares the representative's PCS port instead
									// of getting one of its own.
									old["LogicalPortName"] = en["LogicalPortName"];
									PortsType.Remove(old);
								}
							}
						}
					}
				}
				bUpdatedSuccess = true;
			}
			catch (Exception er)
			{
				// Failure is only logged, and the caller sees false.
				com.mivolix.pos.SetupPOS.util.Log.Warn(er);
			}
			return bUpdatedSuccess;
		}

		/// <summary>
		/// Convert UPOS format of StopBits to PCS format
		/// </summary>
		/// <returns>integer representing PCS StopBit</returns>
		protected int ConvertStopUPOStoPCS(int nStopBit)
		{
			// Maps UPOS stop bits to PCS form: 0 and 1 both give 1, 2 gives 2, and any other value
			// falls back to 1. For example, an entry with StopBits "0" is stored and compared as
			// 1.
			int numreturned = 0;
			switch(nStopBit) 
			{
				case 0 : 
					numreturned = 1;
					break;
				case 1 : 
					numreturned = 1;
					break;
				case 2 : 
					numreturned = 2;
					break;
				default :
					numreturned = 1;  
					break;
			}
			return numreturned;
		}

		/// <summary>
		/// A hashable array for all ePurasPorts in current pcs.pcs
		/// </summary>
		/// <returns>Hashtable - Available EPuras port list</returns>
		public static Hashtable GetEPurasPortList()
		{
			//global the hash table
			Hashtable h              = new Hashtable();
			//make the port list empty
			string [] portNameList   = new string[0];
			PCSConfig pcs            = null;

			try
			{
				//obtain the port list for pcs configuration
				pcs          = new PCSConfig();
				// A PCSConfigException while opening or enumerating returns an empty table; other
				// exception types are not caught here.
				portNameList = pcs.EnumPortName().Split(new char[1],StringSplitOptions.RemoveEmptyEntries);
			}
			catch(PCSConfigException e)
			{
				com.mivolix.pos.SetupPOS.util.Log.Warn(e);
				return h;
			}
			//if it's empty string, return
			if(portNameList.Length == 1 && portNameList[0].Equals("")) 
				return h;
			//save the available port list to the hashTable
			for (int i = 0; i < portNameList.Length; i++)
			{
				//current name from the portList
				String portKey     = portNameList[i];
				//temporary storage of connection type
				int iConnectionType  = -1;
				//temporary storage of port type
				int iPartNo          = -1;
				//temporary storage device ID
				int iDeviceID        = -1;
				//temporary storage model Name
				String strModelName    = null;
				//retrieve the model name
				try 
				{
					// Each value is read separately, so one missing setting only leaves its
					// default (null or -1) and does not drop the port.
					strModelName = pcs.GetPortConfigString(portKey, PCSConfig.CONFIG_PARAM_MODEL_NAME);
				}
				catch(PCSConfigException ex) 
				{
					com.mivolix.pos.SetupPOS.util.Log.Warn(ex);
				}
				//retrieve the access level, represented by "Connection Type"
				try 
				{
					iConnectionType = pcs.GetPortConfigNumber(portKey, PCSConfig.CONFIG_PARAM_DEVICE_TYPE);
				}
				catch(PCSConfigException ex) 
				{
					com.mivolix.pos.SetupPOS.util.Log.Warn(ex);
				}

				try
				{
					iPartNo = pcs.GetPortConfigNumber(portKey, PCSConfig.CONFIG_PARAM_PORT_TYPE);
				}
				catch (PCSConfigException ex)
				{
					com.mivolix.pos.SetupPOS.util.Log.Warn(ex);
				}
				//retrieve the device ID
				try
				{
					iDeviceID = pcs.GetPortConfigNumber(portKey, PCSConfig.CONFIG_PARAM_DEVICE_ID);
				}
				catch (PCSConfigException ex)
				{
					com.mivolix.pos.SetupPOS.util.Log.Warn(ex);
				}

				// The table is keyed by logical port name, and each value holds the port type,
				// device type, device ID and model name read above.
				PCSPortInfo pcsInfo = new PCSPortInfo(portKey, iPartNo, iConnectionType, iDeviceID, strModelName);

				h.Add(portKey, pcsInfo);
			}
			return h;
		}

		/// <summary>
		/// A logical port as configured in pcs.pcs
		/// </summary>
		public class EPurasPort
		{
			public const string EPURAS_LINEDISPLAY = "LineDisplay";
			public const string EPURAS_CASHDRAWER  = "CashDrawer";

			/// <summary>
			/// These values are the entry PortType codes parsed by EPurasPortUpdate; 4 is not
			/// defined here.
			/// </summary>
			public const int PORT_SERIAL    = 0;
			public const int PORT_PARALLEL  = 1;
			public const int PORT_USB       = 2;
			public const int PORT_ETHERNET  = 3;
			public const int PORT_WIRELESS  = 5;
			public const int PORT_BLUETOOTH = 6;

			/// <summary>
			/// Which fields are filled depends on the type: serial and Bluetooth use
			/// m_SerialPortName, parallel uses m_ParallelPortName, USB uses m_ModelName and
			/// Ethernet uses m_NetPortName.
			/// </summary>
			public string m_LogicalPortName;
			public string m_SerialPortName;
			public int    m_iBaudRate;
			public int    m_iBitLength;
			public int    m_iParity;
			public int    m_iStopBits;
			public int    m_iFlowType;
			public int    m_iFlowTypeDM;
			public string m_ModelName;
			public string m_ParallelPortName;
			public string m_NetPortName;
			/// <summary>
			/// Stays -1 unless the type-taking constructor is used, so such an object matches none
			/// of the type checks in EPurasPortUpdate.
			/// </summary>
			public int    m_PortType = -1;

			public EPurasPort()
			{
			}

			public EPurasPort(int portType)
			{
				m_PortType = portType;
			}

			public EPurasPort(string LogicalPortName)
			{
				m_LogicalPortName = LogicalPortName;
			}
		}
	}
}
