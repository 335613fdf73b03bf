/*
 * Defines the Entity Framework row type for the COUNTStackerReport table, mapped by attributes,
 * with a status, finished flag and optional create and finish times.
 */
namespace zalsaTor.ORM
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    [Table("COUNTStackerReport")]
    public partial class COUNTStackerReport
    {
        public int id { get; set; }

        /// <summary>
        /// name is mandatory and limited to 50 characters by the data annotations.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string name { get; set; }

        public int status { get; set; }

        /// <summary>
        /// Both timestamps are nullable, so a row can exist before either time is set.
        /// </summary>
        public DateTime? createtime { get; set; }

        public DateTime? finishtime { get; set; }

        public int isfinished { get; set; }
    }
}
