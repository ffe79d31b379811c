/*
 * Starts the program through the Visual Basic application framework in single-instance mode, so a
 * later launch is handed to the first process. OnStartup checks the runtime, then builds and runs
 * the WPF App, which it keeps in a field for OnStartupNextInstance. The ConDb exceptions carry a
 * DBErrcode.
 */
using System;
using System.Windows;
using Microsoft.VisualBasic.ApplicationServices;
using System.Runtime.Serialization;
using VCommon.HAL;

namespace VirtualSix
{
    [Serializable()]
    class ConDbException : Exception
    {
        public DBErrcode m_err;

        public ConDbException() : base() { }

        /// <summary>
        /// The base Exception gets its default message, so only m_err identifies the failure.
        /// </summary>
        public ConDbException(DBErrcode err) 
        {
            this.m_err = err;
        }

        protected ConDbException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable()]
    class ConDbNotSetException : ConDbException 
    {
        public ConDbNotSetException() : base() { }

        public ConDbNotSetException(DBErrcode err) 
        {
            this.m_err = err;
        }

        protected ConDbNotSetException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable()]
    class ConDbInvalidCuelistIdException : ConDbException 
    {
        public ConDbInvalidCuelistIdException() : base() { }

        public ConDbInvalidCuelistIdException(DBErrcode err) 
        {
            this.m_err = err;
        }

        protected ConDbInvalidCuelistIdException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable()] 
    public class SingleInstanceManager : WindowsFormsApplicationBase 
    {
        App app;

        public SingleInstanceManager()
        {
            // Set in the constructor so it applies once Run starts; later launches then raise
            // OnStartupNextInstance here.
            this.IsSingleInstance = true;
        }

        protected override bool OnStartup(Microsoft.VisualBasic.ApplicationServices.StartupEventArgs e)
        {
            if (!App.IsCLROk())
            {
                MessageBox.Show(EventLogger.AssemblyProduct + " requires the .Net Framework 3.5 SP1 or higher!\nPlease install the latest version from http://www.microsoft.com/NET/" +
                    "\n" + EventLogger.AssemblyProduct + " will now close.", 
                    EventLogger.AssemblyCompany + " " + EventLogger.AssemblyProduct, MessageBoxButton.OK, MessageBoxImage.Hand);
                // FastExit is set before shutting down with exit code 1, and returning false keeps
                // the framework from calling OnRun.
                VirtualSiInterface.FastExit = true;
                if (Application.Current != null)
                    Application.Current.Shutdown(1);
                else
                    Environment.ExitCode = 1;
                return false;
            }

            app = new App();
            Divelements.SandDock.DockSite.ActivateProduct("SANDDOCK_LICENSE_KEY_PLACEHOLDER");
            app.InitializeComponent();
            // Run blocks until the WPF App exits, and returning false then ends startup without a
            // Windows Forms main loop.
            app.Run();
            return false;
        }

        // Respond to a second instance being fired up.
        protected override void OnStartupNextInstance(StartupNextInstanceEventArgs eventArgs)
        {
            base.OnStartupNextInstance(eventArgs);
            // Brings the already running App forward for the new launch.
            app.Activate();
        }
    }
}
