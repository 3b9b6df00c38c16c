namespace Melrorel.Pos.Data.Model
{
	/// <summary>
	/// 实体类vip_order 。(VIP礼品订单，只有接口 Ivip_order 用到)
	/// </summary>
	public class vip_order
	{
		private int _id;
		public int ID
		{
			set{ _id=value;}
			get{return _id;}
		}
	}
}
