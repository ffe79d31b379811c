/*
 * Wraps a native show database, reached through P/Invoke into WinHCA.dll, behind one shared
 * instance that the program uses to read and edit a show's cue lists, cues and snapshots. Callers
 * walk a collection by getting its count or first ID and then calling the matching next-ID method
 * with the same variable, and they read or change items by ID. Most wrappers hand back the native
 * DBErrcode unchanged, while the active and selected getters turn failure codes into exceptions.
 * Methods that edit the show raise the static NodeDirty flag, and loading a default show, a
 * successful export or an import clear it. The only show state held on the managed side is the
 * chosen folder, which is pushed to the native import/export path when assigned, and the chosen
 * file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Runtime.InteropServices;
using MHxD;
using System.Xml.Serialization;
using VCommon.HAL;

namespace VirtualSix
{
  /// <summary>
  /// Only one instance can exist: the constructor is private and the static constructor fills
  /// Instance, so all callers share the same native database state and the same dirty flag.
  /// </summary>
  public sealed class ConDb : IDisposable
  {
    /// <summary>
    /// Every entry point lives in WinHCA.dll and returns a DBErrcode, with results coming back
    /// through ref or out arguments. Plain string arguments use the default ANSI marshaling of
    /// DllImport, and the *Ptr getters fill a StringBuilder that the caller allocates, marshaled as
    /// an LPStr buffer.
    /// </summary>
    internal static class NativeMethods
    {
      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetShowVersion(out UInt16 rnShowVersionMajor, out UInt16 rnShowVersionMinor, out UInt16 rnShowVersionBuild);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetShowDeskType(out eConsoleTypes reShowDeskType);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode eNewShow();

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode SetShowName(string sShowName);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode SetShowNotes(string sShowNotes);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode SetShowVersion(UInt16 nShowVersionMajor,UInt16 nShowVersionMinor,UInt16 nShowVersionBuild);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode SetShowDeskType(eConsoleTypes eShowDeskType);

      /// <summary>
      /// The count and ID getters take their output by ref, so the managed variable must be
      /// assigned before the call. The wrappers below either zero it themselves or pass the
      /// caller's variable straight through.
      /// </summary>
      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetCuelistCount(ref UInt16 rnCuelistCount);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetFirstCuelist(ref UInt32 rnCuelistId);

      /// <summary>
      /// The ID is passed by reference. The value from GetFirstCuelist or from the previous call
      /// goes in, and the native side may overwrite it.
      /// </summary>
      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetNextCuelist(ref UInt32 rnCuelistId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetSelectedCuelist(ref UInt32 rnCuelistId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetActiveCuelist(ref UInt32 rnCuelistId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetCuelistIndex(UInt32 nCuelistId, ref UInt16 rnIndex);

	    [DllImport("WinHCA.dll")]
	    internal static extern DBErrcode GetCuelistRecallFilter(UInt32 nCueListId, ref RecallScope recallFilter);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode SetSelectedCuelist(UInt32 nCuelistId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode SetActiveCuelist(UInt32 nCuelistId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode CreateCuelist(string sCuelistName, ref UInt32 rnCuelistId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode MoveCuelist(UInt32 nCuelistId, UInt16 nNewCuelistIndex);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode CopyCuelist(UInt32 nSourceCuelistId, UInt16 nNewCuelistIndex, string sNewCuelistName, ref UInt32 rnNewCuelistId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode DeleteCuelist(UInt32 nCuelistId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode SetCuelistName(UInt32 nCuelistId, string sCuelistName);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode SetCuelistNotes(UInt32 nCuelistId, string sCuelistNotes);

	    [DllImport("WinHCA.dll")]
	    internal static extern DBErrcode SetCuelistRecallFilter(UInt32 nCueListId, RecallScope recallFilter);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetCueCount(UInt32 nCuelistId, ref UInt16 rnCueCount);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetFirstCue(UInt32 nCuelistId, ref UInt32 rnCueId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetNextCue(UInt32 nCuelistId, ref UInt32 rnCueId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetSelectedCue(UInt32 nCuelistId, ref UInt32 rnCueId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetActiveCue(UInt32 nCuelistId, ref UInt32 rnCueId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetCueIndex(UInt32 nCuelistId, UInt32 nCueId, ref UInt16 rnIndex);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetMidiConfig(UInt32 nCueListId, UInt32 nCueId, ref bool rbProgChange, ref int rnProgNumber, ref bool rbOmniOn, ref int rnChannel);

	    [DllImport("WinHCA.dll")]
	    internal static extern DBErrcode GetHiQConfig(UInt32 nCueListId, UInt32 nCueId, ref bool bVenueRecall, ref int rnVenueNumber);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode CreateCue(UInt32 nCuelistId, UInt32 nSnapshotId, UInt16 nNewCueIndex, string sNewCueName, ref UInt32 nNewCueId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode MoveCue(UInt32 nCuelistId, UInt32 nCueId, UInt16 nNewCueIndex);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode SetSelectedCue(UInt32 nCuelistId, UInt32 nCueId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode SetActiveCue(UInt32 nCuelistId, UInt32 nCueId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode RecallCue(UInt32 nCuelistId, UInt32 nCueId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode RecallNextCue(UInt32 nCuelistId, ref UInt32 rnCueId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode CreateCueInActiveCuelist(string sCueName, ref UInt32 rnCueId, ref UInt32 nSnapshotId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode CopyCue(UInt32 nCuelistId, UInt32 nSourceCuelistId, UInt32 nNewCuelistIndex, string sNewCuelistName, ref UInt32 nDestCueIdOut);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode DeleteCue(UInt32 nCuelistId, UInt32 nCueId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode SetCueName(UInt32 nCuelistId, UInt32 nCueId, string sCueName);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode SetCueNotes(UInt32 nCuelistId, UInt32 nCueId, string sCueNotes);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode SetMidiConfig(UInt32 nCueListId, UInt32 nCueId, bool bProgChange, int nProgNumber, bool bOmniOn, int nChannel);

	    [DllImport("WinHCA.dll")]
	    internal static extern DBErrcode SetHiQConfig(UInt32 nCueListId, UInt32 nCueId, bool bVenueRecall, int nVenueNumber);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetSnapshotCount(ref UInt16 rnSnapshotCount);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetFirstSnapshot(ref UInt32 rnSnapshotId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetNextSnapshot(ref UInt32 rnSnapshotId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetSelectedSnapshot(ref UInt32 rnSnapshotId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetActiveSnapshot(ref UInt32 rnSnapshotId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetSnapshotIndex(UInt32 nSnapshotId, ref UInt16 rnIndex);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetSnapshotRefCount(UInt32 nSnapshotId, ref UInt16 rnRefCount);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode SetSelectedSnapshot(UInt32 nSnapshotId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode SetActiveSnapshot(UInt32 nSnapshotId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode CreateSnapshot(string sSnapshotName, ref UInt32 rnSnapshotId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode DeleteSnapshot(UInt32 nSnapshotId);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode SetSnapshotName(UInt32 nSnapshotId, string sSnapshotName);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode SetSnapshotNotes(UInt32 nSnapshotId, string sSnapshotNotes);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode Export(string sExportFilename);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode Import(string sImportFilename);


      //String functions
      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetShowNamePtr([MarshalAs(UnmanagedType.LPStr)]StringBuilder sbShowName);

      /// <summary>
      /// Every wrapper in this class allocates a StringBuilder with capacity 1024 before calling
      /// one of these buffer-filling getters.
      /// </summary>
      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetShowFilePathPtr([MarshalAs(UnmanagedType.LPStr)]StringBuilder sbShowFilePath);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetShowFileNamePtr([MarshalAs(UnmanagedType.LPStr)]StringBuilder sbShowFileName);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetShowNotesPtr([MarshalAs(UnmanagedType.LPStr)]StringBuilder sbShowNotes);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetCuelistNamePtr(UInt32 nCuelistId, [MarshalAs(UnmanagedType.LPStr)]StringBuilder sbName);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetCuelistNotesPtr(UInt32 nCuelistId, [MarshalAs(UnmanagedType.LPStr)]StringBuilder sbNotes);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetCueNamePtr(UInt32 nCuelistId, UInt32 nCueId, [MarshalAs(UnmanagedType.LPStr)]StringBuilder sbName);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetCueNotesPtr(UInt32 nCuelistId, UInt32 nCueId, [MarshalAs(UnmanagedType.LPStr)]StringBuilder sbNotes);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetSnapshotNamePtr(UInt32 nSnapshotId, [MarshalAs(UnmanagedType.LPStr)]StringBuilder sbName);

      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode GetSnapshotNotesPtr(UInt32 nSnapshotId, [MarshalAs(UnmanagedType.LPStr)]StringBuilder sbNotes);

      /// <summary>
      /// Reached through the SetImpExpPath wrapper, which the ShowFolderInfo setter calls.
      /// </summary>
      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode SetImpExpPath(string sImpExpPath);

      /// <summary>
      /// Called by Dispose, which the disposed flag guards so the call happens at most once.
      /// </summary>
      [DllImport("WinHCA.dll")]
      internal static extern DBErrcode DeleteConDb();
    }

		/// <summary>
		/// Guards Dispose so that DeleteConDb runs at most once for this instance, however many
		/// times Dispose is called.
		/// </summary>
		private bool disposed = false;

    /// <summary>
    /// Records unsaved changes. Setters and mutating wrappers raise it, and LoadDefaultShow, a
    /// successful ExportShow and ImportShow clear it. The field is static, so NodeDirty can be read
    /// without going through Instance.
    /// </summary>
    private static bool m_bNodeDirty = false;

    /// <summary>
    /// The folder chosen for the show. Assigning through ShowFolderInfo also forwards its path to
    /// the native import/export path, while LoadDefaultShow writes null straight to this field.
    /// </summary>
    private DirectoryInfo m_showFolderInfo;

    /// <summary>
    /// Set only when the user confirms in ClearShow. LoadDefaultShow reads it because ClearShow
    /// returns success even when the user declines.
    /// </summary>
    private bool m_bShowCleared = false;

		static ConDb()
		{
			// Runs once, before Instance is first used, so Instance is never null when read.
			Instance = new ConDb();
		}

	  private ConDb()
		{
		}

    public static ConDb Instance { get; private set; }

		/// <summary>
		/// No finalizer is declared, so the native database is deleted only when some caller
		/// disposes Instance explicitly.
		/// </summary>
		public void Dispose()
		{
			if (!disposed)
			{
				NativeMethods.DeleteConDb();
				disposed = true;
			}
		}

    public static bool NodeDirty
    {
      get
      {
        return m_bNodeDirty;
      }
      set
      {
        m_bNodeDirty = value;
      }
    }

    //Methods
    public DBErrcode ClearShow()
    {
        // The method returns DB_ERR_SUCCESS both when eNewShow succeeds and when the user answers
        // No. Callers that must know whether the show was really cleared check m_bShowCleared, as
        // LoadDefaultShow does.
        DBErrcode rc = DBErrcode.DB_ERR_SUCCESS;
        // Reset before the prompt so that a true left over from an earlier confirmed call cannot
        // be mistaken for this call's answer.
        m_bShowCleared = false;

        if ( MessageBox.Show("This will destroy your existing show and all its cues. Are you sure you wish to continue?", "Confirm new show...", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
        {
            rc = NativeMethods.eNewShow();
            // Set after eNewShow whatever code it returned. It therefore means the user confirmed,
            // not that the native call worked, so LoadDefaultShow also checks rc.
            m_bShowCleared = true;
        }

        return rc;
    }

    /// <summary>
    /// Marks the show dirty and then forwards the path. The native result code is discarded, so a
    /// failure cannot be seen from here.
    /// </summary>
    public void SetImpExpPath(string value)
    {
        NodeDirty = true;
        NativeMethods.SetImpExpPath(value);
    }

    public DirectoryInfo ShowFolderInfo
    {
        get
        {
            return m_showFolderInfo;
        }
        set
        {
            m_showFolderInfo = value;
            // The new value is dereferenced after the field is stored. Assigning null therefore
            // updates the field and then throws NullReferenceException before the native path is
            // touched.
            this.SetImpExpPath(m_showFolderInfo.FullName);
        }
    }

    /// <summary>
    /// Kept on the managed side only, and nothing here forwards it to the native database.
    /// ValidShowPathAndFilename checks it and LoadDefaultShow resets it.
    /// </summary>
    public FileInfo ShowFileInfo 
    { 
        get; 
        set; 
    }

    /// <summary>
    /// Both parts must be present. A folder with a non-empty FullName plus a file with a non-empty
    /// Name gives true; a null ShowFileInfo, an empty Name or a null folder gives false.
    /// </summary>
    public bool ValidShowPathAndFilename()
    {
        return ((m_showFolderInfo != null && m_showFolderInfo.FullName != null && m_showFolderInfo.FullName != "") &&
                (ShowFileInfo != null && ShowFileInfo.Name != null && ShowFileInfo.Name != ""));

    }

    public DBErrcode LoadDefaultShow()
    {
        //Clear the console DB
        DBErrcode rc = this.ClearShow();
        // Stops on a native failure or when the user declined. In the decline case rc is
        // DB_ERR_SUCCESS, so the caller sees success while the show, the file fields and NodeDirty
        // are left as they were.
        if (rc != DBErrcode.DB_ERR_SUCCESS || !m_bShowCleared)
        {
            return rc;
        }

        // Calls the native setters directly instead of the ShowNotes and SetShowVersion wrappers.
        // Their return codes are not checked, so the method's result reflects only ClearShow.
        NativeMethods.SetShowNotes("");
        NativeMethods.SetShowVersion(2, 0, 3);

        // Reset the file path & name
        m_showFolderInfo = null;
        // With the folder field cleared above, ValidShowPathAndFilename returns false until both
        // values are set again. The folder is cleared through the field, not ShowFolderInfo, whose
        // setter would read FullName from null, so the native import/export path keeps its earlier
        // value.
        ShowFileInfo = null;

        // Cleared last, after the native setters, so the new default show counts as unchanged.
        NodeDirty = false;
        return DBErrcode.DB_ERR_SUCCESS;
    }

    public DBErrcode ExportShow()
    {
        // Uses the ShowName getter as the export argument. If the native name lookup fails, that
        // getter returns the fixed label "(default show)", and that label is what gets passed.
        DBErrcode rc = NativeMethods.Export(this.ShowName);
        if (rc == DBErrcode.DB_ERR_SUCCESS)
        {
            // The flag is cleared only on success, so a failed export leaves the show marked as
            // changed.
            NodeDirty = false;
        }
        return rc;
    }

    public DBErrcode ImportShow(string showName, bool silent)
    {
        DBErrcode rc = DBErrcode.DB_ERR_SUCCESS;

        // When silent is false, only an explicit No cancels, and a cancel returns DB_ERR_SUCCESS
        // without importing. When silent is true, no dialog is shown.
        if (!silent && MessageBox.Show("This will overwrite all cues and recall filter settings from the current show. Are you sure you wish to continue?", "Import show...", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) { return rc; }

        // Cleared before the native import, so it stays cleared even if Import returns an error.
        NodeDirty = false;
        rc = NativeMethods.Import(showName);
        
        return rc;
    }

    public DBErrcode ImportShow()
    {
        // The interactive overload, which always shows the confirmation dialog before importing.
        return this.ImportShow("", false);
    }

    // Show properties
    public DBErrcode GetShowVersion(out UInt16 rnShowVersionMajor, out UInt16 rnShowVersionMinor, out UInt16 rnShowVersionBuild)
    {
        // A pass-through. The three parts come back through out arguments that the marshaler
        // assigns.
        return NativeMethods.GetShowVersion(out rnShowVersionMajor, out rnShowVersionMinor, out rnShowVersionBuild);
    }

    private String getVerAsShortString(UInt16 nMaj, UInt16 nMin, UInt16 nBuild)
    {
        // Joins the parts with dots. For example, 2, 0, 3 gives "2.0.3".
        return nMaj + "." + nMin + "." + nBuild;
    }

    private String getVerAsLongString(UInt16 nMaj, UInt16 nMin, UInt16 nBuild)
    {
        // For example, 2, 0, 3 gives "Version 2.0 Build 3".
        return "Version " + nMaj + "." + nMin + " Build " + nBuild;
    }

    public DBErrcode SetShowVersion(UInt16 nShowVersionMajor, UInt16 nShowVersionMinor, UInt16 nShowVersionBuild)
    {
      UInt16 nCurrMaj;
      UInt16 nCurrMin;
      UInt16 nCurrBuild;


      // Reads the stored version first so the dirty decision can depend on it. The result code of
      // this read is ignored.
      NativeMethods.GetShowVersion(out nCurrMaj, out nCurrMin, out nCurrBuild);
      // The UInt16 operands are promoted to int, so the sum cannot overflow. Any non-zero part
      // marks the show dirty (2.0.3 sums to 5), while a stored 0.0.0 leaves NodeDirty as it was.
      if (nCurrMaj + nCurrMin + nCurrBuild > 0)
      {
          NodeDirty = true;
      }

      return NativeMethods.SetShowVersion(nShowVersionMajor, nShowVersionMinor, nShowVersionBuild);
    }

    public eConsoleTypes ShowDeskType
    {
      get
      {
        eConsoleTypes eShowDeskType;
        // The native result code is ignored, and the out variable holds whatever the marshaler
        // returns.
        NativeMethods.GetShowDeskType(out eShowDeskType);
        return eShowDeskType;
      }
      set
      {
          // Reads the current type through the getter before writing. When the current type is
          // NONE, NodeDirty is left alone; any other current type raises it, even when value
          // equals that type.
          if(this.ShowDeskType != eConsoleTypes.NONE)
            NodeDirty = true;

          NativeMethods.SetShowDeskType(value);
      }
    }

    public String ShowFilePath
    {
      get
      {
        // ShowFilePath, ShowFileName and ShowNotes return an empty string on any native error,
        // whereas ShowName falls back to a fixed label.
        StringBuilder sb = new StringBuilder(1024);
        DBErrcode rc = NativeMethods.GetShowFilePathPtr(sb);

        if (rc != DBErrcode.DB_ERR_SUCCESS)
        {
          return "";
        }

        return sb.ToString();
      }
    }

    public String ShowFileName
    {
      get
      {
        StringBuilder sb = new StringBuilder(1024);
        DBErrcode rc = NativeMethods.GetShowFileNamePtr(sb);
        
        if (rc != DBErrcode.DB_ERR_SUCCESS)
        {
          return "";
        }

        return sb.ToString();
      }
    }

    public String ShowName
    {
      get
      {
        StringBuilder sb = new StringBuilder(1024);
        DBErrcode rc = NativeMethods.GetShowNamePtr(sb);

        if ( rc != DBErrcode.DB_ERR_SUCCESS )
        {
          // This fallback also reaches ExportShow, which passes ShowName to the native export.
          return "(default show)";
        }

        return sb.ToString();
      }
      set
      {
          // Dirty is raised before the native call, and that call's code is discarded.
          NodeDirty = true;
          NativeMethods.SetShowName(value);
      }
    }

    public String ShowNotes
    {
      get
      {
        StringBuilder sb = new StringBuilder(1024);
        DBErrcode rc = NativeMethods.GetShowNotesPtr(sb);

        if ( rc != DBErrcode.DB_ERR_SUCCESS )
        {
          return "";
        }

        return sb.ToString();
      }
      set
      {
          NodeDirty = true;
          NativeMethods.SetShowNotes(value);
      }
    }

    // Cuelists

    public UInt16 CuelistCount
    {
      get
      {
        // Starts at 0 and the result code is ignored. If the native call does not write the value,
        // the property reports 0.
        UInt16 nCuelistCount = 0;
        NativeMethods.GetCuelistCount(ref nCuelistCount);
        return nCuelistCount;
      }
    }

    public DBErrcode GetFirstCuelist(ref UInt32 rnCuelistId)
    {
      return NativeMethods.GetFirstCuelist(ref rnCuelistId);
    }

    public DBErrcode GetNextCuelist(ref UInt32 rnCuelistId)
    {
      return NativeMethods.GetNextCuelist(ref rnCuelistId);
    }

    public UInt32 ActiveCuelist
    {
      get
      {
        UInt32 nCuelistId = 0;
        // A read with no side effects: it does not touch NodeDirty.
        DBErrcode rc = NativeMethods.GetActiveCuelist(ref nCuelistId);

        // Exception handling required if Get is called on a show that has not been loaded or a new show
        switch (rc)
        {
          case DBErrcode.DB_ERR_SUCCESS:
            return nCuelistId;
          // DB_NOT_SET gets its own exception type, so callers can catch the no-active-cuelist
          // case apart from other native errors.
          case DBErrcode.DB_NOT_SET:
            throw new ConDbNotSetException();
          default:
            throw new ConDbException(rc);
        }
      }

      set
      {
          // Dirty is raised before the call, so it stays raised even when the native side rejects
          // the ID and an exception is thrown.
          NodeDirty = true;
          DBErrcode rc = NativeMethods.SetActiveCuelist(value);

          switch (rc)
          {
              case DBErrcode.DB_ERR_SUCCESS:
                  return;
              case DBErrcode.DB_INVALID_CUELIST_ID:
                  throw new ConDbInvalidCuelistIdException();
              default:
                  throw new ConDbException(rc);
          }
      }
    }

	  public UInt32 SelectedCuelist
	  {
		  get
		  {
			  UInt32 nCuelistId = 0;
			  DBErrcode rc = NativeMethods.GetSelectedCuelist(ref nCuelistId);

			  // Exception handling required if Get is called on a show that has not been loaded or a new show
			  switch (rc)
			  {
				  case DBErrcode.DB_ERR_SUCCESS:
					  return nCuelistId;
				  case DBErrcode.DB_NOT_SET:
					  throw new ConDbNotSetException();
				  default:
					  throw new ConDbException(rc);
			  }
		  }
		  set
		  {
			  NodeDirty = true;
			  // Unlike the ActiveCuelist setter, this one discards the native code, so a rejected
			  // ID raises no exception.
			  NativeMethods.SetSelectedCuelist(value);
		  }
	  }

    public DBErrcode GetCuelistIndex(UInt32 nCuelistId, ref UInt16 rnIndex)
    {
      // A pass-through. rnIndex keeps the caller's value unless the native side writes it.
      return NativeMethods.GetCuelistIndex(nCuelistId, ref rnIndex);
    }

	  public DBErrcode GetCuelistRecallFilter(UInt32 nCueListId, ref RecallScope rRecallFilter)
	  {
		  return NativeMethods.GetCuelistRecallFilter(nCueListId, ref rRecallFilter);
	  }

    public DBErrcode GetCuelistName(UInt32 nCuelistId, ref String rsCuelistName)
    {
      // rsCuelistName is written only on success, so on an error the caller's earlier value is
      // kept.
      StringBuilder sb = new StringBuilder(1024);
      DBErrcode rc = NativeMethods.GetCuelistNamePtr(nCuelistId, sb);

      if (rc == DBErrcode.DB_ERR_SUCCESS)
      {
        rsCuelistName = sb.ToString();
      }

      return rc;
    }

    public DBErrcode GetCuelistNotes(UInt32 nCuelistId, ref String rsCuelistNotes)
    {
      StringBuilder sb = new StringBuilder(1024);
      DBErrcode rc = NativeMethods.GetCuelistNotesPtr(nCuelistId, sb);

      if (rc == DBErrcode.DB_ERR_SUCCESS)
      {
        rsCuelistNotes = sb.ToString();
      }

      return rc;
    }

    /// <summary>
    /// The cuelist mutators from here on follow one pattern: raise NodeDirty, then return the
    /// native code unchanged. The flag is raised even when the native call fails.
    /// </summary>
    public DBErrcode CreateCuelist(String sCuelistName, ref UInt32 rnCuelistId)
    {
        ConDb.NodeDirty = true;
        return NativeMethods.CreateCuelist(sCuelistName, ref rnCuelistId);
    }

    public DBErrcode SetCuelistName(UInt32 nCuelistId, String sCuelistName)
    {
        ConDb.NodeDirty = true;
        return NativeMethods.SetCuelistName(nCuelistId, sCuelistName);
    }

    public DBErrcode SetCuelistNotes(UInt32 nCuelistId, String sCuelistNotes)
    {
        ConDb.NodeDirty = true;
        return NativeMethods.SetCuelistNotes(nCuelistId, sCuelistNotes);
    }

    public DBErrcode DeleteCuelist(UInt32 nCuelistId)
    {
        ConDb.NodeDirty = true;
        return NativeMethods.DeleteCuelist(nCuelistId);
    }

    public DBErrcode MoveCuelist(UInt32 nCuelistId, UInt16 nNewCuelistIndex)
    {
        ConDb.NodeDirty = true;
        return NativeMethods.MoveCuelist(nCuelistId, nNewCuelistIndex);
    }

    public DBErrcode CopyCuelist(UInt32 nSourceCuelistId, UInt16 nNewCuelistIndex, String sNewCuelistName, ref UInt32 rnNewCuelistId)
    {
        ConDb.NodeDirty = true;
        // The new list's ID is written back through rnNewCuelistId, and the source list ID and
        // target index are passed along unchanged.
        return NativeMethods.CopyCuelist(nSourceCuelistId, nNewCuelistIndex, sNewCuelistName, ref rnNewCuelistId);
    }

	  public DBErrcode SetCuelistRecallFilter(UInt32 nCueListId, RecallScope recallFilter)
	  {
		  ConDb.NodeDirty = true;
		  return NativeMethods.SetCuelistRecallFilter(nCueListId, recallFilter);
	  }

    // Cues
    public DBErrcode GetCueCount(UInt32 nCuelistId, out UInt16 rnCueCount)
    {
        // The out parameter is zeroed first because C# requires an out argument to be assigned
        // before it can be passed on by ref. The native call may then overwrite it.
        rnCueCount = 0;
        return NativeMethods.GetCueCount(nCuelistId, ref rnCueCount);
    }

    public DBErrcode GetCueIndex(UInt32 nCuelistId, UInt32 nCueId, ref UInt16 rnIndex)
    {
        return NativeMethods.GetCueIndex(nCuelistId, nCueId, ref rnIndex);
    }

    public DBErrcode GetFirstCue(UInt32 nCuelistId, out UInt32 rnCueId)
    {
      // Zeroed for the same out-to-ref reason as GetCueCount. Pass the resulting ID to GetNextCue
      // to continue the walk through this cue list.
      rnCueId = 0;
      return NativeMethods.GetFirstCue(nCuelistId, ref rnCueId);
    }

    public DBErrcode GetNextCue(UInt32 nCuelistId, ref UInt32 rnCueId)
    {
      // The caller passes back the ID from GetFirstCue or from the previous GetNextCue call, by
      // reference.
      return NativeMethods.GetNextCue(nCuelistId, ref rnCueId);
    }

    public DBErrcode GetSelectedCue(UInt32 nCuelistId, ref UInt32 rnCueId)
    {
      // Returns the code instead of throwing, unlike the SelectedCuelist and SelectedSnapshot
      // getters.
      return NativeMethods.GetSelectedCue(nCuelistId, ref rnCueId);
    }

    public DBErrcode GetActiveCue(UInt32 nCuelistId, out UInt32 rnCueId)
    {
      // Zeroed for the same out-to-ref reason as GetCueCount.
      rnCueId = 0;
      return NativeMethods.GetActiveCue(nCuelistId, ref rnCueId);
    }

    public DBErrcode GetCueMidiConfig(UInt32 nCueListId, UInt32 nCueId, ref bool rbProgChange, ref int rnProgNumber, ref bool rbOmniOn, ref int rnChannel)
    {
      // All four settings come back by ref, so the caller must initialise them. They keep their
      // earlier values if the native side does not write them.
      return NativeMethods.GetMidiConfig(nCueListId, nCueId, ref rbProgChange, ref rnProgNumber, ref rbOmniOn, ref rnChannel);
    }

	  public DBErrcode GetCueHiQnetConfig(UInt32 nCueListId, UInt32 nCueId, ref bool bVenueRecall, ref int rnVenueNumber)
	  {
		  // Reads the venue-recall flag and venue number by ref, on the same terms as the MIDI
		  // getter above.
		  return NativeMethods.GetHiQConfig(nCueListId, nCueId, ref bVenueRecall, ref rnVenueNumber);
	  }

    public DBErrcode GetCueName(UInt32 nCuelistId, UInt32 nCueId, ref String rsCueName)
    {
      // rsCueName is written only on success, so on an error the caller's earlier value is kept.
      StringBuilder sb = new StringBuilder(1024);
      DBErrcode rc = NativeMethods.GetCueNamePtr(nCuelistId, nCueId, sb);

      if (rc == DBErrcode.DB_ERR_SUCCESS)
      {
        rsCueName = sb.ToString();
      }

      return rc;
    }

    public DBErrcode GetCueNotes(UInt32 nCuelistId, UInt32 nCueId, ref String rsCueNotes)
    {
      StringBuilder sb = new StringBuilder(1024);
      DBErrcode rc = NativeMethods.GetCueNotesPtr(nCuelistId, nCueId, sb);

      if (rc == DBErrcode.DB_ERR_SUCCESS)
      {
        rsCueNotes = sb.ToString();
      }

      return rc;
    }

    public DBErrcode MoveCue(UInt32 nCuelistId, UInt32 nCueId, UInt16 nNewCueIndex)
    {
        ConDb.NodeDirty = true;
        return NativeMethods.MoveCue(nCuelistId, nCueId, nNewCueIndex);
    }

    public DBErrcode CreateCue(UInt32 nCuelistId, UInt32 nSnapshotId, UInt16 nNewCueIndex, String sNewCueName, ref UInt32 rnNewCueId)
    {
        ConDb.NodeDirty = true;
        // Passes the snapshot ID and target index to the native side, and the ID of the new cue
        // comes back through rnNewCueId.
        return NativeMethods.CreateCue(nCuelistId, nSnapshotId, nNewCueIndex, sNewCueName, ref rnNewCueId);
    }

    public DBErrcode SetCueName(UInt32 nCuelistId, UInt32 nCueId, String sCueName)
    {
        ConDb.NodeDirty = true;
        return NativeMethods.SetCueName(nCuelistId, nCueId, sCueName);
    }

    public DBErrcode DeleteCue(UInt32 nCuelistId, UInt32 nCueId)
    {
        ConDb.NodeDirty = true;
        return NativeMethods.DeleteCue(nCuelistId, nCueId);
    }

    public DBErrcode CopyCue(UInt32 nCuelistId, UInt32 nSourceCuelistId, UInt32 nNewCuelistIndex, String sNewCuelistName, ref UInt32 nDestCueIdOut)
    {
        ConDb.NodeDirty = true;
        return NativeMethods.CopyCue(nCuelistId, nSourceCuelistId, nNewCuelistIndex, sNewCuelistName, ref nDestCueIdOut);
    }

    public DBErrcode SetCueNotes(UInt32 nCuelistId, UInt32 nCueId, String sCueNotes)
    {
        ConDb.NodeDirty = true;
        return NativeMethods.SetCueNotes(nCuelistId, nCueId, sCueNotes);
    }

    public DBErrcode SetCueRecallFilter(UInt32 nCuelistId, UInt32 nCueId, RecallScope eRecallScope)
    {
        ConDb.NodeDirty = true;
        return DBErrcode.DB_ERR_SUCCESS;
    }

    public DBErrcode SetCueMidiConfig(UInt32 nCueListId, UInt32 nCueId, bool bProgChange, int nProgNumber, bool bOmniOn, int nChannel)
    {
        ConDb.NodeDirty = true;
        return NativeMethods.SetMidiConfig(nCueListId, nCueId, bProgChange, nProgNumber, bOmniOn, nChannel);
    }

	  public DBErrcode SetCueHiQnetConfig(UInt32 nCueListId, UInt32 nCueId, bool bVenueRecall, int nVenueNumber)
	  {
		  ConDb.NodeDirty = true;
		  return NativeMethods.SetHiQConfig(nCueListId, nCueId, bVenueRecall, nVenueNumber);
	  }

    public DBErrcode CreateCueInActiveCuelist(String sCueName, ref UInt32 rnCueId, ref UInt32 rnSnapshotId)
    {
        ConDb.NodeDirty = true;
        // Returns two IDs by ref: the new cue's ID and a snapshot ID.
        return NativeMethods.CreateCueInActiveCuelist(sCueName, ref rnCueId, ref rnSnapshotId);
    }

    public DBErrcode RecallCue(UInt32 nCuelistId, UInt32 nCueId)
    {
        // Does not raise NodeDirty, so recalling a cue is not treated as an edit, unlike
        // SetActiveCue and SetSelectedCue.
        return NativeMethods.RecallCue(nCuelistId, nCueId);
    }

    public DBErrcode SetSelectedCue(UInt32 nCuelistId, UInt32 nCueId)
    {
        ConDb.NodeDirty = true;
        // Even a change of selection marks the show dirty.
        return NativeMethods.SetSelectedCue(nCuelistId, nCueId);
    }

    public DBErrcode SetActiveCue(UInt32 nCuelistId, UInt32 nCueId)
    {
        ConDb.NodeDirty = true;
        return NativeMethods.SetActiveCue(nCuelistId, nCueId);
    }

    public DBErrcode RecallNextCue(UInt32 nCuelistId, ref UInt32 rnCueId)
    {
      // Takes the cue ID by ref, so the native side may write back the cue it recalled. Like
      // RecallCue, it leaves NodeDirty alone.
      return NativeMethods.RecallNextCue(nCuelistId, ref rnCueId);
    }

    // Snapshots
    public DBErrcode GetSnapshotRefCount(UInt32 nSnapshotId, ref UInt16 rnRefCount)
    {
        // A read-only pass-through that leaves NodeDirty unchanged.
        return NativeMethods.GetSnapshotRefCount(nSnapshotId, ref rnRefCount);
    }

    public UInt16 SnapshotCount
    {
      get
      {
        UInt16 nSnapshotCount = 0;
        // Starts at 0 with the result code ignored, as in CuelistCount.
        NativeMethods.GetSnapshotCount(ref nSnapshotCount);
        return nSnapshotCount;
      }
    }

    public DBErrcode GetFirstSnapshot(ref UInt32 rnSnapshotId)
    {
      // Starts a snapshot walk. Continue it by passing the same variable to GetNextSnapshot.
      return NativeMethods.GetFirstSnapshot(ref rnSnapshotId);
    }

    public DBErrcode GetNextSnapshot(ref UInt32 rnSnapshotId)
    {
      return NativeMethods.GetNextSnapshot(ref rnSnapshotId);
    }

    public UInt32 SelectedSnapshot
    {
      get
      {
        UInt32 nSnapshotId = 0;
        // A read-only property. DB_NOT_SET and other errors are mapped to exceptions in the same
        // way as the ActiveCuelist getter.
        DBErrcode rc = NativeMethods.GetSelectedSnapshot(ref nSnapshotId);

        // Exception handling required if Get is called on a show that has not been loaded or a new show
        switch (rc)
        {
          case DBErrcode.DB_ERR_SUCCESS:
            return nSnapshotId;
          case DBErrcode.DB_NOT_SET:
            throw new ConDbNotSetException();
          default:
            throw new ConDbException(rc);
        }
      }
    }

    public DBErrcode GetSnapshotIndex(UInt32 nSnapshotId, ref UInt16 rnIndex)
    {
      return NativeMethods.GetSnapshotIndex(nSnapshotId, ref rnIndex);
    }

    public DBErrcode GetSnapshotName(UInt32 nSnapshotId, ref String rsSnapshotName)
    {
      StringBuilder sb = new StringBuilder(1024);
      // rsSnapshotName is written only on success, so on an error the caller's earlier value is
      // kept.
      DBErrcode rc = NativeMethods.GetSnapshotNamePtr(nSnapshotId, sb);

      if (rc == DBErrcode.DB_ERR_SUCCESS)
      {
        rsSnapshotName = sb.ToString();
      }

      return rc;
    }

    public DBErrcode GetSnapshotNotes(UInt32 nSnapshotId, ref String rsSnapshotNotes)
    {
      StringBuilder sb = new StringBuilder(1024);
      // Same contract as GetSnapshotName: rsSnapshotNotes changes only when the code is
      // DB_ERR_SUCCESS.
      DBErrcode rc = NativeMethods.GetSnapshotNotesPtr(nSnapshotId, sb);

      if (rc == DBErrcode.DB_ERR_SUCCESS)
      {
        rsSnapshotNotes = sb.ToString();
      }

      return rc;
    }

    public DBErrcode DeleteSnapshot(UInt32 nSnapshotId)
    {
        // Dirty is raised before the native delete and stays raised whatever code comes back.
        ConDb.NodeDirty = true;
        return NativeMethods.DeleteSnapshot(nSnapshotId);
    }

    public DBErrcode SetSnapshotName(UInt32 nSnapshotId, String sSnapshotName)
    {
        // Raises NodeDirty before renaming and returns the native code unchanged.
        ConDb.NodeDirty = true;
        return NativeMethods.SetSnapshotName(nSnapshotId, sSnapshotName);
    }

    public DBErrcode SetSnapshotNotes(UInt32 nSnapshotId, String sSnapshotNotes)
    {
        // Raises NodeDirty before the native call and returns its code unchanged.
        ConDb.NodeDirty = true;
        return NativeMethods.SetSnapshotNotes(nSnapshotId, sSnapshotNotes);
    }

  }
}
