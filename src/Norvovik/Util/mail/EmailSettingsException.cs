using System;

namespace Norvovik.Util.mail {
	/// <summary>
	/// Podešavanje emaila nije moguće pročitati ili je neispravno.
	/// </summary>
	public class EmailSettingsException : Exception {
		public EmailSettingsException(string message, Exception innerException)
			: base(message, innerException) {
		}
	}
}
