using System.Collections.Generic;

namespace Norvovik.Util.mail {
	/// <summary>
	/// Tijelo odgovora SendGrid-a kad poruka nije prihvaćena: {"errors":[{"message", "field", "help"}]}.
	/// </summary>
	public class SendGridError {
		public List<SendGridErrorItem> Errors { get; set; } = new List<SendGridErrorItem>();
	}

	public class SendGridErrorItem {
		public string Message { get; set; }

		public string Field { get; set; }

		public string Help { get; set; }
	}
}
