/*
 * Declares two message type values, ALL and ByUserId.
 */
namespace PosClient.Configuration
{
    public enum MessageType
    {
        ALL, ByUserId
    }
}
