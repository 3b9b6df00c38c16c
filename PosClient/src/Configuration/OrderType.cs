namespace PosClient.Configuration
{
    /// <summary>
    /// 单据类型
    /// </summary>
    public enum OrderType
    {
        /// <summary>
        /// 入库单
        /// </summary>
        InOrder = 1,

        /// <summary>
        /// 调整单
        /// </summary>
        Adjust = 2,
    }
}
