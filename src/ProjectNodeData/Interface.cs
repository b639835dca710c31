namespace LANNOLOR.Welrilio.ProjectNodeData.Interface
{
    /// <summary>
    /// Data of one section of a project file.
    /// </summary>
    public interface IProjectData
    {
    }

    /// <summary>
    /// Kind of a module root node. Every module here keeps one root for the whole model,
    /// so the MUD and WD model types find that same root.
    /// </summary>
    public enum ModuleRootNodeModelType
    {
        /// <summary>Root for the whole model.</summary>
        Whole = 0,
        /// <summary>Collection system model.</summary>
        MUD = Whole,
        /// <summary>Water distribution model.</summary>
        WD = Whole,
        /// <summary>Setup module root.</summary>
        Setup = Whole,
        /// <summary>Result view module root.</summary>
        Results = Whole,
        /// <summary>Default values module root.</summary>
        DefaultValues = Whole,
        /// <summary>Maps module root.</summary>
        Symbology = Whole,
        /// <summary>User-defined columns module root.</summary>
        UserDefinedColumn = Whole,
        /// <summary>Root serving both model types.</summary>
        Both = Whole
    }

    /// <summary>
    /// Database type of the model's connection, kept as the file's integer.
    /// </summary>
    public enum DBTypes
    {
    }

    /// <summary>
    /// Kind of a map layer; the symbology loader is picked by it.
    /// </summary>
    public enum LayerCatogary
    {
        /// <summary>Overlay layer.</summary>
        OverlayLayer,
        /// <summary>1D network layer.</summary>
        ID1DLayer,
        /// <summary>External layer.</summary>
        ExternalLayer,
        /// <summary>2D result layer.</summary>
        Result2DLayer,
        /// <summary>MZ chart raster.</summary>
        MZChart,
        /// <summary>Feature file layer.</summary>
        FeatureFileData,
        /// <summary>Legend or custom labels.</summary>
        SpecialLayer,
        /// <summary>Image layer.</summary>
        Image,
        /// <summary>Background map.</summary>
        BackgroundMap,
        /// <summary>Raster data.</summary>
        RasterData,
        /// <summary>Point features.</summary>
        Point,
        /// <summary>Polyline features.</summary>
        Polyline,
        /// <summary>Polygon features.</summary>
        Polygon,
        /// <summary>Labels.</summary>
        Label,
        /// <summary>Wash-down map.</summary>
        WashDownMap,
        /// <summary>Image layer symbology.</summary>
        ImageLayer,
        /// <summary>Boundary conditions.</summary>
        Boundary,
        /// <summary>2D overland flow.</summary>
        Overland,
        /// <summary>Colour raster layer.</summary>
        ColorRasterLayer
    }

    /// <summary>
    /// Data of a map layer node.
    /// </summary>
    public interface IProjectSymbologyData : IProjectData
    {
        /// <summary>Gets or sets the layer name.</summary>
        string NodeKeyName { get; set; }

        /// <summary>Gets or sets the layer title.</summary>
        string NodeTitle { get; set; }

        /// <summary>Gets or sets whether the layer is shown.</summary>
        bool Visible { get; set; }

        /// <summary>Gets or sets the layer kind.</summary>
        LayerCatogary LayerCatogary { get; set; }

        /// <summary>Gets or sets whether the layer is a group of sub-layers.</summary>
        bool IsList { get; set; }

        /// <summary>Gets or sets the number of sub-layers.</summary>
        int SubnodeCount { get; set; }
    }
}
