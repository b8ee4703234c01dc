// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/disp/win/TextWindow.cs): DMD500Service's device XML names the display's window classes.
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.core.v1_12_0002.disp.io;
using jp.co.mivolix.upos.core.v1_12_0002.disp;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.win;

namespace jp.co.mivolix.upos.core.v1_12_0002.disp.win
{
    public class TextWindow : BaseDisplayWindow
    {        
        protected CapWindowStruct m_objCapWindowStruct = null;        
        protected BaseDisplayMarquee m_objMarquee = null;        
        protected DisplayWindowProperties m_objDisplayWindowProperties = null;        
        protected CapEscapeSequenceStruct m_objCapEscapeSequence = null;        
        protected int m_iBackupCursorRow = 0;        
        protected int m_iBackupCursorColumn = 0;
        protected byte[] m_abyOutputCommand = null;        
        protected bool m_bSupportMultibyteCommand = false;        
        protected TextDisplayData m_objCurrentLogicalWindowData = null;        
        protected TextDisplayData m_objBackupLogicalWindowData = null;        
        protected AnalyzeTextData m_objAnalyze = null;        
        protected DisplayThread m_objThread = null;        
        protected bool m_bCapInternalVMarquee = false;        
        protected bool m_bCapInternalHMarquee = false;        
        protected CharacterDataStruct[] m_aobjSpaceLine = null;        
        protected ClassNameStruct m_objClassName = null;
        protected CharacterDataStruct m_objCharacterData = new CharacterDataStruct();
        protected int m_iAttribute = -1;
        protected CharacterDataStruct m_objNoChar = new CharacterDataStruct();
        protected int m_iDefaultCharacterCode = 0x7F;
        protected int m_iMultibyteCharWidth = 2;
        protected bool m_bUTF8State = false;

        #region interface

