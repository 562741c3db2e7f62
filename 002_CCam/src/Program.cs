using System;
using System.Windows.Forms;

namespace CCam
{
    static class Program
    {
        // args: the host and port of the console that receives the stream.
        [STAThread]
        static void Main(string[] args)
        {
            Form Window = new Form();
            PictureBox Picture = new PictureBox();
            Picture.Dock = DockStyle.Fill;
            Window.Controls.Add(Picture);

            Client Cam = new Client(Picture);
            Cam.Disconnected += Window.Close;
            Window.Shown += delegate
            {
                Cam.StartCamera();
                Cam.Connect(args[0], int.Parse(args[1]));
            };
            // The sending thread keeps the process alive until the client disconnects.
            Window.FormClosed += delegate
            {
                if (Cam.isConnected)
                    Cam.Disconnect();
            };
            Application.Run(Window);
        }
    }
}
