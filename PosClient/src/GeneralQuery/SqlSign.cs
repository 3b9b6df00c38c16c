/*
 * Lists seven comparison signs, numbered 0 to 6 by default.
 */
namespace PosClient.GeneralQuery

{
    public enum SqlSign
    {
        Like,
        Equal,
        NotEqual,
        MoreThan,
        LessThan,
        MoreThanOrEqual,
        LessThanOrEqual,
    }

  
}
