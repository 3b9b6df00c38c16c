/*
 * Applies time-limited promotion rules to a cart and runs two database maintenance routines. Many
 * methods compare today's date with a fixed window and test the shop number in CommonHelper.ShpNo
 * against joined lists of shop numbers with a substring Contains test. They return a bool or a
 * 0/1/2 code for the caller to act on. Carts arrive as DataTables and are read by column position:
 * column 0 is an item code, columns 3, 4 and 5 are multiplied for an amount, column 5 is also
 * summed as a quantity, and column 10 holds a category text. The SurpriseSales methods store their
 * tally in the shared static S_sale1, which Vouchers reads and then resets, so a tally must be
 * computed before Vouchers is called.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using PosClient;
using Melrorel.Pos.Data.SQLServerDAL;

namespace PosClient
{
    public partial class Activity
    {
        /// <summary>
        /// Shared tally that each SurpriseSales method overwrites and that Vouchers compares with
        /// 1000 before clearing it. Because it is static, whichever tally ran last is the one
        /// Vouchers sees.
        /// </summary>
        public static decimal S_sale1 = 0;
        /// <summary>
        /// Returns false only when today is inside the window, ago is below 0.8, strno is found in
        /// itemCodes and ago equals one of six listed values; every other path returns true.
        /// Example inside the window: strno "mw808" with ago 0.7 gives false, the same code with
        /// 0.6 gives true, and any code with 0.85 gives true.
        /// </summary>
        public static Boolean Isfalse(string strno, decimal ago)
        {
            Boolean allowed = false;
            // The codes are joined with no separator, so membership can only be tested as a
            // substring.
            string itemCodes = "MP9019MW2572MP1800MW832MW82509MW82506MW82504MW82467MW82465MW82434MW82346MW808MW806MW790MW788MW786MW784MW778MW776MW774MW768MW612MW610MW592MW590MW586MW2655MW2653MW2650MW2647MW2637MW2636MW2634MW2631MW2628MW10766MTMW10765MTMW10755MTMW10753MTMW10749MTMW10748MTMW10747MTMW10746MTMW10745MTMW10744MTMW10743MTMW10742MTMW10741MTMW10740MTMW10739MTMW10735TMW10734TMW10710MMW10709TMW10708TMW10707TMW10706TMW10701TMW10700TMW10699MMW10698MMW10696MMW10695MW10693TMW10691MW10688MMW10687MMW10686TMW10683TMW10682TMW10681TMW10661TSMW10660TMW10656MMW10651TMW10567TMV14547MV13531MV12012MP14516BLMP14514SBMP14512SBMP14511SBMP14510SBMP14506SBMP14013BLMP14012SFMP14011SFMP14010SFMP14009SFMP14008SFMP14007SFMP13561BLMP13520BLMP13518SFMP13515SFMP13514BLMP13513SFMP13510BLMP13509BLMP13503PbMP13503PaMP13503BbMP13503BaMP13500PaMP13500BaMP13023SFMP13022SFMP13021SFMP13017BLMP13015SFMP13014SFMP13012SFMP12029SFMP12028SFMP12026BLMP12024SFMP12023BLMP12022BLMP11506BLML13522ML13521ML12544MJ14546MJ14529MJ14523MJ14519MJ14518MJ14517MJ14021MJ14020MJ13558MJ13557MJ13534MJ13532MJ13528MJ13525MJ13524MJ13034MJ13031MJ13029MJ13026MC14032MC13545MC13540CMC13539CMC13055MC13053MC13051MC13049MC13040CMC13037CMC12558MC12557MC12556MC12033MC11668MB14501MB14500MB14018MB14004MB13507MB13505MB13007MB12508BN2160-2BN2153-7BN2153-1BN2151-3BN2151-28BN2151-27BN2151-23BN2151-22BN2151-21BN2151-18BN2151-17BN2151-15BN2151-14BN2151-13BN2151-12BN2151-1BN2150-6BN2150-5BN2150-4BN2150-3BN2150-1BN2146-9BN2146-6BN2146-52BN2146-51BN2146-5BN2146-49BN2146-48BN2146-46BN2146-45BN2146-44BN2146-43BN2146-41BN2146-40BN2146-32BN2146-3BN2146-28BN2146-22BN2146-21BN2146-2BN2146-18BN2146-17BN2146-16BN2146-15BN2146-13BN2146-12BN2146-10BN2146-1BBS82420BBS2660BBS2656BBS2626BBS2625BBS2622BBS2621BBS2620BBS2619";
            // Both bounds are inclusive and are compared with the date part of the clock, so the
            // first and last days count in full.
            if ((DateTime.Parse("2015-03-03") <= System.DateTime.Now.Date) && System.DateTime.Now.Date <= DateTime.Parse("2015-03-12"))
            {
                // A value of exactly 0.8 passes here without any item lookup.
                if (ago >= 0.8m)
                {
                    allowed = true;
                }
                else
                {
                    // Both sides are upper-cased, so case does not matter. Any strno that occurs
                    // anywhere in the joined text counts, including one that is only part of a
                    // longer code.
                    if (itemCodes.ToUpper().Contains(strno.ToUpper()))
                    {
                        // Decimal equality compares values, so 0.70m matches 0.7m, but 0.701m does
                        // not match and leads to true.
                        if (ago == 0.7m || ago == 0.5m || ago == 0.63m || ago == 0.45m || ago == 0.616m || ago == 0.44m)
                        {
                            allowed = false;
                        }
                        else
                        {
                            allowed = true;
                        }
                    }
                    else
                    {
                        allowed = true;
                    }
                }
            }
            else
            {
                // Outside the window every code and every ago value is allowed.
                allowed = true;
            }

            return allowed;
        }
        #region 国培广州微信返代金券
        /// <summary>
        /// Shows the popup only for a listed shop inside the window, and only when both Money and
        /// S_sale1 reach 1000. A SurpriseSales call must come first, because S_sale1 is cleared at
        /// the end of every call whether or not the popup appeared.
        /// </summary>
        public static void Vouchers(decimal Money)
        {
            // Prefilter: the shop number must contain one of the two markers before the list
            // lookup runs.
            if (CommonHelper.ShpNo.ToUpper().Contains("BF-") || CommonHelper.ShpNo.ToUpper().Contains("A0"))
            {
                string shopNos = "BF-286001BF-242001BF-303001BF-110001BF-368001BF-283001BF-240001BF-370001BF-362001BF-373001BF-383001BF-275001BF-295001BF-281001BF-351001";
                // The test runs in this direction: the current shop number must occur as a
                // substring of the joined list.
                if (shopNos.Contains(CommonHelper.ShpNo.ToUpper()))
                {
                    // All four conditions must hold together; 999.99 in either amount is enough to
                    // skip the popup.
                    if ((DateTime.Parse("2015-05-27") <= System.DateTime.Now.Date) && System.DateTime.Now.Date <= DateTime.Parse("2015-05-31")&& Money >= 1000 &&S_sale1>= 1000)
                    {
                          
                        // The form gets an empty first argument and the tally as text; the using
                        // block disposes it after the modal dialog closes.
                        using (FrmWeiXin fm = new FrmWeiXin("", S_sale1.ToString()))
                        {
                            fm.ShowDialog();
                        }
                    }
                    
                }
            }
            // This reset runs on every path, so a second call without a fresh tally sees 0 and
            // shows nothing.
            S_sale1 = 0;
        }
        #endregion
        #region 华南 父亲节微信返优惠券
        /// <summary>
        /// Follows the same shop and popup pattern as Vouchers, but the threshold is 600 and the
        /// form receives the sale number and Money. S_sale1 is neither read nor cleared.
        /// </summary>
        public static void TJVouchers(string  txtSaleNo, decimal Money)
        {
            if (CommonHelper.ShpNo.ToUpper().Contains("BF-") || CommonHelper.ShpNo.ToUpper().Contains("A0"))
            {
                string shopNos = "BF-325001";
                if (shopNos.Contains(CommonHelper.ShpNo.ToUpper()))
                {
                    // The start and end bounds are the same day, so this branch can fire on one
                    // day only.
                    if ((DateTime.Parse("2016-04-27") <= System.DateTime.Now.Date) && System.DateTime.Now.Date <= DateTime.Parse("2016-04-27") && Money >= 600)
                    {

                        using (FrmWeiXin fm = new FrmWeiXin(txtSaleNo.ToString(),Money.ToString()))
                        {
                            fm.ShowDialog();
                        }
                    }

                }
            }

        }
        #endregion
         #region 父亲节 1500 买订单金额   xfTotal xfTotal
        /// <summary>
        //获取总销售金额
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static decimal SurpriseSales(DataTable dt)
        {
            // Sums column 3 × column 4 × column 5 over every row whose column 0 is not exactly
            // "#C00" (case-sensitive), stores the total in S_sale1 and returns it. Example: rows
            // (100, 0.8, 2) and (50, 1, 1) give 160 + 50 = 210. An empty table gives 0, and a cell
            // that does not parse as a decimal makes decimal.Parse throw.
            decimal Surprise = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i][0].ToString() != "#C00")
                {
                    Surprise += (decimal.Parse(dt.Rows[i][3].ToString()) * decimal.Parse(dt.Rows[i][4].ToString())) * decimal.Parse(dt.Rows[i][5].ToString());
                }
            }
            S_sale1 = Surprise;

            return S_sale1 ;
        }
        #endregion

         #region 亚太专实惠 1000 买订单金额
        /// <summary>
        //获取总销售金额
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static double Surpriseminagio(DataTable dt)
        { 
            // Returns the smallest column 4 value, starting from 1, so an empty table or one with
            // all values above 1 returns 1. Example: 0.9, 0.75 and 1.2 give 0.75. No other column
            // is read, and S_sale1 is left untouched.
            double fldiscount=0;
            double fltotdiscount=1;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                fldiscount=double.Parse(dt.Rows[i][4].ToString());
                if (fldiscount <= fltotdiscount)
                {
                    fltotdiscount = fldiscount;
                }
            }
            return fltotdiscount;
        }
        
        #endregion
       /// <summary>
       /// Uses the same product and the same S_sale1 overwrite as SurpriseSales, but counts only
       /// rows whose column 4 is at least 0.88 and whose column 10 equals the category text in the
       /// condition exactly. Example: a row in that category with column 4 of 0.85 is skipped.
       /// </summary>
       public static decimal SurpriseSales2016(DataTable dt)
        {
            decimal Surprise = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (decimal.Parse(dt.Rows[i][4].ToString()) >= 0.88m && dt.Rows[i][10].ToString() == "內衣類" && dt.Rows[i][0].ToString() != "#C00")
                {
                    Surprise += (decimal.Parse(dt.Rows[i][3].ToString()) * decimal.Parse(dt.Rows[i][4].ToString())) * decimal.Parse(dt.Rows[i][5].ToString());
                }
            }
            S_sale1 = Surprise;

            return S_sale1 ;
        }
       /// <summary>
       /// Counts rows whose column 4 lies between 0.3 and 0.7 inclusive and whose column 10 matches
       /// either of two category texts, "#C00" excluded. The two halves of the condition differ
       /// only in the category text. Example: 0.7 and 0.3 count, while 0.71 and 0.29 do not.
       /// </summary>
       public static decimal SurpriseSales37(DataTable dt)
       {
           decimal Surprise = 0;
           for (int i = 0; i < dt.Rows.Count; i++)
           {
               if ((decimal.Parse(dt.Rows[i][4].ToString()) <= 0.7m && decimal.Parse(dt.Rows[i][4].ToString()) >= 0.3m && dt.Rows[i][10].ToString() == "外衣類" && dt.Rows[i][0].ToString() != "#C00") || (decimal.Parse(dt.Rows[i][4].ToString()) <= 0.7m && decimal.Parse(dt.Rows[i][4].ToString()) >= 0.3m && dt.Rows[i][10].ToString() == "正裝類" && dt.Rows[i][0].ToString() != "#C00"))
               {
                   Surprise += (decimal.Parse(dt.Rows[i][3].ToString()) * decimal.Parse(dt.Rows[i][4].ToString())) * decimal.Parse(dt.Rows[i][5].ToString());
               }
           }
           S_sale1 = Surprise;

           return S_sale1;
       }
       /// <summary>
       /// Counts rows whose column 4 is at least 0.5, "#C00" excluded, and overwrites S_sale1 with
       /// the total.
       /// </summary>
       public static decimal SurpriseSales5(DataTable dt)
       {
           decimal Surprise = 0;
           for (int i = 0; i < dt.Rows.Count; i++)
           {
               if (decimal.Parse(dt.Rows[i][4].ToString()) >= 0.5m && dt.Rows[i][0].ToString() != "#C00")
               {
                   Surprise += (decimal.Parse(dt.Rows[i][3].ToString()) * decimal.Parse(dt.Rows[i][4].ToString())) * decimal.Parse(dt.Rows[i][5].ToString());
               }
           }
           S_sale1 = Surprise;

           return S_sale1;
       }
       /// <summary>
       /// Works like SurpriseSales5 with a floor of 0.7 and also excludes rows coded exactly
       /// "MW721". Both code comparisons are case-sensitive.
       /// </summary>
       public static decimal SurpriseSales7(DataTable dt)
       {
           decimal Surprise = 0;
           for (int i = 0; i < dt.Rows.Count; i++)
           {
               if (decimal.Parse(dt.Rows[i][4].ToString()) >= 0.7m && dt.Rows[i][0].ToString() != "#C00" && dt.Rows[i][0].ToString() != "MW721")
               {
                   Surprise += (decimal.Parse(dt.Rows[i][3].ToString()) * decimal.Parse(dt.Rows[i][4].ToString())) * decimal.Parse(dt.Rows[i][5].ToString());
               }
           }
           S_sale1 = Surprise;

           return  S_sale1;
       }
        #region 父情节赠送优惠券 2015/6/9-6/29
        /// <summary>
        ///  循环购物车判断1000元赠送优惠券
        /// </summary>
        /// <param name="dt"></param>
        public static void Father2015(DataTable dt, string Money)
        {
            // Each branch has its own shop test and day window, then runs the same steps. Money
            // allows one gift unit per full 1000. Rows coded 9030C or 9536 (compared
            // case-insensitively) get column 4 set to 0 while the running column 5 total stays
            // within that count, and a message appears if the total goes over. Example: Money
            // "2500" gives a limit of 2; gift rows with quantities 1 and 2 reach running totals 1
            // and 3, so only the first is zeroed and the message shows. Rows are changed in place
            // in the caller's table.
            string shopNos = "BF-359001BF-286001BF-242001BF-303001BF-110001BF-368001BF-283001BF-367001BF-240001BF-362001BF-315001BF-316001BF-341001BF-317001BF-373001BF-295001BF-281001BF-351001BF-360001BF-33301BF-33401BF-309001BF-377001BF-358001BF-336001BF-335001BF-344001BF-364001BF-366001BF-384001BF-276001BF-323001BF-382001";
            if (shopNos.Contains(CommonHelper.ShpNo.ToUpper()))
            {
                if ((DateTime.Parse("2015-06-09") <= System.DateTime.Now.Date) && System.DateTime.Now.Date <= DateTime.Parse("2015-06-28"))
                {
                    // Money is trimmed and then parsed; non-numeric text throws here.
                    decimal S_sale = decimal.Parse(Money.Trim());
                    // The cast applies to S_sale before the division and truncates it, so 1999.99
                    // becomes 1999 and the limit is 1. A value outside the int range throws
                    // OverflowException.
                    int iProquantity = (int)S_sale / 1000;
                    int iProquantity1 = 0;
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Below 1000 nothing is counted, so the running total stays 0 and no
                        // message appears.
                        if (S_sale >= 1000)
                        {
                            // Gift rows are zeroed only while the running gift quantity is
                            // within the limit. A row that takes it over the limit keeps its
                            // rate, and the message below is shown.
                            if (dr[0].ToString().ToUpper() == "9030C" || dr[0].ToString().ToUpper() == "9536")
                            {
                                iProquantity1 = iProquantity1 + int.Parse(dr[5].ToString());
                                // With a limit of 2 and three single-unit gift rows, the running
                                // totals are 1, 2 and 3, so the first two rows are zeroed and the
                                // third is not.
                                if (iProquantity1 <= iProquantity)
                                    dr[4] = 0d;
                            }
                        }
                    }

                    // Rows zeroed before the limit was crossed stay zeroed; the message does not
                    // restore them.
                    if (iProquantity1 > iProquantity)
                    {
                        MessageBox.Show("父情节活动礼品赠送的数量超过消费指定的数量！");
                        return;
                    }
                }
            }
            else if (CommonHelper.ShpNo.ToUpper().Contains("BF-310001"))
            {
                // From here on the test runs the other way round: the current shop number must
                // contain the code. This shop has two separate windows with a gap of days between
                // them, and nothing happens outside both.
                if ((DateTime.Parse("2015-06-09") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= DateTime.Parse("2015-06-18")) || (DateTime.Parse("2015-06-23") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= DateTime.Parse("2015-06-28")))
                {
                    decimal S_sale = decimal.Parse(Money.Trim());
                    int iProquantity = (int)S_sale / 1000;
                    int iProquantity1 = 0;
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (S_sale >= 1000)
                        {
                            if (dr[0].ToString().ToUpper() == "9030C" || dr[0].ToString().ToUpper() == "9536")
                            {
                                iProquantity1 = iProquantity1 + int.Parse(dr[5].ToString());
                                if (iProquantity1 <= iProquantity)
                                    dr[4] = 0d;
                            }
                        }
                    }

                    if (iProquantity1 > iProquantity)
                    {
                        MessageBox.Show("父情节活动礼品赠送的数量超过消费指定的数量！");
                        return;
                    }
                }
            }
            else if (CommonHelper.ShpNo.ToUpper().Contains("BF-383001") || CommonHelper.ShpNo.ToUpper().Contains("BF-275001"))
            {
                // Two shops share this branch and one window; the steps repeat those of the first
                // branch.
                if ((DateTime.Parse("2015-06-09") <= System.DateTime.Now.Date) && System.DateTime.Now.Date <= DateTime.Parse("2015-06-25"))
                {
                    decimal S_sale = decimal.Parse(Money.Trim());
                    int iProquantity = (int)S_sale / 1000;
                    int iProquantity1 = 0;
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (S_sale >= 1000)
                        {
                            if (dr[0].ToString().ToUpper() == "9030C" || dr[0].ToString().ToUpper() == "9536")
                            {
                                iProquantity1 = iProquantity1 + int.Parse(dr[5].ToString());
                                if (iProquantity1 <= iProquantity)
                                    dr[4] = 0d;
                            }
                        }
                    }

                    if (iProquantity1 > iProquantity)
                    {
                        MessageBox.Show("父情节活动礼品赠送的数量超过消费指定的数量！");
                        return;
                    }
                }
            }
            else if (CommonHelper.ShpNo.ToUpper().Contains("BF-300001"))
            {
                // Either of the two windows is enough. The one written second lies earlier in the
                // calendar.
                if ((DateTime.Parse("2015-06-15") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= DateTime.Parse("2015-06-18")) || (DateTime.Parse("2015-06-09") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= DateTime.Parse("2015-06-11")))
                {
                    decimal S_sale = decimal.Parse(Money.Trim());
                    int iProquantity = (int)S_sale / 1000;
                    int iProquantity1 = 0;
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (S_sale >= 1000)
                        {
                            if (dr[0].ToString().ToUpper() == "9030C" || dr[0].ToString().ToUpper() == "9536")
                            {
                                iProquantity1 = iProquantity1 + int.Parse(dr[5].ToString());
                                if (iProquantity1 <= iProquantity)
                                    dr[4] = 0d;
                            }
                        }
                    }

                    if (iProquantity1 > iProquantity)
                    {
                        MessageBox.Show("父情节活动礼品赠送的数量超过消费指定的数量！");
                        return;
                    }
                }
            }
            else if (CommonHelper.ShpNo.ToUpper().Contains("BF-370001"))
            {
                // Same steps as the branches above, with a shorter window for this shop.
                if ((DateTime.Parse("2015-06-09") <= System.DateTime.Now.Date) && System.DateTime.Now.Date <= DateTime.Parse("2015-06-18"))
                {
                    decimal S_sale = decimal.Parse(Money.Trim());
                    int iProquantity = (int)S_sale / 1000;
                    int iProquantity1 = 0;
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (S_sale >= 1000)
                        {
                            if (dr[0].ToString().ToUpper() == "9030C" || dr[0].ToString().ToUpper() == "9536")
                            {
                                iProquantity1 = iProquantity1 + int.Parse(dr[5].ToString());
                                if (iProquantity1 <= iProquantity)
                                    dr[4] = 0d;
                            }
                        }
                    }

                    if (iProquantity1 > iProquantity)
                    {
                        MessageBox.Show("父情节活动礼品赠送的数量超过消费指定的数量！");
                        return;
                    }
                }
            }
            else if (CommonHelper.ShpNo.ToUpper().Contains("BF-345001"))
            {
                // Last branch. The message is not followed by a return because nothing else runs
                // after it.
                if ((DateTime.Parse("2015-06-23") <= System.DateTime.Now.Date) && System.DateTime.Now.Date <= DateTime.Parse("2015-06-28"))
                {
                    decimal S_sale = decimal.Parse(Money.Trim());
                    int iProquantity = (int)S_sale / 1000;
                    int iProquantity1 = 0;
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (S_sale >= 1000)
                        {
                            if (dr[0].ToString().ToUpper() == "9030C" || dr[0].ToString().ToUpper() == "9536")
                            {
                                iProquantity1 = iProquantity1 + int.Parse(dr[5].ToString());
                                if (iProquantity1 <= iProquantity)
                                    dr[4] = 0d;
                            }
                        }
                    }

                    if (iProquantity1 > iProquantity)
                    {
                        MessageBox.Show("父情节活动礼品赠送的数量超过消费指定的数量！");
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Returns 0 when no rule applies, 1 when the "#C00" lines' total quantity exceeds one per
        /// full 1000 of fl, and 2 when a "#C00" line exists but fewer than 2 units have column 4 ≥ 0.5.
        /// </summary>
        public static int ven2016(DataTable dt, decimal fl)
        {
            string str;
            // The two blocks are tested in turn, not as alternatives. When the shop is not in the
            // first list, or the first block finds no "#C00" row, control falls through to the
            // second block. That block uses a later start date and accepts only a shop number
            // contained in "BF-310001".
            if ((DateTime.Parse("2016-02-08") <= System.DateTime.Now.Date) && System.DateTime.Now.Date <= DateTime.Parse("2016-02-29"))
            {
                //分公司ID
                str = "BF-286001BF-242001BF-303001BF-110001BF-368001BF-283001BF-367001BF-240001BF-370001BF-362001BF-315001BF-316001BF-341001BF-317001BF-373001BF-275001BF-383001BF-295001BF-281001BF-351001BF-309001BF-345001BF-338001BF-359001BF-358001BF-335001BF-344001BF-389001BF-364001BF-366001BF-384001BF-276001BF-323001BF-382001BF-324001BF-387001";
               

                if (str.Contains(CommonHelper.ShpNo.ToUpper()))
                {
                    int giftLimit = 0;
                    int qualifyingQuantity = 0;

                    // The cast truncates before the division: fl 2300 gives a limit of 2. fl 999
                    // gives 0, so with at least 2 qualifying units any gift unit returns 1.
                    giftLimit = (int)fl / 1000;//优惠促销商品的数量
                    int giftQuantity = 0;
                    // This first pass sums column 5 over non-"#C00" rows whose column 4 is at
                    // least 0.5. Example: 1 unit at 0.6 plus 2 units at 0.4 give 1, which is below
                    // 2, so the first "#C00" row returns 2.
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (decimal.Parse(dr[4].ToString()) >= 0.5m && dr[0].ToString().ToUpper() != "#C00")
                        {
                            qualifyingQuantity = qualifyingQuantity + int.Parse(dr[5].ToString());
                        }
                    }
                    // Second pass. When no "#C00" row exists, the loop ends without returning and
                    // control moves on to the second block.
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (dr[0].ToString().ToUpper() == "#C00")
                        {
                            // Quantities from several "#C00" rows are summed before the limit
                            // check, so two lines of 2 each fail with a limit of 2.
                            if (qualifyingQuantity >= 2)
                            {
                                giftQuantity = giftQuantity + int.Parse(dr[5].ToString());
                                if (giftQuantity <= giftLimit)
                                {
                                    continue;
                                }
                                // Returns on the first "#C00" row that takes the sum over the
                                // limit. Rows after it are not examined.
                                return 1;
                            }
                            else
                            {
                                return 2;
                            }
                        }
                        
                    }
                }

            }
            // This is an if, not an else, so it runs after the first block falls through, even for
            // shops in the first list. Only a shop number contained in "BF-310001" passes the
            // check below.
            if ((DateTime.Parse("2016-02-16") <= System.DateTime.Now.Date) && System.DateTime.Now.Date <= DateTime.Parse("2016-02-29") )
            {
            
                str = "BF-310001";
                if (str.Contains(CommonHelper.ShpNo.ToUpper()))
                {
                    int giftLimit = 0;
                    int qualifyingQuantity = 0;
                    giftLimit = (int)fl / 1000;//优惠促销商品的数量
                    int giftQuantity = 0;
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (decimal.Parse(dr[4].ToString()) >= 0.5m && dr[0].ToString().ToUpper() != "#C00")
                        {
                            qualifyingQuantity = qualifyingQuantity + int.Parse(dr[5].ToString());
                        }
                    }
                    // Same check as the first block. Example: fl 2300 gives a limit of 2 and
                    // qualifying units are 3; "#C00" quantities 1 then 2 give running totals 1 and
                    // 3, so the second such row returns 1.
                    foreach (DataRow dr in dt.Rows)
                    {
                      
                        if (dr[0].ToString().ToUpper() == "#C00")
                        {
                            if (qualifyingQuantity >= 2)
                            {
                                giftQuantity = giftQuantity + int.Parse(dr[5].ToString());
                                if (giftQuantity <= giftLimit )
                                {
                                    continue;
                                }
                                return 1;
                            }
                            else
                            {
                                return 2;
                            }
                        }
                      
                    }
                    
                }

            }
            // Reached when today is outside both windows, when neither shop test matches, or when
            // every "#C00" row stayed within the limit.
            return 0;
        }
        /// <summary>
        /// Returns 2 if any row has column 4 below 0.7 and there is a "#C05" line, and 1 if the
        /// "#C05" lines' total quantity exceeds one per full 500 of fl. Otherwise it returns 0.
        /// </summary>
        public static int HK053(DataTable dt, decimal fl)
        {
            // i carries the result and stays 0 unless one of the returns below sets it. No date
            // window applies here; only a shop number contained in "A053" is checked.
            int i=0;
            int lowRateFound = 0;
            string str = "A053";
            if (str.Contains(CommonHelper.ShpNo.ToUpper()))
            {
                int giftQuantity = 0;
                int giftLimit = 0;

                // One gift unit is allowed per full 500 of fl, truncated: fl 1200 gives 2, so
                // "#C05" quantities 1 and 2 reach 3 at the second row and the method returns 1.
                giftLimit = (int)fl / 500;//优惠促销商品的数量
                foreach (DataRow dr in dt.Rows)
                {
                    // lowRateFound only turns on and never resets. Every row is read before any "#C05" row
                    // is checked, so row order does not matter.
                    if (decimal.Parse(dr[4].ToString()) < 0.7m)
                    {
                        lowRateFound= 1;
                       
                    } 
                }
                // The first loop read column 4 on every row, "#C05" rows included, so a "#C05" row
                // below 0.7 also leads to 2.
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr[0].ToString().ToUpper() == "#C05")
                    {
                        // When the flag is set, the first "#C05" row returns 2 before its quantity
                        // is counted.
                        if (lowRateFound==1)
                        {
                            i =2;
                            return i;
                        }
                        else
                        {
                            giftQuantity = giftQuantity + int.Parse(dr[5].ToString());
                            if (giftQuantity > giftLimit)
                            {
                                i = 1;
                                return i;
                            }
                        }
                        
                    }
                    
                }
            }

            return i;
        }
        /// <summary>
        /// Returns 1 only inside the window, and only when the current shop number is contained in
        /// "BF-345001". The result depends on CommonHelper.ShpNo and the clock alone.
        /// </summary>
        public static int syanshan(string dt,string _ShopNo)
        {
            int i = 0;
            string str="";
            if ((DateTime.Parse("2016-07-26") <= System.DateTime.Now.Date) && System.DateTime.Now.Date <= DateTime.Parse("2016-08-14"))
            {
                str = "BF-345001";
                if (str.Contains(CommonHelper.ShpNo.ToUpper()))
                {
                    i = 1;
                }
            }
            return i;
        }
        /// <summary>
        /// Returns 1 for a listed shop inside the outer window. A shop number containing
        /// "BF-370001" is set back to 0 during an inner sub-window.
        /// </summary>
        public static int anniversary96(string dt, string _ShopNo)
        {
            int i = 0;
            string str = "";
            if ((DateTime.Parse("2016-07-02") <= System.DateTime.Now.Date) && System.DateTime.Now.Date <= DateTime.Parse("2016-08-04"))
            {
                str = "BF-392001BF-286001BF-242001BF-303001BF-110001BF-368001BF-283001BF-367001BF-240001BF-362001BF-315001BF-316001BF-317001BF-373001BF-275001BF-383001BF-287001BF-295001BF-281001BF-351001BF-309001BF-310001BF-359001BF-338001BF-335001BF-344001BF-389001BF-364001BF-366001BF-384001BF-382001BF-324001BF-387001BF-370001";
                if (str.Contains(CommonHelper.ShpNo.ToUpper()))
                {
                    i = 1;
                }
           
                // The inner test runs after the list test, so it overrides a 1 set just above. Its
                // window lies inside the outer one.
                if ((DateTime.Parse("2016-07-20") <= System.DateTime.Now.Date) && System.DateTime.Now.Date <= DateTime.Parse("2016-07-31"))
                {
                    if (CommonHelper.ShpNo.ToUpper().Contains("BF-370001")
                        )
                    {
                        i = 0;
                    } 

                }
            }
            return i;
        }
        /// <summary>
        /// 清空数据库log
        /// </summary>
        public static void syslogclear()
        {
            // The statements run in this order against the POS database. The first two truncate
            // the transaction log without backing it up, and the shrink then releases free space
            // from the database files.
            string sql1 = "DUMP TRANSACTION POS WITH NO_LOG ";
            string sql2 = "BACKUP LOG POS WITH NO_LOG ";
            string sql3 = "DBCC SHRINKDATABASE(POS) ";
            DbHelperSQL.ExecuteSql(sql1);
            DbHelperSQL.ExecuteSql(sql2);
            DbHelperSQL.ExecuteSql(sql3);
        }
        /// <summary>
        /// 清除库存多余的数据
        /// </summary>
        public static void dailystockclear()
        {
            string cutoffDate, StrSQL;
            object rowCount;
            //判断多余数据
            cutoffDate = DateTime.Now.AddYears(-2).ToString("yyyy-MM-dd");
            StrSQL = "select count(*) from [POS].[dbo].[DaliyStock] where [UpdateDate]<'" + cutoffDate + "'";
            // The count only gates the work: when it is 0, neither the delete nor the log clearing
            // runs.
            rowCount = DbHelperSQL.ExecuteScalar(StrSQL);
            if (Convert.ToInt32(rowCount) > 0)
            {
                    string sql = "delete [POS].[dbo].[DaliyStock] where [UpdateDate]<'" + cutoffDate + "'";
                    DbHelperSQL.ExecuteSql(sql);
                    // Log clearing runs only after rows have been deleted, never on its own from
                    // this method.
                    syslogclear();
            }
        }
        /// <summary>
        /// Returns 1 for a listed shop inside the outer window unless an exclusion below matches
        /// the current shop number and day; each exclusion returns 0 at once. Every exclusion
        /// yields the same 0, so their order does not change the result. Day numbers below count
        /// from the window's first day as day 1.
        /// </summary>
        public static int Merry12(string dt, string _ShopNo)
        {
            int i = 0;
            string str = "";
            if ((DateTime.Parse("2015-12-11") <= System.DateTime.Now.Date) && System.DateTime.Now.Date <= DateTime.Parse("2016-01-03"))
            {
                str = "BF-286001BF-242001BF-303001BF-110001BF-368001BF-283001BF-367001BF-240001BF-370001BF-362001BF-373001BF-275001BF-383001BF-295001BF-281001BF-351001BF-309001BF-310001BF-377001BF-345001BF-338001BF-359001BF-358001BF-335001BF-344001BF-364001BF-366001BF-384001BF-276001BF-382001BF-387001BF-317001BF-316001A054A053BF-324001";
                if (str.Contains(CommonHelper.ShpNo.ToUpper()))
                {
                    // Set before the exclusions so that a listed shop matching none of them
                    // returns 1.
                    i = 1;
                    //排除个别日期不参加双旦
                    if (DateTime.Parse("2015-12-31") == System.DateTime.Now.Date)
                    {
                        // On day 21 of the window, shop numbers containing any of these three
                        // codes get 0.
                        if (CommonHelper.ShpNo.ToUpper().Contains("BF-286001") ||
                            CommonHelper.ShpNo.ToUpper().Contains("BF-110001") || CommonHelper.ShpNo.ToUpper().Contains("BF-283001"))
                        {
                            i = 0;
                            return i;
                        }
                    }
                    // These three shops are excluded on days 1 to 3.
                    if (DateTime.Parse("2015-12-11") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= DateTime.Parse("2015-12-13"))
                    {
                        if (
                            CommonHelper.ShpNo.ToUpper().Contains("BF-367001") ||
                            CommonHelper.ShpNo.ToUpper().Contains("BF-370001") ||
                            CommonHelper.ShpNo.ToUpper().Contains("BF-310001"))
                        {
                            i = 0;
                            return i;
                        }
                    }
                    // This shop is excluded on days 1 to 10 and takes part from day 11 on.
                    if (System.DateTime.Now.Date < DateTime.Parse("2015-12-21") &&
                        CommonHelper.ShpNo.ToUpper().Contains("BF-275001"))
                    {
                        i = 0;
                        return i;
                    }
                    // This shop is excluded on days 1 and 2 only.
                    if (
                        DateTime.Parse("2015-12-11") <= System.DateTime.Now.Date &&
                        System.DateTime.Now.Date <= DateTime.Parse("2015-12-12") &&
                        CommonHelper.ShpNo.ToUpper().Contains("BF-383001"))
                    {
                        i = 0;
                        return i;
                    }
                    // This shop is excluded on days 8 to 10.
                    if (DateTime.Parse("2015-12-18") <= System.DateTime.Now.Date &&
                        System.DateTime.Now.Date <= DateTime.Parse("2015-12-20") &&
                        CommonHelper.ShpNo.ToUpper().Contains("BF-309001"))
                    {
                        i = 0;
                        return i;
                    }
                    // BF-316001 has three separate exclusions (days 7–10, 14–17 and 21–24), so it
                    // takes part only on days 1–6, 11–13 and 18–20.
                    if (DateTime.Parse("2015-12-17") <= System.DateTime.Now.Date &&
                        System.DateTime.Now.Date <= DateTime.Parse("2015-12-20") &&
                        CommonHelper.ShpNo.ToUpper().Contains("BF-316001"))
                    {
                        i = 0;
                        return i;
                    }
                    if (DateTime.Parse("2015-12-24") <= System.DateTime.Now.Date &&
                        System.DateTime.Now.Date <= DateTime.Parse("2015-12-27") &&
                        CommonHelper.ShpNo.ToUpper().Contains("BF-316001"))
                    {
                        i = 0;
                        return i;
                    }

                    if (DateTime.Parse("2015-12-31") <= System.DateTime.Now.Date &&
                        System.DateTime.Now.Date <= DateTime.Parse("2016-01-03") &&
                        CommonHelper.ShpNo.ToUpper().Contains("BF-316001"))
                    {
                        i = 0;
                        return i;
                    }
                    // BF-317001 is excluded on days 7–10, 11–17 and 21–24, which leaves days 1–6
                    // and 18–20.
                    if (
                        DateTime.Parse("2015-12-17") <= System.DateTime.Now.Date &&
                        System.DateTime.Now.Date <= DateTime.Parse("2015-12-20") &&
                        CommonHelper.ShpNo.ToUpper().Contains("BF-317001"))
                    {
                        i = 0;
                        return i;
                    }
                    if (
                        DateTime.Parse("2015-12-21") <= System.DateTime.Now.Date &&
                        System.DateTime.Now.Date <= DateTime.Parse("2015-12-27") &&
                        CommonHelper.ShpNo.ToUpper().Contains("BF-317001"))
                    {
                        i = 0;
                        return i;
                    }
                    if (
                        DateTime.Parse("2015-12-31") <= System.DateTime.Now.Date &&
                        System.DateTime.Now.Date <= DateTime.Parse("2016-01-03") &&
                        CommonHelper.ShpNo.ToUpper().Contains("BF-317001"))
                    {
                        i = 0;
                        return i;
                    }
                    //特批促销
                    if (
                        DateTime.Parse("2015-12-11") <= System.DateTime.Now.Date &&
                        System.DateTime.Now.Date <= DateTime.Parse("2015-12-16") &&
                        CommonHelper.ShpNo.ToUpper().Contains("A054"))
                    {
                        i = 0;
                        return i;
                    }
                    // This exclusion spans the whole outer window, so a shop number containing
                    // "A053" gets 0 on every day of it.
                    if (
                        DateTime.Parse("2015-12-11") <= System.DateTime.Now.Date &&
                        System.DateTime.Now.Date <= DateTime.Parse("2016-01-03") &&
                        CommonHelper.ShpNo.ToUpper().Contains("A053"))
                    {
                        i = 0;
                        return i;
                    }
                    // BF-324001 is excluded on days 1 to 21, which leaves only the last three days
                    // of the window.
                    if (
                        DateTime.Parse("2015-12-11") <= System.DateTime.Now.Date &&
                        System.DateTime.Now.Date <= DateTime.Parse("2015-12-31") &&
                        CommonHelper.ShpNo.ToUpper().Contains("BF-324001"))
                    {
                        i = 0;
                        return i;
                    }
                }
            }
            return i;
        }
        public static int huodong319(string dt, string _ShopNo)
        {
            // Returns 1 for a listed shop inside the window, with the exclusions below returning 0
            // on some days. BF-345001 and BF-335001 are both out on the first three days: one test
            // uses < and the other <=, and both end on the same day. BF-309001 is out on days 7 to
            // 9.
            int i = 0;
            string str = "";
            if ((DateTime.Parse("2016-03-19") <= System.DateTime.Now.Date) && System.DateTime.Now.Date <= DateTime.Parse("2016-03-31"))
            {
                str = "BF-286001BF-242001BF-303001BF-110001BF-368001BF-283001BF-367001BF-240001BF-362001BF-315001BF-316001BF-317001BF-373001BF-275001BF-383001BF-295001BF-281001BF-351001BF-309001BF-310001BF-345001BF-338001BF-359001BF-335001BF-344001BF-389001BF-364001BF-366001BF-384001BF-276001BF-382001BF-324001BF-387001";
                if (str.Contains(CommonHelper.ShpNo.ToUpper()))
                {
                    i = 1;
                    if (System.DateTime.Now.Date < DateTime.Parse("2016-03-22")
                        && CommonHelper.ShpNo.ToUpper().Contains("BF-345001"))
                    {
                        i = 0;
                        return i;
                    }
                    if (System.DateTime.Now.Date <= DateTime.Parse("2016-03-21") &&
                        CommonHelper.ShpNo.ToUpper().Contains("BF-335001"))
                    {
                        i = 0;
                        return i;
                    }
                    if (DateTime.Parse("2016-03-25") <= System.DateTime.Now.Date &&
                        System.DateTime.Now.Date <= DateTime.Parse("2016-03-27") &&
                        CommonHelper.ShpNo.ToUpper().Contains("BF-309001"))
                    {
                        i = 0;
                        return i;
                    }
                }
            }
            return i;
        }
        /// <summary>
        /// 5.13 活动
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="_ShopNo"></param>
        /// <returns></returns>
        public static int huodong513(string dt, string _ShopNo)
        {
            // Returns 1 for a listed shop inside the window. The exclusions below return 0 for
            // BF-110001 on day 15, for BF-367001 on days 7 to 17 and for BF-286001 on days 1 to 5,
            // counting the window's first day as day 1.
            int i = 0;
            string str = "";
            if ((DateTime.Parse("2016-05-13") <= System.DateTime.Now.Date) && System.DateTime.Now.Date <= DateTime.Parse("2016-06-02"))
            {
                str = "BF-367001BF-286001BF-242001BF-303001BF-368001BF-283001BF-240001BF-370001BF-362001BF-315001BF-316001BF-317001BF-373001BF-275001BF-383001BF-295001BF-281001BF-351001BF-309001BF-310001BF-345001BF-359001BF-335001BF-344001BF-389001BF-364001BF-366001BF-384001BF-323001BF-382001BF-324001BF-387001BF-110001";
                if (str.Contains(CommonHelper.ShpNo.ToUpper()))
                {
                    // Set before the exclusions so that a listed shop matching none of them
                    // returns 1.
                    i = 1;
                    if (DateTime.Parse("2016-05-27") == System.DateTime.Now.Date && CommonHelper.ShpNo.ToUpper().Contains("BF-110001"))
                    {
                        i = 0;
                        return i;
                    }
                    if (DateTime.Parse("2016-05-19") <= System.DateTime.Now.Date &&
                        System.DateTime.Now.Date <= DateTime.Parse("2016-05-29") &&
                        CommonHelper.ShpNo.ToUpper().Contains("BF-367001"))
                    {
                        i = 0;
                        return i;
                    }
                    if (DateTime.Parse("2016-05-13") <= System.DateTime.Now.Date &&
                        System.DateTime.Now.Date <= DateTime.Parse("2016-05-17") &&
                        CommonHelper.ShpNo.ToUpper().Contains("BF-286001"))
                    {
                        i = 0;
                        return i;
                    }
                }
            }
            return i;
        }
    }
}
