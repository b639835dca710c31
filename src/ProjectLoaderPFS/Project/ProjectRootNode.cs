/*
 * Holds the top-level project state and drives loading and saving of a PFS project file. A caller
 * first supplies an open PFS handle through SetParam and fills ProjectFileReaders. Read then finds
 * the fixed top-level target and reads the database connection and global options into
 * ProjectRootData. It next asks every root node of every registered reader to read from that
 * target, and finally loads the layout section. Write adds the target and then follows the same
 * order through the handle itself. ClearAllModuleRootNode drops the readers and the handle, so
 * Read and Write fail until SetParam is called again.
 */
using System;
using System.Collections.Generic;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.LayoutIO;
using LANNOLOR.LayoutIO.PfsHelp;
using LANNOLOR.Welrilio.ProjectNodeData.ProjectCommon;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.Project
{
    /// ************************************************************************
    /// <summary>
    /// Class ProjectRootNode
    /// </summary>
    /// ************************************************************************
    internal class ProjectRootNode : Base.PfsNodeBase
    {
        #region Fileds
        /// <summary>
        /// Read/write PFS handle set by SetParam; zero means unset, and Read and Write throw in
        /// that state.
        /// </summary>
        private nint _handle;
        /// <summary>
        /// Layout manager owned by this node; LayoutManager exposes this same instance, and its
        /// content is loaded and saved inside the "Layout" section.
        /// </summary>
        private readonly CommonLayoutManager _layoutService = new CommonLayoutManager();
        /// <summary>
        /// Registered readers keyed by reader kind; ProjectFileReaders returns this live
        /// dictionary, so callers add readers to it directly, and Read and Write walk its Values to
        /// collect root nodes.
        /// </summary>
        private readonly Dictionary<ProjectFileReaderEnum, IProjectModuleReader> _projectFileReaders = new Dictionary<ProjectFileReaderEnum, IProjectModuleReader>();
        /// <summary>
        /// Root data filled by ReadData and written by WriteData; replaced through the ProjectData
        /// setter, where a value that is not a ProjectRootData leaves this field null.
        /// </summary>
        private ProjectRootData _rootData = new ProjectRootData();
        #endregion

        #region Constructor
        /// ************************************************
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentNode">Parent node</param>
        /// ************************************************
        internal ProjectRootNode(IProjectNode parentNode) : base(parentNode)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Empties the reader registry and resets the handle to zero; afterwards Read and Write
        /// throw until SetParam is called again, and with no readers only root data and layout are
        /// handled.
        /// </summary>
        public void ClearAllModuleRootNode()
        {
            _projectFileReaders.Clear();
            _handle = IntPtr.Zero;
        }
        #endregion
        #region Properties

        /// ************************************************
        /// <summary>
        /// Project data
        /// </summary>
        /// ************************************************
        public IProjectData ProjectData { get { return _rootData; } set { _rootData = value as ProjectRootData; } }

        public CommonLayoutManager LayoutManager
        {
            get { return _layoutService; }
        }

        public Dictionary<ProjectFileReaderEnum, IProjectModuleReader> ProjectFileReaders
        {
            get { return _projectFileReaders; }
        }

        #endregion

        #region Methods

        #region Public Methods
        /// ********************************************
        /// <summary>
        /// Sets read/write pfs handle
        /// </summary>
        /// <param name="pfsHandle">Read/write pfs handle</param>
        /// ********************************************
        public void SetParam(nint pfsHandle)
        {
            // No check here; a zero handle is only caught later, when Read or Write runs.
            _handle = pfsHandle;
        }

        /// ********************************************
        /// <summary>
        /// Reads .pfs file
        /// </summary>
        /// ********************************************
        public void Read()
        {
            if (_handle == IntPtr.Zero)
                throw new Exception("Pfs handle is null, Set pfs handle first.");

            // Looks up the first target with the fixed project target name; a file without it
            // gives zero and is rejected as not a project file.
            nint projPfsTarget = PfsHelpFunctionCommon.PfsTargetByNameNum(_handle, "MIKE_URBAN", 1);
            if (projPfsTarget == IntPtr.Zero)
                throw new Exception("Invalid project file.");
            // Root connection and option keywords are read before any module node, and every
            // module node then reads from the same target handle.
            ReadData(projPfsTarget);
            // Root nodes from all readers are flattened into one list first, then read in a single
            // pass.
            List<IProjectModuleRootNode> possibleRootNodes = new List<IProjectModuleRootNode>();
            foreach (IProjectModuleReader reader in ProjectFileReaders.Values)
            {
                possibleRootNodes.AddRange(reader.ProjectModuleRootNodes);
            }

            foreach (IProjectModuleRootNode rootNode in possibleRootNodes)
            {
                rootNode.Read(projPfsTarget);
            }
            // Layout is read last and is located by name inside the target.
            _ReadLayout(projPfsTarget);
        }

        /// ********************************************
        /// <summary>
        /// Writes .pfs file
        /// </summary>
        /// ********************************************
        public void Write()
        {
            if (_handle == IntPtr.Zero)
                throw new Exception("Pfs handle is null, Set pfs handle first.");

            // The target is added before any data is written; everything after goes through
            // _handle in the same order Read consumes it: root keywords, module root nodes, then
            // layout.
            PfsHelpFunctionCommon.PfsAddTarget(_handle, "MIKE_URBAN");
            if (_handle != IntPtr.Zero)
            {
                WriteData(_handle);

                List<IProjectModuleRootNode> possibleRootNodes = new List<IProjectModuleRootNode>();
                foreach (IProjectModuleReader reader in ProjectFileReaders.Values)
                {
                    possibleRootNodes.AddRange(reader.ProjectModuleRootNodes);
                }

                foreach (IProjectModuleRootNode rootNode in possibleRootNodes)
                {
                    rootNode.Write(_handle);
                }
                _WriteLayout(_handle);
            }
        }

        #endregion

        #region Non-Public Methods

        /// <summary>
        /// Brackets the layout manager's output in a "Layout" section, the name _ReadLayout looks
        /// up; the AddSection/EndSection pair must stay balanced.
        /// </summary>
        private void _WriteLayout(nint targetHandle)
        {
            PfsHelpFunctionCommon.PfsAddSection(targetHandle, "Layout");
            _layoutService.WriteToPfs(targetHandle);
            PfsHelpFunctionCommon.PfsEndSection(targetHandle);
        }

        public void _ReadLayout(nint targetHandle)
        {
            // Takes the first section named "Layout" and passes its handle on without a zero
            // check.
            var layoutHandle = PfsHelpFunctionCommon.PfsGetSection(targetHandle, "Layout", 1);
            _layoutService.ReadFromPfs(layoutHandle);
        }




        #region Save/Load Project Section

        /// ************************************************
        /// <summary>
        /// Writes Pfs data
        /// </summary>
        /// <param name="targetHandle">Write/Read Pfs handle</param>
        /// ************************************************
        protected override void WriteData(IntPtr targetHandle)
        {
            // Any failure in the helper calls is rethrown wrapped, with the original kept as inner
            // exception.
            try
            {
                //module selection
                var data = _rootData.ModuleData;
                // A null ModuleData or GlobalOptions just skips its keywords, unlike ReadData,
                // which uses both without checks.
                if (data != null)
                {
                    PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "DBType", data.DBType);
                    PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "ServerName", data.ServerName);
                    PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "DBName", data.DBName);
                    PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "UserName", data.UserName);
                    // The password goes through ProtectPassword here and UnprotectPassword in
                    // ReadData; the two must stay paired or stored passwords will not load back.
                    PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Password", ProtectPassword(data.Password));
                    // DBFilePath uses the filename writer, matching PfsReadFilename in ReadData.
                    PfsHelpFunctionCommon.PfsWriteFilename(targetHandle, "DBFilePath", data.DBFilePath);
                    PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Port", data.Port);
                    PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "WaterDistribute", data.WaterDistribute);
                    PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "CollectionSystem", data.CollectionSystem);
                }

                //Global option
                var options = _rootData.GlobalOptions;
                if (options != null)
                {
                    PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "show_warning", options.ShowWarningOnScenarioChange);
                    PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "single_style", options.SingleEditorStyle);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Pfs write read error.", ex);
            }
        }

        /// ************************************************
        /// <summary>
        /// Reads Pfs data
        /// </summary>
        /// <param name="targetHandle">Write/Read Pfs handle</param>
        /// ************************************************
        protected override void ReadData(IntPtr targetHandle)
        {
            // There are no null checks here: a null ModuleData, GlobalOptions or _rootData ends in
            // the catch and surfaces as the wrapped file read error.
            try
            {
                var data = _rootData.ModuleData;
                // DBType is read as an int and cast to DBTypes, so a stored number with no
                // matching member still casts without error.
                data.DBType = (DBTypes)PfsHelpFunctionCommon.PfsReadParam<int>(targetHandle, "DBType", 1, 1, 0);
                data.ServerName = PfsHelpFunctionCommon.PfsReadParam<string>(targetHandle, "ServerName", 1, 1,string.Empty);
                data.DBName = PfsHelpFunctionCommon.PfsReadParam<string>(targetHandle, "DBName", 1, 1,string.Empty);
                data.UserName = PfsHelpFunctionCommon.PfsReadParam<string>(targetHandle, "UserName", 1, 1,string.Empty);
                data.Password = UnprotectPassword(PfsHelpFunctionCommon.PfsReadParam<string>(targetHandle, "Password", 1, 1,string.Empty));
                data.DBFilePath = PfsHelpFunctionCommon.PfsReadFilename(targetHandle, "DBFilePath", 1, 1,string.Empty);
                data.Port = PfsHelpFunctionCommon.PfsReadParam<int>(targetHandle, "Port", 1, 1, 0);
                // These two flags are not read from the file: every load sets WaterDistribute to
                // false and CollectionSystem to true, whatever WriteData stored.
                data.WaterDistribute = false;
                data.CollectionSystem = true;
                //Global option
                var options = _rootData.GlobalOptions;
                options.SingleEditorStyle = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "single_style", 1, 1, false);
                options.ShowWarningOnScenarioChange = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "show_warning", 1, 1, false);
            }
            catch (Exception ex)
            {
                throw new Exception("Pfs file read error.", ex);
            }
        }

        #endregion

        #endregion
        #endregion

    }


}
