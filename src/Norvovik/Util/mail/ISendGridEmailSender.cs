namespace Norvovik.Util.mail {
	/// <summary>
	/// Slanje emaila preko SendGrid-a (Email.SentToSendGrid).
	/// </summary>
	public interface ISendGridEmailSender : IEmailSender {
	}
}
