/*
 * Turns the five lowest-rate band rows for a land-use level and year into numeric intervals, and
 * declares the request shapes that carry per-street factor values and a result. MakeListPort
 * chooses the xc_ccoblp or the gs_ccoblp table by whether rName equals one fixed district name. It
 * parses each row's port_desa text into a min and a max, and returns the bounds with the highest
 * rate first. ItemDetails groups the factor values, and Item pairs them with a street name and a
 * ResultClass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using CreateLandReport.Context;
using CreateLandReport.Models;
using System.Text.RegularExpressions;
using CreateLandReport.MyClass;

namespace CreateLandReport.Controllers
{
    public partial class Land_MaterialController : ControllerBase
    {
        /// <summary>
        /// Precondition: at least five rows in the chosen table must match level and year, because
        /// the result reads indices 0 to 4 directly; with fewer, the list indexer throws
        /// ArgumentOutOfRangeException. Rows past the fifth are parsed but not returned.
        /// </summary>
        private List<DoubleInterval> MakeListPort(int level,string rName,int year)
        {
            List<DoubleInterval> listPortInterval = new List<DoubleInterval>();

            // Removes every character that is not a digit 0 to 9, including decimal points and
            // minus signs, so the text 1.5 becomes 15 before the division.
            string pattern = @"[^0-9]";

            // Both tables are loaded into memory in full on every call, and only then filtered by
            // level and year in LINQ to Objects.
            var gs_ccoblp = _context.gs_ccoblp.ToList();
            var xc_ccoblp = _context.xc_ccoblp.ToList();

            if (rName == ("相城区"))
            {
                // 从相城区取出listPort
                var xc_useLevelPortElem = xc_ccoblp.Where(t => t.use_levela == level && t.expirationdate == year).OrderBy(t => t.port_ratea).ToList();
                List<MaxAndMin> xc_listMaxAndMin = new List<MaxAndMin>();
                foreach (var t in xc_useLevelPortElem)
                {
                    MaxAndMin maxAndMin = new MaxAndMin();

                    string[] words = t.port_desa.Split('S');

                    // Empty pieces are dropped so that leading or doubled S separators do not
                    // count; for example, the text S100S500 yields the pieces 100 and 500.
                    List<string> pieces = new List<string>();
                    foreach (var item in words)
                    {
                        if (item.Length != 0)
                            pieces.Add(item);
                    }

                    // Two or more pieces give a range from the first two only: the digits 100 and
                    // 500 become min 0.1 and max 0.5 after the division by 1000, and any further
                    // pieces are ignored.
                    if (pieces.Count > 1)
                    {
                        string str1 = Regex.Replace(pieces[0], pattern, "");
                        maxAndMin.min = Convert.ToDouble(str1) / 1000;
                        str1 = Regex.Replace(pieces[1], pattern, "");
                        maxAndMin.max = Convert.ToDouble(str1) / 1000;
                    }
                    else if (pieces[0].Contains("≤"))
                    {
                        // A single piece marked with ≤ is an upper bound only, so the band starts
                        // at 0: the digits 2000 give the range 0 to 2.
                        maxAndMin.min = 0;
                        string str1 = Regex.Replace(pieces[0], pattern, "");
                        maxAndMin.max = Convert.ToDouble(str1) / 1000;
                    }
                    else
                    {
                        // Any other single piece is a lower bound only, and double.MaxValue is
                        // used as its upper limit, so Contains accepts every larger finite value.
                        string strMin = Regex.Replace(pieces[0], pattern, "");
                        maxAndMin.min = Convert.ToDouble(strMin) / 1000;
                        maxAndMin.max = double.MaxValue;
                    }
                    xc_listMaxAndMin.Add(maxAndMin);
                }
                // The list is sorted by ascending port_ratea, so reading indices 4 down to 0 puts
                // the highest-rate band of the five first and the lowest last.
                listPortInterval = new List<DoubleInterval>()
                {
                    new DoubleInterval { Start = xc_listMaxAndMin[4].min, End = xc_listMaxAndMin[4].max },
                    new DoubleInterval { Start = xc_listMaxAndMin[3].min, End = xc_listMaxAndMin[3].max },
                    new DoubleInterval { Start = xc_listMaxAndMin[2].min, End = xc_listMaxAndMin[2].max },
                    new DoubleInterval { Start = xc_listMaxAndMin[1].min, End = xc_listMaxAndMin[1].max },
                    new DoubleInterval { Start = xc_listMaxAndMin[0].min, End = xc_listMaxAndMin[0].max }
                };
            }
            else
            {
                // 从其他区取出listPort
                var gs_useLevelPortElem = gs_ccoblp.Where(t => t.use_levela == level && t.expirationdate == year).OrderBy(t => t.port_ratea).ToList();
                List<MaxAndMin> gs_listMaxAndMin = new List<MaxAndMin>();
                // This loop parses the same way as the other branch, so a change to the parsing
                // rules must be made in both loops to keep the two tables consistent.
                foreach (var t in gs_useLevelPortElem)
                {
                    MaxAndMin maxAndMin = new MaxAndMin();

                    string[] words = t.port_desa.Split('S');

                    List<string> pieces = new List<string>();
                    foreach (var item in words)
                    {
                        if (item.Length != 0)
                            pieces.Add(item);
                    }

                    if (pieces.Count > 1)
                    {
                        string str1 = Regex.Replace(pieces[0], pattern, "");
                        maxAndMin.min = Convert.ToDouble(str1) / 1000;
                        str1 = Regex.Replace(pieces[1], pattern, "");
                        maxAndMin.max = Convert.ToDouble(str1) / 1000;
                    }
                    else if (pieces[0].Contains("≤"))
                    {
                        maxAndMin.min = 0;
                        string str1 = Regex.Replace(pieces[0], pattern, "");
                        maxAndMin.max = Convert.ToDouble(str1) / 1000;
                    }
                    else
                    {
                        string strMin = Regex.Replace(pieces[0], pattern, "");
                        maxAndMin.min = Convert.ToDouble(strMin) / 1000;
                        maxAndMin.max = double.MaxValue;
                    }
                    gs_listMaxAndMin.Add(maxAndMin);
                }
                // The same reversal applies here: index 0 of the result comes from the
                // fifth-lowest port_ratea row.
                listPortInterval = new List<DoubleInterval>()
                {
                    new DoubleInterval { Start = gs_listMaxAndMin[4].min, End = gs_listMaxAndMin[4].max },
                    new DoubleInterval { Start = gs_listMaxAndMin[3].min, End = gs_listMaxAndMin[3].max },
                    new DoubleInterval { Start = gs_listMaxAndMin[2].min, End = gs_listMaxAndMin[2].max },
                    new DoubleInterval { Start = gs_listMaxAndMin[1].min, End = gs_listMaxAndMin[1].max },
                    new DoubleInterval { Start = gs_listMaxAndMin[0].min, End = gs_listMaxAndMin[0].max }
                };
            }

            return listPortInterval;
        }

        /// <summary>
        /// Holds the numeric factor values for one street. The nullable properties zsrg_regex,
        /// zsqyyd_regex, zsgkmt_regex and dsfzw stay null when they are not supplied, while the
        /// plain double properties become 0.
        /// </summary>
        [BindProperties]
        public class ItemDetails
        {
            public int mid { get; set; }
            public int aid { get; set; }
            public int bid { get; set; }
            public int cid { get; set; }
            public int pid { get; set; }
            public double ra_regex { get; set; }
            public double fs_regex { get; set; }
            public double highway_regex { get; set; }
            public double icd_regex { get; set; }
            public double mj_regex { get; set; }
            public double shape_regex { get; set; }
            public double sr_regex { get; set; }
            public double src_regex { get; set; }
            public double zsra_regex { get; set; }
            public double zshighway_regex { get; set; }
            public double zsfs_regex { get; set; }
            public double zsinfra_regex { get; set; }
            public double zsnature_regex { get; set; }
            public double zsicd_regex { get; set; }
            public double zsrr_regex { get; set; }
            public double zssr_regex { get; set; }
            public double zsshape_regex { get; set; }
            public double zsmj_regex { get; set; }
            public double zsal_regex { get; set; }
            public double zsterrain_regex { get; set; }
            public double zssrc_regex { get; set; }
            public double zsplan_regex { get; set; }
            public double? zsrg_regex { get; set; }
            public double? zsqyyd_regex { get; set; }
            public double? zsgkmt_regex { get; set; }
            public string qpdj { get; set; }
            // 表D.1.2
            public double cbjt_regex { get; set; }
            public double cbjcss_regex { get; set; }
            public double cbhjzl_regex { get; set; }
            public double cbghys_regex { get; set; }
            public double cbgbtj_regex { get; set; }
            public double cbcyjj_regex { get; set; }
            // 绿色发展指标
            public double gdzb { get; set; }
            public double ydzb { get; set; }
            public double qtnyzb { get; set; }
            public double jzzbzb { get; set; }
            public double wlyzb { get; set; }
            // 特定函数因子指数
            public double tdhyl { get; set; }
            // 到商服中心距离
            public double? dsfzw { get; set; }

        }
        /// <summary>
        /// Bundles one street name with its factor values and a ResultClass; either reference
        /// property is null when it is absent from the bound input.
        /// </summary>
        [BindProperties]
        public class Item
        {
            public string streetName { get; set; }
            public ItemDetails itemDetails { get; set; }
            public ResultClass resultClass { get; set; }
        }
    }
}
