/*
 * Builds the setup part of the project tree. SetupRootNode and SetupRootNodeWD both register
 * themselves under their section name and then add child nodes for simulation modules, description
 * and coordinate system. Only SetupRootNode also adds the natural channel node. SimulationModule
 * maps the per-module enable flags to PFS keywords. The strings passed to each child ("Modules",
 * "Description", "CoorSys", "NaturalChannelName") become that child's section name through
 * ProjectSetupNodeBase.
 */
using System;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.LayoutIO;
using PfsHelp = LANNOLOR.LayoutIO.PfsHelp;
using SetupCommon = LANNOLOR.Welrilio.ProjectNodeData.SetupCommon;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.SetupLoader.SetupNode
{
    /// ************************************************************************
    /// <summary>
    /// Class SetupRootNode
    /// </summary>
    /// ************************************************************************
   class SetupRootNode : ProjectModuleRootNodeBase
    {
        #region Constructor

       /// <summary>
       /// The node key and SecName are both set to the section name, so the root is addressed by
       /// the same string either way.
       /// </summary>
       public SetupRootNode(IProjectNode parentNode, string sectionName)
            : base(parentNode, sectionName)
       {
           NodeKeyName = sectionName;
           SecName = sectionName;
       }
        #endregion

        #region Methods

        #region Overridden Methods

        protected override void InitNodesDictionary()
        {
            // The root adds itself under its own section name before its children, so Nodes holds
            // the root alongside its children; children are added in the order listed.
            Nodes.Add(SectionName, this);
            //add simulation module
            AddSubNode(new SimulationModule(this, "Modules"));
            //Setup Description
            AddSubNode(new SetupDescriptionPfsNode(this, "Description"));
            //Setup Coordinate System
            AddSubNode(new SetupCoordinateSystemPfsNode(this, "CoorSys"));
            //Natural Section
            AddSubNode(new SetupNaturalChannelNode(this, "NaturalChannelName"));
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Same setup root as SetupRootNode but without the natural channel child; construction and
    /// self-registration are identical.
    /// </summary>
    class SetupRootNodeWD : ProjectModuleRootNodeBase
    {
        #region Constructor
        public SetupRootNodeWD(IProjectNode parentNode, string sectionName) : base(parentNode, sectionName)
        {
            NodeKeyName = sectionName;
            SecName = sectionName;
        }
        #endregion

        #region Methods

        #region Overridden Methods
        protected override void InitNodesDictionary()
        {
            Nodes.Add(SectionName, this);
            //add simulation module
            AddSubNode(new SimulationModule(this, "Modules"));
            //Setup Description
            AddSubNode(new SetupDescriptionPfsNode(this, "Description"));
            //Setup Coordinate System
            AddSubNode(new SetupCoordinateSystemPfsNode(this, "CoorSys"));
        }
        #endregion
        #endregion
    }

    /// ************************************************************************
    /// <summary>
    /// Class SimulationModule
    /// </summary>
    /// ************************************************************************
    class SimulationModule : ProjectSetupNodeBase
    {
        #region Constructor
        internal SimulationModule(IProjectNode parent, string sectionName)
            : base(parent, sectionName)
        {

        }
        #endregion

        #region Methods

        #region Overridden Methods

        protected override void ReadData(nint targetHandle)
        {
            // A ProjectSimulationModule is created only when none is set; a ProjectData of another
            // type is left in place and nothing is read.
            if (ProjectData == null)
                ProjectData = new SetupCommon.ProjectSimulationModule();
            var dataObj = ProjectData as SetupCommon.ProjectSimulationModule;
            if (dataObj != null)
            {
                // moduletype is an int passed through unchanged; the remaining keywords are bool
                // flags.
                dataObj.ModuleType = PfsHelp.PfsHelpFunctionCommon.PfsReadParam<int>(targetHandle, "moduletype", 1, 1, 0);
                dataObj.EnableCollectionSystem = PfsHelp.PfsHelpFunctionCommon.PfsReadParam<bool>(targetHandle, "collection_system", 1, 1, false);
                dataObj.EnableWaterQuality = PfsHelp.PfsHelpFunctionCommon.PfsReadParam<bool>(targetHandle, "water_quality", 1, 1, false);
                dataObj.EnableProcessDesc = PfsHelp.PfsHelpFunctionCommon.PfsReadParam<bool>(targetHandle, "process_description", 1, 1, false);
                dataObj.EnableLongTimeStat = PfsHelp.PfsHelpFunctionCommon.PfsReadParam<bool>(targetHandle, "long_time_stat", 1, 1, false);
                dataObj.EnableRealTimeControl = PfsHelp.PfsHelpFunctionCommon.PfsReadParam<bool>(targetHandle, "real_time_control", 1, 1, false);
                dataObj.EnableSedTransport = PfsHelp.PfsHelpFunctionCommon.PfsReadParam<bool>(targetHandle, "sed_transport", 1, 1, false);
                // The 2D overland flag is not read: every load sets it to false, although
                // WriteData stores it under d2_overland.
                dataObj.Enable2DOverland = false;
                dataObj.EnableRainFall = PfsHelp.PfsHelpFunctionCommon.PfsReadParam<bool>(targetHandle, "rain_fall", 1, 1, false);
                dataObj.EnableSurfaceRunoff = PfsHelp.PfsHelpFunctionCommon.PfsReadParam<bool>(targetHandle, "surface_runoff", 1, 1, false);
            }
            base.ReadData(targetHandle);
        }

        protected override void WriteData(nint targetHandle)
        {
            var dataObj = ProjectData as SetupCommon.ProjectSimulationModule;
            if (dataObj != null)
            {
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "moduletype", dataObj.ModuleType);
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "collection_system", dataObj.EnableCollectionSystem);
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "water_quality", dataObj.EnableWaterQuality);
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "process_description", dataObj.EnableProcessDesc);
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "long_time_stat", dataObj.EnableLongTimeStat);
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "real_time_control", dataObj.EnableRealTimeControl);
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "sed_transport", dataObj.EnableSedTransport);
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "d2_overland", dataObj.Enable2DOverland);
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "rain_fall", dataObj.EnableRainFall);
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "surface_runoff", dataObj.EnableSurfaceRunoff);
            }
            // The base call runs even when the data is missing or of another type.
            base.WriteData(targetHandle);
        }

        #endregion

        #endregion
    }
}
