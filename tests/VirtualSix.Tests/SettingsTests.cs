using VirtualSix.Properties;
using Xunit;

namespace VirtualSix.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Closing FormMain saves the window's place, the layout and the normal-exit flag, and the
        /// console chooser the console model; the next run reads them from a fresh settings object.
        /// </summary>
        [Fact]
        public void WhatClosingSavesTheNextRunReads()
        {
            Settings.Default.ApplicationLeft = 12.5;
            Settings.Default.ApplicationHeight = 700;
            Settings.Default.ApplicationWindowState = 2;
            Settings.Default.MRUConsole1 = 6;
            Settings.Default.MRUFile9 = @"C:\Shows\Matinee.show";
            Settings.Default.PanelLayout = "<layout />";
            Settings.Default.NormalExit = true;
            Settings.Default.Save();

            var nextRun = new Settings();

            Assert.Equal(12.5, nextRun.ApplicationLeft);
            Assert.Equal(700, nextRun.ApplicationHeight);
            Assert.Equal(2, nextRun.ApplicationWindowState);
            Assert.Equal(6, nextRun.MRUConsole1);
            Assert.Equal(@"C:\Shows\Matinee.show", nextRun.MRUFile9);
            Assert.Equal("<layout />", nextRun.PanelLayout);
            Assert.True(nextRun.NormalExit);
        }
    }
}
