/*
 * Reads and writes the vipInfo member table on SQL Server. Each method builds an SqlParameter
 * array and passes it to DbHelperSQL, either as inline SQL through GetSingle or ExecuteScalar, or
 * as a named stored procedure through RunProcedure. Card numbers share one layout: the first five
 * characters are a shop prefix taken from the shop table's remark column, and the next five are a
 * zero-padded sequence that GetMaxVipNo reads and GetNewVipNo extends. Add and Update share the
 * 28-parameter array from GetParameters, and Add first takes its ID from GetMaxId. Delete1 clears
 * the table, bulk-loads imported rows whose card prefix differs from the shop's, then updates
 * points on rows that carry the shop's own prefix.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Chill.Framework.Common;
using Melrorel.Pos.Data.IDAL;
using Melrorel.Pos.Data.Model;
using vipInfoModel = Melrorel.Pos.Data.Model.vipInfo;
namespace Melrorel.Pos.Data.SQLServerDAL
{
	/// <summary>
	/// 数据访问类:vipInfo
	/// </summary>
	public class vipInfo:IvipInfo
	{
		public vipInfo()
		{}
		#region  基本方法
       
		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
            // The integer RunProcedure returns for UP_vipInfo_GetMaxId is passed back as is and
            // rowsAffected is discarded. Add uses this value as the new record's ID, and Delete1
            // uses it as the first ID of an import.
            int rowsAffected;
            SqlParameter[] sqlParams = new SqlParameter[] {};
            return DbHelperSQL.RunProcedure("UP_vipInfo_GetMaxId", sqlParams, out rowsAffected);
		}

        /// <summary>
        /// 取最大的维护。
        /// </summary>
        /// <returns></returns>
        public string GetMaxVipNo()
        {
            // The remark of one shop row is used as the five-character card prefix for the search
            // below.
            string SQLString = "select top 1 remark from shop";
            object shopPrefix = DbHelperSQL.GetSingle(SQLString);

            SqlParameter[] parameters = new SqlParameter[]{
                 new SqlParameter("@remark",SqlDbType.NVarChar,50)};
            parameters[0].Value = shopPrefix.ToString();
            // SQL substring is 1-based, so this compares the first five characters of each card.
            // MAX works on strings here, and the zero-padded tail keeps string order equal to
            // numeric order: with prefix "12345" and cards "1234500007" and "1234500042", the
            // result is "1234500042".
            string SQLString1 = "select max(cardno) from vipinfo where substring(cardno,1,5)=@remark";
            object maxCardNo = DbHelperSQL.GetSingle(SQLString1, parameters);
            // When GetSingle gives null, the seed is the prefix plus "00000". GetNewVipNo then
            // turns "1234500000" into "1234500001" for a shop's first card.
            if (maxCardNo == null)
            {
                return shopPrefix.ToString() + "00000";
            }
            else
            {
                return maxCardNo.ToString();
            }
      
        }

        /// <summary>
        /// 编辑新增的VIP卡号。
        /// </summary>
        /// <returns></returns>
        public string GetNewVipNo()
        {
            // The prefix is kept as the first five characters and only the five-digit tail is
            // incremented, so the new number stays in the same shop's range.
            string maxNo = GetMaxVipNo();
            // A shop whose sequence has reached 99999 has no five-digit number left: null.
            if (maxNo == null || maxNo.Substring(5, 5) == "99999")
            {
                return null;
            }
            // The input needs at least 10 characters, otherwise Substring throws. For example,
            // "1234500042" becomes "1234500043".
            return maxNo.Substring(0, 5) + (Validator.ConvertInteger(maxNo.Substring(5, 5)) + 1).ToString("00000");
        }
		/// <summary>
		/// 是否存在该记录
		/// </summary>
        public bool Exists(int ID)
		{
			// Exists compares the procedure's returned integer with 1. Any other value, including
			// 0 or a count above 1, gives false.
			int rowsAffected;
            SqlParameter[] sqlParams = new SqlParameter[] {
					new SqlParameter("@ID", SqlDbType.Int,4)
			};
			sqlParams[0].Value = ID;
			int result = DbHelperSQL.RunProcedure("UP_vipInfo_Exists",sqlParams,out rowsAffected);
            if (result == 1)
                return true;
            else
                return false;
		}


        /// <summary>
        /// 建立重复记录验证方法 
        /// </summary>
        /// <param name="no"></param>
        /// <param name="cardno"></param>
        /// <returns></returns>
        public int Existsno(string no,string cardno)
        {
            // Counts members whose phone equals no but whose card is not cardno. Editing a member
            // therefore does not match its own row, and any result above 0 means another card
            // already uses the phone.
            SqlParameter[] parameters = new SqlParameter[]
			{
				new SqlParameter("@no", SqlDbType.NVarChar, 50),
				new SqlParameter("@cardno", SqlDbType.NVarChar, 50)};
           
            parameters[0].Value =no;
            parameters[1].Value = cardno;

            string sql1 = "select count(*) from vipinfo where phone=@no and cardno<>@cardno";
            object o = DbHelperSQL.GetSingle(sql1, parameters);
            // A null from GetSingle becomes 0. Otherwise the scalar is printed and parsed back as
            // an int.
            if (o == null)
            {
                return 0;
            }
            else
            {
                return int.Parse(o.ToString());
            }
        }

        /// <summary>
        /// 卡号重复性验证方法
        /// </summary>
        public int doubleno(string no,string cardno)
        {
            // Same check as Existsno, but matched on sale_no instead of phone: it counts other
            // cards that carry this sale_no.
            SqlParameter[] parameters = new SqlParameter[]
			{
				new SqlParameter("@no", SqlDbType.NVarChar, 50),
				new SqlParameter("@cardno", SqlDbType.NVarChar, 50)};
           
            parameters[0].Value = no;
            parameters[1].Value = cardno;

            string sql1 = "select count(*) from vipinfo where sale_no=@no and cardno<>@cardno";

            object o = DbHelperSQL.GetSingle(sql1, parameters);
            if (o == null)
            {
                return 0;
            }
            else
            {
                return int.Parse(o.ToString());
            }
        }
        //验证卡号是否已经存在
        public int Getid(string cardno)
        {
            // Returns the number of rows with exactly this card number (0 when none), not a row
            // ID.
            SqlParameter[] parameters = new SqlParameter[]{
        new SqlParameter("@cardno",SqlDbType.NVarChar,50)
		};
            parameters[0].Value =cardno;
            string sql="select count(*) from vipinfo where cardno=@cardno";
           object o= DbHelperSQL.GetSingle(sql,parameters);
            if (o == null)
            {
                return 0;
            }
            else
            {
                return int.Parse(o.ToString());
            }
        }

        /// <summary>
        /// 卡类型
        /// </summary>
        /// <param name="cardno"></param>
        /// <returns></returns>
        public string Getcardtype(string cardno)
        {
            // Returns an empty string when no row matches. A NULL column also prints as "" through
            // DBNull.ToString, so both cases look the same to the caller.
            SqlParameter[] parameters = new SqlParameter[]{
                 new SqlParameter("@cardno",SqlDbType.NVarChar,50)};
            parameters[0].Value = cardno;
            string sql = "select vip_cardtype from vipinfo where cardno=@cardno";
            object o = DbHelperSQL.GetSingle(sql, parameters);
            if (o == null)
            {
                return "";
            }
            else
            {
                return o.ToString();
            }
        }

        //根据卡号查询相应会员id
        public int Getid1(string cardno)
        {
            // Reads the shop prefix again so the lookup below only accepts cards issued under this
            // shop's prefix.
            string SQLString = "select top 1 remark from shop";
            object shopPrefix = DbHelperSQL.GetSingle(SQLString);

            SqlParameter[] parameters = new SqlParameter[]{
        new SqlParameter("@cardno",SqlDbType.NVarChar,50),
        new SqlParameter("@remark",SqlDbType.NVarChar,50)
		};
            parameters[0].Value=cardno;
            parameters[1].Value = shopPrefix.ToString();
            // Both conditions must hold: with prefix "12345", card "6789000001" yields 0 even if
            // that card exists. ORDER BY cardno with TOP 1 picks the lowest card when several rows
            // match.
            string sql="select top 1 id from vipinfo where cardno=@cardno and substring(cardno,1,5)=@remark order by cardno";
           object id= DbHelperSQL.GetSingle(sql,parameters);
            if (id == null)
            {
                return 0;
            }
            else
            {
                return int.Parse(id.ToString());
            }
        }

        public int GetMainID(string CardNo)
        {
            return 1;
        }
        #endregion  基本方法
        #region  参数赋值

        /// <summary>
        /// 增加、更新的参数赋值
        /// </summary>
        private SqlParameter[] GetParameters(vipInfoModel model)
        {

            // Position matters: the assignments below index this array from 0 to 27, so adding or
            // moving a parameter means changing both lists. The same array feeds UP_vipInfo_ADD
            // and UP_vipInfo_Update.
            SqlParameter[] parameters = new SqlParameter[]
			{
				new SqlParameter("@Id", SqlDbType.Int,4),
                new SqlParameter("@vip_id", SqlDbType.NVarChar,50),
				new SqlParameter("@CardNo", SqlDbType.NVarChar),
				new SqlParameter("@CnName", SqlDbType.NVarChar),
				new SqlParameter("@IDCard", SqlDbType.NVarChar,20),
				new SqlParameter("@Birthday", SqlDbType.NVarChar),
				new SqlParameter("@Sex", SqlDbType.NVarChar),
				new SqlParameter("@Marriage", SqlDbType.NVarChar),
				new SqlParameter("@Address", SqlDbType.NVarChar,200),
				new SqlParameter("@Email", SqlDbType.NVarChar),
				new SqlParameter("@Phone", SqlDbType.NVarChar,50),
				new SqlParameter("@GetAddr", SqlDbType.NVarChar),
				new SqlParameter("@Cust_type", SqlDbType.NVarChar,20),
				new SqlParameter("@Occupation", SqlDbType.NVarChar),
				new SqlParameter("@Position", SqlDbType.NVarChar,20),
				new SqlParameter("@shp_no", SqlDbType.NVarChar),
				new SqlParameter("@Status", SqlDbType.NVarChar),
				new SqlParameter("@CurrMonth", SqlDbType.NVarChar,20),
				new SqlParameter("@PrePoints", SqlDbType.Decimal,9),
				new SqlParameter("@CurrPoints", SqlDbType.Decimal,9),
				new SqlParameter("@vip_barcode", SqlDbType.NVarChar,20),
				new SqlParameter("@sale_no", SqlDbType.NVarChar,50),
				new SqlParameter("@prov", SqlDbType.NVarChar,50),
				new SqlParameter("@city", SqlDbType.NVarChar,20),
                new SqlParameter("@vip_cardtype", SqlDbType.NVarChar,50),
				new SqlParameter("@pickUp", SqlDbType.NVarChar,10),                    
				new SqlParameter("@postCode", SqlDbType.NVarChar,10),
                 new SqlParameter("@phoneType", SqlDbType.NVarChar,10)};


            parameters[0].Value = model.ID;
            parameters[1].Value = model.vip_id;
            parameters[2].Value = model.CardNo;
            parameters[3].Value = model.CnName;
            parameters[4].Value = model.IDCard;
            parameters[5].Value = model.Birthday;
            parameters[6].Value = model.Sex;
            parameters[7].Value = model.Marriage;
            parameters[8].Value = model.Address;
            parameters[9].Value = model.Email;
            parameters[10].Value = model.Phone;
            parameters[11].Value = model.GetAddr;
            parameters[12].Value = model.Cust_type;
            parameters[13].Value = model.Occupation;
            parameters[14].Value = model.Position;
            parameters[15].Value = model.shp_no;
            parameters[16].Value = model.Status;
            // @CurrMonth is declared NVarChar, so the model's CurrMonth is sent as its string
            // form. PrePoints and CurrPoints go as decimals.
            parameters[17].Value = model.CurrMonth.ToString();
            parameters[18].Value = model.PrePoints;
            parameters[19].Value = model.CurrPoints;
            parameters[20].Value = model.vip_barcode;
            parameters[21].Value = model.sale_no;
            parameters[22].Value = model.prov;
            parameters[23].Value = model.city;
            parameters[24].Value = model.vip_cardtype;
            parameters[25].Value = model.PickUp;
            parameters[26].Value = model.PostCode;
            parameters[27].Value = model.PhoneType;

            return parameters;
        }


        #endregion  参数赋值
        #region  增、删、改方法

        /// <summary>
        /// 增加一条记录
        /// </summary>
        public int Add(vipInfoModel model)
        {
            // Any ID the caller set is overwritten before GetParameters reads model.ID. That order
            // matters, and the value returned is the one sent to the procedure.
            model.ID = GetMaxId();
            int rowsAffected;
            SqlParameter[] sqlParams = GetParameters(model);
            DbHelperSQL.RunProcedure("UP_vipInfo_ADD", sqlParams, out rowsAffected);
            return model.ID;
        }

        /// <summary>
        /// 编辑更新一条记录
        /// </summary>
        public void Update(vipInfoModel model)
        {

            int rowsAffected;
            // All 28 parameters, including ID, are sent. Which row gets updated, and which fields,
            // is decided by UP_vipInfo_Update.
            SqlParameter[] sqlParams = GetParameters(model);
            DbHelperSQL.RunProcedure("UP_vipInfo_Update", sqlParams, out rowsAffected);
        }


        /// <summary>
        /// 删除
        /// </summary>
        public void Delete(int ID)
        {
            int rowsAffected;
            // Deletes by integer ID through UP_vipInfo_Delete. The affected-row count is not
            // checked.
            SqlParameter[] sqlParams = new SqlParameter[] {
					new SqlParameter("@ID", SqlDbType.Int,4)};
            sqlParams[0].Value = ID;
            DbHelperSQL.RunProcedure("UP_vipInfo_Delete", sqlParams, out rowsAffected);
        }

        #endregion  增、删、改方法

        #region  批量操作方法
        /// <summary>
        /// 删除数据后导入数据
        /// </summary>
        public void Delete1(System.Data.DataTable dt)
        {
            try
            {
                int rowsAffected;
                SqlParameter[] parameter = new SqlParameter[]
			   {};
                // The clear runs first, so the GetMaxId call below sees the table as it is after
                // deletion.
                DbHelperSQL.RunProcedure("up_vipinfo_deletedate", parameter, out rowsAffected);//删除表的数据

                // Adds an "id" column to the caller's own DataTable. A second call with the same
                // table throws, because a column with that name already exists.
                dt.Columns.Add("id");
                // This prefix is read from the shop row with the highest ID. It splits the input
                // into rows to insert and rows to update.
                string remark = DbHelperSQL.ExecuteScalar("select top 1 Remark from Shop order by ID desc").ToString();
                // In a DataTable expression, SUBSTRING is 1-based as well, so this selects rows
                // whose first five card characters differ from the shop prefix. Those rows are
                // bulk-inserted.
                System.Data.DataRow[] jiadsr = dt.Select("substring(vip_cardNo,1,5)<>'"+remark+"'");
                int imported = 0;
                // Inserted rows get consecutive IDs from firstId: with firstId 101 and three
                // selected rows, they get 101, 102 and 103.
                int firstId = this.GetMaxId();
                DataTable dt1 = new DataTable();
                // Clone copies only the schema, including the added id column. Rows are copied in
                // through ItemArray after their values change, so dt1 holds the new IDs and the
                // transformed fields.
                dt1 = dt.Clone();
                foreach (DataRow dr in jiadsr)
                {
                    dr["id"] = imported + firstId;
                    imported++;

                    // Name, phone and marriage are replaced in the caller's rows with the output
                    // of Security.Encrypt before being copied. Other columns pass through
                    // unchanged.
                    dr["vip_cname"] = Chill.Framework.Common.Security.Encrypt(dr["vip_cname"].ToString());
                    dr["vip_phone"] = Chill.Framework.Common.Security.Encrypt(dr["vip_phone"].ToString());
                    dr["vip_marriage"] = Chill.Framework.Common.Security.Encrypt(dr["vip_marriage"].ToString());
                    dt1.Rows.Add(dr.ItemArray);   //删除后新创建一张表
                }


                // SqlBulkCopy is built from the connection string, so it opens its own connection
                // from the same appSettings entry.
                string connectionstring =System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"];
                using (SqlConnection connection = new SqlConnection(connectionstring))
                {
                    connection.Open();
                    using (SqlBulkCopy bulkCopy = new SqlBulkCopy(connectionstring))
                    {
                        // Only these twelve source columns reach vipInfo, and shp_name lands in
                        // shp_no. Destination columns with no mapping get their database default
                        // or NULL.
                        bulkCopy.ColumnMappings.Add("id", "Id");
                        bulkCopy.ColumnMappings.Add("vip_id", "vip_id");
                        bulkCopy.ColumnMappings.Add("vip_cardNo", "CardNo");
                        bulkCopy.ColumnMappings.Add("vip_cname", "CnName");
                        bulkCopy.ColumnMappings.Add("vip_phone", "Phone");
                        bulkCopy.ColumnMappings.Add("vip_currMonth", "CurrMonth");
                        bulkCopy.ColumnMappings.Add("vip_prePoints", "PrePoints");
                        bulkCopy.ColumnMappings.Add("vip_currPoints", "CurrPoints");
                        bulkCopy.ColumnMappings.Add("vip_marriage", "Marriage");
                        bulkCopy.ColumnMappings.Add("vip_cardtype", "vip_cardtype");
                        bulkCopy.ColumnMappings.Add("vip_barcode", "vip_barcode");
                        bulkCopy.ColumnMappings.Add("shp_name", "shp_no");

                        bulkCopy.DestinationTableName = "vipInfo";
                        bulkCopy.WriteToServer(dt1);
                    }
                }

                /*****************************************************************************************************
                除了导入数据还要修改对应的部分字段，例如购物积分值
                *****************************************************************************************************/
                DataRow[] jiadsrs = dt.Select("substring(vip_cardNo,1,5)='" + remark + "'");
                // Rows with the shop's own prefix are not inserted. Instead, the existing row
                // matching both card number and phone is updated. The phone compared is the value
                // in dt as given, since only the other-prefix rows went through Encrypt.
                foreach (DataRow dr in jiadsrs)
                {
                    string shp_name = dr["shp_name"].ToString();
                    string vip_CardNo = dr["vip_CardNo"].ToString();
                    string vip_phone = dr["vip_Phone"].ToString();
                    // Decimal.Parse throws FormatException on an empty or non-numeric
                    // vip_currMonth. Inside the try, that exception ends the loop part way,
                    // leaving earlier updates and the bulk insert already applied.
                    decimal vip_currMonth = Decimal.Parse(dr["vip_currMonth"].ToString());

                    // This statement names the table with a three-part name in the POS database,
                    // while the bulk copy writes to "vipInfo" under the connection's default
                    // database.
                    string sql = "update [POS].[dbo].[vipInfo] set [CurrMonth]=@currMonth,[PrePoints]=@points ,[CurrPoints]=@points,[shp_no]=@shp_no where cardNo=@cardNo and phone=@phone";
                    SqlParameter[] updateParams = new SqlParameter[] {
                            new SqlParameter("@currMonth", SqlDbType.NVarChar),
                            new SqlParameter("@points", SqlDbType.Decimal),
                            new SqlParameter("@shp_no", SqlDbType.NVarChar),
                            new SqlParameter("@cardNo", SqlDbType.NVarChar),
                            new SqlParameter("@phone", SqlDbType.NVarChar)};
                    // One value feeds three columns: vip_currMonth "250.5" sets CurrMonth to the
                    // text "250.5" and both PrePoints and CurrPoints to 250.5. shp_no is set from
                    // shp_name.
                    updateParams[0].Value = vip_currMonth.ToString();
                    updateParams[1].Value = vip_currMonth;
                    updateParams[2].Value = shp_name;
                    updateParams[3].Value = vip_CardNo;
                    updateParams[4].Value = vip_phone;

                    // The UPDATE runs through GetSingle, and its scalar result is ignored.
                    DbHelperSQL.GetSingle(sql, updateParams);
                }
                /*****************************************************************************************************
                除了导入数据还要修改对应的部分字段，例如购物积分值
                *****************************************************************************************************/


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion  批量操作方法

        #region  查询方法

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public vipInfoModel GetModel(string ID)
        {
            // The ID goes to UP_vipInfo_GetModel as NVarChar(50), unlike Exists and Delete, which
            // send an int.
            SqlParameter[] sqlParams = new SqlParameter[] {
					new SqlParameter("@ID", SqlDbType.NVarChar,50)};
            sqlParams[0].Value = ID;
            vipInfoModel model = new vipInfoModel();
            DataSet ds = DbHelperSQL.RunProcedure("UP_vipInfo_GetModel", sqlParams, "ds");

            // Returns null when the first result table is empty. Only the first row is mapped when
            // there are several.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Id and the three numeric fields are parsed only when their text is non-empty. A
                // NULL column prints as "", so those fields keep the new model's defaults instead
                // of throwing.
                if (ds.Tables[0].Rows[0]["Id"].ToString() != "")
                {
                    model.ID = int.Parse(ds.Tables[0].Rows[0]["Id"].ToString());
                }
                // String fields are copied through ToString, so NULL columns become empty strings,
                // not null.
                model.vip_id = ds.Tables[0].Rows[0]["vip_id"].ToString();
                model.CardNo = ds.Tables[0].Rows[0]["CardNo"].ToString();
                model.CnName = ds.Tables[0].Rows[0]["CnName"].ToString();
                model.IDCard = ds.Tables[0].Rows[0]["IDCard"].ToString();
                model.Birthday = ds.Tables[0].Rows[0]["Birthday"].ToString();
                model.Sex = ds.Tables[0].Rows[0]["Sex"].ToString();
                model.Marriage = ds.Tables[0].Rows[0]["Marriage"].ToString();
                model.Address = ds.Tables[0].Rows[0]["Address"].ToString();
                model.Email = ds.Tables[0].Rows[0]["Email"].ToString();
                model.Phone = ds.Tables[0].Rows[0]["Phone"].ToString();
                model.GetAddr = ds.Tables[0].Rows[0]["GetAddr"].ToString();
                model.Cust_type = ds.Tables[0].Rows[0]["Cust_type"].ToString();
                model.Occupation = ds.Tables[0].Rows[0]["Occupation"].ToString();
                model.Position = ds.Tables[0].Rows[0]["Position"].ToString();
                model.shp_no = ds.Tables[0].Rows[0]["shp_no"].ToString();
                model.Status = ds.Tables[0].Rows[0]["Status"].ToString();
                if (ds.Tables[0].Rows[0]["CurrMonth"].ToString() != "")
                {
                    model.CurrMonth = decimal.Parse(ds.Tables[0].Rows[0]["CurrMonth"].ToString());
                }
                if (ds.Tables[0].Rows[0]["PrePoints"].ToString() != "")
                {
                    model.PrePoints = decimal.Parse(ds.Tables[0].Rows[0]["PrePoints"].ToString());
                }
                if (ds.Tables[0].Rows[0]["CurrPoints"].ToString() != "")
                {
                    model.CurrPoints = decimal.Parse(ds.Tables[0].Rows[0]["CurrPoints"].ToString());
                }
                model.vip_barcode = ds.Tables[0].Rows[0]["vip_barcode"].ToString();
                model.sale_no = ds.Tables[0].Rows[0]["sale_no"].ToString();
                model.prov = ds.Tables[0].Rows[0]["prov"].ToString();
                model.city = ds.Tables[0].Rows[0]["city"].ToString();
                model.vip_cardtype = ds.Tables[0].Rows[0]["vip_cardtype"].ToString();
                model.PickUp = ds.Tables[0].Rows[0]["PickUp"].ToString();
                model.PostCode = ds.Tables[0].Rows[0]["PostCode"].ToString();
                model.PhoneType = ds.Tables[0].Rows[0]["PhoneType"].ToString();
                return model;
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList()
        {
            // This overload sends no parameters. The three-argument overload below calls the same
            // procedure name with @vipno, @tel and @idcard.
            SqlParameter[] sqlParams = new SqlParameter[] { };
            return DbHelperSQL.RunProcedure("UP_vipInfo_GetList", sqlParams, "ds");
        }
        #endregion

        #region  分页记录集
        /// <summary>
        /// 分页记录集
        /// </summary>
        public DataSet GetList(int PageSize, int PageIndex, string strWhere)
        {
            SqlParameter[] sqlParams = new SqlParameter[] {
					new SqlParameter("@tblName", SqlDbType.VarChar, 255),
					new SqlParameter("@fldName", SqlDbType.VarChar, 255),
					new SqlParameter("@PageSize", SqlDbType.Int),
					new SqlParameter("@PageIndex", SqlDbType.Int),
					new SqlParameter("@IsReCount", SqlDbType.Bit),
					new SqlParameter("@OrderType", SqlDbType.Bit),
					new SqlParameter("@strWhere", SqlDbType.VarChar,1000)
					};
            // The table name and key field are fixed to vipInfo and ID. The caller supplies only
            // page size, page index and the filter text. Both bit flags are always sent as 0.
            sqlParams[0].Value = "vipInfo";
            sqlParams[1].Value = "ID";
            sqlParams[2].Value = PageSize;
            sqlParams[3].Value = PageIndex;
            sqlParams[4].Value = 0;
            sqlParams[5].Value = 0;
            sqlParams[6].Value = strWhere;
            return DbHelperSQL.RunProcedure("UP_GetRecordByPage", sqlParams, "ds");
        }

        /// <summary>
        /// 计算会员积分 
        /// </summary>
        public DataSet GetVipPoints(string cnname, string cardno, string idcard, string tel, decimal currmonth, decimal prepoints, decimal currpoints)
        {
            // Passes the search fields and the three point values to SP_Vip_Points and returns its
            // result set unchanged. cnname and cardno are sent as VarChar, the rest as NVarChar or
            // Decimal.
            SqlParameter[] sqlParams = new SqlParameter[] {
					new SqlParameter("@cnname", SqlDbType.VarChar, 50),
					new SqlParameter("@cardno", SqlDbType.VarChar, 50),
					new SqlParameter("@idcard", SqlDbType.NVarChar, 50),
					new SqlParameter("@tel", SqlDbType.NVarChar, 50),
					new SqlParameter("@currmonth", SqlDbType.Decimal),
					new SqlParameter("@prepoints", SqlDbType.Decimal),
					new SqlParameter("@currpoints", SqlDbType.Decimal)
					};
            sqlParams[0].Value = cnname;
            sqlParams[1].Value = cardno;
            sqlParams[2].Value = idcard;
            sqlParams[3].Value = tel;
            sqlParams[4].Value = currmonth;
            sqlParams[5].Value = prepoints;
            sqlParams[6].Value = currpoints;
            return DbHelperSQL.RunProcedure("SP_Vip_Points", sqlParams, "ds");
        }
        /// <summary>
        /// 获取会员的消费情况
        /// </summary>
        public DataSet GetList(string vipno, string phone, string idcard, DateTime sdate, DateTime edate)
        {
            // Shares SetVipSaleParameter with GetVipSaleSort, so both report procedures get the
            // same five parameters in the same order.
            SqlParameter[] parameterlist = SetVipSaleParameter(vipno, phone, idcard, sdate, edate);
            return DbHelperSQL.RunProcedure("RptSelectVipSaleInfo", parameterlist, "ds");
        }
        /// <summary>
        /// 设置查询参数
        /// </summary>
        private SqlParameter[] SetVipSaleParameter(string vipno, string phone, string idcard, DateTime sdate, DateTime edate)
        {
            // sdate binds to @dateafter and edate to @datebefore. Swapping the arguments reverses
            // the range the procedures see.
            SqlParameter[] sqlParams = new SqlParameter[] {
					new SqlParameter("@vipno", SqlDbType.NVarChar, 50),
					new SqlParameter("@tel", SqlDbType.NVarChar, 50),
					new SqlParameter("@idcard", SqlDbType.NVarChar, 50),
					new SqlParameter("@dateafter", SqlDbType.DateTime),
					new SqlParameter("@datebefore", SqlDbType.DateTime)
					};
            sqlParams[0].Value = vipno;
            sqlParams[1].Value = phone;
            sqlParams[2].Value = idcard;
            sqlParams[3].Value = sdate;
            sqlParams[4].Value = edate;
            return sqlParams;
        }
        /// <summary>
        /// 获取会员消费排序
        /// </summary>
        public DataSet GetVipSaleSort(string vipno, string phone, string idcard, DateTime sdate, DateTime edate)
        {
            SqlParameter[] parameterList = SetVipSaleParameter(vipno, phone, idcard, sdate, edate);
            return DbHelperSQL.RunProcedure("RptSelectVipSaleInfoSort", parameterList, "ds");
        }
        public DataSet GetList(string vipno, string phone, string idcard)
        {
            // @tel is filled from the phone argument, matching the name used by the sales-report
            // parameters.
            SqlParameter[] sqlParams = new SqlParameter[] {
					new SqlParameter("@vipno", SqlDbType.NVarChar, 50),
					new SqlParameter("@tel", SqlDbType.NVarChar, 50),
					new SqlParameter("@idcard", SqlDbType.NVarChar, 50)
					};
            sqlParams[0].Value = vipno;
            sqlParams[1].Value = phone;
            sqlParams[2].Value = idcard;
            return DbHelperSQL.RunProcedure("UP_vipInfo_GetList", sqlParams, "ds");
        }
        /// <summary>
        /// 查询会员得先会员表数据。
        /// </summary>
        /// <param name="no"></param>
        /// <returns></returns>
        public DataSet GetUploadList(string no)
        {
            // The single value no is passed to UP_vipInfo_Upload, and the DataSet comes back
            // unchanged.
            SqlParameter[] sqlParams = new SqlParameter[] {
					new SqlParameter("@no", SqlDbType.NVarChar, 50)
					};
            sqlParams[0].Value = no;
            return DbHelperSQL.RunProcedure("UP_vipInfo_Upload", sqlParams, "ds");

        }
        #endregion  分页记录集
    }
}
