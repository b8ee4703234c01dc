/*
 * Keeps the host-side registry of images held in a printer's non-volatile memory for one logical
 * device: a packed array of NVImageStruct entries, a key code table in the same slot order, and
 * one saved command file per key named logical name, underscore, key code in the save directory.
 * The constructor validates and loads a given array, or deletes stray command files when there is
 * none. GetNextKeyCode draws an unused key, SetRegistorCommand saves command bytes under it, and
 * RegistoryFile stamps it on a new entry and persists the array through NVImage.UpdateEntry.
 * CompareKeyCode and NeedReset match key codes reported by the printer against the table.
 * GetNVCommand joins saved command files for sending, and DeleteKeyCode with
 * GetDeleteNVImageCommand removes entries.
 */
using System;
using System.IO;
using Microsoft.Win32;
using jp.co.mivolix.upos;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.uposcommon.util;
using CommonConvert = jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonConvert;


namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.nv
{
    public class NVImageControl
    {

    //----- Member -----
    protected NVImageStruct[] m_NVImageStructs;
    /// <summary>
    /// Count of filled slots, which is also the slot the next RegistoryFile writes to; 9025 means
    /// full.
    /// </summary>
    protected int             m_iRegistoryCounter;
    //--- 外部からのパラメータ修正禁止。
    protected int[]       m_aiKeyCodeTable = new int[0];
    /// <summary>
    /// Comparison level 1 to 3; the constructor turns any other value into 2, and the level chooses
    /// which fields CheckNVImageStructs checks and is passed to NVImageStruct.Equals.
    /// </summary>
    protected int         m_iLevel = 2;
    /// <summary>
    /// Key from the last GetNextKeyCode, -1 before the first; SetRegistorCommand names the command
    /// file with it and RegistoryFile stamps it on the entry, so both calls must see the same
    /// value.
    /// </summary>
    protected int         m_iNewKeyCode = -1;
    protected string      m_strLogicalName = "";
    /// <summary>
    /// Keys that differ between the two sides of the last CompareKeyCode, reset to empty at the
    /// start of each call.
    /// </summary>
    protected int[]       m_aiFailureKeyCode = new int[0];
    /// <summary>
    /// Joined to file names by plain concatenation, so a supplied directory needs a trailing
    /// separator for files to land inside it.
    /// </summary>
    protected string      m_strSaveDirectory = "";

    /// <summary>
    /// 論理デバイス名を取得します。
    /// </summary>
    public virtual string GetLogicalName() {
        return m_strLogicalName;
    }

    /// <summary>
    /// 画像登録管理レジストリ保存レベルを取得します。
    /// </summary>
    public virtual int GetLevel() {
        return m_iLevel;
    }
    
    //----- Public Methods -----
    //--- Constructor
    /// <summary>
    /// 画像登録管理情報を初期化します。
    /// </summary>
    /// <param name="aobjNVImageStructs">画像登録管理レジストリ情報の配列。</param>
    /// <param name="iLevel">画像登録管理レジストリ保存レベル。1,2,3のいずれか。</param>
    /// <param name="strDir">保存ディレクトリパス。</param>    
    public NVImageControl(string strLogicalName, NVImageStruct[] aobjNVImageStructs, int iLevel, string strDir) {
        m_NVImageStructs = aobjNVImageStructs;
        m_iLevel = iLevel;
        m_strLogicalName = strLogicalName;
        m_strSaveDirectory = strDir;

        m_iRegistoryCounter = 0;

        //引数チックマップ。
        if (m_NVImageStructs != null) {
            // An array larger than the registry capacity is dropped as a whole rather than cut
            // down.
            if (m_NVImageStructs.Length > 9025) {
                //情報欄がオーバーしていた場合はクリア。
                m_NVImageStructs = null;
            }
        }
        if ((m_iLevel < 1) || (m_iLevel > 3)) {
            //レベル指定エラー時はデフォルト設定。
            m_iLevel = 2;
        }
        if (m_NVImageStructs != null) {
            // One invalid entry discards the whole array, which then counts as no registry and
            // leads to the command-file cleanup below.
            if (!CheckNVImageStructs(m_NVImageStructs, m_iLevel)) {
                //情報欄が不正だったらクリア。
                m_NVImageStructs = null;
            }
        }
        //保存ディレクトリが指定されていない場合は
        if ((m_strSaveDirectory == null) || (m_strSaveDirectory.Equals(""))) {
            //デフォルト作成。
            m_strSaveDirectory = "C:\\Temp\\";
            // CreateDirectory returns the existing directory without error when it is already
            // there.
            DirectoryInfo dirtest = Directory.CreateDirectory(m_strSaveDirectory);
        }
        
        //情報欄が活きてたら。
        if (m_NVImageStructs != null) {
            NVImageStruct obj;
            bool breakFlg = false;
            // Rebuilds the key table in slot order and sets the counter to the index of the first
            // null; with no null in 9025 slots the registry is full. Example: entries keyed 200
            // and 310 followed by null give table {200, 310} and counter 2.
            for (int i=0 ; i<9025 ; i++) {
                obj = m_NVImageStructs[i];
                if (obj == null) {
                    m_iRegistoryCounter = i;
                    breakFlg = true;
                    break;
                }
                else {
                    //キーコードテーブル初期チェックマップ。
                    int[] tmp = new int[m_aiKeyCodeTable.Length + 1];
                    Array.Copy(m_aiKeyCodeTable, 0, tmp, 0, m_aiKeyCodeTable.Length);
                    tmp[m_aiKeyCodeTable.Length] = obj.GetKeyCode();
                    m_aiKeyCodeTable = tmp;
                }
            }
            if (!breakFlg) {
                m_iRegistoryCounter = 9025;
            }
        }
        else {
            //指定がなくて初期化の時はCD_*ファイルを消しておきます。
            DeleteCommandFile();
        }
    }

    /// <summary>
    /// 次に使用するキーコードを採番して返します。
    /// </summary>
    public virtual int GetNextKeyCode() {
        int iKeyCode = 0;
        Random rnd = new Random();
        // Seeded from the clock in milliseconds (Ticks / 10000); values 0 to 9024 are drawn until
        // CheckKeyCode accepts one. The key only replaces m_iNewKeyCode and joins the table later,
        // when RegistoryFile calls SetKeyCode.
        rnd = new Random((int)(System.DateTime.Now.Ticks / 10000L));
        do {
            iKeyCode = rnd.Next() % 9025;
            if (iKeyCode < 0) {
                iKeyCode *= -1;
            }
        } while (!CheckKeyCode(iKeyCode));
        m_iNewKeyCode = iKeyCode;
        return m_iNewKeyCode;
    }

    /// <summary>
    /// キーコードを設定します。
    /// </summary>
    protected virtual void SetKeyCode(int iKeyCode) {
        lock (this) {
            //キーコードがチェック正常だったら。
            if (CheckKeyCode(iKeyCode)) {
                int[] tmp;
                tmp = new int[m_aiKeyCodeTable.Length + 1];
                Array.Copy(m_aiKeyCodeTable, 0, tmp, 0, m_aiKeyCodeTable.Length);
                tmp[m_aiKeyCodeTable.Length] = iKeyCode;
                m_aiKeyCodeTable = tmp;
            }
        }
    }
    
    /// <summary>
    /// NVIMAGE CD文コマンドバイト列を保存します。
    /// </summary>
    public virtual void SetRegistorCommand(byte[] abCommand) {
        lock (this) {
            try {
                // Same name pattern that GetNVCommand reads and DeleteCommandFile parses; an
                // existing file is replaced, and a write error is swallowed, so a lost file shows
                // up only as a gap in GetNVCommand's output.
                FileStream fs = new FileStream(m_strSaveDirectory + m_strLogicalName + "_" + m_iNewKeyCode.ToString(), FileMode.Create);
                fs.Write(abCommand, 0, abCommand.Length);
                fs.Close();
            }
            catch (Exception exception) {
                //CD文コマンドのファイル書き込み失敗時は無視。
            }
        }
    }
    
    /// <summary>
    /// 不正キーコードテーブルを取得します。
    /// </summary>
    public virtual int[] GetFailureKeyCode() {
        return m_aiFailureKeyCode;
    }

    /// <summary>
    /// ShiftJISコードのデータをint配列に展開します。
    /// </summary>
    public static int[] ConvertKeyCodeStringToIntArray(string strKeyCode, bool bSeparated) {
        lock (typeof(NVImageControl)) {
            int[] iKeyCodeTable = new int[0];
            //---引数失格。
            if ((strKeyCode == null) || (strKeyCode.Equals(""))) {
                return new int[0];
            }
            
            // Comma form: each token is trimmed and parsed, so " 5, 7 ,9" gives {5, 7, 9}; one
            // non-numeric token empties the whole result.
            if (bSeparated) {
                Tokenizer sTok = new Tokenizer(strKeyCode, ",");
                iKeyCodeTable = new int[sTok.Count];
                int j = 0;
                while (sTok.HasMoreTokens()) {
                    try {
                        iKeyCodeTable[j] = int.Parse(sTok.NextToken().Trim());
                    }
                    catch (FormatException exception) {
                        //数値換算失敗時は内容情報を空にする。
                        return new int[0];
                    }
                    j++;
                }
            }
            else {
                //デバイス単位の登録確認テーブル取得。
                if ((strKeyCode.Length % 2) == 1) {
                    // Two characters make one key, so an odd length cannot be split and gives an
                    // empty table.
                    return new int[0];
                }
                int iLength = strKeyCode.Length / 2;
                iKeyCodeTable = new int[iLength];
                for (int i=0 ; i<iLength ; i++) {
                    // Example: "!!" gives ((33 - 32) * 95) + (33 - 32) = 96; a pair that fails
                    // conversion becomes 0, which ReviceKeyCodeTable later drops.
                    iKeyCodeTable[i] = ConvertDeviceKeyCodeToInt(strKeyCode.Substring((2*i), (2*i+2 - (2*i))));
                }                  
            }
            //---指定したキーコードテーブルを返す。
            return iKeyCodeTable;
        }              
    }
    
    /// <summary>
    /// デバイス指定のキーコードを数値に変換します。
    /// </summary>
    public static int ConvertDeviceKeyCodeToInt(string strDeviceKeyCode) {
        lock (typeof(NVImageControl)) {
            // Each character is shifted down by 32, and the key is first * 95 + second; a wrong
            // length gives 0.
            if (strDeviceKeyCode.Length != 2) {
                return 0;
            }
            // A second character above code 127 is refused with 0.
            if ((strDeviceKeyCode[1] - 32) > 95) {
                return 0;
            }
            int iKeyCode = 0;     //---情報クリア。
            // Example: "#A" gives (35 - 32) * 95 + (65 - 32) = 285 + 33 = 318; a result above 9025
            // gives 0.
            iKeyCode = ((strDeviceKeyCode[0] - 32) * 95) + (strDeviceKeyCode[1] - 32);
            if (iKeyCode > 9025) {
                return 0;
            }
            return iKeyCode;        
        }
    }
    
    /// <summary>
    /// 数値のキーコードをShiftJISに変換します。
    /// </summary>
    public static string ConvertIntToDeviceKeyCode(int iKeyCode) {
        lock (typeof(NVImageControl)) {
            string strDeviceKeyCode = "";
            // Only keys 1 to 9025 are encoded; anything else gives an empty string.
            if ((iKeyCode > 9025) || (iKeyCode <= 0)) {
                return "";
            }
            // Inverse of ConvertDeviceKeyCodeToInt: quotient and remainder by 95, each shifted up
            // by 32. Example: 318 gives characters 35 and 65, "#A".
            strDeviceKeyCode += ((char)(32 + (iKeyCode / 95))).ToString();
            strDeviceKeyCode += ((char)(32 + (iKeyCode % 95))).ToString();
            return strDeviceKeyCode;
        }
    }

    /// <summary>
    /// 生成直後のキーコードテーブルを使い勝手のよい形に整形します。(0なしを敷き詰める。23叩きで4 00 23 *0*を*をとばして23 00 *0*)
    /// </summary>
    protected static int[] ReviceKeyCodeTable(int[] aiOriginalKeyCodeTable) {
        // Drops zero and negative codes, keeps the rest in order and caps the result at 9025
        // entries. Example: {0, 23, 0, 5} gives {23, 5}; an empty or all-nonpositive input gives
        // an empty array.
        int[] iTable = new int[0];
        int max = 0;

        for (int i=0 ; i<aiOriginalKeyCodeTable.Length ; i++) {
            if (aiOriginalKeyCodeTable[i] <= 0) {
                max++;
            }
        }
        if (max == aiOriginalKeyCodeTable.Length) {
            //全部が0配列の場合は終了。
            return new int[0];
        }
        if (aiOriginalKeyCodeTable.Length - max > 9025) {
            iTable = new int[9025];
        }
        else {
            iTable = new int[aiOriginalKeyCodeTable.Length - max];
        }
        int j = 0;
        for (int i=0 ; i<aiOriginalKeyCodeTable.Length ; i++) {
            if (aiOriginalKeyCodeTable[i] > 0) {
                iTable[j] = aiOriginalKeyCodeTable[i];
                j++;
                if (j >= 9025) {
                    break;
                }
            }
        }
        return iTable;
    }

    /// <summary>
    /// 画像登録管理情報を確認します。
    /// </summary>
    /// <param name="aobjNVImageStructs">画像登録管理レジストリ情報の配列。</param>
    /// <param name="iLevel">画像登録管理レジストリチェック確認レベル。</param>
    protected virtual bool CheckNVImageStructs(NVImageStruct[] aobjNVImageStructs, int iLevel) {
        // Fails at the first bad entry. Nulls are allowed only as a trailing run, so {A, null, B}
        // fails while {A, B, null} passes, and an all-null array passes. Level 1 checks key range,
        // file name and the non-negative image fields, level 2 adds file size, level 3 adds file
        // size and time stamp.
        bool bRet = true;
        bool bNullCheck = false;
        if (aobjNVImageStructs == null) {
            return false;
        }
        if ((iLevel < 1) || (iLevel > 3)) {
            iLevel = 2;
        }
        for (int i=0 ; i<aobjNVImageStructs.Length ; i++) {
            
            NVImageStruct nvis = aobjNVImageStructs[i];
            if (nvis == null) {
                bNullCheck = true;
                continue;
            }
            else if (bNullCheck) {
                //配列がヌル無し敷き詰め出ない場合はエラー。
                bRet = false;
                break;
            }
            int ikc = nvis.GetKeyCode();
            if ((ikc <= 0) || (ikc > 9025)) {
                //キーコードのエラー。
                bRet = false;
                break;
            }
            else if (nvis.GetFileName().Equals("")) {
                //ファイル名のエラー。
                bRet = false;
                break;
            }
            else if (nvis.GetImageWidth()< 0) {
                //横幅のエラー。
                bRet = false;
                break;
            }
            else if (nvis.GetImageHeight() < 0) {
                //縦幅のエラー。
                bRet = false;
                break;
            }
            else if (nvis.GetPrintingDPI() < 0) {
                //印刷解像度のエラー。
                bRet = false;
                break;
            }
            else if (nvis.GetUsedColor() < 0) {
                //イメージ追加ペイントのエラー。
                bRet = false;
                break;
            }
            if ((iLevel == 2) || (iLevel == 3)) {
                if (nvis.GetFileSize() < 0) {
                    //ファイルサイズのエラー。
                    bRet = false;
                    break;
                }
            }
            if (iLevel == 3) {
                if (nvis.GetTimeStamp() < 0) {
                    //ファイルタイムスタンプのエラー。
                    bRet = false;
                    break;
                }
            }
        }
        return bRet;
    }

    /// <summary>
    /// 再起動要求が必要かどうかを調べます。
    /// </summary>
    /// <param name="aiOrgKeyCodeTable">検証する登録キーコードテーブル。</param>
    public virtual bool NeedReset(int[] aiOrgKeyCodeTable) {
        // True with no registry, an empty one, or a printer table that CompareKeyCode finds
        // different without the pending key; as a side effect m_aiFailureKeyCode is refreshed.
        int[] aiKeyCodeTable = ReviceKeyCodeTable(aiOrgKeyCodeTable);
        bool bRet = false;
        // レジストリに何も保存されていない場合はそのまま初期化送り。
        if (m_NVImageStructs != null) {
            // カウンタが0の場合はfa1の必要あり。
            if (m_iRegistoryCounter == 0) {
                bRet = true;
            }
            // 指定されたキーコードテーブルに不整合がある場合はfa1。
            else if (CompareKeyCode(aiKeyCodeTable, false) != 0) {
                bRet = true;
            }
        }
        else {
            bRet = true;
        }
        return bRet;
    }
    
    /// <summary>
    /// レジストリファイル情報から画像データ情報チェックを行います。
    /// </summary>    
    public virtual int CheckRegistoryFile(NVImageStruct objNVImageStruct) {
        // Walks the packed entries to the first null and returns the key of the first entry that
        // NVImageStruct.Equals finds equal at m_iLevel. An entry with an empty file name ends the
        // search with -1, as do no match and no registry.
        int iKeyCode = -1;
        if (m_NVImageStructs != null) {
            NVImageStruct nvis;
            for (int i=0 ; i<9025 ; i++) {
                nvis = m_NVImageStructs[i];
                if (nvis == null) {
                    //---敷き詰められた情報欄の終わりを感知。
                    break;;
                }
                else if (nvis.GetFileName().Equals("")) {
                    //---エラーの場合は終了。
                    return -1;;
                }
                else {
                    // レジストリの比較。
                    if (objNVImageStruct.Equals(nvis, m_iLevel)) {
                        iKeyCode = nvis.GetKeyCode();
                        return iKeyCode;
                    }
                }
            }
        }
        else {
            iKeyCode = -1;
        }
        return iKeyCode;
    }
    
    /// <summary>
    /// 削除対象となるかを確認して、対象ならそのキーコードを返す。
    /// </summary>    
    public virtual int GetDeleteImageKeycode(int iTargetKeycode, NVImageStruct objNVImageStruct) {
        // Returns iTargetKeycode only when the entry with that key has the same file name as
        // objNVImageStruct but a different check sum; otherwise -1.
        int iKeyCode = -1;
        if (m_NVImageStructs != null) {
            NVImageStruct nvis = null;
            for (int i=0 ; i<9025 ; i++) {
                nvis = m_NVImageStructs[i];
                if (nvis == null) {
                    //---敷き詰められた情報欄の終わりを感知。
                    break;;
                }
                else if (!nvis.GetFileName().Equals("")) {
                    //ファイルが有効な場合。
                    if (objNVImageStruct.GetFileName().Equals(nvis.GetFileName())
                        && (objNVImageStruct.GetCheckSum() != nvis.GetCheckSum())) {
                        //ファイル名は一致、CRC32チェックが不一致の場合。
                        if (iTargetKeycode == nvis.GetKeyCode()) {
                            //キー情報がフィードバックされてきたキーコードと一致。
                            iKeyCode = nvis.GetKeyCode();
                        }
                    }
                }
            }
        }
        return iKeyCode;
    }
    
    /// <summary>
    /// 画像情報を登録・新規に新しいキーコード採番した場合はそのキーコードを返す。
    /// </summary>    
    public virtual int RegistoryFile(NVImageStruct objNVImageStruct) {
        // An entry that CheckRegistoryFile already matches keeps its key, and nothing is stored.
        int iKeyCode = CheckRegistoryFile(objNVImageStruct);

        if (iKeyCode != -1) {
            // レジストリ登録済みの場合は登録済みのキーコードを返します。
            return iKeyCode;
        }
        //---新規追加。
        //---レジストリが新規に初期化された場合はキーコードパーティションを作成。
        if (m_NVImageStructs == null) {
            // The first registration builds an empty 9025-slot array and draws a key if none was
            // drawn. Later ones stamp whatever m_iNewKeyCode holds, so a fresh GetNextKeyCode
            // before each new file keeps keys unique.
            m_NVImageStructs = new NVImageStruct[9025];
            m_iRegistoryCounter = 0;
            m_aiKeyCodeTable = new int[0];
            if (m_iNewKeyCode == -1) {
                GetNextKeyCode();
            }
        }
        // Full registry: nothing is stored, and -1 is returned.
        if (m_iRegistoryCounter == 9025) {
            return -1;
        }
        objNVImageStruct.SetKeyCode(m_iNewKeyCode);
        // The key is stamped on the caller's object, a Clone of it fills the next slot, and the
        // whole array is handed to NVImage.UpdateEntry before the key table and counter advance.
        m_NVImageStructs[m_iRegistoryCounter] = (NVImageStruct)objNVImageStruct.Clone();
        NVImage.UpdateEntry(m_strLogicalName, m_NVImageStructs);        
        SetKeyCode(m_iNewKeyCode);
        m_iRegistoryCounter++;
        return m_iNewKeyCode;
    }
    
    /// <summary>
    /// 画像情報を新規登録できるかを返す。
    /// </summary>    
    public virtual bool CanRegistoryFile() {
        if (m_iRegistoryCounter == 9025) {
            return false;
        }
        return true;
    }
    
    /// <summary>
    /// プリンタ現在登録キーコードとホスト登録済みキーコードを比較します。
    /// </summary>    
    public virtual int CompareKeyCode(int[] aiKeyCode, bool bAddNewKey) {
        // Result: 0 when the cleaned printer table equals the standard, 1 when it has the same
        // count but differs or has fewer keys, -1 when it has more. With bAddNewKey and a drawn
        // key, the standard gets m_iNewKeyCode appended on a copy, leaving m_aiKeyCodeTable
        // unchanged.
        int[] aiCheckKeyCode = ReviceKeyCodeTable(aiKeyCode);
        int[] aiStandardKeyCode;
        if ((m_iNewKeyCode != -1) && (bAddNewKey) && (m_aiKeyCodeTable.Length < 9025)) {
            aiStandardKeyCode = new int[m_aiKeyCodeTable.Length + 1];
            Array.Copy(m_aiKeyCodeTable, 0, aiStandardKeyCode, 0, m_aiKeyCodeTable.Length);
            aiStandardKeyCode[m_aiKeyCodeTable.Length] = m_iNewKeyCode;
        }
        else {
            aiStandardKeyCode = m_aiKeyCodeTable;
        }
        m_aiFailureKeyCode = new int[0];
        
        int iRet = 0;
        if (ArraysSupport.IsArrayEqual(aiCheckKeyCode, aiStandardKeyCode)) {
            iRet = 0;   //---登録的に一致。
        }
        else if (aiCheckKeyCode.Length == aiStandardKeyCode.Length) {
            iRet = 1;   //---登録数は一致、内容は不一致。
        }
        else if (aiCheckKeyCode.Length < aiStandardKeyCode.Length) {
            iRet = 1;   //---不足。
            // Missing keys are listed only at level 1; at levels 2 and 3 m_aiFailureKeyCode stays
            // empty in this case.
            if (m_iLevel == 1) {
                //ファイルサイズ以下の判定レベルに対して再DL対象キーコードサーチを実施。
                m_aiFailureKeyCode = CheckFailureKeyCode(aiCheckKeyCode, aiStandardKeyCode);
            }
        }
        else {
            iRet = -1;   //---越え。
            // Extra keys are always listed. Example: printer {5, 7, 9} against table {5, 7} gives
            // -1 and failure codes {9}.
            m_aiFailureKeyCode = CheckFailureKeyCode(aiStandardKeyCode, aiCheckKeyCode);
        }
        return iRet;
    }

    /// <summary>
    /// 引数で設定された配列からもう一つの大きな配列オブジェクトとの不正キーを返します。
    /// </summary>    
    protected virtual int[] CheckFailureKeyCode(int[] aiSmallKeyCode, int[] aiLargeKeyCode) {
        // Gives the keys of the large array with no match in the small one, followed by
        // small-array keys left unmatched, so duplicates count separately. Returns empty unless
        // the first array is strictly shorter.
        int[] aiFailureKeyCode = new int[0];
        if (aiSmallKeyCode.Length >= aiLargeKeyCode.Length) {
            //---情報量の少ない配列を選択。
            return aiFailureKeyCode;
        }
        bool bKeyFound;
        // Sized for the case where nothing matches at all.
        int[] aiWorkCode = new int[aiLargeKeyCode.Length + aiSmallKeyCode.Length];
        int[] aiCompareCode = new int[aiSmallKeyCode.Length];
        int count;
        Array.Copy(aiSmallKeyCode, 0, aiCompareCode, 0, aiSmallKeyCode.Length);
        count = 0;
        for (int i=0 ; i<aiLargeKeyCode.Length ; i++) {
            bKeyFound = false;
            for (int j=0 ; j<aiCompareCode.Length ; j++) {
                if (aiLargeKeyCode[i] == aiCompareCode[j]) {
                    // Clearing a matched slot to 0 stops it from matching twice, which relies on
                    // key codes being nonzero. Example: small {5, 8} and large {5, 7, 9} give {7,
                    // 9, 8}.
                    aiCompareCode[j] = 0;       //---マッチしたキーコード情報をクリア。
                    bKeyFound = true;
                    break;
                }
            }
            if (!bKeyFound) {
                aiWorkCode[count] = aiLargeKeyCode[i];
                count++;
            }
        }
        //---残った情報+αを返却。
        for (int i=0 ; i<aiCompareCode.Length ; i++) {
            if (aiCompareCode[i] != 0) {
                aiWorkCode[count] = aiCompareCode[i];
                count++;
            }
        }
        aiFailureKeyCode = new int[count];
        Array.Copy(aiWorkCode, 0, aiFailureKeyCode, 0, count);
        return aiFailureKeyCode;
    }
    
    /// <summary>
    /// パラメータに指定されたキーの状態をチェックします。
    /// </summary>
    /// <param name="iKeyCode">Jisコードキー</param>
    protected virtual bool CheckKeyCode(int iKeyCode) {
        // Rejects 0 and any key already in the table.
        if (iKeyCode == 0) {
            return false;
        }
        for (int i=0 ; i<m_aiKeyCodeTable.Length ; i++) {
            if (m_aiKeyCodeTable[i] == iKeyCode) {
                return false;
            }
        }
        //--- ダウンロードキー部分は除外する。
        if (m_iRegistoryCounter == 0) {
            if (iKeyCode < 95) {
                return false;
            }
        }
        else {
            if (m_iNewKeyCode != -1) {
                if (((iKeyCode == (m_iNewKeyCode + 1)) || (iKeyCode == (m_iNewKeyCode - 1)))) {
                    return false;
                }
            }
            if (iKeyCode == (m_aiKeyCodeTable[m_aiKeyCodeTable.Length - 1] + 1) || (iKeyCode == (m_aiKeyCodeTable[m_aiKeyCodeTable.Length - 1] - 1))) {
                return false;
            }
        }
        return true;
    }
    
    /// <summary>
    /// 保存している画像データからの文字列コードを取得します。
    /// キーコードのShift JIS変換を行います。ダウンロード時はiSpecifiedKeyCodeの値を参照しTRUEの時
    /// は新規登録分(入力のキーコードテーブル)のみ返却します。
    /// </summary>
    /// <param name="iSpecifiedKeyCode">返却するコードのチェックの有無</param>
    public virtual byte[] GetNVCommand(int[] aiSpecifiedKeyCode) {
        lock (this) {               
            byte[] abCommand = new byte[0];
            // An empty or all-nonpositive request stands for every registered key.
            int[] iKeyCodeTable = ReviceKeyCodeTable(aiSpecifiedKeyCode);
            if ((iKeyCodeTable == null) || (iKeyCodeTable.Length == 0)) { 
                iKeyCodeTable = m_aiKeyCodeTable;
            }
            byte[] trans = new byte[0];
            MemoryStream memStrm = new MemoryStream();
            int clength = 0;
            // Files are read in table order and appended; a missing or unreadable file is skipped,
            // so the result can be shorter than asked for, or empty.
            for (int i=0 ; i<iKeyCodeTable.Length ; i++) {       
                try {
                    FileStream stream = new FileStream(m_strSaveDirectory + m_strLogicalName + "_" + iKeyCodeTable[i].ToString(), FileMode.Open, FileAccess.Read);
                    trans = new byte[(int)(stream.Length - stream.Position)];
                    CommonConvert.ReadInput(stream, ref trans, 0, trans.Length);
                    stream.Close();
                    memStrm.Write(trans, clength, trans.Length);
                }
                catch (Exception exception) {
                    //---ファイル読み込みエラー時は無視。
                }
            }
            return memStrm.ToArray();
        }
    }
    
    /// <summary>
    /// パラメータに指定されたキーの登録情報を削除します。
    /// </summary>
    /// <param name="iKeyCode">削除するキーコード。-1指定で全消去を行います。</param>
    public virtual void DeleteKeyCode(int iKeyCode) {
        lock(this) {
            // -1 forgets the whole registry; the array becomes null, so the next RegistoryFile
            // starts a new one.
            if (iKeyCode == -1) {
                if (m_NVImageStructs != null) {
                    m_NVImageStructs = null;
                }
                m_aiKeyCodeTable = new int[0];
                m_iRegistoryCounter = 0;
            }
            else {
                int[] aiCloneKeyCodeTable = new int[m_aiKeyCodeTable.Length];
                m_aiKeyCodeTable.CopyTo(aiCloneKeyCodeTable, 0);
                // Searches a sorted copy, since BinarySearch needs sorted input and sorting
                // m_aiKeyCodeTable itself would break its slot match with m_NVImageStructs. An
                // unknown key returns without touching files or the registry.
                int[] aiSearchTable = aiCloneKeyCodeTable;
                Array.Sort(aiSearchTable);
                if (Array.BinarySearch(aiSearchTable, iKeyCode) < 0) {
                    return;
                }
                int[] iKeyCodeTable = new int[m_aiKeyCodeTable.Length - 1];
                int p = 0;
                // Compacts both arrays in one pass using the slot-to-table match. Example: table
                // {200, 310, 450} minus 310 clears slot 1, moves slot 2 down to slot 1, and leaves
                // table {200, 450} and counter 2.
                for (int i=0 ; i<m_aiKeyCodeTable.Length ; i++) {
                    if (iKeyCode == m_aiKeyCodeTable[i]) {
                        m_NVImageStructs[i] = null;
                        m_iRegistoryCounter--;
                    }
                    else {
                        iKeyCodeTable[p] = m_aiKeyCodeTable[i];
                        NVImageStruct me = m_NVImageStructs[i];
                        m_NVImageStructs[i] = null;
                        m_NVImageStructs[p] = me;
                        p++;
                    }
                }
                m_aiKeyCodeTable = iKeyCodeTable;
            }
            // Removes command files that are no longer listed, then persists the array, which is
            // null after a full clear.
            DeleteCommandFile();
            NVImage.UpdateEntry(m_strLogicalName, m_NVImageStructs);
        }
    }
    
    /// <summary>
    /// NvMemoryインデックス情報を削除するコマンドを発行します。
    /// </summary>
    /// <param name="iKeyCode">削除するキーコード。-1指定で全消去を行います。</param>
    public byte[] GetDeleteNVImageCommand(int iKeyCode) {
        byte[] abCommand = new byte[0];
        // Builds a command from one of two fixed byte sequences: one clears everything, the other
        // is followed by the key's two-character form from ConvertIntToDeviceKeyCode; nothing in
        // the registry changes here.
        if (iKeyCode == -1) {
            abCommand = new byte[]{0x1d, 0x28, 0x4c, 5, 0, 48, 65, 67, 76, 82};
        }
        else {
            MemoryStream mstream = new MemoryStream();
            byte[] trans = new byte[]{0x1d, 0x28, 0x4c, 4, 0, 48, 66};
            mstream.Write(trans, 0, trans.Length);
            byte[] trans2 = CommonConvert.ToByteArray(ConvertIntToDeviceKeyCode(iKeyCode));
            mstream.Write(trans2, 0, trans2.Length);
            abCommand = mstream.ToArray();
        }
        return abCommand;
    }
    
    /// <summary>
    /// 保存しているCD文コマンドファイル（CD_*）のうち、テーブルに管理されていない不正ファイルを削除します。
    /// </summary>
    protected virtual void DeleteCommandFile() {
        lock (this) {
            // Only files whose name contains the logical name plus "_" are considered, and the
            // text after that prefix must parse as an integer. Example: with name P1 and table
            // {200}, P1_200 is kept, P1_310 is deleted and P1_abc is left alone.
            DirectoryInfo dirInfo = new DirectoryInfo(m_strSaveDirectory);
            FileInfo[] fileInfos = dirInfo.GetFiles();
            int iPos =-1;
            string strName = "";
            bool bKeyCheck =false;
            for (int i=0 ; i<fileInfos.Length ; i++) {
                //---ファイルをファイル名でフィルター。
                bKeyCheck = false;
                if (!Directory.Exists(fileInfos[i].FullName)) {
                    if (fileInfos[i].Name.IndexOf(m_strLogicalName + "_") != -1) {
                        iPos = fileInfos[i].Name.LastIndexOf(m_strSaveDirectory);
                        if (iPos != -1) {
                            strName = fileInfos[i].Name.Substring(iPos + 1);
                        }
                        else {
                            strName = fileInfos[i].Name;
                        }
                        try {
                            int dKeyCode = int.Parse(strName.Substring(m_strLogicalName.Length + 1));
                            bKeyCheck = true;
                            for (int j=0 ; j<m_aiKeyCodeTable.Length ; j++) {
                                if (dKeyCode == m_aiKeyCodeTable[j]) {
                                    bKeyCheck = false;
                                    break;
                                }
                            }
                        }
                        catch (Exception exception) {
                            //---キーコードの部分にhoge_*のファイル。
                            continue;
                        }
                        // Delete failures are ignored, leaving the file for a later pass.
                        if (bKeyCheck) {
                            try {
                                if (File.Exists(fileInfos[i].FullName)) {
                                    File.Delete(fileInfos[i].FullName);
                                    bKeyCheck = true;
                                }
                                else if (Directory.Exists(fileInfos[i].FullName)) {
                                    Directory.Delete(fileInfos[i].FullName);
                                    bKeyCheck = true;
                                }
                                else {
                                    bKeyCheck = false;
                                }
                            }
                            catch (Exception exception) {
                                //---ファイル削除に失敗。
                            }
                        }
                    }
                }
            }
        }
    }

}

}
