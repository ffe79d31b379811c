/*
 * The show database jobs through ConDb, joined to the console engine as the program joins it (here
 * the stand-in that stubs/ConsoleEngine.targets builds). Every test starts from a new show, made the
 * way ClearShow makes it once the user has confirmed (its MessageBox can't run here).
 */
using System;
using System.IO;
using MHxD;
using VCommon.HAL;
using Xunit;

namespace VirtualSix.Tests
{
    /// <summary>
    /// xUnit builds a new ConDbTests for each test and runs the tests of one class one after
    /// another. The constructor's eNewShow therefore runs before every test. db is the one shared
    /// ConDb.Instance, so each test relies on that call, not on a new object, to start from an
    /// empty show.
    /// </summary>
    public class ConDbTests
    {
        private readonly ConDb db = ConDb.Instance;

        public ConDbTests()
        {
            ConDb.NativeMethods.eNewShow();
        }

        /// <summary>
        /// Creates a cuelist and returns the id the database writes into the ref argument. The
        /// assert makes any error code fail the test here, rather than later in a call that would
        /// use id 0.
        /// </summary>
        private UInt32 CreateCuelist(string name)
        {
            UInt32 id = 0;
            Assert.Equal(DBErrcode.DB_ERR_SUCCESS, db.CreateCuelist(name, ref id));
            return id;
        }

        /// <summary>Makes the cuelist active and stores a cue (with its snapshot) at its end.</summary>
        private UInt32 StoreCue(UInt32 cuelist, string name, out UInt32 snapshot)
        {
            UInt32 cue = 0;
            snapshot = 0;
            // CreateCueInActiveCuelist takes no cuelist argument, so the cuelist has to be made
            // active first. Setting ActiveCuelist to an unknown id throws, as
            // ActivatingAnUnknownCuelistThrowsInvalidCuelistId shows.
            db.ActiveCuelist = cuelist;
            Assert.Equal(DBErrcode.DB_ERR_SUCCESS, db.CreateCueInActiveCuelist(name, ref cue, ref snapshot));
            return cue;
        }

        /// <summary>
        /// Same pattern as CreateCuelist: a failed lookup fails the test here instead of returning
        /// null.
        /// </summary>
        private string CueName(UInt32 cuelist, UInt32 cue)
        {
            string name = null;
            Assert.Equal(DBErrcode.DB_ERR_SUCCESS, db.GetCueName(cuelist, cue, ref name));
            return name;
        }

        /// <summary>
        /// Gives how many cues refer to the snapshot. ExportThenImportGivesBackTheSameShow expects
        /// 1 after one stored cue.
        /// </summary>
        private UInt16 RefCount(UInt32 snapshot)
        {
            UInt16 count = 0;
            Assert.Equal(DBErrcode.DB_ERR_SUCCESS, db.GetSnapshotRefCount(snapshot, ref count));
            return count;
        }

        #region Show

        [Fact]
        public void NewShowLeavesNothingOfTheOldShow()
        {
            db.ShowName = "Gala";
            db.SetShowVersion(2, 0, 3);
            UInt32 snapshot;
            StoreCue(CreateCuelist("Main"), "Opening", out snapshot);

            // This second eNewShow, after the constructor's, is the call under test. It has to
            // drop the name, the version, the cuelist and the snapshot just stored.
            ConDb.NativeMethods.eNewShow();

            // The name falls back to a fixed placeholder, while the file path and file name become
            // empty strings rather than null.
            Assert.Equal("(default show)", db.ShowName);
            Assert.Equal("", db.ShowFilePath);
            Assert.Equal("", db.ShowFileName);
            Assert.Equal(0, db.CuelistCount);
            Assert.Equal(0, db.SnapshotCount);
            UInt16 major, minor, build;
            db.GetShowVersion(out major, out minor, out build);
            // The three parts are unsigned 16-bit, so their sum is 0 only if each part is 0; one
            // assert covers all three.
            Assert.Equal(0, major + minor + build);
            Assert.Equal(eConsoleTypes.NONE, db.ShowDeskType);
        }

