/*
 * Models one line of a sale record and writes such lines through an ISaleDetail data-access object
 * kept in a static field, which each constructor replaces, so every instance shares the most
 * recently created one. Three Add overloads turn the rows of a DataTable into records under one
 * sale number. The first copies the rows as they are, the second scales each discount by a factor
 * and appends a coupon line, and the third, for returns, also keeps a remark and per-unit points.
 * Each overload reuses one model object for all rows and returns 1 whatever it wrote. The
 * remaining methods forward directly to the data-access object.
 */
using System;
using System.Data;
using Melrorel.Pos.Data.IDAL;
using Melrorel.Pos.Data.Model;
using Melrorel.Pos.Data.SQLServerDAL;
namespace Melrorel.Pos.Data.Model
{
    public class SaleDetail
    {
        /// <summary>
        /// Static and replaced by every constructor call, including the ones inside the Add
        /// overloads, so all instances share the newest data-access object.
        /// </summary>
        private static ISaleDetail dal;
        #region Model
        private int _id;
        private string _no;
        private string _saleno;
        private string _cargono;
        private string _color;
        private string _size;
        private int _quantity;
        private decimal _price;
        private decimal _agio;
        private decimal _total;
        private decimal _recetotal;
        private decimal _unitpoint;
        private decimal _totalpoint;
        private int _flag;

        public SaleDetail()
        {
            dal = new Melrorel.Pos.Data.SQLServerDAL.SaleDetail();
        }
        #endregion Model
        //商品明细台账
        public int Add(string no, DataTable dt)
        {
            // Every row overwrites the same fields of this one object before dal.Add receives it,
            // so the data-access object is handed the same instance each time.
            SaleDetail model = new SaleDetail();
            foreach (DataRow row in dt.Rows)
            {
                model.SaleNo = no;
                model.CargoNo = row["CargoNo"].ToString();
                model.Color = row["Color"].ToString();
                model.Size = row["Size"].ToString();
                model.Quantity = Chill.Framework.Common.Validator.ConvertInteger(row["Quantity"]);
                model.Price = Chill.Framework.Common.Validator.ConvertToDecimal(row["Price"]);
                model.Agio = Chill.Framework.Common.Validator.ConvertToDecimal(row["Agio"]);
                model.Total = Chill.Framework.Common.Validator.ConvertToDecimal(row["Total"]);
                model.ReceTotal = Chill.Framework.Common.Validator.ConvertToDecimal(row["ReceTotal"]);
                model.unitPoint = Chill.Framework.Common.Validator.ConvertToDecimal(row["unitPoint"]);
                model.totalPoint = Chill.Framework.Common.Validator.ConvertToDecimal(row["TotalPoint"]);
                dal.Add(model);
            }
            // Returns 1 even for an empty table, in which case nothing is written.
            return 1;
        }

