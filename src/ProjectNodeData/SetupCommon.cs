using LANNOLOR.Welrilio.ProjectNodeData.Interface;

namespace LANNOLOR.Welrilio.ProjectNodeData.SetupCommon
{
    /// <summary>
    /// Database connection of the model.
    /// </summary>
    public class ProjectModuleSelectionData : IProjectData
    {
        /// <summary>Gets or sets the database type.</summary>
        public DBTypes DBType { get; set; }

        /// <summary>Gets or sets the server name.</summary>
        public string ServerName { get; set; }

        /// <summary>Gets or sets the database name.</summary>
        public string DBName { get; set; }

        /// <summary>Gets or sets the user name.</summary>
        public string UserName { get; set; }

        /// <summary>Gets or sets the password.</summary>
        public string Password { get; set; }

        /// <summary>Gets or sets the database file path.</summary>
        public string DBFilePath { get; set; }

        /// <summary>Gets or sets the server port.</summary>
        public int Port { get; set; }

        /// <summary>Gets or sets whether the model is a water distribution model.</summary>
        public bool WaterDistribute { get; set; }

        /// <summary>Gets or sets whether the model is a collection system model.</summary>
        public bool CollectionSystem { get; set; }
    }

    /// <summary>
    /// Simulation modules enabled in the model.
    /// </summary>
    public class ProjectSimulationModule : IProjectData
    {
        /// <summary>Gets or sets the module type.</summary>
        public int ModuleType { get; set; }

        /// <summary>Gets or sets whether the collection system is enabled.</summary>
        public bool EnableCollectionSystem { get; set; }

        /// <summary>Gets or sets whether water quality is enabled.</summary>
        public bool EnableWaterQuality { get; set; }

        /// <summary>Gets or sets whether process description is enabled.</summary>
        public bool EnableProcessDesc { get; set; }

        /// <summary>Gets or sets whether long time statistics are enabled.</summary>
        public bool EnableLongTimeStat { get; set; }

        /// <summary>Gets or sets whether real time control is enabled.</summary>
        public bool EnableRealTimeControl { get; set; }

        /// <summary>Gets or sets whether sediment transport is enabled.</summary>
        public bool EnableSedTransport { get; set; }

        /// <summary>Gets or sets whether 2D overland flow is enabled.</summary>
        public bool Enable2DOverland { get; set; }

        /// <summary>Gets or sets whether rainfall is enabled.</summary>
        public bool EnableRainFall { get; set; }

        /// <summary>Gets or sets whether surface runoff is enabled.</summary>
        public bool EnableSurfaceRunoff { get; set; }
    }

    /// <summary>
    /// Description of the project.
    /// </summary>
    public class ProjectDescriptionData : IProjectData
    {
        /// <summary>Gets or sets the description.</summary>
        public string Description { get; set; }

        /// <summary>Gets or sets the title.</summary>
        public string Title { get; set; }
    }

    /// <summary>
    /// Coordinate system of the project.
    /// </summary>
    public class ProjectCoordinateSystemData : IProjectData
    {
        /// <summary>Gets or sets whether the projection applies to the DEM.</summary>
        public bool ApplyToDEM { get; set; }

        /// <summary>Gets or sets whether a local system is used.</summary>
        public bool WorkWithLocalSystem { get; set; }

        /// <summary>Gets or sets the map projection.</summary>
        public string MapProjection { get; set; }

        /// <summary>Gets or sets the projection file.</summary>
        public string FileLocation { get; set; }
    }

    /// <summary>
    /// Natural channel file of the project.
    /// </summary>
    public class ProjectNaturalChannelData : IProjectData
    {
        /// <summary>Gets or sets the file path.</summary>
        public string FilePath { get; set; }
    }
}
