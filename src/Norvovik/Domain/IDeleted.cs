/*
 * Gives an entity a nullable deleted flag, so an unset value stays distinct from false.
 */
namespace Norvovik.Domain {
  public interface IDeleted {
    bool? IsDeleted { get; set; }
  }
}
