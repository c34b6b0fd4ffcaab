/*
 * Entity row holding a price index and lr_rate for one year and quarter, both stored as plain
 * integers.
 */
using System.ComponentModel.DataAnnotations;

namespace CreateLandReport.Models
{
    public class Industry_Priceindex
    {
        [Key]
        public int id { get; set; }
        public int year { get; set; }
        public int quarter { get; set; }
        public double price_index { get; set; }
        public double lr_rate { get; set; }
    }
}
