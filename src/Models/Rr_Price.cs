/*
 * Maps one row of integer values for a named region, keyed by id, with every numeric field
 * non-nullable.
 */
using System.ComponentModel.DataAnnotations;

namespace CreateLandReport.Models
{
    public class Rr_Price
    {
        [Key]
        public int id { get; set; }
        public string region_name { get; set; }
        public int r_price { get; set; }
        public int e_price { get; set; }
        public int w_price { get; set; }
        public int s_price { get; set; }
        public int sr_price { get; set; }
        public int ss_price { get; set; }
        public int c_price { get; set; }
        public int g_price { get; set; }
        public int l_price { get; set; }
        public int t_price { get; set; }
        /// <summary>
        /// expirationdate is an int, not a DateTime, so any date comparison depends on how callers
        /// encode it.
        /// </summary>
        public int expirationdate { get; set; }
    }
}
