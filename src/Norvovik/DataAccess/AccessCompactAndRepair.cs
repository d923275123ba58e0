/*
 * Compacts an Access database. The JRO Jet engine writes a compacted copy to a fixed temporary
 * file, then the code deletes the original and moves the copy into its place.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Norvovik.DataAccess
{
    static class AccessCompactAndRepair
    {
        public static void CompactAccessDB(string connectionString, string mdwfilename)
        {
            // Create JRO.JetEngineClass object.
            var jroObj =
            Activator.CreateInstance(Type.GetTypeFromProgID("JRO.JetEngine"));


            // Set up the Source and Destination parameters.
            var source = connectionString;
            // Engine Type=5 selects the Jet 4.0 format. CompactDatabase fails if the destination
            // already exists, so C:\Arhiva must exist without a leftover tempdb.mdb.
            var dest = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=C:\\Arhiva\\tempdb.mdb;Jet OLEDB:Engine Type=5");

            // Execute the CompactDatabase method.
            object[] oPargs;
            oPargs = new Object[] { source, dest };

            try
            {
                jroObj.GetType().InvokeMember("CompactDatabase",
                    BindingFlags.InvokeMethod, null, jroObj, oPargs);

                // mdwfilename is the file that gets replaced, so it should be the Data Source named in
                // connectionString.
                File.Delete(mdwfilename);
                File.Move("C:\\Arhiva\\tempdb.mdb", mdwfilename);
            }
            finally
            {
                Marshal.ReleaseComObject(jroObj);
                jroObj = null;
            }
        }
    }
}
