/*
 * Models scanned sale lines. ProductCatalog keeps a static Hashtable from integer UPC codes to
 * ProductSpecification entries, filled when a catalog is constructed. SaleListItem pairs one
 * specification with a quantity and multiplies them for a subtotal.
 */
using System.Collections;

namespace Melrorel.Pos.Data.Post
{
    /// <summary>
    /// 一个SaleListItem对象，它记录从POS或Web界面传来的购物商品信息
    /// </summary>
    public class SaleListItem
    {
        private int quantity;
        private ProductSpecification productSpec; //为SaleListItem分配的产品描述块
        public SaleListItem() { }
        public SaleListItem(ProductSpecification prodspec, int qty)
        {
            productSpec = prodspec;
            quantity = qty;
        }

        public float subTotal()
        {
            // For example, quantity 3 with a price of 2 gives 6.
            return (quantity * productSpec.GetPrice());
        }
    }

    /// <summary>
    /// 一个包含Hashtable的ProductCatalo类，它通过UPC条码作为键来索引产品的SaleListItem信息
    /// </summary>
    public class ProductCatalog
    {
        //  Hashtable存储着产品范围内的hashtable键
        private static Hashtable ProductSpecifications = new Hashtable();

        //  这个构造函数初始化了ProductCatalog的产品表。应用程序的产品需要放在这里
        public ProductCatalog()
        {
            //此UPC将被扫描枪扫描
            ProductSpecification p = new ProductSpecification(100, 1f, "Product 1");
            // Keys are boxed ints, so lookups must also pass an int; 100 maps to the first
            // product.
            ProductSpecifications[100] = p;
            p = new ProductSpecification(200, 2f, "Product 2");
            ProductSpecifications[200] = p;
            // 产品按此规则定义并添加。
            // 必须确保UPC值能够对应索引 
        }

        //  返回在Hashtable键处的ProductSpecification
        public static ProductSpecification GetProductSpecifications(int upc)
        {
            // The Hashtable indexer yields null for an absent key, so an unknown upc, or a lookup
            // before any ProductCatalog is built, returns null.
            return (ProductSpecification)ProductSpecifications[upc];
        }
    }

}
