using System.IO;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.win;

namespace jp.co.mivolix.upos.core.v1_14_0001m.disp.win
{
    /// <summary>
    /// TextMarquee is CAT class that performs the marquee processing.
    /// </summary>
    public class TextMarquee : BaseDisplayMarquee
    {
        #region Field

        /// <summary>
        /// Marquee types as passed to SetMarqueeType; any other value is rejected there.
        /// </summary>
        private const int               MARQUEE_TYPE_NONE = 0;                          // no marquee
        private const int               MARQUEE_TYPE_UP = 1;                            // move upwards
        private const int               MARQUEE_TYPE_DOWN = 2;                          // move downwards
        private const int               MARQUEE_TYPE_LEFT = 3;                          // move to the left
        private const int               MARQUEE_TYPE_RIGHT = 4;                         // move to the right
        private const int               MARQUEE_TYPE_INIT = 5;                          // initial state
        /// <summary>
        /// Marquee formats; SetMarqueeFormat accepts only these two.
        /// </summary>
        private const int               MARQUEE_FORMAT_WALK = 0;                        // walk format
        private const int               MARQUEE_FORMAT_PLACE = 1;                       // place format

		/// <summary>
		/// True while the count runs forward; UpdateMarqueeCount and DirectionChange switch it.
		/// </summary>
		protected volatile bool         m_bMarqueeDirection = true;                      // direction of the marquee
		protected volatile int          m_iAttribute = -1;                               // view attribute
        
		protected volatile int          m_iMarqueeFormat;                               // MarqueeFormat
        protected volatile int          m_iMarqueeType;                                 // MarqueType
        protected volatile int          m_iLastMarqueeType;                             // the MarqueType before it.
        protected volatile int          m_iMarqueeCount;                                // marquee count
        /// <summary>
        /// Logical rows for up/down and logical columns for left/right, set by SetMarqueeType; the
        /// count wraps when it reaches this value.
        /// </summary>
        protected volatile int          m_iMaxCount;

        protected TextDisplayData       m_objTextDisplayData;
        protected CapWindowStruct       m_objCapWindowStruct;
        protected byte[]                m_abyOutputCommand;

        #endregion

        #region Public method

        /// <summary>
        /// It creates text data that a marquee outputs next time.
        /// </summary>
        public virtual void CreateNextOutputData()
        {
            // All public members except GetAttribute lock on this instance, so count, direction
            // and format change together.
            lock (this)
            {
                if (m_iMarqueeType == MARQUEE_TYPE_NONE || m_iMarqueeType == MARQUEE_TYPE_INIT)
                {
                    return;             
                }

				// A count that has reached the logical size wraps to 0 before the frame is built,
				// so the marquee repeats endlessly; with m_iMaxCount 0 every call builds from
				// count 0.
				if (m_iMarqueeCount >= m_iMaxCount)
                {
                    m_iMarqueeCount = 0;
                }

                // With m_bMarqueeDirection false each type builds the opposite direction's frame,
                // which is how a reversed walk is drawn without changing m_iMarqueeType.
                switch(m_iMarqueeType)
                {
                    case MARQUEE_TYPE_UP:
						if (m_bMarqueeDirection)
						{
							CreateUpMarquee();
						}
						else
						{
							CreateDownMarquee();
						}
                        break;

                    case MARQUEE_TYPE_DOWN:
						if (m_bMarqueeDirection)
						{
							CreateDownMarquee();
						}
						else
						{
							CreateUpMarquee();
						}
                        break;
                    
                    case MARQUEE_TYPE_LEFT:
						if (m_bMarqueeDirection)
						{
							CreateLeftMarquee();
						}
						else
						{
							CreateRightMarquee();
						}
                        break;
                    
                    case MARQUEE_TYPE_RIGHT:
						if (m_bMarqueeDirection)
						{
							CreateRightMarquee();
						}
						else
						{
							CreateLeftMarquee();
						}
                        break;
                    default:
						break;
                }

                // Update marquee count.
                UpdateMarqueeCount();
            }
        }

