// Stand-in for the console that receives the camera stream: it takes one client on
// 127.0.0.1, reads the images that Client.SendImage writes and saves them as JPEG files.
// args: port, number of images, folder.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;

namespace CamReceiver
{
    static class Program
    {
        static void Main(string[] args)
        {
            TcpListener Listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            Listener.Start();
            TcpClient Connection = Listener.AcceptTcpClient();
            NetworkStream Stream = Connection.GetStream();
            Directory.CreateDirectory(args[2]);
            BinaryFormatter Formatter = new BinaryFormatter();
            int Count = int.Parse(args[1]);
            for (int Number = 1; Number <= Count; Number++)
            {
                Image Frame = (Image)Formatter.Deserialize(Stream);
                Frame.Save(Path.Combine(args[2], "frame" + Number + ".jpg"), ImageFormat.Jpeg);
                Console.WriteLine(Number + ": " + Frame.Width + " x " + Frame.Height);
            }
            Connection.Close();
            Listener.Stop();
        }
    }
}
