using System.Collections.Generic;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;


namespace LANNOLOR.Welrilio.ProjectLoaderPFS.Base
{
    /// <summary>
    /// Defines <see cref="ProjectModuleReaderBase"/>.
    /// A base class containing all the <see cref="IProjectModuleRootNode"/> sorting by <see cref="ModuleRootNodeModelType"/>.
    /// </summary>
    /// <remarks>
    /// Implements <see cref="IProjectModuleReader"/>
    /// </remarks>
    internal abstract class ProjectModuleReaderBase : IProjectModuleReader
    {
        /// <summary>
        /// This starts as the enum's default value until SetActiveModelType is called.
        /// ActiveRootNode falls back if no root node exists for it.
        /// </summary>
        private ModuleRootNodeModelType _modelType;

        /// <summary>
        /// Initialize root node in up level
        /// </summary>
        public abstract void InitRoot();

        /// <summary>
        /// Gets the current model's <see cref="IProjectModuleRootNode"/> instance.
        /// This instance contains all read data in current model.
        /// </summary>
        public IProjectModuleRootNode ActiveRootNode
        {
            get 
            {
                // Lookup order is the active model type first, then Whole, and otherwise null. The
                // Whole entry serves every type that has no root node of its own.
                if (ModuleRootNodes.ContainsKey(_modelType))
                {
                    return ModuleRootNodes[_modelType];
                }
                else if (ModuleRootNodes.ContainsKey(ModuleRootNodeModelType.Whole))
                {
                    return ModuleRootNodes[ModuleRootNodeModelType.Whole];
                }
                return null;
            }
        }

        /// <summary>
        /// Gets all <see cref="IProjectModuleRootNode"/> instance.
        /// </summary>
        public IEnumerable<IProjectModuleRootNode> ProjectModuleRootNodes
        {
            // This is the dictionary's live value collection, so later additions to
            // ModuleRootNodes show up through it. Enumerating it while the dictionary changes
            // throws.
            get { return ModuleRootNodes.Values; }
        }

        /// <summary>
        /// Sets current model type.
        /// </summary>
        /// <param name="modelType">Model type ID <see cref="ModuleRootNodeModelType"/>.</param>
        public void SetActiveModelType(ModuleRootNodeModelType modelType)
        {
            _modelType = modelType;
        }

        /// <summary>
        /// Gets all the data which had been read from system.conf file.
        /// </summary>
        /// <param name="moduleType">module root node type</param>
        /// <returns>All the data loaded from project file</returns>
        public virtual Dictionary<string, IProjectData> GetReadData(ModuleRootNodeModelType moduleType)
        {
            Dictionary<string,IProjectData> dicTemp = new Dictionary<string, IProjectData>();
            // An unknown type or a null root node gives an empty dictionary, never null. Values
            // can be null when a node has no ProjectData.
            if(ModuleRootNodes.ContainsKey(moduleType) && ModuleRootNodes[moduleType]!=null)
                foreach (KeyValuePair<string, IProjectNode> pair in ModuleRootNodes[moduleType].Nodes)
                {
                    if (!dicTemp.ContainsKey(pair.Key))
                        dicTemp.Add(pair.Key, pair.Value.ProjectData);
                }

            return dicTemp;
        }
        /// <summary>
        /// Uses the active model type as set, with no fallback to Whole. It can therefore return an
        /// empty dictionary while ActiveRootNode still returns the Whole node.
        /// </summary>
        public Dictionary<string,IProjectData> GetActiveModelReadDatas()
        {
            return GetReadData(_modelType);
        }

        /// <summary>
        /// Sets the data which will be written, In order to write to project file (system.conf).
        /// In this method, <see cref="IProjectNode.SetWriteData"/> will be called to generate node tree.
        /// </summary>
        /// <param name="data">The data which will be write to the target <see cref="IProjectModuleRootNode"/> instance.</param>
        /// <param name="moduleType">The target model type</param>
        public virtual void SetWriteData(Dictionary<string, IProjectData> data, ModuleRootNodeModelType moduleType)
        {
            // A model type with no root node, or a null one, is ignored without error, and the
            // data is not written anywhere.
            if (ModuleRootNodes.ContainsKey(moduleType)&&ModuleRootNodes[moduleType]!=null)
            {
                ModuleRootNodes[moduleType].SetWriteData(data);
            }
        }

        /// <summary>
        /// Gets the dictionary which contains all the <see cref="IProjectModuleRootNode"/> instances.
        /// </summary>
        protected readonly Dictionary<ModuleRootNodeModelType, IProjectModuleRootNode> ModuleRootNodes = new Dictionary<ModuleRootNodeModelType, IProjectModuleRootNode>();
    }
}
