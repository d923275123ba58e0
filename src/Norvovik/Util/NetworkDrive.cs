/*
 * Maps the server's share to a drive letter (NorvovikSys.GetNorvovikLokIni, when Mreza is set in
 * dldlokal.ini) through the Windows networking API in mpr.dll.
 */
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;

namespace Norvovik.Util
{
	public static class NetworkDrive
	{
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private class NETRESOURCE
		{
			public int dwScope;
			public int dwType;
			public int dwDisplayType;
			public int dwUsage;
			public string lpLocalName;
			public string lpRemoteName;
			public string lpComment;
			public string lpProvider;
		}

		private const int RESOURCETYPE_DISK = 1;

		[DllImport("mpr.dll", CharSet = CharSet.Unicode)]
		private static extern int WNetAddConnection2(NETRESOURCE netResource, string password, string username, int flags);

		/// <summary>
		/// Da li slovo (npr. "k") već postoji kao mrežni disk.
		/// </summary>
		public static bool IsDriveMapped(string slovo)
		{
			foreach (DriveInfo disk in DriveInfo.GetDrives())
			{
				if (disk.DriveType == DriveType.Network && disk.Name.ToLower().StartsWith(slovo.ToLower() + ":"))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Mapira server (\\server\share) na slovo; greška Windows-a ide kao Win32Exception.
		/// </summary>
		public static void MapNetworkDrive(string slovo, string server)
		{
			NETRESOURCE resurs = new NETRESOURCE
			{
				dwType = RESOURCETYPE_DISK,
				lpLocalName = slovo.TrimEnd(':') + ":",
				lpRemoteName = server
			};
			int rezultat = WNetAddConnection2(resurs, null, null, 0);
			if (rezultat != 0)
			{
				throw new Win32Exception(rezultat);
			}
		}
	}
}
