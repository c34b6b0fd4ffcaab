/*
 * Entity row for one comparable case. Every field but id is nullable, so a partly filled case
 * still binds and saves. A valuation request names three cases by aid, bid and cid, and CreateFile
 * answers an unknown aid with the message 案例A未找到!.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CreateLandReport.Models
{
    public class Land_Case
    {
        [Key]
        public int id { get; set; }
        public string? ra_des { get; set; }
        public string? highway_des { get; set; }
        public string? fs_des { get; set; }
        public string? port_des { get; set; }
        public string? infra_des { get; set; }
        public string? icd_des { get; set; }
        public string? icd_des_pj { get; set; }
        public string? sr_des { get; set; }
        public string? src_des { get; set; }
        public string? sr_des_pj { get; set; }
        public string? shape_des { get; set; }
        public Double? land_mj { get; set; }
        public string? area_des { get; set; }
        public DateTime? jy_date { get; set; }
        public string? usages { get; set; }
        public int? land_outyear { get; set; }
        public Double? plot_ratio { get; set; }
        public string? qlr { get; set; }
        public int? land_money { get; set; }
        public string? securities_address { get; set; }
    }
}
