/*
 * Builds one land appraisal report from a Word template for a single POST request. The handler
 * loads several reference tables in full and fetches the material, three comparison cases and the
 * project by id, returning a message early when any of these is missing. It then fills one
 * dictionary that maps placeholders to text. Region-specific grade, benchmark and factor keys come
 * first, from the 相城区 tables, the 吴中区 tables, or the gs tables with 市区 rows for every other
 * region. Keys shared by all regions follow, taken from the material, cases, project, appraisers,
 * computed results and price indexes. The dictionary and two images go to ReplaceInWord with a
 * template chosen by street name, and the resulting path is saved on the project and returned.
 */
using CreateLandReport.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using CreateLandReport.MyClass;
namespace CreateLandReport.Controllers
{
    public partial class Land_MaterialController : ControllerBase
    {
        /// <summary>
        /// 生成报告
        /// </summary>
        /// <param name="item">素材、案例、项目及计算结果</param>
        [HttpPost]
        public async Task<ActionResult> CreateFile(Item item)
        {
            // details supplies the ids used for the lookups below and the correction factors,
            // which are stored as fractions and printed as percentages. resultClass supplies
            // prices, years, price indexes and per-case corrections that were worked out earlier;
            // this method only formats those values and takes simple means of them, and it never
            // changes them.
            ItemDetails details = item.itemDetails;
            ResultClass resultClass = item.resultClass;
     
            // Maps each template placeholder to its replacement text. Every entry goes in through
            // Add, so each key may be added only once per request: a second Add with the same key
            // throws ArgumentException and ends the request before any file is made. Some keys
            // carry trailing punctuation such as %, ， or 。 so that the punctuation is replaced
            // together with the placeholder.
            Dictionary<string, string> replaceDic = new Dictionary<string, string>();
            // Image placeholders and their file paths, passed to ReplaceInWord together with
            // replaceDic once all text keys are in place.
            List<ImageDetails> imageDetails = new List<ImageDetails>();

            // Each reference table is read completely with ToListAsync. All later where clauses
            // therefore run in memory as LINQ to Objects against these lists, and no further
            // queries are sent for them.
            List<Guidance_Document> guidanceDocuments = await _context.guidance_document.ToListAsync();
            List<Coblp> coblps = await _context.coblp.ToListAsync();
            List<Land_Appraiser> appraiser = await _context.land_appraiser.ToListAsync();
            List<Industry_Priceindex> industryPriceindices = await _context.industry_priceindex.ToListAsync();
            List<Gs_Ccoblp> gs_Ccoblps = await _context.gs_ccoblp.ToListAsync();
            List<Wz_Ccoblp> wz_Ccoblps = await _context.wz_ccoblp.ToListAsync();
            List<Xc_Ccoblp> xc_Ccoblps = await _context.xc_ccoblp.ToListAsync();
            List<Rr_Price> listRR = await _context.rr_price.ToListAsync();

            // FindAsync looks up by primary key and yields null when no row matches. All four
            // lookups run before any check, and the checks then run in the order material, A, B,
            // C, so only the first missing entity is named in the reply.
            var material = await _context.land_material.FindAsync(details.mid);
            var caseA = await _context.land_case.FindAsync(details.aid);
            var caseB = await _context.land_case.FindAsync(details.bid);
            var caseC = await _context.land_case.FindAsync(details.cid);
            //案例表和素材表都根据id查找，如果找不到就返回提示信息
            if (material == null)
            {
                // Not-found replies are a JsonResult wrapping Result<string> with a message. The
                // success reply uses the same wrapper with the file path, so a caller tells them
                // apart only by the string inside.
                return new JsonResult(new Result<string>($"素材未找到!"));
            }
            if (caseA == null)
            {
                return new JsonResult(new Result<string>("案例A未找到!"));
            }
            if (caseB == null)
            {
                return new JsonResult(new Result<string>("案例B未找到!"));
            }
            if (caseC == null)
            {
                return new JsonResult(new Result<string>("案例C未找到!"));
            }

            // Takes the guidance document for the material's region that has the latest
            // announcement_date. First throws InvalidOperationException when the region has no
            // document. This lookup, the coblp lookup and the rr_price lookup all run before the
            // project check, so an empty match here fails before a missing project could be
            // reported.
            Guidance_Document guidanceDocument = (from t in guidanceDocuments //规则文件 行政区编码
                                                  where t.region_name == material.regin
                                                  orderby t.announcement_date descending
                                                  select t).ToList().First();
            // The initial new Coblp() is overwritten in both branches. Regions other than 吴中区 and
            // 相城区 read the benchmark row stored under 市区, while those two districts read their own
            // rows. In every case the row is matched on the material's usage and land level, and
            // First throws when nothing matches.
            Coblp coblp = new Coblp();
            if (material.regin != "吴中区" && material.regin != "相城区")
            {
                // For example, a material whose regin is any district other than these two, with
                // usages U and use_level 2, gets the first 市区 row with usetype U and level 2.
                coblp = (from t in coblps
                         where t.region_name == "市区" && t.usetype == material.usages && t.level == material.use_level
                         select t).ToList().First();
            }
            else
            {
                coblp = (from t in coblps
                         where t.region_name == material.regin && t.usetype == material.usages && t.level == material.use_level
                         select t).ToList().First();
            }

            // Most recent rr_price row for the material's region by expirationdate. Its r, e, w,
            // c, l and t prices are always printed near the end, while s, ss, sr and g print as ——
            // when they are zero.
            Rr_Price rr_item = (from t in listRR
                                where t.region_name == material.regin
                                orderby t.expirationdate descending
                                select t).ToList().First();

            // Unlike the material and the cases, the project is fetched only after the reference
            // lookups. Its value_date year filters every factor table in the region branches, and
            // its dates, codes and appraisers fill many shared keys, so it must exist before
            // anything below runs.
            Land_Project project = await _context.land_project.FindAsync(details.pid);


            if (project == null)
            {
                return new JsonResult(new Result<string>($"项目未找到!"));
            }

            // Three exclusive region paths follow. 相城区 uses the xc rows, 吴中区 (the outer else) uses
            // the wz rows, and every other region uses the gs rows together with the 市区 benchmark
            // lists. Each path adds the grade-table keys, the four benchmark price lists and the
            // factor grade and percentage keys, but the paths differ in which factors are shown as
            // ——.
            if (material.regin != "吴中区")
            {
                if (material.regin == "相城区")
                {
                    // Keeps the xc rows for the material's land level whose expirationdate equals
                    // the year of the valuation date. expirationdate is compared with an int year,
                    // so it holds a year number: a value_date in any month of year Y keeps the
                    // rows marked Y.
                    List<Xc_Ccoblp> xc_Ccoblp = (from t in xc_Ccoblps where t.use_levela == material.use_level && t.expirationdate == project.value_date.Year select t).ToList();
                    // Each kept row describes one grade, named in eff_condia. Description slots 1
                    // to 5 follow the grades 优, 较优, 一般, 较劣 and 劣 in that order, while the
                    // percentage slots #tt..1# to #tt..4# skip 一般: 较劣 writes slot 3 and 劣 writes
                    // slot 4. A grade that passes its filter in two rows adds its keys twice and
                    // throws. A grade with no matching row leaves its keys out of the dictionary.
                    foreach (var row in xc_Ccoblp)
                    {
                        switch (row.eff_condia)
                        {
                            // Rates are stored as fractions and printed as percentages with two
                            // decimals. 0.0235 becomes 2.35 after multiplying by 100 and
                            // Math.Round, and F2 turns it into "2.35"; 0.02 gives "2.00".
                            // Math.Round rounds exact midpoints to the even digit.
                            case "优":
                                replaceDic.Add("#tra1#", row.ra_desa);
                                replaceDic.Add("#thw1#", row.highway_desa);
                                replaceDic.Add("#tfs1#", row.fs_desa);
                                replaceDic.Add("#tpt1#", row.highway_desa);
                                // The #tbz# description is shown as ——. The #ttbz1#% key includes
                                // the percent sign, so that cell shows only —— with no stray %.
                                replaceDic.Add("#tbz1#", "——");
                                replaceDic.Add("#ttra1#", Math.Round(row.ra_ratea* 100,2).ToString("F2"));
                                replaceDic.Add("#tthw1#", Math.Round(row.highway_ratea* 100, 2).ToString("F2"));
                                replaceDic.Add("#ttfs1#", Math.Round(row.fs_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttgk1#", Math.Round(row.port_ratea * 100,2).ToString("F2"));
                                replaceDic.Add("#ttjc1#", Math.Round(row.infra_ratea*100, 2).ToString("F2"));
                                replaceDic.Add("#ttzr1#", Math.Round(row.nature_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttjj1#", Math.Round(row.icd_ratea*100, 2).ToString("F2"));
                                replaceDic.Add("#ttdl1#", Math.Round(row.rr_ratea*100, 2).ToString("F2"));
                                replaceDic.Add("#ttgh1#", Math.Round(row.icd_ratea*100, 2).ToString("F2"));
                                replaceDic.Add("#ttbz1#%", "——");
                                replaceDic.Add("#ttlj1#", Math.Round(row.sr_typea*100, 2).ToString("F2"));
                                replaceDic.Add("#ttlt1#", Math.Round(row.sr_condia*100, 2).ToString("F2"));
                                replaceDic.Add("#ttxz1#", Math.Round(row.land_shapea*100, 2).ToString("F2"));
                                replaceDic.Add("#ttmj1#", Math.Round(row.land_areaa*100, 2).ToString("F2"));
                                replaceDic.Add("#ttzy1#", Math.Round(row.al_typea*100, 2).ToString("F2"));
                                replaceDic.Add("#ttds1#", Math.Round(row.terrain_condia*100, 2).ToString("F2"));
                                replaceDic.Add("#ttgx1#", Math.Round(row.plan_limita*100, 2).ToString("F2"));
                                break;
                            // 较优 fills slot 2 in exactly the way 优 fills slot 1, with no extra
                            // filter on the row.
                            case "较优":
                                replaceDic.Add("#tra2#", row.ra_desa);
                                replaceDic.Add("#thw2#", row.highway_desa);
                                replaceDic.Add("#tfs2#", row.fs_desa);
                                replaceDic.Add("#tpt2#", row.highway_desa);
                                replaceDic.Add("#tbz2#", "——");
                                replaceDic.Add("#ttra2#", Math.Round(row.ra_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#tthw2#", Math.Round(row.highway_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttfs2#", Math.Round(row.fs_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttgk2#", Math.Round(row.port_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttjc2#", Math.Round(row.infra_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttzr2#", Math.Round(row.nature_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttjj2#", Math.Round(row.icd_ratea*100, 2).ToString("F2"));
                                replaceDic.Add("#ttdl2#", Math.Round(row.rr_ratea*100, 2).ToString("F2"));
                                replaceDic.Add("#ttgh2#", Math.Round(row.icd_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttbz2#%", "——");
                                replaceDic.Add("#ttlj2#", Math.Round(row.sr_typea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttlt2#", Math.Round(row.sr_condia * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttxz2#", Math.Round(row.land_shapea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttmj2#", Math.Round(row.land_areaa * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttzy2#", Math.Round(row.al_typea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttds2#", Math.Round(row.terrain_condia * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttgx2#", Math.Round(row.plan_limita * 100, 2).ToString("F2"));
                                break;
                            case "一般":
                                // Only a 一般 row whose sr_desa equals the material's sr_des is
                                // used, so the table can hold several 一般 rows as long as exactly
                                // one matches. This grade writes descriptions only, plus the fixed
                                // slot-5 cells: #ttbz5#% becomes —— and #ttgk5#% becomes 0.00%.
                                if (row.sr_desa == material.sr_des)
                                {
                                    replaceDic.Add("#tra3#", row.ra_desa);
                                    replaceDic.Add("#thw3#", row.highway_desa);
                                    replaceDic.Add("#tfs3#", row.fs_desa);
                                    replaceDic.Add("#tpt3#", row.highway_desa);
                                    replaceDic.Add("#tbz3#", "——");
                                    replaceDic.Add("#ttbz5#%", "——");
                                    replaceDic.Add("#ttgk5#%", "0.00%");
                                }
                                break;
                            case "较劣":
                                // 较劣 and 劣 rows are filtered by area_desa against the material's
                                // area_des. This lets the table hold one row per area description
                                // for these two grades without a duplicate Add.
                                if (row.area_desa == material.area_des)
                                {
                                    replaceDic.Add("#tra4#", row.ra_desa);
                                    replaceDic.Add("#thw4#", row.highway_desa);
                                    replaceDic.Add("#tfs4#", row.fs_desa);
                                    replaceDic.Add("#tpt4#", row.highway_desa);
                                    replaceDic.Add("#tbz4#", "——");
                                    replaceDic.Add("#ttra3#", Math.Round(row.ra_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#tthw3#", Math.Round(row.highway_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttfs3#", Math.Round(row.fs_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttgk3#", Math.Round(row.port_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttjc3#", Math.Round(row.infra_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttzr3#", Math.Round(row.nature_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttjj3#", Math.Round(row.icd_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttdl3#", Math.Round(row.rr_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttgh3#", Math.Round(row.icd_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttbz3#%", "——");
                                    replaceDic.Add("#ttlj3#", Math.Round(row.sr_typea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttlt3#", Math.Round(row.sr_condia * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttxz3#", Math.Round(row.land_shapea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttmj3#", Math.Round(row.land_areaa * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttzy3#", Math.Round(row.al_typea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttds3#", Math.Round(row.terrain_condia * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttgx3#", Math.Round(row.plan_limita * 100, 2).ToString("F2"));
                                }
                                break;
                            // 劣 writes description slot 5 and percentage slot 4, and uses the same
                            // area_desa filter as 较劣.
                            case "劣":
                                if (row.area_desa == material.area_des)
                                {
                                    replaceDic.Add("#tra5#", row.ra_desa);
                                    replaceDic.Add("#thw5#", row.highway_desa);
                                    replaceDic.Add("#tfs5#", row.fs_desa);
                                    replaceDic.Add("#tpt5#", row.highway_desa);
                                    replaceDic.Add("#tbz5#", "——");
                                    replaceDic.Add("#ttra4#", Math.Round(row.ra_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#tthw4#", Math.Round(row.highway_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttfs4#", Math.Round(row.fs_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttgk4#", Math.Round(row.port_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttjc4#", Math.Round(row.infra_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttzr4#", Math.Round(row.nature_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttjj4#", Math.Round(row.icd_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttdl4#", Math.Round(row.rr_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttgh4#", Math.Round(row.icd_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttbz4#%", "——");
                                    replaceDic.Add("#ttlj4#", Math.Round(row.sr_typea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttlt4#", Math.Round(row.sr_condia * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttxz4#", Math.Round(row.land_shapea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttmj4#", Math.Round(row.land_areaa * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttzy4#", Math.Round(row.al_typea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttds4#", Math.Round(row.terrain_condia * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttgx4#", Math.Round(row.plan_limita * 100, 2).ToString("F2"));
                                }
                                break;
                        }
                    }

                    // Benchmark lists for 商服, 住宅, 工业 and 公服 in 相城区, each ordered by level. The
                    // first row gives the price definition and ld_rate text. Then each row's
                    // plot_ratio, or 0 when null, fills #SP1#, #SP2# and so on in level order, and
                    // a second loop blanks the rest up to #SP6#. With 4 rows, SP1 to SP4 get
                    // values and SP5 and SP6 are empty. An empty list makes priceList[0] throw
                    // ArgumentOutOfRangeException.
                    List<Coblp> priceList = (from t in coblps
                                             where t.region_name == "相城区" && t.usetype == "商服"
                                             orderby t.level
                                             select t).ToList();
                    replaceDic.Add("#SF_D#", priceList[0].price_define);
                    replaceDic.Add("#KFCDS#", priceList[0].ld_rate);
                    // priceNo runs through both the fill loop and the pad loop, and it is reset to
                    // 1 before each usage so every list starts at key 1.
                    int priceNo = 1;
                    for (int i = 0; i < priceList.Count; i++)
                    {
                        replaceDic.Add($"#SP{priceNo}#", (priceList[i].plot_ratio ?? 0).ToString());
                        priceNo++;
                    }
                    // Pads from the next unused number up to 6, so there are always six keys when
                    // the list has at most six rows. With seven rows, #SP7# is also added and this
                    // loop does nothing.
                    for (; priceNo < 7; priceNo++)
                    {
                        replaceDic.Add($"#SP{priceNo}#", "");
                    }

                    priceNo = 1;
                    priceList = (from t in coblps
                                 where t.region_name == "相城区" && t.usetype == "住宅"
                                 orderby t.level
                                 select t).ToList();
                    // The label for this row is set explicitly because the 吴中区 path puts 宅基地 into
                    // the same #住宅R# slot.
                    replaceDic.Add("#住宅R#", "住宅");
                    replaceDic.Add("#ZZ_D#", priceList[0].price_define);
                    replaceDic.Add("#KFCDZ#", priceList[0].ld_rate);
                    for (int i = 0; i < priceList.Count; i++)
                    {
                        replaceDic.Add($"#ZP{priceNo}#", (priceList[i].plot_ratio ?? 0).ToString());
                        priceNo++;
                    }
                    for (; priceNo < 7; priceNo++)
                    {
                        replaceDic.Add($"#ZP{priceNo}#", "");
                    }

                    priceNo = 1;
                    // Industrial list for 相城区. It follows the same fill-and-pad rule, under the
                    // #GP# keys, the #GY_D# definition and #KFCDG#.
                    priceList = (from t in coblps
                                 where t.region_name == "相城区" && t.usetype == "工业"
                                 orderby t.level
                                 select t).ToList();
                    replaceDic.Add("#GY_D#", priceList[0].price_define);
                    replaceDic.Add("#KFCDG#", priceList[0].ld_rate);
                    for (int i = 0; i < priceList.Count; i++)
                    {
                        replaceDic.Add($"#GP{priceNo}#", (priceList[i].plot_ratio ?? 0).ToString());
                        priceNo++;
                    }
                    for (; priceNo < 7; priceNo++)
                    {
                        replaceDic.Add($"#GP{priceNo}#", "");
                    }

                    priceNo = 1;
                    // 公服 list with its #公服R# label and #GF# keys. In the 吴中区 path these same keys
                    // are all filled with —— instead.
                    priceList = (from t in coblps
                                 where t.region_name == "相城区" && t.usetype == "公服"
                                 orderby t.level
                                 select t).ToList();
                    replaceDic.Add("#公服R#", "公服");
                    replaceDic.Add("#GF_D#", priceList[0].price_define);
                    replaceDic.Add("#KFCDGF#", priceList[0].ld_rate);
                    for (int i = 0; i < priceList.Count; i++)
                    {
                        replaceDic.Add($"#GF{priceNo}#", (priceList[i].plot_ratio ?? 0).ToString());
                        priceNo++;
                    }
                    for (; priceNo < 7; priceNo++)
                    {
                        replaceDic.Add($"#GF{priceNo}#", "");
                    }

                    // For each factor, the row whose rate equals the material's stored rate for
                    // that factor, in the valuation year, supplies the grade word for the *_desa
                    // key. The printed percentage comes from the matching details.zs*_regex value,
                    // not from that row. The match uses exact double equality, so the material's
                    // rate must equal a table value exactly; otherwise First throws
                    // InvalidOperationException.
                    var xc_item = (from t in xc_Ccoblps
                                   where t.ra_ratea == material.ra_rate && t.expirationdate == project.value_date.Year
                                   select t).ToList().First();
                    replaceDic.Add("#ra_desa#", xc_item.eff_condia);
                    // zsra_regex times 100, rounded and printed with two decimals: 0.015 gives
                    // "1.50".
                    replaceDic.Add("#ra_ratea#", Math.Round(details.zsra_regex * 100,2).ToString("F2"));
                    xc_item = (from t in xc_Ccoblps
                               where t.highway_ratea == material.highway_rate && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#highway_desa#", xc_item.eff_condia);
                    replaceDic.Add("#highway_ratea#", Math.Round(details.zshighway_regex * 100, 2).ToString("F2"));

                    xc_item = (from t in xc_Ccoblps
                               where t.fs_ratea == material.fs_rate && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#fs_desa#", xc_item.eff_condia);
                    replaceDic.Add("#fs_ratea#", Math.Round(details.zsfs_regex*100,2).ToString());

                    // 港口码头
                    replaceDic.Add("#port_des#", material.port_des ?? "");
                    // The port grade is always 劣 on this path. Its rate is the smallest port_ratea
                    // among the rows of the valuation year, times 100 and rounded to two decimals.
                    // The material's own port description is still shown through #port_des#.
                    replaceDic.Add("#port_desa#", "劣");
                    replaceDic.Add("#port_ratea#",Math.Round(((from t in xc_Ccoblps where t.expirationdate == project.value_date.Year orderby t.port_ratea ascending select t).ToList().Min(t => t.port_ratea))*100, 2) .ToString());

                    xc_item = (from t in xc_Ccoblps
                               where t.infra_ratea == material.infra_rate && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    // The remaining factors use the same pair of steps: find the grade through the
                    // material's rate, then print the details correction as a percentage.
                    replaceDic.Add("#infra_desa#", xc_item.eff_condia);
                    replaceDic.Add("#infra_ratea#", Math.Round(details.zsinfra_regex*100,2).ToString("F2"));

                    xc_item = (from t in xc_Ccoblps
                               where t.nature_ratea == material.nature_rate && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#nature_desa#", xc_item.eff_condia);
                    replaceDic.Add("#nature_ratea#", Math.Round(details.zsnature_regex * 100, 2).ToString("F2"));

                    xc_item = (from t in xc_Ccoblps
                               where t.icd_ratea == material.icd_rate && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#icd_desa#", xc_item.eff_condia);
                    replaceDic.Add("#icd_ratea#", Math.Round(details.zsicd_regex * 100, 2).ToString("F2"));

                    xc_item = (from t in xc_Ccoblps
                               where t.rr_ratea == material.rr_rate && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#rr_desa#", xc_item.eff_condia);
                    replaceDic.Add("#rr_ratea#", Math.Round(details.zsrr_regex*100, 2).ToString("F2"));


                    // A null zsqyyd_regex prints as 0.00. The grade for #rl_desa# is still looked
                    // up through the material's rl_rate and not through this value.
                    double zsqyydRegex = details.zsqyyd_regex ?? 0;

                    xc_item = (from t in xc_Ccoblps
                               where t.rl_ratea == material.rl_rate && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#rl_desa#", xc_item.eff_condia);
                    replaceDic.Add("#rl_ratea#", Math.Round(zsqyydRegex*100, 2).ToString("F2"));


                    // Outside 吴中区 the rg factor is not used, so both its grade and its percentage,
                    // with the % consumed by the key, show ——. 吴中区 does the reverse and dashes the
                    // rl factor.
                    replaceDic.Add("#rg_desa#", "——");
                    replaceDic.Add("#rg_ratea#%", "——");

                    xc_item = (from t in xc_Ccoblps
                               where t.sr_typea == material.sr_type && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    // Road type (sr) is matched through material.sr_type against sr_typea, and
                    // road condition further down through sr_condi against sr_condia.
                    replaceDic.Add("#sr_desa#", xc_item.eff_condia);
                    replaceDic.Add("#sr_ratea#", Math.Round(details.zssr_regex * 100, 2).ToString("F2"));

                    xc_item = (from t in xc_Ccoblps
                               where t.sr_condia == material.sr_condi && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#src_desa#", xc_item.eff_condia);
                    replaceDic.Add("#src_ratea#", Math.Round(details.zssrc_regex *100,2).ToString("F2"));

                    xc_item = (from t in xc_Ccoblps
                               where t.land_shapea == material.land_shape && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#shape_desa#", xc_item.eff_condia);
                    replaceDic.Add("#shape_ratea#", Math.Round(details.zsshape_regex*100,2).ToString("F2"));


                    // Land area is matched through material.area_regex against land_areaa, and its
                    // printed percentage comes from details.zsmj_regex.
                    xc_item = (from t in xc_Ccoblps
                               where t.land_areaa == material.area_regex && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#area_desa#", xc_item.eff_condia);
                    replaceDic.Add("#area_ratea#", Math.Round(details.zsmj_regex*100,2).ToString("F2"));
                    xc_item = (from t in xc_Ccoblps
                               where t.al_typea == material.al_type && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#al_desa#", xc_item.eff_condia);
                    replaceDic.Add("#al_ratea#", Math.Round(details.zsal_regex * 100, 2).ToString("F2"));
                    xc_item = (from t in xc_Ccoblps
                               where t.terrain_condia == material.terrain_condi && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#terrain_desa#", xc_item.eff_condia);
                    replaceDic.Add("#terrain_ratea#", Math.Round(details.zsterrain_regex * 100, 2).ToString("F2"));
                    xc_item = (from t in xc_Ccoblps
                               where t.plan_limita == material.plan_limit && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#plan_desa#", xc_item.eff_condia);
                    replaceDic.Add("#plan_ratea#", Math.Round(details.zsplan_regex*100,2).ToString("F2"));
                }
                // 其余区域替换
                else
                {
                    // Path for every region other than 相城区 and 吴中区. It keeps the gs rows for the
                    // material's land level and the valuation year and fills the same grade slots
                    // with the same filters as the 相城区 path. A grade repeated among the rows that
                    // pass its filter throws, just as it does there.
                    List<Gs_Ccoblp> gs_Ccoblp = (from t in gs_Ccoblps where t.use_levela == material.use_level && t.expirationdate == project.value_date.Year select t).ToList();
                    foreach (Gs_Ccoblp row in gs_Ccoblp)
                    {
                        switch (row.eff_condia)
                        {
                            case "优":
                                replaceDic.Add("#tra1#", row.ra_desa);
                                replaceDic.Add("#thw1#", row.highway_desa);
                                replaceDic.Add("#tfs1#", row.fs_desa);
                                replaceDic.Add("#tpt1#", row.highway_desa);
                                replaceDic.Add("#tbz1#", "——");
                                replaceDic.Add("#ttra1#", Math.Round(row.ra_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#tthw1#", Math.Round(row.highway_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttfs1#", Math.Round(row.fs_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttgk1#", Math.Round(row.port_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttjc1#", Math.Round(row.infra_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttzr1#", Math.Round(row.nature_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttjj1#", Math.Round(row.icd_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttdl1#", Math.Round(row.rr_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttgh1#", Math.Round(row.icd_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttbz1#%", "——");
                                replaceDic.Add("#ttlj1#", Math.Round(row.sr_typea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttlt1#", Math.Round(row.sr_condia * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttxz1#", Math.Round(row.land_shapea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttmj1#", Math.Round(row.land_areaa * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttzy1#", Math.Round(row.al_typea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttds1#", Math.Round(row.terrain_condia * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttgx1#", Math.Round(row.plan_limita * 100, 2).ToString("F2"));
                                break;
                            case "较优":
                                replaceDic.Add("#tra2#", row.ra_desa);
                                replaceDic.Add("#thw2#", row.highway_desa);
                                replaceDic.Add("#tfs2#", row.fs_desa);
                                replaceDic.Add("#tpt2#", row.highway_desa);
                                replaceDic.Add("#tbz2#", "——");
                                replaceDic.Add("#ttra2#", Math.Round(row.ra_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#tthw2#", Math.Round(row.highway_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttfs2#", Math.Round(row.fs_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttgk2#", Math.Round(row.port_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttjc2#", Math.Round(row.infra_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttzr2#", Math.Round(row.nature_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttjj2#", Math.Round(row.icd_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttdl2#", Math.Round(row.rr_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttgh2#", Math.Round(row.icd_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttbz2#%", "——");
                                replaceDic.Add("#ttlj2#", Math.Round(row.sr_typea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttlt2#", Math.Round(row.sr_condia * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttxz2#", Math.Round(row.land_shapea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttmj2#", Math.Round(row.land_areaa * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttzy2#", Math.Round(row.al_typea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttds2#", Math.Round(row.terrain_condia * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttgx2#", Math.Round(row.plan_limita * 100, 2).ToString("F2"));
                                break;
                            // As in 相城区, 一般 counts only when sr_desa matches, and it also sets the
                            // fixed slot-5 cells.
                            case "一般":
                                if (row.sr_desa == material.sr_des)
                                {
                                    replaceDic.Add("#tra3#", row.ra_desa);
                                    replaceDic.Add("#thw3#", row.highway_desa);
                                    replaceDic.Add("#tfs3#", row.fs_desa);
                                    replaceDic.Add("#tpt3#", row.highway_desa);
                                    replaceDic.Add("#tbz3#", "——");

                                    replaceDic.Add("#ttbz5#%", "——");
                                    replaceDic.Add("#ttgk5#%", "0.00%");
                                }
                                break;
                            case "较劣":
                                if (row.area_desa == material.area_des)
                                {
                                    replaceDic.Add("#tra4#", row.ra_desa);
                                    replaceDic.Add("#thw4#", row.highway_desa);
                                    replaceDic.Add("#tfs4#", row.fs_desa);
                                    replaceDic.Add("#tpt4#", row.highway_desa);
                                    replaceDic.Add("#tbz4#", "——");
                                    replaceDic.Add("#ttra3#", Math.Round(row.ra_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#tthw3#", Math.Round(row.highway_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttfs3#", Math.Round(row.fs_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttgk3#", Math.Round(row.port_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttjc3#", Math.Round(row.infra_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttzr3#", Math.Round(row.nature_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttjj3#", Math.Round(row.icd_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttdl3#", Math.Round(row.rr_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttgh3#", Math.Round(row.icd_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttbz3#%", "——");
                                    // From here on the slot-3 values go straight to F2 without
                                    // Math.Round first. F2 itself rounds to two decimals when it
                                    // formats the number.
                                    replaceDic.Add("#ttlj3#", (row.sr_typea * 100).ToString("F2"));
                                    replaceDic.Add("#ttlt3#", (row.sr_condia * 100).ToString("F2"));
                                    replaceDic.Add("#ttxz3#", (row.land_shapea * 100).ToString("F2"));
                                    replaceDic.Add("#ttmj3#", (row.land_areaa * 100).ToString("F2"));
                                    replaceDic.Add("#ttzy3#", (row.al_typea * 100).ToString("F2"));
                                    replaceDic.Add("#ttds3#", (row.terrain_condia * 100).ToString("F2"));
                                    replaceDic.Add("#ttgx3#", (row.plan_limita * 100).ToString("F2"));
                                }
                                break;
                            case "劣":
                                if (row.area_desa == material.area_des)
                                {
                                    replaceDic.Add("#tra5#", row.ra_desa);
                                    replaceDic.Add("#thw5#", row.highway_desa);
                                    replaceDic.Add("#tfs5#", row.fs_desa);
                                    replaceDic.Add("#tpt5#", row.highway_desa);
                                    replaceDic.Add("#tbz5#", "——");
                                    replaceDic.Add("#ttra4#", Math.Round(row.ra_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#tthw4#", Math.Round(row.highway_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttfs4#", Math.Round(row.fs_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttgk4#", Math.Round(row.port_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttjc4#", Math.Round(row.infra_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttzr4#", Math.Round(row.nature_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttjj4#", Math.Round(row.icd_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttdl4#", Math.Round(row.rr_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttgh4#", Math.Round(row.icd_ratea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttbz4#%", "——");
                                    replaceDic.Add("#ttlj4#", Math.Round(row.sr_typea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttlt4#", Math.Round(row.sr_condia * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttxz4#", Math.Round(row.land_shapea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttmj4#", Math.Round(row.land_areaa * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttzy4#", Math.Round(row.al_typea * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttds4#", Math.Round(row.terrain_condia * 100, 2).ToString("F2"));
                                    replaceDic.Add("#ttgx4#", Math.Round(row.plan_limita * 100, 2).ToString("F2"));
                                }
                                break;
                        }
                    }

                    // Benchmark lists here come from the 市区 rows, not from the material's own
                    // region, which matches the coblp choice made for these regions at the top.
                    // Padding to six keys and the empty-list rule are the same as in the 相城区 path.
                    List<Coblp> priceList = (from t in coblps
                                             where t.region_name == "市区" && t.usetype == "商服"
                                             orderby t.level
                                             select t).ToList();
                    replaceDic.Add("#SF_D#", priceList[0].price_define);
                    replaceDic.Add("#KFCDS#", priceList[0].ld_rate);
                    int priceNo = 1;
                    for (int i = 0; i < priceList.Count; i++)
                    {
                        replaceDic.Add($"#SP{priceNo}#", (priceList[i].plot_ratio ?? 0).ToString());
                        priceNo++;
                    }
                    for (; priceNo < 7; priceNo++)
                    {
                        replaceDic.Add($"#SP{priceNo}#", "");
                    }

                    priceNo = 1;
                    priceList = (from t in coblps
                                 where t.region_name == "市区" && t.usetype == "住宅"
                                 orderby t.level
                                 select t).ToList();
                    // The residential label is 住宅 on this path, and 公服 below keeps a real list,
                    // unlike 吴中区.
                    replaceDic.Add("#住宅R#", "住宅");
                    replaceDic.Add("#ZZ_D#", priceList[0].price_define);
                    replaceDic.Add("#KFCDZ#", priceList[0].ld_rate);
                    for (int i = 0; i < priceList.Count; i++)
                    {
                        replaceDic.Add($"#ZP{priceNo}#", (priceList[i].plot_ratio ?? 0).ToString());
                        priceNo++;
                    }
                    for (; priceNo < 7; priceNo++)
                    {
                        replaceDic.Add($"#ZP{priceNo}#", "");
                    }

                    priceNo = 1;
                    priceList = (from t in coblps
                                 where t.region_name == "市区" && t.usetype == "工业"
                                 orderby t.level
                                 select t).ToList();
                    replaceDic.Add("#GY_D#", priceList[0].price_define);
                    replaceDic.Add("#KFCDG#", priceList[0].ld_rate);
                    for (int i = 0; i < priceList.Count; i++)
                    {
                        replaceDic.Add($"#GP{priceNo}#", (priceList[i].plot_ratio ?? 0).ToString());
                        priceNo++;
                    }
                    for (; priceNo < 7; priceNo++)
                    {
                        replaceDic.Add($"#GP{priceNo}#", "");
                    }

                    priceNo = 1;
                    priceList = (from t in coblps
                                 where t.region_name == "市区" && t.usetype == "公服"
                                 orderby t.level
                                 select t).ToList();
                    replaceDic.Add("#公服R#", "公服");
                    replaceDic.Add("#GF_D#", priceList[0].price_define);
                    replaceDic.Add("#KFCDGF#", priceList[0].ld_rate);
                    for (int i = 0; i < priceList.Count; i++)
                    {
                        replaceDic.Add($"#GF{priceNo}#", (priceList[i].plot_ratio ?? 0).ToString());
                        priceNo++;
                    }
                    for (; priceNo < 7; priceNo++)
                    {
                        replaceDic.Add($"#GF{priceNo}#", "");
                    }

                    // Factor grades and percentages follow the same rule as in the 相城区 path, with
                    // the material's rates matched exactly against the gs rows of the valuation
                    // year.
                    var gs_item = (from t in gs_Ccoblps
                                   where t.ra_ratea == material.ra_rate && t.expirationdate == project.value_date.Year
                                   select t).ToList().First();
                    replaceDic.Add("#ra_desa#", gs_item.eff_condia);
                    replaceDic.Add("#ra_ratea#", Math.Round(details.zsra_regex * 100, 2).ToString("F2"));

                    gs_item = (from t in gs_Ccoblps
                               where t.highway_ratea == material.highway_rate && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#highway_desa#", gs_item.eff_condia);
                    replaceDic.Add("#highway_ratea#", Math.Round(details.zshighway_regex * 100, 2).ToString("F2"));

                    gs_item = (from t in gs_Ccoblps
                               where t.fs_ratea == material.fs_rate && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#fs_desa#", gs_item.eff_condia);
                    replaceDic.Add("#fs_ratea#", Math.Round(details.zsfs_regex * 100, 2).ToString("F2"));


                    // Port fields: the material's own description, a fixed 劣 grade, and the
                    // smallest port_ratea of this year's gs rows shown as a percentage.
                    replaceDic.Add("#port_des#", material.port_des ?? "");
                    replaceDic.Add("#port_desa#", "劣");
                    replaceDic.Add("#port_ratea#", Math.Round(((from t in gs_Ccoblps where t.expirationdate == project.value_date.Year orderby t.port_ratea ascending select t).ToList().Min(t => t.port_ratea)) * 100, 2) .ToString());
                    gs_item = (from t in gs_Ccoblps
                               where t.infra_ratea == material.infra_rate && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#infra_desa#", gs_item.eff_condia);
                    replaceDic.Add("#infra_ratea#", Math.Round(details.zsinfra_regex * 100, 2).ToString("F2"));

                    gs_item = (from t in gs_Ccoblps
                               where t.nature_ratea == material.nature_rate && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#nature_desa#", gs_item.eff_condia);
                    replaceDic.Add("#nature_ratea#", Math.Round(details.zsnature_regex * 100, 2).ToString("F2"));


                    gs_item = (from t in gs_Ccoblps
                               where t.icd_ratea == material.icd_rate && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#icd_desa#", gs_item.eff_condia);
                    replaceDic.Add("#icd_ratea#", Math.Round(details.zsicd_regex * 100, 2).ToString("F2"));


                    gs_item = (from t in gs_Ccoblps
                               where t.rr_ratea == material.rr_rate && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#rr_desa#", gs_item.eff_condia);
                    replaceDic.Add("#rr_ratea#", Math.Round(details.zsrr_regex * 100, 2).ToString("F2"));

                    // A null zsqyyd_regex is shown as 0.00 for #rl_ratea#. The rl grade is still
                    // found through material.rl_rate.
                    double zsqyydRegex = details.zsqyyd_regex ?? 0;

                    gs_item = (from t in gs_Ccoblps
                               where t.rl_ratea == material.rl_rate && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#rl_desa#", gs_item.eff_condia);
                    replaceDic.Add("#rl_ratea#", Math.Round((zsqyydRegex * 100), 2).ToString("F2"));
                    // rg is dashed on this path too, together with its % sign.
                    replaceDic.Add("#rg_desa#", "——");
                    replaceDic.Add("#rg_ratea#%", "——");


                    gs_item = (from t in gs_Ccoblps
                               where t.sr_typea == material.sr_type && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#sr_desa#", gs_item.eff_condia);
                    replaceDic.Add("#sr_ratea#", Math.Round((details.zssr_regex * 100), 2).ToString("F2"));

                    gs_item = (from t in gs_Ccoblps
                               where t.sr_condia == material.sr_condi && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#src_desa#", gs_item.eff_condia);
                    replaceDic.Add("#src_ratea#", Math.Round((details.zssrc_regex * 100), 2).ToString("F2"));

                    gs_item = (from t in gs_Ccoblps
                               where t.land_shapea == material.land_shape && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#shape_desa#", gs_item.eff_condia);
                    replaceDic.Add("#shape_ratea#", Math.Round((details.zsshape_regex * 100), 2).ToString("F2"));

                    gs_item = (from t in gs_Ccoblps
                               where t.land_areaa == material.area_regex && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#area_desa#", gs_item.eff_condia);
                    replaceDic.Add("#area_ratea#", Math.Round((details.zsmj_regex * 100), 2).ToString("F2"));
                    gs_item = (from t in gs_Ccoblps
                               where t.al_typea == material.al_type && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#al_desa#", gs_item.eff_condia);
                    replaceDic.Add("#al_ratea#", Math.Round((details.zsal_regex * 100), 2).ToString("F2"));
                    gs_item = (from t in gs_Ccoblps
                               where t.terrain_condia == material.terrain_condi && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#terrain_desa#", gs_item.eff_condia);
                    replaceDic.Add("#terrain_ratea#", Math.Round((details.zsterrain_regex * 100), 2).ToString("F2"));
                    gs_item = (from t in gs_Ccoblps
                               where t.plan_limita == material.plan_limit && t.expirationdate == project.value_date.Year
                               select t).ToList().First();
                    replaceDic.Add("#plan_desa#", gs_item.eff_condia);
                    replaceDic.Add("#plan_ratea#", Math.Round((details.zsplan_regex * 100), 2).ToString("F2"));
                }
            }
            else
            {

                // 吴中区 path, using the wz rows for the land level and valuation year. Here the
                // #tbz# cells carry rg_desa and #ttbz# carries the rg rate, while #tpt# and the
                // port rate cells #ttgk..#% are dashed. 一般 has no sr_desa filter on this path, so
                // only one 一般 row may be present for that level and year.
                List<Wz_Ccoblp> wz_Ccoblp = (from t in wz_Ccoblps where t.use_levela == material.use_level && t.expirationdate == project.value_date.Year select t).ToList();
                foreach (Wz_Ccoblp row in wz_Ccoblp)
                {
                    switch (row.eff_condia)
                    {
                        case "优":
                            replaceDic.Add("#tra1#", row.ra_desa);
                            replaceDic.Add("#thw1#", row.highway_desa);
                            replaceDic.Add("#tfs1#", row.fs_desa);
                            replaceDic.Add("#tbz1#", row.rg_desa);
                            replaceDic.Add("#tpt1#", "——");
                            // Most rates in this switch are printed with Math.Round and plain
                            // ToString(), which drops trailing zeros: 0.02 gives "2" and 0.0235
                            // gives "2.35". #ttgh1#, #ttbz2# and the whole 较劣 slot use F2 and keep
                            // two decimals.
                            replaceDic.Add("#ttra1#", Math.Round(row.ra_ratea * 100, 2).ToString());
                            replaceDic.Add("#tthw1#", Math.Round(row.highway_ratea * 100, 2).ToString());
                            replaceDic.Add("#ttfs1#", Math.Round(row.fs_ratea * 100, 2).ToString());
                            replaceDic.Add("#ttgk1#%", "——");
                            replaceDic.Add("#ttbz1#", Math.Round(row.rg_ratea * 100, 2).ToString());
                            replaceDic.Add("#ttjc1#", Math.Round(row.infra_ratea * 100, 2).ToString());
                            replaceDic.Add("#ttzr1#", Math.Round(row.nature_ratea * 100, 2).ToString());
                            replaceDic.Add("#ttjj1#", Math.Round(row.icd_ratea * 100, 2).ToString());
                            replaceDic.Add("#ttdl1#", Math.Round(row.rr_ratea * 100, 2).ToString());
                            replaceDic.Add("#ttgh1#", (row.icd_ratea * 100).ToString("F2"));
                            replaceDic.Add("#ttlj1#", Math.Round(row.sr_typea * 100, 2).ToString());
                            replaceDic.Add("#ttlt1#", Math.Round(row.sr_condia * 100, 2).ToString());
                            replaceDic.Add("#ttxz1#", Math.Round(row.land_shapea * 100, 2).ToString());
                            replaceDic.Add("#ttmj1#", Math.Round(row.land_areaa * 100, 2).ToString());
                            replaceDic.Add("#ttzy1#", Math.Round(row.al_typea * 100, 2).ToString());
                            replaceDic.Add("#ttds1#", Math.Round(row.terrain_condia * 100, 2).ToString());
                            replaceDic.Add("#ttgx1#", Math.Round(row.plan_limita * 100, 2).ToString());

                            break;
                        case "较优":
                            replaceDic.Add("#tra2#", row.ra_desa);
                            replaceDic.Add("#thw2#", row.highway_desa);
                            replaceDic.Add("#tfs2#", row.fs_desa);
                            replaceDic.Add("#tbz2#", row.rg_desa);
                            replaceDic.Add("#tpt2#", "——");
                            replaceDic.Add("#ttra2#", Math.Round(row.ra_ratea * 100, 2).ToString());
                            replaceDic.Add("#tthw2#", Math.Round(row.highway_ratea * 100, 2).ToString());
                            replaceDic.Add("#ttfs2#", Math.Round(row.fs_ratea * 100, 2).ToString());
                            replaceDic.Add("#ttgk2#%", "——");
                            replaceDic.Add("#ttbz2#", Math.Round(row.rg_ratea * 100, 2).ToString("F2"));
                            replaceDic.Add("#ttjc2#", Math.Round(row.infra_ratea * 100, 2).ToString());
                            replaceDic.Add("#ttzr2#", Math.Round(row.nature_ratea * 100, 2).ToString());
                            replaceDic.Add("#ttjj2#", Math.Round(row.icd_ratea * 100, 2).ToString());
                            replaceDic.Add("#ttdl2#", Math.Round(row.rr_ratea * 100, 2).ToString());
                            replaceDic.Add("#ttgh2#", Math.Round(row.icd_ratea * 100, 2).ToString());
                            replaceDic.Add("#ttlj2#", Math.Round(row.sr_typea * 100, 2).ToString());
                            replaceDic.Add("#ttlt2#", Math.Round(row.sr_condia * 100, 2).ToString());
                            replaceDic.Add("#ttxz2#", Math.Round(row.land_shapea * 100, 2).ToString());
                            replaceDic.Add("#ttmj2#", Math.Round(row.land_areaa * 100, 2).ToString());
                            replaceDic.Add("#ttzy2#", Math.Round(row.al_typea * 100, 2).ToString());
                            replaceDic.Add("#ttds2#", Math.Round(row.terrain_condia * 100, 2).ToString());
                            replaceDic.Add("#ttgx2#", Math.Round(row.plan_limita * 100, 2).ToString());

                            break;
                        case "一般":
                            replaceDic.Add("#tra3#", row.ra_desa);
                            replaceDic.Add("#thw3#", row.highway_desa);
                            replaceDic.Add("#tfs3#", row.fs_desa);
                            replaceDic.Add("#tbz3#", row.rg_desa);
                            replaceDic.Add("#tpt3#", "——");
                            // Slot 5 is the reverse of the other paths: the port cell #ttgk5#% is
                            // dashed and the rg cell #ttbz5#% gets 0.00%.
                            replaceDic.Add("#ttgk5#%", "——");
                            replaceDic.Add("#ttbz5#%", "0.00%");
                            break;
                        case "较劣":
                            // 较劣 and 劣 keep the area_desa filter on this path as well.
                            if (row.area_desa == material.area_des)
                            {
                                replaceDic.Add("#tra4#", row.ra_desa);
                                replaceDic.Add("#thw4#", row.highway_desa);
                                replaceDic.Add("#tfs4#", row.fs_desa);
                                replaceDic.Add("#tbz4#", row.rg_desa);
                                replaceDic.Add("#tpt4#", "——");
                                replaceDic.Add("#ttra3#", Math.Round(row.ra_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#tthw3#", Math.Round(row.highway_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttfs3#", Math.Round(row.fs_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttgk3#%", "——");
                                replaceDic.Add("#ttbz3#", Math.Round(row.rg_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttjc3#", Math.Round(row.infra_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttzr3#", Math.Round(row.nature_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttjj3#", Math.Round(row.icd_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttdl3#", Math.Round(row.rr_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttgh3#", Math.Round(row.icd_ratea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttlj3#", Math.Round(row.sr_typea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttlt3#", Math.Round(row.sr_condia * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttxz3#", Math.Round(row.land_shapea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttmj3#", Math.Round(row.land_areaa * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttzy3#", Math.Round(row.al_typea * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttds3#", Math.Round(row.terrain_condia * 100, 2).ToString("F2"));
                                replaceDic.Add("#ttgx3#", Math.Round(row.plan_limita * 100, 2).ToString("F2"));
                            }
                            break;
                        case "劣":
                            if (row.area_desa == material.area_des)
                            {
                                replaceDic.Add("#tra5#", row.ra_desa);
                                replaceDic.Add("#thw5#", row.highway_desa);
                                replaceDic.Add("#tfs5#", row.fs_desa);
                                replaceDic.Add("#tbz5#", row.rg_desa);
                                replaceDic.Add("#tpt5#", "——");
                                replaceDic.Add("#ttra4#", Math.Round(row.ra_ratea * 100, 2).ToString());
                                replaceDic.Add("#tthw4#", Math.Round(row.highway_ratea * 100, 2).ToString());
                                replaceDic.Add("#ttfs4#", Math.Round(row.fs_ratea * 100, 2).ToString());
                                replaceDic.Add("#ttgk4#%", "——");
                                replaceDic.Add("#ttbz4#", Math.Round(row.rg_ratea * 100, 2).ToString());
                                replaceDic.Add("#ttjc4#", Math.Round(row.infra_ratea * 100, 2).ToString());
                                replaceDic.Add("#ttzr4#", Math.Round(row.nature_ratea * 100, 2).ToString());
                                replaceDic.Add("#ttjj4#", Math.Round(row.icd_ratea * 100, 2).ToString());
                                replaceDic.Add("#ttdl4#", Math.Round(row.rr_ratea * 100, 2).ToString());
                                replaceDic.Add("#ttgh4#", Math.Round(row.icd_ratea * 100, 2).ToString());
                                replaceDic.Add("#ttlj4#", Math.Round(row.sr_typea * 100, 2).ToString());
                                replaceDic.Add("#ttlt4#", Math.Round(row.sr_condia * 100, 2).ToString());
                                replaceDic.Add("#ttxz4#", Math.Round(row.land_shapea * 100, 2).ToString());
                                replaceDic.Add("#ttmj4#", Math.Round(row.land_areaa * 100, 2).ToString());
                                replaceDic.Add("#ttzy4#", Math.Round(row.al_typea * 100, 2).ToString());
                                replaceDic.Add("#ttds4#", Math.Round(row.terrain_condia * 100, 2).ToString());
                                replaceDic.Add("#ttgx4#", Math.Round(row.plan_limita * 100, 2).ToString());
                            }
                            break;

                    }
                }

                // 吴中区 benchmark lists: 商服 first, then 宅基地 in the residential slot with #住宅R# set
                // to 宅基地, then 工业. Each uses the same fill-and-pad rule, and an empty list throws
                // on priceList[0].
                List<Coblp> priceList = (from t in coblps
                                         where t.region_name == "吴中区" && t.usetype == "商服"
                                         orderby t.level
                                         select t).ToList();
                replaceDic.Add("#SF_D#", priceList[0].price_define);
                replaceDic.Add("#KFCDS#", priceList[0].ld_rate);
                int priceNo = 1;
                for (int i = 0; i < priceList.Count; i++)
                {
                    replaceDic.Add($"#SP{priceNo}#", (priceList[i].plot_ratio ?? 0).ToString());
                    priceNo++;
                }
                for (; priceNo < 7; priceNo++)
                {
                    replaceDic.Add($"#SP{priceNo}#", "");
                }

                priceNo = 1;
                priceList = (from t in coblps
                             where t.region_name == "吴中区" && t.usetype == "宅基地"
                             orderby t.level
                             select t).ToList();
                replaceDic.Add("#住宅R#", "宅基地");
                replaceDic.Add("#ZZ_D#", priceList[0].price_define);
                replaceDic.Add("#KFCDZ#", priceList[0].ld_rate);
                for (int i = 0; i < priceList.Count; i++)
                {
                    replaceDic.Add($"#ZP{priceNo}#", (priceList[i].plot_ratio ?? 0).ToString());
                    priceNo++;
                }
                for (; priceNo < 7; priceNo++)
                {
                    replaceDic.Add($"#ZP{priceNo}#", "");
                }

                priceNo = 1;
                priceList = (from t in coblps
                             where t.region_name == "吴中区" && t.usetype == "工业"
                             orderby t.level
                             select t).ToList();
                replaceDic.Add("#GY_D#", priceList[0].price_define);
                replaceDic.Add("#KFCDG#", priceList[0].ld_rate);
                for (int i = 0; i < priceList.Count; i++)
                {
                    replaceDic.Add($"#GP{priceNo}#", (priceList[i].plot_ratio ?? 0).ToString());
                    priceNo++;
                }
                for (; priceNo < 7; priceNo++)
                {
                    replaceDic.Add($"#GP{priceNo}#", "");
                }

                // 吴中区 has no 公服 list, so its label stays 公服 while all six #GF# cells, the
                // definition and the ld_rate are set to ——. The port description, grade and rate
                // are dashed in the same way.
                replaceDic.Add("#公服R#", "公服");
                replaceDic.Add("#GF_D#", "——");
                replaceDic.Add("#GF1#", "——");
                replaceDic.Add("#GF2#", "——");
                replaceDic.Add("#GF3#", "——");
                replaceDic.Add("#GF4#", "——");
                replaceDic.Add("#GF5#", "——");
                replaceDic.Add("#GF6#", "——");
                replaceDic.Add("#KFCDGF#", "——");
                replaceDic.Add("#port_des#", "——");
                replaceDic.Add("#port_desa#", "——");
                replaceDic.Add("#port_ratea#%", "——");
                // Unlike the other paths, the wz rows are matched against the details.zs*_regex
                // values themselves, not against the material's stored rates. Each correction
                // value must therefore equal a wz rate exactly for the valuation year, or First
                // throws InvalidOperationException.
                var w_item = (from t in wz_Ccoblps
                              where t.ra_ratea == details.zsra_regex && t.expirationdate == project.value_date.Year
                              select t).ToList().First();
                replaceDic.Add("#ra_desa#", w_item.eff_condia);
                // Printed without a fixed format, so 0.015 gives "1.5".
                replaceDic.Add("#ra_ratea#", Math.Round(details.zsra_regex * 100, 2).ToString());
                w_item = (from t in wz_Ccoblps
                          where t.highway_ratea == details.zshighway_regex && t.expirationdate == project.value_date.Year
                          select t).ToList().First();
                replaceDic.Add("#highway_desa#", w_item.eff_condia);
                replaceDic.Add("#highway_ratea#", Math.Round(details.zshighway_regex * 100, 2).ToString());

                w_item = (from t in wz_Ccoblps
                          where t.fs_ratea == details.zsfs_regex && t.expirationdate == project.value_date.Year
                          select t).ToList().First();
                replaceDic.Add("#fs_desa#", w_item.eff_condia);
                replaceDic.Add("#fs_ratea#", Math.Round(details.zsfs_regex * 100, 2).ToString());
                w_item = (from t in wz_Ccoblps
                          where t.infra_ratea == details.zsinfra_regex && t.expirationdate == project.value_date.Year
                          select t).ToList().First();
                replaceDic.Add("#infra_desa#", w_item.eff_condia);
                replaceDic.Add("#infra_ratea#", Math.Round(details.zsinfra_regex * 100, 2).ToString());

                w_item = (from t in wz_Ccoblps
                          where t.nature_ratea == details.zsnature_regex && t.expirationdate == project.value_date.Year
                          select t).ToList().First();
                replaceDic.Add("#nature_desa#", w_item.eff_condia);
                replaceDic.Add("#nature_ratea#", Math.Round(details.zsnature_regex * 100, 2).ToString());

                w_item = (from t in wz_Ccoblps
                          where t.icd_ratea == details.zsicd_regex && t.expirationdate == project.value_date.Year
                          select t).ToList().First();
                replaceDic.Add("#icd_desa#", w_item.eff_condia);
                replaceDic.Add("#icd_ratea#", Math.Round(details.zsicd_regex * 100, 2).ToString());

                w_item = (from t in wz_Ccoblps
                          where t.rr_ratea == details.zsrr_regex && t.expirationdate == project.value_date.Year
                          select t).ToList().First();
                replaceDic.Add("#rr_desa#", w_item.eff_condia);
                replaceDic.Add("#rr_ratea#", Math.Round(details.zsrr_regex * 100, 2).ToString());

                // rl is not used in 吴中区 and shows ——. rg is used instead, and a null zsrg_regex is
                // treated as 0 both for the row match and for the printed value.
                replaceDic.Add("#rl_desa#", "——");
                replaceDic.Add("#rl_ratea#", "——");
                double zsrgRegex = details.zsrg_regex ?? 0;
                w_item = (from t in wz_Ccoblps
                          where t.rg_ratea == zsrgRegex && t.expirationdate == project.value_date.Year
                          select t).ToList().First();
                replaceDic.Add("#rg_desa#", w_item.eff_condia);
                replaceDic.Add("#rg_ratea#", Math.Round(zsrgRegex * 100, 2).ToString());
                w_item = (from t in wz_Ccoblps
                          where t.sr_typea == details.zssr_regex && t.expirationdate == project.value_date.Year
                          select t).ToList().First();
                replaceDic.Add("#sr_desa#", w_item.eff_condia);
                replaceDic.Add("#sr_ratea#", Math.Round(details.zssr_regex * 100, 2).ToString());

                w_item = (from t in wz_Ccoblps
                          where t.sr_condia == details.zssrc_regex && t.expirationdate == project.value_date.Year
                          select t).ToList().First();
                replaceDic.Add("#src_desa#", w_item.eff_condia);
                replaceDic.Add("#src_ratea#", Math.Round((details.zssrc_regex * 100), 2).ToString());

                w_item = (from t in wz_Ccoblps
                          where t.land_shapea == details.zsshape_regex && t.expirationdate == project.value_date.Year
                          select t).ToList().First();
                replaceDic.Add("#shape_desa#", w_item.eff_condia);
                replaceDic.Add("#shape_ratea#", Math.Round(details.zsshape_regex * 100, 2).ToString());

                w_item = (from t in wz_Ccoblps
                          where t.land_areaa == details.zsmj_regex && t.expirationdate == project.value_date.Year
                          select t).ToList().First();
                replaceDic.Add("#area_desa#", w_item.eff_condia);
                replaceDic.Add("#area_ratea#", Math.Round(details.zsmj_regex * 100, 2).ToString());

                w_item = (from t in wz_Ccoblps
                          where t.al_typea == details.zsal_regex && t.expirationdate == project.value_date.Year
                          select t).ToList().First();
                replaceDic.Add("#al_desa#", w_item.eff_condia);
                replaceDic.Add("#al_ratea#", Math.Round(details.zsal_regex * 100, 2).ToString());

                w_item = (from t in wz_Ccoblps
                          where t.terrain_condia == details.zsterrain_regex && t.expirationdate == project.value_date.Year
                          select t).ToList().First();
                replaceDic.Add("#terrain_desa#", w_item.eff_condia);
                replaceDic.Add("#terrain_ratea#", Math.Round(details.zsterrain_regex * 100, 2).ToString());
                w_item = (from t in wz_Ccoblps
                          where t.plan_limita == details.zsplan_regex && t.expirationdate == project.value_date.Year
                          select t).ToList().First();
                replaceDic.Add("#plan_desa#", w_item.eff_condia);
                replaceDic.Add("#plan_ratea#", Math.Round(details.zsplan_regex * 100, 2).ToString());
            }
            // Keys from here on are shared by all regions. Nullable text fields of the material
            // become empty text through ?? "".
            replaceDic.Add("#zl#", material.zl ?? "");
            replaceDic.Add("#delegate_name#", material.delegate_name ?? "");
            replaceDic.Add("#securities_address#", material.securities_address ?? "");
            // report_code and tec_code are added as they are, with no empty-text fallback.
            replaceDic.Add("#ReportCode#", project.report_code);
            replaceDic.Add("#ReportCodeTec#", project.tec_code);
            DateTime dtOut = project.date_out;
            string date_outCH = ToChineseDateTime(dtOut);
            // Every ASCII digit 0 in the text that ToChineseDateTime returns becomes 〇; all other
            // characters are kept.
            replaceDic.Add("#date_outCH#", (date_outCH).Replace("0", "〇"));

            // The yyyy年M月d日 pattern prints month and day without leading zeros: month 3, day 7
            // gives …年3月7日.
            replaceDic.Add("#value_date#", project.value_date.ToString("yyyy年M月d日"));

            replaceDic.Add("#businesslicense_type#", material.businesslicense_type ?? "");
            replaceDic.Add("#legal_person#", material.legal_person ?? "");
            replaceDic.Add("#business_scope#", material.business_scope ?? "");
            // filename_ach comes from the newest guidance document chosen for the region at the
            // top.
            replaceDic.Add("#filename_ach#", guidanceDocument.filename_ach);

            replaceDic.Add("#date_out#", project.date_out.ToString("yyyy年M月d日"));
            // The land term shown here is taken directly from resultClass.mYearsCount.
            replaceDic.Add("#land_outyear#", resultClass.mYearsCount.ToString());
            // A null out_year falls back to the current date for #land_outyearAAA#, whereas
            // #out_year# further down is left blank in that case.
            var outyear = material.out_year??DateTime.Now;
            replaceDic.Add("#land_outyearAAA#", outyear.ToString("yyyy年M月d日"));
            // Date, plot ratio, ld_rate and unit price of the benchmark are all read from the
            // single coblp row chosen by usage and level at the top.
            replaceDic.Add("#coblp_date#", coblp.date.ToString("yyyy年M月d日"));
      
            replaceDic.Add("#coblp_ratio#", (coblp.plot_ratio ?? 0).ToString());

            replaceDic.Add("#plot_ratio#", (material.plot_ratio ?? 0).ToString());

            // 用地性质参考、区域权利状况
            replaceDic.Add("#sr_type#，", "");
            replaceDic.Add("#qlxz#", material.qlxz ?? "");
            replaceDic.Add("#qlqtzk#", material.qlqtzk ?? "");
            // infra_des is read here without a null check, so the material must have an
            // infrastructure description. A value containing 五通 selects wtDes and also replaces
            // the whole template sentences on sewage, rainwater and gas with ——. A value
            // containing 六通 selects ltDes and replaces only the sewage and rainwater sentences.
            // These keys are literal template text, so they match only where the template's
            // wording, colon and full-width semicolon are identical.
            if (material.infra_des.Contains("五通"))
            {
                replaceDic.Add("#tlms#", wtDes);
                replaceDic.Add("排污水状况: 排入市政污水管网；", "排污水状况:——");
                replaceDic.Add("排雨水状况: 排入市政雨水管网；", "排雨水状况:——");
                replaceDic.Add("通燃气条件: 位于#region#电信局市话服务范围内；", "通燃气条件：——");
            }
            else if (material.infra_des.Contains("六通"))
            {
                replaceDic.Add("#tlms#", ltDes);
                replaceDic.Add("排污水状况: 排入市政污水管网；", "排污水状况:——");
                replaceDic.Add("排雨水状况: 排入市政雨水管网；", "排雨水状况:——");
            }
            else
            {
                replaceDic.Add("#tlms#", qtDes);
            }
            replaceDic.Add("#estate#", material.estate??"");
            // #Mtlms# uses exact equality instead of Contains. An infra_des of exactly 五通 gives
            // wtDes for both keys, but a longer text that only contains 五通 gives wtDes for #tlms#
            // and qtDes for #Mtlms#.
            if (material.infra_des == "五通")
            {
                replaceDic.Add("#Mtlms#", wtDes);
            }
            else if (material.infra_des == "六通")
            {
                replaceDic.Add("#Mtlms#", ltDes);
            }
            else
            {
                replaceDic.Add("#Mtlms#", qtDes);
            }
            // #region# is also part of a literal key above. That key is a separate dictionary
            // entry, so both the sentence key and #region# are added independently.
            replaceDic.Add("#region#", material.regin??"");
            replaceDic.Add("#MtlmsSim#", material.infra_des??"");
            replaceDic.Add("#building_count#", material.building_count??"");
            // A missing or zero total certificate area prints as an empty cell rather than 0.
            double mzmj = material.securities_areatotal ?? 0;
            if (mzmj != 0)
            {
                replaceDic.Add("#securities_areatotal#", mzmj.ToString());
            }
            else
            {
                replaceDic.Add("#securities_areatotal#", "");
            }
            replaceDic.Add("#gyqk#", material.gyqk??"");
            replaceDic.Add("#bdcdyh#", material.bdcdyh??"");
            // A null acquisition date prints as empty text; otherwise it uses the same 年月日 pattern
            // as the other dates.
            string securities_getdate = string.Empty;
            if (material.securities_getdate == null)
            {
                securities_getdate = "";
            }
            else
            {
                securities_getdate = material.securities_getdate.Value.ToString("yyyy年M月d日");
            }
            replaceDic.Add("#securities_getdate#", securities_getdate);
            replaceDic.Add("#building_status#", material.building_status ??"");
            replaceDic.Add("#usages#", material.usages??"");
            // land_mj, with 0 for null, is printed with two decimals or left blank. It is also
            // used in the total price below, so a missing area gives a total of 0.
            double land_mj = material.land_mj ?? 0;
            if (land_mj != 0)
            {
                replaceDic.Add("#land_mj#", land_mj.ToString("F2"));
            }
            else
            {
                replaceDic.Add("#land_mj#", "");
            }
            // The unit land price is the mean of the two method prices, rounded to one decimal:
            // zsPrice 1200 and bjPrice 1251 give 1225.5. Convert.ToInt32 rounds a midpoint to
            // even, so 1225.5 becomes 1226, and F2 prints "1226.00".
            double mPrice = Math.Round((resultClass.zsPrice+resultClass.bjPrice)/2, 1);
            replaceDic.Add("#tddwjg#", Convert.ToInt32(mPrice).ToString("F2"));
            // 计算总地价
            double tdPrice = Math.Round((mPrice * land_mj / 10000), 2);

            // The total uses the one-decimal mPrice, not the integer shown above: 1225.5 × 20000 /
            // 10000 = 2451, rounded to two decimals and printed as 2451.
            replaceDic.Add("#tdzj#", tdPrice.ToString());
            // 地价总价数值转中文
            double tdPrice_tw = tdPrice * 10000;
            NumConvertClass numConvertClass = new NumConvertClass();
            // The total is scaled back by 10000 (2451 becomes 24510000), and its string form goes
            // to ConvertSum to produce the amount written out in words for #tdzjzj#.
            string zj_tw = numConvertClass.ConvertSum(tdPrice_tw.ToString());

            replaceDic.Add("#tdzjzj#", zj_tw);
            replaceDic.Add("#sr_des#", material.sr_des ?? "");
            replaceDic.Add("#src_des#", material.src_des ?? "");
            replaceDic.Add("#rea_des#", material.area_des ?? "");


            // Both appraisers are looked up by project.gjs1 and project.gjs2 in the loaded list.
            // Indexing with [0] throws ArgumentOutOfRangeException when an id has no row.
            Land_Appraiser gjs1 = (from t in appraiser where t.id == project.gjs1 select t).ToList()[0];
            Land_Appraiser gjs2 = (from t in appraiser where t.id == project.gjs2 select t).ToList()[0];
            replaceDic.Add("#gjs1#", gjs1.name);
            replaceDic.Add("#appraiser_number1#", gjs1.number);

            replaceDic.Add("#gjs2#", gjs2.name);
            replaceDic.Add("#appraiser_number2#", gjs2.number);
            // fourth_to must not be null because Replace is called on it; every full-width full
            // stop in it is removed.
            replaceDic.Add("#fourth_to#", material.fourth_to.Replace("。", ""));

            replaceDic.Add("#llms_des#", material.llms_des??"");
            replaceDic.Add("#street#", material.street??"");

            // A missing or zero unit_price on the chosen benchmark row leaves the cell blank.
            int landLevelBasePrice = coblp.unit_price ?? 0;
            if (landLevelBasePrice != 0)
            {
                replaceDic.Add("#landlevekBaseprice#", landLevelBasePrice.ToString());
            }
            else
                replaceDic.Add("#landlevekBaseprice#", "");

            // A land level of 0 or null prints blank. Any other level is passed to ConvertToRoman,
            // and 级 is appended to the result.
            int landLevel = material.use_level ?? 0;
            if (landLevel != 0)
            {
                string tempLandLevel = ConvertToRoman(landLevel);
                tempLandLevel = tempLandLevel + "级";
                replaceDic.Add("#landLevel#", tempLandLevel);
            }
            else
                replaceDic.Add("#landLevel#", "");

            // The remaining years out of a fixed 50 are printed with two decimals: an mYearsCount
            // of 12 gives "38.00".
            replaceDic.Add("#yynx#", (50 - resultClass.mYearsCount).ToString("F2"));
            // 容积率是否大于0.8
            if (material.plot_ratio > 0.8)
            {

                // Only a plot ratio strictly greater than 0.8 selects this text. Exactly 0.8,
                // anything lower, or null falls to the other branch.
                string container = $"容积率符合《工业项目建设用地控制指标》的要求。估价人员认为在现状用途和利用条件下，待估宗地达到最佳利用从而获得最大收益。";
                replaceDic.Add("#DES_ratio#", container);
            }
            else
            {
                // A null plot_ratio is interpolated as empty text, so the sentence then shows no
                // figure after 容积率为.
                string container = $"根据苏州市人民政府《关于贯彻国务院深化改革严格土地管理的决定的实施意见》的规定，工业项目规划指标必须符合国土资源部颁发的《工业项目建设用地控制指标》标准，总体上建筑系数应大于0.5、容积率大于0.8。待估宗地目前建筑容积率为{material.plot_ratio}，未达到该文件规定的下限，该宗地未达到最有效利用。";
                replaceDic.Add("#DES_ratio#", container);
            }
            // 素材
            replaceDic.Add("#highway_des#", material.highway_des ?? "");
            replaceDic.Add("#fs_des#", material.fs_des ?? "");
            replaceDic.Add("#infra_des#", material.infra_des ?? "");
            replaceDic.Add("#terrain_des#", material.terrain_des ?? "");
            replaceDic.Add("#traffic_control#", material.traffic_control??"");
            replaceDic.Add("#area_des#", material.area_des ?? "");
            replaceDic.Add("#shape_des#", material.shape_des ?? "");
            // A
            replaceDic.Add("#securities_addressA#", caseA.securities_address??"");
            // Each case value, like the material's own values, maps null text to empty.
            replaceDic.Add("#securities_addressB#", caseB.securities_address ?? "");
            replaceDic.Add("#securities_addressC#", caseC.securities_address ?? "");
            replaceDic.Add("#usagesA#", caseA.usages ?? "");
            replaceDic.Add("#usagesB#", caseB.usages ?? "");
            replaceDic.Add("#usagesC#", caseC.usages ?? "");

            // Case areas print 0 when null, whereas the material's own area prints blank.
            replaceDic.Add("#land_mjA#", (caseA.land_mj ?? 0).ToString());
            replaceDic.Add("#land_mjB#", (caseB.land_mj ?? 0).ToString());
            replaceDic.Add("#land_mjC#", (caseC.land_mj ?? 0).ToString());
            replaceDic.Add("#ra_desA#", caseA.ra_des ?? "");
            replaceDic.Add("#ra_desB#", caseB.ra_des ?? "");
            replaceDic.Add("#ra_desC#", caseC.ra_des ?? "");
            replaceDic.Add("#fs_desA#", caseA.fs_des ?? "");
            replaceDic.Add("#fs_desB#", caseB.fs_des ?? "");
            replaceDic.Add("#fs_desC#", caseC.fs_des ?? "");
            replaceDic.Add("#highway_desA#", caseA.highway_des ?? "");
            replaceDic.Add("#highway_desB#", caseB.highway_des ?? "");
            replaceDic.Add("#highway_desC#", caseC.highway_des ?? "");

            // String concatenation treats null parts as empty. With icd_des_pj null and icd_des X,
            // the text is ，产业聚集度X; the same form is built for each case.
            replaceDic.Add("#icd_des#", material.icd_des_pj + "，产业聚集度" + material.icd_des);
            replaceDic.Add("#icd_desA#", caseA.icd_des_pj + "，产业聚集度" + caseA.icd_des);
            replaceDic.Add("#icd_desB#", caseB.icd_des_pj + "，产业聚集度" + caseB.icd_des);
            replaceDic.Add("#icd_desC#", caseC.icd_des_pj + "，产业聚集度" + caseC.icd_des);

            replaceDic.Add("#area_desA#", caseA.area_des ?? "");
            replaceDic.Add("#area_desB#", caseB.area_des ?? "");
            replaceDic.Add("#area_desC#", caseC.area_des ?? "");
            replaceDic.Add("#shape_desA#", caseA.shape_des ?? "");
            replaceDic.Add("#shape_desB#", caseB.shape_des ?? "");
            replaceDic.Add("#shape_desC#", caseC.shape_des ?? "");
            replaceDic.Add("#src_desA#", caseA.src_des ?? "");
            replaceDic.Add("#src_desB#", caseB.src_des ?? "");
            replaceDic.Add("#src_desC#", caseC.src_des ?? "");
            // Case road text is sr_des, a full-width comma, then sr_des_pj, again with null parts
            // empty.
            replaceDic.Add("#sr_desA#", caseA.sr_des + "，" + caseA.sr_des_pj);
            replaceDic.Add("#sr_desB#", caseB.sr_des + "，" + caseB.sr_des_pj);
            replaceDic.Add("#sr_desC#", caseC.sr_des + "，" + caseC.sr_des_pj);
            replaceDic.Add("#filename_tec#", guidanceDocument.filename_tec??"");
            // #jy_date# repeats the valuation date in the same format as #value_date#.
            replaceDic.Add("#jy_date#", project.value_date.ToString("yyyy年M月d日"));
            replaceDic.Add("#qllx#", material.qllx??"");
            replaceDic.Add("#landusr_type#", material.usages??"");
     
            int mYear = 0;
            int mQuarter = 0;
            double mPriceIndex = 0;
            mYear = project.value_date.Year;
            // Quarter of the valuation date: integer division maps months 1 to 3 to quarter 1 and
            // months 10 to 12 to quarter 4. Month 8 gives 7 / 3 = 2, plus 1 = 3.
            mQuarter = (project.value_date.Month - 1) / 3 + 1;
            int mPriceIndexYearNum = -1;
            // FindPriceIndex fills mPriceIndex through its ref argument for the valuation year and
            // quarter, and that value is printed times 100 with two decimals as #tdhyl#.
            FindPriceIndex(industryPriceindices, mYear, mQuarter, ref mPriceIndexYearNum, ref mPriceIndex);
            replaceDic.Add("#tdhyl#", Math.Round(mPriceIndex*100, 2).ToString("F2"));
            // A case with no transaction date shows the current date.
            string date = (caseA.jy_date??DateTime.Now).ToString("yyyy年M月d日");
            replaceDic.Add("#jy_dateA#", date);
            date = (caseB.jy_date ?? DateTime.Now).ToString("yyyy年M月d日");
            replaceDic.Add("#jy_dateB#", date);
            date = (caseC.jy_date ?? DateTime.Now).ToString("yyyy年M月d日");
            replaceDic.Add("#jy_dateC#", date);
            // land_money is nullable, so a null amount prints as empty text here, while the case
            // price computation below treats it as 0.
            replaceDic.Add("#land_moneyA#", caseA.land_money.ToString());
            replaceDic.Add("#land_moneyB#", caseB.land_money.ToString());
            replaceDic.Add("#land_moneyC#", caseC.land_money.ToString());
            replaceDic.Add("#plot_ratioA#", caseA.plot_ratio.ToString());
            replaceDic.Add("#plot_ratioB#", caseB.plot_ratio.ToString());
            replaceDic.Add("#plot_ratioC#", caseC.plot_ratio.ToString());
            replaceDic.Add("#region_sources#", material.region_sources??"");
            replaceDic.Add("#region_sources1#", material.region_sources1 ?? "");
            replaceDic.Add("#region_sources2#", material.region_sources2 ?? "");
            replaceDic.Add("#value_dateYear#", project.value_date.Year.ToString()+"年");
            // Each case chooses its infrastructure text by Contains on infra_des, with null
            // treated as empty, so a case without a description gets qtDes.
            if ((caseA.infra_des ?? "").Contains("五通"))
            {
                replaceDic.Add("#Atlms#", wtDes);
            }
            else if ((caseA.infra_des ?? "").Contains("六通"))
            {
                replaceDic.Add("#Atlms#", ltDes);
            }
            else
            {
                replaceDic.Add("#Atlms#", qtDes);
            }
            if ((caseB.infra_des ?? "").Contains("五通"))
            {
                replaceDic.Add("#Btlms#", wtDes);
            }
            else if ((caseB.infra_des ?? "").Contains("六通"))
            {
                replaceDic.Add("#Btlms#", ltDes);
            }
            else
            {
                replaceDic.Add("#Btlms#", qtDes);
            }
            if ((caseC.infra_des ?? "").Contains("五通"))
            {
                replaceDic.Add("#Ctlms#", wtDes);
            }
            else if ((caseC.infra_des ?? "").Contains("六通"))
            {
                replaceDic.Add("#Ctlms#", ltDes);
            }
            else
            {
                replaceDic.Add("#Ctlms#", qtDes);
            }
            // The land term of each case is the constant 50, not a value read from the case.
            replaceDic.Add("#land_outyearA#","50");
            replaceDic.Add("#land_outyearB#", "50");
            replaceDic.Add("#land_outyearC#", "50");
            if (material.out_year != null)
            {
                DateTime dt_out = material.out_year.Value;
                // Formatted with the invariant culture, so this date text does not depend on the
                // server's current culture; the other dates here use the current culture.
                replaceDic.Add("#out_year#", dt_out.ToString("yyyy年M月d日", DateTimeFormatInfo.InvariantInfo));
            }
            else
            {
                replaceDic.Add("#out_year#", "");
            }
   
            replaceDic.Add("#qlrA#", caseA.qlr??"");
            replaceDic.Add("#qlrB#", caseB.qlr ?? "");
            replaceDic.Add("#qlrC#", caseC.qlr ?? "");
            // Index rows for the valuation quarter. An empty result selects the branch further
            // down that adds an explanatory sentence.
            List<Industry_Priceindex> priceIndex_items = (from t in industryPriceindices where t.year == mYear && t.quarter == mQuarter select t).ToList();
            // The remaining per-case and per-factor values come straight from resultClass and are
            // printed with ToString() or a fixed format, with no further arithmetic.
            replaceDic.Add("#jy_regex#", resultClass.mPriceIndex.ToString());
            replaceDic.Add("#jy_regexA#", resultClass.aPriceIndex.ToString());
            replaceDic.Add("#jy_regexB#", resultClass.bPriceIndex.ToString());
            replaceDic.Add("#jy_regexC#", resultClass.cPriceIndex.ToString());
            replaceDic.Add("#nq_regex#", resultClass.mLastYears.ToString());
            replaceDic.Add("#nq_regexA#", resultClass.aLastYears.ToString());
            replaceDic.Add("#nq_regexB#", resultClass.bLastYears.ToString());
            replaceDic.Add("#nq_regexC#", resultClass.cLastYears.ToString());

            // Factors from details are fractions printed as percentages with two decimals: 0.012
            // gives "1.20". The per-case resultClass values below are printed as they are, with
            // F2.
            replaceDic.Add("#ra_regex#", (details.ra_regex * 100).ToString("F2"));
            replaceDic.Add("#fs_regex#", (details.fs_regex * 100).ToString("F2"));
            replaceDic.Add("#highway_regex#", (details.highway_regex * 100).ToString("F2"));
            // 产业集聚度替换
            replaceDic.Add("#icd_regex#",(details.icd_regex * 100).ToString("F2"));
            replaceDic.Add("#mj_regex#", (details.mj_regex * 100).ToString("F2"));
            replaceDic.Add("#shape_regex#", (details.shape_regex * 100).ToString("F2"));
            replaceDic.Add("#sr_regex#", (details.sr_regex * 100).ToString("F2"));
            replaceDic.Add("#src_regex#", (details.src_regex * 100).ToString("F2"));
            replaceDic.Add("#raA#", resultClass.aRaRegex.ToString("F2"));
            replaceDic.Add("#raB#", resultClass.bRaRegex.ToString("F2"));
            replaceDic.Add("#raC#", resultClass.cRaRegex.ToString("F2"));
            replaceDic.Add("#fsA#", resultClass.aFsRegex.ToString("F2"));
            replaceDic.Add("#fsB#", resultClass.bFsRegex.ToString("F2"));
            replaceDic.Add("#fsC#", resultClass.cFsRegex.ToString("F2"));
            replaceDic.Add("#highwayA#", resultClass.aHighwayRegex.ToString("F2"));
            replaceDic.Add("#highwayB#", resultClass.bHighwayRegex.ToString("F2"));
            replaceDic.Add("#highwayC#", resultClass.cHighwayRegex.ToString("F2"));
            replaceDic.Add("#icdA#", resultClass.aIcdRegex.ToString("F2"));
            replaceDic.Add("#icdB#", resultClass.bIcdRegex.ToString("F2"));
            replaceDic.Add("#icdC#", resultClass.cIcdRegex.ToString("F2"));
            replaceDic.Add("#mjA#", resultClass.aMjRegex.ToString("F2"));
            replaceDic.Add("#mjB#", resultClass.bMjRegex.ToString("F2"));
            replaceDic.Add("#mjC#", resultClass.cMjRegex.ToString("F2"));
            replaceDic.Add("#shapeA#", resultClass.aShapeRegex.ToString("F2"));
            replaceDic.Add("#shapeB#", resultClass.bShapeRegex.ToString("F2"));
            replaceDic.Add("#shapeC#", resultClass.cShapeRegex.ToString("F2"));
            replaceDic.Add("#srA#", resultClass.aSrRegex.ToString("F2"));
            replaceDic.Add("#srB#", resultClass.bSrRegex.ToString("F2"));
            replaceDic.Add("#srC#", resultClass.cSrRegex.ToString("F2"));
            replaceDic.Add("#srcA#", resultClass.aSrcRegex.ToString("F2"));
            replaceDic.Add("#srcB#", resultClass.bSrcRegex.ToString("F2"));
            replaceDic.Add("#srcC#", resultClass.cSrcRegex.ToString("F2"));

            // Total case corrections are printed with six decimals, the same precision they are
            // rounded to before the case prices are computed.
            replaceDic.Add("#tRegexA#", resultClass.totalRegexA.ToString("F6"));
            replaceDic.Add("#tRegexB#", resultClass.totalRegexB.ToString("F6"));
            replaceDic.Add("#tRegexC#", resultClass.totalRegexC.ToString("F6"));

            // Each case's corrected price is its land_money, with 0 for null, times the total
            // correction rounded to six decimals, then rounded to two: 500 × 1.023457 = 511.7285,
            // which becomes 511.73.
            double jgA = Math.Round((caseA.land_money??0) * Math.Round(resultClass.totalRegexA, 6), 2);
            replaceDic.Add("#jgA#", jgA.ToString());
            double jgB = Math.Round((caseB.land_money?? 0) * Math.Round(resultClass.totalRegexB,6), 2);
            replaceDic.Add("#jgB#", jgB.ToString());
            double jgC = Math.Round((caseC.land_money ??0) * Math.Round(resultClass.totalRegexC, 6), 2);
            replaceDic.Add("#jgC#", jgC.ToString());

            // #bjPrice2# is the plain mean of the three rounded case prices, rounded again to two
            // decimals. It is worked out here apart from resultClass.bjPrice, which is printed
            // next with no decimals.
            double isPrice = Math.Round((jgA + jgB + jgC) / 3, 2);
            replaceDic.Add("#bjPrice2#", isPrice.ToString());

            replaceDic.Add("#bjPrice#", resultClass.bjPrice.ToString("F0"));
            replaceDic.Add("#announcement#", guidanceDocument.announcement??"");
            replaceDic.Add("#announcement_date#", guidanceDocument.announcement_date.ToString("yyyy年M月d日"));
            replaceDic.Add("#ZDplot_ratio#", (coblp.plot_ratio ?? 0).ToString());

            // The k2 and k3 factors are printed with four decimals.
            replaceDic.Add("#k2_regex#", resultClass.k2Regex.ToString("F4"));
            replaceDic.Add("#k3_regex#", resultClass.k3Regex.ToString("F4"));

            replaceDic.Add("#zsPrice#", resultClass.zsPrice.ToString("F0"));
            replaceDic.Add("#zsPrice2#", resultClass.zsPrice2.ToString("F2"));
            // ld_rate and the benchmark plot ratio come from the coblp row chosen by usage and
            // level at the top.
            replaceDic.Add("#cclop_ldRate#", coblp.ld_rate);
            // The rr_price row's r, e, w, c, l and t prices print with no decimals, rounded to the
            // nearest whole number. The four prices further down get —— when zero.
            replaceDic.Add("#rp#", rr_item.r_price.ToString("F0"));
            replaceDic.Add("#ep#", rr_item.e_price.ToString("F0"));
            replaceDic.Add("#wp#", rr_item.w_price.ToString("F0"));
            replaceDic.Add("#cp#", rr_item.c_price.ToString("F0"));
            replaceDic.Add("#pp#", rr_item.l_price.ToString("F0"));
            replaceDic.Add("#tp#", rr_item.t_price.ToString("F0"));
            // The infrastructure price from resultClass is printed with plain ToString().
            replaceDic.Add("#infra_regex#", resultClass.infraPrice.ToString());
            replaceDic.Add("#rr_des#", material.rr_des??"");
            replaceDic.Add("#nature_des#", material.nature_des ?? "");
            replaceDic.Add("#rl_des#", material.rl_des ?? "");
            replaceDic.Add("#rg_des#", material.rg_des ?? "");
            replaceDic.Add("#al_des#", material.al_des ?? "");
            replaceDic.Add("#plan_des#", material.plan_des ?? "");
            // #ki_regex# is already text in resultClass and is added without formatting.
            replaceDic.Add("#ki_regex#", resultClass.regesJZDXE);
            replaceDic.Add("#eff_des#", material.eff_des ?? "");
            replaceDic.Add("#ra_des#", material.ra_des ?? "");
            replaceDic.Add("#ra_des_pj#", material.ra_des_pj ?? "");

            // 公布时间所在的年份和季度
            DateTime ggsj = guidanceDocument.announcement_date;
            // Year and quarter of the guidance document's announcement, worked out the same way as
            // for the valuation date.
            int ggsjYear = ggsj.Year;
            int ggsjQuarter = (ggsj.Month - 1) / 3 + 1;
            int yearNum = -1;
            double priceIndex = 0;
            // Here the return value of FindPriceIndex is what gets printed. yearNum keeps whatever
            // position this call writes into it, and the fallback text below reads that position.
            double priceTemp = FindPriceIndex(industryPriceindices, ggsjYear, ggsjQuarter, ref yearNum, ref priceIndex);
            // 地价指数替换
            replaceDic.Add("#announcement_regex#", priceTemp.ToString("F2"));

            // A zero price means there is no figure for that item, and the cell prints ——.
            if (rr_item.s_price == 0)
            {
                replaceDic.Add("#sp#", "——");
            }
            else
            {
                replaceDic.Add("#sp#", rr_item.s_price.ToString("F0"));
            }

            if (rr_item.ss_price == 0)
            {
                replaceDic.Add("#ssp#", "——");
            }
            else
            {
                replaceDic.Add("#ssp#", rr_item.ss_price.ToString("F0"));
            }

            if (rr_item.sr_price == 0)
            {
                replaceDic.Add("#srp#", "——");
            }
            else
            {
                replaceDic.Add("#srp#", rr_item.sr_price.ToString("F0"));
            }

            if (rr_item.g_price == 0)
            {
                replaceDic.Add("#gp#", "——");
            }
            else

            {
                replaceDic.Add("#gp#", rr_item.g_price.ToString("F0"));
            }

            // 地价指数
            if(priceIndex_items.Count == 0)
            {
                // When the valuation quarter has no index row, FindPriceIndex is called again for
                // that quarter. yearNum, as it stands after this call, is then used as a position
                // in industryPriceindices to name the year and quarter whose index is used
                // instead. A position outside the list throws ArgumentOutOfRangeException.
                double mPriceIndexTemp = 0;
                FindPriceIndex(industryPriceindices, mYear, mQuarter, ref yearNum, ref mPriceIndexTemp);

                string _priceindexDescribe = $"{mYear}年{mQuarter}季度地价指数未公布，考虑到工业用地地价平稳，近期无重大波动，因此，本次估价过程中{mYear}年{mQuarter}季度指数以日期上最接近的{industryPriceindices[yearNum].year}年{industryPriceindices[yearNum].quarter}季度的地价指数为准";
                replaceDic.Add("#PriceIndexDescribe#", _priceindexDescribe);
                //  循环项
                int _ncount = 12;
                // Twelve quarters back from the valuation date, newest first, with keys counting
                // down from 12. i = 0 fills #Date12# and #index12# with the valuation quarter; i =
                // 11 fills #Date1# with the quarter 33 months earlier, so the numbered cells run
                // from oldest to newest.
                for (int i = 0; i < 12; i++)
                {
                    // AddMonths clamps the day to the last day of the target month when needed.
                    // This never changes which quarter the month falls in.
                    DateTime index_year = project.value_date.AddMonths(-3 * i);
                    string _sYearQuarter = $"{index_year.Year}年第{(index_year.Month - 1) / 3 + 1}季度";
                    string _sDate = $"#Date{_ncount}#";
                    string _sIndex = $"#index{_ncount}#";
                    replaceDic.Add(_sDate, _sYearQuarter);
                    int iYears = index_year.Year;
                    int iQuarter = (index_year.Month - 1) / 3 + 1;
                    List<Industry_Priceindex> priceIndex_items2 = (from t in industryPriceindices where t.year == iYears && t.quarter == iQuarter select t).ToList();

                    // A quarter with no index row shows ——. With several rows for a quarter, the
                    // first in table order is used.
                    if (priceIndex_items2.Count == 0)
                    {
                        replaceDic.Add(_sIndex, "——");

                    }
                    else
                    {
                        replaceDic.Add(_sIndex,priceIndex_items2[0].price_index.ToString());

                    }

                    _ncount = _ncount - 1;
                }
            }
            else
            {
                // The key includes the full stop, so when the index has been published the
                // placeholder and the end of its sentence disappear together.
                replaceDic.Add("#PriceIndexDescribe#。", "");
                //  循环项
                int _ncount = 12;
                // Builds the same twelve-quarter table with the same key numbering as the other
                // branch.
                for (var i = 0; i < 12; i++)
                {
                    DateTime index_year = project.value_date.AddMonths(-3*i);
                    string _sYearQuarter = $"{index_year.Year}年第{(index_year.Month - 1) / 3 + 1}季度";
                    string _sDate = $"#Date{_ncount}#";
                    string _sIndex = $"#index{_ncount}#";
                    replaceDic.Add(_sDate, _sYearQuarter);
                    int iYears = index_year.Year;
                    int iQuarter = (index_year.Month - 1) / 3 + 1;
                    List<Industry_Priceindex> priceIndex_items2 = (from t in industryPriceindices where t.year == iYears && t.quarter == iQuarter select t).ToList();
                    if (priceIndex_items2.Count == 0)
                    {
                        replaceDic.Add(_sIndex, "——");
                    }
                    else
                    {
                        replaceDic.Add(_sIndex, priceIndex_items2[0].price_index.ToString());
                    }
                    _ncount =_ncount-1;
                }
            }
            // Two image placeholders: the material's picture under picPathA plus bdcdyh, and the
            // project's picture under picPathProj plus projectid, each pointing at etc.png in that
            // folder. A null bdcdyh interpolates as empty, which leaves the folder segment out of
            // the path.
            ImageDetails img1 = new ImageDetails();
            img1.replaceWord = "#img1#";
            img1.imagePath = $"{picPathA}{material.bdcdyh}/etc.png";
            imageDetails.Add(img1);
            ImageDetails img2 = new ImageDetails();
            img2.replaceWord = "#img2#";
            img2.imagePath = $"{picPathProj}{project.projectid}/etc.png";
            imageDetails.Add(img2);
            // The template is the first moduleFiles entry whose StreetName equals the request's
            // streetName. If none matches, First throws InvalidOperationException and no file is
            // produced.
            ModuleFile moduleFile = (from t in moduleFiles where t.StreetName == item.streetName select t).ToList().First();
            // ReplaceInWord receives the template path, every placeholder, both images, the
            // material's bdcdyh (empty when null) and the project. Its filePath is what gets
            // stored on the project and returned.
            ReplaceInWord rw = new ReplaceInWord(moduleFile.ModulePath, replaceDic, imageDetails, material.bdcdyh ?? "", project);
            project.p_path = rw.filePath;
            // Marking the project as Modified makes SaveChangesAsync write the row with the new
            // p_path and its other current values, so the path is saved before the response goes
            // out.
            _context.Entry(project).State = EntityState.Modified;
            await _context.SaveChangesAsync();
            // On success the Result carries the path of the generated file, in the same wrapper
            // the not-found replies use.
            return new JsonResult(new Result<string>(rw.filePath));
        }
    }
}
