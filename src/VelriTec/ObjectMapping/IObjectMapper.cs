using System;
using System.Linq;

namespace VelriTec.ObjectMapping
{
    public interface IObjectMapper
    {
        /// <summary>
        /// Maps source object to a new destination object given as type parameter <see cref="TDestination"/>.
        /// </summary>
        /// <typeparam name="TDestination">Destination object type</typeparam>
        /// <param name="source">Source Object</param>
        TDestination Map<TDestination>(object source);
        /// <summary>
        /// Executes a mapping from the source object to the existing destination object.
        /// </summary>
        /// <typeparam name="TSource">Source type</typeparam>
        /// <typeparam name="TDestination">Desitination type</typeparam>
        /// <param name="source">Source object</param>
        /// <param name="destination">Destination object</param>
        TDestination Map<TSource, TDestination>(TSource source, TDestination destination);

        IQueryable<TDestination> ProjectTo<TDestination>(IQueryable source);
    }
}
