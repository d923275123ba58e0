/*
 * Contract for showing alerts with message, title and button text, optionally with an exception,
 * and for logging exceptions.
 */
using System;
using System.Threading.Tasks;

namespace ZaltaRio.Client.Services

{
    public interface IDialogService
    {
        Task ShowAlertAsync(string message, string title, string buttonText);

        Task ShowAlertAsync(string message, string title, string buttonText, Exception ex);

        void LogExeptionAsync(string message, Exception ex);
    }
}
