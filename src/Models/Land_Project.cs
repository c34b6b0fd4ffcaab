/*
 * Maps one project row keyed by projectid; all its dates and ints are non-nullable, so a NULL
 * column cannot be read into it.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CreateLandReport.Models
{
    public class Land_Project
    {
        /// <summary>
        /// The key is projectid rather than id, so [Key] is required for Entity Framework to find
        /// it.
        /// </summary>
        [Key]
        public int projectid { get; set; }
        public DateTime value_date { get; set; }
        public DateTime date_out { get; set; }
        public int mid { get; set; }
        public int gjs1 { get; set; }
        public int gjs2 { get; set; }
        public string report_code { get; set; }
        public string tec_code { get; set; }
        public string p_path { get; set; }

    }
}
