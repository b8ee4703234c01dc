/*
 * Holds the key names used to read the default code page, layout mode and text area settings from
 * XML, so every reader of those settings uses identical strings.
 */
using System;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp
{
    /// <summary>
    /// 定数を定義するクラス
    /// </summary>
    public class DMD70ConstData
    {
        /// <summary>
        /// XMLの取得先に関する記述
        /// </summary>
        public const String XML_CODEPAGE = "DefaultCodePage";
        public const String XML_LAYOUT_MODE = "LayoutMode";
        public const String XML_TEXTAREA_MODE = "TextArea";
    }
}
