using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SetupCommon;

namespace LANNOLOR.Welrilio.ProjectNodeData.ProjectCommon
{
    /// <summary>
    /// The project's own settings: database connection and global options.
    /// </summary>
    public class ProjectRootData : IProjectData
    {
        /// <summary>Gets or sets the database connection.</summary>
        public ProjectModuleSelectionData ModuleData { get; set; } = new ProjectModuleSelectionData();

        /// <summary>Gets or sets the global options.</summary>
        public ProjectGlobalOptions GlobalOptions { get; set; } = new ProjectGlobalOptions();
    }

    /// <summary>
    /// Global options of the project.
    /// </summary>
    public class ProjectGlobalOptions
    {
        /// <summary>Gets or sets whether a warning is shown when the scenario changes.</summary>
        public bool ShowWarningOnScenarioChange { get; set; }

        /// <summary>Gets or sets whether the editors share a single style.</summary>
        public bool SingleEditorStyle { get; set; }
    }
}
