/*
 * Decides whether the shop in CommonHelper.ShpNo takes part in each of five campaigns, returning 1
 * or 0 from today's date and a joined run of shop codes. Later exclusion windows can reset the
 * flag to 0. Two discount routines change a sale's DataTable in place for one shop each, in two
 * passes: they sum column 5 over qualifying rows, then write one rate into column 4 of those rows.
 * Count reads one scalar from the POS database.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;

namespace PosClient
{
    public partial class Activity
    {
        #region 活动109
        /// <summary>
        /// Returns 1 only when today falls in the campaign month, the shop is listed, and no
        /// exclusion window for that shop covers today; every other path returns 0.
        /// </summary>
        public static int huodong109()
        {
            string _Shopall = "";
            int takesPart = 0;
            // Both bounds compare DateTime.Now.Date against midnight dates, so the first and last
            // days are inclusive; outside the window ShpNo is never read.
            if (DateTime.Parse("2018-02-01") <= DateTime.Now.Date)
            {
                if (DateTime.Now.Date <= DateTime.Parse("2018-02-28"))
                {
                    // Codes are joined with no separator, and the literal is split across two
                    // lines mid-code, which the concatenation rejoins. Membership below is
                    // therefore a substring search over the whole run, not a comparison against
                    // individual codes.
                    _Shopall = "BF-286001BF-242001BF-303001BF-110001BF-368001BF-283001BF-240001BF-370001BF-362001BF-275001BF-383001BF-392001BF-" +
                    "295001BF-281001BF-351001BF-309001BF-310001BF-359001BF-344001BF-364001BF-323001BF-387001BF-316001BF-317001";
                    // ShpNo is upper-cased before the search, so a shop stored as bf-286001 still
                    // matches the upper-case run.
                    if (_Shopall.Contains(CommonHelper.ShpNo.ToUpper()))
                    {
                        // Set before the exclusion checks so that any of them can override it;
                        // reordering would let an exclusion be overwritten.
                        takesPart = 1;

                        // Exclusion window: the named shop sits out these days though the month is
                        // active. Each test uses & rather than &&, so all three operands are
                        // evaluated, but none has side effects. Example: BF-286001 gets 0 inside
                        // this window and 1 on the month's other days.
                        if (DateTime.Parse("2018-02-02") <= DateTime.Now.Date & DateTime.Now.Date <= DateTime.Parse("2018-02-04") & CommonHelper.ShpNo.ToUpper().Contains("BF-286001"))
                        {
                            takesPart = 0;
                        }
                        // BF-281001 and BF-351001 share one exclusion window, so on those days
                        // both return 0 while other listed shops return 1.
                        if (DateTime.Parse("2018-02-01") <= DateTime.Now.Date & DateTime.Now.Date <= DateTime.Parse("2018-02-15") & CommonHelper.ShpNo.ToUpper().Contains("BF-281001"))
                        {
                            takesPart = 0;
                        }
                        if (DateTime.Parse("2018-02-01") <= DateTime.Now.Date & DateTime.Now.Date <= DateTime.Parse("2018-02-15") & CommonHelper.ShpNo.ToUpper().Contains("BF-351001"))
                        {
                            takesPart = 0;
                        }
                        if (DateTime.Parse("2018-02-02") <= DateTime.Now.Date & DateTime.Now.Date <= DateTime.Parse("2018-02-04") & CommonHelper.ShpNo.ToUpper().Contains("BF-309001"))
                        {
                            takesPart = 0;
                        }
                    }
                }
            }
            return takesPart;
        }
        #endregion

        #region 活动110
        /// <summary>
        /// Same flow as huodong109 with this month's window and code run; four listed shops are
        /// paused for stretches inside it, each by its own window.
        /// </summary>
        public static int huodong110()
        {
            string _Shopall = "";
            int takesPart = 0;
            if (DateTime.Parse("2018-03-01") <= DateTime.Now.Date)
            {
                if (DateTime.Now.Date <= DateTime.Parse("2018-03-31"))
                {
                    _Shopall = "BF-286001BF-242001BF-303001BF-110001BF-368001BF-283001BF-240001BF-370001BF-362001BF-316001BF-275001BF-" +
                    "383001BF-392001BF-295001BF-281001BF-351001BF-309001BF-310001BF-359001BF-344001BF-364001BF-323001BF-387001BF-317001";
                    if (_Shopall.Contains(CommonHelper.ShpNo.ToUpper()))
                    {
                        takesPart = 1;

                        if (DateTime.Parse("2018-03-02") <= DateTime.Now.Date & DateTime.Now.Date <= DateTime.Parse("2018-03-11") & CommonHelper.ShpNo.ToUpper().Contains("BF-368001"))
                        {
                            takesPart = 0;
                        }
                        // BF-370001 has the longest pause here, so it returns 1 only on the few
                        // days of the month outside this range.
                        if (DateTime.Parse("2018-03-07") <= DateTime.Now.Date & DateTime.Now.Date <= DateTime.Parse("2018-03-26") & CommonHelper.ShpNo.ToUpper().Contains("BF-370001"))
                        {
                            takesPart = 0;
                        }
                        if (DateTime.Parse("2018-03-02") <= DateTime.Now.Date & DateTime.Now.Date <= DateTime.Parse("2018-03-11") & CommonHelper.ShpNo.ToUpper().Contains("BF-309001"))
                        {
                            takesPart = 0;
                        }
                        if (DateTime.Parse("2018-03-02") <= DateTime.Now.Date & DateTime.Now.Date <= DateTime.Parse("2018-03-11") & CommonHelper.ShpNo.ToUpper().Contains("BF-310001"))
                        {
                            takesPart = 0;
                        }
                    }
                }
            }
            return takesPart;
        }
        #endregion

        #region 活动111
        /// <summary>
        /// Same flow with a run of twelve codes; only BF-316001 has an exclusion, covering the
        /// month's last days.
        /// </summary>
        public static int huodong111()
        {
            string _Shopall = "";
            int takesPart = 0;
            if (DateTime.Parse("2018-04-01") <= DateTime.Now.Date)
            {
                if (DateTime.Now.Date <= DateTime.Parse("2018-04-30"))
                {
                    _Shopall = "BF-316001BF-317001BF-275001BF-383001BF-392001BF-309001BF-310001BF-359001BF-344001BF-364001BF-323001BF-387001";
                    if (_Shopall.Contains(CommonHelper.ShpNo.ToUpper()))
                    {
                        takesPart = 1;

                        if (DateTime.Parse("2018-04-28") <= DateTime.Now.Date & DateTime.Now.Date <= DateTime.Parse("2018-04-30") & CommonHelper.ShpNo.ToUpper().Contains("BF-316001"))
                        {
                            takesPart = 0;
                        }
                    }
                }
            }
            return takesPart;
        }
        #endregion

        #region 活动112
        /// <summary>
        /// Same flow; the window runs past the end of one month. The run holds eight codes.
        /// </summary>
        public static int huodong112()
        {
            string _Shopall = "";
            int takesPart = 0;
            if (DateTime.Parse("2018-05-01") <= DateTime.Now.Date)
            {
                if (DateTime.Now.Date <= DateTime.Parse("2018-06-12"))
                {
                    _Shopall = "BF-309001BF-310001BF-359001BF-344001BF-364001BF-323001BF-387001BF-349001";
                    if (_Shopall.Contains(CommonHelper.ShpNo.ToUpper()))
                    {
                        takesPart = 1;

                        // BF-349001 is listed but excluded for a long leading stretch, so it
                        // returns 1 only later in the window.
                        if (DateTime.Parse("2018-05-01") <= DateTime.Now.Date & DateTime.Now.Date <= DateTime.Parse("2018-05-25") & CommonHelper.ShpNo.ToUpper().Contains("BF-349001"))
                        {
                            takesPart = 0;
                        }
                        // BF-309001 is paused for a short stretch near the end of the first month
                        // and returns 1 again afterwards.
                        if (DateTime.Parse("2018-05-28") <= DateTime.Now.Date & DateTime.Now.Date <= DateTime.Parse("2018-05-31") & CommonHelper.ShpNo.ToUpper().Contains("BF-309001"))
                        {
                            takesPart = 0;
                        }
                    }
                }
            }
            return takesPart;
        }
        #endregion

        #region 活动113
        /// <summary>
        /// Same flow with a longer code run. BF-281001 and BF-351001 each have two separate
        /// exclusion windows, so they return 1 only in the days between and around them.
        /// </summary>
        public static int huodong113()
        {
            string _Shopall = "";
            int takesPart = 0;
            if (DateTime.Parse("2018-06-13") <= DateTime.Now.Date)
            {
                if (DateTime.Now.Date <= DateTime.Parse("2018-07-02"))
                {
                    _Shopall = "BF-286001BF-242001BF-303001BF-110001BF-368001BF-283001BF-240001BF-370001BF-362001BF-315001BF-316001BF-" +
                    "317001BF-275001BF-383001BF-295001BF-281001BF-351001BF-309001BF-310001BF-359001BF-344001BF-364001BF-384001BF-323001BF-387001BF-360001BF-398001";
                    if (_Shopall.Contains(CommonHelper.ShpNo.ToUpper()))
                    {
                        takesPart = 1;                        
                        if (DateTime.Parse("2018-06-13") <= DateTime.Now.Date & DateTime.Now.Date <= DateTime.Parse("2018-06-24") & CommonHelper.ShpNo.ToUpper().Contains("BF-370001"))
                        {
                            takesPart = 0;
                        }
                        if (DateTime.Parse("2018-06-14") <= DateTime.Now.Date & DateTime.Now.Date <= DateTime.Parse("2018-06-18") & CommonHelper.ShpNo.ToUpper().Contains("BF-281001"))
                        {
                            takesPart = 0;
                        }
                        // The second window for BF-281001: the two ifs are independent, so either
                        // one matching is enough to give 0.
                        if (DateTime.Parse("2018-06-26") <= DateTime.Now.Date & DateTime.Now.Date <= DateTime.Parse("2018-07-01") & CommonHelper.ShpNo.ToUpper().Contains("BF-281001"))
                        {
                            takesPart = 0;
                        }
                        if (DateTime.Parse("2018-06-14") <= DateTime.Now.Date & DateTime.Now.Date <= DateTime.Parse("2018-06-18") & CommonHelper.ShpNo.ToUpper().Contains("BF-351001"))
                        {
                            takesPart = 0;
                        }
                        if (DateTime.Parse("2018-06-26") <= DateTime.Now.Date & DateTime.Now.Date <= DateTime.Parse("2018-07-01") & CommonHelper.ShpNo.ToUpper().Contains("BF-351001"))
                        {
                            takesPart = 0;
                        }
                    }
                }
            }
            return takesPart;
        }
        #endregion

        #region 门店代付折扣
        /// <summary>
        /// For shop BF-325001 inside its date window, sets one rate in column 4 of every row whose
        /// trimmed column 0 is a listed code. The rate is picked by the summed column 5 quantity of
        /// those rows: 1 gives 0.90, 2 gives 0.85, 3 or more gives 0.80.
        /// </summary>
        public static void TJxiaozhen(DataTable dt, string _ShopNo)
        {
            int quantity = 0;
            // Exact, case-sensitive comparison; any other shop leaves dt unchanged.
            if (_ShopNo.ToString() == "BF-325001")
            {
                // Matched by exact code: every listed code starts with "M", so the run is cut
                // before each "M" and a trimmed row code counts as listed only when it equals one
                // of the pieces.
                string _callShow = @"MW902MW904MW2903MW2907MW2912MW2913MW6110MW6112MW6119MW6123MW826MW937MW78601MW78603MW78006MW78003MW731MW734MH15539MW38015" +
                    "MW38016MW38017MW38019MW38020MW7315MW7318MH14537MH14538MH14543MH14544MW6479MW6482MW6486MW6490MW6491MW6492MW6496";
                string[] _codes = _callShow.Replace("M", ",M").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                string itemNo = "";
                if (DateTime.Parse("2016-09-01") <= DateTime.Now.Date)
                {
                    if (DateTime.Now.Date <= DateTime.Parse("2017-02-28"))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            // Trimmed because the list check below is an exact match, so
                            // surrounding spaces in column 0 would stop a row from matching.
                            itemNo = dr[0].ToString().Trim();
                            if (_codes.Contains(itemNo))
                            {
                                // A listed row is left out of the count only when column 1 is C09
                                // and column 10 equals that label text; if either differs it
                                // counts. The rate passes below skip this test, so a listed row
                                // left out of the count still gets the rate.
                                if (dr[1].ToString() != "C09" || dr[10].ToString() != "贈品類")
                                {
                                    // Throws if column 5 is not an integer string. Example: listed
                                    // rows with quantities 1 and 2 give quantity = 3, so every listed
                                    // row gets 0.80.
                                    quantity += int.Parse(dr[5].ToString());
                                }
                            }
                        }
                        // A total of 0 (no listed rows, or all left out) matches no branch, so
                        // column 4 keeps its values.
                        if (quantity == 1)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                itemNo = dr[0].ToString().Trim();
                                if (_codes.Contains(itemNo))
                                {
                                    dr[4] = 0.90D;
                                }
                            }
                        }
                        else if (quantity == 2)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                itemNo = dr[0].ToString().Trim();
                                if (_codes.Contains(itemNo))
                                {
                                    dr[4] = 0.85D;
                                }
                            }
                        }
                        else if (quantity >= 3)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                itemNo = dr[0].ToString().Trim();
                                if (_codes.Contains(itemNo))
                                {
                                    dr[4] = 0.80D;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region 门店代付（2016-11-24）
        /// <summary>
        /// For shop BF-395001 inside its date window, applies the same tiered rates as TJxiaozhen.
        /// It uses no code list: every row whose column 4 rate is at least 0.75 qualifies, apart
        /// from the C09 gift rows.
        /// </summary>
        public static void TJshijiduhui(DataTable dt, string _ShopNo)
        {
            int quantity = 0;
            if (_ShopNo.ToString() == "BF-395001")
            {
                if (DateTime.Parse("2016-11-24") <= DateTime.Now.Date)
                {
                    if (DateTime.Now.Date <= DateTime.Parse("2017-02-28"))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            if (dr[1].ToString() != "C09" || dr[10].ToString() != "贈品類")
                            {
                                // Rows already below 0.75 are neither counted nor rewritten.
                                // double.Parse and int.Parse throw if column 4 or 5 holds
                                // non-numeric text.
                                if (double.Parse(dr[4].ToString()) >= 0.75)
                                {
                                    quantity += int.Parse(dr[5].ToString());
                                }
                            }
                        }
                        // Example: rows (rate 1.0, qty 1) and (rate 0.7, qty 2) give quantity 1,
                        // so the first row becomes 0.9 and the second stays 0.7. A total of 0
                        // changes nothing.
                        if (quantity == 1)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                // Repeats both filters of the counting pass, so exactly the
                                // counted rows are rewritten. Each row's column 4 is tested before
                                // that row is written.
                                if (dr[1].ToString() != "C09" || dr[10].ToString() != "贈品類")
                                {
                                    if (double.Parse(dr[4].ToString()) >= 0.75)
                                    {
                                        dr[4] = 0.9;
                                    }
                                }
                            }
                        }
                        else if (quantity == 2)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                if (dr[1].ToString() != "C09" || dr[10].ToString() != "贈品類")
                                {
                                    if (double.Parse(dr[4].ToString()) >= 0.75)
                                    {
                                        dr[4] = 0.85;
                                    }
                                }
                            }
                        }
                        else if (quantity >= 3)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                if (dr[1].ToString() != "C09" || dr[10].ToString() != "贈品類")
                                {
                                    if (double.Parse(dr[4].ToString()) >= 0.75)
                                    {
                                        // All three new rates stay at or above 0.75, so calling
                                        // the method again would count and rewrite the same rows.
                                        dr[4] = 0.8;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion      

        #region 零售库存导入模板不全数量
        /// <summary>
        /// Counts rows of POS.dbo.Stock that match the Category filter in the query. SQL Server's
        /// COUNT(*) returns int, which the unboxing cast on the ExecuteScalar result relies on; a
        /// different scalar type would make the cast throw.
        /// </summary>
        public static int Count()
        {
            string _checkCategory = "SELECT count(*) FROM [POS].[dbo].[Stock] where Category=''";
            return (int)Melrorel.Pos.Data.SQLServerDAL.DbHelperSQL.ExecuteScalar(_checkCategory);
        }
        #endregion
    }
}