        public virtual void CreateWindow(CapWindowStruct objCapWindowStruct, jp.co.mivolix.uposcommon.util.XML.BaseXMLDeviceInfo objDeviceInfo, DisplayPortControl objDisplayPortControl)
        {
            if (objCapWindowStruct == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCode.E_BADARG, "objCapWindowStruct");
            }
            if (objDisplayPortControl == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCode.E_BADARG, "objDisplayPortControl");
            }
            // The capability structure is cloned, so later changes by the caller do not affect
            // this window.
            this.m_objCapWindowStruct = (CapWindowStruct)objCapWindowStruct.Clone();
            this.CreateWindowProperties();
            this.m_aobjSpaceLine = this.CreateSpaceLine();            
            this.m_objCurrentLogicalWindowData = this.CreateDisplayDataInstance(objCapWindowStruct);
            this.m_bCapInternalHMarquee = true;
            this.m_bCapInternalVMarquee = false;
            this.m_objCurrentLogicalWindowData.SetViewRow(0);
            this.m_objCurrentLogicalWindowData.SetViewColumn(0);
            this.m_objAnalyze = this.CreateAnalyzeInstance();
            try
            {
                // The analyzer works to the viewport width. Initialization errors are ignored and
                // creation goes on.
                this.m_objAnalyze.InitializeInstance(objCapWindowStruct.GetViewportColumns(), this.m_objCapEscapeSequence);
                this.m_objAnalyze.SetMultibyteCharWidth(this.m_iMultibyteCharWidth);
            }
            catch (DisplayWindowException e)
            {
            }
            catch(jp.co.mivolix.uposcommon.IllegalParameterException e)
            {
            }
            // A new window starts with no pending output.
            this.m_abyOutputCommand = new byte[0];
            this.m_objThread = this.CreateThreadInstance();
            this.m_objThread.SetBaseDisplayWindow(this);            
            this.m_objThread.SetDisplayPortControl(objDisplayPortControl);            
            this.m_objThread.SetOutputID(objCapWindowStruct.GetWindowNumber());            
            // The thread is started and then suspended straight away, so it idles until a marquee
            // or teletype is assigned.
            this.m_objThread.Start();
            this.SetDisplayThreadSuspend(true);
        }
        public virtual void DisplayTextAt(int iCursorRow, int iCursorColumn, string strData, int iAttribute, int iCharacterSet)
        {
            //   3.> If a marquee is in execution, DisplayWindowException is thrown (ResultCodeExtended.DISPWIN_ILLEGAL).

            if (this.IsMarqueeMode() == true)
            {
                throw new DisplayWindowException(ResultCodeExtended.DISPWIN_ILLEGAL, "Marquee is in execution.");
            }
            if (this.m_objDisplayWindowProperties.GetMarqueeType() != MarqueeType.INTERNAL_MODE)
            {
                this.m_objMarquee = null;
            }
            ArrayList aobjList = null;
            CharacterDataStruct objAttribute = this.GetNewAttribute(iCharacterSet);
            // An empty string only records the attribute and clears pending output. A null string
            // is still passed on to the analyzer.
            if (strData != null && 0 == strData.Length)
            {
                this.m_iAttribute = iAttribute;
                this.m_abyOutputCommand = new Byte[0];
                return;
            }
            //   5.If the character height is specified to be larger than the number of rows in the window, DisplayWindowException is thrown (ResultCodeExtended.DISPWIN_CHARACTERSET).
            if (this.m_objCharacterData.GetLineSpacing() > this.m_objCapWindowStruct.GetViewportRows())
            {
                throw new DisplayWindowException(ResultCodeExtended.DISPWIN_CHARACTERSET, "The width of the view port is too narrow to indicate the specified character.");
            }
            //  4.	The escape sequence must be analyzed in the AnaylzeData method of the AnalyzeTextData object.
            //      If DisplayWindowException is thrown, it is thrown to the upper layer.
            //      If IllegalParameterException is thrown, it is interrupted.
            try
            {
                // The template is cloned because GetNewAttribute returns the shared
                // m_objCharacterData itself.
                aobjList = this.m_objAnalyze.AnalyzeData(strData, iAttribute, (CharacterDataStruct)objAttribute.Clone());
            }
            catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
            {
            }
            catch (DisplayWindowException Ex)
            {
                throw Ex;
            }
            //   6.It is judged whether the AnalyzeTextData::DisplayData object of the return value of the AnalyzeText method must be indicated.
            //     Specifically, the GetDisplayData method of the AnalyzeTextData object should be called, and it should be judged whether the return value is null.
            bool bMustAllBlink = this.m_objAnalyze.GetMustAllBlink();
            bool bMustAllReverse = this.m_objAnalyze.GetMustAllReverse();
            if (aobjList == null)
            {
                // With nothing to draw, the attribute still takes the blink or reverse flags that
                // the escape sequences asked to apply to the whole window.
                this.m_iAttribute = iAttribute | GetAnalyzedAttribute(bMustAllBlink, bMustAllReverse);
                this.m_abyOutputCommand = new Byte[0];
                return;
            }
            TextDisplayData objCurrentData = GetCurrentDisplayData();
            this.m_abyOutputCommand = new Byte[0];
            if(this.IsTeletypeMode() == true)
            {
                this.m_iAttribute = iAttribute;                
                if(this.m_objAnalyze.GetDisplayBitmapFlag() == true)
                {
                    //   If a bitmap is requested in this operation mode, DisplayWindowException is thrown (ResultCodeExtended.DISPWIN_ESC).
                    throw new DisplayWindowException(ResultCodeExtended.DISPWIN_ESC, "The image by escape sequence cannot be indicated in this operation mode.");
                }
                //    If this property is true, DisplayData is created and it becomes a current window by calling CreateCommandAndData which is a TextDisplayData method.
                if (this.m_objDisplayWindowProperties.GetCursorUpdate() == true)
                {
                    // The cursor position is computed on a clone. The teletype thread applies the
                    // real change to the current data through NotifyTeletypeData, one character at
                    // a time.
                    lock (this.m_objCurrentLogicalWindowData)
                    {
                        objCurrentData = (TextDisplayData)this.m_objCurrentLogicalWindowData.Clone();
                    }
                    try
                    {
                        objCurrentData.CreateCommandAndData(iCursorRow, iCursorColumn, aobjList, false);                        
                    }
                    catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
                    {
                    }
                }
                //   If this operation mode is in operation, individual output is carried out at each character in the BaseDisplayTeletype thread.
                // ========================================================================================================================
                //   9. First, GetDisplayData must be called, and the byte array which becomes return value must be stored in m_abyOutputCommand.
                //   10.Besides, 1:10 teletype must be created with the value of the argument
                this.m_abyOutputCommand = new Byte[0];
                // Create BaseDisplayTeletype
                BaseDisplayTeletype objTeletype = this.CreateTeletypeInstance();
                // The teletype receives its own clone of the current data, so the thread never
                // works on the live window directly.
                objTeletype.SetCapWindowStruct(this.m_objCapWindowStruct);
                objTeletype.SetCursorPosition(iCursorRow, iCursorColumn);
                lock (this.m_objCurrentLogicalWindowData)
                {
                    objTeletype.SetTextDisplayData((TextDisplayData)this.m_objCurrentLogicalWindowData.Clone());
                }
                objTeletype.SetTeletypeData(aobjList);
                objTeletype.SetAttribute(iAttribute);
                // Each character the teletype emits calls back into NotifyTeletypeData, which
                // writes it into the current window data.
                objTeletype.TeletypeNotifyEvent += new TeletypeNotifyHandler(this.NotifyTeletypeData);
                // This flag tells NotifyTeletypeData which CreateCommandAndData variant to use for
                // callbacks from this teletype.
                this.m_bUTF8State = false;
                objTeletype.SetUTF8State(false);
                // Handing the teletype to the thread is the last step, after all of its state has
                // been set.
                this.m_objThread.SetBaseDisplayTeletype(objTeletype);
            }
            else
            {
                // In internal marquee mode objCurrentData is the marquee's copy, so the text is
                // written into the marquee's buffer.
                lock (objCurrentData)
                {
                    try
                    {
                        //    It sets the following in case of AnalyzeTextData::VETICAL_MARQUEE_INTERNAL and AnalyzeTextData::HORIZONTAL_MARQUEE_INTERNAL while TERMINAL_NONE mode.
                        this.m_abyOutputCommand = objCurrentData.CreateCommandAndData(iCursorRow, iCursorColumn, aobjList, false);                        
                    }
                    catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
                    {
                        // If the position or data is rejected, nothing is output, but the call
                        // continues and the attribute is still updated.
                        this.m_abyOutputCommand = new Byte[0];
                    }
                }
                if (this.m_objDisplayWindowProperties.GetMarqueeType() == MarqueeType.INTERNAL_MODE)
                {
                    // 11.It acquires and stores the byte array which becomes the return value in m_abyOutputCommand from the GetOutputCommand method of the BaseDisplayMarquee object.
                    //    The m_iAttribute must maintain the BaseDisplayMarquee object.
                    this.m_abyOutputCommand = new Byte[0];
                    // The attribute is kept in the marquee here, not in m_iAttribute.
                    // SetMarqueeType reads it back when the mode returns to static.
                    this.m_objMarquee.SetAttribute(iAttribute | GetAnalyzedAttribute(bMustAllBlink, bMustAllReverse));
                    this.m_objMarquee.SetUTF8State(false);
                }
                else
                {
                    this.m_iAttribute = iAttribute | GetAnalyzedAttribute(bMustAllBlink, bMustAllReverse);
                }
            }
            // 12.If the CursorUpdate property of the subordinate constituent is true when updating the cursor, the same row and column as the current window are set in the Row and the Column.
            if (this.m_objDisplayWindowProperties.GetCursorUpdate() == true)
            {
                // The cursor properties follow the data the text was written into. In teletype
                // mode that is the clone advanced above.
                this.m_objDisplayWindowProperties.SetCursorRow(objCurrentData.GetCursorRow());
                this.m_objDisplayWindowProperties.SetCursorColumn(objCurrentData.GetCursorColumn());
            }
        }
        public virtual void DisplayTextAt_UTF8(int iCursorRow, int iCursorColumn, string strData, int iAttribute, int iCharacterSet, int iLayoutMode, ArrayList vPriorityFontList)
        {

            //   3.> If a marquee is in execution, DisplayWindowException is thrown (ResultCodeExtended.DISPWIN_ILLEGAL).

            if (this.IsMarqueeMode() == true)
            {
                throw new DisplayWindowException(ResultCodeExtended.DISPWIN_ILLEGAL, "Marquee is in execution.");
            }
            if (this.m_objDisplayWindowProperties.GetMarqueeType() != MarqueeType.INTERNAL_MODE)
            {
                this.m_objMarquee = null;
            }
            ArrayList aobjList = null;
            CharacterDataStruct objAttribute = this.GetNewAttribute(iCharacterSet);
            if (strData != null && 0 == strData.Length)
            {
                this.m_iAttribute = iAttribute;
                this.m_abyOutputCommand = new Byte[0];
                return;
            }
            //  4.	The escape sequence must be analyzed in the AnaylzeData method of the AnalyzeTextData object.
            //      If DisplayWindowException is thrown, it is thrown to the upper layer.
            //      If IllegalParameterException is thrown, it is interrupted.
            try
            {
                aobjList = this.m_objAnalyze.AnalyzeData_UTF8(strData, iAttribute, (CharacterDataStruct)objAttribute.Clone(), iLayoutMode, vPriorityFontList);
            }
            catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
            {
            }
            catch (DisplayWindowException Ex)
            {
                throw Ex;
            }
            //   6.It is judged whether the AnalyzeTextData::DisplayData object of the return value of the AnalyzeText method must be indicated.
            //     Specifically, the GetDisplayData method of the AnalyzeTextData object should be called, and it should be judged whether the return value is null.
            bool bMustAllBlink = this.m_objAnalyze.GetMustAllBlink();
            bool bMustAllReverse = this.m_objAnalyze.GetMustAllReverse();
            if (aobjList == null)
            {
                this.m_iAttribute = iAttribute | GetAnalyzedAttribute(bMustAllBlink, bMustAllReverse);
                this.m_abyOutputCommand = new Byte[0];
                return;
            }
            TextDisplayData objCurrentData = GetCurrentDisplayData();
            this.m_abyOutputCommand = new Byte[0];
            if (this.IsTeletypeMode() == true)
            {
                this.m_iAttribute = iAttribute;
                if (this.m_objAnalyze.GetDisplayBitmapFlag() == true)
                {
                    //   If a bitmap is requested in this operation mode, DisplayWindowException is thrown (ResultCodeExtended.DISPWIN_ESC).
                    throw new DisplayWindowException(ResultCodeExtended.DISPWIN_ESC, "The image by escape sequence cannot be indicated in this operation mode.");
                }
                //    If this property is true, DisplayData is created and it becomes a current window by calling CreateCommandAndData which is a TextDisplayData method.
                if (this.m_objDisplayWindowProperties.GetCursorUpdate() == true)
                {
                    lock (this.m_objCurrentLogicalWindowData)
                    {
                        objCurrentData = (TextDisplayData)this.m_objCurrentLogicalWindowData.Clone();
                    }
                    try
                    {
                        // The UTF-8 path also passes the original string, so multibyte characters
                        // can be rebuilt from it.
                        objCurrentData.CreateCommandAndData_UTF8(iCursorRow, iCursorColumn, aobjList, false, strData);
                    }
                    catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
                    {
                    }
                }
                //   If this operation mode is in operation, individual output is carried out at each character in the BaseDisplayTeletype thread.
                // ========================================================================================================================
                //   9. First, GetDisplayData must be called, and the byte array which becomes return value must be stored in m_abyOutputCommand.
                //   10.Besides, 1:10 teletype must be created with the value of the argument
                this.m_abyOutputCommand = new Byte[0];
                // Create BaseDisplayTeletype
                BaseDisplayTeletype objTeletype = this.CreateTeletypeInstance();
                objTeletype.SetCapWindowStruct(this.m_objCapWindowStruct);
                objTeletype.SetCursorPosition(iCursorRow, iCursorColumn);
                lock (this.m_objCurrentLogicalWindowData)
                {
                    objTeletype.SetTextDisplayData((TextDisplayData)this.m_objCurrentLogicalWindowData.Clone());
                }
                objTeletype.SetTeletypeData(aobjList);
                objTeletype.SetAttribute(iAttribute);
                objTeletype.TeletypeNotifyEvent += new TeletypeNotifyHandler(this.NotifyTeletypeData);
                this.m_bUTF8State = true;
                objTeletype.SetUTF8State(true);
                // The teletype keeps the original string for the same reason. It passes the string
                // back through the notify event.
                objTeletype.SetOriginalData(strData);
                this.m_objThread.SetBaseDisplayTeletype(objTeletype);
            }
            else
            {
                lock (objCurrentData)
                {
                    try
                    {
                        //    It sets the following in case of AnalyzeTextData::VETICAL_MARQUEE_INTERNAL and AnalyzeTextData::HORIZONTAL_MARQUEE_INTERNAL while TERMINAL_NONE mode.
                        this.m_abyOutputCommand = objCurrentData.CreateCommandAndData_UTF8(iCursorRow, iCursorColumn, aobjList, false, strData);
                    }
                    catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
                    {
                        this.m_abyOutputCommand = new Byte[0];
                    }
                }
                if (this.m_objDisplayWindowProperties.GetMarqueeType() == MarqueeType.INTERNAL_MODE)
                {
                    // 11.It acquires and stores the byte array which becomes the return value in m_abyOutputCommand from the GetOutputCommand method of the BaseDisplayMarquee object.
                    //    The m_iAttribute must maintain the BaseDisplayMarquee object.
                    this.m_abyOutputCommand = new Byte[0];
                    this.m_objMarquee.SetAttribute(iAttribute | GetAnalyzedAttribute(bMustAllBlink, bMustAllReverse));
                    this.m_objMarquee.SetUTF8State(true);
                }
                else
                {
                    this.m_iAttribute = iAttribute | GetAnalyzedAttribute(bMustAllBlink, bMustAllReverse);
                }
            }
            // 12.If the CursorUpdate property of the subordinate constituent is true when updating the cursor, the same row and column as the current window are set in the Row and the Column.
            if (this.m_objDisplayWindowProperties.GetCursorUpdate() == true)
            {
                this.m_objDisplayWindowProperties.SetCursorRow(objCurrentData.GetCursorRow());
                this.m_objDisplayWindowProperties.SetCursorColumn(objCurrentData.GetCursorColumn());
            }
        }
        public virtual void DisplayBitmap(string strFilename, int iWidth, int iAlignmentX, int iAlignmentY)
        {
            //      This operation cannot be performed in the current window mode.
            throw new DisplayWindowException(23, "This operation cannot be performed in the current window mode.");
        }
        public virtual void ClearText()
        {
            if(this.IsMarqueeMode() == true)
            {
                throw new DisplayWindowException(ResultCodeExtended.DISPWIN_ILLEGAL, "Marquee is in execution.");                
            }
            //    If output is being carried out in teletype mode, the FinishTeletype method is called first.
            if (true == this.IsTeletypeMode())
            {
                // Pending teletype output is flushed before clearing. Its bytes are dropped,
                // because clearing replaces the window content.
                this.FinishTeletype(false);
            }
            // Clearing resets the view origin and the cursor to 0,0 as well as the characters.
            this.ClearData();
            if (this.m_objDisplayWindowProperties.GetMarqueeType() != MarqueeType.INTERNAL_MODE)
            {                
                this.m_objMarquee = null;
                this.CreateRefreshCommand();
            }
            else
            {
                this.m_abyOutputCommand = new Byte[0];
            }
        }
        public virtual void ClearText_UTF8()
        {
            if (this.IsMarqueeMode() == true)
            {
                throw new DisplayWindowException(ResultCodeExtended.DISPWIN_ILLEGAL, "Marquee is in execution.");
            }
            //    If output is being carried out in teletype mode, the FinishTeletype method is called first.
            if (true == this.IsTeletypeMode())
            {
                this.FinishTeletype(false);
            }
            this.ClearData();
            if (this.m_objDisplayWindowProperties.GetMarqueeType() != MarqueeType.INTERNAL_MODE)
            {
                this.m_objMarquee = null;
                this.CreateRefreshCommand_UTF8();
            }
            else
            {
                this.m_abyOutputCommand = new Byte[0];
            }
        }
        public virtual void ClearTeletypeData()
        {
            // This clears only the data queued in the thread. The current window data is not
            // affected.
            this.m_objThread.ClearTeletypeData();
        }
        // BackupAndUndo
        public virtual void SaveData()
        {
            // Only one backup is kept. A second SaveData replaces the first.
            this.m_iBackupCursorRow = this.m_objDisplayWindowProperties.GetCursorRow();
            this.m_iBackupCursorColumn = this.m_objDisplayWindowProperties.GetCursorColumn();
            lock (this.m_objCurrentLogicalWindowData)
            {
                if (this.m_objBackupLogicalWindowData != null)
                {
                    // The previous backup is finalized before it is replaced.
                    this.m_objBackupLogicalWindowData.FinalizeTextDisplayData();
                }
                // The backup is a clone, so later writes to the current data do not reach it.
                this.m_objBackupLogicalWindowData = (TextDisplayData)this.m_objCurrentLogicalWindowData.Clone();
            }
        }
        public virtual void UndoData()
        {
            this.m_objDisplayWindowProperties.SetCursorRow(this.m_iBackupCursorRow);            
            this.m_objDisplayWindowProperties.SetCursorColumn(this.m_iBackupCursorColumn);
            TextDisplayData objOldData = this.m_objCurrentLogicalWindowData;
            lock (objOldData)
            {
                // The backup is cloned, not moved, so UndoData can be called again and restores
                // the same state each time.
                this.m_objCurrentLogicalWindowData = (TextDisplayData)this.m_objBackupLogicalWindowData.Clone();
            }
            // The old data is finalized outside its lock, after no field refers to it any more.
            objOldData.FinalizeTextDisplayData();
            objOldData = null;
        }
        // Refresh
        public virtual void RefreshWindow()
        {
            // A refresh is refused while the display thread is running. The thread would be
            // writing output at the same time.
            if (this.m_objThread.IsSuspend() == false)
            {
                throw new DisplayWindowException(ResultCodeExtended.DISPWIN_OPERATIONMODE, "The operation mode of the window is illegal.");
            }
            if (true == this.IsMarqueeMode())
            {
                // For a running marquee the refresh shows the marquee's current frame and then
                // advances the marquee one step.
                this.m_objMarquee.CreateRefreshCommand();                
                this.m_abyOutputCommand = this.m_objMarquee.GetOutputCommand();
                this.m_objMarquee.CreateNextOutputData();
                return;
            }
            if (this.m_objDisplayWindowProperties.GetMarqueeType() != MarqueeType.INTERNAL_MODE)
            {
                this.m_objMarquee = null;
            }
            this.CreateRefreshCommand();                
        }
        public virtual void RefreshWindow_UTF8()
        {
            if (this.m_objThread.IsSuspend() == false)
            {
                throw new DisplayWindowException(ResultCodeExtended.DISPWIN_OPERATIONMODE, "The operation mode of the window is illegal.");
            }
            if (true == this.IsMarqueeMode())
            {
                this.m_objMarquee.CreateRefreshCommand();
                this.m_abyOutputCommand = this.m_objMarquee.GetOutputCommand();
                this.m_objMarquee.CreateNextOutputData();
                return;
            }
            if (this.m_objDisplayWindowProperties.GetMarqueeType() != MarqueeType.INTERNAL_MODE)
            {
                this.m_objMarquee = null;
            }
            this.CreateRefreshCommand_UTF8();
        }
        // Scroll
        public virtual void ScrollText(int iDirection, int iUnits)
        {
            if (IsMarqueeMode() == true)
            {
                throw new DisplayWindowException(ResultCodeExtended.DISPWIN_ILLEGAL, "Marquee is in execution.");
            }
            bool bIsVertical = false;
            bool bIsHorizontal = false;
            switch (iDirection)
            {
                case Direction.UP:
                    {
                        bIsVertical = true;
                        break;                        
                    }
                case Direction.DOWN:
                    {
                        bIsVertical = true;
                        break;                        
                    }
                case Direction.RIGHT:
                    {
                        bIsHorizontal = true;
                        break;
                    }
                case Direction.LEFT :
                    {
                        bIsHorizontal = true;
                        break;
                    }
                default:
                    throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCode.E_BADARG, "iDirection");
            }
            if (iUnits < 0)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCode.E_BADARG, "iUnits");
            }
            this.m_objMarquee = null;
            if(iUnits != 0)
            {
                if(true == bIsVertical)
                {
                    // When the logical window is no larger than the viewport, there is nothing to
                    // pan over. The stored characters are shifted instead, and vacated rows or
                    // columns are blanked.
                    if(this.m_objCapWindowStruct.GetLogicalRows() == this.m_objCapWindowStruct.GetViewportRows())
                    {
                        this.MoveVerticalWindowData(iDirection, iUnits);
                    }
                    else
                    {
                        this.MoveVerticalViewPosition(iDirection, iUnits);
                    }
                }
                else if(true == bIsHorizontal)
                {
                    if(this.m_objCapWindowStruct.GetLogicalColumns() == this.m_objCapWindowStruct.GetViewportColumns())
                    {
                        this.MoveHorizontalWindowData(iDirection, iUnits);
                    }
                    else
                    {
                        this.MoveHorizontalViewPosition(iDirection, iUnits);
                    }
                }
            }
            if (this.m_objDisplayWindowProperties.GetMarqueeType() != MarqueeType.INTERNAL_MODE)
            {
                this.CreateRefreshCommand();
            }
            else
            {
                this.m_abyOutputCommand = new Byte[0];
            }
        }
        public virtual void ScrollText_UTF8(int iDirection, int iUnits)
        {
            if (IsMarqueeMode() == true)
            {
                throw new DisplayWindowException(ResultCodeExtended.DISPWIN_ILLEGAL, "Marquee is in execution.");
            }
            bool bIsVertical = false;
            bool bIsHorizontal = false;
            switch (iDirection)
            {
                case Direction.UP:
                    {
                        bIsVertical = true;
                        break;
                    }
                case Direction.DOWN:
                    {
                        bIsVertical = true;
                        break;
                    }
                case Direction.RIGHT:
                    {
                        bIsHorizontal = true;
                        break;
                    }
                case Direction.LEFT:
                    {
                        bIsHorizontal = true;
                        break;
                    }
                default:
                    throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCode.E_BADARG, "iDirection");
            }
            if (iUnits < 0)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCode.E_BADARG, "iUnits");
            }
            this.m_objMarquee = null;
            if (iUnits != 0)
            {
                if (true == bIsVertical)
                {
                    if (this.m_objCapWindowStruct.GetLogicalRows() == this.m_objCapWindowStruct.GetViewportRows())
                    {
                        this.MoveVerticalWindowData(iDirection, iUnits);
                    }
                    else
                    {
                        this.MoveVerticalViewPosition(iDirection, iUnits);
                    }
                }
                else if (true == bIsHorizontal)
                {
                    if (this.m_objCapWindowStruct.GetLogicalColumns() == this.m_objCapWindowStruct.GetViewportColumns())
                    {
                        this.MoveHorizontalWindowData_UTF8(iDirection, iUnits);
                    }
                    else
                    {
                        this.MoveHorizontalViewPosition(iDirection, iUnits);
                    }
                }
            }
            if (this.m_objDisplayWindowProperties.GetMarqueeType() != MarqueeType.INTERNAL_MODE)
            {
                this.CreateRefreshCommand_UTF8();
            }
            else
            {
                this.m_abyOutputCommand = new Byte[0];
            }
        }
        // Creation and reference of output command
        public virtual byte[] GetOutputCommand()
        {
            return this.GetOutputCommand(true);
        }
        public virtual byte[] GetOutputCommand(bool bOldFunction)
        {
            // In base mode an empty pending command produces no bytes at all, not even the
            // window-create prefix.
            if (this.m_objCapWindowStruct.GetStandardMode() == JposConst.JPOS_SM_BASE)
            {
                if (this.m_abyOutputCommand == null || this.m_abyOutputCommand.Length == 0)
                {
                    return new Byte[0];
                }
            }
            MemoryStream objStream = new MemoryStream();
            DisplayWindowCommand objCommand = new DisplayWindowCommand();
            byte[] abyCommand = new byte[0];
            try
            {
                // Output always starts with the create-window command for this window, followed by
                // the pending data bytes.
                abyCommand = objCommand.GetCreateTextWindowCommand(this.m_objCapWindowStruct);
                objStream.Write(abyCommand, 0, abyCommand.Length);
                // Create data output command
                abyCommand = this.m_abyOutputCommand;
                objStream.Write(abyCommand, 0, abyCommand.Length);
                //The clear command is added by an execution definition of CapFunctionVersionCheck.
                if (false == bOldFunction 
                    && this.m_objCapWindowStruct.GetWindowNumber() != DisplayWindowCommand.WINDOW_ID_BASE)                
                {
                    //    def 2.> The previous window is annulled by this method before the output of base mode.
                    abyCommand = objCommand.GetDeleteTextWindowCommand(this.m_objCapWindowStruct);
                    objStream.Write(abyCommand, 0, abyCommand.Length);
                }                
            }
            catch (IOException Ex)
            {
            }
            // The buffer is taken before Close, because ToArray is read first and the stream is
            // then released.
            Byte[] abyData = objStream.ToArray();
            try
            {
                objStream.Close();
            }
            catch (IOException Ex)
            {
            }
            objStream = null;
            return abyData;            
        }
        public virtual byte[] GetCreateWindowCommand()
        {
            return new Byte[0];
        }
        // Reference of status
        public virtual int GetCursorCharacter()
        {
            jp.co.mivolix.upos.core.v1_12_0002.disp.win.CharacterDataStruct[][] objChars = null;
            TextDisplayData objCurrentData = this.GetCurrentDisplayData();
            int returnValue = this.m_iDefaultCharacterCode;
            int iCursorColumn = this.m_objDisplayWindowProperties.GetCursorColumn();
            int iCursorRow = this.m_objDisplayWindowProperties.GetCursorRow();
            // A cursor column equal to the column count, which SetCursorColumn permits, ends up
            // here. The default character code is returned instead of indexing past the array.
            if (iCursorColumn >= this.m_objDisplayWindowProperties.GetColumns() || iCursorRow >= this.m_objDisplayWindowProperties.GetRows())
            {
                //  Points outside the window are regarded as spaces.
                return returnValue;
            }
            // Get data
            lock (objCurrentData)
            {
                objChars = objCurrentData.GetCharacterDataStruct(false);
                if (objChars[iCursorRow][iCursorColumn] != null)
                {
                    // Only the low 8 bits of the stored character are returned, as 0 to 255.
                    returnValue = objChars[iCursorRow][iCursorColumn].GetCharData() & 0xFF;
                }
            }
            return returnValue;            
        }
        public virtual int[] GetCursorCharacter_UTF8()
        {
            jp.co.mivolix.upos.core.v1_12_0002.disp.win.CharacterDataStruct[][] objChars = null;
            TextDisplayData objCurrentData = this.GetCurrentDisplayData();
            // Positions outside the window and empty cells return the one-element default array.
            int[] returnValue = new int[] { this.m_iDefaultCharacterCode };
            int iCursorColumn = this.m_objDisplayWindowProperties.GetCursorColumn();
            int iCursorRow = this.m_objDisplayWindowProperties.GetCursorRow();
            if (iCursorColumn >= this.m_objDisplayWindowProperties.GetColumns() || iCursorRow >= this.m_objDisplayWindowProperties.GetRows())
            {
                //  Points outside the window are regarded as spaces.
                return returnValue;
            }
            // Get data
            lock (objCurrentData)
            {
                objChars = objCurrentData.GetCharacterDataStruct(false);
                if (objChars[iCursorRow][iCursorColumn] != null)
                {
                    jp.co.mivolix.upos.core.v1_12_0002.disp.win.CharacterDataStruct objCurrentChar = objChars[iCursorRow][iCursorColumn];
                    int iLength = objCurrentChar.GetInternalStringLength();
                    returnValue = new int[iLength];
                    // A cell with an internal string length of zero is the trailing half of a
                    // full-width character. Its code is read from the cell to the left, when that
                    // cell is marked full.
                    if (iLength == 0)
                    {
                        // Column 0 has no cell to the left. In that case the zero-length result
                        // stays as it is.
                        if ((iCursorColumn - 1 >= 0) && (objChars[iCursorRow][iCursorColumn - 1].GetIsFullChar()==true))
                        {
                            objCurrentChar = objChars[iCursorRow][iCursorColumn - 1];
                            iLength = objCurrentChar.GetInternalStringLength();
                            returnValue = new int[iLength];
                        }
                    }
                    for (int i = 0; i < iLength; i++)
                    {
                        // Each byte of the UTF-8 data is returned as a separate element, masked to
                        // 0 to 255.
                        returnValue[i] = objCurrentChar.GetCharData_UTF8()[i] & 0xFF;
                    }
                }
            }
            return returnValue;
        }
        public virtual bool IsMarqueeMode()
        {
            bool returnValue = false;
            int iMarqueeType = this.m_objDisplayWindowProperties.GetMarqueeType();
            // Every type except static and internal counts as a running marquee. That covers UP,
            // DOWN, LEFT and RIGHT.
            if (iMarqueeType == MarqueeType.STATIC_MODE || iMarqueeType == MarqueeType.INTERNAL_MODE)
            {
                returnValue = false;
            }
            else
            {
                returnValue = true;
            }
            return returnValue;
        }
        public virtual bool IsTeletypeMode()
        {
            bool returnValue = false;
            int iMarqueeType = this.m_objDisplayWindowProperties.GetMarqueeType();
            int iInterCharacterWait = this.m_objDisplayWindowProperties.GetInterCharacterWait();
            // Teletype output applies only in static mode with a positive wait. Example: a wait of
            // 0 means text is written in one step.
            if (iMarqueeType == MarqueeType.STATIC_MODE && iInterCharacterWait > 0)
            {
                returnValue = true;
            }
            return returnValue;
        }
        // Setting of window properties
        public virtual void SetCursorColumn(int iCursorColumn)
        {
            // The column check allows a value equal to the column count, one past the last cell.
            // The row check below rejects a value equal to the row count.
            if (iCursorColumn < 0 || this.m_objDisplayWindowProperties.GetColumns() < iCursorColumn)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCode.E_BADARG, "iCursorColumn");
            }
            this.m_objDisplayWindowProperties.SetCursorColumn(iCursorColumn);            
        }
        public virtual void SetCursorRow(int iCursorRow)
        {
            if (iCursorRow < 0 || this.m_objDisplayWindowProperties.GetRows() <= iCursorRow)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCode.E_BADARG, "iCursorRow");
            }
            this.m_objDisplayWindowProperties.SetCursorRow(iCursorRow);
        }
        public virtual void SetCursorType(int iCursorType)
        {
            bool bBitChecker = false;
            switch (iCursorType)
            {
                case CapCursorType.NONE:
                    {
                        bBitChecker = true;
                        break;
                    }
                case CapCursorType.BLOCK:
                case CapCursorType.HALFBLOCK:
                case CapCursorType.UNDERLINE:
                case CapCursorType.REVERSE:
                case CapCursorType.OTHER:
                    {
                        break;
                    }
                default:
                    throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCode.E_BADARG, "iCursorType");                    
            }
            if (bBitChecker == false)
            {
                // Of the recognised cursor types only NONE is stored. The others throw
                // DISPWIN_NODATA, and unknown values throw E_BADARG.
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCodeExtended.DISPWIN_NODATA, "iCursorType");
            }
            this.m_objDisplayWindowProperties.SetCursorType(iCursorType);
        }
        public virtual void SetCursorUpdate(bool bCursorUpdate)
        {
            this.m_objDisplayWindowProperties.SetCursorUpdate(bCursorUpdate);
        }
        public virtual void SetInterCharacterWait(int iInterCharacterWait)
        {
            if (iInterCharacterWait < 0)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCode.E_BADARG, "iInterCharacterWait");
            }
            // Finish teletype output if in output. (During the teletype period, 0 is specified.)
            if (true == this.IsTeletypeMode() && 0 == iInterCharacterWait)
            {
                this.m_abyOutputCommand = this.FinishTeletype(false);
            }
            this.m_objDisplayWindowProperties.SetInterCharacterWait(iInterCharacterWait);
            // Character-to-character waiting time is set.
            this.m_objThread.SetInterCharacterWait(iInterCharacterWait);
        }
        public virtual void SetMarqueeFormat(int iMarqueeFormat)
        {
            // Setting the current value returns before validation, so even an invalid value equal
            // to the current one never throws.
            if (iMarqueeFormat == this.m_objDisplayWindowProperties.GetMarqueeFormat())
            {
                return;
            }
            if (iMarqueeFormat != MarqueeFormat.WALK
               && iMarqueeFormat != MarqueeFormat.PLACE)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCode.E_BADARG, "iMarqueeFormat");
            }
            //  If you set to Place, the marquee stops at the marquee repetition cycle time.
            if (m_objMarquee != null)
            {
                this.m_objMarquee.SetMarqueeFormat(iMarqueeFormat);
            }
            this.m_objDisplayWindowProperties.SetMarqueeFormat(iMarqueeFormat);
        }
        public virtual void SetMarqueeType(int iMarqueeType)
        {
            // Setting the current type again does nothing. In particular it does not clear
            // m_abyOutputCommand.
            if (iMarqueeType == this.m_objDisplayWindowProperties.GetMarqueeType())
            {
                return;
            }
            bool bCreate = false;
            bool bUpdate = false;
            // Changing the type discards any pending output, unless a branch below builds a
            // refresh command.
            this.m_abyOutputCommand = new Byte[0];
            switch (iMarqueeType)
            {
                case MarqueeType.STATIC_MODE:
                    {                        
                        // Static mode suspends the thread only when no teletype output is pending.
                        // While teletype runs, the thread must keep emitting characters.
                        if (false == this.IsTeletypeMode())
                        {
                            this.SetDisplayThreadSuspend(true);
                        }
                        if (this.m_objDisplayWindowProperties.GetMarqueeType() == MarqueeType.INTERNAL_MODE)
                        {
                            // Leaving internal mode hands the text built up in the marquee's copy
                            // back to the window. The attribute also comes back from the marquee,
                            // because DisplayTextAt stored it there instead of in m_iAttribute.
                            this.m_objCurrentLogicalWindowData = (TextDisplayData)this.m_objMarquee.GetTextDisplayData().Clone();
                            this.m_iAttribute = this.m_objMarquee.GetAttribute();
                            this.CreateRefreshCommand();                            
                            this.m_objMarquee = null;
                        }                        
                        break;
                    }
                case MarqueeType.INTERNAL_MODE:
                    {
                        // Execution of teletype is finished.
                        this.SetDisplayThreadSuspend(true);
                        if (true == this.IsTeletypeMode())
                        {
                            this.FinishTeletype(true);
                        }
                        this.m_objMarquee = null;
                        bCreate = true;
                        break;
                    }
                case MarqueeType.UP:
                case MarqueeType.DOWN:
                    {
                        // m_bCapInternalVMarquee is fixed to false in CreateWindow, so UP and DOWN
                        // always throw DISPWIN_NODATA unless a subclass changes the flag.
                        if (this.m_bCapInternalVMarquee == false)
                        {
                            throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCodeExtended.DISPWIN_NODATA, "iMarqueeType");
                        }                        
                        bCreate = true;
                        bUpdate = true;
                        break;
                    }                
                case MarqueeType.LEFT:
                case MarqueeType.RIGHT:
                    {
                        // CreateWindow sets m_bCapInternalHMarquee to true, so LEFT and RIGHT are
                        // accepted.
                        if (this.m_bCapInternalHMarquee == false)
                        {
                            throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCodeExtended.DISPWIN_NODATA, "iMarqueeType");
                        }                        
                        bCreate = true;
                        bUpdate = true;
                        break;
                    }
                default:
                    throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCode.E_BADARG, "iMarqueeType");
            }
            // Teletype output must be flushed before a scrolling marquee starts. The marquee and
            // the teletype both drive the same display thread.
            if (true == bUpdate)
            {
                if (true == this.IsTeletypeMode())
                {
                    // Since marquee starts, the broadcast fonts of the INTERNAL attribute and the marquee mode are finished.                    
                    this.FinishTeletype(true);
                }
            }
            if (true == bCreate && this.m_objMarquee == null)
            {
                this.m_objMarquee = this.CreateMarqueeInstance();
                this.m_objMarquee.SetAttribute(this.m_iAttribute);
                this.m_objMarquee.SetCapWindowStruct(this.m_objCapWindowStruct);
                this.m_objMarquee.SetMarqueeFormat(this.m_objDisplayWindowProperties.GetMarqueeFormat());
                this.m_objMarquee.SetMarqueeType(iMarqueeType);
                if (true == bUpdate)
                {
                    // Scrolling marquees get the live current data object itself, not a copy. From
                    // here on the marquee and this window share one TextDisplayData.
                    this.m_objMarquee.SetTextDisplayData(this.m_objCurrentLogicalWindowData);
                    this.m_objMarquee.CreateNextOutputData();                        
                }
                else
                {
                    // Internal mode gets a clone. Text written while in internal mode changes only
                    // the marquee's copy until SetMarqueeType switches back to static mode.
                    this.m_objMarquee.SetTextDisplayData((TextDisplayData)this.m_objCurrentLogicalWindowData.Clone());
                }
            }
            else if (this.m_objMarquee != null)
            {
                this.m_objMarquee.SetMarqueeType(iMarqueeType);
                if (this.m_objDisplayWindowProperties.GetMarqueeType() == MarqueeType.INTERNAL_MODE
                    & true == bUpdate)
                {
                    // When changing from the internal marquee to a scrolling marquee, format and type are set again
                    // and CreateNextOutputData is called so that the marquee does not move backward.
                    this.m_objMarquee.SetMarqueeFormat(this.m_objDisplayWindowProperties.GetMarqueeFormat());
                    this.m_objMarquee.SetMarqueeType(iMarqueeType);
                    this.m_objMarquee.CreateNextOutputData();
                    // After the internal marquee advances one step, the window takes a copy of the
                    // marquee's data. This keeps the window's text in step with the point where
                    // the scroll begins.
                    this.m_objCurrentLogicalWindowData = (TextDisplayData)this.m_objMarquee.GetTextDisplayData().Clone();
                }
            }
            // MarqueeType is changed this time.
            this.m_objDisplayWindowProperties.SetMarqueeType(iMarqueeType);
            // Set marquee object to the display thread
            if (iMarqueeType == MarqueeType.INTERNAL_MODE)
            {
                // In internal mode the thread is given no marquee, so nothing animates. Every
                // other type, including static, passes the current marquee reference, which may be
                // null.
                this.m_objThread.SetBaseDisplayMarquee(null);
            }
            else
            {
                this.m_objThread.SetBaseDisplayMarquee(this.m_objMarquee);
            }
        }
        public virtual void SetMarqueeType_UTF8(int iMarqueeType)
        {
            if (iMarqueeType == this.m_objDisplayWindowProperties.GetMarqueeType())
            {
                return;
            }
            bool bCreate = false;
            bool bUpdate = false;
            this.m_abyOutputCommand = new Byte[0];
            switch (iMarqueeType)
            {
                case MarqueeType.STATIC_MODE:
                    {
                        if (false == this.IsTeletypeMode())
                        {
                            this.SetDisplayThreadSuspend(true);
                        }
                        if (this.m_objDisplayWindowProperties.GetMarqueeType() == MarqueeType.INTERNAL_MODE)
                        {
                            this.m_objCurrentLogicalWindowData = (TextDisplayData)this.m_objMarquee.GetTextDisplayData().Clone();
                            this.m_iAttribute = this.m_objMarquee.GetAttribute();
                            this.CreateRefreshCommand_UTF8();
                            this.m_objMarquee = null;
                        }
                        break;
                    }
                case MarqueeType.INTERNAL_MODE:
                    {
                        // Execution of teletype is finished.
                        this.SetDisplayThreadSuspend(true);
                        if (true == this.IsTeletypeMode())
                        {
                            this.FinishTeletype(true);
                        }
                        this.m_objMarquee = null;
                        bCreate = true;
                        break;
                    }
                case MarqueeType.UP:
                case MarqueeType.DOWN:
                    {
                        if (this.m_bCapInternalVMarquee == false)
                        {
                            throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCodeExtended.DISPWIN_NODATA, "iMarqueeType");
                        }
                        bCreate = true;
                        bUpdate = true;
                        break;
                    }
                case MarqueeType.LEFT:
                case MarqueeType.RIGHT:
                    {
                        if (this.m_bCapInternalHMarquee == false)
                        {
                            throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCodeExtended.DISPWIN_NODATA, "iMarqueeType");
                        }
                        bCreate = true;
                        bUpdate = true;
                        break;
                    }
                default:
                    throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCode.E_BADARG, "iMarqueeType");
            }
            if (true == bUpdate)
            {
                if (true == this.IsTeletypeMode())
                {
                    // Since marquee starts, the broadcast fonts of the INTERNAL attribute and the marquee mode are finished.                    
                    this.FinishTeletype(true);
                }
            }
            if (true == bCreate && this.m_objMarquee == null)
            {
                this.m_objMarquee = this.CreateMarqueeInstance();
                this.m_objMarquee.SetAttribute(this.m_iAttribute);
                this.m_objMarquee.SetCapWindowStruct(this.m_objCapWindowStruct);
                this.m_objMarquee.SetMarqueeFormat(this.m_objDisplayWindowProperties.GetMarqueeFormat());
                this.m_objMarquee.SetMarqueeType(iMarqueeType);
                if (true == bUpdate)
                {
                    this.m_objMarquee.SetTextDisplayData(this.m_objCurrentLogicalWindowData);
                    this.m_objMarquee.SetUTF8State(true);
                    this.m_objMarquee.CreateNextOutputData();
                }
                else
                {
                    this.m_objMarquee.SetTextDisplayData((TextDisplayData)this.m_objCurrentLogicalWindowData.Clone());
                }
            }
            else if (this.m_objMarquee != null)
            {
                this.m_objMarquee.SetMarqueeType(iMarqueeType);
                if (this.m_objDisplayWindowProperties.GetMarqueeType() == MarqueeType.INTERNAL_MODE
                    & true == bUpdate)
                {
                    // When changing from the internal marquee to a scrolling marquee, format and type are set again
                    // and CreateNextOutputData is called so that the marquee does not move backward.
                    this.m_objMarquee.SetMarqueeFormat(this.m_objDisplayWindowProperties.GetMarqueeFormat());
                    this.m_objMarquee.SetMarqueeType(iMarqueeType);
                    this.m_objMarquee.CreateNextOutputData();
                    this.m_objCurrentLogicalWindowData = (TextDisplayData)this.m_objMarquee.GetTextDisplayData().Clone();
                }
            }
            // MarqueeType is changed this time.
            this.m_objDisplayWindowProperties.SetMarqueeType(iMarqueeType);
            // Set marquee object to the display thread
            if (iMarqueeType == MarqueeType.INTERNAL_MODE)
            {
                this.m_objThread.SetBaseDisplayMarquee(null);
            }
            else
            {
                this.m_objThread.SetBaseDisplayMarquee(this.m_objMarquee);
            }
        }
        public virtual void SetMarqueeRepeatWait(int iMarqueeRepeatWait)
        {
            if (iMarqueeRepeatWait < 0)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCode.E_BADARG, "iMarqueeRepeatWait");
            }
            this.m_objDisplayWindowProperties.SetMarqueeRepeatWait(iMarqueeRepeatWait);
            this.m_objThread.SetMarqueeRepeatWait(iMarqueeRepeatWait);
        }
        public virtual void SetMarqueeUnitWait(int iMarqueeUnitWait)
        {
            if (iMarqueeUnitWait < 0)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCode.E_BADARG, "iMarqueeUnitWait");
            }
            this.m_objDisplayWindowProperties.SetMarqueeUnitWait(iMarqueeUnitWait);
            this.m_objThread.SetMarqueeUnitWait(iMarqueeUnitWait);
        }
        public virtual void SetCapEscapeSequence(CapEscapeSequenceStruct objCapEscapeSequence)
        {
            if (objCapEscapeSequence == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCode.E_BADARG, "objCapEscapeSequence");
            }
            this.m_objCapEscapeSequence = (CapEscapeSequenceStruct)objCapEscapeSequence.Clone();
            if (this.m_objAnalyze != null)
            {
                this.m_objAnalyze.SetCapEscapeSequence(this.m_objCapEscapeSequence);
            }
        }
        public virtual void SetLineSpacing(int iLineSpacing)
        {
            //      This operation cannot be performed in the current window mode.
            throw new DisplayWindowException(23, "This operation cannot be performed in the current window mode.");
        }
        public virtual void SetFontType(int iFontType, int iCharWidth, int iCharHeight)
        {
            //      This operation cannot be performed in the current window mode.
            throw new DisplayWindowException(23, "This operation cannot be performed in the current window mode.");
        }
        public virtual DisplayWindowProperties GetWindowProperties()
        {
            return this.m_objDisplayWindowProperties;
        }
        public virtual void SetWindowProperties(DisplayWindowProperties objWindowProperties)
        {
            if (objWindowProperties == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCode.E_BADARG, "objWindowProperties");
            }
            this.m_objDisplayWindowProperties = objWindowProperties;
        }
        public virtual void DestroyWindow()
        {
            this.SetDisplayThreadSuspend(true);
            // In base mode DestroyWindow produces no output bytes.
            if (this.m_objCapWindowStruct.GetStandardMode() == JposConst.JPOS_SM_BASE)
            {
                // Base Mode ... Implementation of value specification is difficult due to a preliminary confirmation is impossible.
                this.m_abyOutputCommand = new Byte[0];
            }
            else
            {
                jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objCommand = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
                DisplayWindowCommand objWindowCommand = new DisplayWindowCommand();
                objCommand.Append(objWindowCommand.GetDeleteTextWindowCommand(this.m_objCapWindowStruct));
                // Single mode also returns the cursor to the base character position after the
                // window is deleted.
                if (this.m_objCapWindowStruct.GetStandardMode() == JposConst.JPOS_SM_SINGLE)
                {
                    //    base Set original character position.
                    objCommand.Append(objWindowCommand.GetBasePositionCommand());
                }
                this.m_abyOutputCommand = objCommand.GetBytes();
            }
        }
        public virtual CapWindowStruct GetCapWindowStruct()
        {
            return this.m_objCapWindowStruct;
        }
        public virtual int GetCurrentWindowType()
        {
            // This text window always reports window type 1.
            return 1;
        }
        
        public virtual void SetSupportMultibyteCommand(bool bSupportMultibyteCommand)
        {
            this.m_bSupportMultibyteCommand = bSupportMultibyteCommand;
        }

        public virtual void SetMinimumThreadWait(int iMinMarqueeWait, int iMinInterCharacterWait)
        {
            if (iMinMarqueeWait < 0)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCode.E_BADARG, "iMinMarqueeWait");
            }
            if (iMinInterCharacterWait < 0)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCode.E_BADARG, "iMinInterCharacterWait");
            }
            this.m_objThread.SetMinMarqueeWait(iMinMarqueeWait);
            this.m_objThread.SetMinInterCharacterWait(iMinInterCharacterWait);
            //  At this point, the thread waits for the minimum time, so the set value will be reset
            this.m_objThread.SetMarqueeUnitWait(this.m_objDisplayWindowProperties.GetMarqueeUnitWait());
            this.m_objThread.SetMarqueeRepeatWait(this.m_objDisplayWindowProperties.GetMarqueeRepeatWait());
            this.m_objThread.SetInterCharacterWait(this.m_objDisplayWindowProperties.GetInterCharacterWait());
        }

        public virtual void SetInstanceClassName(ClassNameStruct objClassName)
        {
            if (objClassName == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(ResultCode.E_BADARG, "objClassName");
            }
            this.m_objClassName = objClassName;
        }
        // Normal Method

        public virtual void SetDisplayThreadSuspend(bool bSuspend)
        {
            if (this.m_objThread == null)
            {
                return;
            }

            //It is described so that it might repeat until the thread really stops.
            //Separately, required processing is described when the thread stops.
            if (true == bSuspend)
            {
                object objLock = new object();
                // This loops until the display thread reports suspended or is no longer alive.
                // SuspendThread is requested again on every pass, so one missed request cannot
                // leave the caller waiting forever while the thread runs.
                while (false == this.m_objThread.IsSuspend() && true == this.m_objThread.IsAlive())
                {
                    this.m_objThread.SuspendThread();
                    try
                    {
                        lock (objLock)
                        {
                            // Each pass sleeps 50 ms on a private lock object that nothing else
                            // signals, so this is a timed poll. Ten passes before the thread
                            // reports suspended take about half a second.
                            Monitor.Wait(objLock, new TimeSpan(TimeSpan.TicksPerMillisecond * 50));
                        }
                    }
                    catch (System.Threading.ThreadInterruptedException Ex)
                    {
                    }
                }
            }
            else
            {
                this.m_objThread.ResumeThread();
            }            
        }
        public virtual int GetAttribute()
        {
            return this.m_iAttribute;
        }
        
        public virtual void SetAttribute(int iAttribute)
        {
            // The attribute setter takes a lock on the window itself. The getter does not.
            lock (this)
            {
                this.m_iAttribute = iAttribute;
            }
        }
        public virtual void DeleteBaseDisplayWindow()
        {
            if (this.m_objThread != null)
            {
                // The thread is stopped before the fields it reads are cleared.
                this.m_objThread.StopThread();
                this.m_objThread = null;
            }

            this.m_objCapWindowStruct = null;            
            this.m_objMarquee = null;            
            this.m_objDisplayWindowProperties = null;            
            this.m_objCapEscapeSequence = null;            
            this.m_objAnalyze = null;
            this.m_objNoChar = null;
            this.m_aobjSpaceLine = null;
            this.m_objCharacterData = null;
            this.m_objClassName = null;
            if (null != this.m_objCurrentLogicalWindowData)
            {
                // Both data objects are finalized before their references are dropped.
                this.m_objCurrentLogicalWindowData.FinalizeTextDisplayData();                
            }
            this.m_objCurrentLogicalWindowData = null;
            if (null != this.m_objBackupLogicalWindowData)
            {
                this.m_objBackupLogicalWindowData.FinalizeTextDisplayData();                
            }
            this.m_objBackupLogicalWindowData = null;
        }

        public virtual void NotifyTeletypeData(TeletypeNotifyEvent e)
        {
            // This runs on the display thread. Locking the current data keeps it from changing
            // during concurrent window operations that use the same lock.
            lock (this.m_objCurrentLogicalWindowData)
            {
                try
                {
                    if (!this.m_bUTF8State)
                    {
                        this.m_objCurrentLogicalWindowData.CreateCommandAndData(e.GetCursorRow(), e.GetCursorColumn(), e.GetData(), false);
                    }
                    else
                    {
                        this.m_objCurrentLogicalWindowData.CreateCommandAndData_UTF8(e.GetCursorRow(), e.GetCursorColumn(), e.GetData(), false, e.GetStrOriginalData());
                    }

                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException Ex)
                {
                }
            }
        }

        #endregion

        #region Object generation and initialization method

        // Normal Method
        // Thread replaceable method
        protected virtual DisplayThread CreateThreadInstance()
        {
            return new DisplayThread();
        }
        // Instance Generic Method
        protected virtual object CreateInstcance(string strClassName, string strAssemName)
        {
            object objReturnValue = null;
            // An empty assembly name means the class is looked up by type name in the loaded
            // assemblies.
            if (strAssemName != null && !(strAssemName.Equals("")))
            {
                System.Runtime.Remoting.ObjectHandle objHandle = null;
                try
                {
                    // Create the instance from the assembly name
                    objHandle = Activator.CreateInstance(strAssemName, strClassName);
                }
                catch
                {
                    // Otherwise create the instance from the assembly file
                    objHandle = Activator.CreateInstanceFrom(strAssemName, strClassName);
                }
                objReturnValue = objHandle.Unwrap();
            }
            else
            {
                // Get an instance straight if there is no setting
                try
                {
                    // The class must have a public parameterless constructor. A missing type or
                    // constructor is reported as DISPWIN_FAILURE.
                    objReturnValue = Type.GetType(strClassName).GetConstructor(Type.EmptyTypes).Invoke(null);
                }
                catch (Exception e)
                {
                    throw new DisplayWindowException(ResultCodeExtended.DISPWIN_FAILURE, e, "Could not create an instance.");
                }
            }
            return objReturnValue;
        }

        // Object creation method
        /// <summary>
        ///  Creates the TextDisplayData object from the class names held by SetInstanceClassName
        ///  and sets it up with CreateCharacterDataStruct, SetNoCharacter, SetInternalAttribute and the like.
        /// </summary>
        /// <param name="objWindowStruct"></param>
        /// <returns></returns>
        protected virtual TextDisplayData CreateDisplayDataInstance(CapWindowStruct objWindowStruct)
        {
            TextDisplayData objReturnValue = null;
            //  Generates a TextDisplayData object from the class hierarchy
            //  The Instance General Method is Called and Kast is saved while the Type check is done
            objReturnValue = (TextDisplayData)this.CreateInstcance(this.m_objClassName.GetTextDisplayData(), this.m_objClassName.GetTextDisplayDataAssem());
            // The data object is sized to the logical rows and columns, not to the viewport.
            objReturnValue.SetCapWindowStruct(objWindowStruct);            
            objReturnValue.CreateCharacterDataStruct(objWindowStruct.GetLogicalRows(), objWindowStruct.GetLogicalColumns());
            //  Since the character with the Vlank attribute is CharacterDataStruct whose data is empty, NoCharacter is kept.
            objReturnValue.SetNoCharacter(this.m_objNoChar);
            //  Keep space character as attribute as attribute
            objReturnValue.SetInternalAttribute(this.m_objCharacterData);
            objReturnValue.SetCapEscapeSequenceStruct(this.m_objCapEscapeSequence);
            objReturnValue.SetSupportMultibyteCommand(this.m_bSupportMultibyteCommand);
            //  Keep current state as standby state
            this.m_objBackupLogicalWindowData = (TextDisplayData)objReturnValue.Clone();
            return objReturnValue;
        }
        protected virtual BaseDisplayTeletype CreateTeletypeInstance()
        {
            //      It calls Instance General Method and performs the type check.
            return (BaseDisplayTeletype)this.CreateInstcance(this.m_objClassName.GetTextTeletype(), this.m_objClassName.GetTextTeletypeAssem());
        }
        protected virtual BaseDisplayMarquee CreateMarqueeInstance()
        {
            //      It calls Instance General Method and performs the type check.
            return (BaseDisplayMarquee)this.CreateInstcance(this.m_objClassName.GetTextMarquee(), this.m_objClassName.GetTextMarqueeAssem());
        }
        protected virtual AnalyzeTextData CreateAnalyzeInstance()
        {
            //      It calls Instance General Method and performs the type check.
            return (AnalyzeTextData)this.CreateInstcance(this.m_objClassName.GetAnalyzeTextData(), this.m_objClassName.GetAnalyzeTextDataAssem());
        }
        protected virtual void CreateWindowProperties()
        {
            this.m_objDisplayWindowProperties = new DisplayWindowProperties();
            this.m_objDisplayWindowProperties.SetColumns(this.m_objCapWindowStruct.GetLogicalColumns());
            this.m_objDisplayWindowProperties.SetRows(this.m_objCapWindowStruct.GetLogicalRows());
            this.m_objDisplayWindowProperties.SetCursorColumn(0);
            this.m_objDisplayWindowProperties.SetCursorRow(0);
            this.m_objDisplayWindowProperties.SetCursorType(CapCursorType.NONE);
            this.m_objDisplayWindowProperties.SetCursorUpdate(true);
            this.m_objDisplayWindowProperties.SetInterCharacterWait(0);
            this.m_objDisplayWindowProperties.SetMarqueeFormat(MarqueeFormat.WALK);
            this.m_objDisplayWindowProperties.SetMarqueeType(MarqueeType.STATIC_MODE);
            this.m_objDisplayWindowProperties.SetMarqueeRepeatWait(0);
            this.m_objDisplayWindowProperties.SetMarqueeUnitWait(0);
        }
        protected virtual CharacterDataStruct GetNewAttribute(int iCharacterSet)
        {
            //      iCharacterSet is kept in a member field
            CharacterDataStruct returnValue = this.m_objCharacterData;
            returnValue.SetCharacterSet(iCharacterSet);
            return returnValue;
        }
        protected virtual TextDisplayData GetCurrentDisplayData()
        {
            TextDisplayData returnValue = null;
            if (this.m_objDisplayWindowProperties.GetMarqueeType() == MarqueeType.INTERNAL_MODE)
            {
                // In internal marquee mode the window's text lives in the marquee, so reads and
                // writes go there.
                returnValue = this.m_objMarquee.GetTextDisplayData();
            }
            else
            {
                returnValue = this.m_objCurrentLogicalWindowData;
            }
            return returnValue;
        }
        protected virtual void ClearData()
        {
            this.ClearData(this.GetCurrentDisplayData());
        }
        protected virtual void ClearData(TextDisplayData objClearData)
        {
            CharacterDataStruct[][] objChars = null;
            lock (objClearData)
            {
                objChars = objClearData.GetCharacterDataStruct(false);                
                for (int i = 0 ; i < objChars.Length; i++)
                {
                    for (int j = 0; j < objChars[i].Length; j++)
                    {
                        // Each cell gets its own clone, so no two cells share a blank object.
                        objChars[i][j] = this.CloneCharacter(this.m_objNoChar);
                    }
                }
                //      The following specification is described in the ClearText specification of JOS_1_3offset.
                objClearData.SetViewRow(0);
                objClearData.SetViewColumn(0);
                this.m_objDisplayWindowProperties.SetCursorRow(0);
                this.m_objDisplayWindowProperties.SetCursorColumn(0);
            }
        }
        
        protected virtual CharacterDataStruct CloneCharacter(CharacterDataStruct objCharacter)
        {
            CharacterDataStruct objReturnValue = null;
            if (objCharacter != null)
            {
                // A null source gives a null cell, not an exception.
                objReturnValue = (CharacterDataStruct)objCharacter.Clone();
            }
            return objReturnValue;
        }
        protected virtual void CreateRefreshCommand()
        {
            lock (this.m_objCurrentLogicalWindowData)
            {
                try
                {
                    int iCurrentRow = this.m_objCurrentLogicalWindowData.GetViewRow();
                    int iCurrentColumn = this.m_objCurrentLogicalWindowData.GetViewColumn();
                    // The range is inclusive at both ends. Example: view row 2 with 2 viewport
                    // rows covers rows 2 to 3.
                    this.m_abyOutputCommand = this.m_objCurrentLogicalWindowData.GetOutputCommand(iCurrentRow, iCurrentColumn,
                        iCurrentRow + (this.m_objCapWindowStruct.GetViewportRows() - 1), iCurrentColumn + (this.m_objCapWindowStruct.GetViewportColumns() - 1),
                        true);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
                {
                }
            }
        }
        protected virtual void CreateRefreshCommand_UTF8()
        {
            lock (this.m_objCurrentLogicalWindowData)
            {
                try
                {
                    int iCurrentRow = this.m_objCurrentLogicalWindowData.GetViewRow();
                    int iCurrentColumn = this.m_objCurrentLogicalWindowData.GetViewColumn();
                    this.m_abyOutputCommand = this.m_objCurrentLogicalWindowData.GetOutputCommand_UTF8(iCurrentRow, iCurrentColumn,
                        iCurrentRow + (this.m_objCapWindowStruct.GetViewportRows() - 1), iCurrentColumn + (this.m_objCapWindowStruct.GetViewportColumns() - 1),
                        true);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
                {
                }
            }
        }
        protected virtual byte[] FinishTeletype(bool bClearThreadData)
        {
            if (false == IsTeletypeMode())
            {
                return new Byte[0];
            }
            // 1. Stop the display thread.
            // 2. Call SaveData () to save the current window data.
            // 3. Receive teletype data from display thread.
            // 4. Create output of the received teletype data and, if requested, discard the thread data.
            
            this.SetDisplayThreadSuspend(true);
            // Saving first makes the current window data available to undo before the teletype
            // output is applied.
            this.SaveData();
            ArrayList arrLists = this.m_objThread.GetTeletypeDataSet();
            if (arrLists == null)
            {
                return new Byte[0];
            }
            BaseDisplayTeletype objThreadTeletype = null;
            TextDisplayData objCurrentData = null;
            MemoryStream objStream = new MemoryStream();
            // The teletypes run in order, and each one starts from the display data left by the
            // one before it. The final chain result is finalized, because no field holds it.
            int iCount = arrLists.Count;
            for(int i = 0; i < iCount; i++ )
            {
                objThreadTeletype = (BaseDisplayTeletype)arrLists[i];
                if(objCurrentData != null)
                {
                    objThreadTeletype.SetTextDisplayData(objCurrentData);
                    objCurrentData = null;
                }
                try
                {
                    byte[] abyCommand = objThreadTeletype.CreateAllOutputData();
                    objStream.Write(abyCommand, 0, abyCommand.Length);
                }
                catch(IOException e)
                {
                }
                objCurrentData =  objThreadTeletype.GetTextDisplayData();
            }
            if(objCurrentData != null)
            {
                objCurrentData.FinalizeTextDisplayData();
                objCurrentData = null;
            }
            arrLists = null;
            // The thread data is cleared only on request. ClearText and SetInterCharacterWait
            // leave the queue as it is.
            if(bClearThreadData)
            {
                this.m_objThread.ClearTeletypeData();
            }
            byte[] data = objStream.ToArray();
            try
            {
                objStream.Close();
            }
            catch(IOException e)
            {
            }
            objStream = null;            
            return data;
        }

        protected virtual int GetAnalyzedAttribute(bool bMustAllBlink, bool bMustAllReverse)
        {
            int iReturnValue = 0;
            // Blink and reverse are added only when the window supports them and the analyzed text
            // asked for them on the whole window.
            if (this.m_objCapWindowStruct.GetCapBlinkAttribute() == CapAttribute.ENABLED && true == bMustAllBlink)
            {
                iReturnValue |= CharacterAttribute.BLINKCHARACTER;
            }
            if (this.m_objCapWindowStruct.GetCapReverseAttribute() == CapAttribute.ENABLED && true == bMustAllReverse)
            {
                iReturnValue |= CharacterAttribute.REVERSECHARACTER;
            }
            //  Converted by the ConvertAttributes method of the AnalyzeTextData member field
            iReturnValue = this.m_objAnalyze.ConvertAttributes(iReturnValue, false);
            return iReturnValue;
        }
        /// <summary>
        /// Shifts the window data in the specified horizontal direction.
        /// </summary>
        /// <param name="iDirection"></param>
        /// <param name="iUnits"></param>
        protected virtual void MoveHorizontalWindowData(int iDirection, int iUnits)
        {
            CharacterDataStruct[][] objChars = null;
            lock (this.m_objCurrentLogicalWindowData)
            {
                objChars = this.m_objCurrentLogicalWindowData.GetCharacterDataStruct(false);
                int iRow = objChars.Length;
                int iColumn = 0;
                int iLeftColumn = 0;
                int iRightColumn = 0;
                if (iDirection == Direction.LEFT)
                {
                    for (int i = 0; i < iRow; i++)
                    {
                        iColumn = objChars[i].Length;
                        for (int j = 0; j < iColumn; j++)
                        {
                            // This is a left shift by iUnits. Example: 5 columns and 2 units means
                            // cells 0 to 2 take cells 2 to 4, and cells 3 and 4 become blank.
                            if (j + iUnits < iColumn)
                            {
                                // The cell reference is moved, not copied. The same object can
                                // then sit at two indices until the blanking pass overwrites the
                                // tail.
                                objChars[i][j] = objChars[i][j + iUnits];
                            }
                            else
                            {
                                objChars[i][j] = this.CloneCharacter(this.m_objNoChar);
                            }
                        }
                        try
                        {
                            iLeftColumn = 0;
                            // This is the last column that still holds shifted text. In the
                            // example above it is 5 - 2 - 1 = 2, and only cells 0 to 2 are
                            // border-checked.
                            iRightColumn = iColumn - iUnits - 1;
                            // The border check runs only when at least two columns of text remain
                            // and the range stays inside the logical width. With larger shifts it
                            // is skipped.
                            if (iRightColumn >= 1 && this.GetCapWindowStruct().GetLogicalColumns() - 1 >= iRightColumn)
                            {
                                objChars[i] = this.m_objCurrentLogicalWindowData.CheckHorizontalBorder(iLeftColumn, iRightColumn, objChars[i]);
                            }
                        }
                        catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                        {
                        }
                    }
                }
                else if (iDirection == Direction.RIGHT)
                {
                    for (int i = 0; i < iRow; i++)
                    {
                        iColumn = objChars[i].Length;
                        // The right shift walks from the end toward the start so that no source
                        // cell is overwritten before it is read.
                        for (int j = iColumn - 1; 0 <= j; j--)
                        {
                            if (j - iUnits >= 0)
                            {
                                objChars[i][j] = objChars[i][j - iUnits];
                            }
                            else
                            {
                                objChars[i][j] = this.CloneCharacter(this.m_objNoChar);
                            }
                        }
                        try
                        {
                            // After a right shift by iUnits, text starts at column iUnits. The
                            // check covers iUnits to the last column, and only when iUnits is at
                            // most logical columns minus 2.
                            iLeftColumn = iUnits;
                            iRightColumn = iColumn - 1;
                            if (iLeftColumn >= 0 && this.GetCapWindowStruct().GetLogicalColumns() - 2 >= iLeftColumn)
                            {
                                objChars[i] = this.m_objCurrentLogicalWindowData.CheckHorizontalBorder(iLeftColumn, iRightColumn, objChars[i]);
                            }
                        }
                        catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                        {
                        }
                    }
                }
            }
        }
        protected virtual void MoveHorizontalWindowData_UTF8(int iDirection, int iUnits)
        {
            CharacterDataStruct[][] objChars = null;
            lock (this.m_objCurrentLogicalWindowData)
            {
                objChars = this.m_objCurrentLogicalWindowData.GetCharacterDataStruct(false);
                int iRow = objChars.Length;
                int iColumn = 0;
                int iLeftColumn = 0;
                int iRightColumn = 0;
                if (iDirection == Direction.LEFT)
                {
                    for (int i = 0; i < iRow; i++)
                    {
                        iColumn = objChars[i].Length;
                        for (int j = 0; j < iColumn; j++)
                        {
                            if (j + iUnits < iColumn)
                            {
                                objChars[i][j] = objChars[i][j + iUnits];
                            }
                            else
                            {
                                objChars[i][j] = this.CloneCharacter(this.m_objNoChar);
                            }
                        }
                        try
                        {
                            iLeftColumn = 0;
                            iRightColumn = iColumn - iUnits - 1;
                            // This uses the same bounds as the non-UTF-8 shift, but the border is
                            // checked with the UTF-8 variant.
                            if (iRightColumn >= 1 && this.GetCapWindowStruct().GetLogicalColumns() - 1 >= iRightColumn)
                            {
                                objChars[i] = this.m_objCurrentLogicalWindowData.CheckHorizontalBorder_UTF8(iLeftColumn, iRightColumn, objChars[i]);
                            }
                        }
                        catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                        {
                        }
                    }
                }
                else if (iDirection == Direction.RIGHT)
                {
                    for (int i = 0; i < iRow; i++)
                    {
                        iColumn = objChars[i].Length;
                        for (int j = iColumn - 1; 0 <= j; j--)
                        {
                            if (j - iUnits >= 0)
                            {
                                objChars[i][j] = objChars[i][j - iUnits];
                            }
                            else
                            {
                                objChars[i][j] = this.CloneCharacter(this.m_objNoChar);
                            }
                        }
                        try
                        {
                            iLeftColumn = iUnits;
                            iRightColumn = iColumn - 1;
                            if (iLeftColumn >= 0 && this.GetCapWindowStruct().GetLogicalColumns() - 2 >= iLeftColumn)
                            {
                                objChars[i] = this.m_objCurrentLogicalWindowData.CheckHorizontalBorder_UTF8(iLeftColumn, iRightColumn, objChars[i]);
                            }
                        }
                        catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shifts the window data in the specified vertical direction.
        /// </summary>
        /// <param name="iDirection"></param>
        /// <param name="iUnits"></param>
        protected virtual void MoveVerticalWindowData(int iDirection, int iUnits)
        {
            CharacterDataStruct[][] objChars = null;
            lock (this.m_objCurrentLogicalWindowData)
            {
                objChars = this.m_objCurrentLogicalWindowData.GetCharacterDataStruct(false);
                int iRow = objChars.Length;                
                if (iDirection == Direction.UP)
                {
                    for (int i = 0; i < iRow; i++)
                    {
                        if (i + iUnits < iRow)
                        {
                             // The whole row is replaced with a cloned copy of the source row.
                             // Later changes to one row then cannot affect another row.
                             objChars[i] = CharacterDataStructHelper.CloneArray(objChars[i], objChars[i + iUnits]);
                        }
                        else
                        {
                            // Rows shifted in from beyond the window edge are filled from the
                            // shared space line template.
                            objChars[i] = CharacterDataStructHelper.CloneArray(objChars[i], this.m_aobjSpaceLine);
                        }
                    }
                }
                else if (iDirection == Direction.DOWN)
                {
                    // The downward shift runs bottom-up so that source rows are read before they
                    // are overwritten.
                    for (int i = iRow - 1; 0 <= i; i--)
                    {
                        if (i - iUnits >= 0)
                        {
                            // Rows moved down are trimmed by CheckBottomBorder. Characters taller
                            // than the space left below the target row would otherwise reach past
                            // the last row.
                            objChars[i] = CharacterDataStructHelper.CloneArray(objChars[i],
                                                this.CheckBottomBorder(i, objChars[i - iUnits]));
                        }
                        else
                        {
                            objChars[i] = CharacterDataStructHelper.CloneArray(objChars[i], this.m_aobjSpaceLine);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called internally by MoveVerticalWindowData.
        /// </summary>
        /// <param name="iRow"></param>
        /// <param name="aobjCurrentCharacter"></param>
        /// <returns></returns>
        protected virtual CharacterDataStruct[] CheckBottomBorder(int iRow, CharacterDataStruct[] aobjCurrentCharacter)
        {
            CharacterDataStruct[] returnValue = aobjCurrentCharacter;
            int iIndex = 0;
            int iColumn = returnValue.Length;
            // This is the number of rows from iRow to the bottom. Example: 4 logical rows and iRow
            // 3 give 1, so a character with line spacing 2 at that row is replaced by the empty
            // character.
            int iLineSpaceing = this.m_objCapWindowStruct.GetLogicalRows() - iRow;
            for (iIndex = 0; iIndex < iColumn; iIndex++)
            {
                // Null cells are left untouched.
                if(returnValue[iIndex] != null)
                {
                    if(iLineSpaceing < returnValue[iIndex].GetLineSpacing())
                    {
                        // The array passed in is changed in place and returned, so the caller's
                        // source row is also altered.
                        returnValue[iIndex] = this.CloneCharacter(this.m_objNoChar);
                    }
                }
            }
            return returnValue;
        }

        protected virtual CharacterDataStruct[] CreateSpaceLine()
        {
            CharacterDataStruct[] aobjReturnValue = null;
            int iColumn = this.m_objCapWindowStruct.GetLogicalColumns();
            aobjReturnValue = new CharacterDataStruct[iColumn];
            // If m_objNoChar is null, the space line stays full of nulls.
            if (this.m_objNoChar != null)
            {
                for (int i = 0; i < iColumn; i++)
                {
                    aobjReturnValue[i] = (CharacterDataStruct)this.m_objNoChar.Clone();
                }
            }
            return aobjReturnValue;
        }

        protected virtual void MoveHorizontalViewPosition(int iDirection, int iUnits)
        {
            int iCurrentColumn = this.m_objCurrentLogicalWindowData.GetViewColumn();            
            if (iDirection == Direction.LEFT)
            {
                // Scrolling LEFT moves the content left, so the view origin moves right. Example:
                // view column 4 with 3 units becomes 7 before clamping.
                iCurrentColumn += iUnits;                
            }
            else if (iDirection == Direction.RIGHT)
            {
                iCurrentColumn -= iUnits;                
            }
            this.AdjustAndSetViewPosition(this.m_objCurrentLogicalWindowData.GetViewRow(), iCurrentColumn);            
        }
        protected virtual void MoveVerticalViewPosition(int iDirection, int iUnits)
        {
            int iCurrentRow = this.m_objCurrentLogicalWindowData.GetViewRow();            
            if (iDirection == Direction.UP)
            {
                // UP works the same way: the view row grows by iUnits, and DOWN makes it smaller.
                iCurrentRow += iUnits;                
            }
            else if (iDirection == Direction.DOWN)
            {
                iCurrentRow -= iUnits;                
            }
            this.AdjustAndSetViewPosition(iCurrentRow, this.m_objCurrentLogicalWindowData.GetViewColumn());     
        }
        protected virtual void AdjustAndSetViewPosition(int iRow, int iColumn)
        {
            int iCurrentRow = iRow;
            int iCurrentColumn = iColumn;
            int iViewRow = this.m_objCapWindowStruct.GetViewportRows();
            int iViewColumn = this.m_objCapWindowStruct.GetViewportColumns();
            int iLogicalRow = this.m_objCapWindowStruct.GetLogicalRows();
            int iLogicalColumn = this.m_objCapWindowStruct.GetLogicalColumns();
            if (iCurrentRow < 0)
            {
                iCurrentRow = 0;
            }
            if (iCurrentColumn < 0)
            {
                iCurrentColumn = 0;
            }
            // The lower bound is clamped first and the upper bound second, so the upper bound
            // decides the result. Example: 40 logical columns, 20 viewport columns, requested
            // column 25 gives 20, and requested column -3 gives 0.
            if (iCurrentRow + iViewRow > iLogicalRow)
            {
                iCurrentRow = iLogicalRow - iViewRow;
            }
            if (iCurrentColumn + iViewColumn > iLogicalColumn)
            {
                iCurrentColumn = iLogicalColumn - iViewColumn;
            }
            this.m_objCurrentLogicalWindowData.SetViewRow(iCurrentRow);            
            this.m_objCurrentLogicalWindowData.SetViewColumn(iCurrentColumn);            
        }
        #endregion
    }    
}
