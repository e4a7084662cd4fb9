using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using NLog;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// Monitors the application's user input and is capable invoking time-outs
    /// when there is no user activity in the application.
    /// </summary>
    public class ApplicationActivityMonitor
    {
        #region Fields
        private readonly Logger logger = LogManager.GetLogger(typeof(ApplicationActivityMonitor).ToString());
        /// <summary>
        /// Background priority so the tick yields to input and rendering work.
        /// </summary>
        private readonly DispatcherTimer activityTimer = new DispatcherTimer(DispatcherPriority.Background);
        private IntPtr mainWindowHandle;
        private DateTime lastActivityTime;
        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Needs Application.Current.MainWindow to exist. Raw input needs a window handle, so
        /// hooking waits for SourceInitialized when the window has no handle yet.
        /// </summary>
        public ApplicationActivityMonitor()
        {
            if (new WindowInteropHelper(Application.Current.MainWindow).Handle != IntPtr.Zero)
            {
                HookUpWndProc();
            }
            else
            {
                Application.Current.MainWindow.SourceInitialized += MainWindow_SourceInitialized;
            }

            activityTimer.Tick += OnActivityTimer;
            Application.Current.MainWindow.Closed += MainWindow_Closed;
        }

        private void MainWindow_Closed(object sender, EventArgs e)
        {
            activityTimer.Tick -= OnActivityTimer;
            Application.Current.MainWindow.Closed -= MainWindow_Closed;
        }

        private void MainWindow_SourceInitialized(object sender, EventArgs e)
        {
            Application.Current.MainWindow.SourceInitialized -= MainWindow_SourceInitialized;
            HookUpWndProc();
        }
        #endregion

        #region Public Events
        /// <summary>
        /// Occurs when the monitor has seen no user activity for the amount of time
        /// specified when starting the monitor.
        /// </summary>
        /// <remarks>
        /// The event data is <see cref="System.TimeSpan" />, which represents the amount
        /// of time between user activity and the current time.
        /// </remarks>
        public event EventHandler<DataEventArgs<TimeSpan>> ApplicationInactive;
        #endregion

        #region Public Methods and Operators
        /// <summary>
        /// Starts monitoring user activity.
        /// </summary>
        /// <param name="activityCheckInterval">The interval between checks for inactivity.</param>
        public void Start(TimeSpan activityCheckInterval)
        {
            activityTimer.Interval = activityCheckInterval;
            activityTimer.Start();
            // The idle time counts from Start, not from any earlier input.
            lastActivityTime = DateTime.Now;
        }

        /// <summary>
        /// Stops the monitoring.
        /// </summary>
        public void Stop()
        {
            activityTimer.Stop();
            UnregisterRawInput();
        }
        #endregion

        #region Methods
        private void OnActivityTimer(object sender, EventArgs e)
        {
            // Raised on every tick with the idle time so far; subscribers choose their own
            // threshold. Example: a one-minute interval with no input reports about 1, 2, then 3
            // minutes. Raw input is then registered again to catch the next activity.
            ApplicationInactive.Raise(this, DataEventArgs.Create(DateTime.Now.Subtract(lastActivityTime)));
            RegisterRawInput();
        }

        private void HookUpWndProc()
        {
            mainWindowHandle = new WindowInteropHelper(Application.Current.MainWindow).Handle;
            var source = (HwndSource)PresentationSource.FromVisual(Application.Current.MainWindow);
            source?.AddHook(WndProc);
            RegisterRawInput();
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam, ref bool handled)
        {
            // Message is WM_INPUT.
            if (msg == NativeMethods.WmInput)
            {
                // Handle this message to handle RawInput.
                lastActivityTime = DateTime.Now;
                // The first WM_INPUT records the time and unregisters, so at most one input
                // message per interval reaches this hook; the next tick registers again.
                UnregisterRawInput();
                // Marked handled so later hooks do not process the message.
                handled = true;
            }

            return IntPtr.Zero;
        }

        private void RegisterRawInput()
        {
            NativeMethods.RawInputDevice[] devices = new NativeMethods.RawInputDevice[2];

            // Raw Mouse 
            devices[0].usagePage = 0x0001;
            devices[0].usage = 0x0002;
            // INPUTSINK delivers input even when the main window is not in the foreground.
            devices[0].flags = NativeMethods.RawInputDeviceFlags.RIDEV_INPUTSINK;
            devices[0].hwndTarget = mainWindowHandle;

            // Raw Keyboard 
            devices[1].usagePage = 0x0001;
            devices[1].usage = 0x0006;
            devices[1].flags = NativeMethods.RawInputDeviceFlags.RIDEV_INPUTSINK;
            devices[1].hwndTarget = mainWindowHandle;

            // Register the raw input devices 
            if (!NativeMethods.RegisterRawInputDevices(devices, 2, Marshal.SizeOf(devices[0])))
            {
                logger.Warn("RegisterRawInputDevices failed");
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "To keep register and unregister methods close to each  other.")]
        private void UnregisterRawInput()
        {
            NativeMethods.RawInputDevice[] devices = new NativeMethods.RawInputDevice[2];

            // Raw Mouse
            devices[0].usagePage = 0x0001;
            devices[0].usage = 0x0002;
            devices[0].flags = NativeMethods.RawInputDeviceFlags.RIDEV_REMOVE;
            // With RIDEV_REMOVE the target window must be zero.
            devices[0].hwndTarget = IntPtr.Zero;

            // Raw Keyboard
            devices[1].usagePage = 0x0001;
            devices[1].usage = 0x0006;
            devices[1].flags = NativeMethods.RawInputDeviceFlags.RIDEV_REMOVE;
            devices[1].hwndTarget = IntPtr.Zero;

            // Remove the raw input devices
            if (!NativeMethods.RegisterRawInputDevices(devices, 2, Marshal.SizeOf(devices[0])))
            {
                logger.Warn("UnregisterRawInputDevices failed");
            }
        }
        #endregion
    }
}
