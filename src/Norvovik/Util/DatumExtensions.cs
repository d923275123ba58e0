using System;

namespace Norvovik.Util
{
    public static class DatumExtensions
    {
        /// <summary>
        /// Odsijeca vrijeme na cijeli korak: npr. korak od jedne sekunde briše milisekunde.
        /// </summary>
        public static DateTime Floor(this DateTime datum, TimeSpan korak)
        {
            if (korak.Ticks <= 0) return datum;
            return new DateTime(datum.Ticks - datum.Ticks % korak.Ticks, datum.Kind);
        }
    }
}
