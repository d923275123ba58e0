/*
 * Gives an entity an identifier whose type must implement IComparable.
 */
using System;

namespace Norvovik.Domain {
  public interface IEntity<TId> where TId : IComparable {
    TId Id { get; set; }
  }
}
