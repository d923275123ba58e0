/*
 * Reports errors by logging them under the OpstaGreska category and showing MsgBox.Greska. Each
 * method returns a task that is already complete, so nothing runs asynchronously.
 */
using System;
using System.Threading.Tasks;
using ZaltaRio.Client.Services;
using Norvovik.Util.Forme;
using Microsoft.Extensions.Logging;
namespace Norvovik;

public class DialogService : IDialogService
{
	private readonly ILogger _logger;

	/// <summary>
	/// ApplicationLogging.LoggerFactory must be set before this service is created.
	/// </summary>
	public DialogService()
	{
		_logger = ApplicationLogging.CreateLogger("OpstaGreska");
	}

	public void LogExeptionAsync(string message, Exception ex)
	{
		_logger.LogError(ex, message);
	}

	public Task ShowAlertAsync(string message, string title, string buttonText, Exception ex)
	{
		_logger.LogError(ex, message);
		MsgBox.Greska(message);
		return Task.FromResult(result: true);
	}

	/// <summary>
	/// Without an exception the message is logged at information level, but it is still shown as an
	/// error.
	/// </summary>
	public Task ShowAlertAsync(string message, string title, string buttonText)
	{
		_logger.LogInformation(message);
		MsgBox.Greska(message);
		return Task.FromResult(result: true);
	}
}
