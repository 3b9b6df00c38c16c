/*
 * Holds process-wide client state and helpers. It reads the shop number and operator from the app
 * settings and caches the local shop record after its first lookup. It fetches the latest record
 * numbers either by direct SQL or through SysLog by upload kind. It also restyles and sums
 * DataGrid contents and shows success or failure boxes chosen by sale type. Saller, IsPay and
 * LastMaxNo are plain static fields shared by every caller.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Chill.Framework.Common;
using Chill.Framework.DataGrid;
using Melrorel.Pos.Data.Model;

namespace PosClient
{
    /// <summary>
    /// 上传记录号的种类，存于 SysLog.Type（55、88、99 另有用途）
    /// </summary>
    public enum enumLastUploadkind
    {
        /// <summary>
        /// These numeric values are what GetLastUploadNo passes to SysLog, so renumbering a member
        /// changes which stored record is read.
        /// </summary>
        Sale = 1,
        Order = 2,
        Message = 3,
        vipInfo = 4,
        timecard = 5,
        Coupons = 6,
        PinNo = 7
    }

    /// <summary>
    /// 公共帮助类：当前店铺、用户、最后记录号及表格的常用操作
    /// </summary>
    public static class CommonHelper
    {
        /// <summary>
        /// A static cache filled on the first read of Shop and kept for the life of the process.
        /// </summary>
        private static Shop shop;

        /// <summary>店铺编号</summary>
        public static string ShpNo
        {
            // Read from configuration on every access with no caching; a missing key gives null.
            get { return System.Configuration.ConfigurationSettings.AppSettings["ShpNo"]; }
        }

        /// <summary>当前操作员</summary>
        public static string UserName
        {
            get { return System.Configuration.ConfigurationSettings.AppSettings["UserName"]; }
        }

        /// <summary>本店资料（下载的最后一个店铺）</summary>
        public static Shop Shop
        {
            get
            {
                // When the lookup returns null, the field stays null and the next read queries
                // again.
                if (shop == null)
                {
                    Shop model = new Shop();
                    shop = model.GetModel(model.GetMaxId() - 1);
                }
                return shop;
            }
        }

        /// <summary>营业员</summary>
        public static string Saller;

        /// <summary>预售单已付款</summary>
        public static bool IsPay;

        #region 最后记录号
        /// <summary>资料下载每次全部下载</summary>
        public static string LastMaxNo = "";
        /// <summary>最后载入的库存调整单号</summary>
        public static string InOrderLastNo { get { return LastNo("select top 1 Ch_Id from [Order] where Type=1 order by ID desc"); } }
        /// <summary>最后载入的入库单号</summary>
        public static string OrderRecordNo { get { return LastNo("select top 1 Ch_Id from [Order] where Type=0 order by ID desc"); } }
        /// <summary>最后下载的留言号</summary>
        public static string MessageLastNo { get { return LastNo("select top 1 MsgNo from Message where MsgNo<>'' order by Id desc"); } }

        private static string LastNo(string sql)
        {
            // Convert.ToString gives "" for a null or DBNull result, so a table without a matching
            // row yields an empty string.
            return Convert.ToString(Melrorel.Pos.Data.SQLServerDAL.DbHelperSQL.GetSingle(sql));
        }

        public static string SaleLastUploadNo { get { return GetLastUploadNo(enumLastUploadkind.Sale); } }
        public static string OrderLastUploadNo { get { return GetLastUploadNo(enumLastUploadkind.Order); } }
        /// <summary>
        /// Reads the same kind as OrderLastUploadNo (Order, 2), so both properties always return
        /// the same value.
        /// </summary>
        public static string UnOrderLastNo { get { return GetLastUploadNo(enumLastUploadkind.Order); } }
        public static string MsgLastUploadNo { get { return GetLastUploadNo(enumLastUploadkind.Message); } }
        public static string VipLastNo { get { return GetLastUploadNo(enumLastUploadkind.vipInfo); } }
        public static string timecardLastNo { get { return GetLastUploadNo(enumLastUploadkind.timecard); } }

        private static string GetLastUploadNo(enumLastUploadkind kind)
        {
            // A new SysLog is created and queried on each property read; nothing is cached.
            return new SysLog().GetLastUploadNo((int)kind);
        }
        #endregion

        #region 表格
        /// <summary>
        /// 隐藏表格中的编号列
        /// </summary>
        public static void GridHideColumn(System.Windows.Forms.DataGrid grid)
        {
            SetColumnStyles(grid, false);
        }

        /// <summary>
        /// 表格只读（数量、折扣列除外）
        /// </summary>
        public static void ReadOnlyTables(System.Windows.Forms.DataGrid grid)
        {
            SetColumnStyles(grid, true);
        }

        /// <summary>
        /// Builds a new table style on every call and replaces all existing styles, so earlier
        /// column settings are lost.
        /// </summary>
        private static void SetColumnStyles(System.Windows.Forms.DataGrid grid, bool readOnly)
        {
            DataView view = DisplayStyles.CurrentView(grid);
            DataGridTableStyle style = new DataGridTableStyle();
            style.MappingName = view.Table.TableName;
            foreach (DataColumn col in view.Table.Columns)
            {
                DataGridTextBoxColumn column = new DataGridTextBoxColumn();
                column.MappingName = col.ColumnName;
                column.HeaderText = col.ColumnName;
                // Width 0 hides any column named ID in any casing ("Id", "id") while keeping it
                // bound.
                column.Width = col.ColumnName.ToUpper() == "ID" ? 0 : 90;
                // With readOnly false every column is editable; with true only the exact names
                // "Quantity" and "Agio" stay editable, since this comparison is case-sensitive.
                column.ReadOnly = readOnly && col.ColumnName != "Quantity" && col.ColumnName != "Agio";
                style.GridColumnStyles.Add(column);
            }
            grid.TableStyles.Clear();
            grid.TableStyles.Add(style);
        }

        /// <summary>
        /// 表格绑定的数据表
        /// </summary>
        public static DataTable GetGridDataSource(System.Windows.Forms.DataGrid grid)
        {
            return DisplayStyles.CurrentView(grid).Table;
        }

        /// <summary>
        /// 款号、尺码、颜色相同的行
        /// </summary>
        public static DataRow[] GetCurrentDataRow(DataTable dt, string cargoNo, string size, string color)
        {
            // Single quotes are doubled so that DataTable.Select reads them as literal text, for
            // example O'Neil becomes O''Neil. A null argument throws on Replace.
            return dt.Select(string.Format("CargoNo='{0}' and Size='{1}' and Color='{2}'",
                cargoNo.Replace("'", "''"), size.Replace("'", "''"), color.Replace("'", "''")));
        }

        /// <summary>
        /// 表格某列的合计（两位小数）
        /// </summary>
        public static string GetTotalSum(System.Windows.Forms.DataGrid grid, string field)
        {
            // Formats to two decimals, for example 12.3 becomes "12.30".
            return Sum(grid, field).ToString("0.00");
        }

        /// <summary>
        /// 表格某列的合计（整数）
        /// </summary>
        public static string GetIntTotalSum(System.Windows.Forms.DataGrid grid, string field)
        {
            // Formats with no decimals, for example a sum of 7.6 becomes "8".
            return Sum(grid, field).ToString("0");
        }

        private static decimal Sum(System.Windows.Forms.DataGrid grid, string field)
        {
            decimal sum = 0;
            // Enumerates the grid's current DataView, so only rows visible under its filter are
            // summed.
            foreach (DataRowView row in DisplayStyles.CurrentView(grid))
            {
                sum += Validator.ConvertToDecimal(row[field]);
            }
            return sum;
        }
        #endregion

        #region 提示
        public static void ShowOperSucceedMessage(int flag)
        {
            MessageBox.Show(OperName(flag) + "成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowOperFailedMessage(int flag)
        {
            MessageBox.Show(OperName(flag) + "失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private static string OperName(int flag)
        {
            // ReturnCompany and ReturnShop share the same text, 9 is matched as a literal, and any
            // other value falls back to a generic "操作".
            switch (flag)
            {
                case (int)PosClient.Configuration.SaleType.Sale: return "销售单保存";
                case (int)PosClient.Configuration.SaleType.LieOver: return "挂单";
                case (int)PosClient.Configuration.SaleType.ReturnCompany: return "退货单保存";
                case (int)PosClient.Configuration.SaleType.ReturnShop: return "退货单保存";
                case (int)PosClient.Configuration.SaleType.PreSale: return "预售单保存";
                case 9: return "没有商品，付款";
                default: return "操作";
            }
        }
        #endregion
    }
}
