// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/nv/NVImage.cs).
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.nv
{
    /// <summary>
    /// NVイメージの管理クラス記録イメージ No4014-01h
    /// </summary>
    public class NVImage
    {
        //ハッシュテーブル
        /// <summary>
        /// ハッシュテーブル
        /// </summary>
        protected static Hashtable g_objProperties;					// ハッシュテーブル

        // ディレクトリ
        /// <summary>
        /// ディレクトリ
        /// </summary>
        protected static string g_strSaveDirectory = "";			// ディレクトリ

        // 保持情報リスト
        /// <summary>
        /// 保持情報リスト
        /// </summary>
        protected static ArrayList g_vStructs;						// 保持情報リスト

        // 保持登録済みプリンター名リスト
        /// <summary>
        /// 保持登録済みプリンター名リスト
        /// </summary>
        protected static string[] g_astrLogicalName;				// 保持登録済みプリンター名リスト

        // 更新日時
        /// <summary>
        /// 更新日時
        /// </summary>
        protected static long g_lUpdateTime = 0;					// 更新日時

        // 保持オブジェクトリスト
        /// <summary>
        /// 保持オブジェクトリスト
        /// </summary>
        protected static ArrayList g_vControl;						// 保持オブジェクトリスト

        /// <summary>
        /// ファイル名
        /// </summary>
        protected static string g_strFileName = "";

        /// <summary>
        /// レベル3の時、情報を更新するか？
        /// true:情報を更新する
        /// </summary>
        protected static bool g_bUpdate = true;

        /// <summary>
        /// スタティック初期化
        /// </summary>
        static NVImage()
        {
            // The collections are created before the file is read, so a failed load inside the try
            // still leaves them non-null and empty.
            g_objProperties = new Hashtable();
            g_vStructs = new ArrayList(0);
            g_astrLogicalName = new string[0];
            g_vControl = new ArrayList(0);

            // Any exception while loading or saving is swallowed. The class then starts with
            // whatever state had been reached, and g_bUpdate may still be true.
            try
            {
                // 情報ファイルの取得
                RetrieveInfomationFile();

                // 現在のカレンダー取得
                Calendar objNowCalendar = new GregorianCalendar();

                // 更新日のカレンダー取得
                Calendar objUpdateCalendar = new GregorianCalendar();
                // g_lUpdateTime is kept in milliseconds, that is ticks / 10000.
                CalendarManager.manager.SetDateTime(objUpdateCalendar, new System.DateTime(g_lUpdateTime * 10000));

                // 同じ日であれば更新しない
                // The stored and current dates are compared by day of the year (field 6) and year
                // (field 1). If both match, g_bUpdate goes false, so level-3 requests keep their
                // saved registrations instead of clearing them, which limits resets to at most
                // once a day.
                if (CalendarManager.manager.Get(objNowCalendar, 6) == CalendarManager.manager.Get(objUpdateCalendar, 6)
                    && CalendarManager.manager.Get(objNowCalendar, 1) == CalendarManager.manager.Get(objUpdateCalendar, 1))
                {
                    g_bUpdate = false;
                }

                g_lUpdateTime = DateTime.Now.Ticks / 10000;

                // 更新日時を取得し上書きする。
                UpdateInfomationFile();
            }
            catch (System.Exception)
            {
                // 何もしない
            }
        }

        /// <summary>
        /// プリンター名からNVイメージ情報コントローラーインスタンスを返す
        /// </summary>
        /// <param name="strLogicalName">プリンター名</param>
        /// <param name="iLevel">レベル(固定3で渡されることを想定)</param>
        /// <returns>NVイメージ情報コントローラーインスタンス</returns>
        public static NVImageControl GetInstance(string strLogicalName, int iLevel)
        {
            // 指定したデバイスにエントリーが無い場合はnullを返す
            if (strLogicalName == null || strLogicalName.Equals(""))
            {
                // Null or empty names get null, so callers such as CheckNVImage must handle a null
                // control.
                return null;
            }

            // 管理オブジェクト宣言
            NVImageControl objNVControl = null;

            // 管理オブジェクト作成済み確認
            for (int i = 0; i < g_vControl.Count; i++)
            {
                // オブジェクト取得
                objNVControl = (NVImageControl)g_vControl[i];
                // Controls are cached per logical name for the process's lifetime. A second call
                // ignores iLevel and returns the first control created.
                if (strLogicalName.Equals(objNVControl.GetLogicalName()))
                {
                    return objNVControl;
                }
            }

            // 新規追加判定
            int iPosition = FindEntry(strLogicalName);

            // デバイスが設定情報に見つからなかった場合
            NVImageStruct[] objNVImageStructs = new NVImageStruct[NVImageConst.NV_REGISTORY_MAX];
            if (iPosition != -1)
            {
                // 該当するデバイスの登録データ削除
                if (iLevel == NVImageConst.NV_REGISTORY_LEVEL3 && g_bUpdate)
                {
                    // At level 3 on the first run of the day, the saved registrations are replaced
                    // by an empty array, so the printer's images are registered again.
                    g_vStructs[iPosition] = objNVImageStructs;
                }
                else
                {
                    objNVImageStructs = (NVImageStruct[])g_vStructs[iPosition];
                }
            }
            else
            {
                // 新規の場合
                g_vStructs.Add(objNVImageStructs);

                // g_vStructs and g_astrLogicalName are parallel lists. Each new name is appended
                // at the same index its struct array was added at.
                if (g_astrLogicalName.Length == 0)
                {
                    g_astrLogicalName = new string[1];
                    g_astrLogicalName[0] = strLogicalName;
                }
                else
                {
                    // ロジカルネームの保持情報を追加
                    string[] astrLocicalNames = new string[g_astrLogicalName.Length + 1];
                    Array.Copy(g_astrLogicalName, 0, astrLocicalNames, 0, g_astrLogicalName.Length);
                    astrLocicalNames[g_astrLogicalName.Length] = strLogicalName;

                    g_astrLogicalName = null;
                    g_astrLogicalName = astrLocicalNames;
                }
            }

            // 新規オブジェクト作成
            objNVControl = new NVImageControl(strLogicalName, objNVImageStructs, iLevel, g_strSaveDirectory);
            // 作成したオブジェクトを保持する
            g_vControl.Add(objNVControl);

            // 情報ファイルを更新する
            UpdateInfomationFile();

            return objNVControl;
        }

        /// <summary>
        /// entryをNVImageStruct配列に変換
        /// </summary>
        /// <returns>entryを基にしたNVイメージ情報配列</returns>
        public static NVImageStruct[] ConvertEntryToStructs()
        {
            NVImageStruct[] objNVImageStructs = new NVImageStruct[NVImageConst.NV_REGISTORY_MAX];

            // Entries File1, File2 and so on are read in order, and the first missing one stops
            // the loop, so a gap hides every later entry.
            for (int i = 0; i < NVImageConst.NV_REGISTORY_MAX; i++)
            {
                // 識別名を取得
                string strData = (string)GetPropertyValue("File" + Convert.ToString(i + 1));

                if (strData == null || strData.Length == 0)
                {
                    break;
                }

                objNVImageStructs[i] = new NVImageStruct();
                if (objNVImageStructs[i] == null)
                {
                    return null;
                }

                // 文字列分割
                NameValueCollection objNameValuePair = new NameValueCollection();
                // Each pair must contain "="; a pair without it throws IndexOutOfRangeException,
                // which is outside the try and so leaves this method. A comma inside a value would
                // split the pair wrongly.
                foreach (string strTemp in strData.Split(char.Parse(",")))
                {
                    string[] astrTemp = strTemp.Split(char.Parse("="));
                    objNameValuePair.Add(astrTemp[0], astrTemp[1]);
                }

                try
                {
                    string strFileName = objNameValuePair[NVImageConst.NV_KEY_FILE_NAME];
                    if (strFileName == null || strFileName.Length == 0)
                    {
                        return null;
                    }

                    objNVImageStructs[i].SetFileName(strFileName);
                    objNVImageStructs[i].SetFileSize(int.Parse(objNameValuePair[NVImageConst.NV_KEY_FILE_SIZE]));
                    objNVImageStructs[i].SetTimeStamp(long.Parse(objNameValuePair[NVImageConst.NV_KEY_TIME_STAMP]));
                    objNVImageStructs[i].SetImageWidth(int.Parse(objNameValuePair[NVImageConst.NV_KEY_IMAGE_WIDTH]));
                    objNVImageStructs[i].SetImageHeight(int.Parse(objNameValuePair[NVImageConst.NV_KEY_IMAGE_HEIGHT]));
                    objNVImageStructs[i].SetPrintingDPI(int.Parse(objNameValuePair[NVImageConst.NV_KEY_PRINTING_DPI]));
                    objNVImageStructs[i].SetUsedColor(int.Parse(objNameValuePair[NVImageConst.NV_KEY_USED_COLOR]));
                    objNVImageStructs[i].SetReducingColorType(int.Parse(objNameValuePair[NVImageConst.NV_KEY_REDUCING_COLOR_TYPE]));
                    objNVImageStructs[i].SetAlignment(int.Parse(objNameValuePair[NVImageConst.NV_KEY_ALIGNMENT]));
                    objNVImageStructs[i].SetCheckSum(int.Parse(objNameValuePair[NVImageConst.NV_KEY_CHECK_SUM]));
                    objNVImageStructs[i].SetKeyCode(int.Parse(objNameValuePair[NVImageConst.NV_KEY_KEYCODE]));
                }
                catch (System.Exception)
                {
                    // A missing key gives a null string, so int.Parse throws and the whole device
                    // loads as null instead of being partly loaded.
                    return null;
                }
            }

            if (objNVImageStructs[0] == null)
            {
                return null;
            }
            else
            {
                return objNVImageStructs;
            }
        }

        /// <summary>
        /// NVImageStruct配列をentryに変換
        /// </summary>
        /// <param name="aobjNVImageStructs">変換対象のNVイメージ情報配列</param>
        /// <returns>ArrayList entryに格納した文字列群</returns>
        public static ArrayList ConvertStructsToEntry(NVImageStruct[] aobjNVImageStructs)
        {
            ArrayList entry = new ArrayList(0);

            if (aobjNVImageStructs == null)
            {
                return null;
            }

            for (int idx = 0; idx < NVImageConst.NV_REGISTORY_MAX; idx++)
            {
                // A null first slot means nothing is registered, and null is returned instead of
                // an empty list. Later entries stop at the first null slot.
                if (aobjNVImageStructs[idx] == null)
                {
                    if (idx == 0)
                    {
                        entry = null;
                        return null;
                    }
                    break;
                }

                // 文字列作成
                StringBuilder objSB = new StringBuilder();

                objSB.Append("FileName=");
                objSB.Append(aobjNVImageStructs[idx].GetFileName() + ",");
                objSB.Append("FileSize=");
                objSB.Append(Convert.ToString(aobjNVImageStructs[idx].GetFileSize()) + ",");
                objSB.Append("TimeStamp=");
                objSB.Append(Convert.ToString(aobjNVImageStructs[idx].GetTimeStamp()) + ",");
                objSB.Append("ImageWidth=");
                objSB.Append(Convert.ToString(aobjNVImageStructs[idx].GetImageWidth()) + ",");
                objSB.Append("ImageHeight=");
                objSB.Append(Convert.ToString(aobjNVImageStructs[idx].GetImageHeight()) + ",");
                objSB.Append("PrintingDPI=");
                objSB.Append(Convert.ToString(aobjNVImageStructs[idx].GetPrintingDPI()) + ",");
                objSB.Append("UsedColor=");
                objSB.Append(Convert.ToString(aobjNVImageStructs[idx].GetUsedColor()) + ",");
                objSB.Append("ReducingColorType=");
                objSB.Append(Convert.ToString(aobjNVImageStructs[idx].GetReducingColorType()) + ",");
                objSB.Append("Alignment=");
                objSB.Append(Convert.ToString(aobjNVImageStructs[idx].GetAlignment()) + ",");
                objSB.Append("CheckSum=");
                objSB.Append(Convert.ToString(aobjNVImageStructs[idx].GetCheckSum()) + ",");
                objSB.Append("KeyCode=");
                // KeyCode has to stay last with no trailing comma. The loader omits the comma only
                // after KeyCode.
                objSB.Append(Convert.ToString(aobjNVImageStructs[idx].GetKeyCode()));

                // プロパティにデータを追加
                AddProperty("File" + Convert.ToString(idx + 1), objSB.ToString());

                // entryを返す変数にデータを追加
                entry.Add(objSB.ToString());
            }
            return entry;
        }

        /// <summary>
        /// 指定したプリンタの設定情報の格納位置を返す
        /// </summary>
        /// <param name="strLogicalName">プリンターロジカルネーム</param> 
        /// <returns>格納位置</returns>
        public static int FindEntry(string strLogicalName)
        {
            int iPosition = -1;

            for (int i = 0; i < g_astrLogicalName.Length; i++)
            {
                if (strLogicalName.Equals(g_astrLogicalName[i]))
                {
                    iPosition = i;
                    break;
                }
            }

            // iPositionが-1のとき、設定情報なし。
            return iPosition;
        }

        /// <summary>
        /// 格納位置の登録情報を更新
        /// </summary>
        /// <param name="strLogicalName">ロジカルネーム</param> 
        /// <param name="aobjNVImageStructs">更新情報</param>
        public static void UpdateEntry(string strLogicalName, NVImageStruct[] aobjNVImageStructs)
        {
            int iPosition = FindEntry(strLogicalName);

            // iPosition is -1 for an unknown name, which throws ArgumentOutOfRangeException. The
            // name must already be registered through GetInstance.
            g_vStructs[iPosition] = aobjNVImageStructs;

            g_lUpdateTime = DateTime.Now.Ticks / 10000;

            UpdateInfomationFile();
        }

        /// <summary>
        /// 情報ファイルの取得
        /// </summary>
        public static void RetrieveInfomationFile()
        {
            // This locks on the type object, the same lock UpdateInfomationFile takes.
            lock (typeof(NVImage))
            {
                // ファイル名とパスが指定されていない場合
                if (g_strSaveDirectory.Equals(""))
                {
                    // The temporary path gets a separator appended because the file name is
                    // concatenated directly in SaveEntry and LoadEntry.
                    g_strSaveDirectory = XMLParser.GetServiceTemporaryPath("NVImage") + Path.DirectorySeparatorChar;
                }
                else
                {
                    // ディレクトリがなければ作成する
                    System.IO.Directory.CreateDirectory(g_strSaveDirectory);
                }

                g_strFileName = "mivolix_nv.xml";

                // ロード
                LoadEntry();
            }
        }

        /// <summary>
        /// 情報ファイルを更新
        /// </summary>
        public static void UpdateInfomationFile()
        {
            lock (typeof(NVImage))
            {
                // エントリー作成
                ArrayList entry = new ArrayList(0);

                //
                // PropertyListを保存
                //
                Hashtable objhashPending = (Hashtable)(g_objProperties.Clone());
                // The master record is built in a cleared table so that it holds only the device
                // name and update time. The pending properties are restored afterwards.
                g_objProperties.Clear();

                // マスターネームを追加
                AddProperty(NVImageConst.NV_KEY_DEVICE_NAME, "NVInfo");
                AddProperty(NVImageConst.NV_UPDATE_TIME, Convert.ToString(g_lUpdateTime));
                // The first element is a Hashtable, which SaveEntry treats as the master record.
                // Every later element is a device list.
                entry.Add(g_objProperties);

                // 保持しておいた情報を戻す
                g_objProperties = (Hashtable)(objhashPending.Clone());

                // NVInfomation用にハッシュを再作成
                objhashPending.Clear();

                // 各デバイスの情報ファイルを作成
                for (int i = 0; i < g_vStructs.Count; ++i)
                {
                    // 情報器取得
                    ArrayList objEntry = ConvertStructsToEntry((NVImageStruct[])g_vStructs[i]);

                    // ロジカルネームを追加
                    if (objEntry != null)
                    {
                        // ConvertStructsToEntry also adds properties. Because AddProperty never
                        // overwrites, only the first device's values stick in g_objProperties.
                        AddProperty(NVImageConst.NV_KEY_DEVICE_NAME, g_astrLogicalName[i]);
                        entry.Add(objEntry);
                    }
                }

                // オブジェクトの登録
                try
                {
                    // Save failures are ignored, so the in-memory state can move ahead of the file
                    // on disk.
                    SaveEntry(entry.GetEnumerator());
                }
                catch (System.Exception)
                {
                    //エラーは無視
                }
            }
        }

        /// <summary>
        /// プロパティ追加メソッド。
        /// プロパティ名と、値を格納します。
        /// プロパティ名が指定されていない場合には(null)何もしません。
        /// 値がnullの場合も何もしません。
        /// </summary>
        /// <param name="strpropName">プロパティ名</param>
        /// <param name="objPropValue">プロパティの値</param>
        protected static void AddProperty(string strpropName, System.Object objPropValue)
        {
            if (strpropName == null || objPropValue == null)
            {
                return;
            }

            // リカバリ用に保存を行わなくても済むように、パースを行う前に保存する。
            // 保存手続き
            if (!g_objProperties.Contains(strpropName))
            {
                // An existing key is kept and the new value is dropped. Callers that want to
                // replace a value must clear the table first.
                g_objProperties[strpropName] = objPropValue;
            }
        }

        /// <summary>
        /// ハッシュテーブルから要素の削除をおこないます。<br />
        /// </summary>
        /// <param name="hashtable">ハッシュテーブル</param>
        /// <param name="key">検索キー</param>
        /// <returns></returns>
        public static System.Object HashTableRemove(Hashtable hashtable, System.Object key)
        {
            System.Object objRetObject = hashtable[key];
            hashtable.Remove(key);
            return objRetObject;
        }

        /// <summary>
        /// プロパティ名からプロパティの値を返します。
        /// </summary>
        /// <param name="propName">プロパティ名</param>
        /// <returns>プロパティの値</returns>
        public static System.Object GetPropertyValue(string propName)
        {
            return g_objProperties[propName];
        }

        /// <summary>
        /// エントリの保存
        /// </summary>
        /// <param name="objEntries">保存対象のデータ</param>
        protected static void SaveEntry(IEnumerator objEntries)
        {
            int iCount = 0;

            NVImageParser objParser = new NVImageParser();
            objParser.CreateEmptyDocument(4);
            objParser.CreateElement(1, "NVImage");

            while (objEntries.MoveNext())
            {
                // マスター情報の場合
                if (objEntries.Current is Hashtable)
                {
                    // Reading the master record sets g_lUpdateTime to the value just written, and
                    // the root keeps it for LoadEntry.
                    if (((string)((Hashtable)objEntries.Current)[NVImageConst.NV_KEY_DEVICE_NAME]).Equals(NVImageConst.NV_MASTAR_NAME))
                    {
                        g_lUpdateTime = long.Parse((string)((Hashtable)objEntries.Current)[NVImageConst.NV_UPDATE_TIME]);
                        objParser.SetAttribute(1, NVImageConst.NV_UPDATE_TIME, Convert.ToString(g_lUpdateTime));
                    }
                }
                else
                {
                    // Records without images were not added to the list, so they are passed
                    // over here as well.
                    while (g_vStructs[iCount] == null || ((NVImageStruct[])g_vStructs[iCount])[0] == null)
                    {
                        iCount++;
                    }
                    // NVイメージ情報取得
                    NVImageStruct[] objNVImageStructs = (NVImageStruct[])g_vStructs[iCount];

                    if (objNVImageStructs != null)
                    {
                        // ロジカルネーム
                        objParser.CreateElement(2, "LogicalName");
                        objParser.SetAttribute(2, "Name", g_astrLogicalName[iCount]);

                        for (int i = 0; i < objNVImageStructs.Length; i++)
                        {
                            if (objNVImageStructs[i] != null)
                            {
                                // 登録情報
                                objParser.CreateElement(3, "Item");
                                objParser.SetAttribute(3, "Name", "RegisteredNumber" + Convert.ToString(i));

                                // ファイル名
                                objParser.CreateElement(4, "Data");
                                objParser.SetAttribute(4, "Name", "FileName");
                                objParser.SetAttribute(4, "Value", objNVImageStructs[i].GetFileName());
                                objParser.AppendNode(4);

                                // ファイルサイズ
                                objParser.CreateElement(4, "Data");
                                objParser.SetAttribute(4, "Name", "FileSize");
                                objParser.SetAttribute(4, "Value", Convert.ToString(objNVImageStructs[i].GetFileSize()));
                                objParser.AppendNode(4);

                                // タイムスタンプ
                                objParser.CreateElement(4, "Data");
                                objParser.SetAttribute(4, "Name", "TimeStamp");
                                objParser.SetAttribute(4, "Value", Convert.ToString(objNVImageStructs[i].GetTimeStamp()));
                                objParser.AppendNode(4);

                                // イメージ横サイズ
                                objParser.CreateElement(4, "Data");
                                objParser.SetAttribute(4, "Name", "ImageWidth");
                                objParser.SetAttribute(4, "Value", Convert.ToString(objNVImageStructs[i].GetImageWidth()));
                                objParser.AppendNode(4);

                                // イメージ縦サイズ
                                objParser.CreateElement(4, "Data");
                                objParser.SetAttribute(4, "Name", "ImageHeight");
                                objParser.SetAttribute(4, "Value", Convert.ToString(objNVImageStructs[i].GetImageHeight()));
                                objParser.AppendNode(4);

                                // プリント解像度
                                objParser.CreateElement(4, "Data");
                                objParser.SetAttribute(4, "Name", "PrintingDPI");
                                objParser.SetAttribute(4, "Value", Convert.ToString(objNVImageStructs[i].GetPrintingDPI()));
                                objParser.AppendNode(4);

                                // 使用色
                                objParser.CreateElement(4, "Data");
                                objParser.SetAttribute(4, "Name", "UsedColor");
                                objParser.SetAttribute(4, "Value", Convert.ToString(objNVImageStructs[i].GetUsedColor()));
                                objParser.AppendNode(4);

                                // 減色方法
                                objParser.CreateElement(4, "Data");
                                objParser.SetAttribute(4, "Name", "ReducingColorType");
                                objParser.SetAttribute(4, "Value", Convert.ToString(objNVImageStructs[i].GetReducingColorType()));
                                objParser.AppendNode(4);

                                // アライメント
                                objParser.CreateElement(4, "Data");
                                objParser.SetAttribute(4, "Name", "Alignment");
                                objParser.SetAttribute(4, "Value", Convert.ToString(objNVImageStructs[i].GetAlignment()));
                                objParser.AppendNode(4);

                                // チェックサム
                                objParser.CreateElement(4, "Data");
                                objParser.SetAttribute(4, "Name", "CheckSum");
                                objParser.SetAttribute(4, "Value", Convert.ToString(objNVImageStructs[i].GetCheckSum()));
                                objParser.AppendNode(4);

                                // キーコード
                                objParser.CreateElement(4, "Data");
                                objParser.SetAttribute(4, "Name", "KeyCode");
                                objParser.SetAttribute(4, "Value", Convert.ToString(objNVImageStructs[i].GetKeyCode()));
                                objParser.AppendNode(4);

                                // 登録情報を追加
                                objParser.AppendNode(3);
                            }
                        }

                        // ロジカルネームを追加
                        objParser.AppendNode(2);
                    }
                    // The index advances even when the struct array is null, so it keeps pace with
                    // g_astrLogicalName.
                    iCount++;
                }
            }

            // ルートエレメントを追加
            objParser.AppendNode(1);

            // ファイル名をくっつける
            StringBuilder sbt = new StringBuilder();
            sbt.Append(g_strSaveDirectory);
            sbt.Append(g_strFileName);

            // シリアライズ
            objParser.Serialize(sbt.ToString());

            objParser = null;
        }

        /// <summary>
        /// エントリーのロード
        /// </summary>
        protected static void LoadEntry()
        {
            g_vStructs.Clear();
            g_objProperties.Clear();

            int iLogicalNameCount = 0;

            NVImageParser objParser = new NVImageParser();

            StringBuilder sbt = new StringBuilder();
            sbt.Append(g_strSaveDirectory);
            sbt.Append(g_strFileName);

            // A missing or unreadable file throws from here. In the static constructor that skips
            // the date check and the save.
            objParser.ParseFile(sbt.ToString());

            // リードルートノード
            objParser.ReadRootNode("NVImage");

            // The update time kept on the root; a file without it gives 0.
            long.TryParse(objParser.GetRootAttributeValue(NVImageConst.NV_UPDATE_TIME), out g_lUpdateTime);

            // ロジカルネームの格納個数分ループ
            string[] astrLogicalName = new string[objParser.GetNodesCount()];
            int j = 0;
            while (objParser.HasMoreNodes())
            {
                // The order of names here fixes the indices in g_vStructs, which must keep
                // matching g_astrLogicalName.
                astrLogicalName[j] = objParser.GetCurrentAttributeValue("Name");
                j++;
            }

            // クローン保存
            g_astrLogicalName = (string[])(astrLogicalName.Clone());

            // ロジカルネームで保管してあるデバイスの数をループ
            string strName = "";
            string strValue = "";
            for (j = 0; j < astrLogicalName.Length; j++)
            {
                // 該当するロジカルネームデータに移動
                objParser.MoveChildNode(astrLogicalName[j]);

                //
                // NVイメージ登録情報のロード
                //
                iLogicalNameCount = 0;
                while (objParser.HasMoreNodes())
                {
                    sbt = null;

                    // プロパティ取得
                    while (objParser.HasMoreNodeElements())
                    {
                        if (sbt == null)
                        {
                            sbt = new StringBuilder();
                        }

                        // 属性値を連結しプロパティセットを作成
                        strName = objParser.GetCurrentAttributeValue("Name");
                        strValue = objParser.GetCurrentAttributeValue("Value");
                        sbt.Append(strName);
                        sbt.Append("=");
                        sbt.Append(strValue);

                        if (!strName.Equals(NVImageConst.NV_KEY_KEYCODE))
                        {
                            sbt.Append(",");
                        }
                    }

                    // プロパティに保存
                    if (sbt != null)
                    {
                        // Items are numbered File1, File2 and so on in document order, ignoring
                        // the RegisteredNumber attribute. Only contiguous items survive
                        // ConvertEntryToStructs.
                        AddProperty("File" + Convert.ToString(iLogicalNameCount + 1), sbt.ToString());
                    }
                    iLogicalNameCount++;
                }

                //
                // エントリに登録
                //
                g_vStructs.Add(ConvertEntryToStructs());
                // Properties are cleared for each device so that one device's FileN entries do not
                // carry over to the next.
                g_objProperties.Clear();

                // 親ノードへ
                objParser.BackParentNode();
            }

            objParser = null;
        }

        /// <summary>
        /// NVイメージ保存用ディレクトリ設定
        /// </summary>
        /// <param name="strDirectory">保存用ディレクトリ</param> 
        /// <returns></returns>
        public static void SetNVImageDirectory(string strDirectory)
        {
            // This only takes effect before the first use of NVImage, since the static constructor
            // reads the directory once.
            g_strSaveDirectory = strDirectory;
        }
    }
}
