/*
 * Streams camera frames to a TCP server. Connect opens the socket, raises Connected directly, then
 * starts a background thread running Main. While the camera is running, Main copies a frame at
 * CameraOutputSize, re-encodes it as JPEG and sends it with BinaryFormatter. The loop ends when
 * the socket drops, Disconnect clears the flag, or a send fails, and Disconnect is then posted to
 * the SynchronizationContext captured in the constructor. Posted work runs on that captured
 * context's thread, so a null context would make those posts throw.
 */
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace CCam
{
    public partial class Client
    {
        private TcpClient clientSocket;
        private NetworkStream netStream;

        /// <summary>
        /// Captured once in the constructor; Disconnect and every EventRaise call are posted
        /// through it.
        /// </summary>
        private SynchronizationContext Context;

        /// <summary>
        /// Main sets this true when its loop starts, and Disconnect sets it false. The loop checks
        /// it on every pass, so sending stops after the current frame.
        /// </summary>
        private bool ConnectedHost;

        private Camera Cam;
        private PictureBox PicBox;

        public delegate void ConnectedEventHandler();
        private ConnectedEventHandler ConnectedEvent;
        public event ConnectedEventHandler Connected
        {
            add { this.ConnectedEvent += value; }
            remove { this.ConnectedEvent -= value; }
        }

        public delegate void DisconnectedEventHandler();
        private DisconnectedEventHandler DisconnectedEvent;
        public event DisconnectedEventHandler Disconnected
        {
            add { this.DisconnectedEvent += value; }
            remove { this.DisconnectedEvent -= value; }
        }

        public delegate void errEncounterEventHandler(System.Exception ex);
        private errEncounterEventHandler errEncounterEvent;
        public event errEncounterEventHandler errEncounter
        {
            add { this.errEncounterEvent += value; }
            remove { this.errEncounterEvent -= value; }
        }

        /// <summary>
        /// Target is handed to the camera, both for its window handle in StartCamera and for every
        /// frame copy.
        /// </summary>
        public Client(PictureBox Target)
        {
            this.ConnectedHost = false;
            this.clientSocket = new TcpClient();

            this.Context = SynchronizationContext.Current;

            this.PicBox = Target;


            this.Cam = new Camera();
        }

        public void StartCamera()
        {
            this.Cam.Start(this.PicBox.Handle.ToInt32());
        }

        public void StopCamera()
        {
            this.Cam.Close();
        }

        public bool isCameraOn
        {
            get { return this.Cam.Running; }
        }

        public int CameraFPS
        {
            get { return this.Cam.CamFrameRate; }
            set { this.Cam.SetFrameRate(value); }
        }

        public System.Drawing.Size CameraOutputSize
        {
            get { return new System.Drawing.Size(this.Cam.OutputWidth, this.Cam.OutputHeight); }
            set
            {
                this.Cam.OutputWidth = value.Width;
                this.Cam.OutputHeight = value.Height;
                // Reset runs only after both dimensions are assigned, so the camera applies the
                // new size in one step.
                this.Cam.Reset();
            }
        }

        public void CameraSettings()
        {
            this.Cam.Settings();
        }


        public bool isConnected
        {
            get { return this.ConnectedHost; }
        }

        public int SendBufferSize
        {
            get { return this.clientSocket.SendBufferSize; }
            set { this.clientSocket.SendBufferSize = value; }
        }
        public int ReceiveBufferSize
        {
            get { return this.clientSocket.ReceiveBufferSize; }
            set { this.clientSocket.ReceiveBufferSize = value; }
        }
        public bool NoDelay
        {
            get { return this.clientSocket.NoDelay; }
            set { this.clientSocket.NoDelay = value; }
        }

        /// <summary>
        /// A failed connect is reported only through errEncounter, so no exception reaches the
        /// caller. On success, Connected fires synchronously on the caller's thread rather than
        /// through EventRaise.
        /// </summary>
        public void Connect(string IP, int Port)
        {
            try
            {
                this.clientSocket.Connect(IP, Port);
            }
            catch (System.Exception ex)
            {
                if (this.errEncounterEvent != null)
                    this.errEncounterEvent(ex);
            }
            if (this.clientSocket.Connected == true)
            {
                if (this.ConnectedEvent != null)
                    this.ConnectedEvent();

                Thread MainThread = new Thread(this.Main);
                MainThread.Start();

            }

        }

        public void Disconnect()
        {
            // Cleared before the socket closes so that Main's loop condition fails on its next
            // check.
            this.ConnectedHost = false;
            this.clientSocket.Close();
            // Posted rather than invoked, so Disconnected handlers run later on the context
            // thread.
            this.EventRaise(ClientEvents.Events.Disconnected, null);
        }

        private void Main()
        {
            this.ConnectedHost = true;
            this.netStream = this.clientSocket.GetStream();

            while (this.clientSocket.Connected == true && this.ConnectedHost == true)
            {
                if (this.Cam.Running)
                {
                    try
                    {
                        // The size is read from CameraOutputSize on each pass, so a size change
                        // applies to the next frame.
                        System.Drawing.Bitmap returnedFrame = this.Cam.CopyFrame(this.PicBox, new System.Drawing.RectangleF(0, 0, this.CameraOutputSize.Width, this.CameraOutputSize.Height));

                        System.IO.MemoryStream imgStream = new System.IO.MemoryStream();
                        returnedFrame.Save(imgStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                        // The stream must be rewound so that FromStream reads the JPEG from its
                        // first byte.
                        imgStream.Position = 0;

                        System.Drawing.Image image = System.Drawing.Image.FromStream(imgStream);
                        bool imageSent = this.SendImage(image);
                        image.Dispose();
                        imgStream.Dispose();
                        returnedFrame.Dispose();
                        if (imageSent == false)
                            break;
                        // Paces sending by the frame rate. At 25 FPS this sleeps 1000/25 = 40 ms,
                        // and at 30 FPS 33.33 rounds to 33 ms. A rate of 0 gives infinity, the
                        // checked cast throws, and the catch ends the loop.
                        System.Threading.Thread.Sleep(checked((int)System.Math.Round(1000d / this.CameraFPS)));
                    }
                    catch (System.Exception)
                    {
                        break;
                    }

                }
            }
            // Posting Disconnect lets the socket close and the Disconnected handlers run on the
            // context thread after the loop exits.
            Context.Post(delegate { 
                this.Disconnect();
            }, null);
        }

        /// <summary>
        /// Each call writes one serialized object to the stream, so a reader must deserialize them
        /// in order. Any exception returns false, which makes Main stop sending.
        /// </summary>
        public bool SendImage(System.Drawing.Image img)
        {
            try
            {
                var Formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                Formatter.Serialize(this.netStream, img);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The event type and argument are packed into ClientEvents.EventArgs so the posted
        /// callback can dispatch on the type.
        /// </summary>
        private void EventRaise(ClientEvents.Events e, object Arg)
        {
            this.Context.Post(delegate(object eArg)
            {
                this.EventHandler(eArg as ClientEvents.EventArgs);
            }, new ClientEvents.EventArgs(e, Arg));
        }

        /// <summary>
        /// Event types without a matching case are silently ignored.
        /// </summary>
        private void EventHandler(ClientEvents.EventArgs e)
        {
            switch (e.EventType)
            {
                case ClientEvents.Events.Connected:
                    if (this.ConnectedEvent != null)
                        this.ConnectedEvent();
                    break;

                case ClientEvents.Events.Disconnected:
                    if (this.DisconnectedEvent != null)
                        this.DisconnectedEvent();
                    break;
            }
        }

        /// <summary>
        /// Copies a frame on the caller's thread, independently of the send loop, and the caller
        /// owns the returned image.
        /// </summary>
        public System.Drawing.Image GetImage()
        {
            return this.Cam.CopyFrame(this.PicBox, new System.Drawing.RectangleF(0, 0, this.CameraOutputSize.Width, this.CameraOutputSize.Height));
        }
    }
}
