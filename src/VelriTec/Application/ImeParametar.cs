/*
 * Holds a name and a value, optionally split from one string at dashes.
 */
using System;

namespace VelriTec.Application
{
    public class ImeParametar
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public ImeParametar()
        {
        }

        /// <summary>
        /// Only the first two dash-separated parts count: "a-b-c" gives Name "a" and Value "b", and
        /// without a dash Value stays null.
        /// </summary>
        public ImeParametar(string nameValue)
        {
            var s = nameValue.Split(new char[] { '-' });
            if (s != null && s.Length != 0)
            {
                Name = s[0];
                if (s != null && s.Length > 1) Value = s[1];
            }
        }
    }
}
