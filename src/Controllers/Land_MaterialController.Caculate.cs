/*
 * Computes land prices for one subject parcel, the land_material record, by comparing it with
 * three sale cases and by two further price build-ups, and returns every intermediate figure in a
 * ResultClass. Records are read through the controller's _context, and each required field is
 * checked in turn; the first missing one ends the request with a JsonResult carrying a text
 * message. For the comparison, each location factor turns text or a parsed distance into a level
 * or band index. The material is fixed at 100, and each case gets 100 plus a step from details for
 * each level apart; the reciprocals of these, with price-index and remaining-year ratios, multiply
 * into one correction per case. FindPriceIndex, FindIntervalIndex and the MakeList methods are
 * members of this controller, and lr_rate, the years figure and the price indexes found early are
 * reused by the later calculations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using CreateLandReport.MyClass;
using System.Text.RegularExpressions;

namespace CreateLandReport.Controllers
{
    public partial class Land_MaterialController : ControllerBase
    {
        /// <summary>
        /// POST action that loads the material, three cases and the project by the ids in details,
        /// then works through every factor in a fixed order. The first missing record or empty
        /// field returns a JsonResult wrapping a ResultMessage&lt;string&gt;, and only a complete
        /// run returns rc. Values computed early, such as years, lr_rate, priceIndex0 and aPrice,
        /// are read again near the end, so any reordering must keep each one assigned before its
        /// later use.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<ResultClass>> Caculate(ItemDetails details)
        {
            // rc gathers every intermediate and final figure. It is returned only on the last
            // line, so an early exit never hands back a half-filled result.
            ResultClass rc = new ResultClass();

            // The whole coblp table is read into memory here, but it is filtered only near the
            // end, to find the unit price for the material's region, use type and level.
            var coblps = await _context.coblp.ToListAsync();

            // jr starts with an empty message. Each early exit assigns its own message to jr
            // before returning it, so this initial value is never sent.
            JsonResult jr = new JsonResult(new ResultMessage<string>(""));

            // lr_rate is passed by ref to the FindPriceIndex call for the valuation quarter, so it
            // stays 0 unless that call writes it. It drives both the material's remaining-year
            // factor and kRegex2 further down.
            double lr_rate = 0;

            // FindAsync looks each record up by primary key. A null material or case stops the
            // request with a message naming which record was not found.
            var material = await _context.land_material.FindAsync(details.mid);
            var caseA = await _context.land_case.FindAsync(details.aid);
            var caseB = await _context.land_case.FindAsync(details.bid);
            var caseC = await _context.land_case.FindAsync(details.cid);

            if (material == null)
            {
                jr = new JsonResult(new ResultMessage<string>($"素材未找到!"));

                return jr;
            }
            if (caseA == null)
            {
                jr = new JsonResult(new ResultMessage<string>($"案例A未找到!"));

                return jr;
            }
            if (caseB == null)
            {
                jr = new JsonResult(new ResultMessage<string>($"案例B未找到!"));

                return jr;
            }
            if (caseC == null)
            {
                jr = new JsonResult(new ResultMessage<string>($"案例C未找到!"));
                return jr;
            }

            // The project is fetched only after all three cases exist, so a missing case is
            // reported before a missing project.
            var project = await _context.land_project.FindAsync(details.pid);
            if (project == null)
            {
                jr = new JsonResult(new ResultMessage<string>($"项目未找到!"));

                return jr;
            }

            //计算剩余土地使用年限
            var startProjectDate = project.value_date;
            //剩余年期
            if (material.out_year == null)
            {
                jr = new JsonResult(new ResultMessage<string>($"素材土地使用终止日期为空!"));

                return jr;
            }
            // The material's remaining use term runs from the project's valuation date to
            // out_year. out_year must be set, because the check just above returns otherwise.
            var endDate = material.out_year.Value;
            // TotalDays of the span is reduced by one day, divided by 365.25 and rounded to two
            // places. For example, 3653 days gives 3652 / 365.25 = 9.9986, which is stored as
            // 10.00. If out_year falls before the valuation date, the negative figure passes
            // through unchanged.
            double years = (endDate - startProjectDate).TotalDays;
            years = (years - 1) / 365.25;
            years = Math.Round(years, 2);
            rc.mYearsCount = years;

            // The price-index table is loaded once and searched in memory by FindPriceIndex. The
            // searches are for the valuation quarter, each case's sale quarter and, later, the
            // guidance announcement quarter.
            var industry_priceindex = await _context.industry_priceindex.ToListAsync();
            // Each case has its own rate variable, filled through ref by that case's
            // FindPriceIndex call. Each rate is read only in that case's remaining-year factor.
            double aLrRate = 0;
            double bLrRate = 0;
            double cLrRate = 0;
            //直接比较修正
            //期日
            var projectDate = project.value_date;
            int yearP = projectDate.Year;
            // The month maps to a quarter from 1 to 4 by integer division. May gives (5 - 1) / 3 +
            // 1 = 2, and December gives 11 / 3 + 1 = 4.
            int monthP = (projectDate.Month - 1) / 3 + 1;

            //（1）交易日期
            int year1;
            int month1;
            // Each case needs a sale date, jy_date. Its year and quarter select the price index
            // that moves the case price to the valuation quarter. The messages number cases A, B
            // and C as 1, 2 and 3.
            if (caseA.jy_date == null)
            {
                jr = new JsonResult(new ResultMessage<string>($"案例1交易日期为空"));

                return jr;
            }
            else
            {
                year1 = (caseA.jy_date.Value.Year);
                month1 = (caseA.jy_date.Value.Month - 1) / 3 + 1;
            }

            int year2;
            int month2;
            if (caseB.jy_date == null)
            {
                jr = new JsonResult(new ResultMessage<string>($"案例2交易日期为空"));

                return jr;
            }
            else
            {
                year2 = (caseB.jy_date.Value.Year);
                month2 = (caseB.jy_date.Value.Month - 1) / 3 + 1;
            }

            int year3;
            int month3;
            if (caseC.jy_date == null)
            {
                jr = new JsonResult(new ResultMessage<string>($"案例3交易日期为空"));

                return jr;
            }
            else
            {
                year3 = (caseC.jy_date.Value.Year);
                month3 = (caseC.jy_date.Value.Month - 1) / 3 + 1;
            }
            //计算季度升降指数
            int not_found = -1;
            // not_found is shared by ref across these four calls, so anything FindPriceIndex
            // writes to it carries into the next call. This method never branches on it.
            double priceIndex0 = FindPriceIndex(industry_priceindex, yearP, monthP, ref not_found, ref lr_rate);
            double priceIndex1 = FindPriceIndex(industry_priceindex, year1, month1, ref not_found, ref aLrRate);
            double priceIndex2 = FindPriceIndex(industry_priceindex, year2, month2, ref not_found, ref bLrRate);
            double priceIndex3 = FindPriceIndex(industry_priceindex, year3, month3, ref not_found, ref cLrRate);

            // The four raw indexes are stored in rc. Their ratios, valuation index over case
            // index, become the first factor of each case's combined correction.
            rc.mPriceIndex = priceIndex0;
            rc.aPriceIndex = priceIndex1;
            rc.bPriceIndex = priceIndex2;
            rc.cPriceIndex = priceIndex3;
            //剩余年限修正系数

            double lastYear0 = 1 - 1 / (Math.Pow((1 + lr_rate), years));
            // The year factor is 1 - 1/(1 + r)^n. With r = 0.06 and n = 10, 1.06^10 = 1.7908,
            // which gives 1 - 0.5584 = 0.4416. A case without land_outyear counts as one year: 1 -
            // 1/1.06 = 0.0566. With r = 0 the factor is 0.
            double lastYear1 = 1 - 1 / (Math.Pow(1 + aLrRate, caseA.land_outyear.GetValueOrDefault(1)));
            double lastYear2 = 1 - 1 / (Math.Pow(1 + bLrRate, caseB.land_outyear.GetValueOrDefault(1)));
            double lastYear3 = 1 - 1 / (Math.Pow(1 + cLrRate, caseC.land_outyear.GetValueOrDefault(1)));


            // The factors are stored rounded to four places. The combined correction rounds them
            // the same way before dividing, and the cost approach at the end divides these stored
            // values directly.
            rc.mLastYears = Math.Round(lastYear0, 4);
            rc.aLastYears = Math.Round(lastYear1, 4);
            rc.bLastYears = Math.Round(lastYear2, 4);
            rc.cLastYears = Math.Round(lastYear3, 4);
            /**********************道路通达度计算：**********************/

            //[<道路通达度描述><-30per>]<主干道为主、道路通达度优，主干道与次干道并重、道路通达度较优，次干道为主、道路通达度一般，次干道与支路并重、道路通达度较劣，支路为主、道路通达度劣>

            string mRa = material.ra_des ?? "";
            // Only empty or null text stops the request here. A non-empty description that matches
            // no level still passes on to IndexOf.
            if (mRa == "") 
            {
                jr = new JsonResult(new ResultMessage<string>($"素材道路通达度描述为空"));

                return jr;
            }
            List<string> raLevelList = new List<string>();
            // The five road-access levels are split on the full-width comma and kept in written
            // order. Index 0 is the level ending in 优 and index 4 the one ending in 劣.
            string[] raValueList = "主干道为主、道路通达度优，主干道与次干道并重、道路通达度较优，次干道为主、道路通达度一般，次干道与支路并重、道路通达度较劣，支路为主、道路通达度劣".Split('，');
            foreach (string str in raValueList)
            {
                raLevelList.Add(str);
            }
            // The material is the reference for every factor, so its own value is the constant
            // 100. Each case gets 100 plus a fixed step for each level it lies apart from the
            // material.
            double mRaRegex = 100;
            rc.mRaRegex = mRaRegex;

            // IndexOf needs the stored text to equal a list entry exactly. Otherwise it yields -1,
            // and that -1 enters the arithmetic unchanged.
            int raIdxMaterial = raLevelList.IndexOf(mRa);

            string aRa= caseA.ra_des ?? "";
            if (aRa=="") 
            {
                jr = new JsonResult(new ResultMessage<string>($"案例1道路通达度描述为空"));

                return jr;
            }

            int raIdxCaseA = raLevelList.IndexOf(aRa);
            // Road access uses material index minus case index. Material 1, case 3 and ra_regex
            // 0.02 give 100 + (1 - 3) * 0.02 * 100 = 96. A case listed as better than the
            // material, at a smaller index, ends above 100.
            double A_mRa = 100 + (raIdxMaterial - raIdxCaseA) * details.ra_regex * 100;

            string bRa = caseB.ra_des ?? "";
            if (bRa=="") 
            {
                jr = new JsonResult(new ResultMessage<string>($"案例2道路通达度描述为空"));

                return jr;
            }
            int raIdxCaseB = raLevelList.IndexOf(bRa);
            double B_mRa = 100 + (raIdxMaterial - raIdxCaseB) * details.ra_regex * 100;

            string cRa = caseC.ra_des ?? "";
            if (cRa == "") 
            {
                jr = new JsonResult(new ResultMessage<string>($"案例3道路通达度描述为空"));

                return jr;
            }
            int raIdxCaseC = raLevelList.IndexOf(cRa);
            double C_mRa = 100 + (raIdxMaterial - raIdxCaseC) * details.ra_regex * 100;

            rc.aRaRegex = A_mRa;
            rc.bRaRegex = B_mRa;
            rc.cRaRegex = C_mRa;

            /**********************距货运火车站距离**********************/

            //素材
            string distanceDes = material.fs_des ?? "";
            // The material and every case each need freight-station text. This step rejects only
            // empty or null text.
            if (distanceDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"素材距货运火车站距离描述为空"));

                return jr;
            }
            double materialDistanceKm = 0;
            // Distance text is read in one of three ways. A number directly before 公里 is
            // kilometres. Otherwise, a number directly before 米 is metres and is divided by 1000.
            // Otherwise, the first number anywhere is also taken as metres. So '2.5公里' gives 2.5
            // and '800米' gives 0.8.
            if (distanceDes.Contains("公里"))
            {
                Regex materialRegex = new Regex("(\\d+\\.?\\d*)公里");
                Match materialMatch = materialRegex.Match(distanceDes);
                // If the 公里 or 米 pattern finds no digits directly before the unit, the distance
                // keeps its current value, 0 here, and no message is returned. Only the unit-less
                // branch rejects text that contains no digits.
                if (materialMatch.Success)
                {
                    string materialDistance = materialMatch.Groups[1].Value;
                    materialDistanceKm = double.Parse(materialDistance);
                }
            }
            else if (distanceDes.Contains("米"))
            {
                Regex materialRegex = new Regex("(\\d+\\.?\\d*)米");
                Match materialMatch = materialRegex.Match(distanceDes);
                if (materialMatch.Success)
                {
                    string materialDistance = materialMatch.Groups[1].Value;
                    materialDistanceKm = double.Parse(materialDistance) / 1000;
                }
            }
            else
            {
                // With no unit word, '1200' is read as 1200 metres, so the stored distance is 1.2.
                Regex materialRegex = new Regex("(\\d+\\.?\\d*)");
                Match materialMatch = materialRegex.Match(distanceDes);
                if (materialMatch.Success)
                {
                    string materialDistance = materialMatch.Groups[1].Value;
                    materialDistanceKm = double.Parse(materialDistance) / 1000;
                }
                else
                {
                    jr = new JsonResult(new ResultMessage<string>("素材距货运火车站距离描述非法"));

                    return jr;
                }
            }

            //案例1
            distanceDes = caseA.fs_des ?? "";
            if (distanceDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"案例1距货运火车站距离描述为空"));

                return jr;
            }
            double caseADistanceKm = 0;
            if (distanceDes.Contains("公里"))
            {
                Regex caseARegex = new Regex("(\\d+\\.?\\d*)公里");
                Match caseAMatch = caseARegex.Match(distanceDes);
                if (caseAMatch.Success)
                {
                    string caseADistance = caseAMatch.Groups[1].Value;
                    caseADistanceKm = double.Parse(caseADistance);
                }
            }
            else if (distanceDes.Contains("米"))
            {
                Regex caseARegex = new Regex("(\\d+\\.?\\d*)米");
                Match caseAMatch = caseARegex.Match(distanceDes);
                if (caseAMatch.Success)
                {
                    string caseADistance = caseAMatch.Groups[1].Value;
                    caseADistanceKm = double.Parse(caseADistance) / 1000;
                }
            }
            else
            {
                Regex caseARegex = new Regex("(\\d+\\.?\\d*)");
                Match caseAMatch = caseARegex.Match(distanceDes);
                if (caseAMatch.Success)
                {
                    string caseADistance = caseAMatch.Groups[1].Value;
                    caseADistanceKm = double.Parse(caseADistance) / 1000;
                }
                else
                {
                    jr = new JsonResult(new ResultMessage<string>("案例1距货运火车站距离描述非法"));

                    return jr;
                }
            }

            //案例2
            distanceDes = caseB.fs_des ?? "";
            if (distanceDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"案例2距货运火车站距离描述为空"));

                return jr;
            }
            double caseBDistanceKm = 0;
            if (distanceDes.Contains("公里"))
            {
                Regex caseBRegex = new Regex("(\\d+\\.?\\d*)公里");
                Match caseBMatch = caseBRegex.Match(distanceDes);
                if (caseBMatch.Success)
                {
                    string caseBDistance = caseBMatch.Groups[1].Value;
                    caseBDistanceKm = double.Parse(caseBDistance);
                }
            }
            else if (distanceDes.Contains("米"))
            {
                Regex caseBRegex = new Regex("(\\d+\\.?\\d*)米");
                Match caseBMatch = caseBRegex.Match(distanceDes);
                if (caseBMatch.Success)
                {
                    string caseBDistance = caseBMatch.Groups[1].Value;
                    caseBDistanceKm = double.Parse(caseBDistance) / 1000;
                }
            }
            else
            {
                Regex caseBRegex = new Regex("(\\d+\\.?\\d*)");
                Match caseBMatch = caseBRegex.Match(distanceDes);
                if (caseBMatch.Success)
                {
                    string caseBDistance = caseBMatch.Groups[1].Value;
                    caseBDistanceKm = double.Parse(caseBDistance) / 1000;
                }
                else
                {
                    jr = new JsonResult(new ResultMessage<string>("案例2距货运火车站距离描述非法"));

                    return jr;
                }
            }

            //案例3
            distanceDes = caseC.fs_des ?? "";
            if (distanceDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"案例3距货运火车站距离描述为空"));

                return jr;
            }
            double caseCDistanceKm = 0;
            if (distanceDes.Contains("公里"))
            {
                Regex caseCRegex = new Regex("(\\d+\\.?\\d*)公里");
                Match caseCMatch = caseCRegex.Match(distanceDes);
                if (caseCMatch.Success)
                {
                    string caseCDistance = caseCMatch.Groups[1].Value;
                    caseCDistanceKm = double.Parse(caseCDistance);
                }
            }
            else if (distanceDes.Contains("米"))
            {
                Regex caseCRegex = new Regex("(\\d+\\.?\\d*)米");
                Match caseCMatch = caseCRegex.Match(distanceDes);
                if (caseCMatch.Success)
                {
                    string caseCDistance = caseCMatch.Groups[1].Value;
                    caseCDistanceKm = double.Parse(caseCDistance) / 1000;
                }
            }
            else
            {
                Regex caseCRegex = new Regex("(\\d+\\.?\\d*)");
                Match caseCMatch = caseCRegex.Match(distanceDes);
                if (caseCMatch.Success)
                {
                    string caseCDistance = caseCMatch.Groups[1].Value;
                    caseCDistanceKm = double.Parse(caseCDistance) / 1000;
                }
                else
                {
                    jr = new JsonResult(new ResultMessage<string>("案例3距货运火车站距离描述非法"));

                    return jr;
                }
            }
            // The freight-station distances are compared by band, not by raw kilometres, so two
            // cases in the same band score alike however far apart they are.
            rc.mFsRegex = 100;

            double a_regesFs = 0;
            double b_regesFs = 0;
            double c_regesFs = 0;
            List<DoubleInterval> interval = new List<DoubleInterval>();
            double standardValue = 0;
            double caseAValue = 0;
            double caseBValue = 0;
            double caseCValue = 0;
            // The region also sets rc.region. Any region other than the two named ones, null
            // included, is reported as 高新区 and passed to the helper as 市区. use_level must be set
            // in every branch, and the same check repeats in each later region block.
            if (material.regin=="吴中区") 
            {
                rc.region = "吴中区";
                int useLevel;
                if (material.use_level==null) 
                {
                    jr = new JsonResult(new ResultMessage<string>($"素材等级为空!"));
                    return jr;
                }
                useLevel = material.use_level.Value;
                // The valuation year, not the case sale years, goes to the helper together with
                // the region and level.
                int valueYear = (project.value_date.Year);
                interval = MakeListFS(useLevel, "吴中区", valueYear);
            }
            else if (material.regin == "相城区") 
            {
                rc.region = "相城区";
                int useLevel;
                if (material.use_level == null)
                {
                    jr = new JsonResult(new ResultMessage<string>($"素材等级为空!"));
                    return jr;
                }

                useLevel = material.use_level.Value;

                int valueYear = (project.value_date.Year);
                interval = MakeListFS(useLevel, "相城区", valueYear);
            }
            else
            {
                rc.region = "高新区";
                int useLevel;
                if (material.use_level == null)
                {
                    jr = new JsonResult(new ResultMessage<string>($"素材等级为空!"));
                    return jr;
                }

                useLevel = material.use_level.Value;

                int valueYear = (project.value_date.Year);
                interval = MakeListFS(useLevel, "市区", valueYear);
            }

            // FindIntervalIndex below is given this fixed list of five bands. They run from 25 km
            // and beyond at index 0 down to 0 to 10 km at index 4.
            interval = new List<DoubleInterval>();
            interval.Add(new DoubleInterval()
            {
                Start = 25,
                End = Double.MaxValue
            });
            interval.Add(new DoubleInterval()
            {
                Start = 20,
                End = 25
            });

            interval.Add(new DoubleInterval()
            {
                Start = 15,
                End = 20
            });
            interval.Add(new DoubleInterval()
            {
                Start = 10,
                End = 15
            });
            interval.Add(new DoubleInterval()
            {
                Start = 0,
                End = 10
            });

            // Each distance is placed into a band by FindIntervalIndex. The material's result is
            // the reference that every case is compared with.
            standardValue = FindIntervalIndex(interval, materialDistanceKm);
            caseAValue = FindIntervalIndex(interval, caseADistanceKm);
            caseBValue = FindIntervalIndex(interval, caseBDistanceKm);
            caseCValue = FindIntervalIndex(interval, caseCDistanceKm);

            // A case in the same band as the material gets exactly 100. Otherwise each band apart
            // moves it by fs_regex * 100. With fs_regex 0.01, case value 3 and material value 1:
            // 100 + 0.01 * 2 * 100 = 102. The else branch gives the same 100 the formula would.
            if (caseAValue != standardValue)
            {
                a_regesFs = 100 + details.fs_regex * (caseAValue - standardValue) * 100;
            }
            else
            {
                a_regesFs = 100;
            }
            rc.aFsRegex = a_regesFs;
            if (caseBValue != standardValue)
            {
                b_regesFs = 100 + details.fs_regex * (caseBValue - standardValue) * 100;
            }
            else
            {
                b_regesFs = 100;
            }
            rc.bFsRegex = b_regesFs;
            if (caseCValue != standardValue)
            {
                c_regesFs = 100 + details.fs_regex * (caseCValue - standardValue) * 100;
            }
            else
            {
                c_regesFs = 100;
            }
            rc.cFsRegex = c_regesFs;


            /*距高速路口*/
            double mHwRegex = 100;
            // The highway factor repeats the band comparison with highway_regex. It writes into
            // the same distance variables as the freight-station step, so highway text whose 公里 or
            // 米 pattern finds no number keeps the freight-station distance.
            double a_regesHw = 0;
            double b_regesHw = 0;
            double c_regesHw = 0;
            interval = new List<DoubleInterval>();
            // The same region split and use_level check run again before MakeListHW is called with
            // the region and valuation year.
            if (material.regin == "吴中区")
            {
                int useLevel;
                if (material.use_level == null)
                {
                    jr = new JsonResult(new ResultMessage<string>($"素材等级为空!"));
                    return jr;
                }
                useLevel = material.use_level.Value;
                int valueYear = (project.value_date.Year);
                interval = MakeListHW(useLevel, "吴中区", valueYear);
            }
            else if (material.regin == "相城区")
            {
                int useLevel;
                if (material.use_level == null)
                {
                    jr = new JsonResult(new ResultMessage<string>($"素材等级为空!"));
                    return jr;
                }
                useLevel = material.use_level.Value;
                int valueYear = (project.value_date.Year);
                interval = MakeListHW(useLevel, "相城区", valueYear);
            }
            else
            {
                int useLevel;
                if (material.use_level == null)
                {
                    jr = new JsonResult(new ResultMessage<string>($"素材等级为空!"));
                    return jr;
                }
                useLevel = material.use_level.Value;
                int valueYear = (project.value_date.Year);
                interval = MakeListHW(useLevel, "市区", valueYear);
            }

            //素材
            distanceDes = material.highway_des ?? "";
            // The material's highway text must be non-empty and is parsed by the same three-way
            // rule as the freight-station text.
            if (distanceDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"素材距高速路口描述为空"));

                return jr;
            }
            if (distanceDes.Contains("公里"))
            {
                Regex materialRegex = new Regex("(\\d+\\.?\\d*)公里");
                Match materialMatch = materialRegex.Match(distanceDes);
                if (materialMatch.Success)
                {
                    string materialDistance = materialMatch.Groups[1].Value;
                    materialDistanceKm = double.Parse(materialDistance);
                }
            }
            else if (distanceDes.Contains("米"))
            {
                Regex materialRegex = new Regex("(\\d+\\.?\\d*)米");
                Match materialMatch = materialRegex.Match(distanceDes);
                if (materialMatch.Success)
                {
                    string materialDistance = materialMatch.Groups[1].Value;
                    materialDistanceKm = double.Parse(materialDistance) / 1000;
                }
            }
            else
            {
                Regex materialRegex = new Regex("(\\d+\\.?\\d*)");
                Match materialMatch = materialRegex.Match(distanceDes);
                if (materialMatch.Success)
                {
                    string materialDistance = materialMatch.Groups[1].Value;
                    materialDistanceKm = double.Parse(materialDistance) / 1000;
                }
                else
                {
                    jr = new JsonResult(new ResultMessage<string>("素材距告诉路口距离描述非法"));

                    return jr;
                }
            }

            // As elsewhere, the material's highway value is the constant 100 reference.
            rc.mHighwayRegex = 100;
            //案例1
            distanceDes = caseA.highway_des ?? "";
            if (distanceDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"案例1距高速路口描述为空"));

                return jr;
            }
            if (distanceDes.Contains("公里"))
            {
                Regex caseARegex = new Regex("(\\d+\\.?\\d*)公里");
                Match caseAMatch = caseARegex.Match(distanceDes);
                if (caseAMatch.Success)
                {
                    string caseADistance = caseAMatch.Groups[1].Value;
                    caseADistanceKm = double.Parse(caseADistance);
                }
            }
            else if (distanceDes.Contains("米"))
            {
                Regex caseARegex = new Regex("(\\d+\\.?\\d*)米");
                Match caseAMatch = caseARegex.Match(distanceDes);
                if (caseAMatch.Success)
                {
                    string caseADistance = caseAMatch.Groups[1].Value;
                    caseADistanceKm = double.Parse(caseADistance) / 1000;
                }
            }
            else
            {
                Regex caseARegex = new Regex("(\\d+\\.?\\d*)");
                Match caseAMatch = caseARegex.Match(distanceDes);
                if (caseAMatch.Success)
                {
                    string caseADistance = caseAMatch.Groups[1].Value;
                    caseADistanceKm = double.Parse(caseADistance) / 1000;
                }
                else
                {
                    jr = new JsonResult(new ResultMessage<string>("案例1高速路口距离描述非法"));

                    return jr;
                }
            }

            //案例2
            distanceDes = caseB.highway_des ?? "";
            if (distanceDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"案例2距高速路口描述为空"));

                return jr;
            }
            if (distanceDes.Contains("公里"))
            {
                Regex caseBRegex = new Regex("(\\d+\\.?\\d*)公里");
                Match caseBMatch = caseBRegex.Match(distanceDes);
                if (caseBMatch.Success)
                {
                    string caseBDistance = caseBMatch.Groups[1].Value;
                    caseBDistanceKm = double.Parse(caseBDistance);
                }
            }
            else if (distanceDes.Contains("米"))
            {
                Regex caseBRegex = new Regex("(\\d+\\.?\\d*)米");
                Match caseBMatch = caseBRegex.Match(distanceDes);
                if (caseBMatch.Success)
                {
                    string caseBDistance = caseBMatch.Groups[1].Value;
                    caseBDistanceKm = double.Parse(caseBDistance) / 1000;
                }
            }
            else
            {
                Regex caseBRegex = new Regex("(\\d+\\.?\\d*)");
                Match caseBMatch = caseBRegex.Match(distanceDes);
                if (caseBMatch.Success)
                {
                    string caseBDistance = caseBMatch.Groups[1].Value;
                    caseBDistanceKm = double.Parse(caseBDistance) / 1000;
                }
                else
                {
                    jr = new JsonResult(new ResultMessage<string>("案例2距高速路口距离描述非法"));

                    return jr;
                }
            }

            //案例3
            distanceDes = caseC.highway_des ?? "";
            if (distanceDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"案例3距高速路口描述为空"));

                return jr;
            }
            if (distanceDes.Contains("公里"))
            {
                Regex caseCRegex = new Regex("(\\d+\\.?\\d*)公里");
                Match caseCMatch = caseCRegex.Match(distanceDes);
                if (caseCMatch.Success)
                {
                    string caseCDistance = caseCMatch.Groups[1].Value;
                    caseCDistanceKm = double.Parse(caseCDistance);
                }
            }
            else if (distanceDes.Contains("米"))
            {
                Regex caseCRegex = new Regex("(\\d+\\.?\\d*)米");
                Match caseCMatch = caseCRegex.Match(distanceDes);
                if (caseCMatch.Success)
                {
                    string caseCDistance = caseCMatch.Groups[1].Value;
                    caseCDistanceKm = double.Parse(caseCDistance) / 1000;
                }
            }
            else
            {
                Regex caseCRegex = new Regex("(\\d+\\.?\\d*)");
                Match caseCMatch = caseCRegex.Match(distanceDes);
                if (caseCMatch.Success)
                {
                    string caseCDistance = caseCMatch.Groups[1].Value;
                    caseCDistanceKm = double.Parse(caseCDistance) / 1000;
                }
                else
                {
                    jr = new JsonResult(new ResultMessage<string>("案例3距高速路口距离描述非法"));

                    return jr;
                }
            }


            // FindIntervalIndex below is given this fixed highway list. It runs from 12 km and
            // beyond at index 0 down to 0 to 3 km at index 4.
            interval = new List<DoubleInterval>();
            interval.Add(new DoubleInterval()
            {
                Start = 12,
                End = Double.MaxValue
            });
            interval.Add(new DoubleInterval()
            {
                Start = 8,
                End = 12
            });
            interval.Add(new DoubleInterval()
            {
                Start = 5,
                End = 8
            });
            interval.Add(new DoubleInterval()
            {
                Start = 3,
                End = 5
            });
            interval.Add(new DoubleInterval()
            {
                Start = 0,
                End = 3
            });

            standardValue = FindIntervalIndex(interval, materialDistanceKm);
            rc.aHighwayRegex = mHwRegex;
            caseAValue = FindIntervalIndex(interval, caseADistanceKm);
            caseBValue = FindIntervalIndex(interval, caseBDistanceKm);
            caseCValue = FindIntervalIndex(interval, caseCDistanceKm);
            // The same rule as the freight-station factor applies. Equal bands give 100; otherwise
            // the value is 100 + highway_regex * (case band - material band) * 100.
            if (caseAValue != standardValue)
            {
                a_regesHw = 100 + details.highway_regex * (caseAValue - standardValue) * 100;
            }
            else
            {
                a_regesHw = 100;
            }
            rc.aHighwayRegex = a_regesHw;
            if (caseBValue != standardValue)
            {
                b_regesHw = 100 + details.highway_regex * (caseBValue - standardValue) * 100;
            }
            else
            {
                b_regesHw = 100;
            }
            rc.bHighwayRegex = b_regesHw;
            if (caseCValue != standardValue)
            {
                c_regesHw = 100 + details.highway_regex * (caseCValue - standardValue) * 100;
            }
            else
            {
                c_regesHw = 100;
            }
            rc.cHighwayRegex = c_regesHw;

            // The port factor runs only when the region is not 吴中区. For 吴中区, none of rc's port
            // fields are assigned in this method.
            if (material.regin != "吴中区")
            {
                /*距港口码头距离*/
                int useLevel;
                if (material.regin == "相城区")
                {

                    if (material.use_level == null)
                    {
                        jr = new JsonResult(new ResultMessage<string>($"素材等级为空!"));
                        return jr;
                    }

                    useLevel = material.use_level.Value;

                    int valueYear = (project.value_date.Year);
                    // Unlike the freight-station and highway steps, the port comparison uses the
                    // bands returned by MakeListPort for the region and valuation year.
                    interval = MakeListPort(useLevel, "相城区", valueYear);


                }
                else
                {

                    if (material.use_level == null)
                    {
                        jr = new JsonResult(new ResultMessage<string>($"素材等级为空!"));
                        return jr;
                    }

                    useLevel = material.use_level.Value;

                    int valueYear = (project.value_date.Year);
                    interval = MakeListPort(useLevel, "市区", valueYear);

                }

                // The material's and each case's port text is required and is parsed by the same
                // 公里 / 米 / bare-number rule into the shared distance variables.
                distanceDes = material.port_des ?? "";
                if (distanceDes == "")
                {
                    jr = new JsonResult(new ResultMessage<string>($"素材港口码头描述为空"));

                    return jr;
                }
                if (distanceDes.Contains("公里"))
                {
                    Regex materialRegex = new Regex("(\\d+\\.?\\d*)公里");
                    Match materialMatch = materialRegex.Match(distanceDes);
                    if (materialMatch.Success)
                    {
                        string materialDistance = materialMatch.Groups[1].Value;
                        materialDistanceKm = double.Parse(materialDistance);
                    }
                }
                else if (distanceDes.Contains("米"))
                {
                    Regex materialRegex = new Regex("(\\d+\\.?\\d*)米");
                    Match materialMatch = materialRegex.Match(distanceDes);
                    if (materialMatch.Success)
                    {
                        string materialDistance = materialMatch.Groups[1].Value;
                        materialDistanceKm = double.Parse(materialDistance) / 1000;
                    }
                }
                else
                {
                    Regex materialRegex = new Regex("(\\d+\\.?\\d*)");
                    Match materialMatch = materialRegex.Match(distanceDes);
                    if (materialMatch.Success)
                    {
                        string materialDistance = materialMatch.Groups[1].Value;
                        materialDistanceKm = double.Parse(materialDistance) / 1000;
                    }
                    else
                    {
                        jr = new JsonResult(new ResultMessage<string>("素材距港口码头距离描述非法"));

                        return jr;
                    }
                }


                // The material's port value is the constant 100 reference.
                rc.mPortRegex = 100;
                //案例1
                distanceDes = caseA.port_des ?? "";
                if (distanceDes == "")
                {
                    jr = new JsonResult(new ResultMessage<string>($"案例1港口码头描述为空"));

                    return jr;
                }
                if (distanceDes.Contains("公里"))
                {
                    Regex caseARegex = new Regex("(\\d+\\.?\\d*)公里");
                    Match caseAMatch = caseARegex.Match(distanceDes);
                    if (caseAMatch.Success)
                    {
                        string caseADistance = caseAMatch.Groups[1].Value;
                        caseADistanceKm = double.Parse(caseADistance);
                    }
                }
                else if (distanceDes.Contains("米"))
                {
                    Regex caseARegex = new Regex("(\\d+\\.?\\d*)米");
                    Match caseAMatch = caseARegex.Match(distanceDes);
                    if (caseAMatch.Success)
                    {
                        string caseADistance = caseAMatch.Groups[1].Value;
                        caseADistanceKm = double.Parse(caseADistance) / 1000;
                    }
                }
                else
                {
                    Regex caseARegex = new Regex("(\\d+\\.?\\d*)");
                    Match caseAMatch = caseARegex.Match(distanceDes);
                    if (caseAMatch.Success)
                    {
                        string caseADistance = caseAMatch.Groups[1].Value;
                        caseADistanceKm = double.Parse(caseADistance) / 1000;
                    }
                    else
                    {
                        jr = new JsonResult(new ResultMessage<string>("案例1港口码头距离描述非法"));

                        return jr;
                    }
                }

                //案例2
                distanceDes = caseB.port_des ?? "";
                if (distanceDes == "")
                {
                    jr = new JsonResult(new ResultMessage<string>($"案例2港口码头描述为空"));

                    return jr;
                }
                if (distanceDes.Contains("公里"))
                {
                    Regex caseBRegex = new Regex("(\\d+\\.?\\d*)公里");
                    Match caseBMatch = caseBRegex.Match(distanceDes);
                    if (caseBMatch.Success)
                    {
                        string caseBDistance = caseBMatch.Groups[1].Value;
                        caseBDistanceKm = double.Parse(caseBDistance);
                    }
                }
                else if (distanceDes.Contains("米"))
                {
                    Regex caseBRegex = new Regex("(\\d+\\.?\\d*)米");
                    Match caseBMatch = caseBRegex.Match(distanceDes);
                    if (caseBMatch.Success)
                    {
                        string caseBDistance = caseBMatch.Groups[1].Value;
                        caseBDistanceKm = double.Parse(caseBDistance) / 1000;
                    }
                }
                else
                {
                    Regex caseBRegex = new Regex("(\\d+\\.?\\d*)");
                    Match caseBMatch = caseBRegex.Match(distanceDes);
                    if (caseBMatch.Success)
                    {
                        string caseBDistance = caseBMatch.Groups[1].Value;
                        caseBDistanceKm = double.Parse(caseBDistance) / 1000;
                    }
                    else
                    {
                        jr = new JsonResult(new ResultMessage<string>("案例2距港口码头距离描述非法"));

                        return jr;
                    }
                }

                //案例3
                distanceDes = caseC.port_des ?? "";
                if (distanceDes == "")
                {
                    jr = new JsonResult(new ResultMessage<string>($"案例3港口码头描述为空"));
                    return jr;
                }
                if (distanceDes.Contains("公里"))
                {
                    Regex caseCRegex = new Regex("(\\d+\\.?\\d*)公里");
                    Match caseCMatch = caseCRegex.Match(distanceDes);
                    if (caseCMatch.Success)
                    {
                        string caseCDistance = caseCMatch.Groups[1].Value;
                        caseCDistanceKm = double.Parse(caseCDistance);
                    }
                }
                else if (distanceDes.Contains("米"))
                {
                    Regex caseCRegex = new Regex("(\\d+\\.?\\d*)米");
                    Match caseCMatch = caseCRegex.Match(distanceDes);
                    if (caseCMatch.Success)
                    {
                        string caseCDistance = caseCMatch.Groups[1].Value;
                        caseCDistanceKm = double.Parse(caseCDistance) / 1000;
                    }
                }
                else
                {
                    Regex caseCRegex = new Regex("(\\d+\\.?\\d*)");
                    Match caseCMatch = caseCRegex.Match(distanceDes);
                    if (caseCMatch.Success)
                    {
                        string caseCDistance = caseCMatch.Groups[1].Value;
                        caseCDistanceKm = double.Parse(caseCDistance) / 1000;
                    }
                    else
                    {
                        jr = new JsonResult(new ResultMessage<string>("案例3港口码头距离描述非法"));

                        return jr;
                    }
                }

                /*修改为梯度比较*/
                standardValue = FindIntervalIndex(interval, materialDistanceKm);
                rc.aHighwayRegex = a_regesHw;
                caseAValue = FindIntervalIndex(interval, caseADistanceKm);
                caseBValue = FindIntervalIndex(interval, caseBDistanceKm);
                caseCValue = FindIntervalIndex(interval, caseCDistanceKm);
                double a_regesPort = 0;
                double b_regesPort = 0;
                double c_regesPort = 0;
                // zsgkmt_regex is nullable and counts as 0 when missing, which makes every port
                // value 100. The same field is also added into regesJZDXE later.
                double portRegex = details.zsgkmt_regex.GetValueOrDefault();
                // Port values follow the band rule used above: 100 when the bands match, otherwise
                // 100 + portRegex * (case band - material band) * 100.
                if (caseAValue != standardValue)
                {
                    a_regesPort = 100 + portRegex * (caseAValue - standardValue) * 100;
                }
                else
                {
                    a_regesPort = 100;
                }
                rc.aPortRegex = a_regesPort;
                if (caseBValue != standardValue)
                {
                    b_regesPort = 100 + portRegex * (caseBValue - standardValue) * 100;
                }
                else
                {
                    b_regesPort = 100;
                }
                rc.bPortRegex = b_regesPort;
                if (caseCValue != standardValue)
                {
                    c_regesPort = 100 + portRegex * (caseCValue - standardValue) * 100;
                }
                else
                {
                    c_regesPort = 100;
                }
                rc.cPortRegex = c_regesPort;

            }

            /***************产业集聚度计算 */
            //[<产业集聚度描述><-20per>]<好><较好><一般><较差><差>
            List<string> icdLevelList = new List<string>();
            // The industry-cluster levels are split on '；' and added in reverse. Index 0 is 差 and
            // index 4 is 好, the opposite direction from the road-access list.
            string[] icdValueList = "好；较好；一般；较差；差".Split('；');
            for (var i = icdValueList.Length - 1; i >= 0; i--)
            {
                icdLevelList.Add(icdValueList[i]);
            }

            /***************素材 */
            string materialIcdDes = material.icd_des ?? "";
            if (materialIcdDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"素材产业集聚度描述为空"));

                return jr;
            }
            rc.mIcdRegex = 100;
            // Cluster text that matches no level gives -1. There is no fallback for this factor.
            int materialIcdIdx = icdLevelList.IndexOf(materialIcdDes);



            /*************案例1 */
            string caseAIcdDes = caseA.icd_des ?? "";
            if (caseAIcdDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"案例1产业集聚度描述为空"));

                return jr;
            }
            int caseAIcdIdx = icdLevelList.IndexOf(caseAIcdDes);
            // Here the case index comes first. Material 一般 (2), case 较好 (3) and icd_regex 0.03
            // give 100 + (3 - 2) * 0.03 * 100 = 103. Together with the reversed list, a case
            // better than the material lands above 100, just as with road access.
            double aIcdRegex = 100 + (caseAIcdIdx - materialIcdIdx) * details.icd_regex * 100;
            rc.aIcdRegex = aIcdRegex;
            /***********************案例2 */
            string caseBIcdDes = caseB.icd_des ?? "";
            if (caseBIcdDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"案例2产业集聚度描述为空"));

                return jr;
            }


            int caseBIcdIdx = icdLevelList.IndexOf(caseBIcdDes);
            double bIcdRegex = 100 + (caseBIcdIdx - materialIcdIdx) * details.icd_regex * 100;
            rc.bIcdRegex = bIcdRegex;
            /**************案例3 */
            string caseCIcdDes = caseC.icd_des ?? "";
            if (caseCIcdDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"案例3产业集聚度描述为空"));

                return jr;
            }
            int caseCIcdIdx = icdLevelList.IndexOf(caseCIcdDes);
            double cIcdRegex = 100 + (caseCIcdIdx - materialIcdIdx) * details.icd_regex * 100;
            rc.cIcdRegex = cIcdRegex;

            /***************面积描述 */
            List<string> areaLevelList = new List<string>();
            // The area levels are reversed as well. Index 0 is the 过大或过小 entry and index 4 is the
            // 适宜 entry.
            string[] areaValueList = "面积适宜，对土地利用有利；面积较适宜，对土地利用较有利；面积一般，对土地利用基本无影响；面积较大或较小，对土地利用影响较严重；面积过大或过小，对土地利用影响严重".Split('；');
            for (var i = areaValueList.Length - 1; i >= 0; i--)
            {
                areaLevelList.Add(areaValueList[i]);
            }
            /***************素材 */
            string materialAreaDes = material.area_des ?? "";
            if (materialAreaDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"素材面积描述为空"));

                return jr;
            }
            rc.mMjRegex = 100;
            int materialAreaIdx = areaLevelList.IndexOf(materialAreaDes);
            // Text that matches no level exactly falls back to a coarse rule. It is split on an
            // ASCII comma if one is present, otherwise on the full-width comma, and 面积 is removed
            // from the first part. If the index-0 entry contains what remains the index is 0,
            // otherwise 1. '面积过大，影响严重' leaves '过大', which entry 0 contains, so it gets 0. Any
            // other unmatched text becomes 1, never 2 to 4.
            if (materialAreaIdx == -1)
            {
                if (materialAreaDes.Contains(","))
                {
                    string[] materialAreaValue = materialAreaDes.Split(',');
                    string matchValue = materialAreaValue[0].Replace("面积", "");
                    if (areaLevelList[0].Contains(matchValue))
                    {
                        materialAreaIdx = 0;
                    }
                    else
                    {
                        materialAreaIdx = 1;
                    }
                }
                else
                {
                    string[] materialAreaValue = materialAreaDes.Split('，');
                    string matchValue = materialAreaValue[0].Replace("面积", "");
                    if (areaLevelList[0].Contains(matchValue))
                    {
                        materialAreaIdx = 0;
                    }
                    else
                    {
                        materialAreaIdx = 1;
                    }
                }

            }

            /***************案例1 */
            string caseAMjDes = caseA.area_des ?? "";
            if (caseAMjDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"案例1面积描述为空"));

                return jr;
            }

            // Each case uses the same area fallback. A case and the material whose unmatched text
            // resolves the same way therefore compare as equal.
            int caseAmjIdx = areaLevelList.IndexOf(caseAMjDes);
            if (caseAmjIdx == -1)
            {
                if (caseAMjDes.Contains(","))
                {
                    string[] caseAreaValue = caseAMjDes.Split(',');
                    string matchValue = caseAreaValue[0].Replace("面积", "");
                    if (areaLevelList[0].Contains(matchValue))
                    {
                        caseAmjIdx = 0;
                    }
                    else
                    {
                        caseAmjIdx = 1;
                    }
                }
                else
                {
                    string[] caseAreaValue = caseAMjDes.Split('，');
                    string matchValue = caseAreaValue[0].Replace("面积", "");
                    if (areaLevelList[0].Contains(matchValue))
                    {
                        caseAmjIdx = 0;
                    }
                    else
                    {
                        caseAmjIdx = 1;
                    }
                }

            }
            // The case index comes first, as for industry cluster. Material 2 and case 4 with
            // mj_regex 0.02 give 100 + 2 * 0.02 * 100 = 104.
            double aMjRegex = 100 + (caseAmjIdx - materialAreaIdx) * details.mj_regex * 100;
            rc.aMjRegex = aMjRegex;

            /*****************案例2 */
            string caseBMjDes = caseB.area_des ?? "";
            if (caseBMjDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"案例2面积描述为空"));

                return jr;
            }
            int caseBmjIdx = areaLevelList.IndexOf(caseBMjDes);
            if (caseBmjIdx == -1)
            {
                if (caseBMjDes.Contains(","))
                {
                    string[] caseAreaValue = caseBMjDes.Split(',');
                    string matchValue = caseAreaValue[0].Replace("面积", "");
                    if (areaLevelList[0].Contains(matchValue))
                    {
                        caseBmjIdx = 0;
                    }
                    else
                    {
                        caseBmjIdx = 1;
                    }
                }
                else
                {
                    string[] caseAreaValue = caseBMjDes.Split('，');
                    string matchValue = caseAreaValue[0].Replace("面积", "");
                    if (areaLevelList[0].Contains(matchValue))
                    {
                        caseBmjIdx = 0;
                    }
                    else
                    {
                        caseBmjIdx = 1;
                    }
                }

            }
            double bMjRegex = 100 + (caseBmjIdx - materialAreaIdx) * details.mj_regex * 100;
            rc.bMjRegex = bMjRegex;

            /*****************案例3 */
            string caseCMjDes = caseC.area_des ?? "";
            if (caseCMjDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"案例3面积描述为空"));

                return jr;
            }
            int caseCmjIdx = areaLevelList.IndexOf(caseCMjDes);
            if (caseCmjIdx == -1)
            {
                if (caseCMjDes.Contains(","))
                {
                    string[] caseAreaValue = caseCMjDes.Split(',');
                    string matchValue = caseAreaValue[0].Replace("面积", "");
                    if (areaLevelList[0].Contains(matchValue))
                    {
                        caseCmjIdx = 0;
                    }
                    else
                    {
                        caseCmjIdx = 1;
                    }
                }
                else
                {
                    string[] caseAreaValue = caseCMjDes.Split('，');
                    string matchValue = caseAreaValue[0].Replace("面积", "");
                    if (areaLevelList[0].Contains(matchValue))
                    {
                        caseCmjIdx = 0;
                    }
                    else
                    {
                        caseCmjIdx = 1;
                    }
                }

            }
            double cMjRegex = 100 + (caseCmjIdx - materialAreaIdx) * details.mj_regex * 100;
            rc.cMjRegex = cMjRegex;

            /***************形状描述 */
            List<string> shapeLevelList = new List<string>();
            // The shape levels are reversed like area, so index 0 is 形状不规则 and index 4 is 形状规则.
            // Shape has no fallback, so unmatched text gives -1.
            string[] shapeValueList = "形状规则，对土地利用有利；形状较规则，对土地利用较有利；形状基本规则，对土地利用基本无影响；形状较不规则，对土地利用影响较严重；形状不规则，对土地利用影响严重".Split('；');
            for (var i = shapeValueList.Length - 1; i >= 0; i--)
            {
                shapeLevelList.Add(shapeValueList[i]);
            }
            /***************素材 */
            string materialShapeDes = material.shape_des ?? "";
            if (materialShapeDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"素材形状描述为空"));

                return jr;
            }
            rc.mShapeRegex = 100;
            int materialShapeIdx = shapeLevelList.IndexOf(materialShapeDes);
            /***************案例1 */
            string caseAShapeDes = caseA.shape_des ?? "";
            if (caseAShapeDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"案例1形状描述为空"));

                return jr;
            }

            int caseAShapeIdx = shapeLevelList.IndexOf(caseAShapeDes);
            // Material 形状基本规则 (2) and case 形状较规则 (3) with shape_regex 0.02 give 100 + 1 * 0.02 *
            // 100 = 102.
            double aShapeRegex = 100 + (caseAShapeIdx - materialShapeIdx) * details.shape_regex * 100;
            rc.aShapeRegex = aShapeRegex;

            /******************案例2 */
            string caseBShapeDes = caseB.shape_des ?? "";
            if (caseBShapeDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"案例2形状描述为空"));

                return jr;
            }

            int caseBShapeIdx = shapeLevelList.IndexOf(caseBShapeDes);
            double bShapeRegex = 100 + (caseBShapeIdx - materialShapeIdx) * details.shape_regex * 100;
            rc.bShapeRegex = bShapeRegex;

            /*******************案例3 */
            string caseCShapeDes = caseC.shape_des ?? "";
            if (caseCShapeDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"案例3形状描述为空"));

                return jr;
            }

            int caseCShapeIdx = shapeLevelList.IndexOf(caseCShapeDes);
            double cShapeRegex = 100 + (caseCShapeIdx - materialShapeIdx) * details.shape_regex * 100;
            rc.cShapeRegex = cShapeRegex;

            /***********************临路描述 */
            //[<临街描述><-58per>]<交通型主干道、混合型主干道、生活型主干道，交通型次干道、生活型次干道、支路>
            List<string> srLevelList = new List<string>();
            // The list is split on '、' only, so the full-width comma leaves 生活型主干道，交通型次干道 as one
            // entry. Reversed, the five entries are 支路, 生活型次干道, that joint entry, 混合型主干道, and
            // 交通型主干道 at index 4.
            string[] srValueList = "交通型主干道、混合型主干道、生活型主干道，交通型次干道、生活型次干道、支路".Split('、');
            for (var i = srValueList.Length - 1; i >= 0; i--)
            {
                srLevelList.Add(srValueList[i]);
            }
            /**************素材 */
            string materialSrDes = material.sr_des ?? "";
            if (materialSrDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"素材临路描述为空"));

                return jr;
            }
            rc.mSrRegex = 100;
            int materialSrIdx = srLevelList.IndexOf(materialSrDes);
            // A description that is only part of the joint entry, such as 生活型主干道 or 交通型次干道 alone,
            // gets that entry's index 2. Contains is true for any substring of the joint entry, so
            // shorter text such as 主干道 also lands at 2.
            if (materialSrIdx == -1 && "生活型主干道，交通型次干道".Contains(materialSrDes))
            {
                materialSrIdx = 2;
            }

            /**************案例1 */
            string caseASrDes = caseA.sr_des ?? "";
            if (caseASrDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"案例1临路描述为空"));

                return jr;
            }
            int caseASrIdx = srLevelList.IndexOf(caseASrDes);
            if (caseASrIdx == -1 && "生活型主干道，交通型次干道".Contains(caseASrDes))
            {
                caseASrIdx = 2;
            }
            // Material 支路 (0) and case 交通型主干道 (4) with sr_regex 0.01 give 100 + 4 * 0.01 * 100 =
            // 104.
            double aSrRegex = 100 + (caseASrIdx - materialSrIdx) * details.sr_regex * 100;
            rc.aSrRegex = aSrRegex;

            /*************案例2 */
            string caseBSrDes = caseB.sr_des ?? "";
            if (caseBSrDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"案例2临路描述为空"));

                return jr;
            }
            int caseBSrIdx = srLevelList.IndexOf(caseBSrDes);
            if (caseBSrIdx == -1 && "生活型主干道，交通型次干道".Contains(caseBSrDes))
            {
                caseBSrIdx = 2;
            }
            double bSrRegex = 100 + (caseBSrIdx - materialSrIdx) * details.sr_regex * 100;
            rc.bSrRegex = bSrRegex;

            /************案例3 */
            string caseCSrDes = caseC.sr_des ?? "";
            if (caseCSrDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"案例3临路描述为空"));

                return jr;
            }
            int caseCSrIdx = srLevelList.IndexOf(caseCSrDes);
            if (caseCSrIdx == -1 && "生活型主干道，交通型次干道".Contains(caseCSrDes))
            {
                caseCSrIdx = 2;
            }
            double cSrRegex = 100 + (caseCSrIdx - materialSrIdx) * details.sr_regex * 100;
            rc.cSrRegex = cSrRegex;

            /***********************临路状况 */
            //[<临路状况描述><-42per>]<四面临路、三面临路、二面临路、一面临路、不临路>
            List<string> srcLevelList = new List<string>();
            // The frontage levels are reversed, so index 0 is 不临路 and index 4 is 四面临路. Each
            // additional side facing a road is one level.
            string[] srcValueList = "四面临路、三面临路、二面临路、一面临路、不临路".Split('、');
            for (var i = srcValueList.Length - 1; i >= 0; i--)
            {
                srcLevelList.Add(srcValueList[i]);
            }
            /**************素材 */
            string materialSrcDes = material.src_des ?? "";
            if (materialSrcDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"素材临路状况描述为空"));

                return jr;
            }
            rc.mSrcRegex = 100;
            int materialSrcIdx = srcLevelList.IndexOf(materialSrcDes);
            /**************案例1 */
            string caseASrcDes = caseA.src_des ?? "";
            if (caseASrcDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"案例1临路状况描述为空"));

                return jr;
            }
            int caseASrcIdx = srcLevelList.IndexOf(caseASrcDes);
            // Material 二面临路 (2) and case 三面临路 (3) with src_regex 0.02 give 100 + 1 * 0.02 * 100 =
            // 102. Unmatched text gives -1, as with shape.
            double aSrcRegex = 100 + (caseASrcIdx - materialSrcIdx) * details.src_regex * 100;
            rc.aSrcRegex = aSrcRegex;

            /******************案例2 */
            string caseBSrcDes = caseB.src_des ?? "";
            if (caseBSrcDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"案例2临路状况描述为空"));

                return jr;
            }
            int caseBSrcIdx = srcLevelList.IndexOf(caseBSrcDes);
            double bSrcRegex = 100 + (caseBSrcIdx - materialSrcIdx) * details.src_regex * 100;
            rc.bSrcRegex = bSrcRegex;

            /*****************案例3 */
            string caseCSrcDes = caseC.src_des ?? "";
            if (caseCSrcDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"案例3临路状况描述为空"));

                return jr;
            }
            int caseCSrcIdx = srcLevelList.IndexOf(caseCSrcDes);
            double cSrcRegex = 100 + (caseCSrcIdx - materialSrcIdx) * details.src_regex * 100;
            rc.cSrcRegex = cSrcRegex;



            /*********综合修正系数**********/

            double totalRegexA = 1;
            // Each case's combined correction is the product of ten factors, each rounded to six
            // places. They are the valuation-over-case price index, the material-over-case year
            // factor, and then 100 divided by the case's road-access, freight-station, highway,
            // industry-cluster, area, shape, road-type and frontage values.
            double totalRegexB = 1;
            double totalRegexC = 1;

            double roundA, roundB, roundC;


            // The price-index ratio moves the case price to the valuation quarter. A valuation
            // index of 105 against a case index of 100 gives 1.05.
            roundA = Math.Round(priceIndex0 / priceIndex1, 6);
            totalRegexA *= roundA;
            roundB = Math.Round(priceIndex0 / priceIndex2, 6);
            totalRegexB *= roundB;
            roundC = Math.Round(priceIndex0 / priceIndex3, 6);
            totalRegexC *= roundC;

            // The year factors are rounded to four places before dividing, so the ratio matches
            // the values stored in rc. For example, 0.4416 / 0.0566 = 7.802120.
            roundA = Math.Round((Math.Round(lastYear0, 4) / Math.Round(lastYear1, 4)), 6);
            totalRegexA *= roundA;
            roundB = Math.Round((Math.Round(lastYear0, 4) / Math.Round(lastYear2, 4)), 6);
            totalRegexB *= roundB;
            roundC = Math.Round((Math.Round(lastYear0, 4) / Math.Round(lastYear3, 4)), 6);
            totalRegexC *= roundC;

            // A case value above 100 means the case scores better than the material on that
            // factor, so its price is scaled down. A value of 104 gives 100 / 104 = 0.961538, and
            // 96 gives 1.041667.
            roundA = Math.Round((100 / A_mRa), 6);
            totalRegexA *= roundA;
            roundB = Math.Round((100 / B_mRa), 6);
            totalRegexB *= roundB;
            roundC = Math.Round((100 / C_mRa), 6);
            totalRegexC *= roundC;

            roundA = Math.Round((100 / a_regesFs), 6);
            totalRegexA *= roundA;
            roundB = Math.Round((100 / b_regesFs), 6);
            totalRegexB *= roundB;
            roundC = Math.Round((100 / c_regesFs), 6);
            totalRegexC *= roundC;

            roundA = Math.Round((100 / a_regesHw), 6);
            totalRegexA *= roundA;
            roundB = Math.Round((100 / b_regesHw), 6);
            totalRegexB *= roundB;
            roundC = Math.Round((100 / c_regesHw), 6);
            totalRegexC *= roundC;

            roundA = Math.Round((100 / aIcdRegex), 6);
            totalRegexA *= roundA;
            roundB = Math.Round((100 / bIcdRegex), 6);
            totalRegexB *= roundB;
            roundC = Math.Round((100 / cIcdRegex), 6);
            totalRegexC *= roundC;

            roundA = Math.Round((100 / aMjRegex), 6);
            totalRegexA *= roundA;
            roundB = Math.Round((100 / bMjRegex), 6);
            totalRegexB *= roundB;
            roundC = Math.Round((100 / cMjRegex), 6);
            totalRegexC *= roundC;

            roundA = Math.Round((100 / aShapeRegex), 6);
            totalRegexA *= roundA;
            roundB = Math.Round((100 / bShapeRegex), 6);
            totalRegexB *= roundB;
            roundC = Math.Round((100 / cShapeRegex), 6);
            totalRegexC *= roundC;

            roundA = Math.Round((100 / aSrRegex), 6);
            totalRegexA *= roundA;
            roundB = Math.Round((100 / bSrRegex), 6);
            totalRegexB *= roundB;
            roundC = Math.Round((100 / cSrRegex), 6);
            totalRegexC *= roundC;

            roundA = Math.Round((100 / aSrcRegex), 6);
            totalRegexA *= roundA;
            roundB = Math.Round((100 / bSrcRegex), 6);
            totalRegexB *= roundB;
            roundC = Math.Round((100 / cSrcRegex), 6);
            totalRegexC *= roundC;



            // The combined corrections are stored unrounded. Only the individual factors were
            // rounded before being multiplied.
            rc.totalRegexA = totalRegexA;
            rc.totalRegexB = totalRegexB;
            rc.totalRegexC = totalRegexC;

            /***********市场法结论计算***********/
            //修正后单价计算
            if (caseA.land_money == null)
            {
                jr = new JsonResult(new ResultMessage<string>($"案例1价格为空"));

                return jr;
            }
            // The adjusted case price is land_money times the combined correction, rounded to two
            // places, so 300 * 1.05 gives 315.00. Each case's land_money is checked just before
            // its own price, so a missing case B price is reported only after case A passes.
            double A_price = Math.Round(caseA.land_money.Value * totalRegexA, 2);
            if (caseB.land_money == null)
            {
                jr = new JsonResult(new ResultMessage<string>($"案例2价格为空"));

                return jr;
            }
            double B_price = Math.Round(caseB.land_money.Value * totalRegexB, 2);
            if (caseC.land_money == null)
            {
                jr = new JsonResult(new ResultMessage<string>($"案例3价格为空"));

                return jr;
            }
            double C_price = Math.Round(caseC.land_money.Value * totalRegexC, 2);

            // bjPrice is the plain mean of the three adjusted prices. Convert.ToInt32 rounds to
            // the nearest whole number with halves to even, so 319.5 becomes 320 and 318.5 becomes
            // 318.
            int bjPrice = Convert.ToInt32((A_price + B_price + C_price) / 3);

            rc.bjPrice = bjPrice;

            // regesJZDXE sums seventeen correction fields from details, and the three nullable
            // ones count as 0 when missing. The sum is used as a fraction in (1 + regesJZDXE)
            // below. rc receives it as a percent string, so 0.035 becomes "3.5".
            double regesJZDXE =
            details.zsra_regex + details.zshighway_regex + details.zsfs_regex + details.zsinfra_regex +
            details.zsnature_regex + details.zsicd_regex + details.zsrr_regex + details.zssr_regex +
            details.zsshape_regex + details.zsmj_regex + details.zsal_regex + details.zsterrain_regex +
            details.zsplan_regex + details.zssrc_regex + details.zsqyyd_regex.GetValueOrDefault() +
            details.zsgkmt_regex.GetValueOrDefault() + details.zsrg_regex.GetValueOrDefault()
            ;
            rc.regesJZDXE = Math.Round(regesJZDXE * 100, 2).ToString();

            // region must be non-empty because it keys the rr_price, guidance_document and
            // cbbj_database lookups below. The coblp lookup compares material.regin directly.
            string region = material.regin ?? "";
            if (region == "") 
            {
                jr = new JsonResult(new ResultMessage<string>($"素材所在区域为空!"));
                return jr;
            }
            var list = await _context.rr_price.ToListAsync();
            // The newest rr_price row for the region, by expirationdate, is taken. At least one
            // such row must exist, because [0] on an empty list throws instead of returning a
            // message.
            var zdItem = list.Where(t => t.region_name == region).OrderByDescending(t => t.expirationdate).ToList()[0];
            int tPrice = zdItem.t_price;

            string infraDes = material.infra_des ?? "";
            // priceMin is the infrastructure sum minus the region's t_price; it is added to
            // zsPrice2 and stored as rc.infraPrice. aPrice keeps the full sum and feeds the cost
            // approach.
            int priceMin = 0;
            int aPrice = 0;
            if (infraDes == "")
            {
                jr = new JsonResult(new ResultMessage<string>($"素材基础设施完善度为空!"));
                return jr;
            }
            // The infrastructure sum depends on the text, and 五通 is tested first. 五通 adds r_price,
            // e_price, s_price, w_price, c_price and l_price. 六通 adds g_price as well. Anything
            // else adds eight prices, with ss_price and sr_price in place of s_price. Six prices
            // summing to 53 with t_price 20 give priceMin 33.
            if (infraDes.Contains("五通"))
            {
                aPrice = zdItem.r_price + zdItem.e_price + zdItem.s_price + zdItem.w_price + zdItem.c_price + zdItem.l_price;
                priceMin = aPrice - tPrice;
            }
            else if (infraDes.Contains("六通"))
            {
                aPrice = zdItem.r_price + zdItem.e_price + zdItem.s_price + zdItem.w_price + zdItem.c_price + zdItem.g_price + zdItem.l_price;
                priceMin = aPrice - tPrice;
            }
            else
            {
                aPrice = zdItem.r_price + zdItem.e_price + zdItem.ss_price + zdItem.sr_price + zdItem.w_price + zdItem.c_price + zdItem.g_price + zdItem.l_price;
                priceMin = aPrice - tPrice;
            }
            rc.infraPrice = priceMin;

            var guidanceList = await _context.guidance_document.ToListAsync();
            // The first guidance_document row for the region, in the order the query returns them,
            // supplies the announcement date. As with rr_price, at least one row must exist.
            var guidance = guidanceList.Where(t => t.region_name == region).ToList()[0];
            var announcementDate = guidance.announcement_date;
            int announcementYear = announcementDate.Year;
            int announcementQuarter = (announcementDate.Month - 1) / 3 + 1;
            // not_found is reset and a separate rate variable is passed, so this lookup leaves
            // lr_rate untouched. Only the returned index is used.
            not_found = -1;
            double announcementLrRate = 0;
            var priceIndexAnnouncement = FindPriceIndex(industry_priceindex, announcementYear, announcementQuarter, ref not_found, ref announcementLrRate);

            // kRegex2 rescales the material's remaining years to 50 years at the same rate. With r
            // = 0.06 and 40 years, the result is 0.90278 / 0.94571 = 0.9546.
            double kRegex2 = (1 - 1 / (Math.Pow((1 + lr_rate), years))) / (1 - 1 / (Math.Pow((1 + lr_rate), 50)));
            rc.k2Regex = kRegex2;
            // kRegex3 is the valuation-quarter index divided by the announcement-quarter index.
            // This moves the coblp price from the announcement date to the valuation date.
            double kRegex3 = (priceIndex0 / priceIndexAnnouncement);
            rc.k3Regex = kRegex3;

            // use_level is known to be set here, because every region branch above returns when it
            // is null. The first 工业 row for the material's region and level supplies the unit
            // price.
            var findItemList = coblps.Where(t => t.region_name == material.regin && t.usetype == "工业" && t.level == material.use_level).ToList();
            if (findItemList.Count==0) 
            {
                jr = new JsonResult(new ResultMessage<string>($"未找到素材对应的工业地价因子!"));
                return jr;
            }
            var findItem = findItemList.First();

            if (findItem.unit_price==null) 
            {
                jr = new JsonResult(new ResultMessage<string>($"素材地价为空!"));
                return jr;
            }
            int epitaxialPrice = findItem.unit_price.GetValueOrDefault();

            // zsPrice2 = unit price * (1 + regesJZDXE) * kRegex2 * kRegex3 + priceMin, rounded to
            // two places. For example, 500 * 1.035 * 0.9546 * 1.02 + 33 = 536.89.
            double zsPrice2 = Math.Round(epitaxialPrice * (1 + regesJZDXE) * 1 * kRegex2 * kRegex3 + priceMin, 2);
            rc.zsPrice2 = zsPrice2;
            // Convert.ToInt32 rounds zsPrice2 to the nearest whole number with halves to even, so
            // 536.89 becomes 537.
            int zsPrice = Convert.ToInt32(zsPrice2);
            rc.zsPrice = zsPrice;

            //开发土地成本计算
            //计算指标合计

            double zb_total = Math.Round(details.gdzb + details.ydzb + details.qtnyzb + details.jzzbzb + details.wlyzb, 10);

            // The five land-type shares must sum to 1, rounded to 10 places so that decimal
            // shares such as 0.6 + 0.1 * 4 count as 1. Any other total stops the run with a message.
            if (zb_total != 1)
            {
                // Only totals other than 1 reach this point. The message says whether the shares
                // add up to more or less than 100%.
                if (zb_total > 1)
                {
                    jr = new JsonResult(new ResultMessage<string>($"成本逼近法中耕地等占比相加大于100%"));

                    return jr;
                }

                jr = new JsonResult(new ResultMessage<string>($"成本逼近法中耕地等占比相加小于100%"));

                return jr;

            }

            // The newest cost row for the region and details.qpdj is used; with none the run stops
            // with a message.
            var dbdata = (await _context.cbbj_database.ToListAsync()).Where(t => t.region_name == region && t.region_level == details.qpdj).OrderByDescending(t => t.expirationdate).ToList().FirstOrDefault();
            // dbdata supplies every price and percentage used in the cost approach below.
            if (dbdata == null)
            {
                jr = new JsonResult(new ResultMessage<string>($"成本逼近法数据未找到!"));
                return jr;
            }

            //开发天通一平
            double klgg_cbj = Convert.ToInt32(dbdata.tdbc_price * (details.gdzb + details.ydzb + details.qtnyzb) + details.jzzbzb * dbdata.zjsjjsydqpzhzdj + dbdata.zjtwlydqpzhzdj * details.wlyzb);
            //开发基础设施配套费
            double kfjs_cbj = Convert.ToInt32((details.gdzb + details.ydzb + details.qtnyzb) / dbdata.rjnyd * dbdata.azbc_price);

            //开发勘察计测费
            int kckc_cb = Convert.ToInt32((details.gdzb + details.ydzb + details.qtnyzb) * dbdata.qmbc_price);
            //开发电视、网络费
            int dswgl = Convert.ToInt32(details.dsfzw);
            //开发开发建设费
            int kfjsf_cbj = Convert.ToInt32((details.gdzb + details.ydzb + details.qtnyzb) * dbdata.kfjs_price);
            //开发工程款
            int kfjf_cbj = Convert.ToInt32((details.gdzb + details.ydzb + details.qtnyzb) * dbdata.gdkk_price);
            //开发耕地占用税
            int kfgd_cbj = Convert.ToInt32((details.gdzb + details.ydzb + details.qtnyzb) * dbdata.gdzy_price);


            // The seven cost items above are each turned into whole numbers by Convert.ToInt32
            // before summing. Apart from the first item and dswgl, they scale only with the
            // combined gdzb, ydzb and qtnyzb share, and kfjs_cbj also divides that share by rjnyd.
            // The sum is divided by 666.6667 and rounded to a whole number, halves to even; a sum
            // of 200000 gives 299.99998, which becomes 300.
            double kf_cbj = Math.Round((klgg_cbj + kfjs_cbj + kckc_cb + dswgl + kfjsf_cbj + kfjf_cbj + kfgd_cbj) / 666.6667, 0);

            //正常取土成本
            int zccg_cbj = aPrice;


            //开发利息 0.0435
            double kLixi1 = aPrice + kf_cbj - zdItem.l_price;
            // The interest base kLixi1 is aPrice plus the development cost, minus l_price. It is
            // charged at 0.0435, and 10 * (1.0435^0.5 - 1), about 0.2152, is added as a fixed
            // amount. A base of 333 gives 14.4855 + 0.2152, which rounds to 14.70.
            double interestRate = 0.0435;
            double halfYearFactor = Math.Pow(1.0435, 0.5);
            double subN = kLixi1 * interestRate + 10 * (halfYearFactor - 1);
            // Interest is rounded to two places before it enters both the tax base and the final
            // amount.
            double kLixi = Math.Round(subN, 2);
            //开发投资利润
            double zcc_cb = (aPrice + kf_cbj) * dbdata.tzlr_percent;
            // Math.Round rounds halves to even by default, so 12.345 could round down. When the
            // printed value has more than two decimals and ends in 5, one unit is added in the
            // last shown place first: 12.345 becomes 12.346, which rounds to 12.35; 27.5 and 12.35
            // stay. This check depends on the culture-dependent ToString output using '.' as the
            // separator.
            if (zcc_cb.ToString().Contains('.') && zcc_cb.ToString().Split('.')[1].Length > 2 && zcc_cb.ToString().Substring(zcc_cb.ToString().Length - 1, 1) == "5")
            {
                zcc_cb += Math.Pow(10.0, -(zcc_cb.ToString().Split('.')[1].Length));
            }
            // The investment profit enters the land value-added tax base and the final amount at
            // two decimals.
            zcc_cb = Math.Round(zcc_cb, 2);

            //开发土地增值税
            double tdzz_cb = (aPrice + kf_cbj + kLixi + zcc_cb) * dbdata.tdzz_percent;
            // tdzz_cb applies tdzz_percent to aPrice + kf_cbj + kLixi + zcc_cb, so it depends on
            // the rounding of the interest and profit above. profitPercent sums six details fields
            // read as percents. A sum of 8 raises the amount by 8%.
            double profitPercent = details.cbjt_regex + details.cbjcss_regex + details.cbhjzl_regex + details.cbghys_regex + details.cbgbtj_regex + details.cbcyjj_regex;

            // kRegex2 gets a new value here: the material's stored year factor over case A's,
            // rounded to four places. It replaces the 50-year ratio used for zsPrice2, and
            // rc.k2Regex keeps that earlier value.
            kRegex2 = Math.Round(rc.mLastYears / rc.aLastYears, 4);
            // The cost price is (development cost + aPrice + interest + investment profit + land
            // value-added tax) * kRegex2 * (1 + profitPercent / 100). Convert.ToInt32 then rounds
            // it with halves to even.
            double amount = (kf_cbj + zccg_cbj + kLixi + zcc_cb + tdzz_cb) * kRegex2 * (1 + profitPercent / 100);
            int cbPrice = Convert.ToInt32(amount);

            rc.cbPrice = cbPrice;

            // rc becomes the ActionResult through the implicit conversion of
            // ActionResult<ResultClass>. Every other exit returns jr.
            return rc;

        }

    }

}
