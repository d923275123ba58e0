/*
 * What one NapraviAsync run did: documents made, pro-formas turned into invoices, contracts
 * skipped, the new document numbers, and why the run stopped, if it did.
 */
using System.Collections.Generic;

namespace Norvovik.Services.Ugovori
{
    internal sealed class RezultatFakturisanja
    {
        public int Napravljeno { get; set; }
        public int Pretvoreno { get; set; }
        public int Preskoceno { get; set; }
        public List<string> Dokumenti { get; } = new List<string>();
        public string? Zaustavljeno { get; set; }
    }
}
