/*
 * Carries the details of one send operation as event arguments: a send process type, a flow
 * control type, a request ID, the size of the request data sent, and a sender object. The
 * constructor copies its arguments into private fields that nothing else in the class writes, so
 * each getter returns exactly the value passed in when the event was built. The getters are
 * virtual, so a subclass can report values other than the stored ones.
 */
using System;

namespace jp.co.mivolix.pos.comm.v2_0002
{
    //------------------------------------------------------------------------------------
    /// <summary>
    ///     ePOS-Print sending data event handler.<br />
    /// </summary>
    /// <include file="../jp.co.mivolix.pos.comm_doc/CommSendEvent.xml" path='/Comment[@name="CommSendEvent"]/member[@name=""]'/>
    //------------------------------------------------------------------------------------
    public class CommSendEvent: System.EventArgs
    {
    	//------------------------------------------------------------------------------------
    	// Constructor
    	//------------------------------------------------------------------------------------
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Send process type.
        /// </summary>
        //------------------------------------------------------------------------------------
        private int m_iType = 0;

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Flow control type.
        /// </summary>
        //------------------------------------------------------------------------------------
        private int m_iFlow = 0;

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Execution generate event request ID.
        /// </summary>
        //------------------------------------------------------------------------------------
        private int m_iID = 0;

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Request data size sent.
        /// </summary>
        //------------------------------------------------------------------------------------
        private int m_iSize = 0;

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Sender.
        /// </summary>
        //------------------------------------------------------------------------------------
        private object m_objSender = null;
        
        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/CommSendEvent.xml" path='/Comment[@name="constructor"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
        public CommSendEvent(int iType, int iFlow, int iID, int iSize, object objSender, object objSource)
        {
            // No argument is range-checked, so unknown or negative type codes are stored unchanged
            // and come back from GetType as given.
            m_iType = iType;
            // The flow control type is stored as passed; this class gives none of its values any
            // special meaning.
            m_iFlow = iFlow;
            // The request ID is kept as given, and duplicate IDs across separate events are not
            // detected here.
            m_iID = iID;
            // The size is held as a plain int, so zero or negative sizes pass through unchanged to
            // GetSize.
            m_iSize = iSize;
            // Only a reference is stored, so a null sender is accepted and GetSender then returns
            // null.
            m_objSender = objSender;
        }

        //------------------------------------------------------------------------------------
    	// Method name.
    	//------------------------------------------------------------------------------------
        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/CommSendEvent.xml" path='/Comment[@name="GetType"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
    	public virtual int GetType()
    	{
    		// This parameterless GetType hides object.GetType. The int type code is returned only
    		// when the call is made through a CommSendEvent reference; through an object or
    		// EventArgs reference the runtime System.Type is returned instead.
    		return m_iType;
    	}

        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/CommSendEvent.xml" path='/Comment[@name="GetFlow"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
    	public virtual int GetFlow()
    	{
    		return m_iFlow;
    	}

        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/CommSendEvent.xml" path='/Comment[@name="GetID"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
    	public virtual int GetID()
    	{
    		return m_iID;
    	}

        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/CommSendEvent.xml" path='/Comment[@name="GetSize"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
    	public virtual int GetSize()
    	{
    		return m_iSize;
    	}

        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/CommSendEvent.xml" path='/Comment[@name="GetSender"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
    	public virtual object GetSender()
    	{
    		// Returns the same reference the constructor received, not a copy, so changes made to
    		// the sender object are visible through it.
    		return m_objSender;
    	}
    }
}
