using System;
using System.Collections;

namespace jp.co.mivolix.pos.comm.v4_0001
{
	/// <summary>
	/// Description of factory class that creates a port controller instance.
	/// 
	/// In order to add a global instance to use the COMM-SDK according to multiple initialization by the InitPort
	/// call on the same port responding appropriately, the mechanism which is used the Singleton pattern is prepared.
	///
	/// When the InitPort processing is called when the port is not initialized, it creates a new ${PortControl} 
	/// instance and it registers it in this class, and it returns it.
	///
	/// Because the instance of this class is only one in the application, when the called InitPort the ${PortInitStruct} 
	/// instance which is the same, it returns an initialized the ${PortControl} instance from the variable member without
	/// performing the InitPort processing. 
	///
	/// The InitPort processing is done when each instance in this class is texaminedbut, when the same port is opened 
	/// regardless of the instance of the library.
	/// </summary>
	public sealed class PortControlFactory
	{
		/// <summary>
		/// ${PortControlItem array (array that stores information of the created instance)
		/// </summary>
		private static ArrayList	g_vPortControl = new ArrayList(0);
	
		/// <summary>
		/// Object for exclusive control(The object to which multithread/multiinstance)
		/// It is necessary to able to determine uniquely
		/// </summary>
		private static object		g_objPortLockObject=new object();

		/// <summary>
		/// ${PortControlItem instance managed by this class
		/// </summary>
		private	PortControlItem	m_objInstance = null;

		/// <summary>
		/// Do not construct external instance
		/// </summary>
		private PortControlFactory()
		{
			// Each factory object exists only to make one PortControlItem; the factory itself is
			// not kept.
			m_objInstance = new PortControlItem();
		}

		/// <summary>
		/// ${PortControlItem instance return
		/// </summary>
		/// <returns>
		/// item:Return ${PortControlItem instance
		/// </returns>
		private PortControlItem GetPortControlItem()
		{
			return m_objInstance;
		}

		/// <summary>
		/// ${PortControl} instance generated in this class copy and handed it over to an external
		/// ${PortInitStruct} If it is the same as having managed by this class, return
		/// This instance does not forward it in processing initilized again
		/// InitPort once ${PortControl}
		/// </summary>
		/// <param name="portInitStruct">
		/// Appearance of communication port
		/// </param>
		/// <returns>
		/// PortControl instance Still now,
		/// Initialized, Non initialization are not confirmation
		/// 
		/// Return Null when the InitPort failure. 
		/// </returns>
		public static BasePortControl CreateInstance(PortInitStruct portInitStruct )
		{
			int	 i = 0;
			int	 iMax = 0;
			PortControlItem		portControlItem = null;
			PortControl			portControlRtn = null;
			PortInitStruct		pis = null;

			//If a parameter is wrong
			if (portInitStruct == null)
			{
				// Null gives null, the same result as a failed InitPort.
				return null;
			}

			//Now creating?
			lock (g_objPortLockObject) 
			{ 
				//Create a necessary array
				if (g_vPortControl == null)
				{
					// The list is created in its initializer, so this is just a guard.
					g_vPortControl = new ArrayList(0);
				}

				//Get an array length
				iMax = g_vPortControl.Count;

				//Do examine whether the ${PortInitStruct} copy management is done 
				for(i=0; i<iMax; i++)
				{
					//Get a connection destination specified ${PortControlItem} instance examined
					portControlItem = (PortControlItem)(g_vPortControl[i]);

					//Get a connection destination specified ${PortInitStruct} examined
					pis = portControlItem.GetPortInitStruct();

					//Since their structures are same, I return a handle of the port instance 
					if (pis.Equals(portInitStruct) == true)// I return a handle of ${PortControl} managed by a structure 
					{
						//Increase a count of the open by instance and return it
						portControlItem.SetInstanceCount(portControlItem.GetInstanceCount() + 1);
						// Equal structures share one PortControl, and each such call raises its
						// instance count by one.
						return portControlItem.GetPortControl();
					}
				}
				
				//Since their structures are different

				//Generate a ${PortControl} instance

				//Generate objects according to derived class
				//　Processing when the CreateInstance is called means that generated a new instance
				//　therefore, things following PortControl which this member variable shows creation
				//　of the new instance.
				portControlRtn = new PortControl_USBSerialCompatible();
				// Every new port gets the USB serial compatible subclass, whatever the structure
				// holds.
				portControlItem = (new PortControlFactory()).GetPortControlItem();

				//Call InitPort()
				try
				{
					portControlRtn.InitPort(portInitStruct);
				}
				catch (CommControlException)
				{
					// Nothing is added to the list on failure, so a later call with the same
					// structure retries creation.
					return null;
				}

				//Setup a exit of one ${PortControl} instance
				portControlItem.SetPortControl(portControlRtn);
				
				//Setup a structure which managed this port maintenance
				portControlItem.SetPortInitStruct(portInitStruct);

				//To increase the count of the instance dependence open
				portControlItem.SetInstanceCount(portControlItem.GetInstanceCount()+1);

				//Add objects
				g_vPortControl.Add(portControlItem);

				//Remove free space and set the buffer size to its minimum
				g_vPortControl.TrimToSize();

			}	// lock object

			return portControlRtn;
		}

