/*
 * Carries one window identifier as event data; handlers may also replace it through the public
 * setter.
 */
using System;






namespace VirtualSix

{
    public class LCDWindowRequestedMessageEventArgs : EventArgs

    {

        public LCDWindowRequestedMessageEventArgs(nsWindows.eWindowID winID)

        {

            WinID = winID;

        }



        public nsWindows.eWindowID WinID { get; set; }

    }

}
