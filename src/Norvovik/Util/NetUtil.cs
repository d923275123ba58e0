/*
 * Checks whether a server answers ICMP ping. The last exception message is kept in the static
 * Greska, which each call clears first, so it is shared by all callers. A timed-out ping counts
 * as unreachable.
 */
using System;
using System.Net.NetworkInformation;

namespace Norvovik.Util
{
    public static class NetUtil
    {


        private static string _greska;
        public static string Greska { get { return _greska; } }
        public static bool PingServer(string server)
        {
            try
            {
                _greska = null;
                if (server.ToLower().EndsWith(".asmx") || server.ToLower().EndsWith(".aspx"))
                {

                    Uri u = new Uri(server);
                    server = u.GetComponents(UriComponents.Host, UriFormat.SafeUnescaped);
                }

                PingReply r;
                using (Ping ping = new Ping())
                {
                    r = ping.Send(server);
                }

                if (r != null)
                {
                    if (r.Status == IPStatus.Success)
                    {
                        return true;
                    }
                    if (r.Status == IPStatus.TimedOut)
                    {
                        //ovaj status se javlja kada odgovor nije stigao pre isteka vremena
                        return false;

                    }
                    return false;

                }
                return false;
            }
            catch (Exception ex)
            {
                // Any exception, such as an unknown host, a malformed URI or a null server,
                // returns false and leaves its message in Greska.
                _greska = ex.Message;
                return false;
            }




        }
    }
}
