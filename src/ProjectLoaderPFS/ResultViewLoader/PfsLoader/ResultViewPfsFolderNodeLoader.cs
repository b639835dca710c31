/*
 * Loader for a result-view folder node. A folder carries only the keys handled by
 * ResultViewPfsLoaderBase, so reading and writing defer to the base. InitProjectData supplies a
 * ProjectResultFolderData when the loader was built with null data.
 */
using System;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectNodeData.ResultViewCommon;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.ResultViewLoader.PfsLoader
{
    public class ResultViewPfsFolderNodeLoader : ResultViewPfsLoaderBase
    {
        public ResultViewPfsFolderNodeLoader(ProjectNodeData.Interface.IProjectData projectData)
            : base(projectData)
        {
        }
        /// <summary>
        /// PfsResultViewNodeBase maps FolderNode to this loader.
        /// </summary>
        public override ResultViewNodeTypeEnum NodeType
        {
            get { return ResultViewNodeTypeEnum.FolderNode; }
        }
        protected override void InitProjectData()
        {
            ProjData = new ProjectResultFolderData();
        }

        public override void ReadData(IntPtr targetHandle)
        {
            base.ReadData(targetHandle);
        }

        public override void WriteData(IntPtr targetHandle)
        {
            base.WriteData(targetHandle);
        }
    }
}
