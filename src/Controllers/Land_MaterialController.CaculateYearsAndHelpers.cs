/*
 * Computes a land-use span in years and provides report helpers for a partial API controller. One
 * POST action finds a material and the newest value date among its projects, then measures the
 * time from that date to the material's out_year. FindPriceIndex and FindIntervalIndex look up a
 * row or a range in lists the caller passes in. MakeListFS and MakeListHW pick a rate table by
 * district name, filter its rows by level and expiration year, and turn the rows' range texts into
 * five numeric bands. ToChineseDateTime and ConvertToRoman format dates and numbers as text, and
 * all database reads go through the shared _context.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Http;
using CreateLandReport.Context;
using CreateLandReport.Models;
using Microsoft.AspNetCore.Cors;
using CreateLandReport.MyClass;
using System.Text.RegularExpressions;

namespace CreateLandReport.Controllers
{
    public partial class Land_MaterialController : ControllerBase
    {
        /// <summary>
        /// Returns the number of years, to two decimals, from the newest value_date among the
        /// material's projects to the material's out_year, wrapped in DataResult. Each failed
        /// lookup returns a ResultMessage with a Chinese error text rather than an HTTP error
        /// status.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<ResultClass>> CaculateYears(int id)
        {
            // FindAsync looks up by primary key, so id is treated as the key of land_material.
            Land_Material land_Material = await _context.land_material.FindAsync(id);
            // A missing material returns here, before any project rows are read.
            if (land_Material == null)
            {
                return new JsonResult(new ResultMessage<string>($"素材未找到!"));
            }
            List<Land_Project> land_Projects = await _context.land_project.ToListAsync();

                // The latest value_date among this material's projects is taken as the start date.
                // Every project row is loaded into memory before filtering.
                Land_Project sorted = land_Projects.Where(t => t.mid == id ).OrderByDescending(t => t.value_date).FirstOrDefault();
                // If no project has mid equal to id, there is no start date to measure from.
                if (sorted == null)
                {
                    return new JsonResult(new ResultMessage<string>($"项目未找到!"));
                }
                // out_year is nullable, and this check must come before the .Value read below,
                // which would throw on null.
                if (land_Material.out_year == null)
                {
                    return new JsonResult(new ResultMessage<string>($"素材土地使用终止日期为空!"));
                }
                DateTime date1 = sorted.value_date;

                    // 指定目标时间
                    DateTime date2 = land_Material.out_year.Value;

                    // 计算两个时间之间的天数差异
                    double differ = (date2 - date1).TotalDays / 365.25;
                    // Dividing the day count by 365.25 averages in leap years: 2020-01-01 to
                    // 2060-01-01 is 14610 days, and 14610 / 365.25 = 40.00. An out_year earlier
                    // than the value date gives a negative span. Math.Round without a mode rounds
                    // exact midpoints to the even digit.
                    differ = Math.Round(differ, 2);
                    // The rounded span goes back as the payload of DataResult<double>, while the
                    // error paths use ResultMessage<string>.
                    var result = new JsonResult(new DataResult<double>(differ));


                    return result;
        }

        /// <summary>
        /// Reports whether a material with this id exists. If the land_material set is null, the
        /// null-conditional gives null, and GetValueOrDefault turns it into false. The query runs
        /// synchronously.
        /// </summary>
        private bool Land_MaterialExists(int id)
        {
            return (_context.land_material?.Any(e => e.id == id)).GetValueOrDefault();
        }



        /// <param name="refIndex">返回的行数</param>
        double FindPriceIndex(List<Industry_Priceindex> priceIndexList, int targetYear, int targetQuarter, ref int refIndex, ref double lr_rate)
        {

            // Returns the price_index for a year and quarter, and also writes that row's position
            // in priceIndexList to refIndex and its lr_rate to lr_rate. Find takes the first row
            // that matches both year and quarter, so a later duplicate of the same pair is never
            // chosen.
            Industry_Priceindex foundPriceIndex = priceIndexList.Find(p => p.year == targetYear && p.quarter == targetQuarter);
            if (foundPriceIndex != null)
            {
               // The position is looked up again by id, so refIndex is the first row carrying that
               // id. With unique ids, this is the matched row itself.
               var i= priceIndexList.FindIndex(t => t.id == foundPriceIndex.id);
                refIndex = i;
                lr_rate = foundPriceIndex.lr_rate;
                return foundPriceIndex.price_index;
                
            }
            else
            {
                // When there is no exact match, the method falls back to the highest year and,
                // within that year, the highest quarter. For example, asking for 2025 Q1 against
                // rows up to 2024 Q3 returns 2024 Q3. First throws InvalidOperationException when
                // the list is empty.
                Industry_Priceindex sorted = priceIndexList.OrderByDescending(p => p.year).ThenByDescending(p => p.quarter).First();
                 var i= priceIndexList.FindIndex(t => t.id == sorted.id);
                refIndex = i;
                lr_rate = sorted.lr_rate;
                return sorted.price_index;
            }
        }
        /// <summary>
        /// Scans the intervals in list order and returns the position of the first one whose
        /// Contains accepts value, so an earlier interval wins if intervals overlap. For the lists
        /// built by MakeListFS and MakeListHW, position 0 is the band of the fifth row in ascending
        /// rate order.
        /// </summary>
        int FindIntervalIndex(List<DoubleInterval> intervals, double value)
        {
            for (int i = 0; i < intervals.Count; i++)
            {
                if (intervals[i].Contains(value))
                {
                    return i;
                }
            }

            return -1; // 未找到区间
        }
        /// <summary>
        /// Formats a date in Chinese characters, taking the year digit by digit and the month and
        /// day from lookup tables. For example, 2023-11-05 becomes 二〇二三年十一月五日.
        /// </summary>
        string ToChineseDateTime(DateTime dateTime)
        {
            // Maps a digit 0 to 9 to its character by index; it is used only for the year.
            string[] chineseNumbers = { "〇", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
            string[] chineseMonths = { "", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十", "十一", "十二" };
            string[] chineseDays = { "O", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十", "十一", "十二","十三","十四","十五","十六",
             "十七","十八","十九","二十","二十一","二十二","二十三","二十四","二十五","二十六","二十七","二十八","二十九","三十","三十一"};
            string year = "";
            string month = "";
            string day = "";

            // The year is spelled one digit at a time rather than as a quantity, so 2010 gives
            // 二〇一〇. Every character of Year.ToString() is a digit, because DateTime years run from
            // 1 to 9999, so int.Parse below always succeeds.
            string dateString = dateTime.Year.ToString();
            foreach (char c in dateString)
            {
                int digit = int.Parse(c.ToString());
                year += chineseNumbers[digit];
            }
            year += "年";

            int chineseMonth = dateTime.Month;
            // October and later months are built here instead of read from chineseMonths. For 11,
            // 11 % 10 = 1 gives 十 + 一 = 十一, and 12 gives 十二. Months 1 to 9 index the table
            // directly, and its index 0 is never reached because Month starts at 1.
            if (chineseMonth == 10)
            {
                month = "十";

            }
            else if (chineseMonth > 10)
            {
                month = "十" + chineseMonths[chineseMonth % 10];
            }
            else
            {
                month = chineseMonths[chineseMonth];
            }
            month += "月";
            int chineseDay = dateTime.Day;
            // Days index chineseDays directly, so 25 gives 二十五. Index 0 is never reached because
            // Day starts at 1.
            if (chineseDay <= 31)
            {
                day = chineseDays[chineseDay];
            }
            day += "日";
            return year + month + day;
        }
        /// <summary>
        /// Converts a number from 1 to 3999 to Roman numerals greedily. It walks the value table
        /// from largest to smallest, subtracts each value as often as it fits, and appends that
        /// symbol each time. For 1994, M leaves 994, CM leaves 94, XC leaves 4, and IV leaves 0,
        /// giving MCMXCIV.
        /// </summary>
        string ConvertToRoman(int number)
        {
            if (number < 1 || number > 3999)
                throw new ArgumentOutOfRangeException(nameof(number), "Number must be between 1 and 3999");

            // The two arrays are parallel and must keep the same length and order. The subtractive
            // pairs such as CM and IV sit between their neighbours, so 4 comes out as IV and 900
            // as CM.
            string[] romanNumerals = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
            int[] arabicNumbers = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };

            System.Text.StringBuilder result = new System.Text.StringBuilder();
            int remainder = number;

            for (int i = 0; i < romanNumerals.Length; i++)
            {
                while (remainder >= arabicNumbers[i])
                {
                    remainder -= arabicNumbers[i];
                    result.Append(romanNumerals[i]);
                }
            }

            return result.ToString();
        }
        /// <summary>
        /// Builds five value bands for a district, land-use level and expiration year from the
        /// fs_desa texts of rate-table rows. 吴中区 reads wz_ccoblp, 相城区 reads xc_ccoblp, and any
        /// other name, including null, reads gs_ccoblp. Rows are sorted by fs_ratea ascending, and
        /// each text is parsed into a min/max pair. The first five pairs are returned in reverse
        /// order.
        /// </summary>
        List<DoubleInterval> MakeListFS(int level, string rName, int year)
        {
            List<DoubleInterval> list = new List<DoubleInterval>();
            string pattern = @"[^0-9]";
            // Each call reads all three tables in full before the switch picks which one to
            // filter.
            List<Gs_Ccoblp> gsca = _context.gs_ccoblp.ToList();
            List<Wz_Ccoblp> wzcas = _context.wz_ccoblp.ToList();
            List<Xc_Ccoblp> xcca = _context.xc_ccoblp.ToList();
            switch (rName)
            {
                case "吴中区":
                    // The filter is exact: use_levela must equal level, and expirationdate must
                    // equal year. Sorting by ascending fs_ratea decides which parsed band ends up
                    // at which position in the result.
                    List<Wz_Ccoblp> wzList = wzcas.Where(t => t.use_levela == level && t.expirationdate == year).OrderBy(t => t.fs_ratea).ToList();
                    List<MaxAndMin> maxAndMinList = new List<MaxAndMin>();
                    foreach (Wz_Ccoblp wzc in wzList)
                    {
                        MaxAndMin maxAndMin = new MaxAndMin();
                        // Splitting on the character 'S' and dropping empty pieces leaves one or
                        // two bound texts. For example, "100<S≤500" leaves "100<" and "≤500",
                        // while "S≤500" leaves only "≤500".
                        string[] stringArray = wzc.fs_desa.Split('S');
                        var pieces = new List<string>();

                        foreach (var item in stringArray)
                        {
                            if (item.Length != 0)
                            {
                                pieces.Add(item);
                            }
                        }

                        // With two or more pieces, the first is read as the lower bound and the
                        // second as the upper bound; any further piece is ignored.
                        if (pieces.Count > 1)
                        {
                            string input = Regex.Replace(pieces[0], pattern, "");
                            maxAndMin.min = Convert.ToDouble(input);
                            maxAndMin.min = maxAndMin.min / 1000;
                            input = Regex.Replace(pieces[1], pattern, "");
                            maxAndMin.max = Convert.ToDouble(input);
                            maxAndMin.max = maxAndMin.max / 1000;
                        }
                        else
                        {
                            // pieces[0] throws when fs_desa holds only 'S' characters or is
                            // empty, because nothing survives the empty-piece filter.
                            if (pieces[0].Contains("≤"))
                            {
                                // A single piece containing ≤ is read as an upper bound only, so
                                // the band starts at 0. For example, "≤500" gives a band from 0 to
                                // 0.5.
                                maxAndMin.min = 0;
                                string input = Regex.Replace(pieces[0], pattern, "");
                                maxAndMin.max = Convert.ToDouble(input);
                                maxAndMin.max = maxAndMin.max / 1000;
                            }
                            else
                            {
                                // Any other single piece is read as a lower bound, and
                                // double.MaxValue leaves the band open above. For example, ">2000"
                                // gives a band from 2 to double.MaxValue.
                                string input = Regex.Replace(pieces[0], pattern, "");
                                maxAndMin.min = Convert.ToDouble(input);
                                maxAndMin.min = maxAndMin.min / 1000;
                                maxAndMin.max = double.MaxValue;
                            }
                        }
                        maxAndMinList.Add(maxAndMin);
                    }
                    // Only the first five parsed rows are used, and they are reversed, so position
                    // 0 holds the fifth-lowest fs_ratea and position 4 the lowest. Fewer than five
                    // matching rows makes the indexing throw ArgumentOutOfRangeException, and rows
                    // after the fifth are ignored.
                    list = new List<DoubleInterval>
                        {
                            new DoubleInterval { Start = maxAndMinList[4].min, End = maxAndMinList[4].max },
                            new DoubleInterval { Start = maxAndMinList[3].min, End = maxAndMinList[3].max },
                            new DoubleInterval { Start = maxAndMinList[2].min, End = maxAndMinList[2].max },
                            new DoubleInterval { Start = maxAndMinList[1].min, End = maxAndMinList[1].max },
                            new DoubleInterval { Start = maxAndMinList[0].min, End = maxAndMinList[0].max }
                        };
                    break;
                case "相城区":
                    // Uses the same filter, sort and parsing as the 吴中区 branch, applied to
                    // xc_ccoblp rows. A change to the parsing rules must be repeated in every
                    // branch here and in MakeListHW.
                    List<Xc_Ccoblp> xcList = xcca.Where(t => t.use_levela == level && t.expirationdate == year).OrderBy(t => t.fs_ratea).ToList();
                    List<MaxAndMin> maxAndMinList1 = new List<MaxAndMin>();
                    foreach (Xc_Ccoblp xc in xcList)
                    {
                        MaxAndMin maxAndMin = new MaxAndMin();
                        string[] stringArray = xc.fs_desa.Split('S');
                        var pieces = new List<string>();
                        foreach (var item in stringArray)
                        {
                            if (item.Length != 0)
                            {
                                pieces.Add(item);
                            }
                        }

                        if (pieces.Count > 1)
                        {
                            string input = Regex.Replace(pieces[0], pattern, "");
                            maxAndMin.min = Convert.ToDouble(input);
                            maxAndMin.min = maxAndMin.min / 1000;
                            input = Regex.Replace(pieces[1], pattern, "");
                            maxAndMin.max = Convert.ToDouble(input);
                            maxAndMin.max = maxAndMin.max / 1000;
                        }
                        else
                        {
                            if (pieces[0].Contains("≤"))
                            {
                                maxAndMin.min = 0;
                                string input = Regex.Replace(pieces[0], pattern, "");
                                maxAndMin.max = Convert.ToDouble(input);
                                maxAndMin.max = maxAndMin.max / 1000;
                            }
                            else
                            {
                                string input = Regex.Replace(pieces[0], pattern, "");
                                maxAndMin.min = Convert.ToDouble(input);
                                maxAndMin.min = maxAndMin.min / 1000;
                                maxAndMin.max = double.MaxValue;
                            }
                        }
                        maxAndMinList1.Add(maxAndMin);
                    }
                    list = new List<DoubleInterval>
                        {
                            new DoubleInterval { Start = maxAndMinList1[4].min, End = maxAndMinList1[4].max },
                            new DoubleInterval { Start = maxAndMinList1[3].min, End = maxAndMinList1[3].max },
                            new DoubleInterval { Start = maxAndMinList1[2].min, End = maxAndMinList1[2].max },
                            new DoubleInterval { Start = maxAndMinList1[1].min, End = maxAndMinList1[1].max },
                            new DoubleInterval { Start = maxAndMinList1[0].min, End = maxAndMinList1[0].max }
                        };
                    break;
                default:
                    // The default branch covers every other district name and reads gs_ccoblp with
                    // the same filter, sort, parsing and five-band reversal.
                    List<Gs_Ccoblp> dgList = gsca.Where(t => t.use_levela == level && t.expirationdate == year).OrderBy(t => t.fs_ratea).ToList();
                    List<MaxAndMin> maxAndMinList2 = new List<MaxAndMin>();
                    foreach (Gs_Ccoblp gs in dgList)
                    {
                        MaxAndMin maxAndMin = new MaxAndMin();
                        string[] stringArray = gs.fs_desa.Split('S');
                        var pieces = new List<string>();
                        foreach (var item in stringArray)
                        {
                            if (item.Length != 0)
                            {
                                pieces.Add(item);
                            }
                        }

                        if (pieces.Count > 1)
                        {
                            string input = Regex.Replace(pieces[0], pattern, "");
                            maxAndMin.min = Convert.ToDouble(input);
                            maxAndMin.min = maxAndMin.min / 1000;
                            input = Regex.Replace(pieces[1], pattern, "");
                            maxAndMin.max = Convert.ToDouble(input);
                            maxAndMin.max = maxAndMin.max / 1000;

                        }
                        else
                        {
                            if (pieces[0].Contains("≤"))
                            {
                                maxAndMin.min = 0;
                                string input = Regex.Replace(pieces[0], pattern, "");
                                maxAndMin.max = Convert.ToDouble(input);
                                maxAndMin.max = maxAndMin.max / 1000;
                            }
                            else
                            {
                                string input = Regex.Replace(pieces[0], pattern, "");
                                maxAndMin.min = Convert.ToDouble(input);
                                maxAndMin.min = maxAndMin.min / 1000;
                                maxAndMin.max = double.MaxValue;
                            }
                        }
                        maxAndMinList2.Add(maxAndMin);
                    }
                    list = new List<DoubleInterval>
                        {
                            new DoubleInterval { Start = maxAndMinList2[4].min, End = maxAndMinList2[4].max },
                            new DoubleInterval { Start = maxAndMinList2[3].min, End = maxAndMinList2[3].max },
                            new DoubleInterval { Start = maxAndMinList2[2].min, End = maxAndMinList2[2].max },
                            new DoubleInterval { Start = maxAndMinList2[1].min, End = maxAndMinList2[1].max },
                            new DoubleInterval { Start = maxAndMinList2[0].min, End = maxAndMinList2[0].max }
                        };
                    break;
            }
            return list;
        }

        /// <summary>
        /// Builds the same bands as MakeListFS but from the highway_desa texts, sorted by
        /// highway_ratea. Bounds are parsed the same way: digits only, divided by 1000. A lone ≤
        /// piece is an upper bound from 0, and any other lone piece is a lower bound up to
        /// double.MaxValue.
        /// </summary>
        List<DoubleInterval> MakeListHW(int level, string rName, int year)
        {
            List<DoubleInterval> list = new List<DoubleInterval>();
            string pattern = @"[^0-9]";
            List<Gs_Ccoblp> gsca = _context.gs_ccoblp.ToList();
            List<Wz_Ccoblp> wzcas = _context.wz_ccoblp.ToList();
            List<Xc_Ccoblp> xcca = _context.xc_ccoblp.ToList();
            switch (rName)
            {
                case "吴中区":
                    // Here the band positions are set by highway_ratea rather than fs_ratea, so
                    // the same row can sit at a different position than in MakeListFS.
                    List<Wz_Ccoblp> wzList = wzcas.Where(t => t.use_levela == level && t.expirationdate == year).OrderBy(t => t.highway_ratea).ToList();
                    List<MaxAndMin> maxAndMinList = new List<MaxAndMin>();
                    foreach (Wz_Ccoblp wzc in wzList)
                    {
                        MaxAndMin maxAndMin = new MaxAndMin();
                        // Splitting on 'S' and dropping empty pieces gives one or two bound texts,
                        // just as for fs_desa.
                        string[] stringArray = wzc.highway_desa.Split('S');
                        var pieces = new List<string>();

                        foreach (var item in stringArray)
                        {
                            if (item.Length != 0)
                            {
                                pieces.Add(item);
                            }
                        }

                        if (pieces.Count > 1)
                        {
                            string input = Regex.Replace(pieces[0], pattern, "");
                            maxAndMin.min = Convert.ToDouble(input);
                            maxAndMin.min = maxAndMin.min / 1000;
                            input = Regex.Replace(pieces[1], pattern, "");
                            maxAndMin.max = Convert.ToDouble(input);
                            maxAndMin.max = maxAndMin.max / 1000;
                        }
                        else
                        {
                            if (pieces[0].Contains("≤"))
                            {
                                maxAndMin.min = 0;
                                string input = Regex.Replace(pieces[0], pattern, "");
                                maxAndMin.max = Convert.ToDouble(input);
                                maxAndMin.max = maxAndMin.max / 1000;
                            }
                            else
                            {
                                string input = Regex.Replace(pieces[0], pattern, "");
                                maxAndMin.min = Convert.ToDouble(input);
                                maxAndMin.min = maxAndMin.min / 1000;
                                maxAndMin.max = double.MaxValue;
                            }
                        }
                        maxAndMinList.Add(maxAndMin);
                    }
                    // As in MakeListFS, at least five matching rows are required, and position 0
                    // gets the fifth-lowest highway_ratea.
                    list = new List<DoubleInterval>
                        {
                            new DoubleInterval { Start = maxAndMinList[4].min, End = maxAndMinList[4].max },
                            new DoubleInterval { Start = maxAndMinList[3].min, End = maxAndMinList[3].max },
                            new DoubleInterval { Start = maxAndMinList[2].min, End = maxAndMinList[2].max },
                            new DoubleInterval { Start = maxAndMinList[1].min, End = maxAndMinList[1].max },
                            new DoubleInterval { Start = maxAndMinList[0].min, End = maxAndMinList[0].max }
                        };
                    break;
                case "相城区":
                    // The 相城区 branch reads xc_ccoblp using the highway columns for both the sort
                    // and the parsing.
                    List<Xc_Ccoblp> xcList = xcca.Where(t => t.use_levela == level && t.expirationdate == year).OrderBy(t => t.highway_ratea).ToList();
                    List<MaxAndMin> maxAndMinList1 = new List<MaxAndMin>();
                    foreach (Xc_Ccoblp xc in xcList)
                    {
                        MaxAndMin maxAndMin = new MaxAndMin();
                        string[] stringArray = xc.highway_desa.Split('S');
                        var pieces = new List<string>();
                        foreach (var item in stringArray)
                        {
                            if (item.Length != 0)
                            {
                                pieces.Add(item);
                            }
                        }

                        if (pieces.Count > 1)
                        {
                            string input = Regex.Replace(pieces[0], pattern, "");
                            maxAndMin.min = Convert.ToDouble(input);
                            maxAndMin.min = maxAndMin.min / 1000;
                            input = Regex.Replace(pieces[1], pattern, "");
                            maxAndMin.max = Convert.ToDouble(input);
                            maxAndMin.max = maxAndMin.max / 1000;
                        }
                        else
                        {
                            if (pieces[0].Contains("≤"))
                            {
                                maxAndMin.min = 0;
                                string input = Regex.Replace(pieces[0], pattern, "");
                                maxAndMin.max = Convert.ToDouble(input);
                                maxAndMin.max = maxAndMin.max / 1000;
                            }
                            else
                            {
                                string input = Regex.Replace(pieces[0], pattern, "");
                                maxAndMin.min = Convert.ToDouble(input);
                                maxAndMin.min = maxAndMin.min / 1000;
                                maxAndMin.max = double.MaxValue;
                            }
                        }
                        maxAndMinList1.Add(maxAndMin);
                    }
                    list = new List<DoubleInterval>
                        {
                            new DoubleInterval { Start = maxAndMinList1[4].min, End = maxAndMinList1[4].max },
                            new DoubleInterval { Start = maxAndMinList1[3].min, End = maxAndMinList1[3].max },
                            new DoubleInterval { Start = maxAndMinList1[2].min, End = maxAndMinList1[2].max },
                            new DoubleInterval { Start = maxAndMinList1[1].min, End = maxAndMinList1[1].max },
                            new DoubleInterval { Start = maxAndMinList1[0].min, End = maxAndMinList1[0].max }
                        };
                    break;
                default:
                    // The default branch covers all other district names and reads gs_ccoblp using
                    // the highway columns.
                    List<Gs_Ccoblp> dgList = gsca.Where(t => t.use_levela == level && t.expirationdate == year).OrderBy(t => t.highway_ratea).ToList();
                    List<MaxAndMin> maxAndMinList2 = new List<MaxAndMin>();
                    foreach (Gs_Ccoblp gs in dgList)
                    {
                        MaxAndMin maxAndMin = new MaxAndMin();
                        string[] stringArray = gs.highway_desa.Split('S');
                        var pieces = new List<string>();
                        foreach (var item in stringArray)
                        {
                            if (item.Length != 0)
                            {
                                pieces.Add(item);
                            }
                        }

                        if (pieces.Count > 1)
                        {
                            string input = Regex.Replace(pieces[0], pattern, "");
                            maxAndMin.min = Convert.ToDouble(input);
                            maxAndMin.min = maxAndMin.min / 1000;
                            input = Regex.Replace(pieces[1], pattern, "");
                            maxAndMin.max = Convert.ToDouble(input);
                            maxAndMin.max = maxAndMin.max / 1000;

                        }
                        else
                        {
                            if (pieces[0].Contains("≤"))
                            {
                                maxAndMin.min = 0;
                                string input = Regex.Replace(pieces[0], pattern, "");
                                maxAndMin.max = Convert.ToDouble(input);
                                maxAndMin.max = maxAndMin.max / 1000;
                            }
                            else
                            {
                                string input = Regex.Replace(pieces[0], pattern, "");
                                maxAndMin.min = Convert.ToDouble(input);
                                maxAndMin.min = maxAndMin.min / 1000;
                                maxAndMin.max = double.MaxValue;
                            }
                        }
                        maxAndMinList2.Add(maxAndMin);
                    }
                    list = new List<DoubleInterval>
                        {
                            new DoubleInterval { Start = maxAndMinList2[4].min, End = maxAndMinList2[4].max },
                            new DoubleInterval { Start = maxAndMinList2[3].min, End = maxAndMinList2[3].max },
                            new DoubleInterval { Start = maxAndMinList2[2].min, End = maxAndMinList2[2].max },
                            new DoubleInterval { Start = maxAndMinList2[1].min, End = maxAndMinList2[1].max },
                            new DoubleInterval { Start = maxAndMinList2[0].min, End = maxAndMinList2[0].max }
                        };
                    break;
            }
            return list;
        }



    }
}
