/*
 * Shows a till form that turns a sale amount into a voucher value and a voucher code, saves them
 * and displays the result. A constructor stores the sale fields and a three-character code prefix.
 * _SaveDataInfo then runs, either straight from the second constructor when the shop number
 * contains "A0", or from the button once the phone number passes IsMobilePhone. It asks
 * Calculation for the voucher amount from today's date and CommonHelper.ShpNo, builds codes with
 * GetRandom, isExsit and getTreeNumRandom, all fed by NextRandomInt, and writes through
 * AttendClass before showing the text in txt_CJH.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace PosClient
{
    public partial class FrmLotteryGod : Form
    {
        /// <summary>
        /// Sale receipt number, used as the key passed to AttendClass.InsertLotteryData; it stays
        /// empty when the parameterless constructor is used.
        /// </summary>
        private string _salesNo = "";//小票号
        /// <summary>
        /// Last candidate code built by isExsit, made of codePrefix followed by three digits; it is
        /// overwritten on each retry.
        /// </summary>
        private string strRan = "";//卡号
        /// <summary>
        /// Three characters cut from the shop number, or the value given to the second constructor;
        /// that constructor clears it when the shop number contains "A0".
        /// </summary>
        private string codePrefix = "";
        /// <summary>
        /// Passed to AttendClass.UpdateVIPStatus, but only after the lottery record is saved.
        /// </summary>
        private string Vip = "";
        /// <summary>
        /// Kept as text and parsed in _SaveDataInfo; with the default "0.00", Calculation returns
        /// 0, so no voucher row is sent unless the second constructor sets an amount.
        /// </summary>
        private string strAmount = "0.00";//消费金额
        /// <summary>
        /// Joined into the saved record and into the displayed draw code as Ss + "," + stimes.
        /// </summary>
        private string Ss = "";
        /// <summary>
        /// Number of draws; a value above 0 makes _SaveDataInfo show the draw code.
        /// </summary>
        private int stimes = 0;//抽奖次数
        /// <summary>
        /// 销售时使用
        /// </summary>
        public FrmLotteryGod()
        {
            InitializeComponent();
            // Substring needs at least four characters in this branch and six in the other.
            // Example: "BF-388001" has no "A0", so Substring(3, 3) gives "388".
            if (CommonHelper.ShpNo.Contains("A0"))//如果为text店 shpNo为一位
            {
                codePrefix = CommonHelper.ShpNo.Substring(1, 3);
            }
            else
            {
                codePrefix = CommonHelper.ShpNo.Substring(3, 3);
            }
        }
        /// <summary>
        /// 退货使用
        /// </summary>
        public FrmLotteryGod(string SalesNo, string Ran, string _vip, decimal Money,string ss, decimal lovecount)
        {
            // Runs first so that the controls hidden below already exist.
            InitializeComponent();
            this._salesNo = SalesNo;
            this.codePrefix = Ran;
            this.Vip = _vip;
            this.strAmount = Money.ToString();
            this.Ss = ss;
            // The cast drops the fraction, e.g. 2.9 becomes 2.
            this.stimes = (int)lovecount;
            //如果是澳门销售是无需生成电子券
            if (CommonHelper.ShpNo.Contains("A0"))
            {
                // For these shops the phone fields are hidden and the save runs at once, while the
                // phone box is still empty, so no phone number is sent; the button is then hidden
                // so the form cannot save a second time.
                this.codePrefix = "";
                this.lab_sj.Visible = false;
                this.lab_sjh.Visible = false;
                this.label4.Visible = false;
                _SaveDataInfo();
                this.btn_sumit.Visible = false;
            }
        }
        /// <summary>
        /// 点击获取优惠券
        /// </summary>
        private void btn_sumit_Click(object sender, EventArgs e)
        {
            //验证手机号是否输入
            if (this.lab_sjh.Text == "")
            {
                // Checked before the pattern so an empty box gets its own message.
                MessageBox.Show("请输入手机号.");
                return;
            }
            //验证手机号是否符合要求
            if (IsMobilePhone(this.lab_sjh.Text))
            {
                // The button is disabled only after a save, so an invalid number leaves it usable
                // for another try.
                _SaveDataInfo();
                this.btn_sumit.Enabled = false;
            }
            else
            {
                MessageBox.Show("输入的手机号有误，请检查.");
            }
        }
        /// <summary>
        /// 方法说明：插入数据
        /// </summary>
        public void _SaveDataInfo()
        {
            //获取手机号
            string sjh = this.lab_sjh.Text;
            //抽奖金额
            decimal Amount = 0.0000m;
            // decimal.Parse throws if the text is not a number; the text comes from the field
            // default or from Money.ToString().
            decimal Money = decimal.Parse(this.strAmount);//获取消费金额
            Amount = Calculation(Money);
            //抽奖码
            strRan = codePrefix + GetRandom();
            // isExsit draws again until AttendClass.GetPinCode reports the code as absent;
            // afterwards strRan holds the same value it returns.
            string CJH = this.isExsit(strRan);

            DateTime tNow = DateTime.Now;
            string strDate = DateTime.Now.ToString("yyyy-MM-dd");
            // One letter plus three digits from 100 to 998, e.g. "W" + "123" gives "W123". The
            // letter stays "P" when today falls in none of the windows below. Each window includes
            // both end dates, compares dates only, and the first match sets the letter.
            string PinCode = "P" + getTreeNumRandom();//金额代码
            //9月活动
            if (DateTime.Parse("2016-09-01") <= System.DateTime.Now.Date && (System.DateTime.Now.Date <= System.DateTime.Parse("2016-09-30")))
            {
                PinCode = "P" + getTreeNumRandom();
            }
            else if (DateTime.Parse("2016-10-01") <= System.DateTime.Now.Date && (System.DateTime.Now.Date <= System.DateTime.Parse("2016-11-07")))
            {
                PinCode = "L" + getTreeNumRandom();
            }
            else if (DateTime.Parse("2016-11-08") <= System.DateTime.Now.Date && (System.DateTime.Now.Date <= System.DateTime.Parse("2016-11-30")))
            {
                PinCode = "K" + getTreeNumRandom();
            }
            else if (DateTime.Parse("2016-12-01") <= System.DateTime.Now.Date && (System.DateTime.Now.Date <= System.DateTime.Parse("2017-1-09")))
            {
                PinCode = "J" + getTreeNumRandom();
            }
            else if (DateTime.Parse("2017-1-10") <= System.DateTime.Now.Date && (System.DateTime.Now.Date <= System.DateTime.Parse("2017-2-7")))
            {
                PinCode = "M" + getTreeNumRandom();
            }
            else if (DateTime.Parse("2017-2-8") <= System.DateTime.Now.Date && (System.DateTime.Now.Date <= System.DateTime.Parse("2017-3-16")))
            {
                PinCode = "N" + getTreeNumRandom();
            }
            else if (DateTime.Parse("2017-3-17") <= System.DateTime.Now.Date && (System.DateTime.Now.Date <= System.DateTime.Parse("2017-4-21")))
            {
                //388001为T台 代号为娱
                if (CommonHelper.ShpNo.ToUpper() == "BF-388001")
                {
                    // Both inner branches pick "B", so shop "BF-388001" gets the same letter as
                    // the other shops in this window.
                    PinCode = "B" + getTreeNumRandom();
                }
                else if (DateTime.Parse("2017-3-17") <= System.DateTime.Now.Date && (System.DateTime.Now.Date <= System.DateTime.Parse("2017-4-21")))
                {
                    PinCode = "B" + getTreeNumRandom();
                }
            }
            else if (DateTime.Parse("2017-4-22") <= System.DateTime.Now.Date && (System.DateTime.Now.Date <= System.DateTime.Parse("2017-5-18")))
            {
                PinCode = "V" + getTreeNumRandom();
            }
            else if (DateTime.Parse("2017-5-19") <= System.DateTime.Now.Date && (System.DateTime.Now.Date <= System.DateTime.Parse("2017-6-8")))
            {
                PinCode = "C" + getTreeNumRandom();
            }
            else if (DateTime.Parse("2017-6-9") <= System.DateTime.Now.Date && (System.DateTime.Now.Date <= System.DateTime.Parse("2017-7-7")))
            {
                PinCode = "X" + getTreeNumRandom();
            }
            else if (DateTime.Parse("2017-8-2") <= System.DateTime.Now.Date && (System.DateTime.Now.Date <= System.DateTime.Parse("2017-9-30")))
            {
                PinCode = "Z" + getTreeNumRandom();
            }
            else if (DateTime.Parse("2017-12-08") <= System.DateTime.Now.Date && (System.DateTime.Now.Date <= System.DateTime.Parse("2017-12-31")))
            {
                PinCode = "A" + getTreeNumRandom();
            }
            else if (DateTime.Parse("2018-01-01") <= System.DateTime.Now.Date && (System.DateTime.Now.Date <= System.DateTime.Parse("2018-01-31")))
            {
                PinCode = "G" + getTreeNumRandom();
            }
            else if (DateTime.Parse("2018-02-01") <= System.DateTime.Now.Date && (System.DateTime.Now.Date <= System.DateTime.Parse("2018-02-28")))
            {
                PinCode = "D" + getTreeNumRandom();
            }
            else if (DateTime.Parse("2018-03-01") <= System.DateTime.Now.Date && (System.DateTime.Now.Date <= System.DateTime.Parse("2018-03-31")))
            {
                PinCode = "Q" + getTreeNumRandom();
            }
            else if (DateTime.Parse("2018-04-01") <= System.DateTime.Now.Date && (System.DateTime.Now.Date <= System.DateTime.Parse("2018-04-30")))
            {
                PinCode = "T" + getTreeNumRandom();
            }
            else if (DateTime.Parse("2018-05-01") <= System.DateTime.Now.Date && (System.DateTime.Now.Date <= System.DateTime.Parse("2018-06-12")))
            {
                PinCode = "S" + getTreeNumRandom();
            }
            else if (DateTime.Parse("2018-06-13") <= System.DateTime.Now.Date && (System.DateTime.Now.Date <= System.DateTime.Parse("2018-07-02")))
            {
                PinCode = "W" + getTreeNumRandom();
            }
            //插入微信端数据
            if (Amount > 0)
            {
                // The voucher row is sent only when Calculation returned a positive amount. A
                // phone number of only spaces is sent as an empty string; any other number is sent
                // untrimmed.
                if (sjh.Trim() == "")
                {
                    AttendClass.InsertDataweixin("", PinCode, Amount);
                }
                else
                {
                    AttendClass.InsertDataweixin(sjh, PinCode, Amount);
                }
            }
            // Example record: PinCode "W123", Amount 846 and stimes 2 give "W123846/" + Ss + ",2".
            // The display text and the VIP update happen only when this call returns true.
            if (AttendClass.InsertLotteryData(_salesNo, PinCode + Amount.ToString() + "/" + Ss + "," + stimes))
            {

                // Stays as the bare PinCode when neither Amount nor stimes is above 0.
                this.txt_CJH.Text = PinCode;
                if (Amount > 0 && stimes > 0)
                {
                    txt_CJH.Text = "代金券" + PinCode + " / 抽奖码" + Ss + "," + stimes;
                }
                else if (stimes > 0)
                {
                    txt_CJH.Text = "抽奖码" + Ss + "," + stimes;
                }
                else if (Amount > 0)
                {
                    txt_CJH.Text = "代金券激活码：" + PinCode + " 金额：" + Amount;
                }

                //更新VIP资料
                AttendClass.UpdateVIPStatus(Vip);
            }
        }
        /// <summary>
        /// 判断是否在数据库已经存在
        /// </summary>
        /// <param name="strCode"></param>
        public string isExsit(string strCode)
        {
            // The code returned is the first candidate that is not yet in the database; strRan
            // holds the same value.
            string CallCode = strCode;
            // Recursive: each level checks one candidate, so the depth equals the number of codes
            // that were already taken.
            bool IsExsit = AttendClass.GetPinCode(strCode);//判断条码是否已存在
            if (IsExsit == true)
            {
                // The prefix is reused and only the three digits are drawn again.
                strRan = codePrefix;
                strRan = strRan + GetRandom();//如果已存在，重新随机生成卡号
                CallCode = this.isExsit(strRan);//重新判断
            }
            return CallCode;
        }
        /// <summary>
        /// 获取3个随机数
        /// </summary>
        /// <returns>随机数</returns>
        public string GetRandom()
        {
            int tran = 0;
            // The upper bound is exclusive, so tran is 0 to 998; it is padded to three digits,
            // e.g. 7 becomes "007" and 42 becomes "042".
            tran = NextRandomInt(0, 999);
            if (tran < 10)
            {
                return "00" + tran.ToString();
            }
            else if (tran < 100)
            {
                return "0" + tran.ToString();
            }
            else
            {
                return tran.ToString();
            }
        }
        /// <summary>
        /// Replaces tmp with a new random value while it matches an entry of arrNum, and returns
        /// a value that matches none of them.
        /// </summary>
        public int getNum(int[] arrNum, int tmp, int minValue, int maxValue, Random ra)
        {
            // Any match replaces tmp and restarts the scan from the first entry through recursion,
            // so the returned value differs from every entry.
            for (int i = 0; i <= arrNum.Length - 1; i++)
            {
                if (arrNum[i] == tmp)
                {
                    // Random.Next excludes maxValue, so results lie from minValue to maxValue − 1.
                    tmp = ra.Next(minValue, maxValue);
                    return getNum(arrNum, tmp, minValue, maxValue, ra);
                }
            }
            return tmp;
        }
        /// <summary>
        /// 验证是否为手机号
        /// </summary>
        /// <param name="phone"></param>
        /// <returns></returns>
        public bool IsMobilePhone(string phone)
        {
            // Accepts an 11-digit mobile number starting 13, 15, 17 or 18, with an optional
            // leading 0, e.g. "13812345678". It also accepts a 7- or 8-digit number that does not
            // start with 0, with an optional area code: 010, 021 to 023, or 0 followed by three
            // digits whose first is 3 to 9.
            return System.Text.RegularExpressions.Regex.IsMatch(phone, @"^((0?1[3578]\d{9})|((0(10|2[1-3]|[3-9]\d{2}))?[1-9]\d{6,7}))$");
        }
        /// <summary>
        /// 获取优惠券码
        /// </summary>
        /// <returns></returns>
        public string getTreeNumRandom()
        {
            int tran;
            int max = 999;//随机最大是999
            int min = 100;//随机最小是100
            // max is exclusive in NextRandomInt, so values run from 100 to 998 and the text is
            // always three digits.
            tran = NextRandomInt(min, max);//生成随机数
            return tran.ToString().Trim();
        }

        /// <summary>
        /// Returns a value from minValue to maxValue − 1, drawn from a cryptographic generator.
        /// </summary>
        private static int NextRandomInt(int minValue, int maxValue)
        {
            uint range = (uint)(maxValue - minValue);
            // limit is the largest multiple of range that fits in a uint; values at or above it
            // are drawn again so every remainder is equally likely. For range 999, limit is 999 ×
            // 4299266 = 4294966734.
            uint limit = uint.MaxValue - uint.MaxValue % range;
            byte[] buffer = new byte[4];
            uint value;
            // A new generator is created and disposed on every call.
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                do
                {
                    rng.GetBytes(buffer);
                    value = BitConverter.ToUInt32(buffer, 0);
                } while (value >= limit);
            }
            // value is below limit, so value % range lies from 0 to range − 1.
            return (int)(minValue + value % range);
        }

        /// <summary>
        /// 抽奖计算方法
        /// </summary>
        /// <param name="Amount">小票所有原价折扣合计</param>
        /// <returns></returns>
        public decimal Calculation(decimal Amount)
        {
            decimal JEPrice = 0;
            //i整数是符合的抽奖次数，j余数
            int i = 0, j = 0;
            // Default rule when no window below matches: 200 per full 2000, e.g. 4500 gives 2 ×
            // 200 = 400. Casting to int drops the cents first.
            j = (int)Amount / 2000;
            JEPrice = Convert.ToDecimal((j * 200));
            //2016/09/01日-2016/09/30日
            if ((DateTime.Parse("2016-09-01") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= System.DateTime.Parse("2016-09-30")))
            {
                // Only the first matching window in this chain applies; the shop-specific blocks
                // further down can still replace the result.
                Int32 QZ = (Int32)Amount / 2000;
                JEPrice = Convert.ToDecimal((QZ * 200));
            }
            else if ((DateTime.Parse("2016-10-01") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= System.DateTime.Parse("2016-11-07")))
            {
                Int32 QZ = (Int32)Amount / 1000;
                // Example: 2500 gives 2500 / 1000 = 2, so 2 × 200 = 400.
                JEPrice = Convert.ToDecimal((QZ * 200));
            }
            else if ((DateTime.Parse("2016-11-08") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= System.DateTime.Parse("2017-1-9")))
            {
                Int32 QZ = (Int32)Amount / 1000;
                JEPrice = Convert.ToDecimal((QZ * 200));
            }
            else if ((DateTime.Parse("2017-1-10") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= System.DateTime.Parse("2017-2-7")))
            {
                Int32 QZ = (Int32)Amount / 1000;
                JEPrice = Convert.ToDecimal((QZ * 200));
            }
            else if ((DateTime.Parse("2017-12-08") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= System.DateTime.Parse("2017-12-31")))
            {
                Int32 QZ = (Int32)Amount / 1000;
                JEPrice = Convert.ToDecimal((QZ * 200));
            }
            else if ((DateTime.Parse("2018-01-01") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= System.DateTime.Parse("2018-01-31")))
            {
                Int32 QZ = (Int32)Amount / 1000;
                JEPrice = Convert.ToDecimal((QZ * 200));
            }
            else if ((DateTime.Parse("2018-02-01") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= System.DateTime.Parse("2018-02-28")))
            {
                Int32 QZ = (Int32)Amount / 1000;
                JEPrice = Convert.ToDecimal((QZ * 200));
            }
            else if ((DateTime.Parse("2018-03-01") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= System.DateTime.Parse("2018-03-31")))
            {
                Int32 QZ = (Int32)Amount / 1000;
                JEPrice = Convert.ToDecimal((QZ * 200));
            }
            else if ((DateTime.Parse("2018-04-01") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= System.DateTime.Parse("2018-04-30")))
            {
                Int32 QZ = (Int32)Amount / 1000;
                JEPrice = Convert.ToDecimal((QZ * 200));
            }

            else if ((DateTime.Parse("2018-05-01") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= System.DateTime.Parse("2018-06-12")))
            {
                Int32 QZ = (Int32)Amount / 1000;
                JEPrice = Convert.ToDecimal((QZ * 200));
            }
            else if ((DateTime.Parse("2018-06-13") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= System.DateTime.Parse("2018-07-02")))
            {
                //计算符合促销的数量
                i = (int)Amount / 1888;
                //计算剩余金额
                j = (int)(Amount - i * 1888) / 1000;
                // Full 1888 steps are counted first, then full 1000 steps in what is left.
                // Example: 3000 gives i = 1, leaving 1112, so j = 1 and the result is 588 + 258 =
                // 846.
                JEPrice = Convert.ToDecimal(258 * j + i * 588);
            }
            // Checked after the date chain, so inside its window this shop's 100 per full 1000
            // replaces the earlier result.
            if (CommonHelper.ShpNo == "BF-349001")//预计5/26开业中关村北大街
            {
                if ((DateTime.Parse("2018-05-26") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= System.DateTime.Parse("2018-05-27")))
                {
                    Int32 JD1 = (Int32)Amount / 1000;
                    JEPrice = Convert.ToDecimal((JD1 * 100));
                }
            }
            //福州台江万象城，东张福州盛世
            if (CommonHelper.ShpNo == "BF-316001" || CommonHelper.ShpNo == "BF-317001")
            {
                // These two shops skip the else block below and use 300 per full 1000, or 100 per
                // full 500 in the later window.
                if ((DateTime.Parse("2018-02-01") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= System.DateTime.Parse("2018-03-04")))
                {
                    Int32 QZ = (Int32)Amount / 1000;
                    JEPrice = Convert.ToDecimal((QZ * 300));
                }
                else if ((DateTime.Parse("2018-03-05") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= System.DateTime.Parse("2018-04-30")))
                {
                    Int32 QZ = (Int32)Amount / 500;
                    JEPrice = Convert.ToDecimal((QZ * 100));
                }
            }
            else
            {
                //转换年月日，并判断符合时间段
                if ((DateTime.Parse("2017-02-08") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= System.DateTime.Parse("2017-03-16")))
                {
                    // Reached only by shops other than the two above: 100 per full 800, e.g. 1700
                    // gives 2 × 100 = 200.
                    Int32 QZ = (Int32)Amount / 800;
                    JEPrice = Convert.ToDecimal((QZ * 100));
                }
                else if ((DateTime.Parse("2017-3-17") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= System.DateTime.Parse("2017-5-18")))
                {
                    //388001为T台 代号为娱399不加
                    if (CommonHelper.ShpNo.ToUpper() == "BF-388001" && (DateTime.Parse("2017-4-1") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= System.DateTime.Parse("2017-4-30")))
                    {
                        // Inside its sub-window, "BF-388001" gets 100 per full 1000 instead of the
                        // 200 the other shops get.
                        Int32 JD1 = (Int32)Amount / 1000;
                        JEPrice = Convert.ToDecimal((JD1 * 100));
                    }
                    else if ((DateTime.Parse("2017-3-17") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= System.DateTime.Parse("2017-5-18")))
                    {
                        Int32 JD1 = (Int32)Amount / 1000;
                        JEPrice = Convert.ToDecimal((JD1 * 200));
                    }
                }
                else if ((DateTime.Parse("2017-5-19") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= System.DateTime.Parse("2017-7-7")))
                {
                    // 100 per full 520, e.g. 1100 gives 2 × 100 = 200.
                    Int32 QZ = (Int32)Amount / 520;
                    JEPrice = Convert.ToDecimal((QZ * 100));
                }
            }
            //D&G 242001,E&M 303001,MSGM 362001,SGC 240001,MUCIA 283001,MUCIC 110001,BEANPOLE 309001, AEIGN 310001,STEVEN MA 359001,STEPHEN TAYLOR 344001
            if (CommonHelper.ShpNo == "BF-242001" || CommonHelper.ShpNo == "BF-303001" || CommonHelper.ShpNo == "BF-362001" || CommonHelper.ShpNo == "BF-240001" || CommonHelper.ShpNo == "BF-283001" || CommonHelper.ShpNo == "BF-110001" || CommonHelper.ShpNo == "BF-309001" || CommonHelper.ShpNo == "BF-310001" || CommonHelper.ShpNo == "BF-359001" || CommonHelper.ShpNo == "BF-344001")
            {
                // This block runs after the earlier ones, so inside its window its 200 per full
                // 1000 replaces their result for the listed shops.
                if ((DateTime.Parse("2017-8-2") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= System.DateTime.Parse("2017-9-30")))
                {
                    Int32 QZ = (Int32)Amount / 1000;
                    JEPrice = Convert.ToDecimal((QZ * 200));
                }
            }

            //168福州红星广场1201福州台江万象城364福州万象城店
            if (CommonHelper.ShpNo == "BF-315001" || CommonHelper.ShpNo == "BF-316001" || CommonHelper.ShpNo == "BF-317001" || CommonHelper.ShpNo == "BF-335001" || CommonHelper.ShpNo == "BF-364001")
            {
                // Runs last, so it decides for any listed shop inside its window, including
                // "BF-316001" and "BF-317001", which the earlier shop block also names. Example:
                // 1200 gives 2 × 100 = 200.
                if ((DateTime.Parse("2017-8-2") <= System.DateTime.Now.Date && System.DateTime.Now.Date <= System.DateTime.Parse("2017-9-30")))
                {
                    Int32 QZ = (Int32)Amount / 500;
                    JEPrice = Convert.ToDecimal((QZ * 100));
                }
            }
            // Returns 0 when the amount is below the divisor that applies, and the result is
            // always a whole number.
            return JEPrice;
        }
    }
}
