using System.Collections.Generic;
using LANNOLOR.LayoutIO;
using LANNOLOR.Welrilio.ProjectNodeData.ProjectCommon;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.Interface.Service
{
    /// <summary>
    /// Opens and saves a project file.
    /// </summary>
    public interface IProjectFileOperations
    {
        /// <summary>
        /// Gets the path of the file last read or written.
        /// </summary>
        string ProjectFilePath { get; }

        /// <summary>
        /// Gets the database connection and global options.
        /// </summary>
        ProjectRootData ProjectRootNodeData { get; }

        /// <summary>
        /// Gets the layout manager.
        /// </summary>
        CommonLayoutManager LayoutManager { get; }

        /// <summary>
        /// Gets the module loaders added.
        /// </summary>
        Dictionary<ProjectFileReaderEnum, IProjectModuleReader> ProjectModulesReaders { get; }

        /// <summary>
        /// Switches between the MUD and WD model type.
        /// </summary>
        /// <param name="wdModel">True for WD.</param>
        void SwithModelType(bool wdModel);

        /// <summary>
        /// Adds a module loader.
        /// </summary>
        /// <param name="content">Module type.</param>
        void AddModuleLoader(ProjectFileReaderEnum content);

        /// <summary>
        /// Removes all module loaders.
        /// </summary>
        void DeattachAllModuleLoader();

        /// <summary>
        /// Creates a new operator with no module loaders.
        /// </summary>
        IProjectFileOperations CreateNewProjectFileOperator();

        /// <summary>
        /// Removes all module loaders and forgets the file path.
        /// </summary>
        void Reset();

        /// <summary>
        /// Reads a project file.
        /// </summary>
        /// <param name="filePath">File path.</param>
        void Read(string filePath);

        /// <summary>
        /// Writes a project file.
        /// </summary>
        /// <param name="filePath">File path.</param>
        bool Write(string filePath);
    }
}
