using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;

namespace Norvovik.Tests
{
    /// <summary>
    /// The start as the legacy program calls it: Norvovik.exe with a switch, in the working folder that run.sh
    /// lays out. Interfejs.DetektujStartupParametre reads the process's own command line, so the program runs
    /// as a process of its own and the test looks for the window the switch leads to on the X display.
    /// </summary>
    [Collection("Program")]
    public class StartTests
    {
        readonly Okruzenje okruzenje;

        public StartTests(Okruzenje okruzenje) { this.okruzenje = okruzenje; }

        [Theory]
        [InlineData("/TKCLIENT 99-1999", "VelriTec - Knjigovodstvo")]   // another book and year: the program's own warning
        [InlineData("/TKCLIENT 001-2025", "Slanje podataka")]           // the open book and year: FormTkClient, shown as a dialog
        // IOPPD keeps the menu and opens its form inside it, which FormMenadzer.Prikaz does only once the menu is the main window.
        [InlineData("/IOPPD 1 \"PROVIDER=SQLOLEDB.1;Data Source=127.0.0.1,{0};User ID=sa;Password=sa;Initial Catalog=Plate\"", "IOPPD obrazac")]
        public void Switch_opens_the_window_it_leads_to(string argumenti, string prozor)
        {
            argumenti = string.Format(argumenti, okruzenje.SqlPort);
            var psi = new ProcessStartInfo("mono", $"\"{typeof(Meni).Assembly.Location}\" {argumenti}")
            {
                UseShellExecute = false,
                WorkingDirectory = okruzenje.Radni,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var p = Process.Start(psi))
            {
                p.OutputDataReceived += (s, e) => { };
                p.ErrorDataReceived += (s, e) => { };
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();
                try
                {
                    bool vidljiv = false;
                    for (int i = 0; i < 240 && !vidljiv && !p.HasExited; i++)
                    {
                        Thread.Sleep(500);
                        vidljiv = Prozori.Vidljivi().Contains(prozor);
                    }
                    Assert.True(vidljiv, $"no window \"{prozor}\" (visible: {string.Join(", ", Prozori.Vidljivi())})");
                    Assert.Contains(argumenti.Split(' ')[0] + argumenti.Split(' ')[1], File.ReadAllText(Path.Combine(okruzenje.Radni, "komande.log")));
                }
                finally
                {
                    if (!p.HasExited) p.Kill();
                    p.WaitForExit();
                }
            }
        }

        /// <summary>Names of the viewable windows on the X display (Mono names a form's window by its Text).</summary>
        static class Prozori
        {
            public static HashSet<string> Vidljivi()
            {
                var imena = new HashSet<string>();
                IntPtr d = XOpenDisplay(null);
                if (d == IntPtr.Zero) throw new InvalidOperationException("no X display");
                // The server is held while the tree is read, so no window goes away between two requests.
                XGrabServer(d);
                try { Obidji(d, XDefaultRootWindow(d), imena); }
                finally { XUngrabServer(d); XCloseDisplay(d); }
                return imena;
            }

            static void Obidji(IntPtr d, IntPtr w, HashSet<string> imena)
            {
                if (XFetchName(d, w, out IntPtr ime) != 0 && ime != IntPtr.Zero)
                {
                    var atributi = new byte[256];
                    // XWindowAttributes.map_state (offset 92 on 64-bit): 2 = IsViewable (mapped, and so are its parents)
                    if (XGetWindowAttributes(d, w, atributi) != 0 && BitConverter.ToInt32(atributi, 92) == 2)
                        imena.Add(Marshal.PtrToStringAnsi(ime));
                    XFree(ime);
                }
                if (XQueryTree(d, w, out _, out _, out IntPtr deca, out int n) == 0) return;
                var lista = new IntPtr[n];
                if (n > 0) Marshal.Copy(deca, lista, 0, n);
                if (deca != IntPtr.Zero) XFree(deca);
                foreach (var c in lista) Obidji(d, c, imena);
            }

            [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(string ime);
            [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr d);
            [DllImport("libX11.so.6")] static extern IntPtr XDefaultRootWindow(IntPtr d);
            [DllImport("libX11.so.6")] static extern int XQueryTree(IntPtr d, IntPtr w, out IntPtr root, out IntPtr parent, out IntPtr deca, out int n);
            [DllImport("libX11.so.6")] static extern int XFetchName(IntPtr d, IntPtr w, out IntPtr ime);
            [DllImport("libX11.so.6")] static extern int XGetWindowAttributes(IntPtr d, IntPtr w, byte[] atributi);
            [DllImport("libX11.so.6")] static extern int XFree(IntPtr p);
            [DllImport("libX11.so.6")] static extern int XGrabServer(IntPtr d);
            [DllImport("libX11.so.6")] static extern int XUngrabServer(IntPtr d);
        }
    }
}
