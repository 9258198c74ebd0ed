using System;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;

namespace Brivelin.PrilaZo.Drawing.AviFile
{
    /// <summary>
    /// Class provides a method of playing a video stream
    /// </summary>
    public class AviPlayer
    {

        #region Main Thread Methods

        /// <summary>
        /// Default Constructor
        /// </summary>
        public AviPlayer(VideoStream videoStream, PictureBox picDisplay,Control ctlFrameIndexFeedback)
        {
            // The constructor only stores its arguments; no thread runs until Start.
            _stopped = false;
            _videoStream = videoStream;
            _picDisplay = picDisplay;
            _ctlFrameIndexFeedback = ctlFrameIndexFeedback;
            
        }

        /// <summary>
        /// Gets the status of the play thread.
        /// </summary>
        public bool IsRunning
        {
            // True while playback runs: Start sets _stopped to true, and Stop or the end of the
            // stream clears it.
            get { return _stopped; }
        }

        public event EventHandler Stopped;

        /// <summary>
        /// Main method to begin loading the video stream into the image display control
        /// </summary>
        public void Start()
        {
            // Set before the thread starts so the loop condition passes on its first check.
            _stopped = true;
            // Delay per frame in milliseconds, with any fraction dropped. For example, 25 fps
            // gives 40 ms and 30 fps gives 33 ms.
            _PauseThreadMilliseconds = (int)(1000 / _videoStream.FrameRate);
            Thread previous = _playThread;
            Thread thrProcess = new Thread(new ThreadStart(delegate()
            {
                if (previous != null)
                    previous.Join();
                ProcessStream();
            }));
            _playThread = thrProcess;
            thrProcess.Start();
        }

        /// <summary>
        /// Method stops the video stream from running.
        /// </summary>
        public void Stop()
        {
            // Playback ends only at the next loop check, after the current frame's sleep.
            // GetFrameClose and Stopped still follow.
            _stopped = false;
        }

        #endregion

        #region Designated Thread Methods

        /// <summary>
        /// Main method to load the video steam into the display control.  
        /// </summary>
        /// <remarks>
        /// Method executes all work in a thread
        /// </remarks>
        private void ProcessStream()
        {
            _videoStream.GetFrameOpen();

            try
            {
                _currentFrame = 0;

                while (_currentFrame < _videoStream.FrameCount && _stopped && _playThread == Thread.CurrentThread)
                {
                    _targetImage = _videoStream.GetBitmap(_currentFrame);
                    // Invoke runs DisplayImage on the UI thread and blocks until it finishes, so
                    // _targetImage is not replaced before it is shown.
                    _picDisplay.Invoke(new NoParameterMethodInvoker(DisplayImage));

                    _picDisplay.Invoke(new NoParameterMethodInvoker(_picDisplay.Refresh));
                    if (_ctlFrameIndexFeedback != null)
                        _ctlFrameIndexFeedback.Invoke(new NoParameterMethodInvoker(UpdateFrameNumber));
                    Thread.Sleep(_PauseThreadMilliseconds);
                    _currentFrame++;
                }
            }
            finally
            {
                _videoStream.GetFrameClose();

                // Cleared here as well so IsRunning reads false after the last frame.
                if (_playThread == Thread.CurrentThread)
                    _stopped = false;
                // Raised on the playback thread, so handlers must Invoke before touching controls.
                if (Stopped != null)
                    Stopped(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Stores current frame into display image control
        /// </summary>
        private void DisplayImage()
        {
            _picDisplay.Image = _targetImage;
        }

        /// <summary>
        /// Updates the label with current frame number
        /// </summary>
        private void UpdateFrameNumber()
        {
            _ctlFrameIndexFeedback.Text = _currentFrame.ToString();
        }
        #endregion

        #region Class Delegates
        /// <summary>
        /// Delegate allows code invocation without passing paramaters
        /// </summary>
        private delegate void NoParameterMethodInvoker();
        #endregion

        #region Class Data Declarations
        /// <summary>
        /// Control flag to toggle image play
        /// </summary>
        private bool _stopped;

        /// <summary>
        /// Most recently started playback thread
        /// </summary>
        private volatile Thread _playThread;

        /// <summary>
        /// Time in miliseconds to pause the player thread to 
        /// match the global frame rate
        /// </summary>
        private int _PauseThreadMilliseconds;

        /// <summary>
        /// Target image that is used to display in the image control
        /// </summary>
        private Bitmap _targetImage;

        /// <summary>
        /// Current frame used in the read loop
        /// </summary>
        private int _currentFrame;

        /// <summary>
        /// Video stream class instance
        /// </summary>
        private readonly VideoStream _videoStream;

        /// <summary>
        /// Image display control
        /// </summary>
        private readonly PictureBox _picDisplay;

        /// <summary>
        /// Frame number feedback control
        /// </summary>
        private readonly Control _ctlFrameIndexFeedback;

        #endregion
    }
}
