namespace Melrorel.Pos.Data.Post
{
    /// <summary>
    /// 收款机(Point-Of-Sale Terminal)，由 Store 用商品目录创建
    /// </summary>
    public class POST
    {
        private ProductCatalog m_productCatalog;

        public POST(ProductCatalog catalog)
        {
            m_productCatalog = catalog;
        }
    }
}
