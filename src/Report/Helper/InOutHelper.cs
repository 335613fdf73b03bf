/*
 * Receives rows from GetMaterial's SQL, which fills only quantity and materialcode by alias; the
 * other properties stay null or zero.
 */
namespace zalsaTor.Report.Helper
{
    public class InOutHelper
    {
        public string typename { get; set; }
        public string materialcode { get; set; }
        public string fromplacecode { get; set; }
        public string toplacecode { get; set; }
        public int quantity { get; set; }
        public string outmaterialcode { get; set; }
        public string outtypename { get; set; }
        public int outquantity { get; set; }
    }
}
