/*
 * Creates one POST over a ProductCatalog that is static and so shared by every Store.
 */
namespace Melrorel.Pos.Data.Post
{
public class Store
{ 

    private POST post = new POST(m_productCatalog); 

    public POST GetPost()
    {
        return post;
    }

    
    private static ProductCatalog m_productCatalog = new ProductCatalog();
}
}
