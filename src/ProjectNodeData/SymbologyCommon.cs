using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using LANNOLOR.Generic.MikeZero.MzChart;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using ThinkGeo.MapSuite.Core;

namespace LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon
{
    #region Layer tree

    /// <summary>
    /// Data of a map layer node; its type is its layer kind, which picks its loader.
    /// </summary>
    public class ProjectSymbologyData : IProjectSymbologyData, IHybirdProjectData
    {
        /// <summary>Gets or sets the layer name.</summary>
        public string NodeKeyName { get; set; }

        /// <summary>Gets or sets the layer title.</summary>
        public string NodeTitle { get; set; }

        /// <summary>Gets or sets whether the layer is shown.</summary>
        public bool Visible { get; set; } = true;

        /// <summary>Gets or sets the layer kind.</summary>
        public LayerCatogary LayerCatogary { get; set; }

        /// <summary>Gets or sets whether the layer is a group of sub-layers.</summary>
        public bool IsList { get; set; }

        /// <summary>Gets or sets the number of sub-layers.</summary>
        public int SubnodeCount { get; set; }

        /// <summary>Gets or sets the layer kind as the node type.</summary>
        public int Type
        {
            get { return (int)LayerCatogary; }
            set { LayerCatogary = (LayerCatogary)value; }
        }
    }

    /// <summary>
    /// Root of the layer tree.
    /// </summary>
    public class ProjectSymbologyRootData : ProjectSymbologyData
    {
        /// <summary>Creates the root data, a list of layers.</summary>
        public ProjectSymbologyRootData()
        {
            IsList = true;
        }
    }

    /// <summary>
    /// Group of cross-section boundary condition layers.
    /// </summary>
    public class ProjectBoundaryConditionsData : ProjectSymbologyData
    {
    }

    /// <summary>
    /// Group of 2D overland flow layers.
    /// </summary>
    public class Project2DOverlandLayersData : ProjectSymbologyData
    {
    }

    #endregion

    #region Feature styles

    /// <summary>
    /// What every feature style holds.
    /// </summary>
    public abstract class SymbologyFeatureStyle : ISymbologyFeatureStyle
    {
        /// <summary>Gets or sets how the feature is drawn.</summary>
        public FeatureType FeatureType { get; set; }

        /// <summary>Gets or sets the fill colour.</summary>
        public Color FillColor { get; set; }

        /// <summary>Gets or sets the outline colour.</summary>
        public Color OutlineColor { get; set; }

        /// <summary>Gets or sets the transparency.</summary>
        public int Transparency { get; set; }
    }

    /// <summary>
    /// Style of a point feature.
    /// </summary>
    public class SymbologyPointFeatureStyle : SymbologyFeatureStyle, ISymbologyPointFeatureStyle
    {
        /// <summary>Gets or sets the point size.</summary>
        public float PointSize { get; set; }

        /// <summary>Gets or sets the point shape.</summary>
        public PointSymbolType PointStyle { get; set; }

        /// <summary>Gets or sets the outline thickness.</summary>
        public float OutlineThickness { get; set; }

        /// <summary>Gets or sets how the symbol is drawn.</summary>
        public SymbolStyle SymbolStyle { get; set; }

        /// <summary>Gets or sets the symbol's bitmap.</summary>
        public SymbologyPointBitmap Bitmap { get; set; }
    }

    /// <summary>
    /// Style of a polyline feature.
    /// </summary>
    public class SymbologyPolylineFeatureStyle : SymbologyFeatureStyle, ISymbologyImagePolylineFeatureStyle
    {
        /// <summary>Gets or sets the line's dash style.</summary>
        public LineDashStyle LineStyle { get; set; }

        /// <summary>Gets or sets the line thickness.</summary>
        public float LineThickness { get; set; }

        /// <summary>Gets or sets whether a direction arrow is drawn.</summary>
        public bool DrawDirectionArrow { get; set; }

        /// <summary>Gets or sets where the arrow is drawn.</summary>
        public PositionOfArrow PositionOfArrow { get; set; }

        /// <summary>Gets or sets whether the default symbology is used.</summary>
        public bool UserDefaultSymbology { get; set; }

        /// <summary>Gets or sets how the bitmap is drawn.</summary>
        public SymbolStyle SymbolStyle { get; set; }

        /// <summary>Gets or sets the bitmap.</summary>
        public SymbologyPointBitmap Bitmap { get; set; }
    }

