/*
 * Stands in for the DateOnly and TimeOnly types that .NET Framework 4.8 lacks: only what the
 * payment-order view model uses (a date without its time, and midnight to turn it back).
 */
namespace System
{
    public readonly struct DateOnly
    {
        private readonly DateTime _datum;

        public DateOnly(int year, int month, int day)
        {
            _datum = new DateTime(year, month, day);
        }

        public int Year => _datum.Year;
        public int Month => _datum.Month;
        public int Day => _datum.Day;

        public static DateOnly FromDateTime(DateTime dateTime) => new DateOnly(dateTime.Year, dateTime.Month, dateTime.Day);

        public DateTime ToDateTime(TimeOnly time) => _datum.Add(time.ToTimeSpan());

        public override string ToString() => _datum.ToShortDateString();
    }

    public readonly struct TimeOnly
    {
        private readonly TimeSpan _vrijeme;

        public static TimeOnly MinValue => default;

        public TimeSpan ToTimeSpan() => _vrijeme;
    }
}
