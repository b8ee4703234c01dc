/*
 * Turns rows of primary-colour column data into one print byte stream. The rows are split into
 * blocks of at most the command's maximum height. Each block is written as an 8-byte header
 * (function type, column count and row count, both little-endian), followed by that block's rows
 * taken from GetData. When alignment is on, a position command precedes each block. When a
 * sideways struct is supplied, a 3-byte feed command with a dot count is also written between
 * blocks, and the struct is filled with the size, feed and the same bytes. Bad input, an unknown
 * function type or any exception in the loop gives null.
 */
namespace jp.co.mivolix.upos.core.v1_12_0001.pntr.image {
  using jp.co.mivolix.upos.core.v1_12_0001.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;

  public class VerticalColumnImage:ColumnImage, BaseImageCommand10 {
    /// <summary>Get Image command for column printer command.</summary>
    /// <param name="abyPrimaryColor">Primary color data.</param>
    /// <param name="abyCustomColor">Custom color data.</param>
    /// <param name="commandStruct">Command type and condition(upper limit of command length, color type.</param>
    /// <param name="sidewayPrintImageStruct">Sideway printing related value(if null, no process executed).</param>
    /// <return>Print command byte array. Null: Not corresponding(Sideway printing is it already filled in the value of return value).</return>
    /// <since>2.1.0</since>
    public override byte[] GetImageCommand(byte[][] abyPrimaryColor, byte[][] abyCustomColor, ImageCommandStruct commandStruct, SidewayPrintImageStruct sidewayPrintImageStruct) {

      // The column count for every block is taken from row 0.
      if (abyPrimaryColor == null || abyPrimaryColor.Length == 0 || abyPrimaryColor[0].Length == 0) {
        return null;
      }

      if (commandStruct == null) {
        return null;
      }

      System.IO.MemoryStream msData = new System.IO.MemoryStream();

      byte[] abyData = { 0x1D, 0x51, 0x30, 0, 0, 0, 0, 0 };
      byte[] abySidewayPrintData = { 0x1B, 0x4A, 0 };

      int iCommand = commandStruct.GetFunctionType();
      int iBoundary = commandStruct.GetMaxCommandHeight();
      // iCurrentIndex holds the total number of rows, not an index.
      int iCurrentIndex = abyPrimaryColor.Length;

      int iColorNum = 0;
      // Function types 0 and 48 count as one colour, and 3 and 51 count as two. Any other type
      // returns null before anything is built.
      switch (iCommand) {
      case 0:
      case 48:
        iColorNum = 1;
        break;

      case 3:
      case 51:
        iColorNum = 2;
        break;

      default:
        return null;
      }

      // Primary color data byte number over the send limited value
      if (abyPrimaryColor[0].Length > 0xFFFF) {
        return null;
      }

      bool bSidewayPrint = false;
      if (sidewayPrintImageStruct != null) {
        bSidewayPrint = true;
      }
      int iLineNum = 0;
      int iLastLineNum = 0;
      bool bMatchSticher = false;
      if (bSidewayPrint) {
        // Example: 10 rows, a boundary of 4 and 1 colour give iLineNum = 32. The remainder of 2
        // gives iLastLineNum = 16.
        iLineNum = iBoundary * 8 * iColorNum;
        int iRemain = iCurrentIndex % iBoundary;
        if (iRemain != 0) {
          iLastLineNum = iRemain * 8 * iColorNum;
        }
        else {
          iLastLineNum = iLineNum;
        }
        // The flag is true only when all rows fit in one block: fewer rows than the boundary, or
        // exactly one full block.
        if (iCurrentIndex / iBoundary == 0) {
          bMatchSticher = true;
        }
        else if ((iCurrentIndex / iBoundary == 1) && iRemain == 0) {
          bMatchSticher = true;
        }
        abySidewayPrintData[2] = (byte)iLineNum;
      }

      // Function type
      abyData[3] = (byte)iCommand;
      // Horizontal count
      abyData[4] = (byte)(abyPrimaryColor[0].Length & 0xFF);
      // A width of 300 is written as 0x2C, 0x01.
      abyData[5] = (byte)((abyPrimaryColor[0].Length & 0xFF00) >> 8);
      // Vertical count
      abyData[6] = (byte)(iBoundary & 0xFF);
      abyData[7] = (byte)((iBoundary & 0xFF00) >> 8);

      try {
        int iGetIndex = 0;

        // Ceiling division: 10 rows with a boundary of 4 gives 3 blocks.
        int iDivCount = (iCurrentIndex + (iBoundary - 1)) / iBoundary;
        int iDataSendCount = 0;
        for (int iIndex = 0; iIndex < iCurrentIndex; iIndex += iBoundary) {
          // Current handling line number
          iGetIndex += iBoundary;
          iDataSendCount++;

          // Final line process
          if (iGetIndex > iCurrentIndex) {
            // Send bound value update
            iBoundary = iCurrentIndex % iBoundary;
            // The last short block's header gets the remainder, for example 2 rows when 10 rows
            // are split by 4. This also changes the loop step, but no iteration follows. When the
            // rows divide evenly, this branch never runs.
            abyData[6] = (byte)(iBoundary & 0xFF);
            abyData[7] = (byte)((iBoundary & 0xFF00) >> 8);
          }

          // Command setting
          if (m_bAlignment) {
            msData.Write(GetPositionCommand(m_iHorizontalPosition), 0, GetPositionCommand(m_iHorizontalPosition).Length);
          }
          byte[] command = abyData;
          // MemoryStream.Write copies the bytes, so the header changes at 810 do not alter blocks
          // already written.
          msData.Write(command, 0, command.Length);

          // A byte count(primary color data)
          byte[] abySend = GetData(abyPrimaryColor, iIndex, iBoundary);
          msData.Write(abySend, 0, abySend.Length);

          if (bSidewayPrint) {
            // With 3 blocks, the feed after block 1 uses iLineNum, the feed after block 2 uses
            // iLastLineNum, and no feed follows the last block.
            if (iDataSendCount == (iDivCount - 1)) {
              abySidewayPrintData[2] = (byte)iLastLineNum;
              byte[] tmpabyData = abySidewayPrintData;
              msData.Write(tmpabyData, 0, tmpabyData.Length);
            }
            else if (iDataSendCount < iDivCount) {
              byte[] tmpabyData = abySidewayPrintData;
              msData.Write(tmpabyData, 0, tmpabyData.Length);
            }
          }
        }
      }
      catch (System.Exception) {
        // Any failure discards the partial stream and returns null.
        return null;
      }

      // Print command setting of sideway printing
      if (bSidewayPrint) {
        sidewayPrintImageStruct.SetCommandType(33);
        // Both the dot width and the dot height are scaled by the colour count. The height is the
        // total rows times 8.
        sidewayPrintImageStruct.SetDotWidth(abyPrimaryColor[0].Length * iColorNum);
        sidewayPrintImageStruct.SetDotHeight(abyPrimaryColor.Length * 8 * iColorNum);
        if (bMatchSticher) {
          // For a single block the feed covers only the rows actually printed. For example, 3 rows
          // with 1 colour give 24 instead of the full block's value.
          sidewayPrintImageStruct.SetLineFeedDots(iLastLineNum);
        }
        else {
          sidewayPrintImageStruct.SetLineFeedDots(iLineNum);
        }
        sidewayPrintImageStruct.SetPrintingCommand(msData.ToArray());
      }

      // ToArray returns a new array on each call, so the caller and the sideways struct hold
      // separate copies of the same bytes.
      return  msData.ToArray();
    }
  }
}
