namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
	using System;
	using System.Collections;
	using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

	/// <summary>
	/// <p>Output(Display,Marquee,Teletype,etc) thread display class.</p>
	/// </summary>
	/// <since>1.11</since>
	/// <version>$Revision: 908 $</version>
	public class DisplayThread : MivolixCommonThread
	{
		/// <summary>
		/// BaseDisplayWindow object
		/// </summary>
		protected BaseDisplayWindow m_objBaseDisplayWindow = null;
		
		/// <summary>
		/// BaseDisplayMarquee object
		/// </summary>
		protected BaseDisplayMarquee m_objBaseDisplayMarquee = null;
		
		/// <summary>
		/// BaseDisplayTeletype object
		/// </summary>
		protected BaseDisplayTeletype m_objBaseDisplayTeletype = null;
		
		/// <summary>
		/// DisplayPortControl object
		/// </summary>
		protected jp.co.mivolix.upos.core.v1_11_0002.disp.io.DisplayPortControl m_objDisplayPortControl = null;
		
		/// <summary>
		/// Teletype list
		/// </summary>
		protected ArrayList m_vTeletype = null;
		
		/// <summary>
		/// Marquee flag : repeat
		/// </summary>
		protected bool m_bMarqueeRepeat;
		
		/// <summary>
		/// Error flag
		/// </summary>
		protected bool m_bOutputError;
		
		/// <summary>
		/// Start time
		/// </summary>
		protected long m_lStartTime;
		
		/// <summary>
		/// Ready
		/// </summary>
		protected bool m_bReady = true;
		
		/// <summary>
		/// First display
		/// </summary>
		protected bool m_bFirst = true;
		
		/// <summary>
		/// Minimum marquee interval.
		/// </summary>
		protected volatile int m_iMinMarqueeWait;
		
		/// <summary>
		/// Minimum inter-character interval.
		/// </summary>
		protected volatile int m_iMinInterCharacterWait;
		
		/// <summary>
		/// Inter-character interval.
		/// </summary>
		protected volatile int m_iInterCharacterWait = 0;
		
		/// <summary>
		/// Repetition waiting time of the marquee.
		/// </summary>
		protected volatile int m_iMarqueeRepeatWait = 0;
		
		/// <summary>
		/// Unit waiting time of the marquee.
		/// </summary>
		protected volatile int m_iMarqueeUnitWait = 0;
		/// <summary>
		/// Identifier of the output
		/// </summary>
		protected int m_iOutputID = 0;

		/// <summary>
		/// <p> Stop the thread  </p>
		/// </summary>
		/// <since>1.11</since>
		public override void StopThread()
		{
			// Base shutdown runs before the references are dropped. Teletype objects are released
			// through ClearTeletypeData so each one gets DeleteInstance, not just a null
			// reference.
			base.StopThread();
			
			m_objBaseDisplayWindow = null;
			m_objBaseDisplayMarquee = null;
			m_objDisplayPortControl = null;
			ClearTeletypeData();
		}
		
		/// <summary>
		/// <p>Set the thread to be suspended.</p>
		/// </summary>
		/// <since>1.11</since>
		public override void SuspendThread()
		{
			// Suspension only sets the flag. The worker notices it at the top of its loop or
			// inside WaitProcess and then leaves, so it does not stop mid-output.
			System.Threading.Monitor.Enter(this);
			try
			{
				m_bSuspend = true;
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// <p>Set the thread to be resumed.</p>
		/// </summary>
		/// <since>1.11</since>
		public override void ResumeThread()
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				// Pulse only when the thread was really suspended. This keeps a resume call from
				// waking a wait that is timing a marquee or teletype step.
				if (!m_bSuspend)
					return;
				
				m_bSuspend = false;
				System.Threading.Monitor.Pulse(this);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Set the identifier of the output.
		/// </summary>
		/// <param name="iID">Identifier of the output</param>
		/// <since>1.11</since>
		public virtual void SetOutputID(int iID)
		{
			m_iOutputID = iID;
		}
		/// <summary>
		/// <p>Set the BaseDisplayWindow object</p>
		/// </summary>
		/// <param name="objBaseDisplayWindow">BaseDisplayWindow object</param>
		/// <since>1.11</since>
		public virtual void SetBaseDisplayWindow(BaseDisplayWindow objBaseDisplayWindow)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				m_objBaseDisplayWindow = objBaseDisplayWindow;
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// <p>Set the DisplayPortControl object</p>
		/// </summary>
		/// <param name="objDisplayPortControl">DisplayPortControl object</param>
		/// <since>1.11</since>
		public virtual void SetDisplayPortControl(jp.co.mivolix.upos.core.v1_11_0002.disp.io.DisplayPortControl objDisplayPortControl)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				m_objDisplayPortControl = objDisplayPortControl;
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// <p>Set the BaseDisplayMarquee object</p>
		/// </summary>
		/// <param name="objBaseDisplayMarquee">BaseDisplayMarquee object
		/// </param>
		/// <since>1.11</since>
		public virtual void SetBaseDisplayMarquee(BaseDisplayMarquee objBaseDisplayMarquee)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				// A new marquee always starts at the unit step, not the repeat step. Ready is set
				// so the first frame goes out without waiting.
				m_objBaseDisplayMarquee = objBaseDisplayMarquee;
				m_bMarqueeRepeat = false;
				m_bReady = true;
				
				// A null marquee stops marquee output. The next marquee that is set resends its
				// attribute because m_bFirst is true again.
				if (m_objBaseDisplayMarquee == null)
				{
					m_bSuspend = true;
					m_bFirst = true;
				}
				else
				{
					if (IsSuspend())
					{
						ResumeThread();
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// <p>Set the BaseDisplayTeletype object</p>
		/// </summary>
		/// <param name="objBaseDisplayTeletype">BaseDisplayTeletype object
		/// </param>
		/// <since>1.11</since>
		public virtual void SetBaseDisplayTeletype(BaseDisplayTeletype objBaseDisplayTeletype)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				// Only the first teletype set becomes the active one and builds its first output
				// data. Later ones are queued with their text cleared; the text is copied over
				// from the finishing one when they are promoted.
				if (m_objBaseDisplayTeletype == null)
				{
					m_objBaseDisplayTeletype = objBaseDisplayTeletype;
					// Null here makes CreateNextOutputData throw, so the first teletype passed in
					// must not be null.
					m_objBaseDisplayTeletype.CreateNextOutputData();
					
					m_bFirst = true;
					m_bReady = true;
				}
				// Savely delete
				else
				{
					objBaseDisplayTeletype.SetTextDisplayData(null);
				}
				
				if (m_vTeletype == null)
				{
					m_vTeletype = new ArrayList(10);
				}
				
				// The active teletype is also kept in the list, at index 0. ThreadTeletypeProcess
				// removes it from the list when it ends and then takes the next one from index 0.
				m_vTeletype.Add(objBaseDisplayTeletype);
				
				if (IsSuspend())
				{
					ResumeThread();
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// <p>Set the trough interval between the character of teletype.</p>
		/// </summary>
		/// <param name="iWait">Teletype trough interval time</param>
		/// <since>1.11</since>
		public virtual void SetMinInterCharacterWait(int iWait)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				// 25 ms is the smallest delay the worker ever waits (see WaitProcess), so smaller
				// minimums are raised to it. For example, 10 becomes 25.
				if (iWait < 25)
				{
					m_iMinInterCharacterWait = 25;
				}
				else
				{
					m_iMinInterCharacterWait = iWait;
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// <p>Set the Marquee minimum waiting time.</p>
		/// </summary>
		/// <param name="iWait">Marquee minimum waiting time</param>
		/// <since>1.11</since>
		public virtual void SetMinMarqueeWait(int iWait)
		{
			System.Threading.Monitor.Enter(this);
			try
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
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// <p>Set the the trough interval between the character of teletype</p>
		/// </summary>
		/// <param name="iWait">Waiting time between letter of teletype</param>
		/// <since>1.11</since>
		public virtual void SetInterCharacterWait(int iWait)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				// The current delay is never below the minimum. Set the minimum first, because
				// raising it later does not raise a delay already stored.
				if (iWait < m_iMinInterCharacterWait)
				{
					m_iInterCharacterWait = m_iMinInterCharacterWait;
				}
				else
				{
					m_iInterCharacterWait = iWait;
				}
				// Pulse wakes WaitProcess so it recomputes the remaining time with the new delay
				// at once.
				System.Threading.Monitor.Pulse(this);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// <p>Set the waiting time of the Marquee repetition.</p>
		/// </summary>
		/// <param name="iWait">Waiting time of repetition of marquee</param>
		/// <since>1.11</since>
		public virtual void SetMarqueeRepeatWait(int iWait)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (iWait < m_iMinMarqueeWait)
				{
					m_iMarqueeRepeatWait = m_iMinMarqueeWait;
				}
				else
				{
					m_iMarqueeRepeatWait = iWait;
				}
				System.Threading.Monitor.Pulse(this);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// <p>Set the waiting time of the Marquee unit.</p>
		/// </summary>
		/// <param name="iWait">Waiting time of marquee unit</param>
		/// <since>1.11</since>		
		public virtual void SetMarqueeUnitWait(int iWait)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				// Clamped to the marquee minimum like the repeat delay, so a marquee step is never
				// faster than m_iMinMarqueeWait.
				if (iWait < m_iMinMarqueeWait)
				{
					m_iMarqueeUnitWait = m_iMinMarqueeWait;
				}
				else
				{
					m_iMarqueeUnitWait = iWait;
				}
				System.Threading.Monitor.Pulse(this);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// <p>Get the BaseDisplayTeletype lists</p>
		/// </summary>
		/// <returns>BaseDisplayTeletype lists</returns>
		/// <since>1.11</since>
		public virtual ArrayList GetTeletypeDataSet()
		{
			ArrayList obj;
			
			System.Threading.Monitor.Enter(this);
			try
			{
				// This returns the live list, not a copy. The worker changes it under this same
				// lock.
				obj = m_vTeletype;
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
			
			return obj;
		}
		
		/// <summary>
		/// <p>Delete the BaseDisplayTeletype object.</p>
		/// </summary>
		/// <since>1.11</since>
		public virtual void ClearTeletypeData()
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_vTeletype != null)
				{
					BaseDisplayTeletype objBaseDisplayTeletype = null;
					int i, iSaize = m_vTeletype.Count;
					for (i = 0; i < iSaize; i++)
					{
						// Every queued teletype, including the active one at index 0, gets
						// DeleteInstance here. The active one gets DeleteInstance again below.
						objBaseDisplayTeletype = (BaseDisplayTeletype)m_vTeletype[i];
						objBaseDisplayTeletype.DeleteInstance();
					}
					
					m_vTeletype.RemoveRange(0, m_vTeletype.Count);
					m_vTeletype = null;
				}
				
				if (m_objBaseDisplayTeletype != null)
				{
					m_objBaseDisplayTeletype.DeleteInstance();
					m_objBaseDisplayTeletype = null;
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// <p>Display the wait of the thread uses Marquee</p>
		/// </summary>
		/// <since>1.11</since>
		protected virtual void WaitProcess()
		{
			// Waits until the chosen delay has passed since m_lStartTime, the time of the last
			// output. The monitor is released while waiting, so setters and Pulse can cut a wait
			// short.
			long lWait, lInterval;
			
			System.Threading.Monitor.Enter(this);
			try
			{
				lWait = 0;
				lInterval = 0;
				
				do
				{
					// On stop or suspend, m_bReady stays false. The pending step is then not sent
					// by the next loop pass until something sets it true again.
					if (m_bStop || m_bSuspend)
					{
						m_bReady = false;
						return ;
					}
					
					// After a failed output, retry every 50 ms whatever the mode's delay is.
					if (m_bOutputError)
					{
						lWait = 50;
					}
					else
					{
						// When neither mode is active, lWait stays 0. The wait then ends at once.
						if (m_objBaseDisplayWindow.IsMarqueeMode())
						{
							if (m_bMarqueeRepeat)
							{
								lWait = m_iMarqueeRepeatWait;
							}
							else
							{
								lWait = m_iMarqueeUnitWait;
							}
						}
						else if (m_objBaseDisplayWindow.IsTeletypeMode())
						{
							lWait = m_iInterCharacterWait;
						}
					}
					
					// This is the time left, in ms, since the last output. DateTime ticks are 100
					// ns, so dividing by 10000 gives ms. Example: lWait 200, 50 ms elapsed gives
					// 150.
					lInterval = lWait - ((System.DateTime.Now.Ticks / 10000) - m_lStartTime);
					
					// If the waiting time ends.
					if (lInterval <= 0)
					{
						break;
					}
					
					// The clock can step backwards, so the wait is capped at the full delay.
					if (lInterval > lWait)
					{
						lInterval = lWait;
					}
					// Example: lWait 200 and 190 ms elapsed leaves 10, which is raised to 25. The
					// actual delay can run over by up to 25 ms.
					if (lInterval < 25)
					{
						lInterval = 25;
					}
					
					try
					{
						System.Threading.Monitor.Wait(this, (int)lInterval);
					}
					catch (System.Threading.ThreadInterruptedException)
					{
					}
				}
				while (((System.DateTime.Now.Ticks / 10000) - m_lStartTime) < lWait);
				
				// Display next data.
				m_bReady = true;
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// <p>Thread control to be used in the Marquee, Teletype.</p>
		/// </summary>
		/// <since>1.11</since>
		protected override void ThreadProcess()
		{
			// Running in loop.
			bool bMarqueeMode = false;
			bool bTeletypeMode = false;
			// Mode and objects are read under the lock. Output and waiting happen outside it, so
			// setters are not blocked during port I/O.
			while (!m_bStop && !m_bSuspend)
			{
				System.Threading.Monitor.Enter(this);
				try
				{
					bMarqueeMode = (m_objBaseDisplayWindow.IsMarqueeMode() && m_objBaseDisplayMarquee != null);
					bTeletypeMode = (m_objBaseDisplayWindow.IsTeletypeMode() && m_objBaseDisplayTeletype != null);
					if (!bMarqueeMode && !bTeletypeMode)
					{
						// When there is nothing to show, the thread marks itself suspended. A
						// later SetBaseDisplayMarquee or SetBaseDisplayTeletype resumes it.
						m_bSuspend = true;
						break;
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}

				if (bMarqueeMode)
				{
					ThreadMarqueeProcess();
				}
				else if (bTeletypeMode)
				{
					ThreadTeletypeProcess();
				}
				// Waiting process
				WaitProcess();
			}
		}
		
		/// <summary>
		/// <p>Thread control to marquee to use.</p>
		/// </summary>
		/// <since>1.11</since>
		protected virtual void ThreadMarqueeProcess()
		{
			// The field is copied to a local so a concurrent SetBaseDisplayMarquee(null) cannot
			// null it during this step.
			BaseDisplayMarquee objBaseDisplayMarquee = m_objBaseDisplayMarquee;
			
			if (!m_bReady || objBaseDisplayMarquee == null)
			{
				return ;
			}
			
			byte[] cData = null;
			
			// Get the output data.
			// ※ If IllegalParameterexception is thrown, ignore it.
			cData = objBaseDisplayMarquee.GetOutputCommand();
			
			try
			{
				m_bOutputError = false;
				
				// Output the data to display.
				// ※ If IllegalParameterexception is thrown, ignore it.
				
				int iAttribute = 0;
				int iNotification = 0;
				// The attribute is sent only on the first frame. Later frames use attribute 0 and
				// notification 0.
				if (m_bFirst)
				{
					iAttribute = objBaseDisplayMarquee.GetAttribute();
					if (iAttribute == -1)
					{
						// Output nothing
						iNotification = 32768;
					}
					else
					{
						// Output all
						iNotification = 3;
					}
				}
				// ID control
				m_objDisplayPortControl.OutputToDisplay(cData, m_iOutputID, iAttribute, iNotification);
				
				m_bFirst = false;
				
				// Delete character attribute
				objBaseDisplayMarquee.SetAttribute(-1);
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException)
			{
			}
			catch (jp.co.mivolix.upos.core.v1_11_0002.disp.io.DisplayIOException)
			{
				// Output error
				m_bOutputError = true;
				// On an I/O error the same data stays ready and is resent after the 50 ms error
				// wait, because m_bReady is not cleared.
				return ;
			}
			finally
			{
				// The timestamp is taken in finally, so the next wait is measured from this
				// attempt even when output failed.
				m_lStartTime = System.DateTime.Now.Ticks / 10000;
			}
			
			// After the last unit of a pass, the next wait uses the repeat delay instead of the
			// unit delay.
			m_bMarqueeRepeat = objBaseDisplayMarquee.IsEndFlag();
			
			// Create the next data.
			objBaseDisplayMarquee.CreateNextOutputData();
			
			// Wait
			m_bReady = false;
		}
		
		
		/// <summary>
		/// <p>
		/// Thread control to teletype to use.
		/// ※ Processing order is as follows:
		/// ※① Pre-processing: Attribute is set
		/// ※② Data output
		/// ※③ The character attribute is removed(original attribute)
		/// ※④ The character attribute is removed(control attribute)
		/// ※⑤ Create the next data
		/// </p>
		/// </summary>
		/// <since>1.11</since>
		protected virtual void ThreadTeletypeProcess()
		{
			// Process only if to have Output data or.
			// The field is copied to a local so a concurrent ClearTeletypeData cannot null it
			// during this step.
			BaseDisplayTeletype objTeletype = m_objBaseDisplayTeletype;
			if (!m_bReady || objTeletype == null)
			{
				return ;
			}
			
			byte[] cData = objTeletype.GetOutputCommand();
			
			int iAttribute, iNotification, iControl;
			try
			{
				m_bOutputError = false;
				
				// ※ default order : Original Attribute → control
				iAttribute = objTeletype.GetAttribute();
				
				iNotification = 0;
				
				// Control attribute bits: 1 marks graphics and 2 marks normal characters. If
				// neither bit is set, both are notified (3). Example: iControl 2 on a later
				// character gives notification 2.
				iControl = objTeletype.GetTeletypeAttribute();
				if (iControl != -1)
				{
					if (m_bFirst)
					{
						// The first character carries both the original and the control attribute
						// and notifies everything.
						iAttribute = iAttribute | iControl;
						// Output all
						iNotification = 3;
					}
					else
					{
						// Graphics
						if ((iControl & 1) != 0)
						{
							iNotification |= 1;
						}
						
						// Normal character
						if ((iControl & 2) != 0)
						{
							iNotification |= 2;
						}
						
						if ((iControl & 1) == 0 && (iControl & 2) == 0)
						{
							iNotification = 3;
						}
						
						iAttribute = iControl;
					}
				}
				
				// When no control attribute is present, notification 0 is replaced by 32768, the
				// same value marquee output uses for "output nothing".
				if (iNotification == 0)
				{
					// Output nothing
					iNotification = 32768;
				}
				// ID control
				m_objDisplayPortControl.OutputToDisplay(cData, m_iOutputID, iAttribute, iNotification);
				
				m_bFirst = false;
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException)
			{
			}
			catch (jp.co.mivolix.upos.core.v1_11_0002.disp.io.DisplayIOException)
			{
				// Output error
				m_bOutputError = true;
				return ;
			}
			finally
			{
				m_lStartTime = System.DateTime.Now.Ticks / 10000;
			}
			
			// Delete teletype attribute
			objTeletype.CompleteOutput();
			
			// If the end flag is set.
			BaseDisplayTeletype objDisp;
			// A finished teletype hands its displayed text to the next queued one, which restarts
			// with m_bFirst set. DeleteInstance runs after the lock is released.
			if (objTeletype.IsEndFlag())
			{
				objDisp = objTeletype;
				
				System.Threading.Monitor.Enter(this);
				try
				{
					// The teletype data was cleared (and possibly replaced) meanwhile.
					if (m_objBaseDisplayTeletype != objTeletype)
					{
						return ;
					}
					// Object deletion
					m_vTeletype.Remove(m_objBaseDisplayTeletype);
					
					if (m_vTeletype.Count != 0)
					{
						m_objBaseDisplayTeletype = (BaseDisplayTeletype) m_vTeletype[0];
						m_objBaseDisplayTeletype.SetTextDisplayData(objDisp.GetTextDisplayData());
						m_bFirst = true;
					}
					else
					{
						m_objBaseDisplayTeletype = null;
					}
					objTeletype = m_objBaseDisplayTeletype;
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
				objDisp.DeleteInstance();
				objDisp = null;
			}
			
			// Create the next data.
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_objBaseDisplayTeletype != null && m_objBaseDisplayTeletype == objTeletype)
				{
					// This is skipped when the queue emptied. The next loop then finds no teletype and
					// suspends.
					m_objBaseDisplayTeletype.CreateNextOutputData();
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
			
			// Wait
			m_bReady = false;
		}
	}
}
