/*
 * Measures wall-clock time since construction or since the last GetSekundi or GetMinuta call. The
 * start point is stored as a TimeSpan of DateTime.Now ticks. The properties read elapsed time
 * without restarting, and the Get methods format it and restart.
 */
using System;

namespace Norvovik.Util
{
    public class Stoperica
    {
        public Stoperica()
        {
            _ts = new TimeSpan(DateTime.Now.Ticks);
        }

        private double _sekundi;
        private double _minuta;
        private TimeSpan _ts = new TimeSpan(DateTime.Now.Ticks);
        private TimeSpan _ts1 = new TimeSpan(DateTime.Now.Ticks);

        /// <summary>
        /// E.g. 90 seconds after the start this returns 90, and Minuta returns 1.5.
        /// </summary>
        public double Sekundi //proteklo sekundi
        {
            get
            {
                _ts1 = new TimeSpan(DateTime.Now.Ticks);
                _sekundi = _ts1.Subtract(_ts).TotalSeconds;

                return _sekundi;
            }
        }

        public double Minuta
        {
            get
            {
                _ts1 = new TimeSpan(DateTime.Now.Ticks);
                _minuta = _ts1.Subtract(_ts).TotalMinutes;

                return _minuta;
            }
        }


        public string GetSekundi()
        {
            _ts1 = new TimeSpan(DateTime.Now.Ticks);
            // "n2" gives two decimals with group separators in the current culture. The restart
            // right after it makes the next call measure only the following interval.
            string sekunde = _ts1.Subtract(_ts).TotalSeconds.ToString("n2");
            _ts = new TimeSpan(DateTime.Now.Ticks);
            return sekunde;
        }

        public string GetMinuta()
        {
            _ts1 = new TimeSpan(DateTime.Now.Ticks);
            // Same as GetSekundi with three decimals, e.g. 90 seconds gives "1.500" with the
            // culture's decimal mark.
            string minuta = _ts1.Subtract(_ts).TotalMinutes.ToString("n3");

            _ts = new TimeSpan(DateTime.Now.Ticks);
            return minuta;
        }
    }
}
