/*
 * Plain data holder built only from auto-properties; most are virtual so a subclass or proxy can
 * override them, while Datum, DatumRacuna and StatusRacuna are not.
 */
namespace CyvaRex ;
using System;

public class PreuzmiSaPoreskeEto
{
	public virtual string Id
	{
		get;
		set;
	}

	public virtual string Ikof
	{
		get;
		set;
	}

	public virtual string Pib
	{
		get;
		set;
	}

	public virtual string PibKorisnika
	{
		get;
		set;
	}

    public virtual string InvoiceId { get; set ; }

	public virtual decimal Iznos
	{
		get;
		set;
	}

	public virtual string Ord
	{
		get;
		set;
	}

	public virtual string QrCode { get; set; } = "";

	/// <summary>
	/// Defaults to local time at construction, so a new instance carries a timestamp even if never
	/// set.
	/// </summary>
	public DateTime? Datum { get; set; } = DateTime.Now;

	public string DatumRacuna { get; set; }

    public virtual Guid? TenantId { get; set; }

    public int StatusRacuna { get; set; }
}
