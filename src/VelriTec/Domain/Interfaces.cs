/*
 * Small capability interfaces for domain entities. They cover a read-only comparable id, audit
 * fields for creator, editor and their dates, a change state, a year, a string Fg and a firm id.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace VelriTec.Domain
{
    public interface IEntity<TId> where TId : IComparable
    {
        TId Id { get; }
    }

    public interface IKreiraoIzmenio
    {
        /// <summary>
        /// MaxLength(50) is a data-annotation limit that validators and mappers such as Entity
        /// Framework read. It caps the user name at 50 characters.
        /// </summary>
        [MaxLength(50)]
        string Kreirao { get; set; }
        DateTime? DatumUnosa { get; set; }

        [MaxLength(50)]
        string Izmenio { get; set; }
        DateTime? DatumIzmene { get; set; }
    }

    public interface IState
    {
        ObjectState ObjectState { get; set; }
    }

    public interface IGodina
    {
        short Godina { get; set; }
    }

    public interface IFg
    {
        string Fg { get; set; }
    }

    public interface IFirma
    {
        int? FirmaId { get; set; }
    }

    public interface IFirma<T>
    {
        T FirmaId { get; set; }
    }
}
