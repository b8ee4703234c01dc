using System;
using System.Collections;
using System.IO;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core;
using jp.co.mivolix.upos.core.v1_14_0001m;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.win;

namespace jp.co.mivolix.upos.core.v1_14_0001m.disp.win
{
    /// <summary>
    /// TextTeletype is CAT class that performs teletype processing.
    /// </summary>
    public class TextTeletype : BaseDisplayTeletype
    {
        #region Field

        protected TextDisplayData       m_objTextData;
        protected CapWindowStruct       m_objCapWindowStruct;
        /// <summary>
        /// Characters still to be typed; a multibyte character takes several entries, and only its
        /// last one is output.
        /// </summary>
        protected ArrayList             m_vTeletypeData;     // text data in the teletype

        protected int                   m_iCurrentRowPosition;          // now, row in output position
        protected int                   m_iCurrentColumnPosition;       // now, column in output position
        protected int                   m_iCursorRow;                   // row where cursor is located
        protected int                   m_iCursorColumn;                // column where cursor is located
        protected int                   m_iLineSpacing;                 // is Character Height.
        protected int                   m_iScrollCursorRow;
        protected int                   m_iScrollCursorColumn;

        protected ArrayList             m_vCurrentOutputData;           // this is data for output at present. 
        protected byte[]                m_abyOutputCommand;             // output command

        /// <summary>
        /// Characters below the erase line that must be retyped after the scrollup; non-null and
        /// non-empty only while a scroll is pending.
        /// </summary>
        protected ArrayList             m_vScrollupData;                // It is data at the time of scrollup processing.
        protected volatile int          m_iAttribute = -1;
        protected volatile int          m_iTeletypeAttribute = -1;

        protected bool                  m_bEndFlag = false;             // end flag
        protected bool                  m_bScrollupOutput = false;
        protected TeletypeNotifyEvent   m_objEvent;
        protected TeletypeNotifyEvent   m_objScrollEvent = null;             // getting event information of scroll
        /// <summary>
        /// Holds the original positions of the scrollup characters, kept in step with
        /// m_vScrollupData.
        /// </summary>
        protected TeletypePositionInfo  m_objPositionInfo = new TeletypePositionInfo();            //position information (for scroll)
        protected CharacterDataStruct   m_objPrevCharacter;             // last character information

        #endregion

        #region Public method

        public event TeletypeNotifyHandler TeletypeNotifyEvent;

        /// <summary>
        /// It creates teletype output data.
        /// </summary>
        public virtual void CreateNextOutputData()
        {
            lock (this)
            {
                m_abyOutputCommand = new byte[0];

                // Once a scrollup is pending, the next calls retype the saved lower rows before
                // going on with normal text.
                if (m_bScrollupOutput)
                {
                    CreateScrollNextOutputData();
                }
                else
                {
                    CreateNormalNextOutputData();
                }
            }
        }

