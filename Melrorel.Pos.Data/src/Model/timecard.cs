/*
 * timecard entity holding a time, name, topic, des and Type, plus methods that forward to a SQL
 * Server data-access object kept in a static field that each constructor replaces. Two helpers
 * build records before inserting: the batch Add copies columns from every DataTable row into one
 * reused model, and Add1 builds a single record from strings. Both return 1 rather than an id,
 * while the single-model Add returns whatever the data-access Add returns.
 */
using System;
using System.Data;
using Chill.Framework.Common;
using Melrorel.Pos.Data.IDAL;
using Melrorel.Pos.Data.SQLServerDAL;
namespace Melrorel.Pos.Data.Model
{
    /// <summary>
    /// 实体类timecard 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    public class timecard
    {
        public timecard()
        {
            // Static assignment: all timecard instances share the data-access object made by the
            // most recent constructor call.
            dal = new Melrorel.Pos.Data.SQLServerDAL.timecard();
        }
        #region Model
        private static Itimecard dal;
        private int _id;
        private DateTime _stime;
        private string _name;
        private string _topic;
        private string _des;
        private int m_Type;
      
        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public DateTime stime
        {
            set { _stime = value; }
            get { return _stime; }
        }
        public string name
        {
            set { _name = value; }
            get { return _name; }
        }
        public string topic
        {
            set { _topic = value; }
            get { return _topic; }
        }
        public string des
        {
            set { _des = value; }
            get { return _des; }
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
            timecard model = new timecard();
            // Each row overwrites stime, name, topic and des on the same model before it is
            // inserted; Id and Type are not taken from the row.
            foreach (DataRow dr in dt.Rows)
            {
                model.stime = Validator.ConvertDateTime(dr["stime"].ToString());
                model.name = dr["name"].ToString();
                model.topic = dr["topic"].ToString();
                model.des = dr["des"].ToString();
               
                dal.Add(model);
            }
            // Returns 1 for any table, even an empty one where no insert runs.
            return 1;
        }
        public int Add1(string stime, string name, string topic, string des)
        {
            timecard model = new timecard();
             model.stime =DateTime.Now;
                // ToString on a null name, topic or des throws NullReferenceException before
                // anything is inserted.
                model.name = name.ToString();
                model.topic = topic.ToString();
                model.des = des.ToString();

            dal.Add(model);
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
        public int Add(timecard model)
        {
            return dal.Add(model);
        }
        public int Add()
        {
            // Inserts this instance itself rather than a copy.
            return dal.Add(this);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(timecard model)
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
        public timecard GetModel(int Id)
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
            // Fixes type to 1 and filters by user only.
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
