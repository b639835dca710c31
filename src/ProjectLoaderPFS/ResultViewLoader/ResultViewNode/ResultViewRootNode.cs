using System;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectLoaderPFS.ResultViewLoader.PfsLoader;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.ResultViewCommon;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.ResultViewLoader.ResultViewNode
{
/// ************************************************************************
/// <summary>
/// Class ResultViewFileNode
/// </summary>
/// ************************************************************************
    class ResultViewFileNode : PfsNodeBase
    {
        /// <summary>
        /// Adds nothing to PfsNodeBase; it only makes the parent-node constructor available inside
        /// this assembly.
        /// </summary>
        internal ResultViewFileNode(IProjectNode parentNode):base(parentNode)
        {}
    }

    /// ************************************************************************
    /// <summary>
    /// Class ResultViewRootNode
    /// </summary>
    /// ************************************************************************
    class ResultViewRootNode : ProjectModuleHybirdRootNodeBase
    {
        #region constructor
        /// ****************************************************************
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentNode">Parent node</param>
        /// <param name="sectionKeyName">Section name</param>
        /// ****************************************************************
        public ResultViewRootNode(IProjectNode parentNode, string sectionKeyName):base(parentNode, sectionKeyName)
        {}
        #endregion

        /// ****************************************************************
        /// <summary>
        /// Inits nodes dictionary
        /// </summary>
        /// ****************************************************************
        protected override void InitNodesDictionary()
        {
            // The root registers itself in its own node dictionary under its section name. No sub
            // nodes are added here, unlike the setup roots.
            Nodes.Add(SectionName, this);
        }

        /// ****************************************************************
        /// <summary>
        /// Inits root data
        /// </summary>
        /// ****************************************************************
        protected override void InitRootData()
        {
            // Each root starts with a new results data object. Every loader returned by
            // GetPfsNodeLoader is bound to this same instance.
            ProjectData = new ProjectResultRootData();
        }

        /// ****************************************************************
        /// <summary>
        /// Gets pfs node loader
        /// </summary>
        /// <param name="type">Node type</param>
        /// <param name="otherInfo">Other infomation got from project file to switch sub type loader</param>
        /// <returns>Retreatd pfs node loader</returns>
        /// ****************************************************************
        public override IPfsNodeLoader GetPfsNodeLoader(int type, string otherInfo)
        {
            // type and otherInfo are not used. Every request returns a new root loader bound to
            // this root's ProjectData, whatever node type the file names.
            return new ResultViewPfsRootNodeLoader(ProjectData);
        }

        /// ****************************************************************
        /// <summary>
        /// Creates a sub hybird node
        /// </summary>
        /// <returns>Created a hybird node</returns>
        /// ****************************************************************
        public override IProjectHybirdNode NewSubHybirdNode()
        {
            // Each call builds a new, separate sub node whose parent is this root.
            return new PfsResultViewNodeBase(this);
        }

        /// ****************************************************************
        /// <summary>
        /// Gets pfs node loader from project file
        /// </summary>
        /// <param name="targetHandle"></param>
        /// <returns>Retreated pfs node loader</returns>
        /// ****************************************************************
        protected override IPfsNodeLoader GetPfsLoaderFromProjectFile(nint targetHandle)
        {
            // node_type is read as an int with -1 as the fallback. Nothing else is read from the
            // file, so otherInfo is passed on as null.
            var type = PfsHelpFunctionCommon.PfsReadParam<int>(targetHandle, "node_type", 1, 1, -1);
            return GetPfsNodeLoader(type, null);
        }
    }


}