        /// <summary>
        /// Sets the type of the marquee.
        /// </summary>
        /// <param name="iMarqueeType"> The type of the marquee</param>
        public virtual void SetMarqueeType(int iMarqueeType)
        {
            lock (this)
            {
                // When the same marquee type as the marquee type of this field is set, it is terminated.
                if (iMarqueeType == m_iMarqueeType)
                {
                    return;
                }

                // When the marquee turns to the opposite direction, the count is converted.
				bool       bChangeType = false;
                int     iViewSize = 0;

                // Only a switch between the two opposite directions of the same axis converts the
                // count; any other switch keeps the count as it is.
                switch(iMarqueeType)
                {
                    case MARQUEE_TYPE_INIT:                             // It is in the initial state.
                        // The initial state rewinds to count 0, forward, so the next start begins
                        // from the edge.
                        m_iMarqueeCount = 0;
						m_bMarqueeDirection = true;
						break;

                    case MARQUEE_TYPE_NONE:                             // It is in the stop state.
                        break;

                    case MARQUEE_TYPE_UP:                               // move upwards
                        m_iMaxCount = m_objCapWindowStruct.GetLogicalRows();                                    
                        if (m_iLastMarqueeType == MARQUEE_TYPE_DOWN)    
                        {
                            iViewSize = m_objCapWindowStruct.GetViewportRows();
                            bChangeType = true;
                        }
                        break;   

                    case MARQUEE_TYPE_DOWN:                             // move downwards
                        m_iMaxCount = m_objCapWindowStruct.GetLogicalRows();                                    
                        if (m_iLastMarqueeType == MARQUEE_TYPE_UP)    
                        {
                            iViewSize = m_objCapWindowStruct.GetViewportRows();
                            bChangeType = true;
                        }                
                        break;

                    case MARQUEE_TYPE_LEFT:                             // move to the left
                        m_iMaxCount = m_objCapWindowStruct.GetLogicalColumns();                                    
                        if (m_iLastMarqueeType == MARQUEE_TYPE_RIGHT)    
                        {
                            iViewSize = m_objCapWindowStruct.GetViewportColumns();
                            bChangeType = true;
                        }
                        break;

                    case MARQUEE_TYPE_RIGHT:                            // move to the right
                        m_iMaxCount = m_objCapWindowStruct.GetLogicalColumns();                                    
                        if (m_iLastMarqueeType == MARQUEE_TYPE_LEFT)    
                        {
                            iViewSize = m_objCapWindowStruct.GetViewportColumns();
                            bChangeType = true;
                        }
                        break;
                    
					default:
                        // Unknown types throw before any field changes.
                        throw new IllegalParameterException(1004, "iMarqueeType");
                }

                // The type is stored before DirectionChange so the frame built right after uses
                // the new direction.
                m_iMarqueeType = iMarqueeType;

                // The stop state is not recorded as the last type, so stopping and restarting in
                // the opposite direction still converts the count.
                if (iMarqueeType != MARQUEE_TYPE_NONE)
                {    
                    if (bChangeType)
                    {
                        DirectionChange(iViewSize);
                        // The frame is rebuilt at once so the reversed position is shown without
                        // waiting for the next tick; this also advances the count.
                        CreateNextOutputData();
                    }

                    m_iLastMarqueeType = iMarqueeType;
                }                                                                      
            }
        }

        /// <summary>
        /// It sets the marquee format.
        /// </summary>
        /// <param name="iFormat">Marquee format</param>
        public virtual void SetMarqueeFormat(int iFormat)
        {
            lock (this)
            {
                // When the same marquee format as the marquee format of this field is set, it is terminated.
                if (iFormat == m_iMarqueeFormat)
                {
                    return;
                }

				// The early return above lets a repeated value through even if it is not a valid
				// format.
				if (iFormat != MARQUEE_FORMAT_WALK &&
				    iFormat != MARQUEE_FORMAT_PLACE)
				{
					throw new IllegalParameterException(1004, "iFormat");
				}

                // FormatChange runs while the old format is still stored.
                FormatChange();
                m_iMarqueeFormat = iFormat;
            }
        }

