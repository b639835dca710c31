/*
 * Result-view tree node that picks its loader from the node_type keyword. FileNode and FolderNode
 * get their loaders, built over this node's ProjectData, and any other value gets no loader. Child
 * nodes created through NewSubHybirdNode are of this same type.
 */
using System;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectLoaderPFS.ResultViewLoader.PfsLoader;
using LANNOLOR.Welrilio.ProjectNodeData.ResultViewCommon;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.ResultViewLoader.ResultViewNode
{
    public class PfsResultViewNodeBase : PfsHybirdNodeBase
    {
        public PfsResultViewNodeBase(IProjectNode parentNode) : base(parentNode)
        {
        }

        public override IPfsNodeLoader GetPfsNodeLoader(int type, string otherInfo)
        {
            // The int is cast straight to the enum, so any integer is accepted here.
            ResultViewNodeTypeEnum resultViewType = (ResultViewNodeTypeEnum) type;
            switch (resultViewType)
            {
                case ResultViewNodeTypeEnum.FileNode:
                    return new ResultViewPfsFileNodeLoader(ProjectData);
               case ResultViewNodeTypeEnum.FolderNode:
                    return new ResultViewPfsFolderNodeLoader(ProjectData);
              // Covers None, unknown values and the -1 read from a file without node_type.
              default:
                    return null;
            }
        }

        public override IProjectHybirdNode NewSubHybirdNode()
        {
            // The new child is parented to this node.
            return new PfsResultViewNodeBase(this);
        }

        protected override IPfsNodeLoader GetPfsLoaderFromProjectFile(IntPtr targetHandle)
        {
            // A missing node_type gives -1, which resolves to no loader.
            int type = PfsHelpFunctionCommon.PfsReadParam<int>(targetHandle, "node_type", 1, 1, -1);
            return GetPfsNodeLoader(type, null);
        }
    }
}
