/*
 * Decides from the local clock and CommonHelper.ShpNo whether a dated campaign applies, and in two
 * methods checks or overwrites rows of a DataTable for one code during fixed windows. Each huodong
 * method opens an outer inclusive date window and looks for the upper-cased ShpNo anywhere in a
 * string of joined codes. A match sets a flag, and most methods then clear it back to 0 for codes
 * that have their own sub-windows. huodong104 instead picks between two lists and returns 0, 1 or
 * 2. SYzhongxinyanjia and SYzhongxin use the _shopNo argument with exact equality and work on
 * columns 0 and 4. SYzhongxin also counts rows in the Discount table through DbHelperSQL.
 */
using System;
using System.Linq;

namespace PosClient
{
    public partial class Activity
    {
        //0 不是 1是
        public static int huodong602(string dt, string _ShopNo)
        {
            // Starts at 0, so a call outside the outer window, or for a code not found in the
            // list, returns 0. The outcome depends on CommonHelper.ShpNo and DateTime.Now. Once
            // the window is open, a null ShpNo makes ToUpper throw a NullReferenceException.
            int tips = 0;
            string number = "";
            // dtnow is refreshed from DateTime.Now before each comparison that uses it. It holds
            // nothing between calls or between blocks beyond that one read.
            System.DateTime dtnow;

            // DateTime.Parse gives midnight of the named day and Now.Date drops the time of day.
            // Both bounds are therefore whole days and inclusive: the first and the last day of
            // the window both count.
            if (DateTime.Parse("2016-06-03") <= System.DateTime.Now.Date)
            {
                dtnow = System.DateTime.Now;
                // Upper bound of the outer window. Together with the check above it forms a closed
                // range of days. Outside that range the method returns the initial 0 without
                // looking at the code list.
                if (dtnow.Date <= DateTime.Parse("2016-06-30"))
                {
                    // The codes are joined with no separator, so the membership test below is a
                    // plain substring search. A full code matches, but so does a prefix such as
                    // BF-28, or text that spans two neighbours such as 001BF. One entry ends in a
                    // tab character; it keeps that code apart from the next but does not affect a
                    // match on either whole code.
                    number = "BF-286001"+
     "BF-242001"+
     "BF-303001"+
     "BF-110001"+
       "BF-368001"+
                    "BF-283001"+
     "BF-367001\t" +
        "BF-240001" +
     "BF-370001" +
     "BF-362001" +
     "BF-315001" +
     "BF-316001" +
     "BF-317001" +
     "BF-373001" +
     "BF-275001" +
     "BF-383001" +
     "BF-287001" +
     "BF-295001" +
     "BF-309001" +
     "BF-310001" +
     "BF-345001" +
     "BF-359001" +
     "BF-338001" +
     "BF-335001" +
     "BF-344001" +
     "BF-389001" +
     "BF-364001" +
     "BF-366001" +
     "BF-384001" +
     "BF-382001" +
     "BF-324001" +
     "BF-387001"+
     "BF-281001"+
     "BF-351001"+
     "BF-323001";

                    // ToUpper makes the test insensitive to case on the ShpNo side; the list is
                    // already upper case. A match sets the flag to 1, and the blocks below may
                    // turn it back to 0.
                    if (number.Contains(CommonHelper.ShpNo.ToUpper()))
                    {
                        tips = 1;

                        // Each block is a sub-window for one code. If today falls inside it and
                        // ShpNo contains that code, the method returns 0 at once and later blocks
                        // are skipped. Every block can only produce 0, so their order never
                        // changes the result. Example: a listed code on a day inside its
                        // sub-window gives 0; the same code the day after the sub-window ends
                        // falls through and keeps 1.
                        if (DateTime.Parse("2016-06-07") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2016-06-12")&&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-281001"))
                            {
                               tips = 0;
                                return tips;
                            }
                        }

                        // A second code with the same sub-window as the block above. Neither block
                        // depends on the other, since each tests a different code.
                        if (DateTime.Parse("2016-06-07") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2016-06-12") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-351001"))
                            {
                               tips = 0;
                                return tips;
                            }
                        }