        [Fact]
        public void ExportThenImportGivesBackTheSameShow()
        {
            // A new, randomly named temp folder means the exported file can't collide with another
            // run, and the finally block can remove the folder whole.
            DirectoryInfo folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            try
            {
                db.ShowFolderInfo = folder;
                db.ShowName = "Gala";
                // The notes hold a newline, a tab and a backslash, so the round trip checks that
                // these characters come back unchanged.
                db.ShowNotes = "Two lines\n\tof notes \\ more";
                db.SetShowVersion(2, 0, 3);
                db.ShowDeskType = eConsoleTypes.MHXD_TYPE_2;
                UInt32 cuelist = CreateCuelist("Main");
                db.SetCuelistNotes(cuelist, "Act one");
                db.SetCuelistRecallFilter(cuelist, RecallScope.CH_EQ | RecallScope.BUS_ON);
                UInt32 snapshot;
                UInt32 cue = StoreCue(cuelist, "Opening", out snapshot);
                db.SetCueNotes(cuelist, cue, "Lights up");
                db.SetCueMidiConfig(cuelist, cue, true, 12, false, 3);
                db.SetCueHiQnetConfig(cuelist, cue, true, 7);
                db.SetSnapshotNotes(snapshot, "Band on stage");
                // Recalling the cue makes it the active cue, and the import must restore that;
                // GetActiveCue checks it below.
                db.RecallCue(cuelist, cue);

                Assert.Equal(DBErrcode.DB_ERR_SUCCESS, db.ExportShow());
                // A successful export clears NodeDirty; ExportThatFailsLeavesTheShowUnsaved
                // expects the flag to stay set when the export fails.
                Assert.False(ConDb.NodeDirty);
                // Renaming the show and deleting the cuelist after the export makes the import
                // observable. The asserts below pass only if the file's contents replace these
                // changes.
                db.ShowName = "Matinee";
                db.DeleteCuelist(cuelist);
                // What Open Show runs: ImportShow() is Import(""), the show's own file; the method
                // can't be compiled here, as it names MessageBox.
                Assert.Equal(DBErrcode.DB_ERR_SUCCESS, ConDb.NativeMethods.Import(""));

                Assert.Equal("Gala", db.ShowName);
                Assert.Equal("Two lines\n\tof notes \\ more", db.ShowNotes);
                // ShowFilePath is the folder with a trailing separator, and ShowFileName matches
                // the name the show had at export. For example, a folder /tmp/abc gives /tmp/abc/
                // and Gala.
                Assert.Equal(folder.FullName + Path.DirectorySeparatorChar, db.ShowFilePath);
                Assert.Equal("Gala", db.ShowFileName);
                UInt16 major, minor, build;
                db.GetShowVersion(out major, out minor, out build);
                Assert.Equal((2, 0, 3), (major, minor, build));
                Assert.Equal(eConsoleTypes.MHXD_TYPE_2, db.ShowDeskType);
                // After import the cuelist keeps the id it had before it was deleted, and it is
                // active again.
                Assert.Equal(cuelist, db.ActiveCuelist);
                string text = null;
                db.GetCuelistNotes(cuelist, ref text);
                Assert.Equal("Act one", text);
                RecallScope filter = RecallScope.NONE;
                db.GetCuelistRecallFilter(cuelist, ref filter);
                Assert.Equal(RecallScope.CH_EQ | RecallScope.BUS_ON, filter);
                UInt32 active;
                db.GetActiveCue(cuelist, out active);
                Assert.Equal(cue, active);
                Assert.Equal("Opening", CueName(cuelist, cue));
                db.GetCueNotes(cuelist, cue, ref text);
                Assert.Equal("Lights up", text);
                // Each local starts at a value other than the one expected: omniOn is true, the
                // others are false or 0. A getter that writes nothing therefore fails its assert.
                bool progChange = false, omniOn = true, venueRecall = false;
                int progNumber = 0, channel = 0, venueNumber = 0;
                db.GetCueMidiConfig(cuelist, cue, ref progChange, ref progNumber, ref omniOn, ref channel);
                Assert.Equal((true, 12, false, 3), (progChange, progNumber, omniOn, channel));
                db.GetCueHiQnetConfig(cuelist, cue, ref venueRecall, ref venueNumber);
                Assert.Equal((true, 7), (venueRecall, venueNumber));
                db.GetSnapshotNotes(snapshot, ref text);
                Assert.Equal("Band on stage", text);
                // One cue refers to the snapshot, so the imported count must be exactly 1.
                Assert.Equal(1, RefCount(snapshot));
            }
            finally
            {
                // Delete(true) removes the folder together with the exported file inside it.
                folder.Delete(true);
            }
        }