        /// <summary>
        /// End flag of the marquee
        /// </summary>
        /// <returns>End flag </returns>
        public virtual bool IsEndFlag()
        {
            lock (this)
            {
				// True once the count reaches the logical size, i.e. one full pass is finished;
				// CreateNextOutputData then wraps it to 0.
				if (m_iMarqueeCount >= m_iMaxCount)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// It gets the buffer handling that it has in this class with the TextDisplayData type.
        /// </summary>
        /// <returns>TextDisplayData that this class has.</returns>
        public virtual TextDisplayData GetTextDisplayData()
        {
            lock (this)
            {
                return m_objTextDisplayData;
            }
        }

        /// <summary>
        /// It sets TextDisplayData that serves as a standard of the marquee.
        /// </summary>
        /// <param name="objTextDisplayData">TextDisplayData that serves as a standard of the marquee</param>
        public virtual void SetTextDisplayData(TextDisplayData objTextDisplayData)
        {
            lock (this)
            {
                m_objTextDisplayData = objTextDisplayData;
            }      
        }
        
        /// <summary>
        /// It gets output command.
        /// </summary>
        /// <returns>output command</returns>
        public virtual byte[] GetOutputCommand()
        {
            lock (this)
            {
                MemoryStream outputStream = new MemoryStream();

                DisplayWindowCommand objWindowCommand = new DisplayWindowCommand();

                byte[] resultCommand       = new byte[0];
                byte[] createWindowCommand = new byte[0];
                byte[] outputCommand       = new byte[0];
                byte[] deleteWindowCommand = new byte[0];

                try
                {
                    // The window is generated.
                    createWindowCommand = objWindowCommand.GetCreateTextWindowCommand(m_objCapWindowStruct);
                    outputStream.Write(createWindowCommand, 0, createWindowCommand.Length);
                    
                    // Text data for output 
                    outputCommand = m_abyOutputCommand;
                    // m_abyOutputCommand is only set by a Create*Marquee call, so
                    // CreateNextOutputData must have built a frame before this.
                    outputStream.Write(outputCommand, 0, outputCommand.Length);
                    
                    // The window is deleted.
                    deleteWindowCommand = objWindowCommand.GetDeleteTextWindowCommand(m_objCapWindowStruct);
                    outputStream.Write(deleteWindowCommand, 0, deleteWindowCommand.Length);                    
               
					resultCommand = outputStream.ToArray();

					outputStream.Close();
                }
                catch (IOException)
                {
                    // IOException does not occur. 
                }

                outputStream = null;
               
                return resultCommand;
            }            
        }

        /// <summary>
        /// It sets CapWindowStruct.
        /// </summary>
        /// <param name="objCapWindowStruct">CapWindowStruct</param>
        public virtual void SetCapWindowStruct(CapWindowStruct objCapWindowStruct)
        {
            lock (this)
            {
                m_objCapWindowStruct = objCapWindowStruct;
            }
        }

        /// <summary>
        /// It sets the inhibition setting of the display attribute.
        /// </summary>
        /// <param name="iAttribute">The inhibition setting of the display attribute</param>
        public virtual void SetAttribute(int iAttribute)
        {
            lock (this)
            {
                m_iAttribute = iAttribute;
            }
        }

        /// <summary>
        /// It acquires the inhibition setting of the display attribute.
        /// </summary>
        /// <returns>Acquired value</returns>
        public virtual int GetAttribute()
        {
            // Read without the lock; the field is volatile.
            return m_iAttribute;
        }

        #endregion

        #region Protected method

        /// <summary>
        /// It counts the marquee. By the direction of the marquee, the value of the field is renewed.
        /// </summary>
        protected virtual void UpdateMarqueeCount()
        {
            // The count increases in the forward direction and decreases in the backward direction.
            if (m_bMarqueeDirection)
            {
                m_iMarqueeCount++;
            }
            else
            {
                m_iMarqueeCount--;         
                // When the count passes the beginning, the direction becomes forward again.
                if (m_iMarqueeCount < 0)
                {
                    m_bMarqueeDirection = true;
                } 
            }                
        }

        /// <summary>
        /// It changes the direction of the marquee.
        /// </summary>
        /// <param name="iViewSize">The size of the viewport in the marquee direction</param>
        protected virtual void DirectionChange(int iViewSize)
        {
			// A backward marquee that is reversed again steps the count forward by two: here and
			// in UpdateMarqueeCount.
			if (!m_bMarqueeDirection)
            {
				// The marquee is moving backwards, so the direction is set forward again.
				m_bMarqueeDirection = true;
				m_iMarqueeCount++;
                UpdateMarqueeCount();
                return;
            }
            
            // At the beginning, nothing is changed.
            if (m_iMarqueeCount == 0)
            {
                return;
            }
            
            // While the text has not yet filled the viewport, the walk format walks back the same
            // way, and the place format restarts from 0.
            if (m_iMarqueeCount < iViewSize)
            {
                // When the count does not fill the viewport in the walk format, the direction is reversed.
				if (m_iMarqueeFormat == MARQUEE_FORMAT_WALK)
                {
					m_bMarqueeDirection = false;
                    // -1 here and -1 in UpdateMarqueeCount move the count back two steps.
                    m_iMarqueeCount--;
                    UpdateMarqueeCount();
                    return;
                }
                else
                {
                    // Otherwise the count is initialized in 0.
					m_bMarqueeDirection = true;                                                     
                    m_iMarqueeCount = 0;
                    return;
                }
            }

            // The count is converted into the count of the opposite direction.
            m_iMarqueeCount = m_iMaxCount - (m_iMarqueeCount - iViewSize + 1);
        }

        /// <summary>
        /// It changes MarqueeFormat..
        /// </summary>
        protected virtual void FormatChange()
        {
            int     iViewSize = 0;

            switch (m_iMarqueeType)
            {
                // It is above and below direction.
                case MARQUEE_TYPE_UP:
                    iViewSize = m_objCapWindowStruct.GetViewportRows();
                    break;

                // It is above and below direction.
                case MARQUEE_TYPE_DOWN:
                    iViewSize = m_objCapWindowStruct.GetViewportRows();
                    break;
                    
                // It is in the direction of left, right.
                case MARQUEE_TYPE_LEFT:
                    iViewSize = m_objCapWindowStruct.GetViewportColumns();
                    break;
                    
                // It is in the direction of left, right.
                case MARQUEE_TYPE_RIGHT:
                    iViewSize = m_objCapWindowStruct.GetViewportColumns();
                    break;
                default:
					break;
            }

            // A partly filled viewport is reset to 0, because walk and place draw it differently
            // while it fills.
            if (m_iMarqueeCount < iViewSize)
            {
                m_iMarqueeCount = 0;
            }
        }

        /// <summary>
        /// It creates it as a marquee of the direction of left.
        /// </summary>
        protected virtual void CreateLeftMarquee()
        {
            // First visible column: count minus viewport width plus 1. With viewport 4 and count 2
            // it is -1, and in the walk format the text enters from the edge.
            int     beginColumn = m_iMarqueeCount - (m_objCapWindowStruct.GetViewportColumns() - 1);
            int     oldViewColumn = m_objTextDisplayData.GetViewColumn();

            // It is the place format.
            if (m_iMarqueeFormat == MARQUEE_FORMAT_PLACE)
            {
                // When the initial column is negative, it starts from column 0.
                if (beginColumn < 0)
                {
                    beginColumn = 0;
                }
            }
            
            // the initial value of a line, final
            m_objTextDisplayData.SetViewColumn(beginColumn);
            int     iBeginRow = 0;
            int     iViewSize = m_iMarqueeCount;
            // Once the count is at least the viewport width, the range starts at count - (width -
            // 1). With width 4 and count 6 it covers columns 3 to 6.
            if (m_iMarqueeCount > (m_objCapWindowStruct.GetViewportColumns() - 1))
            {
                iBeginRow = m_iMarqueeCount - (m_objCapWindowStruct.GetViewportColumns() - 1);
            }

            try
            {
                m_abyOutputCommand = m_objTextDisplayData.GetOutputCommand(0, iBeginRow, 
					m_objCapWindowStruct.GetLogicalRows() - 1, iViewSize, IsRefreshCommand());
            }
            catch (IllegalParameterException)
            {
                // The values are set correctly, so the exception does not occur.
            }
            
            // recovery of ViewColumn 
            m_objTextDisplayData.SetViewColumn(oldViewColumn);            
        }

        /// <summary>
        /// It creates it as a marquee of the direction of right.
        /// </summary>
        protected virtual void CreateRightMarquee()
        {            
            // Right movement counts from the last logical column. Example: 20 columns, count 3
            // gives start 16.
            int     beginColumn = m_objCapWindowStruct.GetLogicalColumns() - 1 - m_iMarqueeCount;
            int     oldViewColumn = m_objTextDisplayData.GetViewColumn();

            // It is the place format.
            if (m_iMarqueeFormat == MARQUEE_FORMAT_PLACE &&
                    m_iMarqueeCount < m_objCapWindowStruct.GetViewportColumns() - 1)
            {
                beginColumn = m_objCapWindowStruct.GetLogicalColumns() - m_objCapWindowStruct.GetViewportColumns();
            }

            // the initial value of a line, final
            m_objTextDisplayData.SetViewColumn(beginColumn);
            int     iBeginRow = m_objCapWindowStruct.GetLogicalColumns() - 1 - m_iMarqueeCount;
            int     iEndRow = m_objCapWindowStruct.GetLogicalColumns() - 1;
            if (m_iMarqueeCount > (m_objCapWindowStruct.GetViewportColumns() - 1))
            {
                iEndRow = iBeginRow + (m_objCapWindowStruct.GetViewportColumns() - 1);
            }
         
            try
            {
                m_abyOutputCommand = m_objTextDisplayData.GetOutputCommand(0, iBeginRow,
					m_objCapWindowStruct.GetLogicalRows() - 1, iEndRow, IsRefreshCommand());
            }
            catch (IllegalParameterException)
            {
                // The values are set correctly, so the exception does not occur.
            }
           
            // recovery of ViewColumn 
            m_objTextDisplayData.SetViewColumn(oldViewColumn);  
        }

        /// <summary>
        /// It creates it as a marquee of the direction of up.
        /// </summary>
        protected virtual void CreateUpMarquee()
        {            
            int     beginRow = m_iMarqueeCount - (m_objCapWindowStruct.GetViewportRows() - 1);
            int     oldViewRow = m_objTextDisplayData.GetViewRow();          

            // It is the place format.
            if (m_iMarqueeFormat == MARQUEE_FORMAT_PLACE)
            {
                // When the initial row is negative, it starts from row 0.
                if (beginRow < 0)
                {
                    beginRow = 0;
                }
            }

            // the initial value of a line, final
            m_objTextDisplayData.SetViewRow(beginRow);  
            int     iBeginRow = 0;
            int     iViewSize = m_iMarqueeCount;
            // The same range logic as CreateLeftMarquee, applied to rows.
            if (m_iMarqueeCount > (m_objCapWindowStruct.GetViewportRows() - 1))
            {
                iBeginRow = m_iMarqueeCount - (m_objCapWindowStruct.GetViewportRows() - 1);
            }

            try
            {
                m_abyOutputCommand = m_objTextDisplayData.GetOutputCommand(iBeginRow, 0, 
					iViewSize, m_objCapWindowStruct.GetLogicalColumns() - 1, IsRefreshCommand());
            }
            catch (IllegalParameterException)
            {
                // The values are set correctly, so the exception does not occur.
            }
           
            // recovery of ViewRow 
            m_objTextDisplayData.SetViewRow(oldViewRow);
        }

        /// <summary>
        /// It creates it as a marquee of the direction of down.
        /// </summary>
        protected virtual void CreateDownMarquee()
        {                   
            // Down movement counts from the last logical row.
            int     beginRow = m_objCapWindowStruct.GetLogicalRows() - 1 - m_iMarqueeCount;
            int     oldViewRow = m_objTextDisplayData.GetViewRow();         
  
            // It is the place format.
            if (m_iMarqueeFormat == MARQUEE_FORMAT_PLACE &&
                    m_iMarqueeCount < m_objCapWindowStruct.GetViewportRows() - 1)
            {
                beginRow = m_objCapWindowStruct.GetLogicalRows() - m_objCapWindowStruct.GetViewportRows();
            }
     
            // the initial value of a line, final
            m_objTextDisplayData.SetViewRow(beginRow);    
            int     iBeginRow = m_objCapWindowStruct.GetLogicalRows() - 1 - m_iMarqueeCount;
            int     iEndRow = m_objCapWindowStruct.GetLogicalRows() - 1;
            if (m_iMarqueeCount > (m_objCapWindowStruct.GetViewportRows() - 1))
            {
                iEndRow = iBeginRow + (m_objCapWindowStruct.GetViewportRows() - 1);
            }
         
            try
            {
                m_abyOutputCommand = m_objTextDisplayData.GetOutputCommand(iBeginRow, 0, 
					iEndRow, m_objCapWindowStruct.GetLogicalColumns() - 1, IsRefreshCommand());
            }
            catch (IllegalParameterException)
            {
                // The values are set correctly, so the exception does not occur.
            }
            // recovery of ViewRow
            m_objTextDisplayData.SetViewRow(oldViewRow);       
        }

        /// <summary>
        /// It returns the necessity of the screen updating command that it should made from now on.
        /// </summary>
        /// <returns>The necessity of the screen updating command</returns>
        protected virtual bool IsRefreshCommand()
        {
            bool    bRefreshCommand = false;
            
            // When the count is 0 in the forward direction, the screen is refreshed.
            if (m_iMarqueeCount == 0 &&
                m_bMarqueeDirection)
            {
                bRefreshCommand = true;
            }

            return bRefreshCommand;
        }
        #endregion
        
        #region OPOS method (for AutoFlash processing)
        
        /// <summary>
        /// It creates command for a screen updating.
        /// </summary>
        /// <remarks> -- For this, marquee should not be implemented during autoflash. Marquee processrefresh screens during autoflash cases overlay display, and thus cannot be performed. 
        /// <para>(Marquee performed after autoflash end.) </para>
        /// <para>-- In consideration of overlay display of autoflash, the marquee device at the time of autoflash returns command for two next portions of included device over the last blank when a screen is updated.</para>
        /// </remarks>
        public virtual void CreateRefreshCommand()
        {
            // count, creating command
            if (m_bMarqueeDirection)
            {
                // Moves back two steps so that, after autoflash, the frame drawn before the last
                // blank is drawn again.
                m_iMarqueeCount -= 2;
                // -2, -1
                if (m_iMarqueeCount < 0)
                {
                    // The count passed the beginning, so the direction is reversed.
                    m_bMarqueeDirection = false;
                    // A negative count wraps from the far end with the direction reversed.
                    // Example: max 20, count -1 gives 21.
                    m_iMarqueeCount = m_iMaxCount - m_iMarqueeCount;
                }
            }
            else
            {
                m_iMarqueeCount += 2;
                if (m_iMarqueeCount >= m_iMaxCount)
                {
                    m_bMarqueeDirection = true;
                    // Past the end, the count wraps forward. Example: max 20, count 21 gives 1.
                    m_iMarqueeCount -= m_iMaxCount;
                }
            }


            // The old area is reset so that the whole command is created again.
            m_objTextDisplayData.ResetOldArea();
            CreateNextOutputData();
        }
        #endregion

    }
}
