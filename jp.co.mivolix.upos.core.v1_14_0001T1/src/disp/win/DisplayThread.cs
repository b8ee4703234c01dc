namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
	using System;
	using jp.co.mivolix.upos.core.v1_14_0001T1.disp.io;
	using MivolixCommonThread = jp.co.mivolix.uposcommon.core.v1_14_0001.util.MivolixCommonThread;

	/// <summary> Managing display thread common class for Windows
	/// </summary>
	public class DisplayThread:MivolixCommonThread
	{
		/// <summary>Output mask: set all attributes.</summary>
		private const int ATTRIBUTE_SET = 3;

		/// <summary>Output mask: keep the reverse setting.</summary>
		private const int ATTRIBUTE_REVERSESET = 32768;

		/// <summary>Output mask: font attribute.</summary>
		private const int ATTRIBUTE_FONT = 1;

		/// <summary>Output mask: caret attribute.</summary>
		private const int ATTRIBUTE_CARET = 2;

		/// <summary>Teletype attribute: font selection.</summary>
		private const int TELETYPE_FONT_SELECT = 1;

		/// <summary>Teletype attribute: caret reverse.</summary>
		private const int TELETYPE_CARET_REVERSE = 2;
		
		/* <P>
		* The class instance of the viewing window control is being managed.
		* 
		* @see DisplayWindow
		*/
		protected BaseDisplayWindow m_objBaseDisplayWindow = null; // Class instance of indication window

		/* <P>
		* Managing the class instance of the marquee processing
		* 
		* @see DisplayMarqueeTransaction
		*/
		protected BaseDisplayMarquee m_objBaseDisplayMarquee = null; // Class instance of the Max-quee processing

		/* <P>
		* Managing the class instance of the teletype process.
		* 
		* @see DisplayTeletypeTransaction
		*/
		protected BaseDisplayTeletype m_objBaseDisplayTeletype = null; // Class instance of teletype processing

		/* <P>
		* Managing class instance of the display port control.
		* 
		* @see DisplayPortControl
		*/
		protected DisplayPortControl m_objDisplayPortControl = null; // Class instance of display port control
		
		/* <P>
		* Managing class instance of the teletype data.
		* The maximum number of 10.
		*/
		protected System.Collections.ArrayList m_vTeletype = null; // Class instance of teletype data
		
		/* <P>
		* Repeat marquee manages flag.
		*/
		protected bool m_bMarqueeRepeat = false; // Repeat flag of the marquee 
		
		/* <P>
		* Writes the error state management flag.
		*/
		protected bool m_bOutputError = false; // Error state flag of the write
				
		/* <P>
		* Start time of the thread management.
		* 
		* long by the type.
		*/
		protected long m_lStartTime = 0; // Start time of the thread
		
		/* <P>
		* Return display preparation, and manages whether the preparatory flag.
		*/
		protected bool m_bReady = true; // Preparatory flag that purpose was display
		
		/* <P>
		* It manages the display of the first flag.
		*/
		protected bool m_bFirst = true; // First display flag

		/* <P>
		* Minimum marquee wait time management.
		*/
		protected volatile int m_iMinMarqueeWait; // Instance variable

		/* <P>
		* Minimum intercharacter wait time management.
		*/
		protected volatile int m_iMinInterCharacterWait; // Instance variable

		/* <P>
		* Intercharacter wait time management.
		*/
		protected volatile int m_iInterCharacterWait; // Instance variable

		/* <P>
		* Marquee repeat wait time manages.
		*/
		protected volatile int m_iMarqueeRepeatWait = 0; // Instance variable

		/* <P>
		* Marquee wait time management for each unit.
		*/
		protected volatile int m_iMarqueeUnitWait = 0; // Instance variable

		/// <summary>
		/// Display output management ID.
		/// </summary>
		protected int m_iOutputID; // Display output identification ID

		/* <P>
		* Thread stop.
		*/
		public override void  StopThread()
		{
			// The base thread is stopped before the window, marquee and port references are
			// cleared. This keeps the references in place while the thread may still be using
			// them.
			base.StopThread();
			m_objBaseDisplayWindow = null;
			m_objBaseDisplayMarquee = null;
			m_objDisplayPortControl = null;
			// The teletype list and the current teletype are released last, through
			// ClearTeletypeData, which takes the lock.
			ClearTeletypeData();
		}

		/* <P>
		* Thread pause.
		*/
		public override void  SuspendThread()
		{
			lock (this)
			{
				// This only sets the flag. WaitProcess sees the flag, clears m_bReady and returns,
				// and ThreadProcess then leaves its loop.
				m_bSuspend = true;
			}
		}

		/* <P>
		* The thread restarts.
		*/
		public override void  ResumeThread()
		{
			lock (this)
			{
				if (m_bSuspend == false)
				{
					return;
				}
				m_bSuspend = false;
				// Pulse wakes a thread that is blocked in Monitor.Wait on this object, such as the
				// one in WaitProcess. It must be called while the lock is held.
				System.Threading.Monitor.Pulse(this);
			}
		}

		/* <P>
		* It outputs to the display sets the output ID.
		* 
		* @param iID Output ID.
		*/
		public virtual void SetOutputID(int iID)
		{
			m_iOutputID = iID;
		}

		/// <summary> SetBaseDisplayWindow
		/// 
		/// <P>This method sets an instance of BaseDisplayWindow 
		/// </summary>
		/// <param name="objBaseDisplayWindow">instance of BaseDisplayWindow</param>
		public virtual void SetBaseDisplayWindow(BaseDisplayWindow objBaseDisplayWindow)
		{
			lock (this)
			{
				m_objBaseDisplayWindow = objBaseDisplayWindow;
			}
		}

		/// <summary> SetDisplayPortControl
		/// 
		/// <P>This method sets an instance of DisplayPortControl 
		/// </summary>
		/// <param name="objDisplayPortControl">instance of DisplayPortControl</param>
		public virtual void SetDisplayPortControl(DisplayPortControl objDisplayPortControl)
		{
			lock (this)
			{
				m_objDisplayPortControl = objDisplayPortControl;
			}
		}

		/// <summary> SetBaseDisplayMarquee
		/// 
		/// <P>This method sets an instance of BaseDisplayMarquee. 
		/// </summary>
		/// <param name="objBaseDisplayMarquee">instance of BaseDisplayMarquee</param>
		public virtual void SetBaseDisplayMarquee(BaseDisplayMarquee objBaseDisplayMarquee)
		{
			lock (this)
			{
				m_objBaseDisplayMarquee = objBaseDisplayMarquee;
				// A new marquee always starts as a unit step rather than a repeat step, and is
				// marked ready so the first output happens without waiting.
				m_bMarqueeRepeat = false;
				this.m_bReady = true;
				if (m_objBaseDisplayMarquee == null)
				{
					// With no marquee set, the thread is parked. m_bFirst is reset so the next
					// marquee sends its attributes again.
					m_bSuspend = true;
					this.m_bFirst = true;
				}
				else
				{
					if (IsSuspend())
					{
						ResumeThread();
					}
				}
			}
		}

		/// <summary> SetBaseDisplayTeletype
		/// 
		/// <P>This method sets an instance of BaseDisplayTeleType. 
		/// </summary>
		/// <param name="objBaseDisplayTeletype">instance of BaseDisplayTeleType</param>
		public virtual void SetBaseDisplayTeletype(BaseDisplayTeletype objBaseDisplayTeletype)
		{
			lock (this)
			{
				if (m_objBaseDisplayTeletype == null)
				{
					m_objBaseDisplayTeletype = objBaseDisplayTeletype;
					// Only the first teletype becomes current and prepares its output. Later
					// teletypes lose their text data here and receive the text of the previous one
					// when they are promoted in ThreadTeletypeProcess.
					m_objBaseDisplayTeletype.CreateNextOutputData();
					m_bFirst = true;
					m_bReady = true;
				}
				else
				{
					objBaseDisplayTeletype.SetTextDisplayData(null);
				}
				if (m_vTeletype == null)
				{
					m_vTeletype = new System.Collections.ArrayList(10);
				}
				// The current teletype is also kept in the list. When it finishes, it is removed
				// and element 0 becomes current. The initial capacity of 10 does not cap the list;
				// ArrayList grows past it.
				m_vTeletype.Add(objBaseDisplayTeletype);
				if (IsSuspend())
				{
					ResumeThread();
				}
			}
		}

		/// <summary> SetMinInterCharacterWait
		/// 
		/// <P>This method sets the minimum intercharacter wait time (milliseconds).  
		/// </summary>
		/// <param name="iWait">minimum intercharacter wait time (milliseconds)</param>
		public virtual void SetMinInterCharacterWait(int iWait)
		{
			lock (this)
			{
				// Values below 25 ms are raised to 25. For example, 10 gives 25 and 40 stays 40.
				if (iWait < 25)
				{
					m_iMinInterCharacterWait = 25;
				}
				else
				{
					m_iMinInterCharacterWait = iWait;
				}
			}
		}

		/// <summary> SetMinMarqueeWait
		/// 
		/// <P>This method sets the minimum marquee wait time (milliseconds).
		/// </summary>
		/// <param name="iWait">minimum marquee wait time (milliseconds)</param>
		public virtual void SetMinMarqueeWait(int iWait)
		{
			lock (this)
			{
				if (iWait < 25)
				{
					m_iMinMarqueeWait = 25;
				}
				else
				{
					m_iMinMarqueeWait = iWait;
				}
			}
		}

		/// <summary> SetInterCharacterWait
		/// 
		/// <P>This method sets a intercharacter wait time (milliseconds).  
		/// </summary>
		/// <param name="iWait">intercharacter wait time (milliseconds)</param>
		public virtual void SetInterCharacterWait(int iWait)
		{
			lock (this)
			{
				// The wait is raised to the minimum that is in force now. Lowering the minimum
				// later does not change a value already stored.
				if (iWait < m_iMinInterCharacterWait)
				{
					m_iInterCharacterWait = m_iMinInterCharacterWait;
				}
				else
				{
					m_iInterCharacterWait = iWait;
				}
				
				// Pulse wakes a waiting thread so that the new value is used on its next pass
				// through the wait loop.
				System.Threading.Monitor.Pulse(this);
				// Thread store
			}
		}

		/// <summary> SetMarqueeRepeatWaitTime
		/// 
		/// <P>This method sets a  wait time[milliseconds]
		/// through a marquee is a repeating unit.
		/// </summary>
		/// <param name="iWait">marquee wait time (milliseconds)</param>
		public virtual void SetMarqueeRepeatWait(int iWait)
		{
			lock (this)
			{
				// The wait is raised to the minimum marquee wait. If that has never been set, the
				// minimum is 0.
				if (iWait < m_iMinMarqueeWait)
				{
					m_iMarqueeRepeatWait = m_iMinMarqueeWait;
				}
				else
				{
					m_iMarqueeRepeatWait = iWait;
				}
				
				System.Threading.Monitor.Pulse(this);
				// Thread store
			}
		}

		/// <summary> SetMarqueeUnitWait
		/// 
		/// <P>This method sets a wait time [milliseconds] in each unit of which the marquee is to repeat.
		/// </summary>
		/// <param name="iWait">marquee wait time (milliseconds)</param>
		public virtual void SetMarqueeUnitWait(int iWait)
		{
			lock (this)
			{
				if (iWait < m_iMinMarqueeWait)
				{
					m_iMarqueeUnitWait = m_iMinMarqueeWait;
				}
				else
				{
					m_iMarqueeUnitWait = iWait;
				}
				System.Threading.Monitor.Pulse(this);
				// Thread store
			}
		}

		/// <summary> Teletype data collection into
		/// 
		/// <P>Returns the character string output is being waited for. 
		/// </summary>
		/// <returns>Teltype Data collection</returns>
		public virtual System.Collections.ArrayList GetTeletypeDataSet()
		{
			lock (this)
			{
				// This returns the live list, not a copy. Once the lock is released, the caller
				// reads it alongside the worker thread.
				return m_vTeletype;
			}
		}

		/// <summary> teletype data be cleared.
		/// 
		/// <P>Delete the dynamically generated object and returns a list of the returned method
		/// calling list management.
		/// </summary>
		public virtual void  ClearTeletypeData()
		{
			lock (this)
			{
				if (m_vTeletype != null)
				{
					int iListCount = m_vTeletype.Count;
					// Every queued teletype is deleted, and that includes the current one. The
					// current one is deleted a second time below.
					for (int i = 0; i < iListCount; i++)
					{
						((BaseDisplayTeletype) m_vTeletype[i]).DeleteInstance();
					}
					// Return the instance of this list of generated
					System.Collections.ArrayList vList = m_vTeletype;
					vList.RemoveRange(0, vList.Count);
					m_vTeletype = null;
				}
				if (m_objBaseDisplayTeletype != null)
				{
					m_objBaseDisplayTeletype.DeleteInstance();
					// Return the instance of the place that was generated
					m_objBaseDisplayTeletype = null;
				}
			}
		}

		/// <summary> wait processing.
		/// 
		/// <P>I / F waits for time between the first call of each write that was done by the DisplayPortControl.
		/// </summary>
		protected virtual void  WaitProcess()
		{
			lock (this)
			{
				
				// If no mode matches and there is no error, iWait stays 0 and the loop exits at
				// once.
				long iWait = 0;
				long iRetWait = 0;
				do 
				{
					// Returning here leaves m_bReady false, so nothing is output until a setter
					// marks the thread ready again.
					if (m_bStop || m_bSuspend)
					{
						m_bReady = false;
						return ;
					}
					if (m_bOutputError)
					{
						// After a failed write, the retry waits a fixed 50 ms, whatever the mode.
						iWait = 50;
					}
					else if (m_objBaseDisplayWindow.IsMarqueeMode())
					{
						if (m_bMarqueeRepeat)
						{
							iWait = m_iMarqueeRepeatWait;
						}
						else
						{
							iWait = m_iMarqueeUnitWait;
						}
					}
					else if (m_objBaseDisplayWindow.IsTeletypeMode())
					{
						iWait = m_iInterCharacterWait;
					}
					
					// The remaining time is measured in milliseconds, because 10000 ticks make 1
					// ms. For example, with iWait 100 and 30 ms already elapsed, the thread waits
					// 70 ms.
					iRetWait = iWait - ((System.DateTime.Now.Ticks / 10000) - m_lStartTime);
					if (iRetWait <= 0)
					{
						break;
					}
					
					// The remaining time is limited to the full wait. This covers a clock that has
					// moved backwards since the start time was set.
					if (iRetWait > iWait)
					{
						iRetWait = iWait;
					}
					// A wait is never shorter than 25 ms. For example, 10 ms remaining still waits
					// 25 ms.
					if (iRetWait < 25)
					{
						iRetWait = 25;
					}
					
					try
					{
						// The wait can end early because a setter pulses. The loop condition then
						// checks the elapsed time again against the latest mode and wait values.
						System.Threading.Monitor.Wait(this, (int) iRetWait);
					}
					catch (System.Threading.ThreadInterruptedException)
					{
					}
				}
				while (((System.DateTime.Now.Ticks / 10000) - m_lStartTime) < iWait);
				//If the waiting time has elapsed, it readies to output.
				m_bReady = true;
			}
		}

		/// <summary> teletype process thread.
		/// 
		/// <P>DisplayThread thread's main processing is described.
		/// Just react to the change of the ASB always.
		/// </summary>
		protected override void  ThreadProcess()
		{
			bool bMarquee = false;
			bool bTeletype = false;
			
			// The worker runs until it is stopped or suspended. It also suspends itself when
			// neither mode has anything to do.
			while (! m_bStop && ! m_bSuspend)
			{
				lock (this)
				{
					//MarqueeProcess (processing of the board settings in the MODE_MARQUEE).
					bMarquee = m_objBaseDisplayWindow.IsMarqueeMode() && m_objBaseDisplayMarquee != null;
					//TeletypeProcess (processing of the board settings in the MODE_TELETYPE).
					bTeletype = m_objBaseDisplayWindow.IsTeletypeMode() && m_objBaseDisplayTeletype != null;
					// If neither mode has work, the thread marks itself suspended and leaves the
					// loop.
					if (! bMarquee && ! bTeletype)
					{
						// Thread temporarily stop that is not operating processing
						m_bSuspend = true;
						break;
					}
				}
				
				//MarqueeProcess (processing of the board settings in the MODE_MARQUEE).
				if (bMarquee)
				{
					// Output runs outside the lock, so the setters are not blocked for the length
					// of the port write.
					ThreadMarqueeProcess();
				}
				//TeletypeProcess (processing of the board settings in the MODE_TELETYPE).
				else if (bTeletype)
				{
					ThreadTeletypeProcess();
				}
				
				WaitProcess();
			}
		}
		
		/// <summary> marquee processing thread.</summary>
		protected virtual void  ThreadMarqueeProcess()
		{
			// A local copy is taken so that SetBaseDisplayMarquee swapping the field part way
			// through does not change the object used in this pass.
			BaseDisplayMarquee objBaseDisplayMarquee = m_objBaseDisplayMarquee;
			//Preparatory flag
			//1.at once m_blCount = somePositive number after the output hour.
			//2.not at once because m_blCount = somePositive number after the output hour.
			if (! m_bReady || objBaseDisplayMarquee == null)
			{
				return ;
			}
			
			//For marquee attributes and commands are described processing in the character string later.
			byte[] bCom = null;
			bCom = objBaseDisplayMarquee.GetOutputCommand();
			
			try
			{
				//Error cleared.
				m_bOutputError = false;
				int iLocalAttribute = 0; // Property 
				int iLocalMask = 0; // Mask property
				
				if (m_bFirst)
				{
					iLocalAttribute = objBaseDisplayMarquee.GetAttribute();
					// An attribute of -1 means none is set, so only the reverse-setting mask is
					// sent.
					if (iLocalAttribute == - 1)
					{
						iLocalMask = ATTRIBUTE_REVERSESET; // Override settings later
					}
					else
					{
						iLocalMask = ATTRIBUTE_SET;
					}
				}
				m_objDisplayPortControl.OutputToDisplay(bCom, m_iOutputID, iLocalAttribute, iLocalMask); // Call the OutputToDisplay.
				
				//initialize the parameters
				m_bFirst = false;
				// The attribute is reset to -1, so the attribute is not sent again after the first
				// output.
				objBaseDisplayMarquee.SetAttribute(- 1);
				// Discarded because not inverted flag character string store
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException)
			{
				// Ignore - > marquee continued it continues, Part holo-run wait time is determined that it is not ready.
				
			}
			catch (DisplayIOException)
			{
				// On an I/O error, the marquee does not advance and m_bReady stays true. The same
				// data is sent again after the 50 ms error wait.
				m_bOutputError = true;
				return ;
			}
			// Preparing to proceed with processing.
			finally
			{
				// This runs on every path, including errors, so the time for the next wait is
				// measured from this attempt.
				m_lStartTime = System.DateTime.Now.Ticks / 10000; // Waiting of the start time
			}
			
			// Set the repeat flag
			m_bMarqueeRepeat = objBaseDisplayMarquee.IsEndFlag();
			
			// Set the character string for the next output
			objBaseDisplayMarquee.CreateNextOutputData();

			//ready to complete.
			m_bReady = false;
		}
		
		/// <summary> Processing threads.</summary>
		protected virtual void  ThreadTeletypeProcess()
		{
			// The field is copied to a local so a concurrent ClearTeletypeData cannot null it
			// during this step.
			BaseDisplayTeletype objTeletype = m_objBaseDisplayTeletype;
			if (! m_bReady || objTeletype == null)
			{
				return ;
			}
			
			byte[] bCom = objTeletype.GetOutputCommand();
			
			try
			{
				// The error flag is cleared before the write. If the write fails again, the catch
				// sets the flag once more.
				m_bOutputError = false;
				int iAttribute = objTeletype.GetAttribute();
				int iMask = 0;
				
				int iTeletypeAttribute = objTeletype.GetTeletypeAttribute();
				// On the first output, the teletype attributes are combined with the base
				// attribute and all attributes are set. After that, only the attribute bits that
				// are present are masked.
				if (iTeletypeAttribute != - 1)
				{
					if (m_bFirst)
					{
						iAttribute |= iTeletypeAttribute;
						iMask = ATTRIBUTE_SET;
					}
					else
					{
						if ((iTeletypeAttribute & TELETYPE_FONT_SELECT) != 0)
						{
							iMask |= ATTRIBUTE_FONT;
						}
						if ((iTeletypeAttribute & TELETYPE_CARET_REVERSE) != 0)
						{
							iMask |= ATTRIBUTE_CARET;
						}
						// If neither the font bit nor the caret bit is set, all attributes are
						// applied.
						if ((iTeletypeAttribute & TELETYPE_FONT_SELECT) == 0 && (iTeletypeAttribute & TELETYPE_CARET_REVERSE) == 0)
						{
							iMask = ATTRIBUTE_SET;
						}
						iAttribute = iTeletypeAttribute;
					}
				}
				// Mask 0 means no attribute is applied in this step, so only the reverse setting
				// is sent.
				if (iMask == 0)
				{
					iMask = ATTRIBUTE_REVERSESET;
				}
				m_objDisplayPortControl.OutputToDisplay(bCom, m_iOutputID, iAttribute, iMask);
				m_bFirst = false;
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException)
			{
				// Ignore - > "teletype" - Continue > "Teletype WAIT specifies the interval" - > the force flag specifies the
				// Output - > "you've transmitted the next character" - > character as to whether or not it is decimal digit unknown
			}
			catch (DisplayIOException)
			{
				// The output is not completed, so the same character is sent again after the error
				// wait.
				m_bOutputError = true;
				return ;
			}
			// Output before you have to start the wait time to
			finally
			{
				m_lStartTime = System.DateTime.Now.Ticks / 10000;
			}
			
			// A series of character string output, it is positioned to complete.
			// The output data busy to complete the position will be applied to the next symbol character string
			objTeletype.CompleteOutput();
			
			// Character string output is completed, releases the list.
			if (objTeletype.IsEndFlag())
			{
				BaseDisplayTeletype objBaseDisplayTeletypeTmp = objTeletype;
				lock (this)
				{
					// The teletype data was cleared (and possibly replaced) meanwhile.
					if (m_objBaseDisplayTeletype != objTeletype)
					{
						return ;
					}
					// The process of removing next character string to be output of the list
					m_vTeletype.Remove(m_objBaseDisplayTeletype);
					// Set a new to be written next time character string
					if (m_vTeletype.Count != 0)
					{
						m_objBaseDisplayTeletype = ((BaseDisplayTeletype) m_vTeletype[0]);
						// Since I have saved in advance will read and set
						m_objBaseDisplayTeletype.SetTextDisplayData(objBaseDisplayTeletypeTmp.GetTextDisplayData());
						m_bFirst = true;
					}
					else
					{
						m_objBaseDisplayTeletype = null;
					}
					objTeletype = m_objBaseDisplayTeletype;
				}
				// The finished teletype is deleted outside the lock, after it has been removed
				// from the list.
				objBaseDisplayTeletypeTmp.DeleteInstance();
				objBaseDisplayTeletypeTmp = null;
			}

			// Set the character string for the next output
			lock (this)
			{
				if (m_objBaseDisplayTeletype != null && m_objBaseDisplayTeletype == objTeletype)
				{
					m_objBaseDisplayTeletype.CreateNextOutputData();
				}
			}
			
			// Status end of processing
			this.m_bReady = false;
		}
	}
}
