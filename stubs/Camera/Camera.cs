// Stand-in for the webcam device, which Client drives through Windows' capture API: this
// machine has neither. It keeps what the client sets, and each frame is a picture of its own
// number, so that the stream can run without a device.
using System.Drawing;
using System.Windows.Forms;

namespace CCam
{
    public class Camera
    {
        private int FrameNumber;

        public bool Running { get; private set; }
        public int CamFrameRate { get; private set; } = 10;
        public int OutputWidth { get; set; } = 320;
        public int OutputHeight { get; set; } = 240;

        public void Start(int WindowHandle)
        {
            this.Running = true;
        }

        public void Close()
        {
            this.Running = false;
        }

        public void SetFrameRate(int Rate)
        {
            this.CamFrameRate = Rate;
        }

        // Each frame is drawn at the size asked for, so a running camera keeps running.
        public void Reset()
        {
        }

        public void Settings()
        {
            MessageBox.Show(this.OutputWidth + " x " + this.OutputHeight + ", " + this.CamFrameRate + " fps", "Camera");
        }

        public Bitmap CopyFrame(PictureBox Target, RectangleF Area)
        {
            Bitmap Frame = new Bitmap((int)Area.Width, (int)Area.Height);
            using (Graphics Canvas = Graphics.FromImage(Frame))
            {
                Canvas.Clear(Color.Black);
                Canvas.DrawString((++this.FrameNumber).ToString(), SystemFonts.DefaultFont, Brushes.White, 10, 10);
            }
            return Frame;
        }
    }
}
