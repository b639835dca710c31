/*
 * Shared read and write logic for result-view node loaders. Which keywords are handled depends on
 * the interfaces ProjData implements. IProjectResultTsData brings id, name, title and valid, while
 * IHybirdProjectData brings node_type, is_list and sub_count. Subclasses provide NodeType and
 * InitProjectData, and call the base before adding their own keywords.
 */
using System;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.ResultViewCommon;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.ResultViewLoader.PfsLoader
{
    public class ResultViewPfsLoaderBase : PfsLoaderBase
    {
        public ResultViewPfsLoaderBase(ProjectNodeData.Interface.IProjectData projData)
            : base(projData)
        {
            ProjData = projData;
        }
        /// <summary>
        /// Base loaders report None, which PfsResultViewNodeBase does not map to any loader.
        /// </summary>
        public virtual ResultViewNodeTypeEnum NodeType
        {
            get { return ResultViewNodeTypeEnum.None; }
        }
        /// <summary>
        /// Hook for subclasses. In the base class it does nothing, so ProjData stays null.
        /// </summary>
        protected virtual void InitProjectData()
        {

        }
        public override void ReadData(IntPtr targetHandle)
        {
            // Data is created lazily, only when the loader was given none.
            if (ProjData == null)
            {
                InitProjectData();
            }
            IProjectResultTsData projData = ProjData as IProjectResultTsData;
            if (projData != null)
            {
                projData.Id = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "id", 1, 1, Guid.Empty);
                projData.Name = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "name", 1, 1, "");
                projData.Title = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "title", 1, 1, "");
                // A node without a valid keyword reads as valid.
                projData.Valid = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "valid", 1, 1, true);
            }
            IHybirdProjectData hybirdProjData = ProjData as IHybirdProjectData;
            if (hybirdProjData != null)
            {
                hybirdProjData.Type = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "node_type", 1, 1, 0);
                hybirdProjData.IsList = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "is_list", 1, 1, false);
                // sub_count is read only for list nodes. For other nodes SubnodeCount keeps its
                // previous value.
                if (hybirdProjData.IsList)
                {
                    hybirdProjData.SubnodeCount = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "sub_count", 1, 1, 0);
                }
            }
        }
        public override void WriteData(IntPtr targetHandle)
        {
            // Unlike ReadData, this never creates data. With null ProjData nothing is written.
            IProjectResultTsData projData = ProjData as IProjectResultTsData;
            if (projData != null)
            {
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "id", projData.Id);
                // Null name or title is written as an empty string.
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "name", projData.Name ?? string.Empty);
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "title", projData.Title ?? string.Empty);
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "valid", projData.Valid);
            }
            IHybirdProjectData hybirdProjData = ProjData as IHybirdProjectData;
            if (hybirdProjData != null)
            {
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "node_type", hybirdProjData.Type);
                // is_list and sub_count are written only for lists. On read, the missing is_list
                // defaults to false, so a non-list node round-trips correctly.
                if (hybirdProjData.IsList)
                {
                    PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "sub_count", hybirdProjData.SubnodeCount);
                    PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "is_list", hybirdProjData.IsList);
                }
            }
        }
    }
}
