/*
 * Converts image files into printer command bytes and keeps up to twenty registered bitmaps, one
 * per slot of m_SetBitmapStruct, indexed by registration number minus one. CheckImage loads and
 * converts a file through the BaseCheckImageFile helper into the staging record
 * m_TempSetBitmapStruct, optionally adding a second sideways pass. SetSetBitmap then clones that
 * staging record into the chosen slot and resets it, so CheckImage must come before SetSetBitmap,
 * and both need SetClassNameStruct to have created the helper and the command factory first.
 * GetPrintingCommand, GetSidewayPrintImageStruct and GetPageModeImageStruct read a slot and either
 * reuse stored command bytes or build new ones in CreateCommand. The fields m_SidewayImageStruct,
 * m_bPageModeCommandCreate and the page-mode width and alignment are scratch state that one method
 * sets and the next reads, so calls on one instance depend on each other.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
    using System;
    using System.IO;
    using System.Reflection;
    using ResultCode = jp.co.mivolix.upos.v194.pntr.ResultCodeConstants;

    /*************************************************************************
     * <clsDesc> SetBitmap
     * 概　要： 規定された形式の印刷イメージへの変換を行うクラス群のスーパークラス。
     * </clsDesc>
     *************************************************************************/
    /// <summary>規定された形式の印刷イメージへの変換を行うクラス群のスーパークラス。</summary>
    public class SetBitmap : BaseSetBitmap
    {
        /// <summary>イメージファイル読み込みクラス</summary>
        protected BaseCheckImageFile m_CheckImageFile;

	    /// <summary>制御コマンド生成クラス</summary>
	    protected ImageCommandFactory m_ImageCommandFactory;

        /// <summary> 90度回転印刷の場合のPageMode用印刷コマンド。</summary>
	    protected SidewayPrintImageStruct m_SidewayImageStruct = null;

	    /// <summary> 90度制御コマンドを使用しているかのフラグ。 <br>
	    /// true: 90度制御コマンドを使用　 <br>
	    /// false: 90度制御コマンドを未使用 </summary>
	    protected bool m_bUseSidewayCommand = false;

        /// <summary> ページモードでのコマンド生成中かのフラグ。<br>
	    /// true: ページモードでのコマンド生成中　<br>
	    /// false: 非ページモードでのコマンド生成中 </summary>
	    protected bool m_bPageModeCommandCreate = false;

	    /// <summary> ページモード時のAlignment。 </summary>
	    protected int m_iPageModeAlignment = 0;

	    /// <summary> ページモード時のプリンタ幅。 </summary>
	    protected int m_iPageModeWidth = 0;

	    /// <summary> 登録済みBitmap情報。 </summary>
	    protected SetBitmapStruct[] m_SetBitmapStruct = new SetBitmapStruct[20];

	    /// <summary> 登録前のBitmap情報。 </summary>
	    protected SetBitmapStruct m_TempSetBitmapStruct = new SetBitmapStruct();

	    /// <summary>コンストラクタです。</summary>
	    public SetBitmap() : base()
	    {
		    // Every one of the twenty slots gets its own reset record, so later methods can call
		    // into any slot without a null check; they treat a slot whose image command struct is
		    // null as unregistered.
		    for( int i = 0; i < m_SetBitmapStruct.Length; ++i )
		    { 
			    m_SetBitmapStruct[i] = new SetBitmapStruct();
			    m_SetBitmapStruct[i].Reset();
		    }
	    }

	    /// <summary>
	    /// Registers with the same command struct for both the normal and the sideways case by
	    /// passing it twice to the three-argument overload.
	    /// </summary>
	    public virtual void SetSetBitmap(int iRegistNum, ImageCommandStruct imageCommandStruct)
	    {
		    SetSetBitmap(iRegistNum, imageCommandStruct, imageCommandStruct);
	    }

        /// <summary>printSetBitmap＋Conv印刷イメージコマンドを生成する。</summary>
        /// <param name="iRegistNum">登録番号。</param>
        /// <param name="imageCommandStruct">イメージコマンド情報。</param>
        /// <param name="sidewayImageCommandStruct">90度回転印刷の場合のイメージコマンド情報。</param>
        public virtual void SetSetBitmap(int iRegistNum, ImageCommandStruct imageCommandStruct, ImageCommandStruct sidewayImageCommandStruct)
        {
	        //引数check
	        if (iRegistNum < 1 || iRegistNum > 20)
	        {
                // Registration numbers run from 1 to 20 and map to array indexes 0 to 19; the
                // other public methods use the same check.
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iRegistNum");
	        }
	        if (imageCommandStruct == null)
	        {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "imageCommandStruct");
	        }
	        if (sidewayImageCommandStruct == null)
	        {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "sidewayImageCommandStruct");
	        }

	        // A null command struct here means no normal CheckImage pass has filled the staging
	        // record since its last reset, so there is nothing to register.
	        if (m_TempSetBitmapStruct.GetImageCommandStruct() == null)
	        {
		        throw new PrinterImageException(-1);
	        }
	        // The width and height scales must equal the ones used when CheckImage converted the
	        // pixels, because the staged pixel data was sized with those scales.
	        if ((m_TempSetBitmapStruct.GetImageCommandStruct().GetWidthScale() != imageCommandStruct.GetWidthScale())
				|| (m_TempSetBitmapStruct.GetImageCommandStruct().GetHeightScale() != imageCommandStruct.GetHeightScale()))
	        {
		        throw new PrinterImageException(ResultCode.E_ILLEGAL);
	        }

            // When the staged command type has bit 256 set, CheckAndGetImage already produced
            // setting and printing bytes for it, and the branches below decide whether those bytes
            // are kept or discarded.
            if ((m_TempSetBitmapStruct.GetImageCommandStruct().GetCommandType() & 256) == 256) 
	        {
		        if (m_TempSetBitmapStruct.GetImageCommandStruct().GetCommandType() != imageCommandStruct.GetCommandType()) 
		        {
                    // The caller may switch away from a bit-256 type, but only to a type without
                    // that bit; switching to another bit-256 type is rejected.
                    if ((imageCommandStruct.GetCommandType() & 256) == 256)
                    {
                        //Storing and printing simultaneously not allowed.
                        throw new PrinterImageException(ResultCode.E_ILLEGAL);
                    }
                    // Clearing the stored bytes makes the slot behave like a non-256 registration,
                    // so its printing bytes are later built by CreateCommand from the pixel data.
                    m_TempSetBitmapStruct.SetSettingCommand(null);
			        m_TempSetBitmapStruct.SetPrintingCommand(null);
			        m_TempSetBitmapStruct.SetSidewayPrintImageStruct(null);
		        } 
		        else 
		        {
			        // With the same type and both bits 256 and 512 set, the printing command is
			        // rebuilt from the caller's struct by a factory object and the setting command
			        // is dropped, so GetSettingCommand then returns null for this slot.
			        if ((imageCommandStruct.GetCommandType()
						        & 768) == 768) 
			        {
				        // The factory result must be a BaseNVDownloadImageCommand10; a different
				        // type makes the cast throw InvalidCastException.
				        BaseNVDownloadImageCommand10 obj = (BaseNVDownloadImageCommand10)m_ImageCommandFactory.Create(imageCommandStruct.GetCommandType());
				        if (obj == null)
				        {
					        throw new PrinterImageException(-1, "Can not create instance.");
				        }
				        m_TempSetBitmapStruct.SetPrintingCommand(obj.GetPrintingCommand(imageCommandStruct));
				        m_TempSetBitmapStruct.GetSidewayPrintImageStruct().SetPrintingCommand(m_TempSetBitmapStruct.GetPrintingCommand());
				        m_TempSetBitmapStruct.SetSettingCommand(null);
			        }
			        // When the type is unchanged, the pixel data is dropped because printing this
			        // slot uses the stored command bytes instead of CreateCommand.
			        m_TempSetBitmapStruct.SetPrimaryColorData(null);
			        m_TempSetBitmapStruct.SetCustomColorData(null);
		        }
	        }
	        else 
	        {
		        // Types without bit 256 must match the staged type exactly.
		        if (m_TempSetBitmapStruct.GetImageCommandStruct().GetCommandType() != imageCommandStruct.GetCommandType()) 
		        {
			        throw new PrinterImageException(ResultCode.E_ILLEGAL);
		        }
	        }
	        // 引数をメンバ変数にクローンする。
	        SetBitmapStruct setBitmapStruct = (SetBitmapStruct)m_TempSetBitmapStruct.Clone();
	        // メンバ変数に登録する
	        setBitmapStruct.SetImageCommandStruct((ImageCommandStruct)imageCommandStruct.Clone());
	        // The stored command struct gets the staged pixel width and height, so it describes
	        // the converted image rather than whatever sizes the caller passed.
	        setBitmapStruct.GetImageCommandStruct().SetImageHeight(setBitmapStruct.GetImageHeight());
	        setBitmapStruct.GetImageCommandStruct().SetImageWidth(setBitmapStruct.GetImageWidth());

	        // The caller's sideways struct is used only when no sideways pass staged one; it is
	        // then given the normal image's pixel size.
	        if (m_TempSetBitmapStruct.GetSidewayImageCommandStruct() == null)
	        {
		        setBitmapStruct.SetSidewayImageCommandStruct((ImageCommandStruct)sidewayImageCommandStruct.Clone());
		        setBitmapStruct.GetSidewayImageCommandStruct().SetImageHeight(setBitmapStruct.GetImageHeight());
		        setBitmapStruct.GetSidewayImageCommandStruct().SetImageWidth(setBitmapStruct.GetImageWidth());
	        }

	        // The whole slot object is replaced, so any earlier record in this slot is dropped.
	        m_SetBitmapStruct[iRegistNum-1] = setBitmapStruct;

	        // Resetting the staging record means a second SetSetBitmap without a new CheckImage
	        // fails with the null check above.
	        m_TempSetBitmapStruct.Reset();
        }

        /// <summary>イメージ解析クラスをセットする。</summary>
        /// <param name="classNameStruct">イメージ解析クラス名構造体。</param>
        public virtual void SetClassNameStruct(ImageClassNameStruct classNameStruct)
        {
	        // Each of the two objects is created by reflection: by class name alone when no
	        // assembly name is given, otherwise by an assembly-qualified name.
	        try
	        {
		        if (classNameStruct.GetCheckImageFileClassAssemName() == null
			        || classNameStruct.GetCheckImageFileClassAssemName().Equals(""))
		        {
			        // アセンブリ名が空文字
			        Type type = Type.GetType(classNameStruct.GetCheckImageFileClassName());
			        // コンストラクタ情報の取得
			        ConstructorInfo[] ci = type.GetConstructors();
			        // コンストラクタの引数の型配列の生成
			        Type[] ct = new Type[0];
			        ci[0].GetParameters();
			        // Only the public parameterless constructor is invoked; if the type is not
			        // found or lacks that constructor, a null reference is hit and the catch below
			        // clears both fields.
			        m_CheckImageFile = (BaseCheckImageFile)type.GetConstructor(ct).Invoke(new object[0]);
		        }
		        else
		        {
			        // アセンブリ名が空文字以外
			        Type type = Type.GetType(classNameStruct.GetCheckImageFileClassName()
					        + "," + classNameStruct.GetCheckImageFileClassAssemName());
			        // The type name is built as "ClassName,AssemblyName"; Activator.CreateInstance
			        // throws when Type.GetType returned null, which also ends in the catch below.
			        m_CheckImageFile = (BaseCheckImageFile)Activator.CreateInstance(type);
		        }

		        if (classNameStruct.GetCommandFactoryClassAssemName() == null
			        || classNameStruct.GetCommandFactoryClassAssemName().Equals(""))
		        {
			        // アセンブリ名が空文字
			        Type type = Type.GetType(classNameStruct.GetCommandFactoryClassName());
			        // コンストラクタ情報の取得
			        ConstructorInfo[] ci = type.GetConstructors();
			        // コンストラクタの引数の型配列の生成
			        Type[] ct = new Type[0];
			        ci[0].GetParameters();
			        m_ImageCommandFactory = (ImageCommandFactory)type.GetConstructor(ct).Invoke(new object[0]);
		        }
		        else
		        {
			        // アセンブリ名が空文字以外
			        Type type = Type.GetType(classNameStruct.GetCommandFactoryClassName() 
				        + "," + classNameStruct.GetCommandFactoryClassAssemName());
			        m_ImageCommandFactory = (ImageCommandFactory)Activator.CreateInstance(type);
		        }
	        }
	        catch (Exception e)
	        {
		        // Both fields are cleared even if the first one was created successfully, so
		        // CheckImage reports "Was not initialized" instead of running half configured.
		        m_CheckImageFile = null;
		        m_ImageCommandFactory = null;
		        throw e;
	        }
        }

        /// <summary>チェックサムを返却します。</summary>
        public virtual int GetCheckSum()
        {
	        // The staged checksum is set by CheckAndGetImage only for bit-256 command types; -1 is
	        // returned only when there is no staging record at all.
	        int checkSum = -1;

	        if (m_TempSetBitmapStruct != null)
	        {
		        checkSum = m_TempSetBitmapStruct.GetCheckSum();
	        }

	        return checkSum;
        }
        /// <summary>フリーサイズサポート設定コマンドの大きさ確認コマンドを返却します。</summary>
        public virtual byte[] GetCheckFreeSizeCommand(int iCommandType)
        {
            // An empty array is the result whenever the factory is missing, throws, returns null,
            // or returns an object that is not a BaseDownloadImageCommand10, since all of these
            // are swallowed below.
            byte[] checkFreeSizeCommand = new byte[0];
	        BaseDownloadImageCommand10 obj = null;
	        try
	        {
		        obj = (BaseDownloadImageCommand10)m_ImageCommandFactory.Create(iCommandType);
	        }
	        catch (Exception)
	        {
		        //判定用なので例外が発生しても何もしない
	        }
	        if (obj != null)
	        {
		        checkFreeSizeCommand = obj.GetCheckFreeSizeCommand(iCommandType);
	        }
	        return checkFreeSizeCommand;
        }
        /// <summary>m_CheckImageFile配下のデータをクリアします。</summary>
        public virtual void ClearImageData()
        {
	        // The helper is null before SetClassNameStruct has succeeded, and then there is
	        // nothing to clear.
	        if (m_CheckImageFile != null)
	        {
		        m_CheckImageFile.Clear();
	        }
        }
        /// <summary>画像検査、印刷イメージへの変換を行う。<br></br>
        /// checkImageFile、convImageToPixels、reduceColorToPrintimage の<br></br>
        /// 処理を一括で行います。。</summary>
        /// <param name="iRegistNum">画像を保存する登録済み番号。</param>
        /// <param name="strFileName">検査対象のイメージファイル。</param>
        /// <param name="iWidth">印刷するイメージの幅。</param>
        /// <param name="iAlignment">印刷するイメージの位置。</param>
        /// <param name="imageDataStruct">ImageDataStruct。</param>
        /// <param name="imageCommandStruct">出力コマンド情報クラス。</param>
        public virtual byte[] CheckImage(int iRegistNum, string strFileName, int iWidth, int iAlignment, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct)
        {
	        // No sideways struct is passed, so a sideways pass runs only when the DPI ratio is not
	        // 1.
	        return CheckImage(iRegistNum, strFileName, iWidth, iAlignment, imageDataStruct, imageCommandStruct, null);
        }

        /// <summary>画像検査、印刷イメージへの変換を行う。
        /// checkImageFile、convImageToPixels、reduceColorToPrintimage の処理を一括で行います。</summary>
        /// <param name="iRegistNum">画像を保存する登録済み番号。</param>
        /// <param name="strFileName">検査対象のイメージファイル。</param>
        /// <param name="iWidth">印刷するイメージの幅。</param>
        /// <param name="iAlignment">印刷するイメージの位置。</param>
        /// <param name="imageDataStruct">ImageDataStruct。</param>
        /// <param name="imageCommandStruct">出力コマンド情報クラス。</param>
        /// <param name="sidewayImageCommandStruct">90度回転印刷の場合のイメージコマンド情報。</param>
        public virtual byte[] CheckImage(int iRegistNum, string strFileName, int iWidth, int iAlignment,
								        ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct, ImageCommandStruct sidewayImageCommandStruct)
        {
	        //引数check
	        if (imageDataStruct == null)
	        {
		        throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "imageDataStruct");
	        }
	        if (imageCommandStruct == null)
	        {
		        throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "imageCommandStruct");
	        }

	        //Cloneし、変更を可能とする
            ImageCommandStruct ImageCommandStructDeep = (ImageCommandStruct)imageCommandStruct.Clone();

	        //90度回転コマンドの場合に使用する
            ImageCommandStruct sidewayImgCmdStructDeep = null;
	        // The clones let CheckAndGetImage change scales and sizes freely; only the final width
	        // and height are copied back into the caller's struct.
	        if (sidewayImageCommandStruct != null)
	        {
		        sidewayImgCmdStructDeep = (ImageCommandStruct)sidewayImageCommandStruct.Clone();
	        }
	        // DPI拡大縮小印刷機能の対応について
	        // 引数 sidewayImageCommandStruct はDPI拡大縮小機能以前のOPOSにて利用していた物の為
	        // 従来の処理との互換性を残すため引数処理を残す。
	        // 従来が引数により有効性を判断していた為新規に実装したDPI拡大縮小機能では
	        // 引数によって判断を行うと誤り動作を起こす可能性がある。
	        // そこで実装当初暫定の対応として当初の引数はそのまま利用して継承機能で画像幅の有効性を
	        // 独自定義として判断していたが制約も多いためサポートコマンド版で
	        // 別結果を生成するほうがよいと判断した。
	        else if (imageDataStruct.GetDPIRatio() != 1.0f)
	        {
		        // With a DPI ratio other than 1 and no sideways struct, a copy of the normal
		        // command struct drives the second, sideways pass.
		        sidewayImgCmdStructDeep = (ImageCommandStruct)imageCommandStruct.Clone();
	        }

	        // SetClassNameStruct must have succeeded first; otherwise no image can be loaded or
	        // commands built.
	        if (m_CheckImageFile == null || m_ImageCommandFactory == null)
	        {
		        throw new PrinterImageException(-1, "Was not initialized.");
	        }

	        if (iRegistNum < 1 || iRegistNum > 20)
	        {
		        // The staging record is reset before throwing, so stale data from an earlier
		        // CheckImage cannot be registered afterwards.
		        m_TempSetBitmapStruct.Reset();
		        throw new PrinterImageException(ResultCode.E_ILLEGAL, 1004, "\"bitmapNumber\" parameter is illegal.");
	        }
	        if (strFileName == null || strFileName.Length == 0)
	        {
		        // An empty file name acts as a delete: both the staging record and the target slot
		        // are reset and no command bytes are returned.
		        m_TempSetBitmapStruct.Reset();
		        m_SetBitmapStruct[iRegistNum - 1].Reset();
		        return new byte[0];
	        }

	        // The staged file name is compared before the reset below; on a mismatch the helper's
	        // image is cleared, and CheckAndGetImage reopens the file only when the helper reports
	        // width 0, so a matching name reuses the decoded image.
	        if (!m_TempSetBitmapStruct.GetFileName().Equals(strFileName))
	        {
		        ClearImageData();
	        }
	        // The reset has to come after the file-name comparison, because it discards the name
	        // being compared.
	        m_TempSetBitmapStruct.Reset();

	        // The normal pass validates width and alignment and returns setting bytes only for
	        // bit-256 types, otherwise an empty array.
	        byte[] commandArray = CheckAndGetImage(iRegistNum, strFileName, iWidth, iAlignment, imageDataStruct, ImageCommandStructDeep, false);

	        // 画像コマンド構造情報の回収
	        imageCommandStruct.SetImageWidth(ImageCommandStructDeep.GetImageWidth());
	        // Only the converted pixel width and height flow back into the caller's command
	        // struct; all other changes stay in the clone.
	        imageCommandStruct.SetImageHeight(ImageCommandStructDeep.GetImageHeight());

	        if (sidewayImgCmdStructDeep == null)
	        {
		        return (commandArray);
	        }

	        // The sideways pass reuses the image already loaded by the normal pass; its return
	        // value is ignored because its result is the 90-degree data it leaves in the staging
	        // record.
	        CheckAndGetImage(iRegistNum, strFileName, iWidth, iAlignment,	imageDataStruct, sidewayImgCmdStructDeep, true);
	        return (commandArray);
        }

        /// <summary>
        /// Validates the request, converts the helper's image to pixels at the needed width and
        /// ratio, reduces colors, and records the results in the staging record, either as normal
        /// data with command bytes for bit-256 types or as the 90-degree data.
        /// </summary>
        protected virtual byte[] CheckAndGetImage(int iRegistNum, string strFileName, int iWidth, int iAlignment, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct, bool bSideway)
        {
	        // The caller's width is kept because iWidth is rewritten below, and the error raised
	        // for an oversized image depends on whether -11 was requested.
	        int iReqWidth = iWidth;

	        if (!bSideway)
	        {
		        // -11 is the only non-positive width accepted; it asks for the image's own width,
		        // read after loading.
		        if (iWidth != -11 && iWidth <= 0)
		        {
			        throw new PrinterImageException(ResultCode.E_ILLEGAL, 1004, "\"width\" parameter is illegal.");
		        }

		        if (iWidth > imageDataStruct.GetMaxPaperWidth())
		        {
			        throw new PrinterImageException(ResultCode.E_ILLEGAL, 1004, "\"width\" parameter is illegal.");
		        }

		        // Negative alignments may only be -1, -2 or -3, and non-negative ones may not
		        // exceed the maximum paper width; the sideways pass skips all of these checks.
		        if (iAlignment < 0)
		        {
			        if (iAlignment != -1	&& iAlignment != -2 &&
				        iAlignment != -3)
			        {
				        throw new PrinterImageException(ResultCode.E_ILLEGAL, 1004, "\"alignment\" parameter is illegal.");
			        }
		        }
		        else if (iAlignment > imageDataStruct.GetMaxPaperWidth()) 
		        {
			        throw new PrinterImageException(ResultCode.E_ILLEGAL, 1004, "\"alignment\" parameter is illegal.");
		        }
	        }

	        //画像はひとつのみ保持する。（印刷速度向上のため。）
	        if (m_CheckImageFile.GetWidth() == 0) 
	        {
                // 新たなイメージを開く
		        m_CheckImageFile.Clear();
		        m_CheckImageFile.CheckFile(strFileName);
	        } 
	        else 
	        {
                // 前回のJPEGが回転指定していた場合へ備えて、ここで前回の回転指定・拡大率情報を戻しておく
                m_CheckImageFile.ResetImageInfo();
	        }

	        if (iWidth == -11)
	        {
		        // Example: a 400-dot image with alignment 100 on a 512-dot paper fits (500), but
		        // alignment 200 gives 600 and throws "too big".
		        iWidth = m_CheckImageFile.GetWidth();
		        if (iWidth > imageDataStruct.GetMaxPaperWidth()
			        || (iWidth + iAlignment) > imageDataStruct.GetMaxPaperWidth())
		        {
			        throw new PrinterImageException(114, 206, "This image is too big.");
		        }
	        }

	        // The original size is recorded before conversion, which changes what the helper
	        // reports as width and height.
	        imageDataStruct.SetOrgImageHeight(m_CheckImageFile.GetHeight());
	        imageDataStruct.SetOrgImageWidth(m_CheckImageFile.GetWidth());

	        // The requested printed width is divided by the width scale to get the pixel width;
	        // e.g. 401 with scale 2 converts at 200 pixels, later printed at 400 dots.
	        if (iWidth > imageCommandStruct.GetWidthScale())
	        {
		        iWidth /= imageCommandStruct.GetWidthScale();
	        }

	        // This doubling is matched by the halving of sw and sh below, so the size checks
	        // compare the printed size.
	        if ((imageCommandStruct.GetCommandType() & 33) == 33)
	        {
		        //NVイメージ内臓の場合には、プリントする実サイズは半分なので、画像ファイルからビットマップに変換する際は２倍で変換する。
		        if ((imageCommandStruct.GetFunctionType() & int.MinValue) != 0) 
		        {
			        iWidth *= 2;
		        }
	        }

            // The ratio starts from the data struct and is changed only locally; the data struct
            // itself keeps its value.
            float dpiRatio = imageDataStruct.GetDPIRatio();

            // DPI拡大縮小印刷機能を用いてプリンタ自体で拡大印刷を行う
            if (dpiRatio != 1.0f)
            {
                // サイドウェイ印刷の場合は縮小処理を行うためコマンドの持っている拡大比率を逆数にして行う
                if (bSideway == true)
                {
                    // For the sideways pass the ratio is inverted and the width grows to match;
                    // e.g. ratio 2 becomes 0.5 and a width of 200 becomes 400.
                    dpiRatio = (1.0f / dpiRatio);
                    if (iWidth > imageCommandStruct.GetWidthScale())
                    {
                        iWidth = (int)(iWidth / dpiRatio);
                    }
                }
            }
	        //横幅、縦幅の倍率を付加した分だけ拡大率を計算
	        dpiRatio *= imageCommandStruct.GetWidthScale() / (float)imageCommandStruct.GetHeightScale();

	        // By now the ratio also includes widthScale/heightScale; e.g. ratio 1 with scales 2
	        // and 1 gives 2.0, and with scales 1 and 2 gives 0.5.
	        m_CheckImageFile.ConvImageToPixels(iWidth, dpiRatio);

	        // These are the converted pixel dimensions, not the original ones recorded above.
	        int picWidth = m_CheckImageFile.GetWidth();
	        int picHeight = m_CheckImageFile.GetHeight();

	        // sw and sh are the printed dot sizes, pixel counts times the scales.
	        int sw = picWidth * imageCommandStruct.GetWidthScale();
	        int sh = picHeight * imageCommandStruct.GetHeightScale();
	        //For the NV image contained in the body of printer, real size to be printed is half.
	        if ((imageCommandStruct.GetCommandType() & 33) == 33) 
	        {
		        if ((imageCommandStruct.GetFunctionType() & int.MinValue) != 0) 
		        {
			        sw /= 2;
			        sh /= 2;
		        }
	        }

	        // A maximum paper height of -1 turns off the height limit; an oversize result throws
	        // "too big" for -11 widths and a width error otherwise.
	        if ((sw > imageDataStruct.GetMaxPaperWidth()) ||
		        ((imageDataStruct.GetMaxPaperHeight() != -1) && (sh > imageDataStruct.GetMaxPaperHeight())))
	        {
                if (iReqWidth == -11)
		        {
			        throw new PrinterImageException(114, 206, "This image is too big.");
		        }
		        throw new PrinterImageException(ResultCode.E_ILLEGAL,
									        1004, "\"width\" parameter is illegal.");
	        }

	        // Only positive offsets are checked against the paper; e.g. sw 400 plus alignment 150
	        // exceeds 512 and is rejected.
	        if ((iAlignment > 0) && (sw + iAlignment) > imageDataStruct.GetMaxPaperWidth())
	        {
		        throw new PrinterImageException(ResultCode.E_ILLEGAL, 1004, "\"width\" parameter is illegal.");
	        }

	        // -1 becomes offset 0; -2 and -3 become dot offsets only when the data struct asks for
	        // DMA adjusting, e.g. paper 512 and sw 400 give 56 for center and 112 for right, and
	        // otherwise stay negative so CreateCommand can handle them later.
	        if (iAlignment == -1) 
	        {
		        iAlignment = 0;
	        } 
	        else if (iAlignment == -2) 
	        {
		        if (imageDataStruct.GetAdjustingWithDMA()) 
		        {
			        iAlignment = (imageDataStruct.GetMaxPaperWidth() - sw) / 2;
		        }
	        } 
	        else if (iAlignment == -3)
	        {
		        if (imageDataStruct.GetAdjustingWithDMA()) 
		        {
			        iAlignment = imageDataStruct.GetMaxPaperWidth() - sw;
		        }
	        }
	        // Color reduction must run before the primary and custom color data are read.
	        m_CheckImageFile.ReduceColor(imageDataStruct.GetColor(), imageDataStruct.GetReduceMode());

            if (!bSideway)
            {
                // Only the normal pass fills the primary fields of the staging record; the
                // sideways pass writes the separate 90-degree fields below.
                m_TempSetBitmapStruct.SetPrimaryColorData(m_CheckImageFile.GetPrimaryColorData());
                m_TempSetBitmapStruct.SetCustomColorData(m_CheckImageFile.GetCostom1ColorData());

                imageCommandStruct.SetImageWidth(picWidth);
                imageCommandStruct.SetImageHeight(picHeight);
                m_TempSetBitmapStruct.SetImageCommandStruct(imageCommandStruct);

                m_TempSetBitmapStruct.SetAdjustingWithDMA(imageDataStruct.GetAdjustingWithDMA());
                // RELATIVE POSITION 指定はそのまま
                // CENTER 指定は中央揃え
                // RIGHT指定は右寄せ
                m_TempSetBitmapStruct.SetAlignment(iAlignment);
                m_TempSetBitmapStruct.SetMaxPaperWidth(imageDataStruct.GetMaxPaperWidth());
                m_TempSetBitmapStruct.SetImageWidth(picWidth);
                m_TempSetBitmapStruct.SetImageHeight(picHeight);
                // The data struct receives the printed dot size, while the staging record keeps
                // the pixel size.
                imageDataStruct.SetImageHeight(sh);
                imageDataStruct.SetImageWidth(sw);

                // For bit-256 types the setting and printing bytes are built now and stored in the
                // staging record; other types get their bytes later from CreateCommand.
                if ((imageCommandStruct.GetCommandType() & 256) == 256)
                {
                    // 1bit2色以外はNV画像に格納しない
                    if ((imageCommandStruct.GetCommandType() == 257)
                            && (imageDataStruct.GetColor().Length != 1))
                    {
                        return new byte[0];
                    }

                    SidewayPrintImageStruct sidewayImageStruct = new SidewayPrintImageStruct();
                    // The factory result must be a BaseDownloadImageCommand10, or the cast throws
                    // InvalidCastException.
                    BaseDownloadImageCommand10 obj = (BaseDownloadImageCommand10)m_ImageCommandFactory.Create(imageCommandStruct.GetCommandType());
                    if (obj == null)
                    {
                        throw new PrinterImageException(-1, "Can not create instance.");
                    }
                    byte[][] primaryColor = m_CheckImageFile.GetPrimaryColorData();
                    byte[][] customColor = m_CheckImageFile.GetCostom1ColorData();
                    // With bit 1 set, the rows are converted to column form; the custom layer is
                    // converted only when it has rows.
                    if ((imageCommandStruct.GetCommandType() & 1) == 1)
                    {
                        primaryColor = ConvertImageArray.ConvRasterToColumn(primaryColor, picWidth, picHeight);
                        if ((customColor != null) && (customColor.Length != 0))
                        {
                            customColor = ConvertImageArray.ConvRasterToColumn(customColor, picWidth, picHeight);
                        }
                    }
                    // GetImageCommand fills sidewayImageStruct, and the printing command is read
                    // from the same object only after that call.
                    m_TempSetBitmapStruct.SetSettingCommand(obj.GetImageCommand(primaryColor, customColor, imageCommandStruct, sidewayImageStruct));
                    m_TempSetBitmapStruct.SetPrintingCommand(obj.GetPrintingCommand());
                    m_TempSetBitmapStruct.SetSidewayPrintImageStruct(sidewayImageStruct);
                    // The checksum is computed from the data as it was sent, after any column
                    // conversion.
                    m_TempSetBitmapStruct.SetCheckSum(CreateCheckSum(primaryColor));
                    return (m_TempSetBitmapStruct.GetSettingCommand());
                }
                // Types without bit 256 return no bytes here; their printing bytes come from
                // CreateCommand.
                return new byte[0];
            }

            //90度回転で登録された場合には、90度分のコマンドを作成する。
            m_TempSetBitmapStruct.SetPrimaryColorData90(m_CheckImageFile.GetPrimaryColorData());
            m_TempSetBitmapStruct.SetCostomColorData90(m_CheckImageFile.GetCostom1ColorData());

            imageCommandStruct.SetImageWidth(picWidth);
            imageCommandStruct.SetImageHeight(picHeight);
            m_TempSetBitmapStruct.SetSidewayImageCommandStruct(imageCommandStruct);

            return new byte[0];
        }

        /// <summary>printSetBitmapコマンドを返却する。</summary>
        /// <param name="iRegistNum">登録番号。</param>
        public virtual byte[] GetSettingCommand(int iRegistNum)
        {
	        //引数check
	        if (iRegistNum < 1 || iRegistNum > 20)
	        {
		        throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iRegistNum");
	        }

	        // Unregistered slots and slots without bit 256 have no setting bytes and return an
	        // empty array.
	        if (m_SetBitmapStruct[(iRegistNum - 1)].GetImageCommandStruct() == null)
	        {
		        return new byte[0];
	        }
	        if ((m_SetBitmapStruct[(iRegistNum - 1)].GetImageCommandStruct()
					        .GetCommandType() & 256) != 256)
	        {
		        return new byte[0];
	        }
	        // This may be null for a slot registered through the 768 branch of SetSetBitmap, which
	        // clears the setting command.
	        return m_SetBitmapStruct[(iRegistNum - 1)].GetSettingCommand();
        }

        /// <summary>図形印刷コマンドを返却する。</summary>
        /// <param name="iRegistNum">登録番号。</param>
        /// <param name="iRotateMode">回転モード。<br></br>
        /// POS_RT_NORMAL: Normal (turn 0°)<br></br>
        /// POS_RT_RIGHT90: Right90 (turn 90° right)<br></br>
        /// POS_RT_ROTATE180: Rotate180 (turn 180° right)<br></br>
        /// POS_RT_LEFT90: Left90 (turn 90° left)</param>
        public virtual byte[] GetPrintingCommand(int iRegistNum, int iRotateMode)
        {
	        //引数check
	        if (iRegistNum < 1 || iRegistNum > 20)
	        {
		        throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iRegistNum");
	        }
	        // The two sideways modes are rejected here; they are served by
	        // GetSidewayPrintImageStruct.
	        if (iRotateMode == 257 || iRotateMode == 258)
	        {
		        throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iRotateMode");
	        }

	        SetBitmapStruct setBitmap = m_SetBitmapStruct[(iRegistNum - 1)];
	        if (setBitmap.GetImageCommandStruct() == null)
	        {
		        return new byte[0];
	        }

	        MemoryStream buffer = new MemoryStream();
	        // Bit-256 slots print their stored bytes, wrapped between an alignment command and the
	        // matching reset.
	        if ((setBitmap.GetImageCommandStruct().GetCommandType() & 256) == 256) 
	        {
		        try 
		        {
			        int iAlignment = m_SetBitmapStruct[(iRegistNum - 1)].GetAlignment();
			        byte[] commandAlign = SetAlignmentCommand(iAlignment);
			        buffer.Write(commandAlign, 0, commandAlign.Length);

			        byte[] command = setBitmap.GetPrintingCommand();
			        buffer.Write(command, 0, command.Length);

			        byte[] resetCommandAlign = ResetAlignmentCommand(iAlignment);
			        buffer.Write(resetCommandAlign, 0, resetCommandAlign.Length);
		        } 
		        catch (Exception) 
		        {
			        // Flush does not discard bytes already written to a MemoryStream, so a failure
			        // part way returns the commands written so far.
			        buffer.Flush();
		        }
		        return buffer.ToArray();
	        }

            // DPI拡大縮小機能へ対応しているが機能未使用の状態のため
            // 本属性は拡大縮小機能未設定状態(1倍等倍)を保持しているデータを扱うこととなる
	        ImageCommandStruct imageCmdStruct = (ImageCommandStruct)setBitmap.GetImageCommandStruct().Clone();
	        // The clone keeps CreateCommand's changes to scales and sizes, such as setting the
	        // scales to 1, out of the registered struct.
	        return CreateCommand(setBitmap, imageCmdStruct, iRotateMode);
        }

        /// <summary>印字向きがLeft90またはRight90の場合に使うSidewayPrintImageStructを返却する。</summary>
        /// <param name="iRegistNum">登録番号。</param>
        /// <param name="iRotateMode">回転モード。<br></br>
        /// POS_RT_RIGHT90: Right90 (turn 90° right)<br></br>
        /// POS_RT_LEFT90: Left90 (turn 90° left)</param>
        /// <returns>印刷コマンド。<br></br>
        /// 90度回転の設定が登録されていない時はnull。</returns>
        public virtual SidewayPrintImageStruct GetSidewayPrintImageStruct(int iRegistNum, int iRotateMode)
        {
	        //引数check
	        if (iRegistNum < 1 || iRegistNum > 20)
	        {
		        throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iRegistNum");
	        }
	        // Only the two sideways modes, 257 and 258, are accepted here.
	        if (iRotateMode != 257 && iRotateMode != 258)
	        {
		        throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iRotateMode");
	        }

	        SetBitmapStruct setBitmap = m_SetBitmapStruct[(iRegistNum - 1)];
	        // A slot without a sideways command struct has no 90-degree data, so null is returned.
	        if (setBitmap.GetSidewayImageCommandStruct() == null)
	        {
		        return null;
	        }

	        // A stored sideways struct, from a bit-256 registration, is cloned and given the
	        // slot's printing command, so the stored copy stays unchanged.
	        m_SidewayImageStruct = setBitmap.GetSidewayPrintImageStruct();
	        if (m_SidewayImageStruct != null)
	        {
		        m_SidewayImageStruct = (SidewayPrintImageStruct)m_SidewayImageStruct.Clone();
		        m_SidewayImageStruct.SetPrintingCommand(setBitmap.GetPrintingCommand());
	        }
	        else
	        {
		        //90度印刷用のコマンドを生成
		        ImageCommandStruct imageCmdStruct = (ImageCommandStruct)setBitmap.GetSidewayImageCommandStruct().Clone();
		        // Otherwise CreateCommand builds the bytes and leaves its result in
		        // m_SidewayImageStruct; its return value is ignored, and if it fails the field is
		        // null.
		        CreateCommand(setBitmap, imageCmdStruct, iRotateMode);
	        }
	        return (m_SidewayImageStruct);
        }

        /// <summary>印字向きの情報を含んだBitmap情報を返却する。</summary>
        /// <param name="iRegistNum">登録番号。</param>
        public virtual SetBitmapStruct GetSetImageStruct(int iRegistNum)
        {
	        //引数check
	        if (iRegistNum < 1 || iRegistNum > 20)
	        {
		        throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iRegistNum");
	        }

	        SetBitmapStruct setBitmap = m_SetBitmapStruct[(iRegistNum - 1)];
	        // The live slot object is returned, not a copy, so changes made by the caller alter
	        // the registered data.
	        if (setBitmap.GetSidewayImageCommandStruct() == null)
	        {
		        return null;
	        }

	        return setBitmap;
        }

        /// <summary>page mode時に使うPageModeImageStructを返却する。</summary>
        /// <param name="iRegistNum">登録番号。</param>
        /// <param name="iDirection">印字向き。</param>
        /// <param name="iAlignment">アライメント。</param>
        /// <param name="iMaxWidth">プリンタの印刷可能幅。</param>
        /// <returns>印刷コマンド。<br></br>iRegistNumのBitmapがページモードで使用できない時はnull。</returns>
        public virtual PageModeImageStruct GetPageModeImageStruct(int iRegistNum, int iDirection, int iAlignment, int iMaxWidth)
        {
	        //引数check
	        if (iRegistNum < 1 || iRegistNum > 20)
	        {
		        throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iRegistNum");
	        }
            int iRotateMode = iDirection;
	        bool bUseSidewayImage = false;
	        // Directions 4 and 2 map to the sideways modes 257 and 258; directions 1 and 3 both
	        // use mode 1 with the normal data.
	        switch (iDirection)
	        {
		        case 1:
			        iRotateMode = 1;
			        bUseSidewayImage = false;
			        break;
		        case 4:
			        iRotateMode = 257;
			        bUseSidewayImage = true;
			        break;
		        case 2:
			        iRotateMode = 258;
			        bUseSidewayImage = true;
			        break;
		        case 3:
			        iRotateMode = 1;
			        bUseSidewayImage = false;
			        break;
		        default:
			        //ここに来た場合は不正なパラメータが渡された
			        throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iRotateMode");
	        }

	        SetBitmapStruct setBitmap = m_SetBitmapStruct[(iRegistNum - 1)];
	        ImageCommandStruct imageCmdStruct = null;
	        // The sideways data is used only when it exists and either has bit 256 or allows page
	        // mode; otherwise the code falls back to the normal data.
	        if (bUseSidewayImage)
	        {
		        imageCmdStruct = setBitmap.GetSidewayImageCommandStruct();
		        // bUseSidewayImage = false の場合と同様にコマンド未設定なら編集処理に移る。
		        if (imageCmdStruct == null) 
		        {
			        bUseSidewayImage = false;
		        }
		        // 90度回転のSetBitmapの場合はページモードで使えないため、編集処理に移る。
		        else if (((imageCmdStruct.GetCommandType() & 256) != 256)
				        && imageCmdStruct.GetPageMode() == false)
		        {
			        bUseSidewayImage = false;
		        }
	        }

	        if (!bUseSidewayImage)
	        {
		        // The normal data must itself be registered and usable in page mode, or the result
		        // is null.
		        imageCmdStruct = setBitmap.GetImageCommandStruct();
		        if (imageCmdStruct == null)
		        {
			        return (null);
		        }
		        // PageModeに対応していないSetBitmapの場合は
		        // page modeに使うイメージが登録できないのでnull
		        if (((imageCmdStruct.GetCommandType() & 256) != 256)
				        && imageCmdStruct.GetPageMode() == false)
		        {
			        return null;
		        }
	        }

	        //印刷コマンド生成
	        m_iPageModeAlignment = iAlignment;
	        // The page-mode alignment and width are read by AdjustPageModeAlignment while the
	        // struct below is built.
	        m_iPageModeWidth = iMaxWidth;
	        PageModeImageStruct pageModeImage = null;

	        try
	        {
		        // The flag is true only during this call; the finally clears it even on an
		        // exception, so later GetPrintingCommand calls do not take page-mode paths.
		        m_bPageModeCommandCreate = true;
		        pageModeImage = CreatePageModeImageStruct(setBitmap,
					        imageCmdStruct, iRotateMode);
	        }
	        finally
	        {
		        m_bPageModeCommandCreate = false;
	        }
	        return (pageModeImage);
        }

        /// <summary>ページモード時のアライメントを求める。</summary>
        /// <param name="iSetBitmapAlignment">SetBitmapで登録されたアライメント。</param>
        /// <param name="iImageWidth">イメージ幅。</param>
        protected virtual int AdjustPageModeAlignment(int iSetBitmapAlignment, int iImageWidth)
        {
	        // Example: page width 512 and image width 200 give 312 for -3 and 156 for -2; -1 takes
	        // the page-mode alignment; 0 and positive values pass through unchanged.
	        int realAlignment = iSetBitmapAlignment;

            if (realAlignment == -1)
            {
	            // RELATIVE POSITION 指定はページモードで設定された値
	            realAlignment = m_iPageModeAlignment;
            }
            else if(realAlignment == -3)
            {
	            // RIGHT指定はページモードを得てイメージ幅を引いた値を求める
	            realAlignment = m_iPageModeWidth - iImageWidth;
            }
            else if(realAlignment == -2)
            {
	            // CENTER 指定はページモードを得てイメージ幅を引いた値を求め2で割る
	            realAlignment = 	(m_iPageModeWidth - iImageWidth) / 2;
            }

            return (realAlignment);
        }

        /// <summary>PageModeImageStructを作成する。</summary>
        /// <param name="objBitmapStruct">印刷に使用するBitmap情報。</param>
        /// <param name="objImageCommandStruct">印刷に使用する画像コマンド情報。</param>
        /// <param name="iDirection">印刷向き。</param>
        /// <returns>印刷情報を保持するPageModeImageStruct。</returns>
        protected virtual PageModeImageStruct CreatePageModeImageStruct(SetBitmapStruct objBitmapStruct,
													        ImageCommandStruct objImageCommandStruct, int iDirection)
        {
	        MemoryStream buffer = new MemoryStream();
	        byte[] commandData = null;
	        // Bit-256 slots reuse the stored printing bytes prefixed by an absolute-position
	        // command; the width used for the alignment is in dots, pixels times the width scale.
	        if ((objImageCommandStruct.GetCommandType() & 256) == 256) 
	        {
		        m_SidewayImageStruct = objBitmapStruct.GetSidewayPrintImageStruct();

		        try 
		        {
			        int alignment = AdjustPageModeAlignment(
					        objBitmapStruct.GetAlignment(),
					        objBitmapStruct.GetImageWidth()
							        * objImageCommandStruct.GetWidthScale());
			        byte[] command = SetHorizontalPositionCommand(alignment);
			        buffer.Write(command, 0, command.Length);

			        byte[] command1 = objBitmapStruct.GetPrintingCommand();
			        buffer.Write(command1, 0, command1.Length);
		        } 
		        catch (Exception) 
		        {
			        // On failure the buffer is emptied, so commandData becomes an empty array
			        // rather than null.
			        buffer.Position = 0;
			        buffer.SetLength(0);
		        }

		        commandData = buffer.ToArray();
		        //印刷コマンドにアラインメント変更系を入れてSidewayPrintImageStructを作成するため、
		        //m_SidewayImageStructを再セットする。
		        if (m_SidewayImageStruct != null)
		        {
			        m_SidewayImageStruct = (SidewayPrintImageStruct)m_SidewayImageStruct.Clone();
			        m_SidewayImageStruct.SetPrintingCommand(commandData);
		        }
	        } 
	        else 
	        {
                // DPI拡大縮小機能へ対応しているが機能未使用の状態のため
                // 本属性は拡大縮小機能未設定状態(1倍等倍)を保持しているデータを扱うこととなる
		        commandData = CreateCommand(objBitmapStruct, (ImageCommandStruct)objImageCommandStruct.Clone(), iDirection);
	        }

	        //呼出側の判定を簡略化するためここで印刷コマンド構造体を生成して返却する
	        PageModeImageStruct rslt = null;

	        // A sideways struct, either stored with a bit-256 slot or created by CreateCommand in
	        // page mode, supplies the sizes; otherwise the command struct does, as long as there
	        // are command bytes.
	        if (m_SidewayImageStruct != null) 
	        {
		        rslt = new PageModeImageStruct();

		        rslt.SetCommandType(m_SidewayImageStruct.GetCommandType());
		        rslt.SetDotHeight(m_SidewayImageStruct.GetDotHeight());
		        rslt.SetDotWidth(m_SidewayImageStruct.GetDotWidth());
		        rslt.SetLineFeedDots(m_SidewayImageStruct.GetLineFeedDots());
		        rslt.SetPrintingCommand(m_SidewayImageStruct.GetPrintingCommand());
	        } 
            else if (commandData != null)
            {
		        rslt = new PageModeImageStruct();
        		
		        rslt.SetCommandType(objImageCommandStruct.GetCommandType());
		        rslt.SetDotHeight(objImageCommandStruct.GetImageHeight());
		        rslt.SetDotWidth(objImageCommandStruct.GetImageWidth());
		        rslt.SetLineFeedDots(objImageCommandStruct.GetLineFeedDots());
		        rslt.SetPrintingCommand(commandData);
	        }
	        return (rslt);
        }

        /// <summary>絶対位置指定命令「0x1b, '$' nL nH」を生成する。</summary>
        /// <param name="iPosition">絶対位置。</param>
        protected virtual byte[] SetHorizontalPositionCommand(int iPosition)
        {
	        // Position 0 needs no command and yields an empty array.
	        if (iPosition == 0)
	        {
		        return new byte[0];
	        }
            byte[] command;
	        // The position is split into a low byte and a high byte; e.g. 300 gives 1B 24 2C 01,
	        // and bits above 16 are dropped.
	        byte[] c = new byte[] {0x1b, 0x24, (byte)(iPosition & 0xff), (byte)((iPosition & 0xff00) >> 8) };
	        command = c;
	        return command;
        }

        /// <summary>制御コマンドを作成する。</summary>
        /// <param name="bitmapStruct">印刷に使用するBitmap情報。</param>
        /// <param name="imageCommandStruct">印刷に使用する画像コマンド情報。</param>
        protected virtual byte[] CreateCommand(SetBitmapStruct bitmapStruct, ImageCommandStruct imageCommandStruct, int iRotateMode)
        {
	        // excess counts the blank dots added to the pixel width by the margin conversions
	        // below, used to round offsets and shift the image within its byte columns.
	        int excess = 0;

	        //パラメータ取得
	        bool bAdjustingWithDMA = bitmapStruct.GetAdjustingWithDMA();
	        int iMaxWidth = bitmapStruct.GetMaxPaperWidth();
	        int iAlignment = bitmapStruct.GetAlignment();
	        int iPicHeight = bitmapStruct.GetImageHeight();
	        int iPicWidth = bitmapStruct.GetImageWidth();
	        byte[][] primaryColor = bitmapStruct.GetPrimaryColorData();
	        byte[][] customColor = bitmapStruct.GetCustomColorData();

	        // The field is cleared first and set only on the sideways or page-mode paths, so
	        // afterwards it shows callers whether a sideways struct was produced.
	        m_SidewayImageStruct = null;

	        // Sideways modes, or the sideways-command flag, switch to the 90-degree pixel data
	        // when it is staged, take sizes from the passed command struct, and turn off DMA
	        // adjusting.
	        if (iRotateMode == 257 || iRotateMode == 258 || m_bUseSidewayCommand) {
		        //バッファにデータがあるかどうか
		        if (bitmapStruct.GetPrimaryColorData90() != null) 
		        {
			        primaryColor = bitmapStruct.GetPrimaryColorData90();
			        customColor = bitmapStruct.GetCostomColorData90();
			        iPicHeight = imageCommandStruct.GetImageHeight();
			        iPicWidth = imageCommandStruct.GetImageWidth();
		        }
        		
		        bAdjustingWithDMA = false;
	        }

            // DPI拡大縮小印刷対応(1_11_0_0002)
            // プリンタ機能により拡大倍率に見合ったパラメータ幅を取得して新規にチェックを行う
            int width = (iPicWidth * imageCommandStruct.GetWidthScale());

	        //NVイメージ内臓の場合には、プリントする実サイズは半分となる。
	        if ((imageCommandStruct.GetCommandType() & 33) == 33) 
	        {
		        // The width used for positioning is pixels times the width scale, halved in the
		        // same case in which CheckAndGetImage doubled the pixel width.
		        if ((imageCommandStruct.GetFunctionType() & int.MinValue) != 0) 
		        {
			        width /= 2;
		        }
	        }

	        //印刷パラメータ
	        if (m_bPageModeCommandCreate) 
	        {
		        //SetBitmapを呼出さないケース(ページモード)
		        m_SidewayImageStruct = new SidewayPrintImageStruct();
		        //ページモード時は強制的にコマンド展開
		        bAdjustingWithDMA = true;
		        // Page mode always uses DMA adjusting and turns the registered alignment into an
		        // absolute offset based on the page-mode width.
		        iAlignment = AdjustPageModeAlignment(iAlignment, width);
	        }
	        else 
	        {
		        if (iRotateMode == 258
				        || iRotateMode == 257 || m_bUseSidewayCommand) 
		        {
			        //90度印刷の場合にはアライメント、画像幅調整を行わない。
			        //90度制御コマンドを使用する場合も同様。
			        iAlignment = 0;
			        // The new sideways struct is passed to the command object, which fills it
			        // while building the image command.
			        m_SidewayImageStruct = new SidewayPrintImageStruct();
		        } 
		        else if (iRotateMode == 259) 
		        {
			        // In this 180-degree branch offsets are mirrored because the image is flipped;
			        // e.g. with DMA, -1 or 0 on a 512 paper with width 400 becomes 112.
			        if (iAlignment == -1 || iAlignment == 0) 
			        {
				        if (bAdjustingWithDMA) 
				        {
					        // 印字位置は、実際のプリンタ幅 - 画像幅
					        iAlignment = iMaxWidth - width;
				        } 
				        else 
				        {
					        // 180度回転で位置調整を行わないケースではRIGHTに倣う
					        iAlignment = -3;
			        // A pixel width that is not a multiple of 8, with command bit 2, forces DMA
			        // adjusting even when it was off.
			        if (((iPicWidth % 8) != 0) && ((imageCommandStruct.GetCommandType() & 2) == 2)) 
			        {
				        bAdjustingWithDMA = true;
			        }
				        }
			        } 
			        else if (iAlignment > 0)
			        {
				        // A positive offset is mirrored from the right edge; e.g. 512 - 400 - 50 =
				        // 62.
				        iAlignment = iMaxWidth - (width) - iAlignment;
			        } 
			        else if (iAlignment == -2) 
			        {
				        if (bAdjustingWithDMA) 
				        {
					        // 印字位置はプリンタ幅 - 画像幅 / 2で求まる
					        iAlignment = (iMaxWidth - width) / 2;
				        }
				        else 
				        {
			        if (((iPicWidth % 8) != 0) && ((imageCommandStruct.GetCommandType() & 2) == 2)) 
			        {
				        bAdjustingWithDMA = true;
			        }
				        }
			        } 
			        else if (iAlignment == -3) 
			        {
				        // A right-aligned image sits at the left edge once rotated, so the offset
				        // becomes 0.
				        iAlignment = 0;
			        }

			        int resizeX = 1;
			        int resizeY = 1;

			        if (bAdjustingWithDMA) 
			        {
				        // Only when the record itself asked for DMA adjusting are the scales moved
				        // into the pixel data (resizeX, resizeY) and the command scales set to 1.
				        if (bitmapStruct.GetAdjustingWithDMA())
				        {
					        resizeX = imageCommandStruct.GetWidthScale();
					        resizeY = imageCommandStruct.GetHeightScale();

					        // DMAパラメータに対し寄せを行うため複数倍になっている点数は回数に戻して計算する(拡大1を指定し計算を合わせる)
					        imageCommandStruct.SetWidthScale(1);
					        imageCommandStruct.SetHeightScale(1);
				        }

				        // The offset is rounded down to a multiple of 8 and the remainder becomes
				        // margin; e.g. 62 gives excess 6 and alignment 56.
				        if (iAlignment > 0)
				        {
					        //行頭揃えで印字する
					        excess = iAlignment % 8;
					        iAlignment -= excess;
				        }
				        else if (iAlignment == -2) 
				        {
					        if (bitmapStruct.GetAdjustingWithDMA())
					        {
						        // Example: a width of 402 gives excess 2, and a width of 400 gives
						        // 4.
						        excess = 4 - width % 4;
					        }
					        else
					        {
						        // Example: 403 pixels gives (8 - 3) / 2 = 2.
						        excess = (8 - (iPicWidth) % 8) / 2;
					        }
				        } 
				        else if (iAlignment == -3) 
				        {
					        if (bitmapStruct.GetAdjustingWithDMA())
					        {
						        // Example: a width of 400 gives excess 8, and 403 gives 5.
						        excess = 8 - width % 8;
					        }
					        else
					        {
						        excess = 8 - (iPicWidth) % 8;
					        }
				        }
			        } 
			        // The 180-degree branch always rotates the data, even without DMA adjusting,
			        // in which case the resize is 1 and the excess 0; both color layers get the
			        // same parameters.
			        primaryColor = ConvertImageArray.ConvRotate180WithinMargin(primaryColor,
																        iPicWidth, excess, resizeX, resizeY);
			        if (customColor != null) 
			        {
				        customColor = ConvertImageArray.ConvRotate180WithinMargin(customColor,
																        iPicWidth, excess, resizeX, resizeY);
			        }
			        // Example: 200 pixels with resizeX 2 and excess 6 becomes 406 pixels wide.
			        iPicWidth = iPicWidth * resizeX;
			        iPicWidth += excess;
			        iPicHeight = iPicHeight * resizeY;

			        imageCommandStruct.SetImageWidth(iPicWidth);
			        imageCommandStruct.SetImageHeight(iPicHeight);
		        } 
		        else 
		        {
			        // Normal orientation: -1 becomes 0, and -2 or -3 become dot offsets only with
			        // DMA adjusting; e.g. paper 512 and width 400 give 56 and 112.
			        if (iAlignment == -1) 
			        {
				        iAlignment = 0;
			        } 
			        else if (iAlignment == -2) 
			        {
				        if (bAdjustingWithDMA) 
				        {
					        iAlignment = (iMaxWidth - width) / 2;
				        } 
				        else 
				        {
			        if (((iPicWidth % 8) != 0) && ((imageCommandStruct.GetCommandType() & 2) == 2)) 
			        {
				        bAdjustingWithDMA = true;
			        }
				        }
			        } 
			        else if (iAlignment == -3) 
			        {
				        if (bAdjustingWithDMA) 
				        {
					        iAlignment = iMaxWidth - width;
				        } 
				        else 
				        {
			        if (((iPicWidth % 8) != 0) && ((imageCommandStruct.GetCommandType() & 2) == 2)) 
			        {
				        bAdjustingWithDMA = true;
			        }
				        }
			        }
			        int resizeX = 1;
			        int resizeY = 1;

			        if (bAdjustingWithDMA) 
			        {
				        // When the record asked for DMA adjusting, the offset is already numeric
				        // here; e.g. 57 gives excess 1 and alignment 56.
				        if (bitmapStruct.GetAdjustingWithDMA())
				        {
					        resizeX = imageCommandStruct.GetWidthScale();
					        resizeY = imageCommandStruct.GetHeightScale();

					        // DMAパラメータに対し寄せを行うため複数倍になっている点数は回数に戻して計算する(拡大1を指定し計算を合わせる)
					        imageCommandStruct.SetWidthScale(1);
					        imageCommandStruct.SetHeightScale(1);

					        //行頭揃えで印字する
					        excess = iAlignment % 8;
					        iAlignment -= excess;
				        }
				        //offsetを半角文字サイズにあわせることにより、
				        //プリンタ内部でrelative positionにあたる相対位置を調整する。
				        else if (iAlignment == -2) 
				        {
					        excess = (8 - (iPicWidth) % 8) / 2;
				        } 
				        else if (iAlignment == -3) 
				        {
					        excess = 8 - (iPicWidth) % 8;
				        }

				        // The margin conversion runs only with DMA adjusting; otherwise the pixel
				        // data goes to the command object unchanged.
				        primaryColor = ConvertImageArray.ConvRasterWithinMargin(primaryColor,
																	        iPicWidth, excess, resizeX, resizeY);
				        if (customColor != null) 
				        {
					        customColor = ConvertImageArray.ConvRasterWithinMargin(
							        customColor, iPicWidth, excess, resizeX, resizeY);
				        }
				        iPicWidth = iPicWidth * resizeX;
				        iPicWidth += excess;
				        iPicHeight = iPicHeight * resizeY;

				        imageCommandStruct.SetImageWidth(iPicWidth);
				        imageCommandStruct.SetImageHeight(iPicHeight);
			        }
		        }
	        }

	        // The command object is chosen by the command type, which for DMA-adjusted data now
	        // carries scales of 1.
	        BaseImageCommand10 obj = m_ImageCommandFactory.Create(imageCommandStruct.GetCommandType());
	        if (obj == null) 
	        {
		        throw new PrinterImageException(-1, "Can not create instance.");
	        }
	        // カラム形式に変換するのは1bitキャラクタフォーマットのみ
	        if ((imageCommandStruct.GetCommandType() & 1) == 1) 
	        {
		        // The column conversion runs after the margin and rotation steps, so it uses the
		        // updated width and height.
		        primaryColor = ConvertImageArray.ConvRasterToColumn(
						        primaryColor, iPicWidth, iPicHeight);
		        if ((customColor != null) && (customColor.Length != 0)) 
		        {
			        customColor = ConvertImageArray.ConvRasterToColumn(
							        customColor, iPicWidth, iPicHeight);
		        }
	        }

	        /*-------------------*/
	        /* コマンドにセット */
	        /*-------------------*/
	        MemoryStream buffer = new MemoryStream();

	        // In page mode the offset goes to the command object as an absolute horizontal
	        // position, and alignment 0 keeps both alignment commands below empty.
	        if (m_bPageModeCommandCreate) 
	        {
		        // HorizontalPositionを別途に生成するため、
		        // iAlignmentを、0に初期化する。
		        // Page modeでのアラインメントは絶対位置で設定するため、相対位置が入らない事に注意。

		        obj.SetHorizontalPosition(iAlignment);
		        iAlignment = 0;
	        }
	        // Alignment inside the command object is enabled only while page-mode commands are
	        // being built.
	        obj.SetAlignmentEnable(m_bPageModeCommandCreate);
	        try 
	        {
		        // アラインメント変更
		        byte[] commandAlign = SetAlignmentCommand(iAlignment);
		        buffer.Write(commandAlign, 0, commandAlign.Length);

		        // イメージコマンド
		        byte[] command = obj.GetImageCommand(primaryColor,
															        customColor, imageCommandStruct,
															        m_SidewayImageStruct);
		        buffer.Write(command, 0, command.Length);

		        // アラインメント変更
		        byte[] resetAlignmentCommand = ResetAlignmentCommand(iAlignment);
		        buffer.Write(resetAlignmentCommand, 0, resetAlignmentCommand.Length);
	        } 
	        catch (Exception) 
	        {
		        // A failure keeps the bytes already written and clears the sideways struct, so
		        // callers see no sideways result.
		        buffer.Flush();
		        m_SidewayImageStruct = null;
	        }
	        return buffer.ToArray();
        }

        /// <summary>プリンタのアライメント変更制御コマンドを作成する。</summary>
        /// <param name="iAlignment">アライメント情報。</param>
        protected virtual byte[] SetAlignmentCommand(int iAlignment)
        {
	        byte[] command = new byte[0];
	        // Positive offsets give 1D 4C with a 16-bit low/high value, e.g. 56 gives 1D 4C 38 00;
	        // -1, -2 and -3 give 1B 61 with 0, 1 and 2; 0 and other negatives give nothing.
	        if (iAlignment > 0)
	        {
                byte[] c = new byte[] {0x1d, 0x4c, (byte)(iAlignment & 0xff), (byte)((iAlignment & 0xff00) >> 8) };
                command = c;
	        }
            else if (iAlignment == -1)
	        {
                byte[] c = new byte[] { 0x1b, 0x61, 0x0 };
                command = c;
	        }
            else if (iAlignment == -2)
	        {
                byte[] c = new byte[] { 0x1b, 0x61, 0x1 };
                command = c;
	        }
            else if (iAlignment == -3)
	        {
                byte[] c = new byte[] { 0x1b, 0x61, 0x2 };
                command = c;
	        }
	        return command;
        }

        /// <summary>プリンタのアライメントリセットコマンドを作成する。</summary>
        /// <param name="iAlignment">SetAlignmentCommand時のアライメント情報。</param>
        protected virtual byte[] ResetAlignmentCommand(int iAlignment)
        {
            byte[] command = new byte[0];
            // This must receive the same value passed to SetAlignmentCommand so the pair matches:
            // a positive offset is reset to 1D 4C 00 00, and each of the three negative codes to
            // 1B 61 00.
            if (iAlignment > 0)
            {
                byte[] c = new byte[] { 0x1d, 0x4c, 0x0, 0x0 };
                command = c;
            }
            else if (iAlignment == -1)
            {
                byte[] c = new byte[] { 0x1b, 0x61, 0x0 };
                command = c;
            }
            else if (iAlignment == -2)
            {
                byte[] c = new byte[] { 0x1b, 0x61, 0x0 };
                command = c;
            }
            else if (iAlignment == -3)
            {
                byte[] c = new byte[] { 0x1b, 0x61, 0x0 };
                command = c;
            }
            return command;
        }

        /// <summary>キャラクタコードを取得する。</summary>
        /// <param name="iRegistNum">登録番号。</param>
        public virtual int GetKeyCode(int iRegistNum)
        {
	        //引数check
	        if (iRegistNum < 1 || iRegistNum > 20)
	        {
		        throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iRegistNum");
	        }

	        if (m_SetBitmapStruct[(iRegistNum - 1)].GetImageCommandStruct() == null)
	        {
		        return -1;
	        }
            // A key code is reported only for types with both bits 256 and 512 set; all other
            // slots return -1.
            if ((m_SetBitmapStruct[(iRegistNum - 1)].GetImageCommandStruct().GetCommandType()
                            & 768) == 768)
	        {
		        return m_SetBitmapStruct[(iRegistNum - 1)].GetImageCommandStruct().GetKeyCode();
	        }
		    return -1;
        }

        /// <summary>チェックサムを作成する。</summary>
        /// <param name="data">値。</param>
        protected virtual int CreateCheckSum(byte[][] data)
        {
	        int checkSum = 0;
	        // Each byte is weighted by its column index, so the first byte of every row adds
	        // nothing; e.g. the single row {1, 2, 3} gives 0 + 2 + 6 = 8, and 8 % 253 = 8.
	        for (int i = 0; i < data.Length; i++)
	        {
		        for (int j = 0; j < data[i].Length; j++)
		        {
			        checkSum += (data[i][j] & 0xff) * j;
			        // The running sum is folded modulo 253 once it passes 0x6fffffff, which keeps
			        // it within int range while bytes keep adding at most 255 times the index.
			        if (checkSum > 0x6fffffff)
			        {
				        checkSum %= 0xfd;
			        }
		        }
	        }
	        checkSum %= 0xfd;
	        return checkSum;
        }

        /// <summary>登録したコマンドの種類を取得する。</summary>
        /// <param name="iRegistNum">登録番号。</param>
        public virtual int GetImageCommandType(int iRegistNum)
        {
	        // An unregistered slot reports command type 0.
	        int commandType = 0x0;
	        //引数check
	        if (iRegistNum < 1 || iRegistNum > 20)
	        {
		        throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iRegistNum");
	        }
	        SetBitmapStruct setBitmap = m_SetBitmapStruct[(iRegistNum - 1)];
	        if (setBitmap.GetImageCommandStruct() != null)
	        {
		        commandType = setBitmap.GetImageCommandStruct().GetCommandType();
	        }
	        return commandType;
        }

        /// <summary>登録したビットマップを削除する。</summary>
        /// <param name="iRegistNum">登録番号。</param>
        public virtual void DeleteBitmap(int iRegistNum)
        {
	        //引数check
	        if (iRegistNum < 1 || iRegistNum > 20)
	        {
		        throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iRegistNum");
	        }
	        // The slot is reset in place; the staging record and the helper's loaded image are
	        // left as they are.
	        m_SetBitmapStruct[(iRegistNum - 1)].Reset();
        }
    }

}
