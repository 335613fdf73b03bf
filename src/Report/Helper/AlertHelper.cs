/*
 * Receives rows from AlertService's raw SQL, matched by column alias; properties a query does not
 * select keep their defaults.
 */
namespace zalsaTor.Report.Helper
{
    public class AlertHelper
    {
        public int equipid { get; set; }
        public string name { get; set; }
        public string alertcode { get; set; }
        /// <summary>
        /// Nullable because SUM returns NULL when no alert in the group has finished.
        /// </summary>
        public int? datediffs { get; set; }
        public int alertcount { get; set; }
        public int devalertcount { get; set; }
    }
}
