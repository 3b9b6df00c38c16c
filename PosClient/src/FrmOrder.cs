/*
 * Shows a DataSet as two linked grids: header rows on top and, below, the lines that belong to the
 * selected header. The constructor takes the DataSet and an action string. SetDsRelation renames
 * the first two tables, sets the captions and adds a relation named "dsRelation" whose key columns
 * depend on the action, and DataBind then binds both grids through that relation. For the "order"
 * and "inorder" actions, the update button asks for confirmation, passes the third table to
 * Cargo.Add, then sends each header row and the lines table to Order and OrderDetail.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

using Melrorel.Pos.Data;
using Melrorel.Pos.Data.Model;

using Chill.Framework.DataGrid;

namespace PosClient
{
	public class FrmOrder : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnDownStock;
		/// <summary>
		/// Holds the answer to the last confirmation box and is read only right after UpdateOrder
		/// or UpdateProfitLoss sets it.
		/// </summary>
		private DialogResult result;
		/// <summary>
		/// Compared case-insensitively with order, inorder, sales and back; any other value adds no
		/// relation, so the line grid cannot bind.
		/// </summary>
		private string action;				//用action区分入/出库操作
		private System.Windows.Forms.Button btnDownOrder;
		private System.Windows.Forms.Label lblMsg;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.DataGrid gridOrder;
		private System.Windows.Forms.DataGrid gridDetail;
		private System.Windows.Forms.Button btnUpdate;
		private System.Windows.Forms.Button btnJump;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Builds only the controls, so no data is bound and action stays null, which makes the
		/// update button do nothing.
		/// </summary>
		public FrmOrder()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();					
		}

		public FrmOrder(DataSet ds,string type)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();					
			// With a null DataSet the designer defaults stay. SetDsRelation must run before
			// DataBind, because the "Table.dsRelation" path needs both the table names and the
			// relation.
			if(ds!=null)
			{
                action = type;
                SetDsRelation(ds);
                DataBind(ds);
			}
		}

        /// <summary>
        /// Needs at least two tables. If the DataSet already has a relation named dsRelation, the
        /// whole block is skipped, including the caption changes and hiding the button group.
        /// </summary>
        private void SetDsRelation(DataSet ds)
        {
            // Fixed names let DataBind resolve "Table" and "Table.dsRelation" whatever names the
            // source gave the tables.
            ds.Tables[0].TableName = "Table";
            ds.Tables[1].TableName = "Table1";
            if (!ds.Relations.Contains("dsRelation"))
            {
                if (action.ToLower() == "order")
                {
                    this.Text = "入库单";
                    // For example, selecting the header with ch_id 7 makes the lower grid show
                    // only the lines whose ch_id is 7.
                    DataRelation relation = new DataRelation("dsRelation", ds.Tables["Table"].Columns["ch_id"], ds.Tables["Table1"].Columns["ch_id"], false);//datatable的关系模式 ， ltd.columns false不创建一个约束
                    ds.Relations.Add(relation);//添加datatable的关系
                }
                if (action.ToLower() == "inorder")
                {
                    this.Text = "库存调整";
                    DataRelation relation = new DataRelation("dsRelation", ds.Tables["Table"].Columns["pl_id"], ds.Tables["Table1"].Columns["pl_id"], false);//datatable的关系模式 ， ltd.columns false不创建一个约束
                    ds.Relations.Add(relation);//添加datatable的关系
                }
                if (action.ToLower() == "sales")
                {
                    this.Text = "销售单据";
                    lblTitle.Text = "销售单据";
                    // This overload creates constraints by default: No must be unique, and every
                    // SaleNo must match a No, or Add throws.
                    DataRelation relation = new DataRelation("dsRelation", ds.Tables["Table"].Columns["No"], ds.Tables["Table1"].Columns["SaleNo"]);
                    ds.Relations.Add(relation);
                    // Hiding the group also hides the update button, so sales and returns are view
                    // only.
                    groupBox1.Visible = false;
                }
                if (action.ToLower() == "back")
                {
                    this.Text = "退货单据";
                    lblTitle.Text = "退货单据";
                    DataRelation relation = new DataRelation("dsRelation", ds.Tables["Table"].Columns["No"], ds.Tables["Table1"].Columns["SaleNo"]);
                    ds.Relations.Add(relation);
                    groupBox1.Visible = false;
                }

            }
        }

        private void DataBind(DataSet ds)
        {
            this.gridOrder.DataSource = ds;
            this.gridOrder.DataMember = "Table";
            InitInfoGridStyle initInfo = new InitInfoGridStyle();
            initInfo.SetDataGridStyle(this.gridOrder);
            // Binding through the relation path makes the line grid follow the selected header
            // row. Mono's relation binding needs a header row to follow, so with none the line
            // grid stays unbound.
            if (ds.Tables["Table"].Rows.Count > 0)
            {
                this.gridDetail.DataSource = ds;
                this.gridDetail.DataMember = "Table.dsRelation";
                new InitInfoGridStyle().SetDataGridStyle(this.gridDetail);
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnJump = new System.Windows.Forms.Button();
            this.btnDownStock = new System.Windows.Forms.Button();
            this.btnDownOrder = new System.Windows.Forms.Button();
            this.lblMsg = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.gridOrder = new System.Windows.Forms.DataGrid();
            this.gridDetail = new System.Windows.Forms.DataGrid();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDetail)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnUpdate);
            this.groupBox1.Controls.Add(this.btnJump);
            this.groupBox1.Controls.Add(this.btnDownStock);
            this.groupBox1.Controls.Add(this.btnDownOrder);
            this.groupBox1.Location = new System.Drawing.Point(0, 32);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(792, 48);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(624, 16);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(144, 23);
            this.btnUpdate.TabIndex = 6;
            this.btnUpdate.Text = "确认入库(&U)";
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnJump
            // 
            this.btnJump.Location = new System.Drawing.Point(440, 16);
            this.btnJump.Name = "btnJump";
            this.btnJump.Size = new System.Drawing.Size(144, 23);
            this.btnJump.TabIndex = 9;
            this.btnJump.Text = "跳    过 (&J)";
            this.btnJump.Visible = false;
            // 
            // btnDownStock
            // 
            this.btnDownStock.Location = new System.Drawing.Point(152, 16);
            this.btnDownStock.Name = "btnDownStock";
            this.btnDownStock.Size = new System.Drawing.Size(112, 23);
            this.btnDownStock.TabIndex = 7;
            this.btnDownStock.Text = "库存调整(&A)";
            this.btnDownStock.Visible = false;
            this.btnDownStock.Click += new System.EventHandler(this.btnDownStock_Click);
            // 
            // btnDownOrder
            // 
            this.btnDownOrder.Location = new System.Drawing.Point(16, 16);
            this.btnDownOrder.Name = "btnDownOrder";
            this.btnDownOrder.Size = new System.Drawing.Size(112, 23);
            this.btnDownOrder.TabIndex = 10;
            this.btnDownOrder.Text = "入库单(&O)";
            this.btnDownOrder.Click += new System.EventHandler(this.btnDownOrder_Click);
            // 
            // lblMsg
            // 
            this.lblMsg.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            this.lblMsg.Location = new System.Drawing.Point(163, 9);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(161, 23);
            this.lblMsg.TabIndex = 14;
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(48, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(144, 23);
            this.lblTitle.TabIndex = 13;
            this.lblTitle.Text = "单据下载:";
            // 
            // gridOrder
            // 
            this.gridOrder.DataMember = "";
            this.gridOrder.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.gridOrder.Location = new System.Drawing.Point(0, 88);
            this.gridOrder.Name = "gridOrder";
            this.gridOrder.Size = new System.Drawing.Size(792, 192);
            this.gridOrder.TabIndex = 15;
            // 
            // gridDetail
            // 
            this.gridDetail.DataMember = "";
            this.gridDetail.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.gridDetail.Location = new System.Drawing.Point(0, 288);
            this.gridDetail.Name = "gridDetail";
            this.gridDetail.Size = new System.Drawing.Size(792, 280);
            this.gridDetail.TabIndex = 16;
            // 
            // FrmOrder
            // 
            this.ClientSize = new System.Drawing.Size(796, 532);
            this.Controls.Add(this.gridDetail);
            this.Controls.Add(this.gridOrder);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmOrder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmOrder";
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDetail)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Expects three tables: headers, lines and items (Tables[2]). Each header is written with
        /// Order.Add and then its lines with OrderDetail.Add, keyed by ch_id. If an exception is
        /// thrown, the remaining headers are skipped, the headers already written stay, and the
        /// message is shown.
        /// </summary>
        private void UpdateOrder()
        {
            result = MessageBox.Show("如果进行信息更新,请按点击确认!", "信息更新", MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK)
            {
                int detailResult = 0;

                DataSet ds = gridOrder.DataSource as DataSet;
                Melrorel.Pos.Data.Model.Order od = new Melrorel.Pos.Data.Model.Order();
                Melrorel.Pos.Data.Model.OrderDetail odDetail = new Melrorel.Pos.Data.Model.OrderDetail();

                int lineCount = ds.Tables[1].Rows.Count;
                int itemCount = ds.Tables[2].Rows.Count;

                Melrorel.Pos.Data.Model.Cargo cg = new Cargo();
                cg.Add(ds.Tables[2], lblMsg);


                // Blocks the UI thread for 1500 ms between the Cargo step and the header loop, so
                // the window does not repaint during that time.
                Thread.Sleep(1500);

                // Only the loop is covered; an exception from cg.Add above is not caught here.
                try
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        od.Add(dr, CommonHelper.UserName);
                        // detailResult only keeps the value from the last header and is never read.
                        detailResult = odDetail.Add(dr["ch_id"].ToString(), ds.Tables[1],lblMsg);
                    }

                }
                catch (Exception ex)
                {
                    detailResult++;
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Same flow as UpdateOrder, but uses AddProfit and AddProfitDetail with each header's
        /// pl_id.
        /// </summary>
        private void UpdateProfitLoss()
        {
            result = MessageBox.Show("如果进行信息更新,请按点击确认!", "信息更新", MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK)
            {
                int detailResult = 0;
                DataSet ds = gridOrder.DataSource as DataSet;
                Melrorel.Pos.Data.Model.Order od = new Order();
                Melrorel.Pos.Data.Model.OrderDetail odDetail = new OrderDetail();

                Cargo cg = new Cargo();
                cg.Add(ds.Tables[2], lblMsg);


                Thread.Sleep(1500);

                try
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        od.AddProfit(dr, CommonHelper.UserName);
                        detailResult = odDetail.AddProfitDetail(dr["pl_id"].ToString(), ds.Tables[1], lblMsg);
                    }

                }
                catch (Exception ex)
                {
                    detailResult++;
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// The two checks are independent; at most one can match, since action holds a single
        /// value.
        /// </summary>
        private void btnUpdate_Click(object sender, System.EventArgs e)
        {
            // Any case, like the ToLower checks in SetDsRelation; an unset action matches neither.
            if (string.Compare(action, "order", true) == 0)
            {
                UpdateOrder();
            }
            if (string.Compare(action, "inorder", true) == 0)
            {
                UpdateProfitLoss();
            }
        }

		/// <summary>
		/// Does nothing; the button is hidden by the designer code.
		/// </summary>
		private void btnDownStock_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Does nothing, although the button is visible when the button group is shown.
		/// </summary>
		private void btnDownOrder_Click(object sender, System.EventArgs e)
		{
		}
	}
}
