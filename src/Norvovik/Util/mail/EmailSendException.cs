using System;

namespace Norvovik.Util.mail {
	/// <summary>
	/// Greška koju je vratio servis za slanje emaila.
	/// </summary>
	public class EmailSendException : Exception {
		public EmailSendException(string message, Exception innerException)
			: base(message, innerException) {
		}
	}
}
