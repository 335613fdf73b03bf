namespace zalsaTor.LOG.Entity
{
    /// <summary>
    /// WIP 接口的应答，resCode 为 "00000" 表示成功。
    /// </summary>
    public class ResEntity
    {
        public string resCode { get; set; }
        public string resMsg { get; set; }
    }
}
