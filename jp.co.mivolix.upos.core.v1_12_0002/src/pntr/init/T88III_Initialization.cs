/*
 * Specializes the T88II initialization in two places. It turns the firmware-version-based
 * send-size adjustment into a no-op, and it replaces the device check with one query per instance.
 * Under m_lockResponse, CheckMIVOLIXDevice switches on response waiting, sends a three-byte query,
 * waits, and requires a reply whose first byte is 0. On success it records that byte as the custom
 * ID and registers device information through GetPHInfomation. A missing or unexpected reply
 * throws PosControlException and leaves m_iCustomID unset, so a later call tries again.
 */
using jp.co.mivolix.upos.core;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
    /// <summary> 初期化クラス(T88III)</summary>
    public class T88III_Initialization:T88II_Initialization
    {
        public T88III_Initialization()
        {
        }

        /// <summary>
        /// 送信最大サイズを変えるメソッドのオーバーライド。<p>
        /// ファームウェアバージョンによる送信最大サイズの変更は行わない。
        /// </summary>
        protected override void AnalyzeFirmwareVersionByID()
        {
            // 何も処理を行わない
        }

        /// <summary>
        /// デバイスチェック処理<p>
        /// デバイスチェックを行い、PH情報を設定する。
        /// </summary>
        /// <exception cref="PosControlException">
        /// ErrorCode.Failure:デバイスからの返信がなかった場合。<br></br>
        /// ErrorCode.Illegal:デバイスからの返信が想定外の値だった場合。<br></br>
        /// </exception>
        protected override void CheckMIVOLIXDevice()
        {
            //[1D 49 04]を送信する
            byte[] byData = { 29, 73, 4 };
            
            // Once a reply has been accepted, m_iCustomID is no longer int.MinValue, so later
            // calls return without touching the port.
            if (m_iCustomID == int.MinValue)
            {
                lock (m_lockResponse)
                {
                    try
                    {
                        // Waiting mode is set before the query is sent, and it is reset if sending
                        // or waiting throws, so a failed attempt does not leave the port expecting
                        // a reply.
                        SetWaitResponceMode(5);
                        
                        OutputData(byData,true);
                        WaitResponse(5, m_lTimeout);
                    }
                    catch (PosControlException ex)
                    {
                        // タイムアウト発生時の待受解除
                        ResetWaitResponceMode();
                        throw ex;
                    }

                    if (m_abyResponseData == null)
                    {
                        // デバイスからの返信がなかった場合
                        throw new PosControlException("No response from the device.", 
                                                        ErrorCode.Failure, 
                                                        0);
                    }

                    // Any first byte other than 0 is rejected, so the custom ID stored below is
                    // always 0.
                    if (m_abyResponseData[0] != 0)
                    {
                        throw new PosControlException("The port name is illegal, or couldn't be connected to the device.",
                                                        ErrorCode.Illegal,
                                                        1001);
                    }
                    // 先頭バイトをカスタムIDとして取る
                    m_iCustomID = m_abyResponseData[0] & 0xFF;

                    // The device information is registered with an empty string, a zeroed 4-byte
                    // buffer, a fixed numeric value and the port control object.
                    byte[] abyWork = new byte[4];
                    GetPHInfomation.SetDeviceInformation("",
                                                        abyWork,
                                                        1610874882,
                                                        m_objPortControl);
                }
            }
        }
    }
}
