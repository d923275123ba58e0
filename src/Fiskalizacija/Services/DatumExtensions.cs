using System;

namespace Fiskalizacija.Services
{
    /// <summary>
    /// Vremena koja idu poreskoj upravi: lokalno vrijeme, cijele sekunde (xs:dateTime sa zonom).
    /// </summary>
    public static class DatumExtensions
    {
        /// <summary>
        /// Odsijeca dio sekunde i označava vrijeme kao lokalno, pa se šalje sa zonom (npr. +01:00).
        /// </summary>
        public static DateTime FixDate(DateTime datum)
        {
            if (datum.Kind == DateTimeKind.Utc)
            {
                datum = datum.ToLocalTime();
            }

            return new DateTime(datum.Year, datum.Month, datum.Day, datum.Hour, datum.Minute, datum.Second, DateTimeKind.Local);
        }

        /// <summary>
        /// UTC vrijeme u lokalno; sa saMilisekundama dio sekunde ostaje, inače se odsijeca kao u FixDate.
        /// </summary>
        public static DateTime LokalnoVreme(DateTime datum, bool saMilisekundama)
        {
            var lokalno = datum.Kind == DateTimeKind.Utc ? datum.ToLocalTime() : DateTime.SpecifyKind(datum, DateTimeKind.Local);
            return saMilisekundama ? lokalno : FixDate(lokalno);
        }
    }
}
