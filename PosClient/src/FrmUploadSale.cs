/*
 * Two forms load the local documents waiting to be sent, show them as linked header and line
 * grids, and pass them to UploadData: FrmUploadSale for sales and FrmUploadOrder for returns. A
 * button click starts timer1 so the bar animates. It then asks Sales.GetUploadList for rows,
 * passing a document type and a last-upload number from CommonHelper. It names the two tables,
 * links them with dsRelation, binds both grids and uploads. Every outcome stops the timer: success
 * also fills the bar and shows a message, and an exception shows the failure text. The two forms
 * share no state.
 */
using System;
using System.Windows.Forms;
namespace PosClient
{
	/// 服务器数据上传
	/// 1.销售单上传
	public class FrmUploadSale : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid gridDetail;
		private System.Windows.Forms.Label lblMsg;
		private System.Windows.Forms.DataGrid gridOrder;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnUploadSales;
        private System.Windows.Forms.ProgressBar progressBar1;
        /// <summary>
        /// Disabled until a click enables it, and every path out of the click handler disables it
        /// again; its 300 ms ticks drive only the progress bar animation.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Owns timer1, because the timer is created with this container in InitializeComponent, so
        /// disposing it here also releases the timer.
        /// </summary>
        private System.ComponentModel.IContainer components;
		public FrmUploadSale()
		{
			InitializeComponent();
		}
		/// <summary>
		/// The grids, labels and button are children of the form and are released by base.Dispose;
		/// only the container-held timer needs the explicit call.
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

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gridDetail = new System.Windows.Forms.DataGrid();
            this.lblMsg = new System.Windows.Forms.Label();
            this.gridOrder = new System.Windows.Forms.DataGrid();
            this.lblTitle = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btnUploadSales = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridOrder)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridDetail
            // 
            this.gridDetail.DataMember = "";
            this.gridDetail.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.gridDetail.Location = new System.Drawing.Point(0, 288);
            this.gridDetail.Name = "gridDetail";
            this.gridDetail.Size = new System.Drawing.Size(792, 264);
            this.gridDetail.TabIndex = 21;
            // 
            // lblMsg
            // 
            this.lblMsg.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            this.lblMsg.Location = new System.Drawing.Point(560, 16);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(160, 23);
            this.lblMsg.TabIndex = 19;
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gridOrder
            // 
            this.gridOrder.DataMember = "";
            this.gridOrder.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.gridOrder.Location = new System.Drawing.Point(0, 80);
            this.gridOrder.Name = "gridOrder";
            this.gridOrder.Size = new System.Drawing.Size(792, 200);
            this.gridOrder.TabIndex = 20;
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(408, 16);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(128, 23);
            this.lblTitle.TabIndex = 18;
            this.lblTitle.Text = "数据上传:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.progressBar1);
            this.groupBox1.Controls.Add(this.btnUploadSales);
            this.groupBox1.Controls.Add(this.lblTitle);
            this.groupBox1.Controls.Add(this.lblMsg);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(792, 80);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(344, 48);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(424, 23);
            this.progressBar1.Step = 1;
            this.progressBar1.TabIndex = 20;
            // 
            // btnUploadSales
            // 
            this.btnUploadSales.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnUploadSales.Location = new System.Drawing.Point(24, 16);
            this.btnUploadSales.Name = "btnUploadSales";
            this.btnUploadSales.Size = new System.Drawing.Size(168, 56);
            this.btnUploadSales.TabIndex = 10;
            this.btnUploadSales.Text = "上传销售单(&S)";
            this.btnUploadSales.Click += new System.EventHandler(this.btnUploadSales_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 300;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FrmUploadSale
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(792, 523);
            this.Controls.Add(this.gridDetail);
            this.Controls.Add(this.gridOrder);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.Name = "FrmUploadSale";
            this.Text = "数据上传-->销售单";
            ((System.ComponentModel.ISupportInitialize)(this.gridDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridOrder)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
		
		#region 按钮事件
		private void btnUploadSales_Click(object sender, System.EventArgs e)
		{
			//上传销售单
            this.timer1.Enabled = true;
            // Cleared first so an empty result leaves no earlier documents on screen.
            this.gridOrder.DataSource = null;
            this.gridDetail.DataSource = null;
            this.gridDetail.Visible = true;
            this.gridOrder.Height = 200;
            try
            {
                Melrorel.Pos.Data.Model.Sales model = new Melrorel.Pos.Data.Model.Sales();
                // The sales list is keyed by the SaleType.Sale value and
                // CommonHelper.SaleLastUploadNo; the returns form passes other arguments to the
                // same method.
                System.Data.DataSet ds = model.GetUploadList((int)PosClient.Configuration.SaleType.Sale, CommonHelper.SaleLastUploadNo);
                // If GetUploadList returns a DataSet with no tables, Tables[0] throws and the
                // catch below reports it as a failed upload.
                if(ds.Tables[0].Rows.Count>0)
                {
                    SetDsRelation(ds, "sales");
                    DataBind(ds);
                    // Runs only after binding, so if it throws the grids still show the documents
                    // that were to be sent.
                    UploadData.UploadSales(ds);
                    // Lets queued paint and tick messages run before the bar is set to full.
                    System.Windows.Forms.Application.DoEvents();
                    // The timer is still enabled here, so this full value holds only until the
                    // next line stops it.
                    this.progressBar1.Value = this.progressBar1.Maximum;
                    this.timer1.Enabled = false;
                    MessageBox.Show("上传成功！");
                }
                else
                {
                    // With no header rows nothing is uploaded. The timer is stopped on this path as
                    // well, so the bar never keeps cycling.
                    this.timer1.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                // The bar is left at whatever value the last tick set.
                this.timer1.Enabled = false;
                MessageBox.Show("上传失败！"+ex.Message);
            }
		}
        #endregion

        #region 设置dataset参照列
        /// <summary>
        /// 设置dataset参照列
        /// </summary>
		private void SetDsRelation(System.Data.DataSet ds, string action)
		{
			// GetUploadList must return headers at index 0 and lines at index 1. DataBind refers
			// to them by these names.
			ds.Tables[0].TableName = "Table";
			// A result with headers but no second table throws here, and the caller's catch
			// reports it.
			ds.Tables[1].TableName = "Table1";
            // The Contains check stops a second Add of the same name from throwing. Only the
            // "sales" action (any case) adds the relation that DataBind's "Table.dsRelation" path
            // needs.
            if (!ds.Relations.Contains("dsRelation") && action.ToLower()=="sales")
			{
                // The title changes only when the relation is first added to this DataSet.
                this.lblTitle.Text = "销售单据";
				// The relation also creates constraints. No must be unique in Table and every
				// Table1 SaleNo must match a header No, or Add throws.
				System.Data.DataRelation relation = new System.Data.DataRelation("dsRelation", ds.Tables["Table"].Columns["No"], ds.Tables["Table1"].Columns["SaleNo"]);
				ds.Relations.Add(relation);
			}
		}
        #endregion

        #region DataBind
        /// <summary>
        /// Needs the table names and relation set by SetDsRelation first, since both DataMember
        /// paths name them.
        /// </summary>
        private void DataBind(System.Data.DataSet ds)
        {
            // DataSource and DataMember are set on the same DataSet for both grids, which lets the
            // detail grid follow the header grid's current row.
            this.gridOrder.DataSource = ds;
            this.gridOrder.DataMember = "Table";
            CommonHelper.GridHideColumn(this.gridOrder);

            this.gridDetail.DataSource = ds;
            // Binding through the relation on the same DataSet makes this grid show only the lines
            // of the row selected in gridOrder.
            this.gridDetail.DataMember = "Table.dsRelation";
            CommonHelper.GridHideColumn(this.gridDetail);
        }
        #endregion

        /// <summary>
        /// From 0 the bar climbs one step per tick. At 99 the first step raises it to 100 and the
        /// second check at once drops it to 90, so a full bar is never left between ticks; only the
        /// click handler's final assignment shows it full.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            if (progressBar1.Value < progressBar1.Maximum)
            {
                progressBar1.Value++;
            }
            // Dropping back by 10 on reaching Maximum keeps the bar cycling near the top. With the
            // default range of 0 to 100 it runs from 90 to 100, so it shows activity, not real
            // progress. Maximum must stay at least Minimum + 10 or this assignment throws.
            if (progressBar1.Value == progressBar1.Maximum)
            {
                progressBar1.Value = progressBar1.Value - 10;
            }
        }

	}
	/// 服务器数据上传
	/// 1.退货单上传
	public class FrmUploadOrder : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid gridDetail;
		private System.Windows.Forms.Label lblMsg;
		private System.Windows.Forms.DataGrid gridOrder;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnUploadOrder;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components;
		/// <summary>
		/// Control and event setup happens in InitializeComponent, which wires btnUploadOrder to
		/// the click handler and timer1 to the tick handler.
		/// </summary>
		public FrmUploadOrder()
		{
			InitializeComponent();
		}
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

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gridDetail = new System.Windows.Forms.DataGrid();
            this.lblMsg = new System.Windows.Forms.Label();
            this.gridOrder = new System.Windows.Forms.DataGrid();
            this.lblTitle = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btnUploadOrder = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridOrder)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridDetail
            // 
            this.gridDetail.DataMember = "";
            this.gridDetail.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.gridDetail.Location = new System.Drawing.Point(0, 288);
            this.gridDetail.Name = "gridDetail";
            this.gridDetail.Size = new System.Drawing.Size(792, 264);
            this.gridDetail.TabIndex = 21;
            // 
            // lblMsg
            // 
            this.lblMsg.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            this.lblMsg.Location = new System.Drawing.Point(560, 16);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(160, 23);
            this.lblMsg.TabIndex = 19;
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gridOrder
            // 
            this.gridOrder.DataMember = "";
            this.gridOrder.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.gridOrder.Location = new System.Drawing.Point(0, 80);
            this.gridOrder.Name = "gridOrder";
            this.gridOrder.Size = new System.Drawing.Size(792, 200);
            this.gridOrder.TabIndex = 20;
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(408, 16);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(128, 23);
            this.lblTitle.TabIndex = 18;
            this.lblTitle.Text = "数据上传:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.progressBar1);
            this.groupBox1.Controls.Add(this.btnUploadOrder);
            this.groupBox1.Controls.Add(this.lblTitle);
            this.groupBox1.Controls.Add(this.lblMsg);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(792, 80);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(352, 48);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(424, 23);
            this.progressBar1.Step = 1;
            this.progressBar1.TabIndex = 21;
            // 
            // btnUploadOrder
            // 
            this.btnUploadOrder.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnUploadOrder.Location = new System.Drawing.Point(16, 16);
            this.btnUploadOrder.Name = "btnUploadOrder";
            this.btnUploadOrder.Size = new System.Drawing.Size(160, 56);
            this.btnUploadOrder.TabIndex = 7;
            this.btnUploadOrder.Text = "上传退货单(&G)";
            this.btnUploadOrder.Click += new System.EventHandler(this.btnUploadOrder_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 300;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FrmUploadOrder
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(792, 523);
            this.Controls.Add(this.gridDetail);
            this.Controls.Add(this.gridOrder);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.Name = "FrmUploadOrder";
            this.Text = "数据上传--->退货单";
            ((System.ComponentModel.ISupportInitialize)(this.gridDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridOrder)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
		
		#region 按钮事件
		/// <summary>
		/// Follows the same order as the sales form: start the timer, clear the grids, load, name
		/// and relate the tables, bind, upload, then stop the timer.
		/// </summary>
		private void btnUploadOrder_Click(object sender, System.EventArgs e)
		{
            this.timer1.Enabled = true;
            // Cleared first so an empty result leaves no earlier documents on screen.
            this.gridOrder.DataSource = null;
            this.gridDetail.DataSource = null;
            this.gridDetail.Visible = true;
            this.gridOrder.Height = 200;
            //上传退货单
            try
            {
                Melrorel.Pos.Data.Model.Sales model = new Melrorel.Pos.Data.Model.Sales();
                // The type argument is a literal here, and the last-upload number comes from
                // CommonHelper.OrderLastUploadNo rather than the sales one.
                System.Data.DataSet ds = model.GetUploadList(2, CommonHelper.OrderLastUploadNo);
                if(ds.Tables[0].Rows.Count>0)
                {
                    // "back" must match the check in this form's SetDsRelation, or no dsRelation
                    // is added and DataBind's "Table.dsRelation" path has nothing to bind to.
                    SetDsRelation(ds, "back");
                    DataBind(ds);
                    // Any exception from the return upload goes to the catch, which stops the
                    // timer and shows the failure message.
                    UploadData.UploadOrder(ds);
                    System.Windows.Forms.Application.DoEvents();
                    this.progressBar1.Value = this.progressBar1.Maximum;
                    this.timer1.Enabled = false;
                    MessageBox.Show("上传成功！");
                }
                else
                {
                    this.timer1.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                this.timer1.Enabled = false;
                MessageBox.Show("上传失败！"+ex.Message);
            }
		}
        #endregion

        #region 设置dataset参照列
        /// <summary>
        /// 设置dataset参照列
        /// </summary>
		private void SetDsRelation(System.Data.DataSet ds, string action)
		{
			// The same table-order rule as the sales form holds: headers at index 0, lines at
			// index 1, or the indexers throw.
			ds.Tables[0].TableName = "Table";
			ds.Tables[1].TableName = "Table1";
            // Only the "back" action (any case) adds the relation here. The return lines are also
            // keyed by SaleNo.
            if (!ds.Relations.Contains("dsRelation") && action.ToLower() == "back")
			{
                this.lblTitle.Text = "退货单据";
				System.Data.DataRelation relation = new System.Data.DataRelation("dsRelation", ds.Tables["Table"].Columns["No"], ds.Tables["Table1"].Columns["SaleNo"]);
				ds.Relations.Add(relation);
			}
		}
        #endregion

        #region DataBind
        private void DataBind(System.Data.DataSet ds)
        {
            this.gridOrder.DataSource = ds;
            this.gridOrder.DataMember = "Table";
            CommonHelper.GridHideColumn(this.gridOrder);

            this.gridDetail.DataSource = ds;
            this.gridDetail.DataMember = "Table.dsRelation";
            CommonHelper.GridHideColumn(this.gridDetail);
        }
        #endregion

        /// <summary>
        /// Same cycling as the sales form: with the default 0 to 100 range the bar moves between 90
        /// and 100 while an upload runs.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            if (progressBar1.Value < progressBar1.Maximum)
            {
                progressBar1.Value++;
            }
            if (progressBar1.Value == progressBar1.Maximum)
            {
                // Needs Maximum to be at least Minimum + 10, or the assigned value falls out of
                // range.
                progressBar1.Value = progressBar1.Value - 10;
            }
        }
	}
}
