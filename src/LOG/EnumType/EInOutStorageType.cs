/*
 * Enumerates four storage movement kinds with fixed integer values 0 to 3.
 */
namespace zalsaTor.LOG.EnumType
{
    public enum EInOutStorageType
    {
        入库 = 0,
        出库 = 1,
        移库 = 2,
        退库 = 3
    }
}
