/*
 * Gives an entity a FirmaId property, either as a nullable int or as a generic type T.
 */
namespace Norvovik.Domain {
  public interface IFirma {
		int? FirmaId { get; set; }
  }

  public interface IFirma<T> {
		T FirmaId { get; set; }
  }
}
