/*
 * Holds one rate row from the TarifeStope table: a Stopa value valid from DatumOd, until DatumDo
 * when set, optionally tied to DrzavaId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VelriTec.Models
{
	[Table("TarifeStope")]
	public class TarifeStope
	{
		[Key]
		public Int32 Id { get; set; }

		public String? Tarifa { get; set; }

		public String? Opis { get; set; }

		public Decimal Stopa { get; set; }

		public DateTime DatumOd { get; set; }

		public DateTime? DatumDo { get; set; }

		public Int32? DrzavaId { get; set; }
	}
}
