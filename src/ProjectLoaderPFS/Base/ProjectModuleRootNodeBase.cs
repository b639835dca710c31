using System.Collections.Generic;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;


namespace LANNOLOR.Welrilio.ProjectLoaderPFS.Base
{
    /// <summary>
    /// Defines a <see cref="PfsNodeBase"/>. 
    /// This is a base class for all module root node, where must have the <see cref="Nodes"/> which keeps all section nodes key and its <see cref="IProjectNode"/> instance.
    /// </summary>
    /// <remarks>
    /// Inherits <see cref="PfsNodeBase"/>.
    /// Implements <see cref="IProjectModuleRootNode"/>.
    /// </remarks>
    public abstract class ProjectModuleRootNodeBase : PfsNodeBase,IProjectModuleRootNode
    {
        private readonly Dictionary<string,IProjectNode> _dicNodes = new Dictionary<string, IProjectNode>();

        /// <summary>
        /// Called from the base constructor, so an override runs before the derived constructor
        /// body and must not rely on fields that body sets.
        /// </summary>
        protected abstract void InitNodesDictionary();

        /// <summary>
        /// Initializes a new instance of <see cref="ProjectModuleRootNodeBase"/> class.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="sectionKeyName">Name of the section key.</param>
        protected ProjectModuleRootNodeBase(IProjectNode parentNode, string sectionKeyName)
            :base(parentNode)
        {
            // SecName is assigned before InitNodesDictionary so the override can already read
            // SectionName.
            SecName = sectionKeyName;
            InitNodesDictionary();
        }

        /// <summary>
        /// Gets nodes dictionary, this dictionary is aggregation of keys of all subnodes. the values are the instance of the subnode.
        /// </summary>
        public Dictionary<string, IProjectNode> Nodes
        {
            get
            {
                return _dicNodes;
            }
        }

        /// <summary>
        /// No-op by default. The hybrid and list root bases make this abstract and call it before
        /// reading, but this class never calls it.
        /// </summary>
        protected virtual void InitRootData(){}
    }
}
