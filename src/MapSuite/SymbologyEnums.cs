namespace LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface
{
    /// <summary>
    /// How a feature class is symbolized.
    /// </summary>
    public enum SymbologyOption
    {
        /// <summary>Use the configured setting.</summary>
        UseConfiguredSetting = 0
    }

    /// <summary>
    /// Which features a symbol applies to, kept as the file's integer.
    /// </summary>
    public enum SymbolScope
    {
    }

    /// <summary>
    /// How a feature is drawn.
    /// </summary>
    public enum FeatureType
    {
        /// <summary>Default drawing.</summary>
        Default = 0,
        /// <summary>Point.</summary>
        Point = 1,
        /// <summary>Polyline.</summary>
        Polyline = 2,
        /// <summary>Polygon.</summary>
        Polygon = 3,
        /// <summary>Filled with an outline.</summary>
        FillOutline = 4,
        /// <summary>Drawn through a colour filter.</summary>
        ColorFilter = 5
    }

    /// <summary>
    /// How a symbol is drawn.
    /// </summary>
    public enum SymbolStyle
    {
        /// <summary>Vector symbol.</summary>
        Vector = 0,
        /// <summary>Cross symbol.</summary>
        Cross = 1,
        /// <summary>Bitmap drawn once.</summary>
        OneTime = 2
    }

    /// <summary>
    /// Where the direction arrow of a line is drawn.
    /// </summary>
    public enum PositionOfArrow
    {
        /// <summary>At the end of the line.</summary>
        End = 1
    }

    /// <summary>
    /// Kind of a feature file, kept as the file's integer.
    /// </summary>
    public enum CustomFeatureFileType
    {
    }

    /// <summary>
    /// Kind of a background map, kept as the file's integer.
    /// </summary>
    public enum BackgroundMapType
    {
    }

    /// <summary>
    /// Style of an online background map, kept as the file's integer.
    /// </summary>
    public enum GoogleMapStyle
    {
    }

    /// <summary>
    /// Palette choice of an MZ chart raster, kept as the file's integer.
    /// </summary>
    public enum ColorPaletteOption
    {
    }

    /// <summary>
    /// Kind of an MZ chart raster, kept as the file's integer.
    /// </summary>
    public enum CustomMzChartRasterType
    {
    }

    /// <summary>
    /// Kind of a colour raster, kept as the file's integer.
    /// </summary>
    public enum CustomThinkGeoRasterType
    {
    }

    /// <summary>
    /// Kind of a custom label, kept as the file's integer.
    /// </summary>
    public enum CustomLabelType
    {
    }

    /// <summary>
    /// Coordinate kind of a custom label's position, kept as the file's integer.
    /// </summary>
    public enum CustomLabelCoordinate
    {
    }
}
