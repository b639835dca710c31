/*
 * Defines the setup-section nodes that map project setup data to and from PFS keywords.
 * ProjectSetupNodeBase ties the section name to the node key, and each subclass pairs one data
 * type with a fixed set of keywords. In each subclass, ReadData creates its data object when none
 * is set, fills it from the section, then calls the base ReadData. WriteData writes the same
 * keywords when the data has the expected type, then calls the base WriteData. Keyword names and
 * the choice of filename or keyword helper must match between each read and write pair.
 */
using System;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SetupCommon;
using PfsHelp = LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.SetupLoader.SetupNode
{
    /// ************************************************************************
    /// <summary>
    /// Class ProjectSetupNodeBase
    /// </summary>
    /// ************************************************************************
    class ProjectSetupNodeBase : PfsNodeBase
    {
        /// <summary>
        /// The key name given here is also the section name, because SectionName reads and writes
        /// NodeKeyName.
        /// </summary>
        internal ProjectSetupNodeBase(IProjectNode parent, string nodeKeyName) : base(parent)
        {
            NodeKeyName = nodeKeyName;
        }

        /// <summary>
        /// Setting SectionName renames the node key as well; this class has no separate
        /// section-name storage.
        /// </summary>
        public override string SectionName
        {
            get
            {
                return NodeKeyName;
            }
            set
            {
                NodeKeyName = value;
            }
        }
    }

    class SetupCoordinateSystemPfsNode : ProjectSetupNodeBase
    {
        internal SetupCoordinateSystemPfsNode(IProjectNode parent, string sectionName)
            : base(parent, sectionName)
        {
        }

        protected override void ReadData(nint targetHandle)
        {
            // Data is only created when missing; a ProjectData of another type is kept, the cast
            // below yields null and no keyword is read, though base.ReadData still runs.
            if (ProjectData == null)
                ProjectData = new ProjectCoordinateSystemData();            
            var dataObj = ProjectData as ProjectCoordinateSystemData;
            if (dataObj != null)
            {
                dataObj.ApplyToDEM = PfsHelp.PfsHelpFunctionCommon.PfsReadParam<bool>(targetHandle, "ApplyToDEM", 1, 1, false);
                dataObj.WorkWithLocalSystem = PfsHelp.PfsHelpFunctionCommon.PfsReadParam<bool>(targetHandle, "WorkWithLocalSystem", 1, 1, false);
                dataObj.MapProjection = PfsHelp.PfsHelpFunctionCommon.PfsReadParam<string>(targetHandle, "MapProjection", 1, 1, string.Empty);
                // FileLocation is a filename entry, read with PfsReadFilename to match
                // PfsWriteFilename in WriteData.
                dataObj.FileLocation = PfsHelp.PfsHelpFunctionCommon.PfsReadFilename(targetHandle, "FileLocation", 1, 1, string.Empty);
            }
            base.ReadData(targetHandle);
        }

        protected override void WriteData(nint targetHandle)
        {
           
            // Nothing is created on write: without a ProjectCoordinateSystemData only
            // base.WriteData runs.
            var dataObj = ProjectData as ProjectCoordinateSystemData;
            if (dataObj != null)
            {
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "ApplyToDEM", dataObj.ApplyToDEM);
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "WorkWithLocalSystem", dataObj.WorkWithLocalSystem);
                // Turns null into string.Empty and stores it back on the data object, so writing
                // also changes the in-memory value; an empty string stays empty and any other text
                // is kept as is.
                dataObj.MapProjection = string.IsNullOrEmpty(dataObj.MapProjection) ? string.Empty : dataObj.MapProjection;
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "MapProjection", dataObj.MapProjection);
                PfsHelp.PfsHelpFunctionCommon.PfsWriteFilename(targetHandle, "FileLocation", dataObj.FileLocation);
            }
            base.WriteData(targetHandle);
        }
    }

    class SetupDescriptionPfsNode : ProjectSetupNodeBase
    {
        internal SetupDescriptionPfsNode(IProjectNode parent, string sectionName)
            : base(parent, sectionName)
        {
        }

        protected override void ReadData(nint targetHandle)
        {
            // Same lazy creation as the coordinate node; a data object of another type means
            // nothing is read.
            if (ProjectData == null)
                ProjectData = new ProjectDescriptionData();            
           var dataObj = ProjectData as ProjectDescriptionData;
            if (dataObj != null)
            {
                dataObj.Description = PfsHelp.PfsHelpFunctionCommon.PfsReadParam<string>(targetHandle, "Description", 1, 1, string.Empty);
                dataObj.Title = PfsHelp.PfsHelpFunctionCommon.PfsReadParam<string>(targetHandle, "Title", 1, 1, string.Empty);
            }
            base.ReadData(targetHandle);
        }

        protected override void WriteData(nint targetHandle)
        {
            var dataObj = ProjectData as ProjectDescriptionData;
            if (dataObj != null)
            {
                // A null Description or Title is written as an empty string, so after a save and
                // reload it comes back as "" rather than null.
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Description", dataObj.Description ?? string.Empty);
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Title", dataObj.Title ?? string.Empty);
            }
            base.WriteData(targetHandle);
        }
    }

    class SetupModuleSelectionPfsNode : ProjectSetupNodeBase
    {
        internal SetupModuleSelectionPfsNode(IProjectNode parent, string sectionName)
            : base(parent, sectionName)
        {
        }

        protected override void ReadData(nint targetHandle)
        {
            if (ProjectData == null)
                ProjectData = new ProjectModuleSelectionData();
            var dataObj = ProjectData as ProjectModuleSelectionData;
            if (dataObj != null)
            {
                // Same keywords and password handling as the root node's ReadData, but here
                // WaterDistribute and CollectionSystem are read from the file rather than fixed.
                dataObj.DBType = (DBTypes)PfsHelp.PfsHelpFunctionCommon.PfsReadParam<int>(targetHandle, "DBType", 1, 1, 0);
                dataObj.ServerName = PfsHelp.PfsHelpFunctionCommon.PfsReadParam<string>(targetHandle, "ServerName", 1, 1,
                    string.Empty);
                dataObj.DBName = PfsHelp.PfsHelpFunctionCommon.PfsReadParam<string>(targetHandle, "DBName", 1, 1, string.Empty);
                dataObj.UserName = PfsHelp.PfsHelpFunctionCommon.PfsReadParam<string>(targetHandle, "UserName", 1, 1,
                    string.Empty);
                // The stored password goes through UnprotectPassword, mirroring ProtectPassword in
                // WriteData; changing one side alone stops saved passwords from loading back.
                dataObj.Password = UnprotectPassword(PfsHelp.PfsHelpFunctionCommon.PfsReadParam<string>(targetHandle, "Password", 1, 1,
                    string.Empty));
                dataObj.DBFilePath = PfsHelp.PfsHelpFunctionCommon.PfsReadFilename(targetHandle, "DBFilePath", 1, 1,
                    string.Empty);
                dataObj.Port = PfsHelp.PfsHelpFunctionCommon.PfsReadParam<int>(targetHandle, "Port", 1, 1, 0);
                dataObj.WaterDistribute = PfsHelp.PfsHelpFunctionCommon.PfsReadParam<bool>(targetHandle, "WaterDistribute", 1, 1, false);
                dataObj.CollectionSystem = PfsHelp.PfsHelpFunctionCommon.PfsReadParam<bool>(targetHandle, "CollectionSystem", 1, 1, false);
            }
            base.ReadData(targetHandle);
        }

        protected override void WriteData(nint targetHandle)
        {
            var dataObj = ProjectData as ProjectModuleSelectionData;
            if (dataObj != null)
            {
                // Keywords are written in the same order ReadData lists them, although ReadData
                // finds each one by name.
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "DBType", dataObj.DBType);
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "ServerName", dataObj.ServerName);
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "DBName", dataObj.DBName);
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "UserName", dataObj.UserName);
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Password", ProtectPassword(dataObj.Password));
                PfsHelp.PfsHelpFunctionCommon.PfsWriteFilename(targetHandle, "DBFilePath", dataObj.DBFilePath);
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Port", dataObj.Port);
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "WaterDistribute", dataObj.WaterDistribute);
                PfsHelp.PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "CollectionSystem", dataObj.CollectionSystem);
            }
            base.WriteData(targetHandle);
        }
    }

    class SetupNaturalChannelNode : ProjectSetupNodeBase
    {
        internal SetupNaturalChannelNode(IProjectNode parent, string sectionName)
            : base(parent, sectionName)
        {
        }

        protected override void ReadData(nint targetHandle)
        {
            // Lazy creation as in the other setup nodes.
            if (ProjectData == null)
                ProjectData = new ProjectNaturalChannelData();
            var dataObj = ProjectData as ProjectNaturalChannelData;
            if (dataObj != null)
            {
                // The channel file path is stored under file_path as a filename entry and written
                // back with PfsWriteFilename.
                dataObj.FilePath = PfsHelp.PfsHelpFunctionCommon.PfsReadFilename(targetHandle, "file_path", 1, 1, string.Empty);
            }

            base.ReadData(targetHandle);
        }

        protected override void WriteData(nint targetHandle)
        {
            var dataObj = ProjectData as ProjectNaturalChannelData;
            if (dataObj != null)
            {
                PfsHelp.PfsHelpFunctionCommon.PfsWriteFilename(targetHandle, "file_path", dataObj.FilePath);
            }

            // The base call runs even when the data is missing or of another type.
            base.WriteData(targetHandle);
        }
    }
}
