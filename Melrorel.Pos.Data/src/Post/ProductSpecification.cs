using System;
namespace Melrorel.Pos.Data.Post
{
/**
 * This class is a simple domain. It simulates
 * a line in the product catalog. Objects of this
 * class only identify a product.
 */
public class ProductSpecification
{ private int upc; 

    /// <summary>
    /// Price is held as a float, so a price such as 0.1 is stored only approximately.
    /// </summary>
    private float price; 

    /// <summary>
    /// Starts empty so the parameterless constructor gives a non-null description. The
    /// three-argument one stores whatever it is passed, null included.
    /// </summary>
    private String description = ""; 

    /**
     * Constructor.
     */
    public ProductSpecification()
    {
    } 

    /**
     * Constructor.
     * 
     * @param upc The product UPC.
     * @param price The product price.
     * @param description The description of the product.
     */
    public ProductSpecification(int upc, float price, String description)
    {
        this.upc = upc;
        this.price = price;
        this.description = description;
    } 

    /**
     * Gets the UPC of the product.
     * 
     * @return The UPC.
     */
    public int GetUpc()
    {
        return upc;
    } 

    /**
     * Gets the price of the product.
     * 
     * @return The price.
     */
    public float GetPrice()
    {
        return price;
    } 

    /**
     * Gets the description of the product.
     * 
     * @return The description.
     */
    public String GetDescription()
    {
        return description;
    }
}
}
