/*
 * Delegate type for a callback that receives one integer progress value.
 */
namespace jp.co.mivolix.upos.firm
{
    public delegate void CallBackDelegate(int progress);
}
