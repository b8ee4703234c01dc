namespace jp.co.mivolix.upos.core.v1_11_0002.drw
{
    /*
    * エラー処理方針
    * ■Method
    * 1. 各メソッドに入った時、Stateチェック
    *  State=CLOSEDの時はE_CLOSED例外を投げる。
    *  State=BUSYの時はE_BUSY例外を投げる。
    * 
    * 2. 各チェックで例外発生時
    *  a. 処理中 | API | 物理デバイス : E_FAILUREで例外を投げる。
    *  b. 処理中 | API | 論理デバイス : E_EXTENDEDで例外を投げる。
    * 
    * c. 処理中 | API以外 | 物理デバイス : UposEventでオンラインかつ復帰可能な
    * ErrorEventを発行し、処理に入る前と同じStateに戻す。
    * 
    * d.処理中 | API以外 | 論理デバイス : UposEventでオンラインかつ復帰可能な
    *   ErrorEventを発行し、処理に入る前と同じStateに戻す。
    * 
    * e. 不正な動作を検出 : UposEventでオンラインかつ復帰不能な
    *  ErrorEventを発行。
    */
    /// <summary>
    /// 各サービスの定数を定義するクラスです。
    /// </summary>
    public class CashDrawerServiceConst
    {

        /// <summary>DSUBプラグの2番ピン </summary>
        public const int PIN_NUMBER_2 = 0;
        /// <summary>DSUBプラグの5番ピン </summary>
        public const int PIN_NUMBER_5 = 1;

        /// <summary>DrawerOpenに対するプロパティの値 </summary>
        public const int ASB_OPEN_DRW1 = 67108864;
        /// <summary>DrawerOpenに対するプロパティの値 </summary>
        public const int ASB_OPEN_DRW2 = 64;
        /// <summary>DrawerOpenPulse(Low)に対するプロパティの値 </summary>
        public const int DRAWER_OPEN_PULSE_LOW = 0;
        /// <summary>DrawerOpenPulse(Hi)に対するプロパティの値 </summary>
        public const int DRAWER_OPEN_PULSE_HI = 1;
	

        /// <summary>駆動時間上限値 </summary>
        public const int COMMAND_REAL_PULSE_MAXTIME	= 8;
        /// <summary>駆動時間下限値 </summary>
        public const int COMMAND_REAL_PULSE_MINTIME	= 1;
        /// <summary>駆動時間上限値 </summary>
        public const int COMMAND_NOMAL_PULSE_MAXTIME = 255;
        /// <summary>駆動時間下限値 </summary>
        public const int COMMAND_NOMAL_PULSE_MINTIME = 1;

        /// <summary>イベント強制生成指定：CashDrawer </summary>
        public const int FORCE_EVENT_DRAWER	= 1;
        /// <summary>イベント強制生成指定：PowerEvent </summary>
        public const int FORCE_EVENT_POWER  = 2;
        /// <summary>
        /// Holds only constants; an instance carries no state.
        /// </summary>
        public CashDrawerServiceConst()
        {
        }
    }
}
