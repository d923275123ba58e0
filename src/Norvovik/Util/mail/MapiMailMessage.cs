/*
 * Opens a new message in the user's mail program (Outlook and others) through Simple MAPI
 * (mapi32.dll, Windows only), with subject, text, recipients and attachments filled in, for the
 * user to check and send (Email.SentToOutlook).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Norvovik.Util.mail
{
    /// <summary>
    /// Recipients and Files are read only when ShowDialog runs. Each call builds new unmanaged
    /// arrays from them and frees those arrays before it returns, so one instance can be shown more
    /// than once.
    /// </summary>
    public class MapiMailMessage
    {
        /// <summary>
        /// A class rather than a struct, so MAPISendMail receives it by reference. Field order
        /// follows the Simple MAPI message layout, and strings are marshalled as ANSI.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int Reserved;
            public string Subject;
            public string NoteText;
            public string MessageType;
            public string DateReceived;
            public string ConversationID;
            public int Flags;
            public IntPtr Originator;
            /// <summary>
            /// Each count must equal the number of structs stored at the pointer that follows it;
            /// ShowDialog sets both from the same list.
            /// </summary>
            public int RecipientCount;
            public IntPtr Recipients;
            public int FileCount;
            public IntPtr Files;
        }

        /// <summary>
        /// One entry per recipient, written one after another into the unmanaged array that Niz
        /// builds.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiRecipDesc
        {
            public int Reserved;
            public int RecipientClass;
            public string Name;
            public string Address;
            public int EntryIdSize;
            public IntPtr EntryId;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiFileDesc
        {
            public int Reserved;
            public int Flags;
            /// <summary>
            /// ShowDialog sets this to -1, which Simple MAPI reads as an attachment not placed
            /// inside the message text.
            /// </summary>
            public int Position;
            public string Path;
            public string Name;
            public IntPtr Type;
        }

        private const int MAPI_TO = 1;
        private const int MAPI_LOGON_UI = 0x1;
        private const int MAPI_DIALOG = 0x8;
        /// <summary>
        /// Returned when the user closes the compose window without sending; ShowDialog treats this
        /// as success.
        /// </summary>
        private const int MAPI_USER_ABORT = 1;

        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

        private readonly string _subject;

        private readonly string _body;

        public MapiMailMessage(string subject, string body)
        {
            _subject = subject;
            _body = body;
        }

        public List<string> Recipients { get; } = new List<string>();

        public List<string> Files { get; } = new List<string>();

        /// <summary>
        /// Otvara poruku u programu za poštu. Odustajanje korisnika nije greška.
        /// </summary>
        public void ShowDialog()
        {
            MapiMessage poruka = new MapiMessage { Subject = _subject, NoteText = _body };
            // Each call to Niz registers its own cleanup here before it writes anything. The
            // finally block can then free what was allocated even when the second Niz call or
            // MAPISendMail throws.
            List<Action> oslobodi = new List<Action>();
            try
            {
                poruka.RecipientCount = Recipients.Count;
                // Each address gets the "SMTP:" prefix, so "x" becomes "SMTP:x", while the display
                // name stays the plain address.
                poruka.Recipients = Niz(Recipients, a => new MapiRecipDesc { RecipientClass = MAPI_TO, Name = a, Address = "SMTP:" + a }, oslobodi);
                poruka.FileCount = Files.Count;
                poruka.Files = Niz(Files, f => new MapiFileDesc { Position = -1, Path = f, Name = Path.GetFileName(f) }, oslobodi);

                // No session and no parent window. MAPI_LOGON_UI allows a logon prompt, and
                // MAPI_DIALOG shows the message for the user to edit.
                int rezultat = MAPISendMail(IntPtr.Zero, IntPtr.Zero, poruka, MAPI_DIALOG | MAPI_LOGON_UI, 0);
                // Any other non-zero code ends in an exception that carries the number, after the
                // finally block has freed the arrays.
                if (rezultat != 0 && rezultat != MAPI_USER_ABORT)
                    throw new InvalidOperationException("Program za poštu nije otvorio poruku (MAPI greška " + rezultat + ").");
            }
            finally
            {
                foreach (Action a in oslobodi)
                    a();
            }
        }

        /// <summary>Niz struktura u neupravljanoj memoriji; IntPtr.Zero za praznu listu.</summary>
        private static IntPtr Niz<T, TStruct>(List<T> stavke, Func<T, TStruct> pretvori, List<Action> oslobodi) where TStruct : struct
        {
            // For an empty list nothing is allocated or registered, and the matching count is 0.
            if (stavke.Count == 0) return IntPtr.Zero;
            int velicina = Marshal.SizeOf(typeof(TStruct));
            // One block sized for all entries; for 3 recipients it is 3 times the marshalled
            // struct size.
            IntPtr niz = Marshal.AllocHGlobal(velicina * stavke.Count);
            int upisano = 0;
            // Registered before the first write, and upisano is captured, so only entries actually
            // written get DestroyStructure, which frees their marshalled strings.
            oslobodi.Add(() =>
            {
                for (int i = 0; i < upisano; i++)
                    Marshal.DestroyStructure(new IntPtr(niz.ToInt64() + i * velicina), typeof(TStruct));
                Marshal.FreeHGlobal(niz);
            });
            for (; upisano < stavke.Count; upisano++)
                Marshal.StructureToPtr(pretvori(stavke[upisano]), new IntPtr(niz.ToInt64() + upisano * velicina), false);
            return niz;
        }
    }
}
