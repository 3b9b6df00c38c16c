/*
 * Numbers five sale types 0 to 4 with explicit values.
 */
namespace PosClient.Configuration
{
    public enum SaleType
    {
        Sale = 0,
        LieOver = 1,
        ReturnCompany = 2,
        ReturnShop = 3,
        PreSale = 4
    }
}
