using System;
using System.Collections.Generic;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.LayoutIO.PfsHelp;


namespace LANNOLOR.Welrilio.ProjectLoaderPFS.Base
{
    /// <summary>
    /// Defines a <see cref="PfsHybirdNodeBase"/>. 
    /// This is a base class for all module root node which project data is hybird type
    /// </summary>
    /// <remarks>
    /// Inherits <see cref="PfsHybirdNodeBase"/>
    /// Implements <see cref="IProjectModuleRootNode"/>
    /// </remarks>
    internal abstract class ProjectModuleHybirdRootNodeBase : PfsHybirdNodeBase,IProjectModuleRootNode
    {
        private readonly Dictionary<string, IProjectNode> _dicNodes = new Dictionary<string, IProjectNode>();

        /// <summary>
        /// Called from the base constructor, so an override runs before the derived constructor
        /// body and sees those fields still unset.
        /// </summary>
        protected abstract void InitNodesDictionary();

        protected abstract void InitRootData();

        /// <summary>
        /// Creates a new instance of <see cref="ProjectModuleHybirdRootNodeBase"/> class.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="sectionKeyName">Name of the section key.</param>
        protected ProjectModuleHybirdRootNodeBase(IProjectNode parentNode, string sectionKeyName) : base(parentNode)
        {
            // SecName is set before InitNodesDictionary so the override can already use
            // SectionName.
            SecName = sectionKeyName;
            InitNodesDictionary();
        }

        /// <summary>
        /// Gets nodes dictionary, this dictionary is aggregation of keys of all subnodes. the values are the instance of the subnode.
        /// </summary>
        public Dictionary<string, IProjectNode> Nodes
        {
            get { return _dicNodes; }
        }

        /// <summary>
        /// Reads data from pfs file to <see cref="PfsNodeBase.ProjectData"/>.
        /// </summary>
        /// <param name="targetHandle">pfs handle</param>
        protected override void ReadData(IntPtr targetHandle)
        {
            // InitRootData runs only for the first read. Later reads start from the existing
            // ProjectData.
            if (ProjectData == null)
            {
                InitRootData();
            }
            ClearSubNodes();
            // Dictionary.Add throws if SectionName is already a key. That happens if
            // InitNodesDictionary added it or a previous read left it there.
            Nodes.Add(SectionName, this);
            // If the file has no node_type, this is -1, and that value must match no loader.
            var type = PfsHelpFunctionCommon.PfsReadParam<int>(targetHandle, "node_type", 1, 1, -1);
            IPfsNodeLoader loader = GetPfsNodeLoader(type, null);
            if(loader!=null)
                loader.ReadData(targetHandle);
            // If no loader matched, ProjectData stays as InitRootData or an earlier read left it.
            if (loader != null) ProjectData = loader.ProjectData;

            // The base read picks a second loader through GetPfsLoaderFromProjectFile. When it
            // matches, it replaces ProjectData again and adds one empty subnode per SubnodeCount.
            base.ReadData(targetHandle);
        }

        /// <summary>
        /// Sets write data into this project node instance.
        /// Using SectionName as keyword to search project data.
        /// </summary>
        /// <param name="data">As a write data source</param>
        public override void SetWriteData(Dictionary<string, IProjectData> data)
        {
            // A null dictionary, a missing key, or an entry that is not hybrid data changes
            // nothing, and existing subnodes are kept.
            if (data != null && data.ContainsKey(SectionName))
            {
                var projData = data[SectionName] as IHybirdProjectData;
                if (projData != null)
                {
                    // Unlike the base version, subnodes are cleared first so repeated calls do not
                    // accumulate. The data also need not be a list here.
                    ClearSubNodes();

                    ProjectData = projData;
                    int nCount = projData.SubnodeCount;
                    if (nCount > 0)
                    {
                        for (int i = 0; i < nCount; i++)
                        {
                            IProjectHybirdNode node = NewSubHybirdNode();
                            AddSubNode(node);
                            node.SetWriteData(data);
                        }
                    }
                }
            }
        }
    }
}