    /// <summary>
    /// Style of a polygon feature.
    /// </summary>
    public class SymbologyPolygonFeatureStyle : SymbologyFeatureStyle, ISymbologyPolygonFeatureStyle
    {
        /// <summary>Gets or sets the outline's dash style.</summary>
        public LineDashStyle OutlineStyle { get; set; }

        /// <summary>Gets or sets the outline thickness.</summary>
        public float LineThickness { get; set; }
    }

    #endregion

    #region Network feature classes

    /// <summary>
    /// Symbology of a network feature class: symbol options, categories and labelling.
    /// </summary>
    public class ProjectBasicFeatureProperty : ProjectSymbologyData, ISymbologyBasicOptionScope, ISymbologyCategorySettings, ISymbologyLabel
    {
        /// <summary>Gets or sets whether symbols are shown.</summary>
        public bool ShowSymbol { get; set; } = true;

        /// <summary>Gets or sets the symbol expression.</summary>
        public string SymbolExpression { get; set; }

        /// <summary>Gets or sets the symbology option.</summary>
        public SymbologyOption SymbologyType { get; set; }

        /// <summary>Gets or sets the symbol scope.</summary>
        public SymbolScope SymbolScope { get; set; }

        /// <summary>Gets or sets the field the categories are taken from.</summary>
        public string SymbolField { get; set; }

        /// <summary>Gets or sets whether custom colours are used.</summary>
        public bool UseCustomColor { get; set; }

        /// <summary>Gets the categories.</summary>
        public List<ISymbologyCategorySetting> SpecifiedSymbols { get; } = new List<ISymbologyCategorySetting>();

        /// <summary>Gets or sets whether labels are shown.</summary>
        public bool LabelVisible { get; set; }

        /// <summary>Gets or sets the labelled field.</summary>
        public string LabelField { get; set; }

        /// <summary>Gets or sets the font size.</summary>
        public int FontSize { get; set; } = 4;

        /// <summary>Gets or sets the font colour.</summary>
        public Color FontColor { get; set; } = Color.Black;

        /// <summary>Gets or sets the graduated colour ramp.</summary>
        public SymbologyGraduatedColorSpecific GraduatedColorRamp { get; set; } = new SymbologyGraduatedColorSpecific();
    }

    /// <summary>
    /// Symbology of a point feature class.
    /// </summary>
    public class ProjectBasicPointProperty : ProjectBasicFeatureProperty, ISymbologyPointDefaultSetting
    {
        /// <summary>Gets the style of each symbology option.</summary>
        public Dictionary<SymbologyOption, ISymbologyPointFeatureStyle> PointStyles { get; } = new Dictionary<SymbologyOption, ISymbologyPointFeatureStyle>();

        /// <summary>Gets or sets the graduated size range.</summary>
        public SymbologyGraduatedSizeSpecific GraduatedSizeRange { get; set; } = new SymbologyGraduatedSizeSpecific();
    }

    /// <summary>
    /// Symbology of a polyline feature class.
    /// </summary>
    public class ProjectBasicPolylineProperty : ProjectBasicFeatureProperty, ISymbologyPolylineDefaultSetting
    {
        /// <summary>Gets the style of each symbology option.</summary>
        public Dictionary<SymbologyOption, ISymbologyPolylineFeatureStyle> PolylineStyles { get; } = new Dictionary<SymbologyOption, ISymbologyPolylineFeatureStyle>();

        /// <summary>Gets or sets the graduated thickness range.</summary>
        public SymbologyGraduatedSizeSpecific GraduatedThicknessRange { get; set; } = new SymbologyGraduatedSizeSpecific();
    }

    /// <summary>
    /// Symbology of a polygon feature class.
    /// </summary>
    public class ProjectBasicPolygonProperty : ProjectBasicFeatureProperty, ISymbologyPolygonDefaultSetting
    {
        /// <summary>Gets the style of each symbology option.</summary>
        public Dictionary<SymbologyOption, ISymbologyPolygonFeatureStyle> PolygonStyles { get; } = new Dictionary<SymbologyOption, ISymbologyPolygonFeatureStyle>();
    }

    #endregion

    #region Other layer kinds

    /// <summary>
    /// Symbology of a feature file layer.
    /// </summary>
    public class ProjectFeatureFileLayerSymbologyData : ProjectSymbologyData, IFeatureFileLayerSymbology
    {
        /// <summary>Gets or sets whether the projection is read from a file.</summary>
        public bool IsProjFile { get; set; }

        /// <summary>Gets or sets the projection.</summary>
        public string Projection { get; set; }

