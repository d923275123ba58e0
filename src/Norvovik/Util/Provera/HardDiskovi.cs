/*
 * Finds a hard disk serial number through WMI. SerijskiBroj first records the model, interface
 * type and device ID of every Win32_DiskDrive. For each non-USB drive, it then scans
 * Win32_PhysicalMedia for the entry whose Tag equals that device ID and keeps its trimmed serial.
 * The returned value is the serial of the last drive, in query order, that had a usable one, and a
 * 40-character result is passed through ConvertSerial. When nothing usable is found, the collected
 * drive details are written to the event log and an empty string is returned.
 */
using System;
using System.Collections;
using System.Management;

namespace Norvovik.Util.Provera
{
    public class HardDiskovi
    {
        /// <summary>
        /// Get hard disk serial number from physical drive
        /// </summary>
        /// <returns>hard disk serial no.</returns>
        public static string SerijskiBroj()
        {
            // Holds HardDrive entries filled by the first query, then updated with serials in the
            // second loop and read again by the diagnostic logging below.
            var arrHDDriveInformation = new ArrayList();

            // Stays empty unless some drive yields a usable serial; each later match overwrites
            // it, so the last matching drive wins.
            string vrati = string.Empty;

            try
            {
                //Win32_DiskDrive - CIM_DiskDrive - CIM_MediaAccessDevice - CIM_LogicalDevice - CIM_LogicalElement - CIM_ManagedSystemElement
                using (var searcher = new ManagementObjectSearcher(
                    "SELECT InterfaceType, Model, DeviceID FROM Win32_DiskDrive"))
                using (ManagementObjectCollection diskovi = searcher.Get())
                foreach (ManagementObject queryObj in diskovi)
                {
                    // If any of the three properties is null, ToString throws, and the catch below
                    // ends both scans with whatever has been collected so far.
                    var hddInfo = new HardDrive
                    {
                        Model = queryObj["Model"].ToString(),
                        Type = queryObj["InterfaceType"].ToString(),
                        DeviceId = queryObj["DeviceID"].ToString()
                    };

                    arrHDDriveInformation.Add(hddInfo);
                }

                //Win32_PhysicalMedia
                ManagementObjectCollection collection;
                using (var searcher1 = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia"))
                using (collection = searcher1.Get())


                foreach (HardDrive diskinfo in arrHDDriveInformation)
                {
                    // The interface type is upper-cased before comparing, so "usb" in any case is
                    // skipped and such drives keep no serial.
                    if (!diskinfo.Type.ToUpper().Equals("USB"))
                    {
                        // The media collection is enumerated again for every drive, so each drive
                        // is compared against every media entry.
                        foreach (ManagementObject wmiPhysMedia in collection)
                        {
                            if (wmiPhysMedia["Tag"].ToString() == diskinfo.DeviceId)
                            {
                                object serialNumber = wmiPhysMedia["SerialNumber"];
                                // A missing serial, an empty one, or one starting with the 0x1f
                                // character counts as no serial; break stops searching media for
                                // this drive.
                                if (serialNumber == null || serialNumber.ToString() == string.Empty ||
                                    serialNumber.ToString()[0] == Convert.ToChar(0x1f))
                                {
                                    diskinfo.SerialNo = string.Empty;
                                    break;
                                }
                                else
                                {
                                    diskinfo.SerialNo = serialNumber.ToString().Trim();
                                    vrati = diskinfo.SerialNo;
                                    break;
                                }
                            }
                            else
                            {
                                // A media entry that does not match clears only this drive's
                                // serial.
                                diskinfo.SerialNo = string.Empty;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are only logged, so the method still goes on to return whatever serial
                // was found before the failure.
                NorvovikEventLog.LogujGresku(string.Format("HardInfo::SerijskiBroj Greška: {0}", e), null);
            }
            // With no serial found, every drive gathered so far is logged as model, type and
            // serial for diagnosis, and any logging failure is ignored.
            if (String.IsNullOrEmpty(vrati))
            {

                try
                {
                    foreach (HardDrive hddinfo in arrHDDriveInformation)
                    {

                        NorvovikEventLog.LogujGresku(
                            string.Format("Model\t\t: {0}, Type \t\t: {1}, Serial No.\t: {2}", hddinfo.Model,
                                hddinfo.Type, hddinfo.SerialNo), null);
                    }
                }
                catch (Exception)
                { }
            }
            else if (vrati.Length == 40)
            {
                // Only 40-character serials are decoded; serials of any other length are returned
                // trimmed but otherwise as read.
                vrati = ConvertSerial(vrati);
            }
            return vrati;

        }

        /// <summary>
        /// Reads sn as pairs of hex digits, turns each pair into one character, trims the text,
        /// then swaps each adjacent pair of characters; for example "31323334" becomes "1234" and
        /// then "2143". On any exception, such as an odd-length input (Substring runs past the end)
        /// or a non-hex pair, sn is returned unchanged.
        /// </summary>
        public static string ConvertSerial(string sn)
        {
            try
            {
                var splitj = new string[0];
                // Grows the array by one slot per two-character chunk, giving sn.Length / 2
                // entries.
                for (int i = 0; i < sn.Length; i += 2)
                {
                    Array.Resize(ref splitj, splitj.Length + 1);
                    string swlc2;
                    swlc2 = sn.Substring(i, 2);
                    splitj[splitj.GetUpperBound(0)] = swlc2;
                }

                string al;
                string ab;
                ab = "";
                foreach (string aj in splitj)
                {
                    al = Convert.ToChar(Convert.ToInt32(aj, 16)).ToString();
                    ab += al;
                }

                ab = ab.Trim();
                var ad = String.Empty;
                // Steps two characters at a time and appends the second character before the
                // first.
                for (int i = 0; i < ab.Length - 1; i += 2)
                {
                    ad = ad + ab.Substring(i + 1, 1) + ab.Substring(i, 1);
                }

                ad = ad.Trim();
                return ad;
            }
            catch (Exception)
            {
                return sn;
            }

        }
    }

}
