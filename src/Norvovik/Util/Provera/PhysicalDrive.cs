/*
 * Reads a physical disk's serial number straight from the device (\\.\PhysicalDriveN) with the
 * storage property query ioctl. PCMachineInfo falls back to WMI when this throws or returns "".
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace Norvovik.Util.Provera
{
    public static class PhysicalDrive
    {
        private const uint IOCTL_STORAGE_QUERY_PROPERTY = 0x002D1400;

        private const uint FILE_SHARE_READ_WRITE = 3;

        private const uint OPEN_EXISTING = 3;

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern SafeFileHandle CreateFile(string fileName, uint access, uint share, IntPtr security,
                                                        uint creation, uint flags, IntPtr template);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool DeviceIoControl(SafeFileHandle device, uint code, byte[] inBuffer, int inSize,
                                                   byte[] outBuffer, int outSize, out int returned, IntPtr overlapped);

        /// <summary>
        /// Serijski broj diska; prazan string kad ga disk ne daje.
        /// </summary>
        public static string GetSerialNumber(int broj)
        {
            using (SafeFileHandle disk = CreateFile(@"\\.\PhysicalDrive" + broj, 0, FILE_SHARE_READ_WRITE, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero))
            {
                if (disk.IsInvalid)
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                // STORAGE_PROPERTY_QUERY: PropertyId = StorageDeviceProperty (0), QueryType = PropertyStandardQuery (0).
                byte[] upit = new byte[12];
                byte[] opis = new byte[1024];
                if (!DeviceIoControl(disk, IOCTL_STORAGE_QUERY_PROPERTY, upit, upit.Length, opis, opis.Length, out int procitano, IntPtr.Zero))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                // STORAGE_DEVICE_DESCRIPTOR.SerialNumberOffset je na bajtu 24.
                int pomak = BitConverter.ToInt32(opis, 24);
                if (pomak <= 0 || pomak >= procitano)
                    return string.Empty;
                int kraj = Array.IndexOf(opis, (byte)0, pomak);
                if (kraj < 0) kraj = procitano;
                return Encoding.ASCII.GetString(opis, pomak, kraj - pomak).Trim();
            }
        }
    }
}