        /// <summary>Gets or sets the title.</summary>
        public string Title { get; set; }

        /// <summary>Gets or sets the feature file.</summary>
        public string FileName { get; set; }

        /// <summary>Gets or sets the feature file's kind.</summary>
        public CustomFeatureFileType FeatureFileType { get; set; }

        /// <summary>Gets or sets the style of point features.</summary>
        public ISymbologyPointFeatureStyle PointSymbology { get; set; } = new SymbologyPointFeatureStyle();

        /// <summary>Gets or sets the style of polyline features.</summary>
        public ISymbologyPolylineFeatureStyle PolylineSymbology { get; set; } = new SymbologyPolylineFeatureStyle();

        /// <summary>Gets or sets the style of polygon features.</summary>
        public ISymbologyPolygonFeatureStyle PolygonSymbology { get; set; } = new SymbologyPolygonFeatureStyle();
    }

    /// <summary>
    /// Symbology of a background map.
    /// </summary>
    public class ProjectBackgroundMapData : ProjectSymbologyData, IBackgroundMapProps
    {
        /// <summary>Gets or sets the map kind.</summary>
        public BackgroundMapType MapType { get; set; }

        /// <summary>Gets or sets the online map style.</summary>
        public GoogleMapStyle GoogleMapStyle { get; set; }

        /// <summary>Gets or sets whether shape files use a colour ramp.</summary>
        public bool ShapeFileColorRamp { get; set; }
    }

    /// <summary>
    /// Symbology of an MZ chart raster.
    /// </summary>
    public class ProjectMzChartRasterSymbologyData : ProjectSymbologyData, IMzChartRasterSymbology
    {
        /// <summary>Gets or sets the coordinate system.</summary>
        public string CoordinateSystem { get; set; }

        /// <summary>Gets or sets the unit of the z values.</summary>
        public int ZValueUnitEnum { get; set; }

        /// <summary>Gets or sets the item number.</summary>
        public int ItemNo { get; set; } = 1;

        /// <summary>Gets or sets the title.</summary>
        public string Title { get; set; }

        /// <summary>Gets or sets the raster file.</summary>
        public string FileName { get; set; }

        /// <summary>Gets or sets the palette choice.</summary>
        public ColorPaletteOption ColorPaletteOption { get; set; }

        /// <summary>Gets or sets the transparency.</summary>
        public int Transparency { get; set; } = 50;

        /// <summary>Gets or sets the raster kind.</summary>
        public CustomMzChartRasterType MzChartRasterType { get; set; }

        /// <summary>Gets or sets the palette.</summary>
        public MzPalette Palette { get; set; } = new MzPalette();
    }

    /// <summary>
    /// Symbology of an image layer.
    /// </summary>
    public class ProjectImageLayerSymbologyData : ProjectSymbologyData, IImageLayerSymbology
    {
        /// <summary>Gets or sets whether a world file places the image.</summary>
        public bool UseWorldFile { get; set; }

        /// <summary>Gets or sets the title.</summary>
        public string Title { get; set; }

        /// <summary>Gets or sets the image file.</summary>
        public string FileName { get; set; }

        /// <summary>Gets or sets the image format.</summary>
        public ImageFormat ImageFormat { get; set; } = ImageFormat.Png;

        /// <summary>Gets or sets the lower left x.</summary>
        public double LowerLeftX { get; set; }

        /// <summary>Gets or sets the lower left y.</summary>
        public double LowerLeftY { get; set; }

        /// <summary>Gets or sets the upper right x.</summary>
        public double UpperRightX { get; set; } = 1.0;

        /// <summary>Gets or sets the upper right y.</summary>
        public double UpperRightY { get; set; } = 1.0;
    }

    /// <summary>
    /// Symbology of a colour raster.
    /// </summary>
    public class ProjectColorRasterSymbologyData : ProjectSymbologyData, IThinkGeoRasterProps
    {
        /// <summary>Gets or sets the red part of the colour.</summary>
        public int R { get; set; }

        /// <summary>Gets or sets the green part of the colour.</summary>
        public int G { get; set; }

        /// <summary>Gets or sets the blue part of the colour.</summary>
        public int B { get; set; }

        /// <summary>Gets or sets the transparency.</summary>
        public int Transparency { get; set; }

        /// <summary>Gets or sets the raster kind.</summary>
        public CustomThinkGeoRasterType ColorRasterType { get; set; }

        /// <summary>Gets or sets the raster file.</summary>
        public string FileName { get; set; }
    }

    #endregion
}
