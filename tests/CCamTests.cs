using System;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using CCam;
using Xunit;

public class CCamTests
{
    [Fact]
    public void StreamsFramesUntilTheConsoleGoesAway()
    {
        // The client posts its events to the synchronization context of the thread that made
        // it, so it is made, as Program makes it, on a thread of its own that holds a form.
        Exception Failure = null;
        Thread FormThread = new Thread(delegate()
        {
            try
            {
                Stream();
            }
            catch (Exception Ex)
            {
                Failure = Ex;
            }
        });
        FormThread.SetApartmentState(ApartmentState.STA);
        FormThread.Start();
        FormThread.Join();
        Assert.True(Failure == null, Convert.ToString(Failure));
    }

    static void Stream()
    {
        using (Form Window = new Form())
        {
            PictureBox Picture = new PictureBox();
            Window.Controls.Add(Picture);
            Client Cam = new Client(Picture);
            bool Disconnected = false;
            Cam.Disconnected += delegate { Disconnected = true; };

            TcpListener Console = new TcpListener(IPAddress.Loopback, 0);
            Console.Start();
            Size FrameSize = new Size(160, 120);
            Cam.CameraOutputSize = FrameSize;
            Cam.StartCamera();
            Cam.Connect("127.0.0.1", ((IPEndPoint)Console.LocalEndpoint).Port);
            using (TcpClient Connection = Console.AcceptTcpClient())
            {
                BinaryFormatter Formatter = new BinaryFormatter();
                for (int i = 0; i < 2; i++)
                    Assert.Equal(FrameSize, ((Image)Formatter.Deserialize(Connection.GetStream())).Size);
            }
            Console.Stop();

            Stopwatch Waited = Stopwatch.StartNew();
            while (!Disconnected && Waited.ElapsedMilliseconds < 20000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(Disconnected);
            Assert.False(Cam.isConnected);
        }
    }

    [Fact]
    public void ConnectWhereNothingListensStaysDisconnected()
    {
        TcpListener Closed = new TcpListener(IPAddress.Loopback, 0);
        Closed.Start();
        int Port = ((IPEndPoint)Closed.LocalEndpoint).Port;
        Closed.Stop();

        Client Cam = new Client(new PictureBox());
        bool Connected = false;
        Cam.Connected += delegate { Connected = true; };
        Cam.Connect("127.0.0.1", Port);
        Assert.False(Connected);
        Assert.False(Cam.isConnected);
    }
}
