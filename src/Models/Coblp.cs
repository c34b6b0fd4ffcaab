/*
 * Entity row keyed by id for a region, use type and integer level. unit_price and plot_ratio are
 * nullable, so a row may lack either one, and price_define and ld_rate are held as text.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CreateLandReport.Models
{
    public class Coblp
    {
        [Key]
        public int id { get; set; }
        public string region_name { get; set; }
        public string usetype { get; set; }
        public int level { get; set; }
        public int? unit_price { get; set; }
        public Double? plot_ratio { get; set; }
        public string price_define { get; set; }
        public string ld_rate { get; set; }
        public DateTime date { get; set; }
    }
}
