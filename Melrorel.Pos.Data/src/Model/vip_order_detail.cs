namespace Melrorel.Pos.Data.Model
{
	/// <summary>
	/// 实体类vip_order_detail 。(VIP礼品订单明细，只有接口 Ivip_order_detail 用到)
	/// </summary>
	public class vip_order_detail
	{
		private int _id;
		public int Id
		{
			set{ _id=value;}
			get{return _id;}
		}
	}
}
