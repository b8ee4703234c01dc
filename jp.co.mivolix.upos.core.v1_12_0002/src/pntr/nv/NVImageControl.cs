using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using CommonConvert = jp.co.mivolix.uposcommon.core.v1_12_0002.util.CommonConvert;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.nv
{
	/// <summary>
	/// NVImage control class.
	/// </summary>
	public class NVImageControl
	{
		/*****Field*****/
		//
		//Level :
		//  1 : LogicalName, FileName, ImageWidth, ImageHeight,
		//      PrintingDPI, UsedColor, CheckSum
		//  2 : Level1 + FileSize
		//  3 : Level2 + TimeStamp
		protected int m_iLevel = 2;

		//NVImage Structure
		protected NVImageStruct[] m_NVImageStructs;

		//RegistoryCounter ( <= 9025 )
		protected int m_iRegistoryCounter;

		//NewKeyCode
		protected int m_iNewKeyCode = -1;

		//KeyCode Table Array
		protected int[] m_aiKeyCodeTable = new int[0];

		//LogicalName
		protected string m_strLogicalName = "";

		//FailureKeyCode Array
		protected int[] m_aiFailureKeyCode = new int[0];

		//SaveDirectory
		protected string m_strSaveDirectory = "";

		/*****Constructor*****/
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="strLogicalName">Logical Device Name</param>
		/// <param name="aobjNVImageStructs">NVImage Information</param>
		/// <param name="iLevel">Registory Level (1 - 3) default2</param>
		/// <param name="strDir">Save directory</param>
		public NVImageControl(string strLogicalName, NVImageStruct[] aobjNVImageStructs, int iLevel, string strDir)
		{
			// The array may be shortened to null by the checks below. A null array later means
			// "nothing registered" and triggers cleanup of the command files.
			m_NVImageStructs = aobjNVImageStructs;
			m_iLevel = iLevel;
			m_strLogicalName = strLogicalName;
			m_strSaveDirectory = strDir;
			m_iRegistoryCounter = 0;

			//Array Size Check
			if (m_NVImageStructs != null) {
				if (m_NVImageStructs.Length > (NVImageConst.NV_REGISTORY_MAX)) {
					m_NVImageStructs = null;
				}
			}

			//Registory Level Check
			if (m_iLevel < NVImageConst.NV_REGISTORY_LEVEL1 ||
				m_iLevel > NVImageConst.NV_REGISTORY_LEVEL3)
			{
				m_iLevel = NVImageConst.NV_REGISTORY_LEVEL2;
			}

			//NVImageStructs Check
			if (m_NVImageStructs != null) {
				if (!CheckNVImageStructs(m_NVImageStructs, m_iLevel)) {
					m_NVImageStructs = null;
				}
			}

			//Check directory
			if (m_strSaveDirectory == null || m_strSaveDirectory.Equals("")) {
				m_strSaveDirectory = @"C:\Temp\";
				Directory.CreateDirectory(m_strSaveDirectory);
			}

			//Not Registory File Delete
			if (m_NVImageStructs != null) {
				bool blDeflag = false;

				// The loop stops at the first null slot and treats that slot as the count.
				// CheckNVImageStructs guarantees that the entries are packed before the first
				// null. A shorter array is first padded with null slots up to NV_REGISTORY_MAX.
				if (m_NVImageStructs.Length < NVImageConst.NV_REGISTORY_MAX) {
					Array.Resize(ref m_NVImageStructs, NVImageConst.NV_REGISTORY_MAX);
				}
				for (int i = 0; i < NVImageConst.NV_REGISTORY_MAX; ++i) {
					NVImageStruct nvimg = m_NVImageStructs[i];

					if (nvimg == null) {
						m_iRegistoryCounter = i;
						blDeflag = true;
						break;
					}
					else {
						// Rebuilds the in-memory key table in slot order. Stored codes are added
						// without the CheckKeyCode rules for new codes, so the table keeps the
						// same indices as the slots.
						Array.Resize(ref m_aiKeyCodeTable, m_aiKeyCodeTable.Length + 1);
						m_aiKeyCodeTable[m_aiKeyCodeTable.Length - 1] = nvimg.GetKeyCode();
					}
				}

				if (!blDeflag) {
					m_iRegistoryCounter = NVImageConst.NV_REGISTORY_MAX;
				}
			}
			else {
				// With no valid registry, every command file for this logical name is deleted,
				// because the key table is empty.
				DeleteCommandFile();
			}
		}

		/*****Public Method*****/
		/// <summary>
		/// GetLogicalName
		/// </summary>
		/// <returns>LogicalName</returns>
		public virtual string GetLogicalName() {
			return m_strLogicalName;
		}

		/// <summary>
		/// GetLevel
		/// </summary>
		/// <returns>Level</returns>
		public virtual int GetLevel() {
			return m_iLevel;
		}

		/// <summary>
		/// Get a new Keycode.
		/// </summary>
		/// <returns>New Keycode</returns>
		public virtual int GetNextKeyCode() {
			int iKeyCode = 0;

			// The seed comes from milliseconds of the clock, so two calls within the same
			// millisecond produce the same sequence. The loop retries until CheckKeyCode accepts a
			// value, and it never ends if no code is acceptable.
			System.Random objRandom = new System.Random();
			objRandom = new System.Random((int)(System.DateTime.Now.Ticks / 10000));
			do {
				// Next() is non-negative, so the result falls in 0 to 9024. A value of 0 is
				// rejected by CheckKeyCode.
				iKeyCode = objRandom.Next() % NVImageConst.NV_MAX_KEYCODE;
				if (iKeyCode < 0) {
					iKeyCode *= -1;
				}
			} while (!CheckKeyCode(iKeyCode));

			// Remembered as the pending code, which RegistoryFile and SetRegistorCommand then use.
			m_iNewKeyCode = iKeyCode;

			return m_iNewKeyCode;
		}

		/// <summary>
		/// Interpolate a Keycode.
		/// </summary>
		/// <param name="iKeyCode">Keycode</param>
		protected virtual void SetKeyCode(int iKeyCode) {
			lock (this) {
				if (!CheckKeyCode(iKeyCode)) {
					return;
				}

				// Grows the array by one on each add: O(n) per insert, with the order preserved.
				int[] aiKeyCodeTable = new int[m_aiKeyCodeTable.Length + 1];
				Array.Copy(m_aiKeyCodeTable, 0, aiKeyCodeTable, 0, m_aiKeyCodeTable.Length);
				aiKeyCodeTable[m_aiKeyCodeTable.Length] = iKeyCode;
				m_aiKeyCodeTable = aiKeyCodeTable;
			}
		}

		/// <summary>
		/// Register the print data.
		/// </summary>
		/// <param name="abCommand">Print data</param>
		public virtual void SetRegistorCommand(byte[] abCommand) {
			lock (this) {
				try {
					// The file name is the directory plus the logical name, "_" and the decimal
					// code. The directory is expected to end with a separator. Write errors are
					// swallowed.
					FileStream fs = new FileStream(m_strSaveDirectory +
									m_strLogicalName + "_" + m_iNewKeyCode, FileMode.Create);
					fs.Write(abCommand, 0, abCommand.Length);
					fs.Close();
				}
				catch (Exception) {
					return;
				}
			}
		}

		/// <summary>
		/// Gets a Failure Keycode.
		/// </summary>
		/// <returns>Registered Keycode that are not specified.</returns>
		public virtual int[] GetFailureKeyCode() {
			return m_aiFailureKeyCode;
		}

		/// <summary>
		/// Convert String to Keycode
		/// </summary>
		/// <param name="strKeyCode">string Keycode</param>
		/// <param name="bSeparated">separator</param>
		/// <returns>int Keycode</returns>
		public static int[] ConvertKeyCodeStringToIntArray(string strKeyCode, bool bSeparated) {
			lock (typeof(NVImageControl)) {
				int[] aiKeyCode = new int[0];

				if (strKeyCode == null || strKeyCode.Equals("")) {
					return new int[0];
				}

				//Separator
				if (bSeparated) {
					//int Keycode
					Tokenizer tok = new Tokenizer(strKeyCode, ",");
					aiKeyCode = new int[tok.Count];
					int i = 0;
					while (tok.HasMoreTokens()) {
						try {
							aiKeyCode[i] = int.Parse(tok.NextToken().Trim());
						}
						catch (FormatException) {
							return new int[0];
						}
						i++;
					}
				}
				//DeviceKeyCode
				else {
					//DeviceKeyCode length not multiple 2
					if (strKeyCode.Length % 2 == 1) {
						return new int[0];
					}

					int count = strKeyCode.Length / 2;
					aiKeyCode = new int[count];

					//Get DeviceKeyCode
					for (int k = 0; k < count; ++k) {
						// Takes each 2-character pair at 2k; the length argument always works out
						// to 2.
						aiKeyCode[k] = ConvertDeviceKeyCodeToInt(strKeyCode.Substring(2 * k, 2 * k + 2 - 2 * k));
					}
				}

				return aiKeyCode;
			}
		}

		/// <summary>
		/// convert DeviceKeyCode to Keycode
		/// </summary>
		/// <param name="strDeviceKeyCode">DeviceKeyCode</param>
		/// <returns>int Keycode</returns>
		public static int ConvertDeviceKeyCodeToInt(string strDeviceKeyCode) {
			lock (typeof(NVImageControl)) {
				int iKeyCode = 0;

				if (strDeviceKeyCode.Length != 2) {
					return 0;
				}

				// Only the second character is range-checked; a first character below 0x20 gives a
				// negative code.
				if ((strDeviceKeyCode[1] - 0x20) > 0x5F) {
					return 0;
				}

				iKeyCode = 0;
				// Base-95 decoding from 0x20. For example, "!!" gives 1*95 + 1 = 96.
				iKeyCode = ((strDeviceKeyCode[0] - 0x20) * 95) +
							(strDeviceKeyCode[1] - 0x20);

				if (iKeyCode > NVImageConst.NV_MAX_KEYCODE) {
					return 0;
				}

				return iKeyCode;
			}
		}

		/// <summary>
		/// convert Keycode to DeviceKeyCode
		/// </summary>
		/// <param name="iKeyCode">int Keycode</param>
		/// <returns>DeviceKeyCode</returns>
		public static string ConvertIntToDeviceKeyCode(int iKeyCode) {
			lock (typeof(NVImageControl)) {
				StringBuilder strDeviceKeyCode = new StringBuilder();

				// 0 and negative values encode to "". Codes from 95*95-95 upward give a first
				// character past 0x7E.
				if (iKeyCode > NVImageConst.NV_MAX_KEYCODE || iKeyCode <= 0) {
					return "";
				}

				strDeviceKeyCode.Append((char)(0x20 + (iKeyCode / 95)));
				strDeviceKeyCode.Append((char)(0x20 + (iKeyCode % 95)));
				return strDeviceKeyCode.ToString();
			}
		}

		/// <summary>
		/// Revice a specified Keycode.
		/// </summary>
		/// <param name="aiOriginalKeyCodeTable">Specified Keycode</param>
		/// <returns>Specified reviced Keycode</returns>
		protected static int[] ReviceKeyCodeTable(int[] aiOriginalKeyCodeTable) {
			int[] aiOriginalKeyCodeTable_New = new int[0];

			//OriginalKeyCodeTable_New Delete Keycode<0
			int iZeroCount = 0;
			// Non-positive entries count as empty and are dropped; the order of the rest is kept.
			for (int i = 0; i < aiOriginalKeyCodeTable.Length; ++i) {
				if (aiOriginalKeyCodeTable[i] <= 0) {
					++iZeroCount;
				}
			}

			//All Keycode<0
			if (iZeroCount == aiOriginalKeyCodeTable.Length) {
				return new int[0];
			}

			//Get Keycode>0
			if ((aiOriginalKeyCodeTable.Length - iZeroCount) > NVImageConst.NV_MAX_KEYCODE) {
				aiOriginalKeyCodeTable_New = new int[NVImageConst.NV_MAX_KEYCODE];
			}
			else {
				aiOriginalKeyCodeTable_New =
					new int[aiOriginalKeyCodeTable.Length - iZeroCount];
			}

			int j = 0;
			for (int i = 0; i < aiOriginalKeyCodeTable.Length; ++i) {
				if (aiOriginalKeyCodeTable[i] > 0) {
					aiOriginalKeyCodeTable_New[j] = aiOriginalKeyCodeTable[i];
					++j;
				}

				//Size
				if (j >= NVImageConst.NV_MAX_KEYCODE) {
					break;
				}
			}

			return aiOriginalKeyCodeTable_New;
		}

		/// <summary>
		/// Determine whether the value of NVImageStruct object is right.
		/// </summary>
		/// <param name="aobjNVImageStructs">NVImageStruct Object</param>
		/// <param name="iLevel">Registory Level (1 - 3)</param>
		/// <returns> true: All data are right
		///         false: Either can be used</returns>
		protected virtual bool CheckNVImageStructs(NVImageStruct[] aobjNVImageStructs, int iLevel) {
			bool blReturn = true;
			bool blInitflag = false;

			//Array not specified
			if (aobjNVImageStructs == null) {
				return false;
			}

			//Registory Level Check
			if (iLevel < NVImageConst.NV_REGISTORY_LEVEL1 ||
				iLevel > NVImageConst.NV_REGISTORY_LEVEL3)
			{
				iLevel = NVImageConst.NV_REGISTORY_LEVEL2;
			}

			//Data Type Check
			for (int i = 0; i < aobjNVImageStructs.Length; ++i) {
				NVImageStruct objNVImageStruct = aobjNVImageStructs[i];

				// Null entries are allowed only as a trailing block; a non-null entry after a null
				// fails the whole array.
				if (objNVImageStruct == null) {
					blInitflag = true;
					continue;
				}

				if (blInitflag) {
					blReturn = false;
					break;
				}

				//Keycode
				int iKeyCode = objNVImageStruct.GetKeyCode();
				if (iKeyCode <= 0 ||
					iKeyCode > NVImageConst.NV_MAX_KEYCODE)
				{
					blReturn = false;
					break;
				}

				//FileName
				if (objNVImageStruct.GetFileName().Equals("")) {
					blReturn = false;
					break;
				}

				//ImageWidth
				if (objNVImageStruct.GetImageWidth() < 0) {
					blReturn = false;
					break;
				}

				//ImageHeight
				if (objNVImageStruct.GetImageHeight() < 0) {
					blReturn = false;
					break;
				}

				//PrintingDPI
				if (objNVImageStruct.GetPrintingDPI() < 0) {
					blReturn = false;
					break;
				}

				//UsedColor
				if (objNVImageStruct.GetUsedColor() < 0) {
					blReturn = false;
					break;
				}

				// Level2
				if (iLevel == NVImageConst.NV_REGISTORY_LEVEL2 ||
					iLevel == NVImageConst.NV_REGISTORY_LEVEL3)
				{
					//FileSize
					if (objNVImageStruct.GetFileSize() < 0) {
						blReturn = false;
						break;
					}
				}

				// Level3
				if (iLevel == NVImageConst.NV_REGISTORY_LEVEL3) {
					//TimeStamp
					if (objNVImageStruct.GetTimeStamp() < 0) {
						blReturn = false;
						break;
					}
				}
			}

			return blReturn;
		}

		/// <summary>
		/// Determine whether re-registration is necessary.
		/// </summary>
		/// <param name="aiOrgKeyCodeTable">Specified Keycode</param>
		/// <returns> true: Re-registration is necessary
		///         false: No re-registration is necessary</returns>
		public virtual bool NeedReset(int[] aiOrgKeyCodeTable) {
			int[] aiSpecifiedKeyCode = ReviceKeyCodeTable(aiOrgKeyCodeTable);
			bool blReturn = false;

			//Have registered data
			if (m_NVImageStructs != null) {
				//Not register data
				if (m_iRegistoryCounter == 0) {
					blReturn = true;
				}
				else {
					//Compare Keycode
					if (CompareKeyCode(aiSpecifiedKeyCode, false) != 0) {
						blReturn = true;
					}
				}
			}
			//Not register data
			else {
				blReturn = true;
			}

			return blReturn;
		}

		/// <summary>
		/// Returns the key code of a stored entry equal to the given one at the current level, or
		/// -1. An entry with an empty file name aborts the scan with -1.
		/// </summary>
		public virtual int CheckRegistoryFile(NVImageStruct objNVImageStruct) {
			int iRetKeycode = -1;

			if (m_NVImageStructs != null) {
				for (int i = 0; i < NVImageConst.NV_REGISTORY_MAX; ++i) {
					NVImageStruct getNVImageStruct = m_NVImageStructs[i];

					if (getNVImageStruct == null) {
						break;
					}

					if (getNVImageStruct.GetFileName().Equals("")) {
						return -1;
					}

					if (objNVImageStruct.Equals(getNVImageStruct, m_iLevel)) {
						iRetKeycode = getNVImageStruct.GetKeyCode();
						break;
					}
				}
			}
			else {
				iRetKeycode = -1;
			}

			return iRetKeycode;
		}

		/// <summary>
		/// 未使用となったイメージのキーコードを返却する。
		/// 検索した条件に合致するすべてのキーコードが未使用になるわけではないため、1つだけを返却する。
		/// </summary>
		public virtual int GetDeleteImageKeycode(int iTargetKeycode, NVImageStruct objNVImageStruct) {
			// Scans every entry and keeps the last one whose file name matches, whose checksum
			// differs and whose code equals the target. If none matches, it returns -1.
			int iRetKeycode = -1;

			if (m_NVImageStructs != null) {
				NVImageStruct unUseNVImageStructs = null;
				for (int i = 0; i < NVImageConst.NV_REGISTORY_MAX; ++i) {
					unUseNVImageStructs = m_NVImageStructs[i];

					if (unUseNVImageStructs == null) {
						break;
					}

					if (unUseNVImageStructs.GetFileName().Equals("")) {
						continue;
					}

					if (objNVImageStruct.GetFileName().Equals(unUseNVImageStructs.GetFileName()) &&
						objNVImageStruct.GetCheckSum() != unUseNVImageStructs.GetCheckSum()) {
						if (iTargetKeycode == unUseNVImageStructs.GetKeyCode()) {
							iRetKeycode = unUseNVImageStructs.GetKeyCode();
						}
					}
				}
			}

			return iRetKeycode;
		}

		/// <summary>
		/// Register file.
		/// </summary>
		/// <param name="objNVImageStruct">Image information</param>
		/// <returns> New keycode (1-9025)
		///                     : Return when the registration succeeded
		///         0 or less   : Return when the registration failed</returns>
		public virtual int RegistoryFile(NVImageStruct objNVImageStruct) {
			//Check same image
			int iRetKeycode = CheckRegistoryFile(objNVImageStruct);
			if (iRetKeycode != -1) {
				return iRetKeycode;
			}

			//new instance
			if (m_NVImageStructs == null) {
				// First registration: starts an empty table and makes sure a pending key code
				// exists.
				m_NVImageStructs = new NVImageStruct[NVImageConst.NV_REGISTORY_MAX];

				m_iRegistoryCounter = 0;

				m_aiKeyCodeTable = new int[0];

				if (m_iNewKeyCode == -1) {
					GetNextKeyCode();
				}
			}

			//Registory count check
			if (m_iRegistoryCounter == NVImageConst.NV_REGISTORY_MAX) {
				return -1;
			}

			// The caller's object is stamped with the pending code. It is then cloned, so later
			// changes to the caller's object do not reach the registry.
			objNVImageStruct.SetKeyCode(m_iNewKeyCode);
			m_NVImageStructs[m_iRegistoryCounter] = (NVImageStruct)objNVImageStruct.Clone();

			NVImage.UpdateEntry(m_strLogicalName, m_NVImageStructs);

			// The same pending code is reused until GetNextKeyCode is called again. If that code
			// is already in the table, SetKeyCode skips it but the counter still advances.
			SetKeyCode(m_iNewKeyCode);
			m_iRegistoryCounter++;

			return m_iNewKeyCode;
		}

		/// <summary>
		/// Determine whether the image file can be registered.
		/// </summary>
		/// <returns>bool: Indicator</returns>
		public virtual bool CanRegistoryFile() {
			//Registory count check
			if (m_iRegistoryCounter == NVImageConst.NV_REGISTORY_MAX) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// 指定Keycodeと登録済みKeycode配列とを比較する.
		/// </summary>
		/// <param name="aiKeyCode">指定Keycode</param>
		/// <param name="bAddNewKey">比較する配列にNewKeycodeを加えるかどうかのフラグ</param>
		/// <returns>0       　　　　　: 配列の内容が一致している
		///         1        　　　　　: 指定Keycodeに足りないKeycodeがある
		///         -1       　　　　　: 指定Keycodeに余分Keycodeがある</returns>
		public virtual int CompareKeyCode(int[] aiKeyCode, bool bAddNewKey) {
			int[] aiRevicedKeyCode = ReviceKeyCodeTable(aiKeyCode);
			int[] aiLocalKeyCode;

			//NewKeyCode
			if (m_iNewKeyCode != -1 &&
				bAddNewKey != false &&
				m_aiKeyCodeTable.Length < NVImageConst.NV_REGISTORY_MAX)
			{
				aiLocalKeyCode = new int[m_aiKeyCodeTable.Length + 1];

				Array.Copy(m_aiKeyCodeTable, 0, aiLocalKeyCode, 0, m_aiKeyCodeTable.Length);
				aiLocalKeyCode[m_aiKeyCodeTable.Length] = m_iNewKeyCode;
			}
			else {
				aiLocalKeyCode = m_aiKeyCodeTable;
			}

			// Cleared on every call, so GetFailureKeyCode reflects only the last comparison.
			m_aiFailureKeyCode = new int[0];

			int iRetValue = 0;
			if (ArraysSupport.IsArrayEqual(aiRevicedKeyCode, aiLocalKeyCode)) {
				iRetValue = 0;
			}
			//Lack of Keycode
			else if (aiRevicedKeyCode.Length == aiLocalKeyCode.Length) {
				iRetValue = 1;
			}
			else if (aiRevicedKeyCode.Length < aiLocalKeyCode.Length) {
				iRetValue = 1;

				//Level1
				if (m_iLevel == NVImageConst.NV_REGISTORY_LEVEL1) {
					m_aiFailureKeyCode = CheckFailureKeyCode(aiRevicedKeyCode, aiLocalKeyCode);
				}
			}
			//Extra Keycode
			else {
				iRetValue = -1;
				m_aiFailureKeyCode = CheckFailureKeyCode(aiLocalKeyCode, aiRevicedKeyCode);
			}

			return iRetValue;
		}

		/// <summary>
		/// Compare between two Keycode arrays,
		/// and genarate failure Keycode array that is not in the biggar Keycode array.
		/// </summary>
		/// <param name="aiSmallKeyCode">Small Keycode array</param>
		/// <param name="aiLargeKeyCode">Biggar Keycode array</param>
		/// <returns>failure Keycode array</returns>
		protected virtual int[] CheckFailureKeyCode(int[] aiSmallKeyCode, int[] aiLargeKeyCode) {
			int[] aiFailureKeyCode = new int[0];

			//argument error
			if (aiSmallKeyCode.Length >= aiLargeKeyCode.Length) {
				return aiFailureKeyCode;
			}

			//local variable definition
			int[] aiLocalFailureKeyCode = new int[aiLargeKeyCode.Length + aiSmallKeyCode.Length];
			int[] aiTempKeyCode = new int[aiSmallKeyCode.Length];
			bool bCheckFlag;
			int iFailureCount;

			//コピー配列に小さいKeycode配列の内容をコピーする
			Array.Copy(aiSmallKeyCode, 0, aiTempKeyCode, 0, aiSmallKeyCode.Length);

			iFailureCount = 0;
			for (int i = 0; i < aiLargeKeyCode.Length; ++i) {
				bCheckFlag = false;

				//コピー配列に大きいKeycode配列がある場合は、Keycodeを0にして代入する
				for (int j = 0; j < aiTempKeyCode.Length; ++j) {
					if (aiLargeKeyCode[i] == aiTempKeyCode[j]) {
						// Marks the match as consumed so that duplicates are matched once each.
						// Any leftover non-zero values below are codes found only in the small
						// array.
						aiTempKeyCode[j] = 0;
						bCheckFlag = true;
						break;
					}
				}

				//コピー配列にKeycodeがないため、失敗配列として格納する
				if (!bCheckFlag)
				{
					aiLocalFailureKeyCode[iFailureCount] = aiLargeKeyCode[i];
					iFailureCount++;
				}
			}

			for (int i = 0; i < aiTempKeyCode.Length; ++i) {
				if (aiTempKeyCode[i] != 0) {
					aiLocalFailureKeyCode[iFailureCount] = aiTempKeyCode[i];
					iFailureCount++;
				}
			}

			aiFailureKeyCode = new int[iFailureCount];
			Array.Copy(aiLocalFailureKeyCode, 0, aiFailureKeyCode, 0, iFailureCount);

			return aiFailureKeyCode;
		}

		/// <summary>
		/// Determine whether the Keycode can be used.
		/// </summary>
		/// <param name="iKeyCode">Keycode</param>
		/// <returns>bool: false : Can not be used
		///                true  : Can be used</returns>
		protected virtual bool CheckKeyCode(int iKeyCode) {

			//Keycode 0
			if (iKeyCode == 0) {
				return false;
			}

			//Duplicate check
			for (int i = 0; i < m_aiKeyCodeTable.Length; i++) {
				if (m_aiKeyCodeTable[i] == iKeyCode) {
					return false;
				}
			}

			//Duplicate check (*Excepting two consecutive numbers)
			if (m_iRegistoryCounter == 0) {
				// The first key code must be at least 0x5F, which rules out any code whose first
				// device character would be 0x20.
				if (iKeyCode < 0x5F) {
					return false;
				}
			}
			else {
				//new Kecycode +-1
				if (m_iNewKeyCode != -1) {
					if (iKeyCode == m_iNewKeyCode + 1 ||
						iKeyCode == m_iNewKeyCode - 1)
					{
						return false;
					}
				}

				//Beginning +-1
				if (m_aiKeyCodeTable.Length > 0 &&
					(iKeyCode == m_aiKeyCodeTable[m_aiKeyCodeTable.Length - 1] + 1 ||
					iKeyCode == m_aiKeyCodeTable[m_aiKeyCodeTable.Length - 1] - 1))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Gets print data.
		/// </summary>
		/// <param name="aiSpecifiedKeyCode">Specified Keycode</param>
		/// <returns>Print data</returns>
		public virtual byte[] GetNVCommand(int[] aiSpecifiedKeyCode) {
			lock (this) {
				int[] aiKeyCode = ReviceKeyCodeTable(aiSpecifiedKeyCode);
				// An empty or all-invalid request means every registered code, in table order.
				if (aiKeyCode == null || aiKeyCode.Length == 0) {
					aiKeyCode = m_aiKeyCodeTable;
				}

				byte[] abInputData = new byte[0];
				byte[] abReturnData;

				MemoryStream mstream = new MemoryStream();
				int offset = 0;
				for (int i = 0; i < aiKeyCode.Length; i++) {
					try {
						FileStream fs = new FileStream(m_strSaveDirectory +
										m_strLogicalName + "_" + aiKeyCode[i],
										FileMode.Open,
										FileAccess.Read);
						// Each file is read in full and appended; missing or unreadable files are
						// skipped, so the output may be partial.
						long lnLength = fs.Length - fs.Position;
						abInputData = new byte[lnLength];
						CommonConvert.ReadInput(fs, ref abInputData, 0, abInputData.Length);
						fs.Close();
						mstream.Write(abInputData, offset, abInputData.Length);
					}
					catch (Exception) {
						continue;
					}
				}

				abReturnData = mstream.ToArray();
				return abReturnData;
			}
		}

		/// <summary>
		/// Delete Keycode.
		/// </summary>
		/// <param name="iKeyCode">Keycode</param>
		public virtual void DeleteKeyCode(int iKeyCode) {
			lock (this) {
				// -1 clears the whole registry, in memory, in the command files and in the stored
				// entry.
				if (iKeyCode == -1) {
					if (m_NVImageStructs != null) {
						m_NVImageStructs = null;
					}

					m_aiKeyCodeTable = new int[0];
					m_iRegistoryCounter = 0;
				}
				else {
					int[] aiKeyCode = new int[m_aiKeyCodeTable.Length];
					m_aiKeyCodeTable.CopyTo(aiKeyCode, 0);

					// Sorts the copy, not the table, so slot order in the table stays aligned with
					// m_NVImageStructs.
					int[] aiWkKeyCode = aiKeyCode;
					// Array の要素をソート 
					Array.Sort(aiWkKeyCode);
					// 二分検索 
					if (Array.BinarySearch(aiWkKeyCode, iKeyCode) < 0) {
						return;
					}

					int[] aiReKeyCode = new int[m_aiKeyCodeTable.Length - 1];
					int newCount = 0;
					// Compacts the struct slots in step with the key table, so slot i keeps
					// matching table entry i.
					for (int i = 0; i < m_aiKeyCodeTable.Length; i++) {
						if (iKeyCode == m_aiKeyCodeTable[i]) {
							m_NVImageStructs[i] = null;
							m_iRegistoryCounter--;
						}
						else {
							aiReKeyCode[newCount] = m_aiKeyCodeTable[i];
							NVImageStruct objNVImgStruct = m_NVImageStructs[i];
							m_NVImageStructs[i] = null;
							m_NVImageStructs[newCount] = objNVImgStruct;
							newCount++;
						}
					}

					m_aiKeyCodeTable = aiReKeyCode;
				}

				// Runs after the table update, so the files for removed codes are the ones
				// deleted.
				DeleteCommandFile();

				NVImage.UpdateEntry(m_strLogicalName, m_NVImageStructs);
			}
		}

		/// <summary>
		/// Gets the NVImage delete command.
		/// </summary>
		/// <param name="iKeyCode">Keycode</param>
		/// <returns>Command Data</returns>
		public byte[] GetDeleteNVImageCommand(int iKeyCode) {
			byte[] abCommand = new byte[0];

			if (iKeyCode == -1) {
				// Fixed command bytes used for the delete-all case.
				abCommand = new byte[] { 0x1D, 0x28, 0x4C ,0x05 ,0x00 ,0x30, 0x41, 0x43, 0x4C, 0x52 };
			}
			else {
				MemoryStream mstream = new MemoryStream();
				byte[] commandTop = new byte[] { 0x1D, 0x28, 0x4C ,0x04 ,0x00 ,0x30, 0x42 };
				mstream.Write(commandTop, 0, commandTop.Length);
				// Appends the 2-character device code. An out-of-range code yields "" and so a
				// command with no key bytes.
				byte[] code = CommonConvert.ToByteArray(ConvertIntToDeviceKeyCode(iKeyCode));
				mstream.Write(code, 0, code.Length);
				abCommand = mstream.ToArray();
			}

			return abCommand;
		}

		/// <summary>
		/// Delete Command File.
		/// </summary>
		protected virtual void DeleteCommandFile() {
			lock (this) {
				DirectoryInfo dir = new DirectoryInfo(m_strSaveDirectory);
				FileInfo[] info = dir.GetFiles();

				int end = -1;
				string fileName = "";
				string scanKeyCode = "";
				bool blRet = false;

				for (int i = 0; i < info.Length; i++) {
					blRet = false;
					// Matches on a substring anywhere in the name. Names whose suffix is not an
					// integer are skipped by the catch.
					if (!Directory.Exists(info[i].FullName) &&
						info[i].Name.IndexOf(m_strLogicalName + "_") != -1) {
						end = info[i].Name.LastIndexOf(m_strSaveDirectory);
						if (end != -1) {
							fileName = info[i].Name.Substring(end + 1);
						}
						else {
							fileName = info[i].Name;
						}
						try {
							scanKeyCode = fileName.Substring(m_strLogicalName.Length + 1);
							int iScanKeycode = int.Parse(scanKeyCode);
							blRet = true;

							// Deletes only the files whose code is not in the current key table.
							for (int j = 0; j < m_aiKeyCodeTable.Length; ++j) {
								if (iScanKeycode == m_aiKeyCodeTable[j]) {
									blRet = false;
									break;
								}
							}

						}
						catch (Exception) {
							continue;
						}

						if (blRet) {
							try {
								if (System.IO.File.Exists(info[i].FullName)) {
									System.IO.File.Delete(info[i].FullName);
								}
								else if (System.IO.Directory.Exists(info[i].FullName)) {
									System.IO.Directory.Delete(info[i].FullName);
								}
							}
							catch (Exception) {
							}
						}
					}
				}
			}
		}
	}
}
