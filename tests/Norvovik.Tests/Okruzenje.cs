using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Norvovik.Util;
using Xunit;

namespace Norvovik.Tests
{
    /// <summary>
    /// The program's surroundings for tests that reach its databases or remote services: run.sh (with
    /// NORVOVIK_PREPARE_ONLY) starts the SQL Server and services stand-ins on free ports and lays out a
    /// working folder with the ini files; then the program's own start-up reads them (Program.Main's order).
    /// </summary>
    public sealed class Okruzenje : IDisposable
    {
        public static readonly string Koren = NadjiKoren();
        public string Radni { get; }
        public int SqlPort { get; }
        public int ServisPort { get; }

        public Okruzenje()
        {
            SqlPort = SlobodanPort();
            ServisPort = SlobodanPort();
            Radni = Path.Combine(Path.GetTempPath(), "norvovik-test-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            var psi = new ProcessStartInfo("bash", $"\"{Path.Combine(Koren, "run.sh")}\"") { UseShellExecute = false };
            psi.EnvironmentVariables["NORVOVIK_PREPARE_ONLY"] = "1";
            psi.EnvironmentVariables["NORVOVIK_SQL_PORT"] = SqlPort.ToString();
            psi.EnvironmentVariables["NORVOVIK_SVC_PORT"] = ServisPort.ToString();
            psi.EnvironmentVariables["NORVOVIK_WORK"] = Radni;
            using (var p = Process.Start(psi))
            {
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException("run.sh could not prepare the stand-ins");
            }
            Directory.SetCurrentDirectory(Radni);
            NorvovikSys.GetKnjGodina();
            NorvovikSys.GetconStringSys();
            NorvovikKonekcija.GetConString();
            Servisi.ServiceProvider = Program.NapraviServise();
            UlaznaSklopka();
            // Program.Main's logging and subscriber (My.Pretplata, which services read in their constructors).
            ApplicationLogging.LoggerFactory = ApplicationLogging.LoggerFactory ?? new Microsoft.Extensions.Logging.LoggerFactory();
            My.Ucitaj();
            // The addresses Program.Main copies from the settings run.sh writes for the program.
            Opcije.NorvovikLicencaServer = ServisUrl;
            Opcije.NorvovikLogerApiServer = ServisUrl;
        }

        /// <summary>
        /// The program runs as the process's entry assembly, which its code reads (Telemetry: the version);
        /// xunit's test domain has none, so an empty program is run in it once: the first assembly run in a
        /// domain stays its entry assembly.
        /// </summary>
        void UlaznaSklopka()
        {
            if (System.Reflection.Assembly.GetEntryAssembly() != null) return;
            var ime = new System.Reflection.AssemblyName("NorvovikTestUlaz");
            var sklopka = AppDomain.CurrentDomain.DefineDynamicAssembly(ime, System.Reflection.Emit.AssemblyBuilderAccess.Save, Radni);
            var tip = sklopka.DefineDynamicModule(ime.Name, ime.Name + ".exe").DefineType("Ulaz", System.Reflection.TypeAttributes.Public);
            var main = tip.DefineMethod("Main", System.Reflection.MethodAttributes.Public | System.Reflection.MethodAttributes.Static, typeof(void), Type.EmptyTypes);
            main.GetILGenerator().Emit(System.Reflection.Emit.OpCodes.Ret);
            tip.CreateType();
            sklopka.SetEntryPoint(main);
            sklopka.Save(ime.Name + ".exe");
            AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(Radni, ime.Name + ".exe"));
        }

        public string ServisUrl => "http://127.0.0.1:" + ServisPort;

        public void Dispose()
        {
            foreach (var pid in new[] { "sqlserver.pid", "services.pid" })
            {
                var f = Path.Combine(Radni, pid);
                if (!File.Exists(f)) continue;
                try { Process.GetProcessById(int.Parse(File.ReadAllText(f).Trim())).Kill(); } catch (Exception) { }
            }
            try { Directory.SetCurrentDirectory(Path.GetTempPath()); Directory.Delete(Radni, true); } catch (Exception) { }
        }

        static int SlobodanPort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        static string NadjiKoren()
        {
            var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (d != null && !File.Exists(Path.Combine(d.FullName, "Norvovik.csproj"))) d = d.Parent;
            return d?.FullName ?? throw new InvalidOperationException("Norvovik.csproj not found above the test folder");
        }
    }

    /// <summary>Tests that share the stand-ins and the program's static state run one after another.</summary>
    [CollectionDefinition("Program")]
    public class ProgramKolekcija : ICollectionFixture<Okruzenje> { }
}
