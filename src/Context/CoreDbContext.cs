/*
 * Entity Framework Core database context that exposes each table used by the report application as
 * a DbSet property. The controllers receive it through their constructors and query and save
 * through these sets. The connection and provider settings come from the options passed to the
 * constructor. This class does not override model configuration, so by EF Core convention each
 * table takes its name from its DbSet property, for example rr_price.
 */
using CreateLandReport.Models;
using Microsoft.EntityFrameworkCore;

//数据库上下文类
namespace CreateLandReport.Context
{
    public class CoreDbContext : DbContext
    {
        /// <summary>
        /// The options must be typed for CoreDbContext. They are handed unchanged to DbContext,
        /// which uses them to choose the database provider and connection.
        /// </summary>
        public CoreDbContext(DbContextOptions<CoreDbContext> options) : base(options)
        {

        }
        /// <summary>
        /// 资产评估-文物古建类-成本估价法参数表
        /// </summary>
        public virtual DbSet<Wz_Ccoblp>? wz_ccoblp { get; set; } = null;

        /// <summary>
        /// 资产评估-教育类-成本估价法参数表
        /// </summary>
        public virtual DbSet<Xc_Ccoblp>? xc_ccoblp { get; set; } = null;

        /// <summary>
        /// 资产评估-公共卫生及医疗类-成本估价法参数表
        /// </summary>
        public virtual DbSet<Gs_Ccoblp>? gs_ccoblp { get; set; } = null;

        /// <summary>
        /// 资产评估-文物古建类-估算系数
        /// </summary>
        public virtual DbSet<Rr_Price>? rr_price { get; set; } = null;

        /// <summary>
        /// 地价评估-成本估价法参数表
        /// </summary>
        public virtual DbSet<Coblp>? coblp { get; set; } = null;

        /// <summary>
        /// 系统参考资料
        /// </summary>
        public virtual DbSet<Guidance_Document>? guidance_document { get; set; } = null;

        /// <summary>
        /// 工业品价格指数
        /// </summary>
        public virtual DbSet<Industry_Priceindex>? industry_priceindex { get; set; } = null;

        /// <summary>
        /// 平整地块工料机款
        /// </summary>
        public virtual DbSet<Land_Material>? land_material { get; set; } = null;

        /// <summary>
        /// 涉及的评估案例
        /// </summary>
        public virtual DbSet<Land_Case>? land_case { get; set; } = null;

        /// <summary>
        /// 案例调查情况
        /// </summary>
        public virtual DbSet<Land_Project>? land_project { get; set; } = null;

        /// <summary>
        /// 地价项目案例数据库
        /// </summary>
        public virtual DbSet<Cbbj_Database>? cbbj_database { get; set; } = null;

        /// <summary>
        /// Appraiser rows. This set is declared the same way as the others but has no summary.
        /// </summary>
        public virtual DbSet<Land_Appraiser>? land_appraiser { get; set; } = null;

    }
}