                        // This sub-window ends on the same day as the outer window. Once it opens,
                        // this code gets 0 for the rest of the campaign.
                        if (DateTime.Parse("2016-06-09") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2016-06-30") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-323001"))
                            {
                               tips = 0;
                                return tips;
                            }
                        }

                        // Compares DateTime.Now.Date directly rather than going through dtnow;
                        // both read the current clock, so the test is the same.
                        if (DateTime.Parse("2016-06-18") <= System.DateTime.Now.Date)
                        {

                            if (DateTime.Now.Date <= DateTime.Parse("2016-06-22") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-366001"))
                            {
                               tips = 0;
                                return tips;
                            }
                        }
                    }
                }
            }
            // Reached in three cases: outside the outer window (0), with no code matched (0), or
            // with a matched code outside every sub-window (1).
            return tips;
        }

        /// <summary>
        /// Sets column index 4 of every row to 1 (a double), but only when _shopNo equals one exact
        /// code and today is inside a short inclusive window; otherwise the table is left
        /// untouched. Unlike the huodong methods, this uses the argument and whole-string equality,
        /// so a lowercase or padded code does not match. A null _shopNo throws on ToString. Changes
        /// are made in place on the caller's table.
        /// </summary>
        public static void SYzhongxinyanjia(System.Data.DataTable dt, string _shopNo)
        {
                    if ( _shopNo.ToString() == "BF-310001")
                    {
                        if (DateTime.Parse("2016-06-23") <= System.DateTime.Now.Date)
                        {
                            if (DateTime.Now.Date <= DateTime.Parse("2016-06-26") )
                            {
                                // Every row is overwritten whatever its item or current value, and
                                // an empty table loops zero times. Column 4 is the value
                                // SYzhongxin compares with 0.7 and 0.8, and 1 is below neither.
                                foreach (System.Data.DataRow dr in dt.Rows)
                                {
                                    dr[4] = 1d;
                                }
                            }
                        }
                    }
        }

        /// <summary>
        /// Returns 1 when every row passes the checks for one exact code inside an inclusive
        /// window, and 0 as soon as one row fails. Outside the window, or for any other code, it
        /// returns 1 without reading the table. Rows are scanned in table order; the first failure
        /// ends the method, so later rows are neither checked nor queried.
        /// </summary>
        public static decimal SYzhongxin(System.Data.DataTable dt, string _shopNo)
        { 
        // The default of 1 is what an empty table, or one whose rows all pass, returns.
        decimal allowed=1;
     string itemNo,sql;
     object discountRows;
            if (_shopNo.ToString() == "BF-310001")
            {
                if (DateTime.Parse("2016-08-18") <= System.DateTime.Now.Date)
                {
                    if (DateTime.Now.Date <= DateTime.Parse("2016-08-28"))
                    {
                        // The item codes are joined with no separator. The string is cut before
                        // each "M", and only an item code equal to one of the pieces is treated as
                        // listed.
                        string number="MH14034"+
"MH14035"+
"MH15022"+
"MH15023"+
"MH15024"+
"MH15025"+
"MH15026"+
"MH15028"+
"MH16020"+
 "MH16021" +
  "MH16022" +
  "MH16023" +
  "MH16024" +
  "MH16025" +
  "MH16028" +
  "MH16029" +
  "MH16030" +
  "MH16031" +
  "MH16041" +
  "MH16042" +
  "MH16043" +
  "MH16044";
                        foreach (System.Data.DataRow dr in dt.Rows)
                        {
                            // Column 0 is trimmed so padding in the cell does not block an exact
                            // match. The comparison stays case-sensitive.
                            itemNo = dr[0].ToString().Trim();

                            // Enumerable.Contains from System.Linq compares whole elements, unlike
                            // the substring String.Contains used for ShpNo elsewhere. Trace:
                            // MH14034MH14035 becomes ,MH14034,MH14035. It splits into MH14034 and
                            // MH14035, and RemoveEmptyEntries drops the leading empty piece.
                            // MH14034 then matches, while MH1403 does not. The array is rebuilt
                            // for every row.
                            if (number.Replace("M", ",M").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Contains(itemNo))
                            {
                                // Listed items fail when column 4 is below 0.7: a value of 0.65
                                // returns 0 at once, while 0.7 or 0.75 passes. decimal.Parse works
                                // on the cell's text, so an empty or non-numeric cell throws a
                                // FormatException instead of returning.
                                if (decimal.Parse(dr[4].ToString()) < 0.7m)
                                {
                                allowed = 0;
                                return allowed;
                                }
                            }
                            else
                            {
                                // Items not in the list have a higher floor of 0.8, and at or
                                // above it they pass with no database call. Below it, for example
                                // at 0.75, the row passes only if the Discount table holds at
                                // least one row for that item.
                                if (decimal.Parse(dr[4].ToString()) < 0.8m)
                                {
    // Each single quote in the item code is doubled, so the value stays inside the T-SQL string
    // literal. A code with one quote is sent with two.
    sql = "SELECT count(*)  FROM [POS].[dbo].[Discount] where item='" + itemNo.Replace("'", "''") + "'";
                                 
                                    // One query is sent for each unlisted row under 0.8. The
                                    // scalar is compared as text with "0": a count of zero fails
                                    // the row and returns 0, and any other count lets the loop go
                                    // on to the next row.
                                    discountRows = Melrorel.Pos.Data.SQLServerDAL.DbHelperSQL.ExecuteScalar(sql);
                                    if (discountRows.ToString() == "0")
                                    {
                                    allowed = 0;
                                    return allowed;
                                }
                            }
                        }
                                }
                    }
                }
            }
            return allowed;
        }

        //9月份
        public static int huodong913(string dt, string _ShopNo)
        {
            // Same shape as huodong602: outer inclusive window, substring test of the upper-cased
            // ShpNo against the joined codes, then a per-code sub-window that returns 0 early.
            int tips = 0;
            string number = "";
            System.DateTime dtnow;

            if (DateTime.Parse("2016-09-13") <= System.DateTime.Now.Date)
            {
                dtnow = System.DateTime.Now;
                if (dtnow.Date <= DateTime.Parse("2016-09-30"))
                {
                    // The list differs from the earlier month's, so whether a given code gets 1
                    // depends on which method the caller uses as well as on the date.
                    number = "BF-384001"+
     "BF-286001"+
     "BF-242001"+
     "BF-303001"+
     "BF-368001"+
                    "BF-283001"+
     "BF-367001" +
        "BF-240001" +
     "BF-370001" +
     "BF-362001" +
     "BF-373001" +
     "BF-275001" +
     "BF-383001" +
     "BF-392001" +
     "BF-295001" +
 "BF-281001" +
     "BF-351001" +
     "BF-309001" +
     "BF-310001" +
     "BF-359001" +
     "BF-338001" +
     "BF-335001" +
     "BF-394001" +
     "BF-344001" +
     "BF-389001" +
     "BF-364001" +
     "BF-366001" +
     "BF-382001" +
     "BF-324001" +
     "BF-387001";

                    if (number.Contains(CommonHelper.ShpNo.ToUpper()))
                    {
                        tips = 1;

                        // This sub-window begins before the outer window opens. Only the days the
                        // two windows share matter, because before the outer start the method has
                        // already fallen through to 0.
                        if (DateTime.Parse("2016-09-12") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2016-09-20") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-384001"))
                            {
                               tips = 0;
                                return tips;
                            }
                        }          
                    }
                }
            }
            return tips;
        }

        public static int huodong101(string dt, string _ShopNo)
        {
            // Starts at 0 like the other huodong methods. The result depends on DateTime.Now and
            // CommonHelper.ShpNo.
            int tips = 0;
            string number = "";
            System.DateTime dtnow;

            // The outer window crosses a year end. DateTime comparisons handle this because they
            // compare full dates, not month numbers.
            if (DateTime.Parse("2016-12-01") <= System.DateTime.Now.Date)
            {
                dtnow = System.DateTime.Now;
                if (dtnow.Date <= DateTime.Parse("2017-01-09"))
                {
                    number = "BF-286001" +
                    "BF-242001" +
                    "BF-303001" +
                    "BF-368001" +
                    "BF-240001" +
                    "BF-370001" +
    "BF-362001" +
    "BF-315001" +
     "BF-316001" +
     "BF-317001" +
    "BF-393001" +
"BF-295001" +
 "BF-281001" +
     "BF-351001" +
     "BF-309001" +
     "BF-310001" +
     "BF-359001" +
     "BF-335001" +
     "BF-394001" +
     "BF-344001" +
     "BF-389001" +
     "BF-364001" +
     "BF-366001" +
     "BF-384001" +
     "BF-382001" +
     "BF-324001" +
     "BF-387001" +
    "BF-367001" +
    "BF-283001" +
    "BF-373001" +
    "BF-275001" +
    "BF-383001" +
    "BF-392001";


                    // A match gives 1. Several sub-windows below start and end on the same day, so
                    // they clear the flag on that single day only.
                    if (number.Contains(CommonHelper.ShpNo.ToUpper()))
                    {
                        tips = 1;

                        if (DateTime.Parse("2016-12-02") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2016-12-12") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-367001"))
                            {
                               tips = 0;
                                return tips;
                            }
                        }

                        // Four blocks share this one-day window, each for a different code. Each
                        // returns 0 for its own code on that day and leaves the others alone.
                        if (DateTime.Parse("2016-12-09") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2016-12-09") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-373001"))
                            {
                                tips = 0;
                                return tips;
                            }
                        }
                        if (DateTime.Parse("2016-12-09") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2016-12-09") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-275001"))
                            {
                                tips = 0;
                                return tips;
                            }
                        }

                        if (DateTime.Parse("2016-12-09") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2016-12-09") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-383001"))
                            {
                                tips = 0;
                                return tips;
                            }
                        }
                        if (DateTime.Parse("2016-12-09") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2016-12-09") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-392001"))
                            {
                                tips = 0;
                                return tips;
                            }
                        }

                        // This code is excluded only for a two-day span near the end of the outer
                        // window. On the remaining days after that span it gets 1 again.
                        if (DateTime.Parse("2016-12-30") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2016-12-31") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-286001"))
                            {
                                tips = 0;
                                return tips;
                            }
                        }

                        // Tests DateTime.Now.Date directly. The outcome is the same as in the
                        // blocks that compare through dtnow.
                        if (DateTime.Parse("2016-12-17") <= System.DateTime.Now.Date)
                        {
                            if (DateTime.Now.Date <= DateTime.Parse("2016-12-27") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-384001"))
                            {
                               tips = 0;
                                return tips;
                            }
                        }
                    }
                }
            }
            return tips;
        }
        //2月
        public static int huodong102(string dt, string _ShopNo)
        {
            // The outer window spans several months. A code that is absent from this list, such as
            // BF-281001, gets 0 for the whole window.
            int tips = 0;
            string number = "";
            System.DateTime dtnow;

            if (DateTime.Parse("2017-02-06") <= System.DateTime.Now.Date)
            {
                dtnow = System.DateTime.Now;
                if (dtnow.Date <= DateTime.Parse("2017-07-07"))
                {
                    number = "BF-335001" +
    "BF-368001" +
     "BF-303001" +
     "BF-110001" +
     "BF-240001" +
     "BF-362001" +
                    "BF-315001" +
     "BF-316001" +
     "BF-317001" +
                        "BF-295001" +
     "BF-309001" +
     "BF-359001" +
     "BF-384001" +
     "BF-382001" +
     "BF-324001" +
     "BF-387001" +
     "BF-283001" +
                    "BF-323001" +
 "BF-366001"+
 "BF-275001"+
 "BF-383001"+
 "BF-392001"+
"BF-310001"+
"BF-242001"+
"BF-364001";

                    // A match gives 1, and the early-return blocks below carve out the excluded
                    // days.
                    if (number.Contains(CommonHelper.ShpNo.ToUpper()))
                    {
                        tips = 1;
                        
                        // Two codes share this sub-window. They are tested in separate blocks, and
                        // each returns 0 only for its own code.
                        if (DateTime.Parse("2017-06-16") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-06-18") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-283001"))
                            {
                                tips = 0;
                                return tips;
                            }
                        }		
                        if (DateTime.Parse("2017-06-16") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-06-18") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-323001"))
                            {
                                tips = 0;
                                return tips;
                            }
                        }	

                        // BF-323001 has a second, later sub-window here. It gets 0 in either span
                        // and 1 on the days between them.
                        if (DateTime.Parse("2017-06-23") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-06-26") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-323001"))
                            {
                                tips = 0;
                                return tips;
                            }
                        }	
                        // This sub-window partly overlaps those of other codes. That does not
                        // matter, because each block tests a different code.
                        if (DateTime.Parse("2017-06-18") <= System.DateTime.Now.Date)
                        {

                            if (DateTime.Now.Date <= DateTime.Parse("2017-06-22") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-366001"))
                            {
                                tips = 0;
                                return tips;
                            }
                        }
                        if (DateTime.Parse("2017-06-23") <= System.DateTime.Now.Date)
                        {

                            if (DateTime.Now.Date <= DateTime.Parse("2017-06-25") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-275001"))
                            {
                                tips = 0;
                                return tips;
                            }
                        }
                        if (DateTime.Parse("2017-06-23") <= System.DateTime.Now.Date)
                        {

                            if (DateTime.Now.Date <= DateTime.Parse("2017-06-25") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-383001"))
                            {
                                tips = 0;
                                return tips;
                            }
                        }
                        if (DateTime.Parse("2017-06-23") <= System.DateTime.Now.Date)
                        {
                            if (DateTime.Now.Date <= DateTime.Parse("2017-06-25") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-392001"))
                            {
                                tips = 0;
                                return tips;
                            }
                        }

                        if (DateTime.Parse("2017-06-09") <= System.DateTime.Now.Date)
                        {
                            if (DateTime.Now.Date <= DateTime.Parse("2017-06-11") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-310001"))
                            {
                                tips = 0;
                                return tips;
                            }
                        }	
                        // BF-310001 also has two sub-windows, with 1 on the days between them.
                        if (DateTime.Parse("2017-06-16") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-06-18") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-310001"))
                            {
                                tips = 0;
                                return tips;
                            }
                        }

                        // A longer span for BF-242001 that covers both BF-310001 spans above. The
                        // blocks do not interact because the codes differ.
                        if (DateTime.Parse("2017-06-09") <= System.DateTime.Now.Date)
                        {
                            if (DateTime.Now.Date <= DateTime.Parse("2017-06-18") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-242001"))
                            {
                                tips = 0;
                                return tips;
                            }
                        }	
                    }
                }
            }
            return tips;
        }

        //7月份
        public static int huodong103()
        {
            // Takes no arguments and reads CommonHelper.ShpNo and the clock like the earlier
            // methods. All three sub-windows below cover the same days, each for a different code.
            int tips = 0;
            string number = "";
            System.DateTime dtnow;

            if (DateTime.Parse("2017-07-08") <= System.DateTime.Now.Date)
            {
                dtnow = System.DateTime.Now;
                if (dtnow.Date <= DateTime.Parse("2017-08-01"))
                {
                    number = "BF-286001" +
    "BF-303001" +
     "BF-110001" +
     "BF-368001" +
                    "BF-283001" +
     "BF-240001" +
     "BF-370001" +
     "BF-362001" +
     "BF-315001" +
     "BF-316001" +
     "BF-317001" +
                "BF-275001" +
 "BF-383001" +
 "BF-392001" +
                        "BF-295001" +
     "BF-309001" +
     "BF-359001" +
            "BF-335001" +
            "BF-344001" +
     "BF-364001" +
 "BF-366001" +
     "BF-384001" +
"BF-323001" +
     "BF-382001" +
     "BF-324001" +
     "BF-387001" +
"BF-242001" +
    "BF-281001" +
    "BF-351001" +
    "BF-310001";
                   
                    // Substring matching applies here as before, so a partial code found in the
                    // joined text also counts as listed.
                    if (number.Contains(CommonHelper.ShpNo.ToUpper()))
                    {
                        tips = 1;

                        if (DateTime.Parse("2017-07-20") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-07-23") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-281001"))
                            {
                                tips = 0;
                                return tips;
                            }
                        }
                        if (DateTime.Parse("2017-07-20") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-07-23") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-351001"))
                            {
                                tips = 0;
                                return tips;
                            }
                        }

                        if (DateTime.Parse("2017-07-20") <= System.DateTime.Now.Date)
                        {
                            if (DateTime.Now.Date <= DateTime.Parse("2017-07-23") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-310001"))
                            {
                                tips = 0;
                                return tips;
                            }
                        }	
                    }
                }
            }
            return tips;
        }

        //8月份
        public static int huodong104()
        {
            // Returns one of three values: 2 for codes in the second list, 1 for codes in the
            // first, and 0 otherwise. There are no per-code sub-windows.
            int tips = 0;
            string number = "";
            string number1 = "";
            System.DateTime dtnow;

            if (DateTime.Parse("2017-08-02") <= System.DateTime.Now.Date)
            {
                dtnow = System.DateTime.Now;
                if (dtnow.Date <= DateTime.Parse("2017-09-30"))
                {
                    number = "BF-315001" +
     "BF-316001" +
     "BF-317001" +
     "BF-335001" +
     "BF-364001";

                    // This test is not followed by an else, so the second list is checked in every
                    // call made inside the window.
                    if (number.Contains(CommonHelper.ShpNo.ToUpper()))
                    {
                        tips = 1;
                    }
                    number1 = "BF-242001" +
 "BF-303001" +
     "BF-362001" +
     "BF-240001" +
     "BF-283001" +
     "BF-110001" +
 "BF-309001" +
     "BF-310001" +
     "BF-359001" +
            "BF-344001";

                    // Checked after the first list, so when ShpNo is found in both joined strings
                    // the result is 2. A short prefix such as BF-3 is an example. Full codes
                    // appear in only one list: BF-315001 gives 1 and BF-242001 gives 2.
                    if (number1.Contains(CommonHelper.ShpNo.ToUpper()))
                    {
                        tips = 2;
                    }

                }
            }
            return tips;
        }

        //9月
        public static int huodong105()
        {
            string number = "";
            System.DateTime dtnow;
            // In this method and the ones after it, a matching sub-window sets the flag to 0
            // without returning. Later blocks only ever assign 0 as well, so the result is the
            // same as with an early return.
            int tips = 0;

            if (DateTime.Parse("2017-09-01") <= System.DateTime.Now.Date)
            {
                dtnow = System.DateTime.Now;
                if (dtnow.Date <= DateTime.Parse("2017-09-30"))
                {
                    number = "BF-242001" +
                "BF-303001" +
                    "BF-362001" +
                         "BF-110001" +
     "BF-283001" +
     "BF-240001" +
     "BF-286001" +
     "BF-315001" +
     "BF-316001" +
     "BF-317001" +
     "BF-341001" +
                    "BF-392001" +
 "BF-383001" +
 "BF-275001" +
        "BF-295001" +
     "BF-281001" +
     "BF-351001" +
         "BF-335001" +
     "BF-309001" +
     "BF-310001" +
     "BF-359001" +
     "BF-395001" +
     "BF-344001" +
     "BF-364001" +
     "BF-366001" +
     "BF-384001" +
     "BF-387001" +
     "BF-324001" +
        "BF-382001" +
     "BF-323001";

                    // A match gives 1. Every block below is then evaluated, even after one has
                    // already set 0.
                    if (number.Contains(CommonHelper.ShpNo.ToUpper()))
                    {
                        tips = 1;

                        if (DateTime.Parse("2017-09-21") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-09-23") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-242001"))
                            {
                                tips = 0;
                            }
                        }
                        if (DateTime.Parse("2017-09-08") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;
                            if (dtnow.Date <= DateTime.Parse("2017-09-10") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-310001"))
                            {
                                tips = 0;
                            }
                        }


                        // BF-310001 has two separate sub-windows. It gets 0 in either and 1 on the
                        // days between them.
                        if (DateTime.Parse("2017-09-15") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-09-17") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-310001"))
                            {
                                tips = 0;
                            }
                        }

                        // A week-long exclusion for BF-384001 inside the outer window.
                        if (DateTime.Parse("2017-09-16") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-09-22") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-384001"))
                            {
                                tips = 0;
                            }
                        }
  
                        // BF-309001 and BF-310001 overlap on part of their sub-windows. Each block
                        // tests its own code, so the overlap does not matter.
                        if (DateTime.Parse("2017-09-07") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;
                            if (dtnow.Date <= DateTime.Parse("2017-09-10") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-309001"))
                            {
                                tips = 0;
                            }
                        }
                                                if (DateTime.Parse("2017-09-22") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;
                            if (dtnow.Date <= DateTime.Parse("2017-09-24") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-392001"))
                            {
                                tips = 0;
                            }
                        }
                        // These three codes share the same three-day sub-window, each tested in
                        // its own block.
                        if (DateTime.Parse("2017-09-22") <= System.DateTime.Now.Date)
                        {

                            if (DateTime.Now.Date <= DateTime.Parse("2017-09-24") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-383001"))
                            {
                                tips = 0;
                            }
                        }
                        if (DateTime.Parse("2017-09-22") <= System.DateTime.Now.Date)
                        {
                            if (DateTime.Now.Date <= DateTime.Parse("2017-09-24") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-275001"))
                            {
                                tips = 0;
                            }
                        }
                    }
                }
            }
            return tips;
        }
        //11月
        public static int huodong106()
        {
            string number = "";
            System.DateTime dtnow;
            int tips = 0;

            // Starts the outer window for this method. Before it opens, or after it closes, the
            // method returns 0 for any code.
            if (DateTime.Parse("2017-11-04") <= System.DateTime.Now.Date)
            {
                dtnow = System.DateTime.Now;
                if (dtnow.Date <= DateTime.Parse("2017-12-07"))
                {
                    // Besides the BF codes, the joined text ends with A077, so ShpNo A077 matches
                    // too. Because there are no separators, text spanning the last BF code and
                    // A077, such as 001A0, would also match.
                    number = "BF-370001" +
    "BF-341001" +
    
                    "BF-286001" +
     "BF-242001" +
     "BF-303001" +
     "BF-110001" +
     "BF-368001" +
     "BF-240001" +
     "BF-362001" +
                    "BF-294001" +
     "BF-315001" +
     "BF-316001" +
     "BF-317001" +
         "BF-295001" +
     "BF-281001" +
     "BF-351001" +
     "BF-309001" +
     "BF-310001" +
     "BF-359001" +
     "BF-344001" +
     "BF-364001" +
     "BF-384001" +
     "BF-323001" +
     "BF-382001" +
     "BF-324001" +
    "BF-387001" +
    "BF-395001" +
                    "BF-283001" +
 "BF-366001" +
 "BF-275001" +
 "BF-383001" +
 "BF-392001" +            
            
            "A077";
                    // A match gives 1, and the blocks below can only lower it to 0.
                    if (number.Contains(CommonHelper.ShpNo.ToUpper()))
                    {
                        tips = 1;
                        
                        if (DateTime.Parse("2017-11-10") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;
                            if (dtnow.Date <= DateTime.Parse("2017-11-12") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-283001"))
                            {
                                tips = 0;
                            }
                        }
                        if (DateTime.Parse("2017-11-17") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;
                            if (dtnow.Date <= DateTime.Parse("2017-11-30") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-370001"))
                            {
                                tips = 0;
                            }
                        }
                        // This sub-window starts on the outer window's first day, so this code
                        // gets 0 from the campaign's start for two days.
                        if (DateTime.Parse("2017-11-04") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-11-05") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-341001"))
                            {
                                tips = 0;
                            }
                        }
                        // Three codes share this sub-window, each in its own block.
                        if (DateTime.Parse("2017-11-11") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-11-16") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-275001"))
                            {
                                tips = 0;
                            }
                        }
                        if (DateTime.Parse("2017-11-11") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-11-16") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-383001"))
                            {
                                tips = 0;
                            }
                        }
                        if (DateTime.Parse("2017-11-11") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-11-16") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-392001"))
                            {
                                tips = 0;
                            }
                        }
                        if (DateTime.Parse("2017-11-23") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-11-27") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-310001"))
                            {
                               tips = 0;
                            }
                        }
                        // BF-366001's span overlaps BF-310001's later sub-window. The blocks are
                        // independent because the codes differ.
                        if (DateTime.Parse("2017-11-11") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-11-23") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-366001"))
                            {
                                tips = 0;
                            }
                        }
                        // This sub-window crosses a month boundary but stays inside the outer
                        // window, which closes later.
                        if (DateTime.Parse("2017-11-30") <= System.DateTime.Now.Date)
                        {

                            if (DateTime.Now.Date <= DateTime.Parse("2017-12-03") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-317001"))
                            {
                                tips = 0;
                            }
                        }
                    }
                }
            }
            return tips;
        }

        //12月
        public static int huodong107()
        {
            string number = "";
            System.DateTime dtnow;
            int tips = 0;

            // Starts the outer window. This method holds the most sub-windows, and several codes
            // appear in more than one block, so their excluded days are the union of those spans.
            if (DateTime.Parse("2017-12-08") <= System.DateTime.Now.Date)
            {
                dtnow = System.DateTime.Now;
                if (dtnow.Date <= DateTime.Parse("2017-12-31"))
                {
                    number = "BF-286001" +
     "BF-242001" +
     "BF-303001" +
     "BF-110001" +
     "BF-283001" +
     "BF-240001" +
     "BF-370001" +
     "BF-362001" +
     "BF-315001" +
     "BF-316001" +
     "BF-317001" +
     "BF-341001" +
                    "BF-275001" +
 "BF-383001" +
 "BF-392001" +
     "BF-295001" +
     "BF-281001" +
     "BF-351001" +
     "BF-309001" +
     "BF-310001" +
     "BF-359001" +
     "BF-344001" +
     "BF-364001" +
     "BF-384001" +
     "BF-323001" +
     "BF-324001" +
     "BF-387001";
                    
                    // A match gives 1. Every block below runs, and any one that matches leaves 0.
                    if (number.Contains(CommonHelper.ShpNo.ToUpper()))
                    {
                        tips = 1;

                        if (DateTime.Parse("2017-12-30") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;
                            if (dtnow.Date <= DateTime.Parse("2017-12-31") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-286001"))
                            {
                                tips = 0;
                            }
                        }
                        // Starts and ends on the outer window's last day, so BF-110001, and
                        // BF-283001 in the next block, lose the flag on that day only.
                        if (DateTime.Parse("2017-12-31") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;
                            if (dtnow.Date <= DateTime.Parse("2017-12-31") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-110001"))
                            {
                                tips = 0;
                            }
                        }
                        if (DateTime.Parse("2017-12-31") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;
                            if (dtnow.Date <= DateTime.Parse("2017-12-31") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-283001"))
                            {
                                tips = 0;
                            }
                        }

                        // BF-315001 has three separate spans in this method. It gets 0 in each and
                        // 1 on the days between them.
                        if (DateTime.Parse("2017-12-08") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-12-12") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-315001"))
                            {
                                tips = 0;
                            }
                        }

                        if (DateTime.Parse("2017-12-21") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;
                            if (dtnow.Date <= DateTime.Parse("2017-12-25") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-315001"))
                            {
                                tips = 0;
                            }
                        }

                        if (DateTime.Parse("2017-12-28") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-12-31") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-315001"))
                            {
                                tips = 0;
                            }
                        }

                        // A two-day exclusion for BF-316001, which also falls inside one of
                        // BF-315001's spans without affecting it.
                        if (DateTime.Parse("2017-12-24") <= System.DateTime.Now.Date)
                        {

                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-12-25") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-316001"))
                            {
                                tips = 0;
                            }
                        }

                        // BF-317001 has two spans here, with days between them on which it keeps
                        // 1.
                        if (DateTime.Parse("2017-12-8") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;
                            if (dtnow.Date <= DateTime.Parse("2017-12-10") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-317001"))
                            {
                                tips = 0;
                            }
                        }

                        if (DateTime.Parse("2017-12-15") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;
                            if (dtnow.Date <= DateTime.Parse("2017-12-25") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-317001"))
                            {
                                tips = 0;
                            }
                        }
                        if (DateTime.Parse("2017-12-23") <= System.DateTime.Now.Date)
                        {

                            dtnow = System.DateTime.Now;
                            if (dtnow.Date <= DateTime.Parse("2017-12-24") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-341001"))
                            {
                                tips = 0;
                            }
                        }
                        // BF-275001, BF-383001 and BF-392001 each get a three-day span at the
                        // start of the outer window and a further single day shortly after. On the
                        // days between, they keep 1.
                        if (DateTime.Parse("2017-12-08") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-12-10") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-275001"))
                            {
                                tips = 0;
                            }
                        }
                        if (DateTime.Parse("2017-12-12") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-12-12") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-275001"))
                            {
                                tips = 0;
                            }
                        }
                        if (DateTime.Parse("2017-12-08") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-12-10") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-383001"))
                            {
                                tips = 0;
                            }
                        }
                        if (DateTime.Parse("2017-12-12") <= System.DateTime.Now.Date)
                        {

                            dtnow = System.DateTime.Now;
                            if (dtnow.Date <= DateTime.Parse("2017-12-12") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-383001"))
                            {
                                tips = 0;
                            }
                        }
                        if (DateTime.Parse("2017-12-08") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-12-10") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-392001"))
                            {
                                tips = 0;
                            }
                        }
                        if (DateTime.Parse("2017-12-12") <= System.DateTime.Now.Date)
                        {

                            dtnow = System.DateTime.Now;
                            if (dtnow.Date <= DateTime.Parse("2017-12-12") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-392001"))
                            {
                                tips = 0;
                            }
                        }

                        // BF-310001 is excluded for the first three days of the outer window.
                        if (DateTime.Parse("2017-12-08") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;

                            if (dtnow.Date <= DateTime.Parse("2017-12-10") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-310001"))
                            {
                                tips = 0;
                            }
                        }

                        // A week for BF-384001. It is compared with DateTime.Now.Date directly,
                        // which gives the same result as using dtnow.
                        if (DateTime.Parse("2017-12-16") <= System.DateTime.Now.Date)
                        {
                            if (DateTime.Now.Date <= DateTime.Parse("2017-12-22") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-384001"))
                            {
                                tips = 0;
                            }
                        }
                    }
                }
            }
            return tips;
        }
        //1月
        public static int huodong108()
        {
            // Its outer window is the latest in this file. Once it has passed, every huodong
            // method here returns 0 for any code.
            string number = "";
            System.DateTime dtnow;
            int tips = 0;

            if (DateTime.Parse("2018-01-01") <= System.DateTime.Now.Date)
            {
                dtnow = System.DateTime.Now;
                if (dtnow.Date <= DateTime.Parse("2018-01-31"))
                {
                    // This list is shorter than the previous month's, so codes dropped from it,
                    // such as BF-315001, get 0 throughout this window.
                    number = "BF-286001" +
     "BF-242001" +
     "BF-303001" +
     "BF-110001" +
     "BF-283001" +
     "BF-240001" +
     "BF-370001" +
     "BF-362001" +
    "BF-275001" +
 "BF-383001" +
 "BF-392001" +
     "BF-295001" +
     "BF-281001" +
     "BF-351001" +
     "BF-309001" +
     "BF-310001" +
     "BF-359001" +
     "BF-344001" +
     "BF-364001" +
     "BF-384001" +
     "BF-323001" +
     "BF-387001";
                    
                    if (number.Contains(CommonHelper.ShpNo.ToUpper()))
                    {
                        tips = 1;

                        // A one-day sub-window on the outer window's first day for BF-286001. It
                        // gets 1 again until its second span below.
                        if (DateTime.Parse("2018-01-01") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;
                            if (dtnow.Date <= DateTime.Parse("2018-01-01") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-286001"))
                            {
                                tips = 0;
                            }
                        }
                        if (DateTime.Parse("2018-01-19") <= System.DateTime.Now.Date)
                        {
                            dtnow = System.DateTime.Now;
                            if (dtnow.Date <= DateTime.Parse("2018-01-21") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-286001"))
                            {
                                tips = 0;
                            }
                        }

                        // BF-110001 is excluded for three days. It is tested with
                        // DateTime.Now.Date directly, which reads the same clock.
                        if (DateTime.Parse("2018-01-06") <= System.DateTime.Now.Date)
                        {
                            if (DateTime.Now.Date <= DateTime.Parse("2018-01-08") &&
                                CommonHelper.ShpNo.ToUpper().Contains("BF-110001"))
                            {
                                tips = 0;
                            }
                        }
                        
                    }
                }
            }
            // 0 outside the window, for unlisted codes, or on an excluded day; otherwise 1.
            return tips;
        }
    }
}
