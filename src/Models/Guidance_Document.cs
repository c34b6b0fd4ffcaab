/*
 * Entity row for one region's announcement on a date, with its file names. announcement and
 * filename_tec are nullable; filename_ach is not.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CreateLandReport.Models
{
    public class Guidance_Document
    {
        [Key]
        public int id { get; set; }
        public string region_name { get; set; }
        public DateTime announcement_date { get; set; }
        public string? announcement { get; set; }
        public string filename_ach { get; set; }
        public string? filename_tec { get; set; }
    }
}
