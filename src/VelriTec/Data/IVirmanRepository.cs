/*
 * Payment order (Virman) access on top of the base repository: lookup by date with an optional
 * payer account, an IKOF lookup, OK marking for one or many ids, a payer-account change and
 * deletion by id list.
 */
using VelriTec.DapperEx;
using VelriTec.Models;
using System;
using System.Collections.Generic;

namespace VelriTec.Data
{
    public interface IVirmanRepository : IRepositoryBaseDapperEx<Virman>
    {
        IList<Virman> GetVirmaniForDatum(DateTime datum, string ziroRacunPlatioca = null);

        void MarkirajOk(int virmanId, bool ok);

        void MarkirajOk(List<int> virmanIds, bool ok);

        Virman IkofPostoji(string ikof);

        void PromeniRacunPlatioca(List<int> virmanIds, string noviRacunPlatioca);

        void BrisiNaloge(List<int> virmanIds);

        void OtvoriKonekciju(string konekcija);
    }
}
