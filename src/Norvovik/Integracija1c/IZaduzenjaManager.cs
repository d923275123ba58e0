/*
 * Contract for fetching partners and charges and for sending charges and orders from a given date,
 * with messages raised through PorukaEvent and kept in Poruka.
 */
using AutoMapper;
using Norvovik.Util;
using VelriTec.Models;
using VelriTec.Models.Tk;
using VelriTec.Models.Tk.Partneri;
using VelriTec.Models.Tk.Zaduzenja;
using VelriTec.Models.Tk.Nalozi;
using System;
using System.Data.SqlClient;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace Norvovik.Integracija1c
{
    /// <summary>
    /// This delegate is also the type of IBankovniRacuniManager.PorukaEvent, because that
    /// interface's namespace is nested inside this one.
    /// </summary>
    public delegate void PorukaEventHandler(string sPoruka);
    public interface IZaduzenjaManager
    {
        event PorukaEventHandler PorukaEvent;

        Task<VelriTec.Models.Tk.Partneri.Partneri?> GetPartneriAsync();
        Task<string> GetZaduzenjaAsync(string filter);
        Task PosaljiZaduzenjaAsync(DateTime odDatuma);
        Task<string> PostZaduzenjeAsync(VelriTec.Models.Tk.Zaduzenja.Value zaduzenje);
        Task PosaljiNalogeAsync(DateTime odDatuma);

        string Poruka { get; set; }
    }

}
