
namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win {
    /// <summary>
    /// Per-character display state. Defaults give a one-cell, unscaled glyph in character set 437
    /// with font type 1 and no blink, bold or reverse flags set.
    /// </summary>
    public class CharacterDataStruct : DisplayDataStruct {
        virtual public byte GetCharData() {
            return m_byCharData;
        }


        /// <summary>
        /// Returns the stored array itself, not a copy, so a caller that writes into it changes
        /// this instance and every clone that shares it.
        /// </summary>
        virtual public byte[] GetCharData_UTF8() {
            return m_byCharData_UTF8;
        }


        virtual public string GetCharStringData() {
            return m_strChardata;
        }


        virtual public void SetCharData(byte byCharData) {
            m_byCharData = byCharData;
        }


        /// <summary>
        /// Keeps the caller's array reference. Later changes to that array show through here, and a
        /// null is stored as given.
        /// </summary>
        virtual public void SetCharData_UTF8(byte[] byCharData) {
            m_byCharData_UTF8 = byCharData;
        }


        virtual public void SetCharStringData(string strCharData) {
            m_strChardata = strCharData;
        }


        /// <summary>
        /// 127 is the starting value for both the single byte and each of the four UTF-8 slots
        /// until a real character is set.
        /// </summary>
        private byte m_byCharData = 127;
        /// <summary>
        /// Four bytes gives room for the longest UTF-8 sequence. Each instance starts with its own
        /// array, but Clone shares the source's array.
        /// </summary>
        private byte[] m_byCharData_UTF8 = new byte[4] { 127, 127, 127, 127 };
        private int m_iLineSpacing = 1;
        private int m_iCharHeight = 1;
        private int m_iCharWidth = 1;
        private int m_iHeightRate = 1;
        private int m_iWidthRate = 1;
        private int m_iCharLength = 1;
        private int m_iMultiBytePosition = 1;
        /// <summary>
        /// The character set is held as a plain code number, 437 by default. Nothing here checks it
        /// against a list of valid sets.
        /// </summary>
        private int m_iCharacterSet = 437;
        private int m_iFontType = 1;
        private string m_strChardata = "";

        /******************************************************************************/
        /* メンバー変数                                                               */
        /******************************************************************************/
        private bool m_bFullChar;
        /// <summary>
        /// These four fields take the language defaults of false and 0, so a fresh instance is not
        /// a full character, has length 0, has mode 0 and has no attributes set.
        /// </summary>
        private int m_iInternalStringLength;
        private int m_iStandardModde;
        /// <summary>
        /// Bit flags for style: 0x0001 is blink, 0x0002 is reverse and 0x0004 is bold. Other bits
        /// are kept as they are by the attribute setters.
        /// </summary>
        private int m_iAttributes;

        /** <summary>
        * 行間を取得する。<br>
        * Retrieves the space between one line and the next line.
        * </summary>
        */
        virtual public int GetLineSpacing() {
            return m_iLineSpacing;
        }

        /** <summary>
        * 行間を設定する。<br>
        * Sets the space between one line and the next line.
        * </summary>
        * <param name = "iLineSpacing">
        *  行間 <br>
        * Space between one line and the next line
        * </param>
        */
        virtual public void SetLineSpacing(int iLineSpacing) {
            m_iLineSpacing = iLineSpacing;
        }

        /** <summary>
        * 文字の高さを取得する。<br>
        * Retrieves character height.
        * </summary>
        */
        virtual public int GetCharHeight() {
            return m_iCharHeight;
        }

        /** <summary>
        * 文字の高さを設定する。<br>
        * Sets character height.
        * </summary>
        * <param name = "iCharHeight">
        *  文字の高さ <br>
        * Character height
        * </param>
        */
        virtual public void SetCharHeight(int iCharHeight) {
            m_iCharHeight = iCharHeight;
        }

        /** <summary>
        * 文字の幅を取得する。<br>
        * Retrieves character width.
        * </summary>
        */
        virtual public int GetCharWidth() {
            return m_iCharWidth;
        }

        /** <summary>
        * 文字の幅を設定する。<br>
        * Sets character width.
        * </summary>
        * <param name = "iCharWidth">
        *  文字の幅 <br>
        * Character width
        * </param>
        */
        virtual public void SetCharWidth(int iCharWidth) {
            m_iCharWidth = iCharWidth;
        }

        /** <summary>
        * 高さ倍率を取得する。<br>
        * Retrieves character height scale factor.
        * </summary>
        */
        virtual public int GetHeightRate() {
            return m_iHeightRate;
        }

        /** <summary>
        * 高さ倍率を設定する。<br>
        * Sets character height scale factor.
        * </summary>
        * <param name = "iHeightRate">
        *  高さ倍率 <br>
        * Character height scale factor
        * </param>
        */
        virtual public void SetHeightRate(int iHeightRate) {
            m_iHeightRate = iHeightRate;
        }

        /** <summary>
        * 幅倍率を取得する。<br>
        * Retrieves character width scale factor.
        * </summary>
        */
        virtual public int GetWidthRate() {
            return m_iWidthRate;
        }

        /** <summary>
        * 幅倍率を設定する。<br>
        * Sets character width scale factor.
        * </summary>
        * <param name = "iWidthRate">
        *  幅倍率 <br>
        * Character width scale factor
        * </param>
        */
        virtual public void SetWidthRate(int iWidthRate) {
            m_iWidthRate = iWidthRate;
        }

        /** <summary>
        * 文字長を取得する。<br>
        * Retrieves character length.
        * </summary>
        */
        virtual public int GetCharLength() {
            return m_iCharLength;
        }

        /** <summary>
        * 文字長を設定する。<br>
        * Sets character length.
        * </summary>
        * <param name = "iCharLength">
        *  文字長 <br>
        * Character length
        * </param>
        */
        virtual public void SetCharLength(int iCharLength) {
            m_iCharLength = iCharLength;
        }

        /** <summary>
        * 多バイト対象文字の位置を取得する。<br>
        * Retrieves the position of a multi-byte character.
        * </summary>
        */
        virtual public int GetMultiBytePosition() {
            return m_iMultiBytePosition;
        }

        /** <summary>
        * 多バイト対象文字の位置を設定する。<br>
        * Sets the position of a multi-byte character.
        * </summary>
        * <param name = "iMultiBytePosition">
        *  多バイト対象文字の位置 <br>
        * Position of a multi-byte character
        * </param>
        */
        virtual public void SetMultiBytePosition(int iMultiBytePosition) {
            m_iMultiBytePosition = iMultiBytePosition;
        }

        /** <summary>
        * キャラクターセットを取得する。<br>
        * Retrieves character set.
        * </summary>
        */
        virtual public int GetCharacterSet() {
            return m_iCharacterSet;
        }

        /** <summary>
        * キャラクターセットを設定する。<br>
        * Sets character set.
        * </summary>
        * <param name = "iCharacterSet">
        *  キャラクターセット <br>
        * Character set
        * </param>
        */
        virtual public void SetCharacterSet(int iCharacterSet) {
            m_iCharacterSet = iCharacterSet;
        }

        /** <summary>
        * フォント種類を取得する。<br>
        * Retrieves character type.
        * </summary>
        */
        virtual public int GetFontType() {
            return m_iFontType;
        }

        /** <summary>
        * フォント種類を設定する。<br>
        * Sets character type.
        * </summary>
        * <param name = "iFontType">
        *  フォント種類 <br>
        * Character type
        * </param>
        */
        virtual public void SetFontType(int iFontType) {
            m_iFontType = iFontType;
        }

        /** <summary>
        * 表示文字の属性のDeviceBlinkの属性 を取得する。<br>
        * Determines whether a character has been set for its blink attribute.
        * </summary>
        */
        virtual public bool GetBlinkAttribute() {
            bool hasBlinkAttribute = false;
            // Only bit 0x0001 is tested, so the other style flags never affect the result.
            if ((m_iAttributes & 0x0001) != 0)
                hasBlinkAttribute = true;
            return hasBlinkAttribute;
        }

        /** <summary>
        * 表示文字の属性のDeviceBlinkの属性 を設定する。<br>
        * Sets the blink attribute of a displayable character.
        * </summary>
        * <param name = "bBlinkAttribute">
        *  表示文字の属性のDeviceBlinkの属性 <br>
        * Blink attribute of a displayable character
        * </param>
        */
        virtual public void SetBlinkAttribute(bool bBlinkAttribute) {
            // Sets or clears only bit 0x0001. For example, attributes 0x0006 with true gives
            // 0x0007, and 0x0007 with false gives 0x0006.
            if (bBlinkAttribute)
                m_iAttributes |= 0x0001;
            else
                m_iAttributes &= ~0x0001;
        }

        /** <summary>
        * 表示文字の属性のBoldの属性 を取得する。<br>
        * Determines whether a character has been set for its bold attribute.
        * </summary>
        */
        virtual public bool GetBoldAttribute() {
            bool hasBoldAttribute = false;
            // Bold is bit 0x0004, not 0x0002. Reverse uses 0x0002.
            if ((m_iAttributes & 0x0004) != 0)
                hasBoldAttribute = true;
            return hasBoldAttribute;
        }

        /** <summary>
        * 表示文字の属性のBoldの属性 を設定する。<br>
        * Sets the bold attribute of a displayable character.
        * </summary>
        * <param name = "bBoldAttribute">
        *  表示文字の属性のBoldの属性 <br>
        * Bold attribute of a displayable character
        * </param>
        */
        virtual public void SetBoldAttribute(bool bBoldAttribute) {
            // Sets or clears only bit 0x0004, leaving blink and reverse as they are.
            if (bBoldAttribute)
                m_iAttributes |= 0x0004;
            else
                m_iAttributes &= ~0x0004;
        }

        /** <summary>
        * 表示文字の属性のReverseの属性 を取得する。<br>
        * Determines whether a character has been set for its reverse attribute.
        * </summary>
        */
        virtual public bool GetReverseAttribute() {
            bool hasReverseAttribute = false;
            if ((m_iAttributes & 0x0002) != 0)
                hasReverseAttribute = true;
            return hasReverseAttribute;
        }

        /** <summary>
        * 表示文字の属性のReverseの属性 を設定する。<br>
        * Sets the reverse attribute of a displayable character.
        * </summary>
        * <param name = "bReverseAttribute">
        *  表示文字の属性のReverseの属性 <br>
        * Reverse attribute of a displayable character
        * </param>
        */
        virtual public void SetReverseAttribute(bool bReverseAttribute) {
            // Sets or clears only bit 0x0002. For example, 0x0001 with true gives 0x0003.
            if (bReverseAttribute)
                m_iAttributes |= 0x0002;
            else
                m_iAttributes &= ~0x0002;
        }

        /** <summary>
        * CharacterDataStructの内容を複製します。結果は新しいCharacterDataStructのインスタンスとなり、元の CharacterDataStructはいささかも変更されることはありません。<br>
        * Returns a copy of this CharacterDataStruct. The result is a new instance of CharacterDataStruct. 
        * The original CharacterDataStruct will never be modified.
        * </summary>
        * <returns>CharacterDataStruct</returns>
        */
        public override System.Object Clone() {
            // A fresh instance is the target and this instance is the source. The helper's
            // parameter names read the other way round: the first is written to and the second is
            // read from.
            return (CharacterDataStructHelper.Clone(new CharacterDataStruct(), this));
        }

        /// <summary>
        /// 文字全体か否かを取得する。
        /// </summary>
        /// <returns> 文字全体か否か </returns>
        public virtual bool GetIsFullChar() {
            return m_bFullChar;
        }

        /// <summary>
        /// 文字全体か否かを設定する。
        /// </summary>
        /// <param name="bFullChar"> 文字全体か否か </param>
        public virtual void SetIsFullChar(bool bFullChar) {
            m_bFullChar = bFullChar;
        }

        /// <summary>
        /// 内部表示文字列の長さを取得する。
        /// </summary>
        /// <returns> 内部表示文字列の長さ </returns>
        public virtual int GetInternalStringLength() {
            return m_iInternalStringLength;
        }

        /// <summary>
        /// 内部表示文字列の長さを設定する。
        /// </summary>
        /// <param name="iInternalStringLength"> 内部表示文字列の長さ </param>
        public virtual void SetInternalStringLength(int iInternalStringLength) {
            m_iInternalStringLength = iInternalStringLength;
        }

        /// <summary>
        /// 標準モードで描画するか否かを取得する。
        /// </summary>
        /// <returns> 標準モードで描画するか否か </returns>
        public virtual int GetStandardMode() {
            return m_iStandardModde;
        }

        /// <summary>
        /// 標準モードで描画するか否かを設定する。
        /// </summary>
        /// <param name="iStandardMode"> 標準モードで描画するか否か </param>
        public virtual void SetStandardMode(int iStandardMode) {
            // The value is stored as an int, not a bool, so values other than 0 and 1 pass through
            // unchanged.
            m_iStandardModde = iStandardMode;
        }
    }
}
