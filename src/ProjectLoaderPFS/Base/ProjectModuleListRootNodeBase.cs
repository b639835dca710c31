using System;
using System.Collections.Generic;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.Base
{
    /// <summary>
    /// Defines a <see cref="PfsListNodeBase{T}"/>. 
    /// This is a base class for all module list root node.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <remarks>
    /// Inherits <see cref="PfsListNodeBase{T}"/>.
    /// Implements <see cref="IProjectModuleRootNode"/>.
    /// </remarks>
    public abstract class ProjectModuleListRootNodeBase<T>:PfsListNodeBase<T>,IProjectModuleRootNode
        where T:class, IProjectNode
    {
        private readonly Dictionary<string, IProjectNode> _dicNodes = new Dictionary<string, IProjectNode>();
        
        /// <summary>
        /// Called from the base constructor after SecName is set and before the derived constructor
        /// body runs.
        /// </summary>
        protected abstract void InitNodesDictionary();
        
        protected abstract void InitRootData();

        /// <summary>
        /// Initializes a new instance of <see cref="ProjectModuleListRootNodeBase{T}"/> class.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="sectionKeyName">Name of the section key.</param>
        protected ProjectModuleListRootNodeBase(IProjectNode parentNode, string sectionKeyName)
            : base(parentNode)
        {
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
            ClearSubNodes();
            // Dictionary.Add throws if SectionName is already a key, so this entry must be absent
            // at the start of each read. Here the entry is added before InitRootData, which is the
            // reverse of the hybrid root's order.
            _dicNodes.Add(SectionName, this);
            // InitRootData runs only when no data exists yet. A later read reuses the current
            // ProjectData.
            if (ProjectData == null)
            {
                InitRootData();
            }
            base.ReadData(targetHandle);
        }

    }
}
