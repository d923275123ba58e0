/*
 * Contract for a serial port that is opened by name and raises DataReceived with QR codes.
 */
namespace Norvovik.Services
{
    public interface ISerialPortReader
    {
        bool IsOpen { get; }
        event SerialPortReader.QrCodeReceivedEventHandler DataReceived;
        bool Close();
        void Dispose();
        void OpenPort(string port);
    }
}
