/*
 * A report window whose search fields, captions and data source are set up by a type string given
 * to the constructor and kept in action. The constructor hides the three text boxes and their
 * labels, then shows and relabels the ones the type needs and loads a first table into gridDetail.
 * btnSearch_Click and the Enter-key handlers later reload it from the current criteria. After a
 * load, TotalRow writes money and quantity into the footer labels, DecryptVip makes stored member
 * names and phones readable, and SetDataGridPagerSource hands the bound table to the pager.
 * gridDetail_Paint draws row numbers over the grid.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Chill.Framework.Common;
using System.Data;

namespace PosClient
{
	/// <summary>
	/// FrmRpt 的摘要说明。
	/// </summary>
	public class FrmRpt : System.Windows.Forms.Form
	{
        /// <summary>
        /// 查询条件以及输入框区域
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblTel;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnClear;

        private System.Windows.Forms.DataGrid gridDetail;
        private System.Windows.Forms.DateTimePicker dateAfter;
        private System.Windows.Forms.DateTimePicker dateBefore;
        private System.Windows.Forms.TextBox txtVipNo;
        private System.Windows.Forms.TextBox txtIdCard;
        private System.Windows.Forms.TextBox txtTel;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;
        private Chill.Framework.DataGrid.DataGridPager dataGridPager1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblVipNoOrName;
        private System.Windows.Forms.Label lblIdCardOrUserId;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblQuantity;
        private System.Windows.Forms.Label lblTotalMoney;

		/// <summary>
		/// Leaves action empty, which btnSearch_Click answers with the general report query. No
		/// field is hidden, so the designer's visibility and captions stay as they are.
		/// </summary>
		public FrmRpt()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
            this.action = "";
		}
        /// <summary>
        /// Report type chosen at construction. Every handler compares it with fixed strings such as
        /// "vipinfo", "stock" or "jxc" to pick the query, the fields and the totals.
        /// </summary>
        private string action;
        /// <summary>
        /// The order matters. SaleSearchInit hides the three text boxes and their labels first, the
        /// type's Init shows the ones it needs again, and the View method then queries with the
        /// still-empty boxes. "sale" and "salesort" have no branch here, so they keep hidden boxes
        /// and an unbound grid until a search runs.
        /// </summary>
        public FrmRpt(string type,string title)
        {
            InitializeComponent();

            this.Text = title;
            action = type;
            SaleSearchInit();
            if (type == "vipinfo")
            {
                this.VipInfoSearchInit();
                this.ViewVipInfoInit();
            }
            if (type == "vippoints")
            {
                this.VipPointInit();
                this.ViewVipPointsInit();
            }
            if (type == "vipsale")
            {
                this.VipSaleInit();
                this.ViewVipSaleInit();
            }
            if (type == "vipsalesort")
            {
                this.VipSaleInit();
                this.ViewVipSaleSortInit();
            }
            if (type == "stock")
            {
                this.StockInfoSearchInit();
                this.ViewStockInfoInit();
            }
            if (type == "jxc")
            {
                this.JXCInit();
                this.ViewJXCInfoInit();
            }
            // The style is applied after any first DataSource assignment. btnSearch_Click applies
            // it again after each reload.
            Chill.Framework.DataGrid.RptInfoGridStyle dgStyle = new Chill.Framework.DataGrid.RptInfoGridStyle();
            dgStyle.SetDataGridStyle(this.gridDetail);
        }

        private void ViewVipSaleInit()
        {
            // The first load covers the 60 days up to now and ignores the date pickers. ReceTotal
            // is summed as stored, without multiplying by quantity.
            DataSet ds = new Melrorel.Pos.Data.Model.vipInfo().GetList(txtVipNo.Text, txtTel.Text, txtIdCard.Text, System.DateTime.Now.AddDays(-60), System.DateTime.Now);
            this.gridDetail.DataSource = ds.Tables[0];
            TotalRow(ds,"ReceTotal","Quantity");
        }
        private void ViewVipSaleSortInit()
        {
            // Same 60-day window as ViewVipSaleInit. Passing "Price" makes TotalRow multiply price
            // by quantity for each row.
            DataSet ds = new Melrorel.Pos.Data.Model.vipInfo().GetVipSaleSort(txtVipNo.Text, txtTel.Text, txtIdCard.Text, System.DateTime.Now.AddDays(-60), System.DateTime.Now);
            this.gridDetail.DataSource = ds.Tables[0];
            TotalRow(ds, "Price", "Quantity");
        }
        /// <summary>
        /// Only the first box and its label are shown. The other two boxes stay hidden, but their
        /// empty text is still passed to the queries.
        /// </summary>
        private void VipSaleInit()
        {
            this.lblVipNoOrName.Visible = true;
            this.txtVipNo.Visible = true;
        }
        /// <summary>
        /// Both date arguments are the same moment, DateTime.Now, and no totals are computed here.
        /// </summary>
        private void ViewJXCInfoInit()
        {
            if (action == "jxc")
            {
                DataSet ds = new Melrorel.Pos.Data.Model.Stock().GetList(txtVipNo.Text, txtIdCard.Text,txtTel.Text,System.DateTime.Now,System.DateTime.Now);
                this.gridDetail.DataSource = ds.Tables[0];
            }
        }
        /// <summary>
        /// Turns the member fields into goods fields: the first box becomes item number, the third
        /// size and the second colour, and the date range is shown. The quantity caption is shown
        /// and the money caption hidden; no TotalRow runs for this type.
        /// </summary>
        private void JXCInit()
        {
            this.lblIdCardOrUserId.Visible = true;
            this.lblTel.Visible = true;
            this.lblVipNoOrName.Visible = true;
            this.txtIdCard.Visible = true;
            this.txtTel.Visible = true;
            this.txtVipNo.Visible = true;
            this.label1.Visible = true;
            this.lblDate.Visible = true;
            this.dateAfter.Visible = true;
            this.dateBefore.Visible = true;
            this.lblVipNoOrName.Text = "货号：";
            this.lblIdCardOrUserId.Text = "尺寸：";
            this.lblTel.Text = "颜色：";
            label2.Visible = true;
            label3.Visible = false;
        }

        /// <summary>
        /// Baseline step that every constructor call with a type runs before the type-specific
        /// setup.
        /// </summary>
        private void SaleSearchInit()
        {
            this.lblIdCardOrUserId.Visible = false;
            this.lblTel.Visible = false;
            this.lblVipNoOrName.Visible = false;
            this.txtIdCard.Visible = false;
            this.txtTel.Visible = false;
            this.txtVipNo.Visible = false;
        }
        /// <summary>
        /// The points search uses only the first two text boxes. The date range and both footer
        /// captions are hidden.
        /// </summary>
        private void VipPointInit()
        {
            this.txtTel.Visible = true;
            this.lblTel.Visible = true;
            this.lblVipNoOrName.Visible = true;
            this.txtVipNo.Visible = true;
            this.dateBefore.Visible = false;
            this.dateAfter.Visible = false;
            this.lblDate.Visible = false;
            this.label1.Visible = false;
            label2.Visible = false;
            label3.Visible = false;
        }
        /// <summary>
        /// Member info shows all three text boxes and hides the date range and the footer captions.
        /// </summary>
        private void VipInfoSearchInit()
        {
            this.lblIdCardOrUserId.Visible = true;
            this.lblTel.Visible = true;
            this.lblVipNoOrName.Visible = true;
            this.txtIdCard.Visible = true;
            this.txtTel.Visible = true;
            this.txtVipNo.Visible = true;
            this.dateAfter.Visible = false;
            this.dateBefore.Visible = false;
            this.label1.Visible = false;
            this.lblDate.Visible = false;
            label2.Visible = false;
            label3.Visible = false;
        }

        /// <summary>
        /// Loads the whole member list with no filter and decrypts names and phones before binding,
        /// so the grid shows readable values.
        /// </summary>
        private void ViewVipInfoInit()
        {
            if (this.action == "vipinfo")
            {
                DataSet ds = new Melrorel.Pos.Data.Model.vipInfo().GetList();
                DecryptVip(ds.Tables[0]);
                this.gridDetail.DataSource = ds.Tables[0]; 
                
            }
        }

        /// <summary>
        /// Relabels the boxes for goods, without the colon that JXCInit uses. The footer captions
        /// keep their designer visibility.
        /// </summary>
        private void StockInfoSearchInit()
        {
            this.lblIdCardOrUserId.Visible = true;
            this.lblIdCardOrUserId.Text = "尺寸";
            this.lblTel.Visible = true;
            this.lblTel.Text = "颜色";
            this.lblVipNoOrName.Visible = true;
            this.lblVipNoOrName.Text = "货号";
            this.txtIdCard.Visible = true;
            this.txtTel.Visible = true;
            this.txtVipNo.Visible = true;
            this.lblDate.Visible = false;
            this.dateAfter.Visible = false;
            this.dateBefore.Visible = false;
            this.label1.Visible = false;
            
        }
        /// <summary>
        /// Loads all stock. Passing "Price" gives money as price × quantity: rows (10.00, 3) and
        /// (5.50, 2) total 41.00 with quantity 5.
        /// </summary>
        private void ViewStockInfoInit()
        {
            if (this.action == "stock")
            {
                DataSet ds = new Melrorel.Pos.Data.Model.Stock().GetList();
                this.gridDetail.DataSource = ds.Tables[0];
                TotalRow(ds, "Price", "Quantity");
            }
        }
       /// <summary>
       /// The points list is loaded with no filter and decrypted like member info. No totals are
       /// computed.
       /// </summary>
       private void ViewVipPointsInit()
        {
            DataSet ds = new Melrorel.Pos.Data.Model.vipInfo().GetVipPoints();
            DecryptVip(ds.Tables[0]);
            this.gridDetail.DataSource = ds.Tables[0];
        }

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components starts as null and InitializeComponent never assigns it, so the null
			// check decides whether anything beyond the base class is disposed.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtTel = new System.Windows.Forms.TextBox();
            this.txtIdCard = new System.Windows.Forms.TextBox();
            this.txtVipNo = new System.Windows.Forms.TextBox();
            this.dateBefore = new System.Windows.Forms.DateTimePicker();
            this.dateAfter = new System.Windows.Forms.DateTimePicker();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.lblDate = new System.Windows.Forms.Label();
            this.lblIdCardOrUserId = new System.Windows.Forms.Label();
            this.lblTel = new System.Windows.Forms.Label();
            this.lblVipNoOrName = new System.Windows.Forms.Label();
            this.gridDetail = new System.Windows.Forms.DataGrid();
            this.dataGridPager1 = new Chill.Framework.DataGrid.DataGridPager();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblQuantity = new System.Windows.Forms.Label();
            this.lblTotalMoney = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDetail)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtTel);
            this.groupBox1.Controls.Add(this.txtIdCard);
            this.groupBox1.Controls.Add(this.txtVipNo);
            this.groupBox1.Controls.Add(this.dateBefore);
            this.groupBox1.Controls.Add(this.dateAfter);
            this.groupBox1.Controls.Add(this.btnClear);
            this.groupBox1.Controls.Add(this.btnSearch);
            this.groupBox1.Controls.Add(this.lblDate);
            this.groupBox1.Controls.Add(this.lblIdCardOrUserId);
            this.groupBox1.Controls.Add(this.lblTel);
            this.groupBox1.Controls.Add(this.lblVipNoOrName);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(808, 72);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(192, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 16);
            this.label1.TabIndex = 13;
            this.label1.Text = "到";
            // 
            // txtTel
            // 
            this.txtTel.Location = new System.Drawing.Point(240, 9);
            this.txtTel.Name = "txtTel";
            this.txtTel.Size = new System.Drawing.Size(125, 21);
            this.txtTel.TabIndex = 11;
            this.txtTel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTel_KeyPress);
            // 
            // txtIdCard
            // 
            this.txtIdCard.Location = new System.Drawing.Point(432, 9);
            this.txtIdCard.Name = "txtIdCard";
            this.txtIdCard.Size = new System.Drawing.Size(96, 21);
            this.txtIdCard.TabIndex = 10;
            this.txtIdCard.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtIdCard_KeyPress);
            // 
            // txtVipNo
            // 
            this.txtVipNo.Location = new System.Drawing.Point(80, 9);
            this.txtVipNo.Name = "txtVipNo";
            this.txtVipNo.Size = new System.Drawing.Size(104, 21);
            this.txtVipNo.TabIndex = 1;
            this.txtVipNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtVipNo_KeyPress);
            // 
            // dateBefore
            // 
            this.dateBefore.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateBefore.Location = new System.Drawing.Point(221, 40);
            this.dateBefore.Name = "dateBefore";
            this.dateBefore.Size = new System.Drawing.Size(96, 21);
            this.dateBefore.TabIndex = 8;
            // 
            // dateAfter
            // 
            this.dateAfter.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateAfter.Location = new System.Drawing.Point(86, 40);
            this.dateAfter.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateAfter.Name = "dateAfter";
            this.dateAfter.Size = new System.Drawing.Size(104, 21);
            this.dateAfter.TabIndex = 7;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(696, 24);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(82, 32);
            this.btnClear.TabIndex = 6;
            this.btnClear.Text = "清空 (&C)";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSearch.Location = new System.Drawing.Point(595, 24);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(77, 32);
            this.btnSearch.TabIndex = 5;
            this.btnSearch.Text = "查询 (&F)";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // lblDate
            // 
            this.lblDate.Location = new System.Drawing.Point(19, 40);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(58, 22);
            this.lblDate.TabIndex = 4;
            this.lblDate.Text = "日期：";
            // 
            // lblIdCardOrUserId
            // 
            this.lblIdCardOrUserId.Location = new System.Drawing.Point(374, 17);
            this.lblIdCardOrUserId.Name = "lblIdCardOrUserId";
            this.lblIdCardOrUserId.Size = new System.Drawing.Size(68, 19);
            this.lblIdCardOrUserId.TabIndex = 3;
            this.lblIdCardOrUserId.Text = "出生月：";
            // 
            // lblTel
            // 
            this.lblTel.Location = new System.Drawing.Point(192, 16);
            this.lblTel.Name = "lblTel";
            this.lblTel.Size = new System.Drawing.Size(54, 23);
            this.lblTel.TabIndex = 1;
            this.lblTel.Text = "电话：";
            // 
            // lblVipNoOrName
            // 
            this.lblVipNoOrName.Location = new System.Drawing.Point(8, 16);
            this.lblVipNoOrName.Name = "lblVipNoOrName";
            this.lblVipNoOrName.Size = new System.Drawing.Size(59, 18);
            this.lblVipNoOrName.TabIndex = 0;
            this.lblVipNoOrName.Text = "VIP号：";
            // 
            // gridDetail
            // 
            this.gridDetail.DataMember = "";
            this.gridDetail.FlatMode = true;
            this.gridDetail.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.gridDetail.Location = new System.Drawing.Point(0, 80);
            this.gridDetail.Name = "gridDetail";
            this.gridDetail.ReadOnly = true;
            this.gridDetail.Size = new System.Drawing.Size(808, 427);
            this.gridDetail.TabIndex = 1;
            this.gridDetail.Paint += new System.Windows.Forms.PaintEventHandler(this.gridDetail_Paint);
            this.gridDetail.DoubleClick += new System.EventHandler(this.gridDetail_DoubleClick);
            // 
            // dataGridPager1
            // 
            this.dataGridPager1.DataGridName = null;
            this.dataGridPager1.DataSource = null;
            this.dataGridPager1.Location = new System.Drawing.Point(192, 509);
            this.dataGridPager1.Name = "dataGridPager1";
            this.dataGridPager1.Size = new System.Drawing.Size(512, 40);
            this.dataGridPager1.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(10, 512);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "总数量：";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(10, 528);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 16);
            this.label3.TabIndex = 4;
            this.label3.Text = "总金额：";
            // 
            // lblQuantity
            // 
            this.lblQuantity.Location = new System.Drawing.Point(58, 512);
            this.lblQuantity.Name = "lblQuantity";
            this.lblQuantity.Size = new System.Drawing.Size(100, 16);
            this.lblQuantity.TabIndex = 5;
            // 
            // lblTotalMoney
            // 
            this.lblTotalMoney.Location = new System.Drawing.Point(58, 528);
            this.lblTotalMoney.Name = "lblTotalMoney";
            this.lblTotalMoney.Size = new System.Drawing.Size(100, 16);
            this.lblTotalMoney.TabIndex = 6;
            // 
            // FrmRpt
            // 
            this.ClientSize = new System.Drawing.Size(808, 551);
            this.Controls.Add(this.lblTotalMoney);
            this.Controls.Add(this.lblQuantity);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dataGridPager1);
            this.Controls.Add(this.gridDetail);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.Name = "FrmRpt";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "报表";
            this.Load += new System.EventHandler(this.FrmRpt_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDetail)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// The branches are separate ifs on distinct strings, so at most one builds ds.
        /// Validator.ConvertDateTime turns the pickers' text into dates. TotalRow reads ds before
        /// binding, and afterwards the grid style and the pager are refreshed.
        /// </summary>
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            DataSet ds = null; ;
            // Empty action comes from the parameterless constructor. It uses the general report
            // with all three text boxes and both dates.
            if (action == "")
            {
                ds = new Melrorel.Pos.Data.Model.Report().GetList(txtVipNo.Text,txtTel.Text,txtIdCard.Text,Validator.ConvertDateTime(this.dateAfter.Text), Validator.ConvertDateTime(this.dateBefore.Text));
            }
            // This report filters only by the date range, not by the text boxes.
            if (action == "sale")
            {
                ds = new Melrorel.Pos.Data.Model.Report().GetYeJiList(Validator.ConvertDateTime(this.dateAfter.Text), Validator.ConvertDateTime(this.dateBefore.Text));
                TotalRow(ds, "ReceTotal", "Quantity");
            }
            if (action == "vipsale")
            {
                ds = new Melrorel.Pos.Data.Model.vipInfo().GetList(txtVipNo.Text, txtTel.Text, txtIdCard.Text, Validator.ConvertDateTime(this.dateAfter.Text), Validator.ConvertDateTime(this.dateBefore.Text));
                TotalRow(ds, "ReceTotal", "Quantity");
            }
            if (action == "vipsalesort")
            {
                ds = new Melrorel.Pos.Data.Model.vipInfo().GetVipSaleSort(txtVipNo.Text, txtTel.Text, txtIdCard.Text, Validator.ConvertDateTime(this.dateAfter.Text), Validator.ConvertDateTime(this.dateBefore.Text));
                TotalRow(ds, "Price", "Quantity");
            }
             if (action == "vipinfo")
              {
                 // 姓名、电话加密保存(vipInfo.Delete1)：按密文查，显示时解密
                 ds = new Melrorel.Pos.Data.Model.vipInfo().GetList(txtVipNo.Text,Security.Encrypt(txtTel.Text),txtIdCard.Text);
                 DecryptVip(ds.Tables[0]);
              }
            if (action == "vippoints")
              {
                // Only the first box, the third box and the encrypted phone vary. The remaining
                // arguments are fixed.
                ds = new Melrorel.Pos.Data.Model.vipInfo().GetVipPoints(string.Empty, txtVipNo.Text, txtIdCard.Text, Security.Encrypt(txtTel.Text), 0, 0, 0);
                DecryptVip(ds.Tables[0]);
              }
            if (action == "salesort")
            {
                ds = new Melrorel.Pos.Data.Model.Sales().GetSalesListSort(Validator.ConvertDateTime(this.dateAfter.Text), Validator.ConvertDateTime(this.dateBefore.Text));
                TotalRow(ds, "ReceTotal", "Quantity");
            }
            if (action == "stock")
            {
                // The stock search ignores the date pickers. It is the same call the Enter-key
                // handlers make.
                ds = new Melrorel.Pos.Data.Model.Stock().GetList(txtVipNo.Text, txtTel.Text, txtIdCard.Text);
                TotalRow(ds, "Price", "Quantity");
            }
            if (action == "jxc")
            {
                // No TotalRow runs here, so the footer labels keep the values from the previous
                // load.
                ds = new Melrorel.Pos.Data.Model.Stock().GetList(txtVipNo.Text, txtTel.Text, txtIdCard.Text, Validator.ConvertDateTime(this.dateAfter.Text), Validator.ConvertDateTime(this.dateBefore.Text));
            }
            // Only the first table of the data set is bound.
            this.gridDetail.DataSource = ds.Tables[0];
            Chill.Framework.DataGrid.RptInfoGridStyle dgStyle = new Chill.Framework.DataGrid.RptInfoGridStyle();
            dgStyle.SetDataGridStyle(this.gridDetail);
            this.SetDataGridPagerSource();
        }


        private void btnClear_Click(object sender, System.EventArgs e)
        {
            this.ClearAll();
        }

        /// <summary>
        /// Clears only the text criteria. The date pickers, the grid and the totals are untouched.
        /// </summary>
        private void ClearAll()
        {
            this.txtIdCard.Text = "";
            this.txtTel.Text = "";
            this.txtVipNo.Text = "";
        }
        /// <summary>
        /// Gets the table from whatever the grid is bound to, checking the type by its name string.
        /// An empty DataTable returns early and leaves the pager on its previous source; a DataSet
        /// supplies its first table with no row check. Any exception is swallowed, including the
        /// one when the grid is still unbound, so the pager then stays as it was.
        /// </summary>
        private void SetDataGridPagerSource()
        {
            DataTable objDataTable = null;
            try
            {
                if (this.gridDetail.DataSource.GetType().Name == "DataTable")
                {
                    objDataTable = this.gridDetail.DataSource as DataTable;
                    if (objDataTable.Rows.Count <= 0)
                    {
                        return;
                    }
                }
                if (this.gridDetail.DataSource.GetType().Name == "DataSet")
                {
                    DataSet objDataSet = this.gridDetail.DataSource as DataSet;

                    objDataTable = objDataSet.Tables[0];
                }

                if (objDataTable == null) { return; }
                this.dataGridPager1.DataSource = objDataTable;
                this.dataGridPager1.DataGridName = this.gridDetail;
                this.dataGridPager1.FillData();
            }
            catch
            { }
        }

        /// <summary>
        /// Binds the pager to whatever the constructor loaded. This does nothing useful for types
        /// that bound no table.
        /// </summary>
        private void FrmRpt_Load(object sender, System.EventArgs e)
        {
            this.SetDataGridPagerSource();
        }

        /// <summary>
        /// Reads the totals from the grid's Quantity and ReceTotal columns through CommonHelper.
        /// For "sale" both are halved: 40 and 1000 become "20" and "1000.00"/2 = "500.00". A parse
        /// failure is swallowed, leaving the labels half-updated.
        /// </summary>
        private void CalcQuantityMoney()
        {
            try
            {
                this.lblQuantity.Text = CommonHelper.GetIntTotalSum(this.gridDetail, "Quantity");
                this.lblTotalMoney.Text = CommonHelper.GetTotalSum(this.gridDetail, "ReceTotal");
                if (this.action == "sale")
                {
                    decimal quantity = Convert.ToDecimal(this.lblQuantity.Text) / 2;
                    this.lblQuantity.Text = quantity.ToString("##0");

                    decimal money = Convert.ToDecimal(this.lblTotalMoney.Text) / 2;
                    this.lblTotalMoney.Text = money.ToString("##0.00");
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Column 2 of the current row is taken as the card number. The report is hidden before the
        /// member window opens modally.
        /// </summary>
        private void gridDetail_DoubleClick(object sender, System.EventArgs e)
        {

            //如果双击的是会员报表数据，则弹出会员基本信息窗体
            if (action == "vipinfo")
            {
                this.Hide();
                string cardNo=gridDetail[gridDetail.CurrentRowIndex,2].ToString();
                Form f = new frmVipNumber(cardNo);
                f.ShowDialog();
            }
        }

        /// <summary>
        /// Rewrites CnName and Phone in place for each row, so the table must have both columns. A
        /// DBNull value becomes an empty string through ToString before decryption.
        /// </summary>
        private void DecryptVip(DataTable dt)
        {
            foreach (DataRow row in dt.Rows)
            {
                row["CnName"] = Security.Decrypt(row["CnName"].ToString());
                row["Phone"] = Security.Decrypt(row["Phone"].ToString());
            }
        }

        /// <summary>
        /// sumPrice names the money column and sumQty the quantity column. Null and DBNull count as
        /// zero. Example with ReceTotal: rows 120.00×2 and 80.00×1 add their stored values, giving
        /// 200.00 and quantity 3. The labels get unformatted decimal and integer text.
        /// </summary>
        private void TotalRow(DataSet ds,string sumPrice,string sumQty )
        {
            decimal total = 0;
            int qty = 0;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // A row whose CargoNo reads "小计" is a subtotal of the rows above it, so it is
                // skipped and the goods rows are not counted twice. Every table passed in must
                // have a CargoNo column, or the indexer throws.
                if (row["CargoNo"].ToString() == "小计")
                {
                    continue;
                }
                decimal price = 0;
                int    quantity =0;
                if (row[sumPrice] != null && row[sumPrice] != DBNull.Value) { price = Convert.ToDecimal(row[sumPrice]); }
                if (row[sumQty] != null && row[sumQty] != DBNull.Value) { quantity = Convert.ToInt32(row[sumQty]); }
                // Only the literal column name "Price" switches to price × quantity. Any other
                // money column is treated as an existing line total.
                if (sumPrice == "Price")
                {
                    total += price * quantity;
                }
                else
                {
                    total += price;
                }
                qty += quantity;
            }
            this.lblTotalMoney.Text=total.ToString();
            this.lblQuantity.Text=qty.ToString();
        }

        /// <summary>
        /// Draws 1-based row numbers down the left edge, from the bounds of cell (0,0). One is
        /// added to the row height for the grid line. The caption goes one row above the first
        /// number: cell top 20 and height 17 give rowHeight 18, top 22 and caption y 22−18−1 = 3.
        /// </summary>
        private void gridDetail_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (this.gridDetail.VisibleRowCount == 0) return;
            int rowIndex = 0;

            Rectangle rect = this.gridDetail.GetCellBounds(rowIndex, 0);
            int rowHeight = rect.Height + 1;
            int top = (this.gridDetail.GetCellBounds(rowIndex, 0).Top) + 2;
            int headerHeight = top - rowHeight - 1;

            CurrencyManager cm = (CurrencyManager)this.BindingContext[this.gridDetail.DataSource, this.gridDetail.DataMember];
            // Stops at whichever comes first, the bottom of the grid or the CurrencyManager's row
            // count, so no number is drawn past the data.
            for (; top < this.gridDetail.Height - rowHeight && rowIndex < cm.Count; top += rowHeight, rowIndex++)
            {
                
                string rowNumStr = string.Format("{0} ", rowIndex + 1);
                e.Graphics.DrawString(rowNumStr, this.gridDetail.Font,

                Brushes.Black, 12, top);

            }
            e.Graphics.DrawString("序号 ", this.gridDetail.Font,

                  Brushes.Black, 5, headerHeight);
        }

        /// <summary>
        /// Enter (character 13) reloads only for "stock"; for other types ds stays null and nothing
        /// changes. The reload matches btnSearch_Click's stock branch.
        /// </summary>
        private void txtVipNo_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            DataSet ds = null; ;
            if (e.KeyChar == 13)
            {
                if (action == "stock")
                {
                    ds = new Melrorel.Pos.Data.Model.Stock().GetList(txtVipNo.Text, txtTel.Text, txtIdCard.Text);
                    TotalRow(ds, "Price", "Quantity");
                }
                if (ds == null) return;
                this.gridDetail.DataSource = ds.Tables[0];
                Chill.Framework.DataGrid.RptInfoGridStyle dgStyle = new Chill.Framework.DataGrid.RptInfoGridStyle();
                dgStyle.SetDataGridStyle(this.gridDetail);
                this.SetDataGridPagerSource();
            }
        }

        /// <summary>
        /// Same Enter-key stock reload as txtVipNo_KeyPress.
        /// </summary>
        private void txtTel_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            DataSet ds = null; ;
            if (e.KeyChar == 13)
            {
                if (action == "stock")
                {
                    ds = new Melrorel.Pos.Data.Model.Stock().GetList(txtVipNo.Text, txtTel.Text, txtIdCard.Text);
                    TotalRow(ds, "Price", "Quantity");
                }
                if (ds == null) return;
                this.gridDetail.DataSource = ds.Tables[0];
                Chill.Framework.DataGrid.RptInfoGridStyle dgStyle = new Chill.Framework.DataGrid.RptInfoGridStyle();
                dgStyle.SetDataGridStyle(this.gridDetail);
                this.SetDataGridPagerSource();
            }
        }

        /// <summary>
        /// Same Enter-key stock reload as txtVipNo_KeyPress.
        /// </summary>
        private void txtIdCard_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            DataSet ds = null; ;
            if (e.KeyChar == 13)
            {
                if (action == "stock")
                {
                    ds = new Melrorel.Pos.Data.Model.Stock().GetList(txtVipNo.Text, txtTel.Text, txtIdCard.Text);
                    TotalRow(ds, "Price", "Quantity");
                }
                if (ds == null) return;
                this.gridDetail.DataSource = ds.Tables[0];
                Chill.Framework.DataGrid.RptInfoGridStyle dgStyle = new Chill.Framework.DataGrid.RptInfoGridStyle();
                dgStyle.SetDataGridStyle(this.gridDetail);
                this.SetDataGridPagerSource();
            }
        }

	}
}
