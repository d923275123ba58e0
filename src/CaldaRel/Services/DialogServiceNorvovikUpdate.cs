/*
 * Reports the updater's errors by logging them under the NorvovikUpdate category and showing
 * MsgBox.Greska. Each method returns a task that is already complete.
 */
using System;
using System.Threading.Tasks;
using Norvovik;
using Norvovik.Util.Forme;
using Microsoft.Extensions.Logging;

namespace CaldaRel.Services
{
    public class DialogServiceNorvovikUpdate : IDialogServiceNorvovikUpdate
    {
        private readonly ILogger _logger;

        public DialogServiceNorvovikUpdate()
        {
            _logger = ApplicationLogging.CreateLogger("NorvovikUpdate");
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

        public Task ShowAlertAsync(string message, string title, string buttonText)
        {
            _logger.LogInformation(message);
            MsgBox.Greska(message);
            return Task.FromResult(result: true);
        }
    }
}