        //商品明细台账+优惠券
        public int Add(string no, DataTable dt,decimal _discount,decimal _coupon1)
        {
            SaleDetail model = new SaleDetail();
            foreach (DataRow row in dt.Rows)
            {
                model.SaleNo = no;
                model.CargoNo = row["CargoNo"].ToString();
                model.Color = row["Color"].ToString();
                model.Size = row["Size"].ToString();
                model.Quantity = Chill.Framework.Common.Validator.ConvertInteger(row["Quantity"]);
                model.Price = Chill.Framework.Common.Validator.ConvertToDecimal(row["Price"]);
                // Total is copied from the row unscaled, while Agio, ReceTotal and totalPoint
                // below are recomputed from the scaled discount.
                model.Total = Chill.Framework.Common.Validator.ConvertToDecimal(row["Total"]);
                decimal agio = new decimal(0);
                // A zero Agio stays zero; any other value is multiplied by _discount, so 0.8 with
                // a discount of 0.9 becomes 0.72.
                if (Convert.ToDecimal(row["Agio"]) == new decimal(0))
                {
                    agio = new decimal(0);
                }
                else
                {
                    agio = Convert.ToDecimal(row["Agio"]) * _discount;               
                }

                model.Agio = agio;
                // Built from the scaled Agio: price 100, agio 0.72 and quantity 3 give 216.0. A
                // midpoint rounds away from zero, so 12.25 becomes 12.3.
                model.ReceTotal = decimal.Round((Convert.ToDecimal(row["Price"]) * agio * ((decimal)model.Quantity)), 1, MidpointRounding.AwayFromZero);//四舍五入(小数位)
                // The cast to int drops the fraction: unit points 10, agio 0.72 and quantity 3
                // give 21.6, stored as 21.
                model.totalPoint = (int)(Convert.ToDecimal(row["unitPoint"]) * agio * (decimal)model.Quantity);
                model.unitPoint = Chill.Framework.Common.Validator.ConvertToDecimal(row["unitPoint"]);
                dal.Add(model);
            }
          
                              // After the goods rows, one coupon line is always appended under
                              // code C09, colour 00 and size F. This happens even when _coupon1 is
                              // zero, in which case the line carries quantity 1 and zero amounts.
                              model.SaleNo = no;
                model.CargoNo = "C09";
                model.Color = "00";
                model.Size = "F";
                // Quantity is the number of whole hundreds in the coupon and never less than 1:
                // 250 gives 2, while 150 and 50 both give 1.
                int quantity = (int)(_coupon1 / 100) > 1 ? (int)(_coupon1 / 100) : 1;
                model.Quantity = quantity;
                model.Price = new decimal(-100);
                model.Total = _coupon1 * new decimal(-1);
                // Agio is the coupon divided by 100 times quantity: 250 gives 250 / 200 = 1.25,
                // and 50 gives 50 / 100 = 0.5.
                decimal couponAgio =  _coupon1 / (100*quantity);
                model.Agio = decimal.Parse(couponAgio.ToString());
                // Both Total and ReceTotal hold the negated coupon amount, for example -250.
                model.ReceTotal =  _coupon1 * new decimal(-1);
                // Points are set to zero explicitly because the shared model still holds the point
                // values of the last goods row.
                model.totalPoint = decimal.Parse("0");
                model.unitPoint = decimal.Parse("0");
                dal.Add(model);
            
            return 1;
        }
        //商品明细台账(退货)
        public int Add(string no, DataTable dt ,string type)
        {
            // This return variant reads Remark into No and the point column into unitPoint.
            // totalPoint is never assigned, so it stays at the new model's zero for every row.
            SaleDetail model = new SaleDetail();
            foreach (DataRow row in dt.Rows)
            {
                model.SaleNo = no;
                model.CargoNo = row["CargoNo"].ToString();
                model.Color = row["Color"].ToString();
                model.Size = row["Size"].ToString();
                model.Quantity = Chill.Framework.Common.Validator.ConvertInteger(row["Quantity"]);
                model.Price = Chill.Framework.Common.Validator.ConvertToDecimal(row["Price"]);
                model.Agio = Chill.Framework.Common.Validator.ConvertToDecimal(row["Agio"]);
                model.Total = Chill.Framework.Common.Validator.ConvertToDecimal(row["Total"]);
                model.ReceTotal = Chill.Framework.Common.Validator.ConvertToDecimal(row["ReceTotal"]);
                model.No = row["Remark"].ToString();
                model.unitPoint = Chill.Framework.Common.Validator.ConvertToDecimal(row["point"]);
                dal.Add(model);
            }
            return 1;
        }
        /// <summary>
        /// 根据销售单号查询尚未完成批发出库的台账明细列表
        /// </summary>
        public DataSet GetUntradeInfo(string saleNo)
        {

            // Forwards the sale number to the data-access object's GetUntradeList.
            return dal.GetUntradeList(saleNo);
           
        }

        public int GetMaxId()
        {
            return dal.GetMaxId();
        }
        public bool Exists(int ID)
        {
            return dal.Exists(ID);
        }
        public int Add(Melrorel.Pos.Data.Model.SaleDetail model)
        {
            return dal.Add(model);
        }
     
        public void Update(Melrorel.Pos.Data.Model.SaleDetail model)
        {
            dal.Update(model);
        }

        public void Delete(string saleno)
        {
            // Deletes by sale number rather than by ID, passing saleno straight to the data-access
            // Delete.
            dal.Delete(saleno);
          
        }
        public SaleDetail GetModel(int ID)
        {
            return dal.GetModel(ID);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList()
        {
            return dal.GetList();

            
        }
        public DataSet GetList(string saleNo)
        {
            return dal.GetList(saleNo);
        }

        #region Model
        public int ID
        {
            set { _id = value; }
            get { return _id; }
        }
        public string No
        {
            set { _no = value; }
            get { return _no; }
        }
        public string SaleNo
        {
            set { _saleno = value; }
            get { return _saleno; }
        }
        public string CargoNo
        {
            set { _cargono = value; }
            get { return _cargono; }
        }
        public string Color
        {
            set { _color = value; }
            get { return _color; }
        }
        public string Size
        {
            set { _size = value; }
            get { return _size; }
        }
        public int Quantity
        {
            set { _quantity = value; }
            get { return _quantity; }
        }
        public decimal Price
        {
            set { _price = value; }
            get { return _price; }
        }
        public decimal Agio
        {
            set { _agio = value; }
            get { return _agio; }
        }
        public decimal Total
        {
            set { _total = value; }
            get { return _total; }
        }
        public decimal ReceTotal
        {
            set { _recetotal = value; }
            get { return _recetotal; }
        }
        public decimal unitPoint
        {
            set { _unitpoint = value; }
            get { return _unitpoint; }
        }
        public decimal totalPoint
        {
            set { _totalpoint = value; }
            get { return _totalpoint; }
        }
        public int flag
        {
            set { _flag = value; }
            get { return _flag; }
        }
        #endregion Model
        
    }
}
