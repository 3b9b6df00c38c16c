// Stand-in for the maker's Chill.Framework library, written from its callers in this repository.
using System;
using System.Net.NetworkInformation;

namespace Chill.Framework.Web
{
    /// <summary>Reachability check by ICMP echo.</summary>
    public static class NetPing
    {
        /// <summary>"access" when the host answers within 2 s, else the IPStatus name (e.g. "TimedOut"), or "fail" on error.</summary>
        public static string Ping(string host)
        {
            if (string.IsNullOrEmpty(host)) return "fail";
            try
            {
                using (Ping ping = new Ping())
                {
                    PingReply reply = ping.Send(host, 2000);
                    return reply.Status == IPStatus.Success ? "access" : reply.Status.ToString();
                }
            }
            catch (Exception) // unknown host, no network, no permission
            {
                return "fail";
            }
        }
    }
}
