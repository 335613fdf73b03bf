/*
 * Enumerates three message sources with fixed integer values 0 to 2.
 */
namespace zalsaTor.LOG.EnumType
{
    public enum EReceiveType
    {
        wip = 0,
        rcs = 1,
        人工发送 = 2,
    }


}
