/*
 * Collects hardware identifiers through WMI: processor ID, disk serial, MAC address, volume
 * serial, and BIOS and baseboard details. Most of these go through RunQuery, which reads one
 * property from the first instance of a Win32_ class. The processor ID is cached in a static
 * field, and the disk serial tries PhysicalDrive first and HardDiskovi second. Several methods
 * create a Stoperica before their queries and call GetSekundi afterward, ignoring its result.
 */
using System;
using System.Management;

namespace Norvovik.Util.Provera
{
    class PCMachineInfo
    {
        /// <summary>
        /// Cache for GetCPUId; an empty result is not treated as cached, so the queries run again
        /// on the next call.
        /// </summary>
        private static string _cpuId = null;

        public static string GetCPUId()
        {
            if (!string.IsNullOrEmpty(_cpuId)) return _cpuId;
            var sk = new Stoperica();
            // Tries ProcessorId, then UniqueId, then Name, falling back to Manufacturer when Name
            // is empty.
            _cpuId = RunQuery("Processor", "ProcessorId");
            if (_cpuId == "")
            {
                _cpuId = RunQuery("Processor", "UniqueId");
                if (_cpuId == "")
                {
                    _cpuId = RunQuery("Processor", "Name");
                    if (_cpuId == "")
                    {
                        _cpuId = RunQuery("Processor", "Manufacturer");
                    }

                    // MaxClockSpeed is appended whenever ProcessorId and UniqueId are both empty;
                    // for example, Name "X" and speed "2400" give "X2400".
                    _cpuId += RunQuery("Processor", "MaxClockSpeed");
                }
            }

            sk.GetSekundi();
            return _cpuId;
        }


        /// <summary>
        /// An exception from either source turns into an empty string, and HardDiskovi is consulted
        /// only when PhysicalDrive gives nothing.
        /// </summary>
        public static string GetHardDiskSerijskiBroj()
        {
            string sn = string.Empty;
            try
            {

                sn = PhysicalDrive.GetSerialNumber(0);
            }
            catch (Exception)
            {
                sn = string.Empty;
            }

            if (string.IsNullOrEmpty(sn))
            {
                try
                {
                    sn = HardDiskovi.SerijskiBroj();
                }
                catch (Exception)
                {
                    sn = string.Empty;
                }
            }

            return sn;
        }




        public static string GetMACAddress()
        {
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = mc.GetInstances();
            string MACAddress = string.Empty;
            foreach (ManagementObject mo in moc)
            {
                // Keeps the MacAddress of the first IP-enabled adapter only, though the loop still
                // visits and disposes every adapter object.
                if (MACAddress == string.Empty)
                {
                    if ((bool)mo["IPEnabled"]) MACAddress = mo["MacAddress"].ToString();
                }
                mo.Dispose();
            }


            // Colons are stripped, so the result is the bare hex digits; it is empty when no
            // adapter is IP-enabled.
            return MACAddress.Replace(":", "");
        }


        public static string GetVolumeSerial(string strDriveLetter)
        {
            // Expects a bare letter without a colon: "D" builds deviceid="D:", and a null or empty
            // argument means drive C.
            if (string.IsNullOrEmpty(strDriveLetter)) strDriveLetter = "C";
            var disk =
                new ManagementObject("win32_logicaldisk.deviceid=\"" + strDriveLetter + ":\"");

            disk.Get();
            return disk["VolumeSerialNumber"].ToString();
        }


        public static string GetBiosId()
        {
            var sk = new Stoperica();
            // The six values are joined with no separator, so empty parts disappear and the whole
            // result can be empty.
            string res =
                (
                    RunQuery("BIOS", "Manufacturer") +
                    RunQuery("BIOS", "SMBIOSBIOSVersion") +
                    RunQuery("BIOS", "IdentificationCode") +
                    RunQuery("BIOS", "SerialNumber") +
                    RunQuery("BIOS", "ReleaseDate") +
                    RunQuery("BIOS", "Version")
                );

            sk.GetSekundi();
            return res;
        }

        public static string GetMBSN()
        {
            var sk = new Stoperica();
            // Like GetBiosId, joins four baseboard properties with no separator.
            string res =
                (
                    RunQuery("BaseBoard", "Model") +
                    RunQuery("BaseBoard", "Manufacturer") +
                    RunQuery("BaseBoard", "Name") +
                    RunQuery("BaseBoard", "SerialNumber")
                );

            sk.GetSekundi();
            return res;
        }

        /// <summary>
        /// Only the first instance returned by the query is read; the using on mo disposes it even
        /// though the method returns from inside.
        /// </summary>
        private static string RunQuery(string tableName, string methodName)
        {
            using (var mc = new ManagementObjectSearcher("Select * from Win32_" + tableName))
            using (ManagementObjectCollection moc = mc.Get())
            foreach (ManagementObject mo in moc)
            {
                using (mo)
                try
                {
                    // A null property value or a failure while reading it both give an empty
                    // string, while errors from the searcher's Get are outside this try and reach
                    // the caller.
                    var part = mo[methodName];
                    if (part == null) return string.Empty;
                    return part.ToString();
                }
                catch (Exception)
                {
                    return "";
                }
            }

            // Reached only when the query returns no instances.
            return "";

        }

    }
}
