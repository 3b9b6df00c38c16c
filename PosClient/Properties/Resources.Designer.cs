namespace PosClient.Properties
{
    /// <summary>
    /// 强类型资源类（Resources.resx）
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("PosClient.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>小票标志</summary>
        internal static System.Drawing.Bitmap renvitor
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("renvitor"); }
        }

        /// <summary>删除按钮图标</summary>
        internal static System.Drawing.Bitmap del3
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("del3"); }
        }
    }
}
