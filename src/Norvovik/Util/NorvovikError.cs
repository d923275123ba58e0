/*
 * Holds an exception, an optional description and optional SQL command text, and joins them into
 * one message in ToString. The exception is fixed at construction, while Description and
 * CommandText can be changed later.
 */
namespace Norvovik.Util
{
    using System;
    using System.Text;

    /// <summary>
    /// Exception notification container
    /// </summary>
    public class NorvovikError
    {
        /// <summary>
        /// Creates a new NorvovikError object.
        /// </summary>
        /// <param name="exception">The exception that occured at runtime</param>
        public NorvovikError(Exception exception)
        {
            // Description stays null here, so ToString gives only " Greška: <message>" with a
            // leading space, plus any command text.
            _mException = exception;
        }

        public NorvovikError(string errDesctiption)
        {
            // The text becomes both the exception message and the description, so ToString shows
            // it twice, e.g. "X Greška: X".
            _mException = new Exception(errDesctiption);
            _mStrDescription = errDesctiption;
        }

        /// <summary>
        /// Creates a new NorvovikError object.
        /// </summary>
        /// <param name="exception">The exception that occured at runtime</param>
        /// <param name="description">The error description to be displayed</param>
        public NorvovikError(Exception exception, string description)
        {
            _mException = exception;
            _mStrDescription = description;
        }

        private string _mStrDescription;
        private string _mStrCommand;
        private readonly Exception _mException;

        /// <summary>
        /// Description is used when needing to present a more user friendly message
        /// than the exception, or when exception is unavailable.
        /// </summary>
        public string Description
        {
            get { return _mStrDescription; }
            set { _mStrDescription = value; }
        }

        /// <summary>
        /// The exception raised
        /// </summary>
        public Exception Exception
        {
            get { return _mException; }
        }

        /// <summary>
        /// Sql command text to be stored within the error notification
        /// </summary>
        public string CommandText
        {
            get { return _mStrCommand; }
            set { _mStrCommand = value; }
        }

        /// <summary>
        /// Returns a formatted version of the error.
        /// </summary>
        /// <returns>String</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(_mStrDescription))
            {
                sb.Append(_mStrDescription);
            }

            // This test covers both null and empty command text.
            if (_mStrCommand != null && _mStrCommand.Length > 0)
            {
                // The label appears only after a description; otherwise the command stands alone.
                // E.g. "D", "C" and message "E" give "D Komanda: C Greška: E", and with no
                // description "C Greška: E".
                if (!string.IsNullOrEmpty(_mStrDescription)) sb.Append(" Komanda: ");
                sb.Append(_mStrCommand);
            }

            if (_mException != null)
            {
                sb.Append(" Greška: ");
                sb.Append(_mException.Message);
            }

            return sb.ToString();
        }
    }
}
