// TEMPORARY placeholder so the tree compiles; the imports work replaces it with the real view model.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Norvovik.Util;
using VelriTec.Models;

namespace Norvovik.ViewModel
{
    public class ImportPrimaTechViewModel
    {
        public event ProgresEventHandler ProgresKopiranja;
        public List<FirmaDto> GetFirme() => throw new NotImplementedException();
        public void SetKonekcijaPrimaTech(string baza) => throw new NotImplementedException();
        public void SetKonekcijaPrimaTechPlate(string baza) => throw new NotImplementedException();
        public List<SqlOdgovor> KreirajBazeIzTabeleFirma(string putanja, string godina, string baza) => throw new NotImplementedException();
        public List<Partneri> KopirajPartnere(string godina, string baza) => throw new NotImplementedException();
        public List<KontniPlan> KopirajKontniPlan(string godina, string baza, string pass) => throw new NotImplementedException();
        public List<object> KopirajRadnike(int godina, int mesec, string baza) => throw new NotImplementedException();
        public Task<List<object>> KopirajGlavnuKnjigu(string godina, string baza) => throw new NotImplementedException();
        public List<SqlOdgovor> PoveziSvePlate(string putanja, int godina, int mesec) => throw new NotImplementedException();
    }
}
