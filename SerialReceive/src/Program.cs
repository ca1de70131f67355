using System;
using System.IO.Ports;

namespace SerialReceive
{
    class Program
    {
        static void Main(string[] args)
        {
            SerialPort _serialPort = new SerialPort("COM2", 921600, Parity.None, 8, StopBits.One);
            _serialPort.Handshake = Handshake.RequestToSend;
            // DataReceived fires on a thread-pool thread, so the handler runs concurrently with
            // Main, which only waits for Enter.
            _serialPort.DataReceived += new SerialDataReceivedEventHandler(serial_DataReceived);
            _serialPort.Open();

            Console.ReadLine();
            _serialPort.Close();
            _serialPort = null;
        }

        private static void serial_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            SerialPort serialPort = (SerialPort)sender;
            // ReadLine blocks until the NewLine sequence arrives, so a partial line waits inside
            // the handler. One event may bring several lines, so read on while bytes are buffered.
            do
            {
                Console.WriteLine("Recv:" + serialPort.ReadLine());
            } while (serialPort.BytesToRead > 0);
        }
    }
}