		/// <summary>
		/// Delete ${PortControl} instance generated by CreateInstance
		/// </summary>
		/// <param name="portInitStruct">
		/// Appearance of communication port
		/// </param>
		public static void DeleteInstance(PortInitStruct portInitStruct)
		{
			int		i = 0;
			int		iMax = 0;
			PortControlItem	portControlItem = null;
			PortInitStruct	pis = null;

			//If a parameter is wrong
			if (portInitStruct == null)
			{
				return;
			}

			//Now creating?
			lock (g_objPortLockObject) 
			{ 
				//non Creating if there is no array
				if (g_vPortControl == null)
				{
					return;
				}

				//Get array length
				iMax = g_vPortControl.Count;

				//Do examine whether the ${PortInitStruct} copy management is done 
				for(i=0; i<iMax; i++)
				{
					//Get a connection destination specified ${PortControlItem} instance examined
					portControlItem = (PortControlItem)(g_vPortControl[i]);

					//Get a connection destination specified ${PortInitStruct} examined
					pis = portControlItem.GetPortInitStruct();

					//Whether their ${PortInitStruct} is same or not
					if (pis.Equals(portInitStruct) == true)
					{
						//Subtract a the open counter
						portControlItem.SetInstanceCount(portControlItem.GetInstanceCount()-1);	
						
						//When it becomes 0, I will perform all released process
						if (portControlItem.GetInstanceCount() == 0)
						{
							// Only the last DeleteInstance for a structure terminates the
							// PortControl; earlier calls only decrement.
							try
							{
								//Perform the end process of ${PortControl}
								portControlItem.GetPortControl().TermPort();
							}
							catch (CommControlException )
							{
								//Since cannot do processing to the connection destination
								//when the above occurs, it escapes from this event
							}
							
							//Release ${PortControl} instance
							portControlItem.SetPortControl(null);

							//Release ${PortInitStruct} instance
							portControlItem.SetPortInitStruct(null);

							//Release slot
							g_vPortControl.RemoveAt(i);
							// The loop is left right after removal, so the index shift from
							// RemoveAt does no harm.
							g_vPortControl.TrimToSize();
						}

						// Only the first matching entry is touched; structures without a match are
						// ignored.
						break;
					}	//End if (pis.Equals(portInitStruct) == true)
				}	//End for(i=0;i<iMax;i++)

			}	//End lock object

		}

		//========================================================
		//
		//      A class to which array elements are inherit
		//
		//========================================================
		/// <summary>
		/// A class to which array elements are inherit
		/// </summary>
		private class PortControlItem
		{
			/// <summary>
			/// Copy ${PortInitStruct} Instance  
			/// Managed by structure(which is an identifier of the ${PortControl} instance)
			/// </summary>
			private PortInitStruct			m_objPortInitStruct		= null;
			
			/// <summary>
			/// ${PortControl} copy instance   
			/// Instance that corresponds to the same structure
			/// </summary>
			private PortControl				m_objPortControl		= null;
			
			/// <summary>
			/// CreateInstance Number of times 
			/// A required less one Close at the time of by CreateInstace  
			/// A number of times that call
			///  The one to open twice or more only with Open processing one and Close 
			///  close the port
			/// </summary>
			private int	m_iInstanceCounter	= 0;

			/// <summary>
			///  (${PortInitStruct} Return attribute 
			///  Return instance managed by this class 
			/// </summary>
			/// <returns>
			/// Return value of a structure 
			/// </returns>
			protected internal virtual PortInitStruct GetPortInitStruct()
			{
				return m_objPortInitStruct;
			}

			/// <summary>
			/// ${PortInitStruct} attribute settings  
			/// ${PortControl}When you generate it made with a structure that is made copy in this class 
			/// </summary>
			/// <param name="portInitStruct">
			/// ${PortInitStruct}
			/// </param>
			protected internal virtual void SetPortInitStruct(PortInitStruct portInitStruct)
			{
				m_objPortInitStruct = portInitStruct;
			}

			/// <summary>
			/// ${PortControl Get attributes  
			/// Return instance managed by this class 
			/// </summary>
			/// <returns>
			///  ${PortControl} instance managed by this class 
			/// </returns>
			protected internal virtual PortControl GetPortControl()
			{
				return m_objPortControl;
			}

			/// <summary>
			/// ${PortControl} Attribute settings  
			/// ${PortControl}Be sure to keep a pointer in this class 
			/// </summary>
			/// <param name="portControl">
			///  ${PortControl}
			/// </param>
			protected internal virtual void SetPortControl(PortControl portControl)
			{
				m_objPortControl = portControl;
			}

			/// <summary>
			/// ${PortControl} samely about structure instance request number of required times Return
			///  ${PortControlFactory}.CreateInstance() count number of the execution 
			///  ${PortControlFactory} Use a number of instances to manage 
			/// </summary>
			/// <returns>
			/// which counts The number of times that the instance opens G
			/// </returns>
			protected internal virtual int GetInstanceCount()
			{
				return m_iInstanceCounter;
			}

			/// <summary>
			/// Instance being-opened managed by this class (number of components) Count size attribute 
			/// </summary>
			/// <param name="iInstanceCounter">
			/// Number of components counted 
			/// </param>
			protected internal virtual void SetInstanceCount(int iInstanceCounter)
			{
				m_iInstanceCounter = iInstanceCounter;
			}
		} //End class PortControlItem

	}// End class PortControlFactory
}
