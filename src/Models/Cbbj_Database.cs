/*
 * Database entity for a region's prices and percents, keyed by an integer id. region_name and
 * region_level are its only text fields, and expirationdate is a plain integer rather than a date.
 * TableApiTests posts such a row, reads it back, edits region_level and deletes it through the
 * Cbbj_Database controller.
 */
using System.ComponentModel.DataAnnotations;

namespace CreateLandReport.Models
{
    public class Cbbj_Database
    {
        [Key]
        public int id { get; set; }
        public string region_name { get; set; }
        public string region_level { get; set; }
        public int expirationdate { get; set; }
        public double tdbc_price { get; set; }
        public double zjsjjsydqpzhzdj { get; set; }
        public double zjtwlydqpzhzdj { get; set; }
        public double rjnyd { get; set; }
        public double azbc_price { get; set; }
        public double qmbc_price { get; set; }
        public double kfjs_price { get; set; }
        public double gdkk_price { get; set; }
        public double gdzy_price { get; set; }
        public double tzlr_percent { get; set; }
        public double tdzz_percent { get; set; }
    }
}
