namespace PosClient.Configuration
{
    /// <summary>
    /// A document starts as NEW (0) and becomes POSTED (1).
    /// </summary>
    public enum StatusType
    {
        /// <summary>
        /// 制单
        /// </summary>
        NEW = 0,

        /// <summary>
        /// 过单
        /// </summary>
        POSTED = 1,
    }


}
