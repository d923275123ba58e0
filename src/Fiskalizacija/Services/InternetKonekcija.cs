using System;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;

namespace Fiskalizacija.Services
{
    /// <summary>
    /// Resava problem ostvarivanja i prekida konekcije sa internetom
    /// </summary>
    public static class InternetKonekcija
    {
        /// <summary>
        /// Metoda koja proverava da li postoji konekcija sa mrezom u slucaju da postoji konekcija sa mrezom nece nam pomoci da
        /// znamo da li postoji konekcija sa internetom
        /// </summary>
        public static bool ProveriMrezu()
        {
            // Only reports that some interface is up, not that the internet is reachable.
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Poziva se pri inicijalizaciji NetworkAvailabilityChanged event-a
        /// I proverava da li ima konekcije sa mrezom
        /// </summary>
        public static void InitNetwork()
        {
            try
            {
                // Subscribes to the static availability event on every call, so calling this twice
                // runs the handler twice per change.
                NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);
                NetworkInterface[] interfeaces = NetworkInterface.GetAllNetworkInterfaces();

                if (interfeaces.Length != 0)
                {
                    // List of allowed interfaces types 
                    var interfejsi = new System.Collections.Generic.List<NetworkInterface>(interfeaces);
                    foreach (NetworkInterface ni in interfejsi)
                    {
                        // Only wireless and wired interfaces are looked at; the read status is not
                        // stored or returned.
                        if (ni.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 || ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                        {
                            OperationalStatus operationStatus = ni.OperationalStatus;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Rethrow keeps the original stack trace; any failure reaches the caller
                // unchanged.
                throw;
            }
        }
        /// <summary>
        /// Metoda koja salje ping i vraca da li je uspecnso poslat ping ili ne
        /// </summary>
        public static bool PingNetwork(string hostNameOrAddress)
        {
            // Any exception from Send, such as an unresolvable host, yields false rather than
            // propagating.
            bool pingable = false;
            using (Ping pinger = new Ping())
            {
                string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
                byte[] buffer = Encoding.ASCII.GetBytes(data);

                // Timeout is in milliseconds, so a reply slower than 120 ms counts as unreachable.
                int timeout = 120;
                try
                {
                    // The 32-byte ASCII payload is sent as the echo data; only a Success status
                    // counts as reachable.
                    PingReply reply = pinger.Send(hostNameOrAddress, timeout, buffer);
                    pingable = reply.Status == IPStatus.Success;
                }
                catch (Exception)
                {
                    pingable = false;
                }
            }
            return pingable;
        }
        /// <summary>
        /// Async metoda koja salje ping i vraca da li je uspesno poslat ping ili ne
        /// </summary>
        public async static System.Threading.Tasks.Task<bool> PingNetworkAsync(string hostNameOrAddress)
        {
            // Same rules as PingNetwork but without blocking the caller: 120 ms timeout, any
            // exception gives false.
            bool pingable = false;
            using (Ping pinger = new Ping())
            {
                string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
                byte[] buffer = Encoding.ASCII.GetBytes(data);

                int timeout = 120;
                try
                {
                    PingReply reply = await pinger.SendPingAsync(hostNameOrAddress, timeout, buffer);
                    pingable = reply.Status == IPStatus.Success;
                }
                catch (Exception)
                {
                    pingable = false;
                }
            }
            return pingable;
        }

        /// <summary>
        /// Pokrece event za promenu mreze
        /// </summary>
        private static void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            // Only a change to available is acted on; losing the network triggers nothing.
            if (e.IsAvailable)
            {
                OnMrezaPromenjena(e);
            }
        }
        /// <summary>
        /// Kada se promeni status mreze pokrece se ping pinguje google servere i na taj nacin testira da li postoji konekcija sa internetom
        /// </summary>
        private static void OnMrezaPromenjena(NetworkAvailabilityEventArgs change)
        {
            if (change.IsAvailable)
            {
                // Blocks the event thread for one second before pinging; the ping result is
                // discarded.
                Thread.Sleep(1000); //For System Level Configuration Completion like dns and dhcp response assuming Worst network
                PingNetwork("google.com");
            }
        }
    }

}
