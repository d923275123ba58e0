/*
 * Opens a serial port at 9600 baud, 8 data bits, no parity and one stop bit (COM3 unless another
 * name is given) in the constructor, and raises DataReceived with the text read once the chunks
 * joined so far exceed 50 characters. OpenPort moves the same SerialPort to another port name, and
 * Close and Dispose shut it. SerialPort raises its DataReceived event on a secondary thread, so
 * subscribers are called off the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;

namespace Norvovik.Services
{
    /// <summary>
    /// Claas za dobavljanje podataka sa portova na sistemu
    /// </summary>
    public class SerialPortReader : ISerialPortReader
    {
        private SerialPort serialPort;
        private Queue<byte> recievedData = new Queue<byte>();
        private string _port;
        private string pendingText = string.Empty;

        /// <summary>
        /// Definisanje delegata za primanje podatka
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void QrCodeReceivedEventHandler(object sender, QrCodeReceivedEventArgs e);

        /// <summary>
        /// Evemt Koji se poziva u slučaju prihvatanja podatka na portu
        /// </summary>
        [MonitoringDescription("SerialDataReceived")]
        public event QrCodeReceivedEventHandler DataReceived;

        /// <summary>
        /// The port is opened inside the constructor, so construction throws if the port is missing
        /// or busy.
        /// </summary>
        public SerialPortReader(string port = "COM3")
        {
            _port = port;
            serialPort = new SerialPort(_port, 9600, Parity.None, 8, StopBits.One);
            serialPort.Open();
            serialPort.DataReceived += new SerialDataReceivedEventHandler(serialPort_DataReceived);
        }

        /// <summary>
        /// Otvaranje pecifičnog porta
        /// </summary>
        /// <param name="port"></param>
        public void OpenPort(string port)
        {
            // _port is updated before the try, so it holds the new name even when opening fails.
            _port = port;
            try
            {
                if (serialPort.IsOpen)
                {
                    serialPort.Close();
                }

                serialPort.PortName = _port;
                serialPort.Open();
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Vraća da li je port otvoren
        /// </summary>
        public bool IsOpen
        {
            get { return serialPort.IsOpen; }
        }


        /// <summary>
        /// Zatvaranje otvorenih portova
        /// </summary>
        /// <returns></returns>
        public bool Close()
        {
            try
            {
                if (serialPort.IsOpen)
                {
                    serialPort.Close();
                    return true;
                }
            }
            catch (Exception) { }
            return false;
        }

        private void serialPort_DataReceived(object s, SerialDataReceivedEventArgs e)
        {
            // Reads are joined until the text gathered is longer than 50 characters.
            pendingText += serialPort.ReadExisting();
            if (pendingText.Length > 50)
            {
                string str = pendingText;
                pendingText = string.Empty;
                if (DataReceived != null)
                {
                    DataReceived(this, new QrCodeReceivedEventArgs(str));
                }
            }
        }

        private void processData()
        {
            if (recievedData.Count > 50)
            {
                var data = from i in Enumerable.Range(0, 50) select recievedData.Dequeue();
                recievedData.ToString();
            }
        }

        public void Dispose()
        {
            if (serialPort != null)
            {
                // Errors from Close are swallowed so that Dispose is always reached.
                try
                {
                    serialPort.Close();
                }
                catch (Exception) { }
                serialPort.Dispose();
            }
        }
    }

    /// <summary>
    /// Carries the raw text read from the port to DataReceived subscribers.
    /// </summary>
    public class QrCodeReceivedEventArgs : EventArgs
    {
        internal string qrCode;

        public string QrCode { get { return qrCode; } }

        internal QrCodeReceivedEventArgs(string eventCode)
        {
            qrCode = eventCode;
        }
    }
}
