/*
 * Holds one row of land data as a flat Entity Framework entity keyed by id. Almost every property
 * is nullable, so a row with empty columns still loads, and most factors appear as a numeric
 * Double? value followed by a _des and a _des_pj string. Later properties carry dates, owner and
 * address text, coordinates and usage flags. The class has no behaviour; reading and writing
 * happens wherever a context maps it.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CreateLandReport.Models
{
    public class Land_Material
    {
        /// <summary>
        /// id is the primary key; by Entity Framework convention an int key is treated as
        /// database-generated.
        /// </summary>
        [Key]
        public int id { get; set; }
        public string? landusr_type { get; set; }
        public int? use_level { get; set; }
        public string? eff_condi { get; set; }
        public string? eff_des { get; set; }
        public string? eff_des_pj { get; set; }
        /// <summary>
        /// From here most groups are a Double? value, a _des string and a _des_pj string, e.g.
        /// ra_rate, ra_des, ra_des_pj.
        /// </summary>
        public Double? ra_rate { get; set; }
        public string? ra_des { get; set; }
        public string? ra_des_pj { get; set; }
        public Double? highway_rate { get; set; }
        public string? highway_des { get; set; }
        public string? highway_des_pj { get; set; }
        public Double? fs_rate { get; set; }
        public string? fs_des { get; set; }
        public string? fs_des_pj { get; set; }
        public Double? port_rate { get; set; }
        public string? port_des { get; set; }
        /// <summary>
        /// This member of the port group is named port_des_ps; any mapping or lookup has to use
        /// that exact name.
        /// </summary>
        public string? port_des_ps { get; set; }
        public Double? infra_rate { get; set; }
        public string? infra_des { get; set; }
        public string? infra_des_pj { get; set; }
        public Double? nature_rate { get; set; }
        public string? nature_des { get; set; }
        public string? nature_des_pj { get; set; }
        public Double? icd_rate { get; set; }
        public string? icd_des { get; set; }
        public string? icd_des_pj { get; set; }
        public Double? rr_rate { get; set; }
        public string? rr_des { get; set; }
        public string? rr_des_pj { get; set; }
        public Double? rl_rate { get; set; }
        public string? rl_des { get; set; }
        public string? rl_des_pj { get; set; }
        /// <summary>
        /// In these two groups the description names cross over: sr_type sits with sr_des and
        /// src_des_pj, while sr_condi sits with src_des and sr_des_pj.
        /// </summary>
        public Double? sr_type { get; set; }
        public string? sr_des { get; set; }
        public string? src_des_pj { get; set; }
        public Double? sr_condi { get; set; }
        public string? src_des { get; set; }
        public string? sr_des_pj { get; set; }
        public Double? land_shape { get; set; }
        public string? shape_des { get; set; }
        public string? shape_des_pj { get; set; }
        public Double? land_mj { get; set; }
        public string? area_des { get; set; }
        public string? area_des_pj { get; set; }
        public Double? al_type { get; set; }
        public string? al_des { get; set; }
        public string? al_des_pj { get; set; }
        public Double? terrain_condi { get; set; }
        public string? terrain_des { get; set; }
        public string? terrain_des_pj { get; set; }
        public Double? plan_limit { get; set; }
        public string? plan_des { get; set; }
        public string? plan_des_pj { get; set; }
        public Double? rg_rate { get; set; }
        public string? rg_des { get; set; }
        public string? rg_des_pj { get; set; }
        /// <summary>
        /// Date properties are DateTime? so a null column reads as null rather than
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? jy_date { get; set; }
        public string? jy_situation { get; set; }
        public string? usages { get; set; }
        public string? jy_method { get; set; }
        public string? regin { get; set; }
        public int? land_outyear { get; set; }
        public string? traffic_control { get; set; }
        public Double? plot_ratio { get; set; }
        public string? estate { get; set; }
        public string? qlr { get; set; }
        public string? gyqk { get; set; }
        public string? zl { get; set; }
        public string? bdcdyh { get; set; }
        public string? qllx { get; set; }
        public DateTime? securities_getdate { get; set; }
        public Double? securities_areatotal { get; set; }
        public string? building_count { get; set; }
        public string? building_status { get; set; }
        public string? llms_des { get; set; }
        public string? street { get; set; }
        public int? land_money { get; set; }
        public string? delegate_name { get; set; }
        public string? securities_address { get; set; }
        public string? code { get; set; }
        public string? legal_person { get; set; }
        public string? business_scope { get; set; }
        public string? businesslicense_type { get; set; }
        /// <summary>
        /// Coordinates are stored as two separate Double? values with no range check in this class.
        /// </summary>
        public Double? longitude { get; set; }
        public Double? latitude { get; set; }
        public DateTime? out_year { get; set; }
        public Double? area_regex { get; set; }
        public string? fourth_to { get; set; }
        /// <summary>
        /// is_used and id are the only non-nullable properties, so a NULL in this column cannot be
        /// read into the entity.
        /// </summary>
        public int is_used { get; set; }
        public DateTime? used_time { get; set; }
        public string? region_sources { get; set; }
        public string? region_sources1 { get; set; }
        public string? region_sources2 { get; set; }
        public string? qlxz { get; set; }
        public string? qlqtzk { get; set; }
    }
}
