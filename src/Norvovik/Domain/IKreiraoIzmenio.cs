using System;
using System.ComponentModel.DataAnnotations;

namespace Norvovik.Domain {
  /// <summary>
  /// Podaci o korisniku i datumu unosa i poslednje izmene.
  /// </summary>
  public interface IKreiraoIzmenio {
    [StringLength(50)]
    string Kreirao { get; set; }

    DateTime? DatumUnosa { get; set; }

    [StringLength(50)]
    string Izmenio { get; set; }

    DateTime? DatumIzmene { get; set; }
  }
}
