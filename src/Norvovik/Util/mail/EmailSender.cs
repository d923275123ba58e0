using System.Net.Mail;
using System.Threading.Tasks;

namespace Norvovik.Util.mail {
	/// <summary>
	/// Slanje emaila po akciji korisnika.
	/// </summary>
	public interface IEmailSender {
		/// <summary>
		/// Šalje email.
		/// </summary>
		/// <param name="email"></param>
		/// <returns></returns>
		Task<SendGridRezultat> Execute(Email email);

		/// <summary>
		/// Postavke za email.
		/// </summary>
		EmailSettings Emailsettings { get; set; }

		Task<SendGridRezultat> MessagesList(SendGridQueryFilter filter);
	}

	/// <summary>
	/// Slanje emaila po akciji korisnika.
	/// </summary>
	public interface IAwsEmailSender : IEmailSender {
		Task<bool> RegisterSender(MailAddress mailAddress);
	}
}
