/*
 * Describes change codes with their flags, and sorts a flat list of them into category lists by Id
 * range. The ranges overlap, so one code can appear in several lists, and codes outside every
 * narrow band appear only in the broad lists.
 */
using System.Collections.Generic;
using System.Linq;

namespace VelriTec.Application.Sifarnici.Dto
{
    public class PromenaDto
    {
        public short Id { get; set; }
        public string Naziv { get; set; }
        public string Ui { get; set; }
        public bool? Pdv { get; set; }
        public bool? Tk { get; set; }
        public bool? Fin { get; set; }
        public bool? Interni { get; set; }

        /// <summary>
        /// Id, a dash and Naziv, for example "225 - " followed by the name.
        /// </summary>
        public string SifraNaziv => $"{Id} - {Naziv}";
    }

    public class PromeneListe
    {
        public ICollection<PromenaDto> FinansijskePromene { get; set; } = new List<PromenaDto>();
        public ICollection<PromenaDto> RobnePromene { get; set; } = new List<PromenaDto>();
        public ICollection<PromenaDto> VeleprodajaPromene { get; set; } = new List<PromenaDto>();
        public ICollection<PromenaDto> MaloprodajaPromene { get; set; } = new List<PromenaDto>();
        public ICollection<PromenaDto> FakturePromene { get; set; } = new List<PromenaDto>();
        public ICollection<PromenaDto> FaktureMpPromene { get; set; } = new List<PromenaDto>();
        public ICollection<PromenaDto> FaktureUslugePromene { get; set; } = new List<PromenaDto>();

        /// <summary>
        /// Leaves every list empty.
        /// </summary>
        public PromeneListe()
        {
        }

        public PromeneListe(List<PromenaDto> lista)
        {
            // Anything below 100, including negative short values, goes here.
            FinansijskePromene = lista.Where(p => p.Id < 100).ToList();
            // Takes every Id from 100 up, overlapping the narrower lists: 225 lands here and in
            // FakturePromene, while 150 or 300 appear only here.
            RobnePromene = lista.Where(p => p.Id >= 100).ToList();
            MaloprodajaPromene = lista.Where(p => p.Id >= 100 && p.Id < 120).ToList();
            VeleprodajaPromene = lista.Where(p => p.Id >= 120 && p.Id < 140).ToList();
            // The three invoice bands are half-open and adjoin: 205–219, 220–228 and 229–239.
            FakturePromene = lista.Where(p => p.Id >= 220 && p.Id < 229).ToList();
            FaktureUslugePromene = lista.Where(p => p.Id >= 229 && p.Id < 240).ToList();
            FaktureMpPromene = lista.Where(p => p.Id >= 205 && p.Id < 220).ToList();
        }
    }
}
