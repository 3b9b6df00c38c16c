/*
 * Acts both as a message-permit record and as a front end to an IMessagePermit store from
 * SQLServerDAL. Each constructor call puts a new store object into the static field, so all
 * instances use the one created most recently. The Add overloads that take a DataTable reuse one
 * record for every row, overwriting its fields before each dal.Add call. The other methods pass
 * straight through to the store.
 */
using System.Data;
using System.Windows.Forms;

namespace Melrorel.Pos.Data.Model
{
	public class MessagePermit
	{
	    private static  Melrorel.Pos.Data.IDAL.IMessagePermit dal;
		public MessagePermit()
		{
		    dal= new Melrorel.Pos.Data.SQLServerDAL.MessagePermit();
		}

        public int GetMaxId()
        {
            return dal.GetMaxId();
        }
		
        /// <summary>
        /// 载入许可文件数据
        /// </summary>
        /// <param name="no">编号</param>
        /// <param name="dt">数据表</param>
		public int Add(string no,DataTable dt)
		{
			// Creating this helper object also replaces the static store. RcvName and Depart are
			// never set here, so every row is added with them null. The method returns 1 whatever
			// the row count.
			MessagePermit newMessagePermit=new MessagePermit();
			
			foreach(DataRow dr in dt.Rows)
			{	
				newMessagePermit.Receiver  = dr["Receiver"].ToString();
				newMessagePermit.Sender    = dr["Sender"].ToString();
				newMessagePermit.shp_no    = dr["shp_no"].ToString();
				dal.Add(newMessagePermit );
			}
			return 1;
		}
        public void Add(DataTable dt,Label lbl)
        {
            // Maps employee columns: emp_no to Receiver, shop name to shp_no, and emp_cname and
            // emp_dept to RcvName and Depart, with Sender always empty.
            MessagePermit newMessagePermit = new MessagePermit();
            int i = 0;
            foreach (DataRow dr in dt.Rows)
            {
                newMessagePermit.Receiver = dr["emp_no"].ToString();
                newMessagePermit.Sender = "";
                newMessagePermit.shp_no = dr["shp_name"].ToString();
                newMessagePermit.RcvName = dr["emp_cname"].ToString();
                newMessagePermit.Depart = dr["emp_dept"].ToString();
                dal.Add(newMessagePermit);
                i++;
                // Shows progress after each row, e.g. "3 / 10  条" once the third of ten rows is
                // added.
                lbl.Text = i.ToString() + " / " + dt.Rows.Count.ToString() + "  条";
            }
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool  Exists(int Id)
        {
            return dal.Exists(Id);
        }

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(MessagePermit model)
		{
			return dal.Add(model);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MessagePermit model)
		{
            dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int Id)
		{
            dal.Delete(Id);		
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public  MessagePermit GetModel(int Id)
		{
            return dal.GetModel(Id);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList()
		{
            return dal.GetList();
		}

		#region 类MessagePermit变量及属性...
		private int _id;
		private string _sender;
		private string _receiver;
		private string _shp_no;
        private string m_RcvName;
        private string m_Depart;


        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public string Sender
        {
            set { _sender = value; }
            get { return _sender; }
        }
        public string Receiver
        {
            set { _receiver = value; }
            get { return _receiver; }
        }
        public string shp_no
        {
            set { _shp_no = value; }
            get { return _shp_no; }
        }
        public string RcvName
        {
            get { return m_RcvName; }
            set { m_RcvName = value; }
        }
        public string Depart
        {
            get { return m_Depart; }
            set { m_Depart = value; }
        }
		#endregion
	}
}