        /// <summary>
        /// It creates the output data remaining in the lump 
        /// </summary>
        /// <remarks>Please set for the command of the scrollup processing at the end if that exists. 
        /// </remarks>
        public virtual byte[] CreateAllOutputData()
        {
            lock (this)
            {
                MemoryStream outputStream = new MemoryStream();

                // event class
                TeletypeNotifyEvent objEventData = null;

                // The output built by the last step goes first, then the pending scroll data, then
                // the rest of the text, so the order on screen follows typing order.
                if (m_abyOutputCommand != null && m_abyOutputCommand.Length != 0)
                {
                    try
                    {
                        // setting of the output command of present
                        byte[] tmp = m_abyOutputCommand;
                        outputStream.Write(tmp, 0, tmp.Length);
                    }
                    catch (IOException)
                    {
                        // IOException does not occur.
                    }
                    // A notify event is sent for each part, so listeners see the same order as the
                    // device.
                    this.FireTeletypeNotifyEvent(m_objEvent, this);
                }

                if (m_vScrollupData != null && m_vScrollupData.Count != 0)
                {
                    m_iCurrentRowPosition = m_iScrollCursorRow;
                    m_iCurrentColumnPosition = m_iScrollCursorColumn;
                    objEventData = new TeletypeNotifyEvent(this, m_iCurrentRowPosition, 
                                      m_iCurrentColumnPosition, m_vScrollupData);
                    try
                    {
                        // creating of the output command for scrollup
                        byte[] tmp = CreateOutputCommand(m_vScrollupData, false);
                        outputStream.Write(tmp, 0, tmp.Length);
                    }
                    catch (IOException)
                    {
                        // IOException does not occur.
                    }
                    FireTeletypeNotifyEvent(objEventData, this);
                }

                m_iCurrentRowPosition = m_iCursorRow;
                m_iCurrentColumnPosition = m_iCursorColumn;
                objEventData = new TeletypeNotifyEvent(this, m_iCurrentRowPosition, 
                                      m_iCurrentColumnPosition, m_vTeletypeData);

                try
                {
                    // creating of the output command for teletype
                    byte[] tmp = CreateOutputCommand(m_vTeletypeData, false);
                    outputStream.Write(tmp, 0, tmp.Length);
                }
                catch (IOException)
                {
                    // IOException does not occur.
                }

                FireTeletypeNotifyEvent(objEventData, this);

                byte[]  outputCommand = outputStream.ToArray();
                try
                {
                    outputStream.Close();
                }
                catch (IOException)
                {
                    // IOException does not occur.
                }
                outputStream = null;
                
                return outputCommand;
            }
        }

        /// <summary>
        /// It gets the buffer handling that it has in this class with the TextDisplayData type.
        /// </summary>
        /// <returns>It returns copy of TextDisplayData which this class had. </returns>
        public virtual TextDisplayData GetTextDisplayData()
        {
            lock (this)
            {
                // A copy is returned, so the caller cannot change this instance's buffer.
                return (TextDisplayData) m_objTextData.Clone();
            }
        }

        /// <summary>
        /// TeletypeData acquisition method 
        /// </summary>
        /// <returns>TeletypeData</returns>
        public virtual ArrayList GetTeletypeData()
        {
            lock (this)
            {
                // The live list is returned; the teletype removes characters from it as it types.
                return m_vTeletypeData;
            }
        }

        /// <summary>
        /// End flag of the teletype
        /// </summary>
        /// <returns>End flag of the teletype</returns>
        public virtual bool IsEndFlag()
        {
            lock (this)
            {
                return m_bEndFlag;
            }
        }

        /// <summary>
        /// This method complete Output method.
        /// </summary>
        /// <remarks>The command of the last output can be outputted by calling this method. </remarks>
        public virtual void CompleteOutput()
        {
            lock (this)
            {
                m_abyOutputCommand = new byte[0];

                if (m_objEvent != null)
                {
                    this.FireTeletypeNotifyEvent(m_objEvent, this);

                    // The scroll event is sent only after the last character event, and only once;
                    // then it is cleared.
                    if (m_objScrollEvent != null)
                    {
                        this.FireTeletypeNotifyEvent(m_objScrollEvent, this);
                        m_objScrollEvent = null;
                    }
                }
            }
        }

        /// <summary>
        /// It sets TextData.
        /// </summary>
        /// <remarks> The field that this class possessed is overwritten when TextData is had. 
        /// </remarks>
        /// <param name="objTextDisplayData">Object of the TextDisplayData class</param>
        public virtual void SetTextDisplayData(TextDisplayData objTextDisplayData)
        {
            lock (this)
            {
                // The old buffer is finalized before it is replaced, so this instance owns the
                // buffer it holds.
                if (m_objTextData != null)
                {
                    m_objTextData.FinalizeTextDisplayData();
                }
                m_objTextData = objTextDisplayData;
            }            
        }

