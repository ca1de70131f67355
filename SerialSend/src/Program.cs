/*
 * Opens a fixed serial port, writes the same text line ten times half a second apart while echoing
 * each one to the console, then closes the port.
 */
using System;
using System.Threading;
using System.IO.Ports;
namespace SerialSend
{
    class Program
    {
        static void Main(string[] args)
        {
            SerialPort serialPort = new SerialPort("COM1", 921600,Parity.None,8,StopBits.One);
            //此处是串口配置
            serialPort.Handshake = Handshake.RequestToSend; //此配置用于自动将485设为收发模式
            serialPort.Open();
            if (serialPort.IsOpen)
            {
                string s = "1234567890";
                for (int i = 0; i < 10; i++)
                {
                    Console.WriteLine("Send:" + s);
                    // WriteLine sends the port's NewLine after the ten characters.
                    serialPort.WriteLine(s);
                    // With ten sends, the whole run takes about five seconds.
                    Thread.Sleep(500);
                }
            }
            serialPort.Close();
            serialPort = null;
        }

    }
}
