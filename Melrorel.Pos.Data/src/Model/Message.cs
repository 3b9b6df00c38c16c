/*
 * Message entity that also acts as its own service layer: the properties hold one message row and
 * the methods forward to a SQL Server data-access object kept in a static field. Each constructor
 * replaces that static object, so all instances share the one made last, and no method works until
 * at least one Message has been constructed. The batch Add copies DataTable rows into a single
 * reused model and inserts each one; the other methods pass their arguments straight through.
 */
using System;
using System.Data;
using Chill.Framework.Common;
using Melrorel.Pos.Data.IDAL;
using Melrorel.Pos.Data.SQLServerDAL;
namespace Melrorel.Pos.Data.Model
{
	/// <summary>
	/// 实体类Message 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public class Message
	{
        public Message()
        {
            // Assigns the static field, not a per-instance one; the data-access GetModel also
            // constructs a Message, which replaces it again.
            dal = new Melrorel.Pos.Data.SQLServerDAL.Message();
        }
        #region Model
        private static IMessage dal;
        private int _id;
        private DateTime _msgdate;
        private string _msgsend;
        private string _msg;
        private string _msgrcv;
        private int _iscallback;
        private string m_MsgNo;
        private int m_Type;
        public string MsgNo
        {
            get { return m_MsgNo; }
            set { m_MsgNo = value; }
        }
        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public DateTime msgDate
        {
            set { _msgdate = value; }
            get { return _msgdate; }
        }
        public string MsgSend
        {
            set { _msgsend = value; }
            get { return _msgsend; }
        }
        public string Msg
        {
            set { _msg = value; }
            get { return _msg; }
        }
        public string MsgRcv
        {
            set { _msgrcv = value; }
            get { return _msgrcv; }
        }
        public int IsCallBack
        {
            set { _iscallback = value; }
            get { return _iscallback; }
        }
        public int Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }
        #endregion Model
        #region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return dal.GetMaxId();
        }
        public int Add(string no, DataTable dt)
        {
            // One model is reused for every row. Each pass overwrites the copied fields, and the
            // data-access Add overwrites Id with the GetMaxId result, while Type stays 0 because
            // no row sets it.
            Message model = new Message();
            foreach (DataRow dr in dt.Rows)
            {
                model.MsgSend = dr["MsgSend"].ToString();
                model.MsgRcv = dr["MsgRcv"].ToString();
                model.msgDate = Validator.ConvertDateTime(dr["date"].ToString());
                model.Msg = dr["Msg"].ToString();
                model.IsCallBack = Validator.ConvertInteger(dr["IsCallBack"]);
                // The row's id column goes into MsgNo, not Id.
                model.MsgNo = dr["id"].ToString();
                dal.Add(model);
            }
            // Returns 1 whatever the row count, including an empty table where nothing is
            // inserted.
            return 1;
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int Id)
        {
            return dal.Exists(Id);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Message model)
        {
            return dal.Add(model);
        }
        public int Add()
        {
            // Inserts this instance; the data-access Add writes the new Id back into it before
            // returning it.
            return dal.Add(this);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(Message model)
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
        /// 得到一个对象 
        /// </summary>
        public Message GetModel(int Id)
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
        /// <summary>
        /// 获得数据列表 
        /// </summary>
        public DataSet GetList(int type, string userId)
        {
            return dal.GetList(type, userId);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string userId)
        {
            // Shortcut for type 1.
            return dal.GetList(1, userId);
        }
        /// <summary>
		/// 上传数据列表
		/// </summary>
		public DataSet GetUploadList(string no)
		{
			return dal.GetUploadList(no);
		}

		#endregion  BasicMethod
	}
}
