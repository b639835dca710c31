using System.Collections.Generic;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.Interface
{
    /// <summary>
    /// The module loaders a project file operator can hold.
    /// </summary>
    public enum ProjectFileReaderEnum
    {
        /// <summary>Simulation setup.</summary>
        Setup,
        /// <summary>Result view tree.</summary>
        ResultView,
        /// <summary>Default values of tables.</summary>
        DefaultValues,
        /// <summary>Map layers and their symbology.</summary>
        Maps,
        /// <summary>User-defined columns.</summary>
        UserDefinedColumn,
        /// <summary>Profile plots.</summary>
        ProfilePlot
    }

    /// <summary>
    /// Reads and writes one module's sections of the project file.
    /// </summary>
    public interface IProjectModuleReader
    {
        /// <summary>
        /// Gets the root node of the active model type.
        /// </summary>
        IProjectModuleRootNode ActiveRootNode { get; }

        /// <summary>
        /// Gets every root node of the module.
        /// </summary>
        IEnumerable<IProjectModuleRootNode> ProjectModuleRootNodes { get; }

        /// <summary>
        /// Sets the active model type.
        /// </summary>
        /// <param name="modelType">Model type.</param>
        void SetActiveModelType(ModuleRootNodeModelType modelType);

        /// <summary>
        /// Gets the data read for a root node type, keyed by section name.
        /// </summary>
        /// <param name="moduleType">Root node type.</param>
        Dictionary<string, IProjectData> GetReadData(ModuleRootNodeModelType moduleType);

        /// <summary>
        /// Gets the data read for the active model type, keyed by section name.
        /// </summary>
        Dictionary<string, IProjectData> GetActiveModelReadDatas();

        /// <summary>
        /// Sets the data to write for a root node type, keyed by section name.
        /// </summary>
        /// <param name="data">Data keyed by section name.</param>
        /// <param name="moduleType">Root node type.</param>
        void SetWriteData(Dictionary<string, IProjectData> data, ModuleRootNodeModelType moduleType);
    }
}
