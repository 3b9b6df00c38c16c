/*
 * PosType entity whose properties hold Id, Name and Type, and whose methods forward unchanged to a
 * SQL Server data-access object held in a static IType field. The constructor replaces that field
 * each time, so every instance uses the one created last, and the methods need at least one
 * instance to have been constructed.
 */
using System;
using System.Data;
using Melrorel.Pos.Data.IDAL;
using Melrorel.Pos.Data.SQLServerDAL;
namespace Melrorel.Pos.Data.Model
{
    /// <summary>
    /// 实体类PosType 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    public class PosType
    {
        public PosType()
        {
            // Writes the static field, so creating a new PosType swaps the object that all
            // instances call.
            dal = new Melrorel.Pos.Data.SQLServerDAL.PosType();
        }
        #region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return dal.GetMaxId();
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
        public int Add(Melrorel.Pos.Data.Model.PosType model)
        {

            return dal.Add(model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(Melrorel.Pos.Data.Model.PosType model)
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
        public Melrorel.Pos.Data.Model.PosType GetModel(int Id)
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
        /// Passes straight through like the other list call; no filtering happens here.
        /// </summary>
        public DataSet GetMaxNoList()
        {
            return dal.GetMaxNoList();
        }
        #endregion  BasicMethod

        #region Model
        private static IType dal;
		private int _id;
		private string _name;
		private string _type;
		public int Id
		{
			set{ _id=value;}
			get{return _id;}
		}
		public string Name
		{
			set{ _name=value;}
			get{return _name;}
		}
		public string Type
		{
			set{ _type=value;}
			get{return _type;}
		}
		#endregion Model

    }
}