        [Fact]
        public void ExportThatFailsLeavesTheShowUnsaved()
        {
            // The DirectoryInfo names a folder that is never created, so the export has nowhere to
            // write.
            db.ShowFolderInfo = new DirectoryInfo(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            db.ShowName = "Gala";

            Assert.NotEqual(DBErrcode.DB_ERR_SUCCESS, db.ExportShow());
            // The failed export leaves NodeDirty set, so the show still counts as unsaved.
            Assert.True(ConDb.NodeDirty);
        }

        #endregion

        #region Cuelists

        [Fact]
        public void DeletedCuelistIsGoneAndItsNameIsLeftAlone()
        {
            UInt32 main = CreateCuelist("Main");
            // The second cuelist makes the count after deletion 1 rather than 0, which shows that
            // only the named cuelist was removed.
            CreateCuelist("Encore");

            Assert.Equal(DBErrcode.DB_ERR_SUCCESS, db.DeleteCuelist(main));

            Assert.Equal(1, db.CuelistCount);
            // The name starts as a sentinel; when the result is DB_INVALID_CUELIST_ID the ref
            // argument must be left untouched.
            string name = "unchanged";
            Assert.Equal(DBErrcode.DB_INVALID_CUELIST_ID, db.GetCuelistName(main, ref name));
            Assert.Equal("unchanged", name);
        }

        #endregion

        #region Cues

        [Fact]
        public void RecalledCueBecomesTheActiveCue()
        {
            UInt32 main = CreateCuelist("Main");
            UInt32 snapshot;
            UInt32 first = StoreCue(main, "First", out snapshot);
            // The second cue gives RecallCue a choice, so the assert shows that it picked the cue
            // it was named.
            StoreCue(main, "Second", out snapshot);

            Assert.Equal(DBErrcode.DB_ERR_SUCCESS, db.RecallCue(main, first));

            UInt32 active;
            db.GetActiveCue(main, out active);
            Assert.Equal(first, active);
        }

        #endregion

        #region Snapshots

        [Fact]
        public void StoredCueMakesASnapshotThatCanBeRenamedAndDeleted()
        {
            UInt32 main = CreateCuelist("Main");
            UInt32 snapshot;
            UInt32 opening = StoreCue(main, "Opening", out snapshot);

            Assert.Equal(1, db.SnapshotCount);
            UInt32 first = 0;
            // With one snapshot stored, the first snapshot GetFirstSnapshot gives must be the one
            // StoreCue returned.
            db.GetFirstSnapshot(ref first);
            Assert.Equal(snapshot, first);
            Assert.Equal(DBErrcode.DB_ERR_SUCCESS, db.SetSnapshotName(snapshot, "Band"));
            string name = null;
            db.GetSnapshotName(snapshot, ref name);
            Assert.Equal("Band", name);

            // The cue that refers to the snapshot is deleted first, so the snapshot has no
            // references when DeleteSnapshot runs.
            db.DeleteCue(main, opening);
            Assert.Equal(DBErrcode.DB_ERR_SUCCESS, db.DeleteSnapshot(snapshot));
            Assert.Equal(0, db.SnapshotCount);
        }

        #endregion

        #region ConDb's exceptions

        [Fact]
        public void SelectionsNotYetSetThrowNotSet()
        {
            // Right after eNewShow no cuelist or snapshot has been chosen. These getters therefore
            // throw ConDbNotSetException rather than returning a default id.
            Assert.Throws<ConDbNotSetException>(() => db.ActiveCuelist);
            Assert.Throws<ConDbNotSetException>(() => db.SelectedCuelist);
            Assert.Throws<ConDbNotSetException>(() => db.SelectedSnapshot);
        }

        [Fact]
        public void ActivatingAnUnknownCuelistThrowsInvalidCuelistId()
        {
            // No cuelist has the id 999 in the new, empty show.
            Assert.Throws<ConDbInvalidCuelistIdException>(() => db.ActiveCuelist = 999);
        }

        [Fact]
        public void AfterDisposeTheDatabaseIsGoneAndEveryGetterThrows()
        {
            db.Dispose();

            // Assert.Throws matches the exact type, so after Dispose the getters and the setter
            // throw ConDbException itself, not ConDbNotSetException. Its m_err is
            // DB_NO_ACTIVE_SHOW.
            Assert.Equal(DBErrcode.DB_NO_ACTIVE_SHOW, Assert.Throws<ConDbException>(() => db.ActiveCuelist).m_err);
            Assert.Equal(DBErrcode.DB_NO_ACTIVE_SHOW, Assert.Throws<ConDbException>(() => db.ActiveCuelist = 1).m_err);
            Assert.Equal(DBErrcode.DB_NO_ACTIVE_SHOW, Assert.Throws<ConDbException>(() => db.SelectedCuelist).m_err);
            Assert.Equal(DBErrcode.DB_NO_ACTIVE_SHOW, Assert.Throws<ConDbException>(() => db.SelectedSnapshot).m_err);
        }

        #endregion
    }
}
