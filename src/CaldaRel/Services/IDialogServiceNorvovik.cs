/*
 * Contract for showing alerts with a message, title and button text, optionally with an exception,
 * and for logging an exception. UpdateCompleteEventHandler passes an optional exception.
 */
using Norvovik.Os;
using Microsoft.Extensions.Options;
using Serilog;
using System;
using System.Threading.Tasks;

namespace CaldaRel.Services
{
    public delegate void PorukaEventHandler(object sender, string e);
    public delegate void UpdateCompleteEventHandler(object sender, string e,Exception? exception=null);
    public interface IDialogServiceNorvovikUpdate
    {
        Task ShowAlertAsync(string message, string title, string buttonText);
        Task ShowAlertAsync(string message, string title, string buttonText, Exception ex);
        void LogExeptionAsync(string message, Exception ex);
    }
}