        /// <summary>
        /// It writes TeletypeData set from outside the this class to the field of this class.
        /// </summary>
        /// <param name="vTeletypeData">The table having the TextData object that it had in the teletype</param>
        public virtual void SetTeletypeData(ArrayList vTeletypeData)
        {
            lock (this)
            {
                m_vTeletypeData = vTeletypeData;
                // The line spacing comes from the first character only, so all characters are
                // assumed to share one height. An empty list keeps the old spacing.
                if (vTeletypeData.Count != 0)
                {
                    CharacterDataStruct     objTemp = null;
                    objTemp = (CharacterDataStruct)vTeletypeData[0];
                    m_iLineSpacing = objTemp.GetLineSpacing();                    
                }
            }
        }

        /// <summary>
        /// It sets CapWindowStruct.
        /// </summary>
        /// <param name="objCapWindowStruct">CapWindowStruct class</param>
        public virtual void SetCapWindowStruct(CapWindowStruct objCapWindowStruct)
        {
            lock (this)
            {
                m_objCapWindowStruct = objCapWindowStruct;
            }
        }

        /// <summary>
        /// It sets cursor position.
        /// </summary>
        /// <param name="iCursorRow">row where cursor is located</param>
        /// <param name="iCursorColumn">column where cursor is located</param>
        public virtual void SetCursorPosition(int iCursorRow, int iCursorColumn)
        {
            lock (this)
            {
                m_iCursorRow    = iCursorRow;
                m_iCursorColumn = iCursorColumn;
                // The current output position starts at the cursor.
                m_iCurrentRowPosition = iCursorRow;
                m_iCurrentColumnPosition = iCursorColumn;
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
            return m_iAttribute;
        }

        /// <summary>
        /// It acquires the display attribute of the execution time.
        /// </summary>
        /// <returns>Acquired value</returns>
        public virtual int GetTeletypeAttribute()
        {
            return m_iTeletypeAttribute;
        }

        /// <summary>
        /// It gets output command.
        /// </summary>
        /// <returns>Output command byte array</returns>
        public virtual byte[] GetOutputCommand()
        {
            lock (this)
            {
                MemoryStream outputStream = new MemoryStream();

                DisplayWindowCommand objWindowCommand = new DisplayWindowCommand();

                byte[] outputCommand = new byte[0];

                try
                {
                    // The window is generated.
                    outputCommand = objWindowCommand.GetCreateTextWindowCommand(m_objCapWindowStruct);
                    outputStream.Write(outputCommand, 0, outputCommand.Length);
                    
                    // Text data for output 
                    outputCommand = m_abyOutputCommand;
                    outputStream.Write(outputCommand, 0, outputCommand.Length);
                    
                    // The window is deleted.
                    outputCommand = objWindowCommand.GetDeleteTextWindowCommand(m_objCapWindowStruct);
                    outputStream.Write(outputCommand, 0, outputCommand.Length);                    
                }
                catch (IOException)
                {
                    // IOException does not occur. 
                }

                byte[] byTemp = outputStream.ToArray();
                
                try
                {
                    outputStream.Close();
                }
                catch (IOException)
                {
                    // IOException does not occur.
                }
                outputStream = null;

                return byTemp;
            }
        }

        /// <summary>
        /// It deletes the object of the class inheriting this class.
        /// </summary>
        public virtual void DeleteInstance()
        {
            lock (this)
            {
                // field vTeletypeData empty. 
                if (m_vTeletypeData != null)
                {
                    m_vTeletypeData.RemoveRange(0, m_vTeletypeData.Count);
                }

                if (m_vCurrentOutputData != null)
                {
                    m_vCurrentOutputData.RemoveRange(0, m_vCurrentOutputData.Count);
                }

                if (m_vScrollupData != null)
                {
                    m_vScrollupData.RemoveRange(0, m_vScrollupData.Count);
                }

                // TextDisplayData object remove. 
                if (m_objTextData != null)
                {
                    m_objTextData.FinalizeTextDisplayData();
                }
            }
        }
        #endregion

        #region Protected method
        /// <summary>
        /// It implements normal teletype processing.
        /// </summary>
        protected virtual void CreateNormalNextOutputData()
        {
            m_iCurrentRowPosition = m_iCursorRow;
            m_iCurrentColumnPosition = m_iCursorColumn;
            // GetNextOutputData moves the current output position, so the cursor is saved before
            // the call and updated after it.
            m_vCurrentOutputData = GetNextOutputData(m_vTeletypeData);
            m_objEvent = new TeletypeNotifyEvent(this, m_iCursorRow, m_iCursorColumn, m_vCurrentOutputData);
            m_iCursorRow = m_iCurrentRowPosition;
            m_iCursorColumn = m_iCurrentColumnPosition;
            // Ends when this step used up all the remaining characters; a pending scrollup below
            // clears the flag.
            m_bEndFlag = (m_vCurrentOutputData.Count == m_vTeletypeData.Count);

            // removing of data in the current output
            RemoveCurrentOutputData(m_vTeletypeData);
            
            // check scrollup data
            if (m_vScrollupData != null && m_vScrollupData.Count != 0)
            {
                m_bScrollupOutput = true;
                m_bEndFlag = false;
            }
        }

        /// <summary>
        /// It implements teletype processing of Scrollup. 
        /// </summary>
        protected virtual void CreateScrollNextOutputData()
        {
            m_iCurrentRowPosition = m_iScrollCursorRow;
            m_iCurrentColumnPosition = m_iScrollCursorColumn;
            int preRow = m_iCurrentRowPosition;
            int preColumn = m_iCurrentColumnPosition;
            // The event uses the saved position of the first scrollup character, not the scroll
            // cursor.
            m_vCurrentOutputData = GetNextOutputData(m_vScrollupData);
            if (m_objPositionInfo.GetPositionChange())
            {
                preColumn = m_objPositionInfo.GetNextColumn();
                preRow = m_objPositionInfo.GetNextRow();
                m_objPositionInfo.SetPositionChange(false);
            }
            m_objEvent = new TeletypeNotifyEvent (this, preRow, preColumn, m_vCurrentOutputData);

            m_iScrollCursorRow = m_iCurrentRowPosition;
            m_iScrollCursorColumn = m_iCurrentColumnPosition;

            // removing of data in the current output
            RemoveCurrentOutputData(m_vScrollupData);
            
            // is it output all?
            if (m_vScrollupData.Count == 0)
            {
                // Once all are typed, the scroll state is cleared and normal typing starts again.
                m_vScrollupData = null;
                m_bScrollupOutput = false;
                m_objPositionInfo.RemoveAllPosition();
            }                        
        }

        /// <summary>
        /// It generates data that outputted and should be output from TeletypeData the next time. 
        /// </summary>
        /// <param name="vOutputData">It outputs it from TeletypeData,
        /// It was the data that should be output the next time. </param>
        /// <returns>It outputted it from TeletypeData. It was the data that should be output the next time. </returns>
        protected virtual ArrayList GetNextOutputData(ArrayList vOutputData)
        {
            CharacterDataStruct objTemp = null;
            ByteArray           allOutputCommand = new ByteArray(new byte[0]);
            int                 iOldRowPosition = m_iCurrentRowPosition;
            int                 iOldColumnPosition = m_iCurrentColumnPosition;

            ArrayList   vCurrentOutputData = new ArrayList(10);     // present output data 
            ArrayList   vTempData = new ArrayList(10);              // temporary storage data

            int         iCount = vOutputData.Count;
            for(int i = 0; i < iCount; i++)
            {
                // acquisition of output data
                objTemp = (CharacterDataStruct) vOutputData[i];
                vTempData.Add(objTemp);
                vCurrentOutputData.Add(objTemp);

                // it is output data when // of MultiBytePosition which is in CharacterData corresponds to a charlength once.
                if (objTemp.GetCharLength() == objTemp.GetMultiBytePosition())
                {
                    // change of attribute setting
                    if (m_objPrevCharacter == null)
                    {
                        m_objPrevCharacter = new CharacterDataStruct();
                        ChangeAttributes(objTemp);

                        if (m_iTeletypeAttribute == -1)
                        {
                            m_iTeletypeAttribute = m_iAttribute;
                        }
                    }
                    else
                    {
                        ChangeAttributes(objTemp);
                    }

                    m_objPrevCharacter = (CharacterDataStruct) objTemp.Clone();
 
                    // It maintains position before a cord shift.
                    iOldRowPosition = m_iCurrentRowPosition;
                    iOldColumnPosition = m_iCurrentColumnPosition;

                    // While scrollup data are output, the output position is taken from the stored position information.
                    if (m_bScrollupOutput)
                    {
                        m_iCurrentRowPosition = m_objPositionInfo.GetNextRow();
                        m_iCurrentColumnPosition = m_objPositionInfo.GetNextColumn();
                        m_objPositionInfo.SetPositionChange(true);
                    }

                    // When byte array that the command string and data were made is maintained,
                    allOutputCommand.Append(CreateOutputCommand(vTempData, true)); 

                    // when byte array of the command sttring is not empty.
                    if (allOutputCommand != null && allOutputCommand.Length() > 0)
                    {
                        // It is output unless the character is a line feed that is not the last one.
                        if (objTemp.GetCharData() != 10 || (i + 1) == iCount)
                        {
                            // It maintains it as command for output.
                            m_abyOutputCommand = allOutputCommand.GetBytes();
                            allOutputCommand = new ByteArray(new byte[0]);

                            // You need to generate data for output at time scrollup.
                            if (CheckScrollup(iOldRowPosition, iOldColumnPosition, vTempData))
                            {
                                // It is removed from a teletype region.
                                InitializeScrollupData();
                            }

                            // It comes out of a loop in order to restrict command sttring.
                            break;
                        } 
                    }

                    // The output data sttring of the device corresponding to one character is cleared.
                    vTempData.RemoveRange(0, vTempData.Count);
                }
            }

            // The remainder data in a temporary storage sttring is cleared.
            vTempData.RemoveRange(0, vTempData.Count);
                    
            return vCurrentOutputData;
        }

        /// <summary>
        /// Because it checks change of attribute and changes, it maintains it at field at field 
        /// </summary>
        /// <param name="objTemp">CharactorDataStructure object</param>
        protected virtual void ChangeAttributes(CharacterDataStruct objTemp)
        {
            int     iAttribute = 0;
            bool    bAttribute = false;
            // -1 means no attribute change for this character.
            m_iTeletypeAttribute = -1;

            // When blink is supported, not inhibited (bit 0x00000001) and changed, the blink bit is set or cleared.
            if (m_objCapWindowStruct.GetCapBlinkAttribute() == 1 && ((m_iAttribute & 0x00000001) == 0) &&
                objTemp.GetBlinkAttribute() != m_objPrevCharacter.GetBlinkAttribute())
            {
                if (objTemp.GetBlinkAttribute())
                {
                    iAttribute |= 0x0001;
                }
                else
                {
                    iAttribute &= ~0x0001;
                }
                bAttribute = true;
            }

            // When reverse is supported, not inhibited (bit 0x00000002) and changed, the reverse bit is set or cleared.
            if (m_objCapWindowStruct.GetCapReverseAttribute() == 1 && ((m_iAttribute & 0x00000002) == 0) &&
                objTemp.GetReverseAttribute() != m_objPrevCharacter.GetReverseAttribute())
            {
                if (objTemp.GetReverseAttribute())
                {
                    iAttribute |= 0x0002;
                }
                else
                {
                    iAttribute &= ~0x0002;
                }
                bAttribute = true;
            }
            
            if (bAttribute)
            {
                m_iTeletypeAttribute = iAttribute;
            }
        }

        /// <summary>
        /// It removes data in buffer vOutputData data outputted now. 
        /// </summary>
        /// <param name="vOutputData">It removes generated data, the one step before. If the data in the present output.  
        /// </param>
        protected virtual void RemoveCurrentOutputData(ArrayList vOutputData)
        {
            if (vOutputData == null || m_vCurrentOutputData == null)        
            {
                return;
            }

            int     count = m_vCurrentOutputData.Count;
            
            // Removes from the front as many entries as were output, since output always takes the
            // leading entries.
            for (; count > 0; count--)
            {
                vOutputData.RemoveAt(0);
                if (m_bScrollupOutput)
                {
                    m_objPositionInfo.RemoveFirstPosition();
                }
            }

            m_vCurrentOutputData.RemoveRange(0, m_vCurrentOutputData.Count);
            m_vCurrentOutputData = null;
        }

        /// <summary>
        /// It creates the output command from the passed data 
        /// </summary>
        /// <param name="vData">Command which should be made</param>
        /// <param name="bTeletype">The handling at the time of teletype is distinguished.</param>
        /// <returns>outputted command data</returns>
        protected virtual byte[] CreateOutputCommand(ArrayList vData, bool bTeletype)
        {
            byte[] outputCommand = new byte[0];
            try
            {
                outputCommand = m_objTextData.CreateCommandAndData(m_iCurrentRowPosition, 
                                    m_iCurrentColumnPosition, vData, bTeletype);  
            }
            catch(IllegalParameterException)
            {
                // IllegalParameterException does not occur because data sets it correctly.
            }

            // The output position follows the cursor left by the buffer after the command is
            // built.
            m_iCurrentRowPosition = m_objTextData.GetCursorRow();
            m_iCurrentColumnPosition = m_objTextData.GetCursorColumn();

            return outputCommand;
        }

        /// <summary>
        /// It checks the necessity of the scrollup processing.
        /// </summary>
        /// <param name="iCursorRow">Line in now teletype output position</param>
        /// <param name="iCursorColumn">Column in now teletype output position</param>
        /// <param name="vData">Data which ones to be outputted</param>
        /// <returns>Necessity of the scrollup processing</returns>
        protected virtual bool CheckScrollup(int iCursorRow, int iCursorColumn, ArrayList vData)
        {
            // When the line number of the logical window and the line number of the viewport are equal, no scrollup is needed. 
            if (m_objCapWindowStruct.GetLogicalRows() == m_objCapWindowStruct.GetViewportRows())
            {
                return false;
            }

            int     iCount = vData.Count;

            // No scrollup is needed when the character height is 0. 
            if (m_iLineSpacing == 0)
            {
                return false;
            }

            int     iStartRow = m_objTextData.GetViewRow();
            
            // When the viewport reaches the ending line of the logical window, no scrollup is needed.
            if (m_objCapWindowStruct.GetViewportRows() + iStartRow == m_objCapWindowStruct.GetLogicalRows())
            {
                return false;
            }

            // When cursor row and character height added exceed // of row on the logical window
            if (iCursorRow + m_iLineSpacing >=  m_objCapWindowStruct.GetLogicalRows())
            {
                // When the cursor column is at the end of the logical window, the scrollup is needed.
                if (iCursorColumn == m_objCapWindowStruct.GetLogicalColumns())
                {
                    return true;
                }
                // The data are checked for a line feed or a character that does not fit in the viewport.
                CharacterDataStruct     objTemp;
                // The final column of the viewport is calculated.
                int iEndColumn = m_objCapWindowStruct.GetStartColumn() + m_objCapWindowStruct.GetViewportColumns();
                 for (int i = 0; i < iCount; i++)
                {
                    objTemp = (CharacterDataStruct)vData[i];
                    // Newline code is 0x0A==10.
                    if (objTemp.GetCharData() == 10 && objTemp.GetCharLength() == 1)
                    {
                        return true;
                    }                                        
                    if (!CheckDisplayCharacter(iCursorColumn, iEndColumn, objTemp))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// It removes in data of a field from the teletype region.
        /// </summary>
        /// <remarks> Data are researched, and the scrollup processing is done again. 
        /// </remarks> 
        protected virtual void InitializeScrollupData()
        {            
            int                 iStartRow = m_objTextData.GetViewRow();
            // The bottom m_iLineSpacing rows of the viewport are erased. Example: view row 0,
            // viewport 4, spacing 1 gives row 3.
            int                 iEraseRow = iStartRow + m_objCapWindowStruct.GetViewportRows() - m_iLineSpacing;
            int                 iStartColumn = m_objTextData.GetViewColumn();
            m_vScrollupData = new ArrayList(10);
            CharacterDataStruct[][]    objArray = null;
            
            // initialize TextDisplayData. 
            m_objPositionInfo.SetPositionChange(false);
            objArray = m_objTextData.GetCharacterDataStruct(false);
            
            // data output message queue
            ArrayList   vDeleteData = new ArrayList(10);
            bool        bTemp = false;
            CharacterDataStruct     objTempData = new CharacterDataStruct();
            int         iTempWidth = 0;
            int     iViewColumn = m_objCapWindowStruct.GetLogicalColumns();
            // part which scrolls. 
            for (int i = iEraseRow; i < (iStartRow + m_objCapWindowStruct.GetViewportRows()); i++)
            {
                for (int j = 0; j < iViewColumn; j++)
                {
                    // Data are cleared. 
                    if (objArray[i][j] != null)
                    {
                        // Entries up to and including the first visible character at or after the
                        // view column are only erased. Later ones are erased and saved to be
                        // retyped.
                        if (!(bTemp))
                        {
                            vDeleteData.Add(objArray[i][j]);
                            iTempWidth = GetDisplayCharacterWidth(objArray[i][j]);
                            if (iTempWidth != 0 && j >= iStartColumn)
                            {
                                bTemp = true;
                                // The scroll cursor is set just after that character.
                                m_iScrollCursorColumn = j + iTempWidth;
                            }
                        }
                        else
                        {
                            // A blank character is put in the erase list at each position that
                            // will be retyped.
                            vDeleteData.Add(objTempData);
                            m_vScrollupData.Add(objArray[i][j]);
                            m_objPositionInfo.SetPosition(i, j);
                        }
                    }
                }
            }
            // Collected data are remembered as data which remove.
            m_objScrollEvent = new TeletypeNotifyEvent(this, iEraseRow, 0, vDeleteData);
            m_iScrollCursorRow = iEraseRow;
        }

        /// <summary>
        /// It acquires width of character.
        /// </summary>
        /// <param name="objCharacter">character data</param>
        /// <returns>Width of character</returns>
        protected virtual int GetDisplayCharacterWidth(CharacterDataStruct objCharacter)
        {
            // A character that is not the final byte of a multibyte character has no width. 
            if (objCharacter.GetCharLength() != objCharacter.GetMultiBytePosition())
            {
                return 0;
            }
            
            return objCharacter.GetCharLength();
        }

        /// <summary>
        /// It checks whether display is possible when scroll is done.
        /// </summary>
        /// <remarks> This method is implemented again by inheritance class.
        /// </remarks>
        /// <param name="iStartColumn">column where cursor is located</param>
        /// <param name="iViewEndPosition">last column already displayed in viewport </param>
        /// <param name="objCharacterData">objCharacter character data to display</param>
        /// <returns></returns>
        protected virtual bool CheckDisplayCharacter(int iStartColumn, int iViewEndPosition, 
                                 CharacterDataStruct objCharacterData)
        {
            // Here every character fits; a subclass can change this.
            return true;
        }

        /// <summary>
        /// Teletype occur event
        /// </summary>
        /// <param name="objEventObject">Information which it turned to occurrence event.</param>
        /// <param name="objSource">Information which it turned to occurrence event.</param>
        protected virtual void FireTeletypeNotifyEvent(TeletypeNotifyEvent objEventObject, object objSource)
        {
            if (objEventObject != null)
            {
                TeletypeNotifyHandler objHandler = this.TeletypeNotifyEvent;
                if (objHandler != null)
                {
                    objHandler(objEventObject);
                }
            }          
        }

        #endregion
    }
}
