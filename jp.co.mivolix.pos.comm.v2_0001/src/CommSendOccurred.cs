namespace jp.co.mivolix.pos.comm.v2_0001
{
    using jp.co.mivolix.pos.comm.v3_0001;

    //  送信終了イベントの通知用デリゲート
    public delegate void CommSendOccurred(CommSendEvent e);
}
