/*
 * Builds the recent-files list from nine settings slots read in slot order, so slot 1 comes first.
 * Null or empty slots are skipped without leaving gaps, so the list can hold fewer than nine
 * entries.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using VirtualSix.Properties;
using VCommon;
namespace VirtualSix
{
    public class MostRecentFiles : ObservableCollection<MostRecentFile>
    {
        public MostRecentFiles()
        {
            AddMRUFileFromSettings(Settings.Default.MRUFile1);
            AddMRUFileFromSettings(Settings.Default.MRUFile2);
            AddMRUFileFromSettings(Settings.Default.MRUFile3);
            AddMRUFileFromSettings(Settings.Default.MRUFile4);
            AddMRUFileFromSettings(Settings.Default.MRUFile5);
            AddMRUFileFromSettings(Settings.Default.MRUFile6);
            AddMRUFileFromSettings(Settings.Default.MRUFile7);
            AddMRUFileFromSettings(Settings.Default.MRUFile8);
            AddMRUFileFromSettings(Settings.Default.MRUFile9);
        }
        /// <summary>
        /// Each non-empty path is wrapped with the flag true.
        /// </summary>
        void AddMRUFileFromSettings(string mruFile)
        {
            if (!String.IsNullOrEmpty(mruFile))
            {
                Add(new MostRecentFile(mruFile, true));
            }
        }
    }
}
