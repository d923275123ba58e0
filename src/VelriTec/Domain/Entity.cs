using System;
using System.ComponentModel.DataAnnotations;

namespace VelriTec.Domain
{
    /// <summary>
    /// Entity with an Id key. A new entity whose Id still has the default value is transient.
    /// </summary>
    public abstract class Entity<TId> : IEntity<TId> where TId : IComparable
    {
        [Key]
        public virtual TId Id { get; set; }

        public virtual bool IsTransient()
        {
            return Id == null || Id.CompareTo(default(TId)) == 0;
        }
    }
}
