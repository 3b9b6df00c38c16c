/*
 * SysLog entity holding one log row (user, login and logout times, type, last upload number,
 * content), with a few pass-through calls to a SQL Server data-access object in a static field.
 * GetLastUploadNo builds on GetList to read a single value out of the first returned row.
 */
using System;
using System.Data;
using Melrorel.Pos.Data.IDAL;
using Melrorel.Pos.Data.SQLServerDAL;
namespace Melrorel.Pos.Data.Model
{
	/// <summary>
	/// 实体类SysLog 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public class SysLog
	{
        public SysLog( )
		{
            // Sets the static field shared by every SysLog, so at least one must be constructed
            // before any method is called.
            dal = new Melrorel.Pos.Data.SQLServerDAL.SysLog();
		}
	
		#region Model
    	private int _id;
		
		private string _userid;
		
		private DateTime _logindate;
		
		private int _type;
		
		private string _lastuploadno;
		
		private DateTime _logoutdate;
		
		private DateTime _createdate;
		
		private string _content;
        public int ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		public string UserId
		{
			set{ _userid=value;}
			get{return _userid;}
		}
		public DateTime LogInDate
		{
			set{ _logindate=value;}
			get{return _logindate;}
		}
        public int Type
		{
			set{ _type=value;}
			get{return _type;}
		}
		public string LastUploadNo
		{
			set{ _lastuploadno=value;}
			get{return _lastuploadno;}
		}
		public DateTime LogOutDate
		{
			set{ _logoutdate=value;}
			get{return _logoutdate;}
		}
		public DateTime CreateDate
		{
			set{ _createdate=value;}
			get{return _createdate;}
		}
		public string Content
		{
			set{ _content=value;}
			get{return _content;}
		}
		#endregion Model
        private static ISysLog dal;
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int ID)
        {
            return dal.Exists(ID);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(SysLog model)
        {
            return dal.Add(model);
        }
        public SysLog GetModel(int ID)
        {
            return dal.GetModel(ID);
        }
        public DataSet GetList(int type)
        {
            return dal.GetList(type);
        }
        /// <summary>
        /// 获得最后一次上传记录
        /// </summary>
        /// <returns></returns>
        public string GetLastUploadNo(int type)
        {
            DataSet ds=GetList(type);
            // Reads row 0 of the first table, in whatever order the list call returns rows; a
            // DBNull column gives empty text, the same result as having no rows.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["LastUploadNo"].ToString();
            }
            else
            {
                // Empty string rather than null when the list has no rows.
                return string.Empty;
            }
        }
	}
}
