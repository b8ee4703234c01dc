/*
 * Keeps the records of NV images registered on each logical device, up to nine per device, both in
 * memory and in an XML information file, and hands out one NVImageControl per device name. The
 * static constructor loads the file, notes whether it was last written on the current day, stamps
 * the current time and writes the file back. GetInstance registers names and records in two
 * parallel lists, g_astrLogicalName and g_vStructs, whose indexes must stay aligned; UpdateEntry
 * replaces a record and rewrites the file. Records move between the file and the structs as
 * comma-separated Name=Value strings held in g_objProperties under the keys File1 to File9.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using jp.co.mivolix.upos.core.v1_11_0002.pntr;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.nv
{
	/// <summary>
	///  OPOS Printer サービスオブジェクトの NVイメージ を管理するモジュールです。
	/// </summary>
	/// <since>1.0</since>
	public class NVImage
	{
		/// <summary>
		/// Depth passed to CreateEmptyDocument; the next four constants are the element levels
		/// SaveEntry writes: root, device, item and data.
		/// </summary>
		private const int C_SCHEMA_ROOT = 4;
		private const int C_SCHEMA_LEVEL_NVIMAGE = 1;
		private const int C_SCHEMA_LEVEL_LEVEL = 2;
		private const int C_SCHEMA_LEVEL_ITEM = 3;
		private const int C_SCHEMA_LEVEL_DATA = 4;
		private const string C_XML_NVIMAGE = "NVImage";
		private const string C_STR_DEV = "NVImage";
		/// <summary>
		/// Information file name; it is joined to g_strSaveDirectory by plain concatenation.
		/// </summary>
		private const string C_STR_NVINFO_FILENAME = "mivolix_nv.xml";
		private const string C_STR_LOGICALNAME = "LogicalName";
		/// <summary>
		/// Value of LogicalName that marks the header entry passed to SaveEntry, as opposed to a
		/// device entry.
		/// </summary>
		private const string C_STR_NVINFO = "NVInfo";
		private const string C_STR_UPDATETIME = "UpdateTime";
		private const string C_STR_NAME = "Name";
		private const string C_STR_VALUE = "Value";
		private const string C_STR_ITEM = "Item";
		private const string C_STR_DATA = "Data";
		private const string C_STR_REGISTEREDNUMBER = "RegisteredNumber";
		private const string C_STR_FILENAME = "FileName";
		private const string C_STR_FILESIZE = "FileSize";
		private const string C_STR_TIMESTAMP = "TimeStamp";
		private const string C_STR_IMAGEWITH = "ImageWidth";
		private const string C_STR_IMAGEHEIGHT = "ImageHeight";
		private const string C_STR_PRINTINGDPI = "PrintingDPI";
		private const string C_STR_USEDCOLOR = "UsedColor";
		private const string C_STR_REDUCINGCOLORTYPE = "ReducingColorType";
		private const string C_STR_ALIGNMENT = "Alignment";
		private const string C_STR_CHECKSUM = "CheckSum";
		private const string C_STR_KEYCODE = "KeyCode";

		/// <summary>
		/// NVイメージ情報ファイルへの書き込みプロパティ情報
		/// </summary>
		protected static Hashtable g_objProperties = new Hashtable();
		/// <summary>
		/// 保存先ディレクトリ名
		/// </summary>
		protected static string g_strSaveDirectory = "";
		/// <summary>
		/// ＮＶイメージ構造体
		/// </summary>
		protected static ArrayList g_vStructs = new ArrayList(0);
		/// <summary>
		/// 論理デバイス名
		/// </summary>
		protected static string[] g_astrLogicalName = new string[0];
		/// <summary>
		/// 更新時刻
		/// </summary>
		protected static long g_lUpdateTime = 0;
		/// <summary>
		/// ＮＶイメージコントロールクラス
		/// </summary>
		protected static ArrayList g_vControl = new ArrayList(0);
		/// <summary>
		/// 一時保存するファイル名
		/// </summary>
		protected static string g_strFileName = "";
		/// <summary>
		/// 加工毎に情報ファイルにたいして、更新するか判別するフラグ
		/// </summary>
		protected static bool g_bUpdate = true;

		/// <summary>
		/// Runs before the first use of any static member, including SetNVImageDirectory, so the
		/// first load always uses the service temporary path because g_strSaveDirectory is still
		/// empty then.
		/// </summary>
		static NVImage()
		{
			// Any failure is swallowed: if loading throws, g_bUpdate stays true, the file is not
			// rewritten here, and the type still initialises with whatever state was reached.
			try
			{
				RetrieveInfomationFile();

				// cal1 holds the current time, cal2 the update time loaded from the file; they are
				// compared by day of the year (field 6) and year (field 1).
				Calendar cal1		= new GregorianCalendar();
				Calendar cal2		= new GregorianCalendar();

				// When the file has no stored time, g_lUpdateTime is 0 and this date falls in year
				// 1, so the same-day test fails and g_bUpdate stays true.
				CalendarManager.manager.SetDateTime(cal2, new DateTime(g_lUpdateTime * TimeSpan.TicksPerMillisecond));
				// 同一日か判別する
				if (CalendarManager.manager.Get(cal1, 6) == CalendarManager.manager.Get(cal2, 6)
					&& CalendarManager.manager.Get(cal1, 1) == CalendarManager.manager.Get(cal2, 1))
				{
					// 同じ日なので、情報ファイルを更新しない
					g_bUpdate = false;
				}
				// The time is stored in milliseconds derived from ticks, so it counts from year 1
				// and not from the Unix epoch; the check above turns it back into ticks.
				g_lUpdateTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
				// Writes the new time into the header of the file.
				UpdateInfomationFile();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// 論理デバイス名に対応したＮＶイメージ制御クラスを返します。
		/// </summary>
		/// <param name="strLogicalName">論理デバイス名</param>
		/// <param name="iLevel">NVイメージ情報ファイル更新仕様 Level</param>
		/// <returns>ＮＶイメージクラスのインスタンス</returns>
		public static NVImageControl GetInstance(string strLogicalName, int iLevel)
		{
			// 規定値がかかった場合は、ｎｕｌｌを戻す
			if (strLogicalName == null || strLogicalName.Equals(""))
			{
				// A null or empty name never gets a control.
				return null;
			}

			NVImageControl Control = null;
			// 既に論理デバイス名のコントロールが既にあるかしらべる
			for (int i = 0; i < g_vControl.Count; i++)
			{
				// A device that already has a control gets the same instance again, whatever
				// iLevel is passed this time.
				Control = (NVImageControl)g_vControl[i];
				if (strLogicalName.Equals(Control.GetLogicalName()))
				{
					return Control;
				}
			}

			// 情報ファイルから読みだした内容が無いか探す
			int iIndex = FindEntry(strLogicalName);
			// Nine slots, the same count the conversion loops use; a new device starts with every
			// slot null.
			NVImageStruct[] objNVImageInfo = new NVImageStruct[9];
			// 読みだした内容が存在した場合
			if (iIndex != -1)
			{
				// 更新スペックにＬｖｌ３が来ているときだけ、最新の情報から初期化する
				if ((iLevel == 3) && (g_bUpdate == true))
				{
					// At level 3 on the first run of a day, the loaded record is dropped and the
					// device starts empty; otherwise the control gets the record loaded from the
					// file.
					g_vStructs[iIndex] = objNVImageInfo;
				}
				else
				{
					objNVImageInfo = (NVImageStruct[])g_vStructs[iIndex];
				}
			}
			else
			{
				// 存在しなかった場合、エントリする
				g_vStructs.Add(objNVImageInfo);
				// 論理デバイス名を登録
				// 初めてのエントリだったとき
				if (g_astrLogicalName.Length == 0)
				{
					// The name is appended at the same point as its record, so both share one
					// index, which FindEntry, UpdateEntry and SaveEntry rely on.
					g_astrLogicalName = new string[1];
					g_astrLogicalName[0] = strLogicalName;

				}
				else
				{
					// Arrays cannot grow, so the names are copied into an array one slot longer
					// and the new name takes the last slot.
					string[] astrLogicalName = new string[g_astrLogicalName.Length + 1];
					Array.Copy(g_astrLogicalName, 0, astrLogicalName, 0, g_astrLogicalName.Length);
					astrLogicalName[g_astrLogicalName.Length] = strLogicalName;
					g_astrLogicalName = null;
					g_astrLogicalName = astrLogicalName;
				}
			}
			// The save directory is passed as it stands at this call.
			Control = new NVImageControl(strLogicalName, objNVImageInfo, iLevel, g_strSaveDirectory);
			g_vControl.Add(Control);

			// The file is rewritten for every new control, even when the device was already in the
			// file.
			UpdateInfomationFile();
			return Control;
		}

		/// <summary>
		/// 情報ファイルで管理される情報をＮＶ構造体に変換します。
		/// </summary>
		/// <returns>NVイメージ構造体</returns>
		public static NVImageStruct[] ConvertEntryToStructs()
		{
			// Reads File1 to File9 from g_objProperties, which LoadEntry fills; the first missing
			// or empty key ends the list, so later keys are never read.
			NVImageStruct[] objNVImageStructs = new NVImageStruct[9];
			for (int i = 0; i < 9; i++)
			{
				string strFileProp = (string)GetPropertyValue("File" + Convert.ToString(i + 1));
				if (strFileProp == null)
				{
					break;
				}
				if (strFileProp.Length == 0)
				{
					break;
				}
				objNVImageStructs[i] = new NVImageStruct();
				if (objNVImageStructs[i] == null)
				{
					return null;
				}
				NameValueCollection items = new NameValueCollection();
				// Each property is a string such as FileName=a.bmp,FileSize=120,...,KeyCode=3,
				// split first on commas and then on the equals sign.
				string[] astrItems = strFileProp.Split(',');
				string[] itemValues;
				foreach (string str in astrItems)
				{
					itemValues = str.Split('=');
					items.Add(itemValues[0], itemValues[1]);
				}

				// A missing numeric item makes int.Parse throw on null, and a non-numeric one
				// throws too; either way the whole device yields null, not a partial array.
				try
				{
					string strFileName = items["FileName"];
					// A missing or empty FileName also rejects the whole device.
					if (strFileName == null || strFileName.Length == 0)
					{
						return null;
					}
					objNVImageStructs[i].SetFileName(strFileName);
					objNVImageStructs[i].SetFileSize(int.Parse(items["FileSize"]));
					objNVImageStructs[i].SetTimeStamp(long.Parse(items["TimeStamp"]));
					objNVImageStructs[i].SetImageWidth(int.Parse(items["ImageWidth"]));
					objNVImageStructs[i].SetImageHeight(int.Parse(items["ImageHeight"]));
					objNVImageStructs[i].SetPrintingDPI(int.Parse(items["PrintingDPI"]));
					objNVImageStructs[i].SetUsedColor(int.Parse(items["UsedColor"]));
					objNVImageStructs[i].SetReducingColorType(int.Parse(items["ReducingColorType"]));
					objNVImageStructs[i].SetAlignment(int.Parse(items["Alignment"]));
					objNVImageStructs[i].SetCheckSum(int.Parse(items["CheckSum"]));
					objNVImageStructs[i].SetKeyCode(int.Parse(items["KeyCode"]));
				}
				catch (Exception)
				{
					return null;
				}
			}
			// No File1 means no images, reported as null; LoadEntry stores that null as the
			// device's record.
			if (objNVImageStructs[0] == null)
			{
				return null;
			}
			return objNVImageStructs;
		}

		/// <summary>
		/// ＮＶイメージ構造体から、プロパティー．記録する形に変換します。
		/// </summary>
		/// <param name="aobjNVImageStructs">ＮＶイメージ構造体</param>
		/// <returns>変換後プロパティー</returns>
		public static ArrayList ConvertStructsToEntry(NVImageStruct[] aobjNVImageStructs)
		{
			// Builds each slot in the same format ConvertEntryToStructs parses, with KeyCode last
			// and no trailing comma.
			ArrayList vFileProps = new ArrayList(0);
			if (aobjNVImageStructs == null) return null;
			for (int i = 0; i < 9; i++)
			{
				// A null first slot means the device has no images and gives null; a later null
				// slot ends the list, so slots after a gap are never written.
				if (aobjNVImageStructs[i] == null)
				{
					if (i == 0)
					{
						vFileProps = null;
						return null;
					}
					else
					{
						break;
					}
				}
				StringBuilder objStringBuffer = new StringBuilder();
				objStringBuffer.Append("FileName=");
				objStringBuffer.Append(aobjNVImageStructs[i].GetFileName() + ",");
				objStringBuffer.Append("FileSize=");
				objStringBuffer.Append(Convert.ToString(aobjNVImageStructs[i].GetFileSize()) + ",");
				objStringBuffer.Append("TimeStamp=");
				objStringBuffer.Append(Convert.ToString(aobjNVImageStructs[i].GetTimeStamp()) + ",");
				objStringBuffer.Append("ImageWidth=");
				objStringBuffer.Append(Convert.ToString(aobjNVImageStructs[i].GetImageWidth()) + ",");
				objStringBuffer.Append("ImageHeight=");
				objStringBuffer.Append(Convert.ToString(aobjNVImageStructs[i].GetImageHeight()) + ",");
				objStringBuffer.Append("PrintingDPI=");
				objStringBuffer.Append(Convert.ToString(aobjNVImageStructs[i].GetPrintingDPI()) + ",");
				objStringBuffer.Append("UsedColor=");
				objStringBuffer.Append(Convert.ToString(aobjNVImageStructs[i].GetUsedColor()) + ",");
				objStringBuffer.Append("ReducingColorType=");
				objStringBuffer.Append(Convert.ToString(aobjNVImageStructs[i].GetReducingColorType()) + ",");
				objStringBuffer.Append("Alignment=");
				objStringBuffer.Append(Convert.ToString(aobjNVImageStructs[i].GetAlignment()) + ",");
				objStringBuffer.Append("CheckSum=");
				objStringBuffer.Append(Convert.ToString(aobjNVImageStructs[i].GetCheckSum()) + ",");
				objStringBuffer.Append("KeyCode=");
				objStringBuffer.Append(Convert.ToString(aobjNVImageStructs[i].GetKeyCode()));
				// Also stores the string in g_objProperties; AddProperty keeps the first value
				// under a key, so a File key that is already present stays unchanged.
				AddProperty("File" + Convert.ToString(i + 1), objStringBuffer.ToString());
				vFileProps.Add(objStringBuffer.ToString());
			}
			return vFileProps;
		}

		/// <summary>
		/// 論理デバイス名からインデックスを探す。
		/// </summary>
		/// <param name="strLogicalName">検索する論理デバイス名</param>
		/// <returns>エントリ文字列のインデックス</returns>
		public static int FindEntry(string strLogicalName)
		{
			// Linear search that returns the first matching index or -1; the same index addresses
			// g_vStructs.
			int iResult = -1;
			for (int i = 0; i < g_astrLogicalName.Length; i++)
			{
				if (strLogicalName.Equals(g_astrLogicalName[i]))
				{
					iResult = i;
					break;
				}
			}
			return iResult;
		}

		/// <summary>
		/// ＮＶイメージ構造体配列にする。
		/// </summary>
		/// <param name="strLogicalName">更新する論理デバイス名</param>
		/// <param name="aobjNVImageStructs">情報ファイルで管理する情報</param>
		public static void UpdateEntry(string strLogicalName, NVImageStruct[] aobjNVImageStructs)
		{
			// The name must already be registered; a -1 index makes the ArrayList indexer throw
			// before anything is written.
			int iIndex = FindEntry(strLogicalName);
			g_vStructs[iIndex] = aobjNVImageStructs;
			// Same millisecond count the static constructor stores.
			g_lUpdateTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
			UpdateInfomationFile();
		}

		/// <summary>
		/// NVイメージ情報ファイル内の情報を読み出します。
		/// </summary>
		public static void RetrieveInfomationFile()
		{
			// Locks on the type object, the same lock UpdateInfomationFile takes.
			Monitor.Enter(typeof(NVImage));
			try
			{
				// With no directory set, the service temporary path plus a separator is used and
				// kept for later calls.
				if (g_strSaveDirectory.Equals(""))
				{
					string strDirectory = null;
					strDirectory = XMLParser.GetServiceTemporaryPath(C_STR_DEV);
					g_strSaveDirectory = strDirectory + Path.DirectorySeparatorChar;
				}
				else
				{
					// A directory set through SetNVImageDirectory is created if needed and used as
					// given, so it must end with a separator for the concatenated path to be
					// right.
					Directory.CreateDirectory(g_strSaveDirectory);
				}
				g_strFileName = C_STR_NVINFO_FILENAME;
				LoadEntry();
			}
			finally
			{
				Monitor.Exit(typeof(NVImage));
			}
		}

		/// <summary>
		/// NVイメージ情報ファイルへ情報を上書きします。
		/// </summary>
		public static void UpdateInfomationFile()
		{
			Monitor.Enter(typeof(NVImage));
			try
			{
				ArrayList props = new ArrayList(0);
				// The header must be its own Hashtable in the list. The current properties are set
				// aside and the header is built in the cleared table. That table object goes into
				// the list, and g_objProperties becomes a fresh copy of the saved set, so later
				// AddProperty calls cannot alter the header.
				Hashtable objPropsBackup = (Hashtable)g_objProperties.Clone();
				g_objProperties.Clear();
				AddProperty(C_STR_LOGICALNAME, C_STR_NVINFO);
				AddProperty(C_STR_UPDATETIME, Convert.ToString(g_lUpdateTime));
				props.Add(g_objProperties);
				g_objProperties = (Hashtable)objPropsBackup.Clone();
				objPropsBackup.Clear();
				// Devices whose record converts to null, having no images, are left out of the
				// list.
				for (int i = 0; i < g_vStructs.Count; i++)
				{
					// 情報ファイルに1件ずつ出力
					ArrayList objEntry = ConvertStructsToEntry((NVImageStruct[])g_vStructs[i]);
					if (objEntry != null)
					{
						AddProperty(C_STR_LOGICALNAME, g_astrLogicalName[i]);
						props.Add(objEntry);
					}
				}
				try
				{
					// SaveEntry sees the header as a Hashtable and each device as an ArrayList.
					// Devices whose record is null were not added, and SaveEntry passes over the
					// same records while counting its own index over g_vStructs.
					SaveEntry(props.GetEnumerator());
				}
				catch (Exception)
				{
					// エラーが出ても回復不能は行わない
				}
			}
			finally
			{
				Monitor.Exit(typeof(NVImage));
			}
		}

		/// <summary>
		/// ﾌﾟﾛﾊﾟﾃｨ値ｽﾄｱ関数
		/// </summary>
		protected static void AddProperty(string strpropName, object objPropValue)
		{
			// Null names or values are ignored, and an existing key keeps its first value; callers
			// clear the table to replace values.
			if (strpropName == null || objPropValue == null) return;
			if (g_objProperties.Contains(strpropName) == false)
			{
				g_objProperties[strpropName] = objPropValue;
			}
		}

		/// <summary>
		/// Hashtableのキーに対応するプロパティーを取得し、Hashtableから取得した
		/// ﾌﾟﾛﾊﾟﾃｨ値を削除します。
		/// </summary>
		/// <param name="hashtable">削除対象のハッシュテーブル</param>
		/// <param name="key">削除するキー</param>
		/// <returns>キーに対応するプロパティー</returns>
		public static object HashTableRemove(Hashtable hashtable, object key)
		{
			// Gives null for an absent key, and removing an absent key does nothing.
			object ret = hashtable[key];
			hashtable.Remove(key);
			return ret;
		}

		/// <summary>
		/// property値取得関数
		/// </summary>
		public static object GetPropertyValue(string propName)
		{
			// Returns null for an unknown key, which ConvertEntryToStructs treats as the end of
			// the list.
			return g_objProperties[propName];
		}

		/// <summary>
		/// プロパティ情報を一時ファイルに出力する。
		/// </summary>
		/// <param name="objEntries">アイテムデータモデルのIEnumerator</param>
		protected static void SaveEntry(IEnumerator objEntries)
		{
			// Only the type of each list element matters here: the strings inside a device's
			// ArrayList are not read, and each one just moves the cursor to the next device with
			// images.
			int iIndex = 0;

			NVImageParser document = new NVImageParser();

			// NV_Imageというルートノードを作る
			document.CreateEmptyDocument(C_SCHEMA_ROOT);
			// The document nests NVImage, LogicalName, Item and Data elements, and each Data
			// element holds one field as Name and Value attributes.
			document.CreateElement(C_SCHEMA_LEVEL_NVIMAGE, C_XML_NVIMAGE);

			NVImageStruct[] NVImageStructs = null;

			while (objEntries.MoveNext())
			{
				if (objEntries.Current is Hashtable)
				{
					// Reading the header resets g_lUpdateTime from the header string, and the root
					// keeps it for LoadEntry.
					string strLogicalName = (string)(((Hashtable)objEntries.Current)[C_STR_LOGICALNAME]);
					if (strLogicalName.Equals(C_STR_NVINFO))
					{
						string strUpdatetime = (string)(((Hashtable)objEntries.Current)[C_STR_UPDATETIME]);
						g_lUpdateTime = long.Parse(strUpdatetime);
						document.SetAttribute(C_SCHEMA_LEVEL_NVIMAGE, C_STR_UPDATETIME, strUpdatetime);
					}
				}
				else
				{
					// iIndex counts device positions. Records without images were not added to
					// the list, so they are passed over here as well.
					while (g_vStructs[iIndex] == null || ((NVImageStruct[])g_vStructs[iIndex])[0] == null)
					{
						iIndex++;
					}
					NVImageStructs = (NVImageStruct[])g_vStructs[iIndex];
					if (NVImageStructs != null)
					{
						// Each device element carries its logical name; item names count slots
						// from 0, as RegisteredNumber0, while the File property keys count from 1.
						document.CreateElement(C_SCHEMA_LEVEL_LEVEL, C_STR_LOGICALNAME);
						document.SetAttribute(C_SCHEMA_LEVEL_LEVEL, C_STR_NAME, g_astrLogicalName[iIndex]);
						for (int Count = 0; Count < NVImageStructs.Length; Count++)
						{
							if (NVImageStructs[Count] != null)
							{
								document.CreateElement(C_SCHEMA_LEVEL_ITEM, C_STR_ITEM);
								document.SetAttribute(C_SCHEMA_LEVEL_ITEM, C_STR_NAME,
									C_STR_REGISTEREDNUMBER + Convert.ToString(Count));
								document.CreateElement(C_SCHEMA_LEVEL_DATA, C_STR_DATA);
								document.SetAttribute(C_SCHEMA_LEVEL_DATA, C_STR_NAME, C_STR_FILENAME);
								document.SetAttribute(C_SCHEMA_LEVEL_DATA, C_STR_VALUE, NVImageStructs[Count].GetFileName());
								document.AppendNode(C_SCHEMA_LEVEL_DATA);
								document.CreateElement(C_SCHEMA_LEVEL_DATA, C_STR_DATA);
								document.SetAttribute(C_SCHEMA_LEVEL_DATA, C_STR_NAME, C_STR_FILESIZE);
								document.SetAttribute(C_SCHEMA_LEVEL_DATA, C_STR_VALUE, Convert.ToString(NVImageStructs[Count].GetFileSize()));
								document.AppendNode(C_SCHEMA_LEVEL_DATA);
								document.CreateElement(C_SCHEMA_LEVEL_DATA, C_STR_DATA);
								document.SetAttribute(C_SCHEMA_LEVEL_DATA, C_STR_NAME, C_STR_TIMESTAMP);
								document.SetAttribute(C_SCHEMA_LEVEL_DATA, C_STR_VALUE, Convert.ToString(NVImageStructs[Count].GetTimeStamp()));
								document.AppendNode(C_SCHEMA_LEVEL_DATA);
								document.CreateElement(C_SCHEMA_LEVEL_DATA, C_STR_DATA);
								document.SetAttribute(C_SCHEMA_LEVEL_DATA, C_STR_NAME, C_STR_IMAGEWITH);
								document.SetAttribute(C_SCHEMA_LEVEL_DATA, C_STR_VALUE, Convert.ToString(NVImageStructs[Count].GetImageWidth()));
								document.AppendNode(C_SCHEMA_LEVEL_DATA);
								document.CreateElement(C_SCHEMA_LEVEL_DATA, C_STR_DATA);
								document.SetAttribute(C_SCHEMA_LEVEL_DATA, C_STR_NAME, C_STR_IMAGEHEIGHT);
								document.SetAttribute(C_SCHEMA_LEVEL_DATA, C_STR_VALUE, Convert.ToString(NVImageStructs[Count].GetImageHeight()));
								document.AppendNode(C_SCHEMA_LEVEL_DATA);
								document.CreateElement(C_SCHEMA_LEVEL_DATA, C_STR_DATA);
								document.SetAttribute(C_SCHEMA_LEVEL_DATA, C_STR_NAME, C_STR_PRINTINGDPI);
								document.SetAttribute(C_SCHEMA_LEVEL_DATA, C_STR_VALUE, Convert.ToString(NVImageStructs[Count].GetPrintingDPI()));
								document.AppendNode(C_SCHEMA_LEVEL_DATA);
								document.CreateElement(C_SCHEMA_LEVEL_DATA, C_STR_DATA);
								document.SetAttribute(C_SCHEMA_LEVEL_DATA, C_STR_NAME, C_STR_USEDCOLOR);
								document.SetAttribute(C_SCHEMA_LEVEL_DATA, C_STR_VALUE, Convert.ToString(NVImageStructs[Count].GetUsedColor()));
								document.AppendNode(C_SCHEMA_LEVEL_DATA);
								document.CreateElement(C_SCHEMA_LEVEL_DATA, C_STR_DATA);
								document.SetAttribute(C_SCHEMA_LEVEL_DATA, C_STR_NAME, C_STR_REDUCINGCOLORTYPE);
								document.SetAttribute(C_SCHEMA_LEVEL_DATA, C_STR_VALUE, Convert.ToString(NVImageStructs[Count].GetReducingColorType()));
								document.AppendNode(C_SCHEMA_LEVEL_DATA);
								document.CreateElement(C_SCHEMA_LEVEL_DATA, C_STR_DATA);
								document.SetAttribute(C_SCHEMA_LEVEL_DATA, C_STR_NAME, C_STR_ALIGNMENT);
								document.SetAttribute(C_SCHEMA_LEVEL_DATA, C_STR_VALUE, Convert.ToString(NVImageStructs[Count].GetAlignment()));
								document.AppendNode(C_SCHEMA_LEVEL_DATA);
								document.CreateElement(C_SCHEMA_LEVEL_DATA, C_STR_DATA);
								document.SetAttribute(C_SCHEMA_LEVEL_DATA, C_STR_NAME, C_STR_CHECKSUM);
								document.SetAttribute(C_SCHEMA_LEVEL_DATA, C_STR_VALUE, Convert.ToString(NVImageStructs[Count].GetCheckSum()));
								document.AppendNode(C_SCHEMA_LEVEL_DATA);
								// KeyCode is written last, and LoadEntry depends on that to leave
								// out the trailing comma.
								document.CreateElement(C_SCHEMA_LEVEL_DATA, C_STR_DATA);
								document.SetAttribute(C_SCHEMA_LEVEL_DATA, C_STR_NAME, C_STR_KEYCODE);
								document.SetAttribute(C_SCHEMA_LEVEL_DATA, C_STR_VALUE, Convert.ToString(NVImageStructs[Count].GetKeyCode()));
								document.AppendNode(C_SCHEMA_LEVEL_DATA);
								document.AppendNode(C_SCHEMA_LEVEL_ITEM);
							}
						}
						document.AppendNode(C_SCHEMA_LEVEL_LEVEL);
					}
					iIndex++;
				}
			}
			// The whole document built from the current records overwrites the file.
			document.AppendNode(C_SCHEMA_LEVEL_NVIMAGE);
			StringBuilder objSaveFilePath = new StringBuilder();
			objSaveFilePath.Append(g_strSaveDirectory);
			objSaveFilePath.Append(g_strFileName);
			document.Serialize(objSaveFilePath.ToString());
			document = null;
		}

		/// <summary>
		/// プロパティ情報を一時ファイルを読み込む。
		/// </summary>
		protected static void LoadEntry()
		{
			// Records and properties are cleared before the file is parsed, so if parsing throws,
			// no records remain.
			g_vStructs.Clear();
			g_objProperties.Clear();
			int iIndex = 0;
			NVImageParser document = new NVImageParser();
			StringBuilder objSaveFilePath = new StringBuilder();
			objSaveFilePath.Append(g_strSaveDirectory);
			objSaveFilePath.Append(g_strFileName);
			document.ParseFile(objSaveFilePath.ToString());
			document.ReadRootNode(C_XML_NVIMAGE);
			// The update time kept on the root; a file without it gives 0.
			long.TryParse(document.GetRootAttributeValue(C_STR_UPDATETIME), out g_lUpdateTime);
			// The first pass collects the Name attribute of each device element in file order, and
			// that order becomes the index shared with g_vStructs.
			string[] astrLogicalName = new string[document.GetNodesCount()];
			int iLogicalNameCount = 0;
			while (document.HasMoreNodes())
			{
				astrLogicalName[iLogicalNameCount] = document.GetCurrentAttributeValue(C_STR_NAME);
				iLogicalNameCount++;
			}
			g_astrLogicalName = (string[])astrLogicalName.Clone();
			string strItemAtt = "";
			string strItemVal = "";
			for (iLogicalNameCount = 0; iLogicalNameCount < astrLogicalName.Length; iLogicalNameCount++)
			{
				document.MoveChildNode(astrLogicalName[iLogicalNameCount]);
				iIndex = 0;
				// Each item becomes one File property; iIndex advances even when an item has no
				// Data elements, so a gap in the keys stops ConvertEntryToStructs there.
				while (document.HasMoreNodes())
				{
					objSaveFilePath = null;
					while (document.HasMoreNodeElements())
					{
						if (objSaveFilePath == null)
						{
							objSaveFilePath = new StringBuilder();
						}
						strItemAtt = document.GetCurrentAttributeValue(C_STR_NAME);
						strItemVal = document.GetCurrentAttributeValue(C_STR_VALUE);
						objSaveFilePath.Append(strItemAtt);
						objSaveFilePath.Append("=");
						objSaveFilePath.Append(strItemVal);
						// Example: Data elements FileName=a.bmp then KeyCode=3 give
						// FileName=a.bmp,KeyCode=3; a missing field later makes
						// ConvertEntryToStructs reject the device.
						if (!strItemAtt.Equals(C_STR_KEYCODE))
						{
							objSaveFilePath.Append(",");
						}
					}
					if (objSaveFilePath != null)
					{
						AddProperty("File" + Convert.ToString(iIndex + 1), objSaveFilePath.ToString());
					}
					iIndex++;
				}
				// A null from ConvertEntryToStructs is still added, which keeps the record at the
				// same index as its name.
				g_vStructs.Add(ConvertEntryToStructs());
				// Cleared per device; otherwise AddProperty would keep the previous device's File
				// keys.
				g_objProperties.Clear();
				document.BackParentNode();
			}
			document = null;
		}

		/// <summary>
		/// 情報を一時ファイルに書き込むディレクトリを設定します。
		/// </summary>
		/// <param name="strDirectory">ディレクトリ名</param>
		public static void SetNVImageDirectory(string strDirectory)
		{
			// Only later loads and saves see this value, because the static constructor has
			// already loaded from the default path before this body runs; the string is used as
			// given, so it needs a trailing separator.
			g_strSaveDirectory = strDirectory;
		}
	}
}
