/*
 * Entity row for one land use type at one integer level. Each factor is a pair: a double value
 * followed by its string description, ra_ratea with ra_desa through plan_limita with plan_desa.
 * TableApiTests posts a copy of the seed's first row with use_levela forced to 9, edits ra_desa,
 * then deletes the row.
 */
using System.ComponentModel.DataAnnotations;

namespace CreateLandReport.Models
{
    public class Gs_Ccoblp
    {
        [Key]
        public int id { get; set; }
        public string landusr_typea { get; set; }
        /// <summary>
        /// Integer level. TableApiTests overwrites it with 9 on every seed row it posts that
        /// carries this field.
        /// </summary>
        public int use_levela { get; set; }
        public string eff_condia { get; set; }
        public double ra_ratea { get; set; }
        public string ra_desa { get; set; }
        public double highway_ratea { get; set; }
        public string highway_desa { get; set; }
        public double fs_ratea { get; set; }
        public string fs_desa { get; set; }
        public double port_ratea { get; set; }
        public string port_desa { get; set; }
        public double infra_ratea { get; set; }
        public string infra_desa { get; set; }
        public double nature_ratea { get; set; }
        public string nature_desa { get; set; }
        public double icd_ratea { get; set; }
        public string icd_desa { get; set; }
        public double rr_ratea { get; set; }
        public string rr_desa { get; set; }
        public double rl_ratea { get; set; }
        public string rl_desa { get; set; }
        public double sr_typea { get; set; }
        public string sr_desa { get; set; }
        public double sr_condia { get; set; }
        public string src_desa { get; set; }
        public double land_shapea { get; set; }
        public string shape_desa { get; set; }
        public double land_areaa { get; set; }
        public string area_desa { get; set; }
        public double al_typea { get; set; }
        public string al_desa { get; set; }
        public double terrain_condia { get; set; }
        public string terrain_desa { get; set; }
        public double plan_limita { get; set; }
        public string plan_desa { get; set; }
        /// <summary>
        /// Kept as an int, like Cbbj_Database.expirationdate, and not as a DateTime.
        /// </summary>
        public int expirationdate { get; set; }
    }
}
