/*
 * Adapts an AutoMapper IMapper to the ObjectMapping.IObjectMapper interface, so callers can map
 * objects or project queries without depending on AutoMapper directly; every method passes its
 * arguments straight to the injected mapper.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using System.Linq;
using System.Linq.Expressions;

namespace VelriTec.AutoMapper
{
	public class AutoMapperObjectMapper:ObjectMapping.IObjectMapper
	{
		private readonly IMapper _mapper;

		public AutoMapperObjectMapper(IMapper mapper)
		{
			this._mapper = mapper;
		}
		public TDestination Map<TDestination>(object source)
		{
			return _mapper.Map<TDestination>(source);
		}

		/// <summary>
		/// Copies source onto the existing destination instance through the mapper and returns the
		/// mapped result.
		/// </summary>
		public TDestination Map<TSource, TDestination>(TSource source, TDestination destination)
		{
			return _mapper.Map(source, destination);
		}

		/// <summary>
		/// Projection is added to the query expression rather than run in memory, so an IQueryable
		/// provider can translate the mapping.
		/// </summary>
		public IQueryable<TDestination> ProjectTo<TDestination>(IQueryable source)
		{
			return _mapper.ProjectTo<TDestination>(source);
		}
	}
}
