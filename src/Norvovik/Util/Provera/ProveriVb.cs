using System;

namespace Norvovik.Util.Provera
{
    /// <summary>
    /// Provera licence za poslove koji je traze (PDV i PD prijave, IOPPD). Oslanja se na licencu
    /// programa: NorvovikSys.Otvori cita red norvovik_licence za ovu radnu stanicu i program i trazi
    /// potvrdu od servera licenci. Licenca postoji kad red postoji, aktivna je kad je server potvrdi.
    /// Licenca programa nema probni period, pa nepotvrdjena licenca vazi kao istekla, a moduli
    /// (VelriTec, Bilansi, Ioppd) vaze samo uz potvrdjenu licencu programa. Svaka greska znaci da
    /// licence nema.
    /// </summary>
    public class ProveriVb
    {
        private bool? _plateW;

        public ProveriVb()
        {
            try
            {
                var sys = new NorvovikSys();
                Aktivan = !string.IsNullOrEmpty(sys.Otvori("VELRITEC"));
                Postoji = !string.IsNullOrEmpty(sys.RegKod);
            }
            catch (Exception)
            {
                Postoji = false;
                Aktivan = false;
            }
        }

        /// <summary>
        /// Za ovu radnu stanicu postoji red u norvovik_licence.
        /// </summary>
        public bool Postoji { get; }

        /// <summary>
        /// Server licenci je potvrdio licencu.
        /// </summary>
        public bool Aktivan { get; }

        public bool Probna
        {
            get { return false; }
        }

        public bool ProbnaIstekla
        {
            get { return !Aktivan; }
        }

        public bool VelriTec
        {
            get { return Aktivan; }
        }

        public bool Bilansi
        {
            get { return Aktivan; }
        }

        public bool Ioppd
        {
            get { return Aktivan; }
        }

        /// <summary>
        /// Licenca programa za plate ("PLATE"), proverava se kad se prvi put procita.
        /// </summary>
        public bool PlateW
        {
            get
            {
                if (_plateW == null)
                {
                    try
                    {
                        _plateW = !string.IsNullOrEmpty(new NorvovikSys().Otvori("PLATE"));
                    }
                    catch (Exception)
                    {
                        _plateW = false;
                    }
                }
                return _plateW.Value;
            }
        }
    }
}
