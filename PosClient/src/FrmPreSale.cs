/*
 * Runs a pre-sale order screen. Barcodes scanned into txtBarCode are looked up in stock and merged
 * into the detail DataTable bound to gridSale. Each row's totals are rebuilt from price, agio and
 * quantity, and the footer text boxes show the column sums. Saving writes the header and then the
 * details through PreSales. Paying opens FrmPrePay with the grid's table, and the stored payment
 * status afterwards can lock the form. Saved orders are searched by customer name and mobile
 * number and paged through saleDS, where table 0 holds headers and table 1 holds details; saleDS,
 * viewCount and the static CommonHelper.IsPay flag carry this state between handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Melrorel.Pos.Data.Model;
using Chill.Framework.Common;
using Chill.Framework.DataGrid;

namespace PosClient
{
	public class FrmPreSale : System.Windows.Forms.Form
	{
		/// <summary>
		/// Created by PreSaleNew; in this form it is used only to get a new sale number and the
		/// initial data set.
		/// </summary>
		PreSales sale;
		/// <summary>
		/// Filled by PreSaleNew through a ref argument, then replaced by GetList in CheckIsPay and
		/// buttonFind_Click. ShowSaleOrder reads header row i from table 0 and filters table 1 for
		/// that order's details.
		/// </summary>
		DataSet saleDS;
		/// <summary>
		/// When true, the next time the grid gets focus it moves to a set cell and clears the flag,
		/// so the redirect happens once per set.
		/// </summary>
		bool focus = false;
		/// <summary>
		/// Row index into saleDS.Tables[0] for the order on screen; the paging buttons move it and
		/// wrap it at either end.
		/// </summary>
		int viewCount;
		
		#region 设计器产生的变量
		private System.Windows.Forms.Label lblSaleNo;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Timer timerShowInit;
		private System.Windows.Forms.Button btnLieOverView;
		private System.Windows.Forms.TextBox txtSumQuantity;
		private System.Windows.Forms.TextBox txtSumMoney;
		private System.Windows.Forms.TextBox txtBarCode;
		private System.Windows.Forms.Label lblSumQuantity;
		private System.Windows.Forms.Label lblSumPoints;
		private System.Windows.Forms.Label lblSumMoney;
		private System.Windows.Forms.Label lblBarCode;
		private System.Windows.Forms.Timer timerCurrdt;
		private System.Windows.Forms.TextBox txtRemark;
		private System.Windows.Forms.Label lblRemark;
		private System.Windows.Forms.TextBox txtBalance;
		private System.Windows.Forms.TextBox txtAgio;
		private System.Windows.Forms.TextBox txtVipNo;
		private System.Windows.Forms.Button btnPay;
		private System.Windows.Forms.TextBox txtAgioMoney;
		private System.Windows.Forms.TextBox txtSaleNo;
		private System.Windows.Forms.Label lblAgio;
		private System.Windows.Forms.Label lblAgioMoney;
		private System.Windows.Forms.Label lblVipNo;
		private System.Windows.Forms.ComboBox cboEmployee;
		private System.Windows.Forms.TextBox txtSaler;
		private System.Windows.Forms.TextBox txtPay;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblBalance;
		private System.Windows.Forms.Label lblPay;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.TextBox txtSumPoints;
		private System.Windows.Forms.Button btnStock;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.DataGrid gridSale;
		private System.Windows.Forms.Label lblOperation;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label lblDt;
		private System.ComponentModel.IContainer components;

		#endregion

		/// <summary>
		/// InitializeComponent must run first, because ClearAll and PreSaleNew write to controls it
		/// creates.
		/// </summary>
		public FrmPreSale()
		{
			InitializeComponent();
			ClearAll();
			PreSaleNew();
		}
		
		#region 数据初始化

		/// <summary>
		/// Empties the header, footer and customer boxes and makes the form editable and payable
		/// again. It leaves the grid's data source and CommonHelper.IsPay as they are; callers
		/// reset those when they need to.
		/// </summary>
		void ClearAll()
		{
			txtRemark.Text			= "";
			txtSumPoints.Text		= "";
			txtSumQuantity.Text		= "";
			txtSumMoney.Text		= "";
			txtVipNo.Text			= "";
			txtSaleNo.Text			= "";
			txtPay.Text				= "";
			txtAgioMoney.Text		= "";
			txtAgio.Text			= "";
			txtBalance.Text			= "";
			textBoxCustomerName.Text	= "";
			textBoxMobileNo.Text		= "";
			textBoxPrePayMoney.Text		= "";
			btnPay.Enabled = true;
			gridSale.ReadOnly = false;
		}

		/// <summary>
		/// Resetting the shared IsPay flag lets PopupPayForm open the payment dialog again for the
		/// new order.
		/// </summary>
		void PreSaleNew()
		{
			sale = new PreSales();
			CommonHelper.IsPay		= false;
			// GetSaleNo returns the new sale number and also fills saleDS through the ref
			// argument. Table 1 holds the detail rows bound to the grid.
			txtSaleNo.Text			= sale.GetSaleNo(CommonHelper.ShpNo,ref saleDS);
			// If no data set comes back, the grid keeps its current source and the title is left
			// unchanged.
			if( saleDS != null )
			{
				DataTable detailDT	= saleDS.Tables[1];
				gridSale.DataSource	= detailDT;
				
				this.Text			= "预售单";
				// The read-only column setup is applied after the new detail table is bound, so it
				// acts on the current binding.
				CommonHelper.ReadOnlyTables( gridSale );
				lblUser.Text		= CommonHelper.UserName;
			}
		}
		#endregion 数据初始化

		#region 报表格式化
		/// <summary>
		/// A Format handler for a binding. It changes the value only when the target type is
		/// string, and DBNull becomes an empty string.
		/// </summary>
		void DateBinding_Format(Object sender, ConvertEventArgs e)
		{
			if( e.DesiredType != typeof( String ) )
				return;

			if ( Convert.IsDBNull(e.Value) ) 
			{
				e.Value = string.Empty;

			} 
			else 
			{
				e.Value = string.Format("######0.00;(#####0.00);Zero",e.Value);
			}
		}
		#endregion

		#region 销售单处理

		private void FrmPreSale_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{	
		}
		
		/// <summary>
		/// Binds the employee list to the salesperson drop-down. btnPay_Click later requires a
		/// non-empty selection from it.
		/// </summary>
		private void FrmPreSale_Load(object sender, System.EventArgs e)
		{
			DataView dataView = new Employee().GetList().Tables[0].DefaultView;
            // The first row of the employee list is removed from the view before it is bound to
            // the drop-down.
            dataView.Delete(0);//删除表第一行
			cboEmployee.DataSource = dataView;	
			// The combo box text comes from the UserName column. That text is what gets copied
			// into CommonHelper.Saller.
			cboEmployee.DisplayMember = "UserName";	
			// KeyPreview lets the form's KeyDown see function keys pressed in any child control,
			// so the shortcuts in myKeyDown work everywhere.
			KeyPreview = true;
		}

		/// <summary>
		/// Forwards every form-level key to myKeyDown, the shared shortcut dispatcher.
		/// </summary>
		private void FrmPreSale_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			myKeyDown(sender,e);
		}

		/// <summary>
		/// Runs after the current cell moves, so cell is the newly focused cell and any
		/// recalculation uses that cell's row.
		/// </summary>
		private void gridSale_CurrentCellChanged(object sender, System.EventArgs e)
		{

			DataGridCell cell = gridSale.CurrentCell;
			
			if( cell.ColumnNumber == 99)//输入条形码
			{
				if( gridSale[cell.RowNumber,0].ToString().Length>0)
				{
					// The row is filled only while its column 2 is still empty, so a row that
					// already has data is not overwritten.
					if(gridSale[cell.RowNumber,2].ToString().Length<=0)//自动填充尺码
					{
						// The value of the current cell itself is passed as the barcode to the
						// stock lookup.
						Stock stockModel = new Stock().GetModel(gridSale[cell].ToString());
						if( stockModel != null )
						{
							gridSale[cell.RowNumber,1]	= stockModel.Color;
							gridSale[cell.RowNumber,2]	= stockModel.Size;
							gridSale[cell.RowNumber,3]	= stockModel.Price;
							gridSale[cell.RowNumber,4]	= stockModel.Agio;
							gridSale[cell.RowNumber,5]	= stockModel.Quantity;
							gridSale[cell.RowNumber,6]	= stockModel.Total;
							gridSale[cell.RowNumber,7]	= stockModel.RcvTotal;
							gridSale[cell.RowNumber,8]	= stockModel.Point;
							gridSale[cell.RowNumber,9]	= stockModel.CargoNo;
						}
						else
						{
							MessageBox.Show("你所输入的条形码不存在!","提示信息", 
								MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
					}

				}
				else
				{
					MessageBox.Show("你所输入的条形码不存在!","提示信息", 
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}

			}
			// Editing columns 4 to 7 triggers a recalculation of the current row and the footer
			// totals.
			if( cell.ColumnNumber > 3 && cell.ColumnNumber < 8)
			{
				CalcTotalMoneyPoints();
			}
		}
		/// <summary>
		/// Consumes the focus flag once and redirects the current cell as the grid gains focus.
		/// </summary>
		private void gridSale_GotFocus(object sender, System.EventArgs e)
		{
			if(focus==true)
			{
				focus=false;
				this.gridSale.CurrentCell = (DataGridCell)gridSale[1,5];
			}
		}
		/// <summary>
		/// Rebuilds the footer from column sums that CommonHelper.GetTotalSum returns as strings.
		/// The discount box is always set to "1" here.
		/// </summary>
		void SetTotalMoneyPointsInfo()
		{
			//总金额
			txtSumMoney.Text	=  string.Format("{0}", GetTotalSum());
			//折后金额
			txtAgioMoney.Text	=  string.Format("{0}", GetTotalSum("ReceTotal"));
			//可根据品牌改变的折扣
			txtAgio.Text		= "1";
			//总数量
			string sumQuantity	= GetTotalSum("Quantity");
			// The summed quantity string is cut at its decimal point so that only whole units
			// show; for example, "12.00" displays as "12".
			txtSumQuantity.Text = sumQuantity.Substring(0,sumQuantity.IndexOf("."));
			//总积分
			txtSumPoints.Text	=  string.Format("{0}", GetTotalSum("TotalPoint"));

		}

		/// <summary>
		/// 当前记录的计算
		/// </summary>
		void CalcTotalMoneyPoints()
		{
			// Works on the current row only: it reads the price, points, agio and quantity columns
			// and writes the row totals back into the grid. For example, price 50, agio 0.9 and
			// quantity 2 give 100 in column 6 and 90 in column 7; the footer is then refreshed.
			DataGridCell cell = gridSale.CurrentCell;
			decimal price	= Validator.ConvertToDecimal( gridSale[cell.RowNumber,3] );	//当前行价格
			decimal point	= Validator.ConvertToDecimal( gridSale[cell.RowNumber,8] );
			decimal agio	= Validator.ConvertToDecimal( gridSale[cell.RowNumber,4] );	//折扣
			int	quantity	= Validator.ConvertInteger( gridSale[cell.RowNumber,5] );	//当前行数量
			//总金额
			gridSale[cell.RowNumber,6] = price * quantity;
			//折后金额
			gridSale[cell.RowNumber,7] = price*agio*quantity;
			//总积分
			gridSale[cell.RowNumber,9] =  point*agio*quantity;

			SetTotalMoneyPointsInfo();
		}
		/// <summary>
		/// Applies the same formula as CalcTotalMoneyPoints, but to every row of the grid's table
		/// through DataRow indexes instead of grid cells.
		/// </summary>
		void CalcTotalMoneyPointsAllRows()
		{
			DataTable dt = CommonHelper.GetGridDataSource( gridSale );

			foreach(DataRow dr in dt.Rows)
			{
				decimal price	= Validator.ConvertToDecimal( dr[3] );			//当前行价格
				decimal point	= Validator.ConvertToDecimal( dr[8] );					//品牌的大积分
				decimal agio	= Validator.ConvertToDecimal( dr[4] );					//折扣
				int	quantity	= Validator.ConvertInteger( dr[5] );				//当前行数量
				//总金额
				dr[6] =  price * quantity;
				//折后金额
				dr[7] =  price*agio*quantity;
				//总积分
				dr[9] =  point*agio*quantity;

				// The footer is refreshed after each row, so the last pass leaves the sums of all
				// rows. An empty table leaves the footer unchanged.
				SetTotalMoneyPointsInfo();
			}
		}

		/// <summary>
		/// 表格定位
		/// </summary>
		void SetGridCellFocus()
		{
			// Clearing the flag first stops gridSale_GotFocus from redirecting the cell when
			// Focus() below raises that event.
			focus = false;
			try
			{
				this.gridSale.Focus();
				// Moves the current cell to row 0, column 5, the quantity column used in the row
				// calculations. Any exception from focusing is swallowed.
				this.gridSale.CurrentCell = new DataGridCell(0,5);
			}
			catch(Exception ex)
			{
				// The exception message is read and dropped, so a failure to position the cell is
				// silent.
				ex.Message.ToString();
			}
		}
		#endregion 销售单处理

		#region 时间显示计时器

		private void timerCurrdt_Tick(object sender, System.EventArgs e)
		{
		}

		#endregion 时间显示计时器

		#region 功能键

		/// <summary>
		/// Deletes the grid's current row. It returns at once when there is no data source, or when
		/// the bound table, or table 0 of a bound data set, has no rows.
		/// </summary>
		private void DeleteData()
		{
			
			if(this.gridSale.DataSource == null)
			{
				return;
			}

			DataTable dt;
			if(this.gridSale.DataSource.GetType().Name == "DataTable")
			{
				dt = this.gridSale.DataSource as DataTable;
				if(dt.Rows.Count <= 0)
				{
					return;
				}
			}
			DataSet ds;
			if(this.gridSale.DataSource.GetType().Name == "DataSet")
			{
				ds = this.gridSale.DataSource as DataSet;
				if(ds.Tables[0].Rows.Count <= 0)
				{
					return;
				}
			}
			this.gridSale.Focus();
			// The binding manager's current row is the one deleted. A position of -1 means there
			// is no current row, so nothing is removed.
			CurrencyManager cur = (CurrencyManager)this.BindingContext[this.gridSale.DataSource];
			if(cur.Position >= 0)
			{
				DataRowView dr = (DataRowView)cur.Current;
				// DataRowView.Delete marks the underlying row deleted. A row added since the last
				// AcceptChanges is removed from the table.
				dr.Delete();
			}
		}
		/// <summary>
		/// 键盘快捷键公用方法
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void myKeyDown(object sender, KeyEventArgs e)
		{
			// F10 opens payment as the pay button does, and then the remaining key checks still run.
			if( e.KeyCode	== Keys.F10			) btnPay_Click(sender,e);
			// Insert and F4 are caught here and do nothing further.
			if( e.KeyCode	== Keys.Insert		) return;
			if( e.KeyCode	== Keys.Delete		) 
			{
				DeleteData();
				return;
			}
			if( e.KeyCode	== Keys.Home		) 
			{
				SetGridCellFocus();
				return;
			}

			if( e.KeyCode	== Keys.F4			) return;
			// F5 clears the form and binds a fresh pre-order with a new sale number.
			if( e.KeyCode	== Keys.F5			) 
			{
				ClearAll();
				gridSale.DataSource = null;
				PreSaleNew();
			}
			// F6 selects the first grid row.
			if( e.KeyCode	== Keys.F6			) 
			{
				int visibleRowCount = this.gridSale.VisibleRowCount;			
				if(visibleRowCount >= 0)
					this.gridSale.Select(0);									
			}
			// F8 opens the stock query report, as the stock button does.
			if( e.KeyCode	== Keys.F8			) btnStock_Click(sender,e);
		}
		#endregion 功能键

		#region 销售单保存处理

		/// <summary>
		/// Handles both scanner input and typing; the work is done by ShowCargoInfo once the text
		/// is long enough.
		/// </summary>
		private void txtBarCode_TextChanged(object sender, System.EventArgs e)
		{
			if( Validator.IsNullOrEmpty( txtBarCode.Text ))
				return;
			// A scanner types the code one character at a time, so each keystroke fires this
			// handler; nothing is looked up until at least 13 characters are present.
			if( txtBarCode.Text.Length < 13 )
				return;
			else
				ShowCargoInfo();
			// Recalculation runs only when the grid's current view has rows; it applies to the row
			// the current cell is on.
			if(DisplayStyles.CurrentView( gridSale ).Table.Rows.Count > 0 )
				CalcTotalMoneyPoints();
			// Clearing the box readies it for the next scan; the TextChanged this raises sees
			// empty text and returns at the first check.
			txtBarCode.Text = "";
		}

		private void gridSale_ChangeUICues(object sender, System.Windows.Forms.UICuesEventArgs e)
		{
		}

		#endregion 销售单保存处理

		#region 特定操作

		/// <summary>
		/// Loads the sale list with argument 1. If it is empty, a message is shown; otherwise the
		/// salesperson is recorded and FrmLieOrder opens non-modally in "lieover" mode with that
		/// list.
		/// </summary>
		private void btnPrev_Click(object sender, System.EventArgs e)
		{
			DataSet ds	= new Sales().GetList(1);
			if(ds.Tables[0].Rows.Count <=0)
			{
				MessageBox.Show("没有预售单!");
				return;
			}
			CommonHelper.Saller	= cboEmployee.Text;
			Form FrmLieOrder	= new FrmLieOrder("lieover",ds);
			FrmLieOrder.Show();
		}
		/// <summary>
		/// 增加销售单据
		/// </summary>
		/// <param name="flag"></param>
		/// <returns></returns>
		private bool AddSaleOrder(int flag)
		{
			try
			{
				// The detail rows come from the grid's data source, so unsaved grid edits are
				// included as they are.
				DataTable dt		= CommonHelper.GetGridDataSource(gridSale);
				PreSales sales	= new PreSales();
				// Quantity is the summed grid column, while agio, the discounted amount, the total
				// and the deposit are parsed from the text boxes. The status is always NEW on
				// save.
				sales.Add( txtSaleNo.Text, 
                            Validator.ConvertInteger(GetTotalSum("Quantity")),
                            Validator.ConvertToDecimal(txtAgio.Text), 
                            Validator.ConvertToDecimal(txtAgioMoney.Text), 
                            CommonHelper.UserName, 
                            txtVipNo.Text, 
                            txtRemark.Text, 
                            flag, 
                            Validator.ConvertToDecimal(txtSumMoney.Text),
                            textBoxCustomerName.Text,
                            textBoxMobileNo.Text,
                            PosClient.Configuration.StatusType.NEW.ToString(),
                            Validator.ConvertToDecimal(textBoxPrePayMoney.Text));
                            
				// The header is written before the detail rows under the same sale number. Any
				// exception in either call reports failure and returns false.
				sales.AddPreSaleDetail(txtSaleNo.Text,dt);
				
				CommonHelper.ShowOperSucceedMessage(flag);
				return true;
			}
			catch
			{
				CommonHelper.ShowOperFailedMessage(flag);
				return false;
			}
		}

		/// <summary>
		/// Looks the barcode up in stock. A found item is merged into the detail table by cargo
		/// number, size and colour; an unknown code only shows a message.
		/// </summary>
		private void ShowCargoInfo()
		{
			Stock stockModel = new Stock().GetModel(txtBarCode.Text);
			if(stockModel!= null)
			{
				DataTable dt = CommonHelper.GetGridDataSource(gridSale);
				if(dt != null)
				{
					DataRow newDr	= null;
					DataRow[] oldDr	= CommonHelper.GetCurrentDataRow( dt,stockModel.CargoNo,stockModel.Size,stockModel.Color );
					// Merging happens only when exactly one row matches. With no match, or with
					// more than one, a new row is added.
					if(oldDr.Length==1)
					{
						newDr = oldDr[0];
						// BeginEdit and EndEdit group the quantity and total changes so that the
						// row's change events are raised once.
						newDr.BeginEdit();
						// Scanning the same cargo number, size and colour again adds to the
						// existing row's quantity instead of adding a new row. For example, 2 on
						// the row plus a scan quantity of 1 gives 3.
						newDr["Quantity"]		= Validator.ConvertInteger(newDr["Quantity"]) + stockModel.Quantity;
						decimal price			= Validator.ConvertToDecimal(newDr["Price"]);
						decimal point			= Validator.ConvertToDecimal(newDr["unitPoint"]);
						decimal agio			= Validator.ConvertToDecimal(newDr["Agio"]);
						int quantity			= Validator.ConvertInteger(newDr["Quantity"]);

						// The row totals are rebuilt from the new quantity. With price 100, agio
						// 0.8 and quantity 3, Total is 300 and ReceTotal is 240.
						newDr["Total"]			= price * quantity;						
						newDr["ReceTotal"]		= price * agio * quantity;
						newDr["totalPoint"]		= point * agio* quantity;
						newDr.EndEdit();
					}
					else
					{
						newDr			= dt.NewRow();
						newDr["CargoNo"]		= stockModel.CargoNo;//货号
						newDr["Color"]			= stockModel.Color;//颜色
						newDr["Size"]			= stockModel.Size;//尺码
						newDr["Price"]			= stockModel.Price;//单价				
						newDr["Agio"]			= stockModel.Agio; //折扣
						newDr["Quantity"]		= stockModel.Quantity;//数量
						newDr["Total"]			= stockModel.Total;//总金额
						newDr["ReceTotal"]		= stockModel.RcvTotal;//折后金额
						newDr["unitPoint"]		= stockModel.Point;//积分
						// On a new row the total points are unit points times agio times quantity,
						// as in the recalculation above after a repeat scan.
						newDr["totalPoint"]		= stockModel.Point * stockModel.Agio * stockModel.Quantity; //总积分					
						// Adding the row to the bound table makes it appear in the grid right
						// away.
						dt.Rows.Add(newDr);
					}
				}			
			}
			else
			{
				MessageBox.Show("你所输入的条形码不存在!","提示信息", 
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Refuses to pay without a salesperson, then stores the name in CommonHelper.Saller before
		/// opening payment.
		/// </summary>
		private void btnPay_Click(object sender, System.EventArgs e)
		{
			if( Validator.IsNullOrEmpty(cboEmployee.Text) )
			{
				MessageBox.Show("销售员名称没人输入!");
				return;
			}
			CommonHelper.Saller = cboEmployee.Text;
			PopupPayForm();
		}
		/// <summary>
		/// 弹出支付页面
		/// </summary>
		void PopupPayForm()
		{
			// While the shared IsPay flag is set, F10 and the pay button do nothing.
			if( CommonHelper.IsPay )
			{
				return;
			}

			// An empty table is the fallback that is passed on when the source is neither a
			// DataTable nor a DataSet.
			DataTable pDataTable = new DataTable();			
			if(this.gridSale.DataSource.GetType().Name == "DataTable")
			{
				pDataTable = this.gridSale.DataSource as DataTable;
				if(pDataTable == null)
				{
					// Message code 9 is shown when there are no detail rows to pay for.
					CommonHelper.ShowOperFailedMessage( 9 ) ;
					return;
				}

				if(pDataTable.Rows.Count <= 0)
				{
					CommonHelper.ShowOperFailedMessage( 9 ) ;
					return;
				}				
				// Commits the cell still being edited, so the recalculation and the values passed
				// to payment include the last typed value.
				this.BindingContext[pDataTable].EndCurrentEdit();	
				CalcTotalMoneyPointsAllRows();
			}
			DataSet pDataSet;
			if(this.gridSale.DataSource.GetType().Name == "DataSet")
			{
				pDataSet = this.gridSale.DataSource as DataSet;
				pDataTable = pDataSet.Tables[0];
				if(pDataSet == null)
				{
					CommonHelper.ShowOperFailedMessage( 9 ) ;
					return;
				}

				if(pDataSet.Tables[0].Rows.Count <= 0)
				{
					CommonHelper.ShowOperFailedMessage( 9 ) ;
					return;
				}		
				this.BindingContext[pDataSet].EndCurrentEdit();	
				CalcTotalMoneyPointsAllRows();
			}
			
			// The money boxes passed here were just refreshed by CalcTotalMoneyPointsAllRows
			// through SetTotalMoneyPointsInfo.
			Form FrmPrePay		= new FrmPrePay( txtSaleNo.Text, 
												txtSumMoney.Text,
												txtAgio.Text, 
												txtAgioMoney.Text,
												pDataTable,	
												txtVipNo.Text,
												txtRemark.Text,
                                                GetTotalSum("TotalPoint").ToString(),
                                                textBoxPrePayMoney.Text,
                                                textBoxCustomerName.Text,
                                                textBoxMobileNo.Text);
			// ShowDialog is modal, so the payment status check below runs only after the dialog
			// closes.
			FrmPrePay.ShowDialog();

			// After the payment dialog closes, the stored payment state decides the form's state.
			// A result of 0 locks the grid to the shared IsPay flag and disables the pay button.
			PreSales saleModel	= new PreSales();
			if(saleModel.IsPayFinish(txtSaleNo.Text) == 0)
			{
				gridSale.ReadOnly	= CommonHelper.IsPay;
				btnPay.Enabled = false;
			}
		}

		/// <summary>
		/// 检查销售金额信息
		/// </summary>
		public void CheckSalePriceInfo(DataTable dt)
		{
			decimal price;
			decimal point;
			decimal agio;
			int quantity;

			foreach(DataRow dr in dt.Rows)
			{
				price		= Validator.ConvertToDecimal( dr["Price"] );			//当前行价格
				point		= Validator.ConvertToDecimal( dr["unitPoint"] );					//品牌的大积分
				agio		= Validator.ConvertToDecimal( dr["Agio"] );					//折扣
				quantity	= Validator.ConvertInteger( dr["Quantity"] );				//当前行数量
				dr.BeginEdit();
				//总金额
				dr["Total"]			=  price * quantity;
				//折后金额
				dr["ReceTotal"]		=  price*agio*quantity;
				//总积分
				dr["TotalPoint"]	=  point*agio*quantity;
				dr.EndEdit();
			}
		}
		#endregion 特定操作

		#region 其他处理

		/// <summary>
		/// Forward paging through saved orders; the paired backward handler is btnNext_Click.
		/// </summary>
		private void btnLieOverView_Click(object sender, System.EventArgs e)
		{
			int recordCount = 0;
			// As backward paging does, the saved orders are reloaded first, and paging is refused
			// while an unpaid order with rows is still in the grid.
			if(CheckIsPay() == false)
				return;
			// Forward paging wraps around. With 3 saved orders the index runs 0, 1, 2 and then
			// back to 0.
			recordCount = saleDS.Tables[0].Rows.Count - 1;
			if (viewCount >= recordCount)
			{
				viewCount = 0;
			}
			else
			{
				viewCount++;
			}
			ShowSaleOrder(viewCount);
		}

		private void btnVipInfo_Click(object sender, System.EventArgs e)
		{
			ShowVipInfo();
		}
		/// <summary>
		/// MaxLength is 450, so the box accepts more than 400 characters and this handler enforces
		/// the lower limit.
		/// </summary>
		private void txtRemark_TextChanged(object sender, System.EventArgs e)
		{
			// 备注加长
			if(txtRemark.Text.Length > 400)
			{
				// Cutting the text to 400 characters fires this handler again; that second call
				// sees exactly 400 and does not trim again.
				txtRemark.Text = txtRemark.Text.Substring(0,400);
				MessageBox.Show("您所输入的备注信息过长!\n备注信息不能超过400字!");
			}
		}

		/// <summary>
		/// Does nothing when no data set has been loaded.
		/// </summary>
		private void btnNext_Click(object sender, System.EventArgs e)
		{
			int recordCount = 0;
			if(saleDS != null)
			{
				// Before paging backward, the saved orders are reloaded by customer name and
				// mobile number. Paging is refused while an unpaid order with rows is still in the
				// grid.
				if(CheckIsPay() == false)
					return;
				// Backward paging wraps from 0 to the last order, and an index past the reloaded
				// orders also goes to the last one. When nothing is saved, the -1 count is clamped
				// so the index stays at 0.
				recordCount = saleDS.Tables[0].Rows.Count - 1;
				if (viewCount <= 0 || viewCount > recordCount)
				{
					viewCount = recordCount < 0 ? 0 : recordCount;
				}
				else
				{
					viewCount--;
				}
				ShowSaleOrder(viewCount);
			}
		}

		/// <summary>
		/// Starts a new order. It clears IsPay and re-enables editing and payment, then unbinds the
		/// grid so that PreSaleNew binds the fresh detail table.
		/// </summary>
		private void btnNew_Click(object sender, System.EventArgs e)
		{
			txtBarCode.Focus();
			CommonHelper.IsPay	= false;
			gridSale.ReadOnly	= false;
			btnPay.Enabled		= true;
			ClearAll();
			gridSale.DataSource = null;
			PreSaleNew();
		}
     
		private void ShowVipPoints()
		{
			Form FrmRpt			= new FrmRpt("vippoints","其他门店VIP资料");
			FrmRpt.Show();
		}

		private void ShowVipInfo()
		{
			Form FrmRpt			= new FrmRpt("vipinfo","VIP基本资料报表");
			FrmRpt.Show();
		}

		/// <summary>
		/// Sums the Total column of the grid as text; the overloads below take a field name or a
		/// table.
		/// </summary>
		private string GetTotalSum()
		{
			return CommonHelper.GetTotalSum(gridSale,"Total");
		}

		private string GetTotalSum(string field)
		{
			return CommonHelper.GetTotalSum(gridSale,field);
		}

		/// <summary>
		/// For example, Quantity values 2 and 3 give 5.
		/// </summary>
		private decimal GetTotalSum(DataTable dt , string field)
		{
			if(dt == null)
				return 0;
			// Sums a column with DataTable.Compute; a null table yields 0.
			return Validator.ConvertToDecimal(dt.Compute("SUM(" + field + ")","")	);
		}
		#endregion 其他处理

		#region 快捷键

		/// <summary>
		/// Gives grid keystrokes the same shortcuts as the form.
		/// </summary>
		private void gridSale_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			myKeyDown(sender,e);
		}

		private void btnStock_Click(object sender, System.EventArgs e)
		{
			Form FrmRpt			= new FrmRpt("stock","库存查询");
			FrmRpt.Show();
		}
		#endregion

		#region 翻查
		/// <summary>
		/// Decides whether paging may leave the order on screen. A read-only grid is already
		/// showing a saved order, so paging is allowed. An editable grid that has rows and is
		/// unpaid is refused. Otherwise the form is locked, the pay button is disabled and saleDS
		/// is reloaded.
		/// </summary>
		bool CheckIsPay()
		{
			DataView dv = DisplayStyles.CurrentView(gridSale);

			PreSales saleModel	= new PreSales();
			int payStatus = saleModel.IsPayFinish(txtSaleNo.Text);
			if( gridSale.ReadOnly )
			{
				// A payment status of 0 for the current sale number disables the pay button.
				if(payStatus ==0)
				{
					btnPay.Enabled = false;
				}
				gridSale.ReadOnly = true;
				// The read-only branch also reloads the saved orders for the current customer name
				// and mobile number.
				saleDS = saleModel.GetList(textBoxCustomerName.Text,textBoxMobileNo.Text);
				return true;
			}
			else
			{
				if(CommonHelper.IsPay==false && dv.Table.Rows.Count>0)
				{
					MessageBox.Show("你没有结帐不能进行翻查!");
					return false;
				}
				else
				{
					btnPay.Enabled = false;
					gridSale.ReadOnly = true;
					saleDS = saleModel.GetList(textBoxCustomerName.Text,textBoxMobileNo.Text);

					return true;
				}
			}
		}
		
		/// <summary>
		/// 根据索引值显示单据信息
		/// </summary>
		/// <param name="i"></param>
		private void ShowSaleOrder(int i)
		{
			lblUser.Text				= CommonHelper.UserName;
			gridSale.ReadOnly			= true;
			// Nothing is shown when the search returned no orders. The index i must be lower than
			// the header row count.
			if(saleDS!=null && saleDS.Tables[0].Rows.Count > 0)
			{
				txtSaleNo.Text				= saleDS.Tables[0].Rows[i]["No"].ToString();
				txtVipNo.Text				= saleDS.Tables[0].Rows[i]["VipNo"].ToString();
				
				txtAgio.Text				= saleDS.Tables[0].Rows[i]["SumAgio"].ToString();//折扣
				txtAgioMoney.Text			= saleDS.Tables[0].Rows[i]["RcvMoney"].ToString();//折扣金额
				txtSumMoney.Text			= saleDS.Tables[0].Rows[i]["SumPrice"].ToString();//总金额
				txtRemark.Text				= saleDS.Tables[0].Rows[i]["Remark"].ToString();//备注
				textBoxCustomerName.Text	= saleDS.Tables[0].Rows[i]["CustomerName"].ToString();
				textBoxMobileNo.Text		= saleDS.Tables[0].Rows[i]["Mobile"].ToString();
				textBoxPrePayMoney.Text		= saleDS.Tables[0].Rows[i]["PrePayMoney"].ToString();
				// The filter matches saleno against the sale number just shown in txtSaleNo.
				string filter				= "saleno='"+ txtSaleNo.Text + "'";
				// Only the detail rows whose saleno matches the displayed order are copied into
				// the table the grid shows.
				DataTable gridDataSource	= Validator.GetDataTableSourceImportToDuplicateDataTable(saleDS.Tables[1],filter);
				// Clearing DataSource first makes the grid rebind to the new table rather than
				// keep the previous binding.
				gridSale.DataSource			= null;

				gridSale.DataSource			= gridDataSource;
				// Columns are hidden again after each rebind, because the new table replaces the
				// previous binding.
				CommonHelper.GridHideColumn(gridSale);
				// The footer is recomputed from the newly bound detail rows and not read from the
				// header fields.
				SetTotalMoneyPointsInfo();
			}
		}

		/// <summary>
		/// Checks a typed VIP number when the box loses focus. An unknown number only warns; the
		/// text is kept.
		/// </summary>
		private void txtVipNo_LostFocus(object sender, System.EventArgs e)
		{
			if(txtVipNo.Text.Length == 0)
				return;
			vipInfo vipModel = new vipInfo().GetModel( txtVipNo.Text );
			if(vipModel == null)
				MessageBox.Show("此VIP号不存在!");
		}

		private void gridSale_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// Flag 4 is passed to the save and to the success or failure message helpers.
			AddSaleOrder((int)PosClient.Configuration.SaleType.PreSale);
		}

        /// <summary>
        /// Reloads saved orders for the customer name and mobile number and shows index 0.
        /// </summary>
        private void buttonFind_Click(object sender, EventArgs e)
        {
            PreSales presale    = new PreSales();
            saleDS              = presale.GetList(textBoxCustomerName.Text, textBoxMobileNo.Text);
            ShowSaleOrder(0);
        }

        /// <summary>
        /// Clears the form and takes a new sale number. PreSaleNew rebinds the grid when it gets a
        /// data set back.
        /// </summary>
        private void buttonNew_Click(object sender, EventArgs e)
        {
            ClearAll();
            PreSaleNew();
        }

        private TextBox textBoxMobileNo;
        private Label label3;
        private TextBox textBoxCustomerName;
        private Label label2;
        private GroupBox groupBox4;
        private Button buttonFind;
        private TextBox textBoxPrePayMoney;
        private Label label4;
        private Button buttonNew;

		#endregion

		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// components owns the two timers, so disposing it releases them along with the form.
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

	
		/// <summary>
		/// Creates, places and wires every control. SuspendLayout and ResumeLayout batch the layout
		/// work, and BeginInit and EndInit bracket the grid's setup; nothing in the form may touch
		/// a control before this runs.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblSaleNo = new System.Windows.Forms.Label();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.timerShowInit = new System.Windows.Forms.Timer(this.components);
			this.btnLieOverView = new System.Windows.Forms.Button();
			this.txtSumQuantity = new System.Windows.Forms.TextBox();
			this.txtSumMoney = new System.Windows.Forms.TextBox();
			this.txtBarCode = new System.Windows.Forms.TextBox();
			this.lblSumQuantity = new System.Windows.Forms.Label();
			this.lblSumPoints = new System.Windows.Forms.Label();
			this.lblSumMoney = new System.Windows.Forms.Label();
			this.lblBarCode = new System.Windows.Forms.Label();
			this.timerCurrdt = new System.Windows.Forms.Timer(this.components);
			this.txtRemark = new System.Windows.Forms.TextBox();
			this.lblRemark = new System.Windows.Forms.Label();
			this.txtBalance = new System.Windows.Forms.TextBox();
			this.txtAgio = new System.Windows.Forms.TextBox();
			this.txtVipNo = new System.Windows.Forms.TextBox();
			this.btnPay = new System.Windows.Forms.Button();
			this.txtAgioMoney = new System.Windows.Forms.TextBox();
			this.txtSaleNo = new System.Windows.Forms.TextBox();
			this.lblAgio = new System.Windows.Forms.Label();
			this.lblAgioMoney = new System.Windows.Forms.Label();
			this.lblVipNo = new System.Windows.Forms.Label();
			this.cboEmployee = new System.Windows.Forms.ComboBox();
			this.txtSaler = new System.Windows.Forms.TextBox();
			this.txtPay = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblBalance = new System.Windows.Forms.Label();
			this.lblPay = new System.Windows.Forms.Label();
			this.lblUser = new System.Windows.Forms.Label();
			this.txtSumPoints = new System.Windows.Forms.TextBox();
			this.btnStock = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.gridSale = new System.Windows.Forms.DataGrid();
			this.lblOperation = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label6 = new System.Windows.Forms.Label();
			this.lblDt = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.textBoxMobileNo = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxCustomerName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.buttonFind = new System.Windows.Forms.Button();
			this.textBoxPrePayMoney = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.buttonNew = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridSale)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblSaleNo
			// 
			this.lblSaleNo.Location = new System.Drawing.Point(7, 15);
			this.lblSaleNo.Name = "lblSaleNo";
			this.lblSaleNo.Size = new System.Drawing.Size(60, 15);
			this.lblSaleNo.TabIndex = 30;
			this.lblSaleNo.Text = "销售单号：";
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(109, 14);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(94, 21);
			this.btnNext.TabIndex = 15;
			this.btnNext.Text = "上一张(&P)";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnSave
			// 
			this.btnSave.Font = new System.Drawing.Font("宋体", 22F);
			this.btnSave.Location = new System.Drawing.Point(248, 14);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(120, 47);
			this.btnSave.TabIndex = 6;
			this.btnSave.Text = "保存";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// timerShowInit
			// 
			this.timerShowInit.Interval = 1000;
			// 
			// btnLieOverView
			// 
			this.btnLieOverView.Location = new System.Drawing.Point(109, 40);
			this.btnLieOverView.Name = "btnLieOverView";
			this.btnLieOverView.Size = new System.Drawing.Size(94, 21);
			this.btnLieOverView.TabIndex = 14;
			this.btnLieOverView.Text = "下一张(&N)";
			this.btnLieOverView.Click += new System.EventHandler(this.btnLieOverView_Click);
			// 
			// txtSumQuantity
			// 
			this.txtSumQuantity.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtSumQuantity.Location = new System.Drawing.Point(449, 529);
			this.txtSumQuantity.Name = "txtSumQuantity";
			this.txtSumQuantity.ReadOnly = true;
			this.txtSumQuantity.Size = new System.Drawing.Size(67, 14);
			this.txtSumQuantity.TabIndex = 62;
			// 
			// txtSumMoney
			// 
			this.txtSumMoney.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtSumMoney.Location = new System.Drawing.Point(596, 529);
			this.txtSumMoney.Name = "txtSumMoney";
			this.txtSumMoney.ReadOnly = true;
			this.txtSumMoney.Size = new System.Drawing.Size(73, 14);
			this.txtSumMoney.TabIndex = 58;
			// 
			// txtBarCode
			// 
			this.txtBarCode.Location = new System.Drawing.Point(69, 529);
			this.txtBarCode.Name = "txtBarCode";
			this.txtBarCode.Size = new System.Drawing.Size(167, 21);
			this.txtBarCode.TabIndex = 52;
			this.txtBarCode.TextChanged += new System.EventHandler(this.txtBarCode_TextChanged);
			// 
			// lblSumQuantity
			// 
			this.lblSumQuantity.Location = new System.Drawing.Point(396, 529);
			this.lblSumQuantity.Name = "lblSumQuantity";
			this.lblSumQuantity.Size = new System.Drawing.Size(47, 15);
			this.lblSumQuantity.TabIndex = 61;
			this.lblSumQuantity.Text = "总数量：";
			// 
			// lblSumPoints
			// 
			this.lblSumPoints.Location = new System.Drawing.Point(676, 529);
			this.lblSumPoints.Name = "lblSumPoints";
			this.lblSumPoints.Size = new System.Drawing.Size(53, 15);
			this.lblSumPoints.TabIndex = 60;
			this.lblSumPoints.Text = "总积分：";
			// 
			// lblSumMoney
			// 
			this.lblSumMoney.Location = new System.Drawing.Point(543, 529);
			this.lblSumMoney.Name = "lblSumMoney";
			this.lblSumMoney.Size = new System.Drawing.Size(53, 15);
			this.lblSumMoney.TabIndex = 59;
			this.lblSumMoney.Text = "总金额：";
			// 
			// lblBarCode
			// 
			this.lblBarCode.Location = new System.Drawing.Point(9, 529);
			this.lblBarCode.Name = "lblBarCode";
			this.lblBarCode.Size = new System.Drawing.Size(61, 15);
			this.lblBarCode.TabIndex = 54;
			this.lblBarCode.Text = "条形码：";
			// 
			// timerCurrdt
			// 
			this.timerCurrdt.Enabled = true;
			this.timerCurrdt.Interval = 1000;
			this.timerCurrdt.Tick += new System.EventHandler(this.timerCurrdt_Tick);
			// 
			// txtRemark
			// 
			this.txtRemark.Location = new System.Drawing.Point(300, 15);
			this.txtRemark.MaxLength = 450;
			this.txtRemark.Multiline = true;
			this.txtRemark.Name = "txtRemark";
			this.txtRemark.Size = new System.Drawing.Size(520, 52);
			this.txtRemark.TabIndex = 3;
			this.txtRemark.TextChanged += new System.EventHandler(this.txtRemark_TextChanged);
			// 
			// lblRemark
			// 
			this.lblRemark.Location = new System.Drawing.Point(260, 16);
			this.lblRemark.Name = "lblRemark";
			this.lblRemark.Size = new System.Drawing.Size(53, 14);
			this.lblRemark.TabIndex = 31;
			this.lblRemark.Text = "备注：";
			// 
			// txtBalance
			// 
			this.txtBalance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.txtBalance.ForeColor = System.Drawing.Color.Red;
			this.txtBalance.Location = new System.Drawing.Point(720, 45);
			this.txtBalance.Name = "txtBalance";
			this.txtBalance.ReadOnly = true;
			this.txtBalance.Size = new System.Drawing.Size(100, 21);
			this.txtBalance.TabIndex = 21;
			this.txtBalance.Visible = false;
			// 
			// txtAgio
			// 
			this.txtAgio.Location = new System.Drawing.Point(233, 45);
			this.txtAgio.Name = "txtAgio";
			this.txtAgio.ReadOnly = true;
			this.txtAgio.Size = new System.Drawing.Size(60, 21);
			this.txtAgio.TabIndex = 22;
			this.txtAgio.Visible = false;
			// 
			// txtVipNo
			// 
			this.txtVipNo.Location = new System.Drawing.Point(67, 45);
			this.txtVipNo.Name = "txtVipNo";
			this.txtVipNo.Size = new System.Drawing.Size(113, 21);
			this.txtVipNo.TabIndex = 2;
			this.txtVipNo.LostFocus += new System.EventHandler(this.txtVipNo_LostFocus);
			// 
			// btnPay
			// 
			this.btnPay.Location = new System.Drawing.Point(9, 14);
			this.btnPay.Name = "btnPay";
			this.btnPay.Size = new System.Drawing.Size(87, 21);
			this.btnPay.TabIndex = 5;
			this.btnPay.Text = "结账";
			this.btnPay.Click += new System.EventHandler(this.btnPay_Click);
			// 
			// txtAgioMoney
			// 
			this.txtAgioMoney.Location = new System.Drawing.Point(360, 45);
			this.txtAgioMoney.Name = "txtAgioMoney";
			this.txtAgioMoney.ReadOnly = true;
			this.txtAgioMoney.Size = new System.Drawing.Size(93, 21);
			this.txtAgioMoney.TabIndex = 23;
			this.txtAgioMoney.Visible = false;
			// 
			// txtSaleNo
			// 
			this.txtSaleNo.Location = new System.Drawing.Point(67, 15);
			this.txtSaleNo.Name = "txtSaleNo";
			this.txtSaleNo.ReadOnly = true;
			this.txtSaleNo.Size = new System.Drawing.Size(187, 21);
			this.txtSaleNo.TabIndex = 42;
			// 
			// lblAgio
			// 
			this.lblAgio.Location = new System.Drawing.Point(187, 45);
			this.lblAgio.Name = "lblAgio";
			this.lblAgio.Size = new System.Drawing.Size(46, 14);
			this.lblAgio.TabIndex = 110;
			this.lblAgio.Text = "总折扣：";
			this.lblAgio.Visible = false;
			// 
			// lblAgioMoney
			// 
			this.lblAgioMoney.Location = new System.Drawing.Point(300, 45);
			this.lblAgioMoney.Name = "lblAgioMoney";
			this.lblAgioMoney.Size = new System.Drawing.Size(60, 14);
			this.lblAgioMoney.TabIndex = 111;
			this.lblAgioMoney.Text = "折后金额：";
			this.lblAgioMoney.Visible = false;
			// 
			// lblVipNo
			// 
			this.lblVipNo.Location = new System.Drawing.Point(7, 45);
			this.lblVipNo.Name = "lblVipNo";
			this.lblVipNo.Size = new System.Drawing.Size(60, 14);
			this.lblVipNo.TabIndex = 17;
			this.lblVipNo.Text = "VIP卡号：";
			// 
			// cboEmployee
			// 
			this.cboEmployee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboEmployee.Location = new System.Drawing.Point(60, 16);
			this.cboEmployee.Name = "cboEmployee";
			this.cboEmployee.Size = new System.Drawing.Size(133, 20);
			this.cboEmployee.TabIndex = 10;
			this.cboEmployee.MaxDropDownItems = 30;
			// 
			// txtSaler
			// 
			this.txtSaler.Location = new System.Drawing.Point(60, 15);
			this.txtSaler.Name = "txtSaler";
			this.txtSaler.Size = new System.Drawing.Size(153, 21);
			this.txtSaler.TabIndex = 39;
			this.txtSaler.Visible = false;
			// 
			// txtPay
			// 
			this.txtPay.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.txtPay.Location = new System.Drawing.Point(720, 22);
			this.txtPay.Name = "txtPay";
			this.txtPay.Size = new System.Drawing.Size(100, 21);
			this.txtPay.TabIndex = 4;
			this.txtPay.Visible = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(7, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(46, 15);
			this.label1.TabIndex = 38;
			this.label1.Text = "销售员：";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.txtRemark);
			this.groupBox1.Controls.Add(this.lblRemark);
			this.groupBox1.Controls.Add(this.txtBalance);
			this.groupBox1.Controls.Add(this.txtAgio);
			this.groupBox1.Controls.Add(this.txtAgioMoney);
			this.groupBox1.Controls.Add(this.txtVipNo);
			this.groupBox1.Controls.Add(this.txtSaleNo);
			this.groupBox1.Controls.Add(this.lblAgio);
			this.groupBox1.Controls.Add(this.lblAgioMoney);
			this.groupBox1.Controls.Add(this.lblVipNo);
			this.groupBox1.Controls.Add(this.txtPay);
			this.groupBox1.Controls.Add(this.lblBalance);
			this.groupBox1.Controls.Add(this.lblPay);
			this.groupBox1.Controls.Add(this.lblSaleNo);
			this.groupBox1.Location = new System.Drawing.Point(3, 34);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(833, 74);
			this.groupBox1.TabIndex = 56;
			this.groupBox1.TabStop = false;
			// 
			// lblBalance
			// 
			this.lblBalance.Location = new System.Drawing.Point(673, 45);
			this.lblBalance.Name = "lblBalance";
			this.lblBalance.Size = new System.Drawing.Size(40, 14);
			this.lblBalance.TabIndex = 22;
			this.lblBalance.Text = "找零：";
			this.lblBalance.Visible = false;
			// 
			// lblPay
			// 
			this.lblPay.Location = new System.Drawing.Point(673, 22);
			this.lblPay.Name = "lblPay";
			this.lblPay.Size = new System.Drawing.Size(47, 15);
			this.lblPay.TabIndex = 31;
			this.lblPay.Text = "付款：";
			this.lblPay.Visible = false;
			// 
			// lblUser
			// 
			this.lblUser.Location = new System.Drawing.Point(327, 15);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(83, 15);
			this.lblUser.TabIndex = 37;
			// 
			// txtSumPoints
			// 
			this.txtSumPoints.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtSumPoints.Location = new System.Drawing.Point(729, 529);
			this.txtSumPoints.Name = "txtSumPoints";
			this.txtSumPoints.ReadOnly = true;
			this.txtSumPoints.Size = new System.Drawing.Size(84, 14);
			this.txtSumPoints.TabIndex = 63;
			// 
			// btnStock
			// 
			this.btnStock.Location = new System.Drawing.Point(9, 40);
			this.btnStock.Name = "btnStock";
			this.btnStock.Size = new System.Drawing.Size(87, 21);
			this.btnStock.TabIndex = 12;
			this.btnStock.Text = "库存查询(F8)";
			this.btnStock.Click += new System.EventHandler(this.btnStock_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.btnNext);
			this.groupBox3.Controls.Add(this.btnLieOverView);
			this.groupBox3.Controls.Add(this.btnStock);
			this.groupBox3.Controls.Add(this.btnPay);
			this.groupBox3.Location = new System.Drawing.Point(3, 566);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(213, 71);
			this.groupBox3.TabIndex = 57;
			this.groupBox3.TabStop = false;
			// 
			// gridSale
			// 
			this.gridSale.DataMember = "";
			this.gridSale.FlatMode = true;
			this.gridSale.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.gridSale.Location = new System.Drawing.Point(3, 115);
			this.gridSale.Name = "gridSale";
			this.gridSale.Size = new System.Drawing.Size(833, 408);
			this.gridSale.TabIndex = 53;
			this.gridSale.CurrentCellChanged += new System.EventHandler(this.gridSale_CurrentCellChanged);
			this.gridSale.GotFocus += new System.EventHandler(this.gridSale_GotFocus);
			this.gridSale.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridSale_MouseDown);
			this.gridSale.ChangeUICues += new System.Windows.Forms.UICuesEventHandler(this.gridSale_ChangeUICues);
			// 
			// lblOperation
			// 
			this.lblOperation.Location = new System.Drawing.Point(280, 15);
			this.lblOperation.Name = "lblOperation";
			this.lblOperation.Size = new System.Drawing.Size(47, 15);
			this.lblOperation.TabIndex = 32;
			this.lblOperation.Text = "操作员：";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.cboEmployee);
			this.groupBox2.Controls.Add(this.txtSaler);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.lblUser);
			this.groupBox2.Controls.Add(this.lblOperation);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.lblDt);
			this.groupBox2.Location = new System.Drawing.Point(3, -4);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(833, 37);
			this.groupBox2.TabIndex = 55;
			this.groupBox2.TabStop = false;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(453, 15);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(40, 15);
			this.label6.TabIndex = 35;
			this.label6.Text = "日期：";
			// 
			// lblDt
			// 
			this.lblDt.Location = new System.Drawing.Point(500, 15);
			this.lblDt.Name = "lblDt";
			this.lblDt.Size = new System.Drawing.Size(127, 15);
			this.lblDt.TabIndex = 36;
			this.lblDt.Text = "label7";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.buttonNew);
			this.groupBox4.Controls.Add(this.textBoxMobileNo);
			this.groupBox4.Controls.Add(this.btnSave);
			this.groupBox4.Controls.Add(this.label3);
			this.groupBox4.Controls.Add(this.textBoxCustomerName);
			this.groupBox4.Controls.Add(this.label2);
			this.groupBox4.Controls.Add(this.buttonFind);
			this.groupBox4.Location = new System.Drawing.Point(222, 566);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(614, 71);
			this.groupBox4.TabIndex = 64;
			this.groupBox4.TabStop = false;
			// 
			// textBoxMobileNo
			// 
			this.textBoxMobileNo.Location = new System.Drawing.Point(67, 42);
			this.textBoxMobileNo.Name = "textBoxMobileNo";
			this.textBoxMobileNo.Size = new System.Drawing.Size(167, 21);
			this.textBoxMobileNo.TabIndex = 57;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(7, 42);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(61, 15);
			this.label3.TabIndex = 58;
			this.label3.Text = "手机：";
			// 
			// textBoxCustomerName
			// 
			this.textBoxCustomerName.Location = new System.Drawing.Point(67, 15);
			this.textBoxCustomerName.Name = "textBoxCustomerName";
			this.textBoxCustomerName.Size = new System.Drawing.Size(167, 21);
			this.textBoxCustomerName.TabIndex = 55;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(7, 15);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(61, 15);
			this.label2.TabIndex = 56;
			this.label2.Text = "客户名：";
			// 
			// buttonFind
			// 
			this.buttonFind.Font = new System.Drawing.Font("宋体", 16F);
			this.buttonFind.Location = new System.Drawing.Point(395, 14);
			this.buttonFind.Name = "buttonFind";
			this.buttonFind.Size = new System.Drawing.Size(87, 47);
			this.buttonFind.TabIndex = 5;
			this.buttonFind.Text = "查询";
			this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
			// 
			// textBoxPrePayMoney
			// 
			this.textBoxPrePayMoney.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxPrePayMoney.Location = new System.Drawing.Point(596, 547);
			this.textBoxPrePayMoney.Name = "textBoxPrePayMoney";
			this.textBoxPrePayMoney.Size = new System.Drawing.Size(94, 21);
			this.textBoxPrePayMoney.TabIndex = 65;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(531, 550);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(65, 15);
			this.label4.TabIndex = 66;
			this.label4.Text = "预付金额：";
			// 
			// buttonNew
			// 
			this.buttonNew.Font = new System.Drawing.Font("宋体", 12F);
			this.buttonNew.Location = new System.Drawing.Point(501, 14);
			this.buttonNew.Name = "buttonNew";
			this.buttonNew.Size = new System.Drawing.Size(87, 47);
			this.buttonNew.TabIndex = 59;
			this.buttonNew.Text = "新预售单";
			this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
			// 
			// FrmPreSale
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(846, 644);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.textBoxPrePayMoney);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.txtSumQuantity);
			this.Controls.Add(this.txtSumMoney);
			this.Controls.Add(this.txtBarCode);
			this.Controls.Add(this.lblSumQuantity);
			this.Controls.Add(this.lblSumPoints);
			this.Controls.Add(this.lblSumMoney);
			this.Controls.Add(this.lblBarCode);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.txtSumPoints);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.gridSale);
			this.Controls.Add(this.groupBox2);
			this.Name = "FrmPreSale";
			this.Text = "预售";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmPreSale_Closing);
			this.Load += new System.EventHandler(this.FrmPreSale_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmPreSale_KeyDown);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridSale)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion Windows 窗体设计器生成的代码
	}
}
