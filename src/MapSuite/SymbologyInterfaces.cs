using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using LANNOLOR.Generic.MikeZero.MzChart;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.Utility;
using ThinkGeo.MapSuite.Core;

namespace LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface
{
    #region Feature styles

    /// <summary>
    /// Style of a feature.
    /// </summary>
    public interface ISymbologyFeatureStyle
    {
        /// <summary>Gets or sets how the feature is drawn.</summary>
        FeatureType FeatureType { get; set; }

        /// <summary>Gets or sets the fill colour.</summary>
        Color FillColor { get; set; }

        /// <summary>Gets or sets the outline colour.</summary>
        Color OutlineColor { get; set; }

        /// <summary>Gets or sets the transparency.</summary>
        int Transparency { get; set; }
    }

    /// <summary>
    /// Style of a point feature.
    /// </summary>
    public interface ISymbologyPointFeatureStyle : ISymbologyFeatureStyle
    {
        /// <summary>Gets or sets the point size.</summary>
        float PointSize { get; set; }

        /// <summary>Gets or sets the point shape.</summary>
        PointSymbolType PointStyle { get; set; }

        /// <summary>Gets or sets the outline thickness.</summary>
        float OutlineThickness { get; set; }

        /// <summary>Gets or sets how the symbol is drawn.</summary>
        SymbolStyle SymbolStyle { get; set; }

        /// <summary>Gets or sets the symbol's bitmap.</summary>
        SymbologyPointBitmap Bitmap { get; set; }
    }

    /// <summary>
    /// Style of a polyline feature.
    /// </summary>
    public interface ISymbologyPolylineFeatureStyle : ISymbologyFeatureStyle
    {
        /// <summary>Gets or sets the line's dash style.</summary>
        LineDashStyle LineStyle { get; set; }

        /// <summary>Gets or sets the line thickness.</summary>
        float LineThickness { get; set; }

        /// <summary>Gets or sets whether a direction arrow is drawn.</summary>
        bool DrawDirectionArrow { get; set; }

        /// <summary>Gets or sets where the arrow is drawn.</summary>
        PositionOfArrow PositionOfArrow { get; set; }
    }

    /// <summary>
    /// Style of a polyline feature drawn with a bitmap.
    /// </summary>
    public interface ISymbologyImagePolylineFeatureStyle : ISymbologyPolylineFeatureStyle
    {
        /// <summary>Gets or sets how the bitmap is drawn.</summary>
        SymbolStyle SymbolStyle { get; set; }

        /// <summary>Gets or sets the bitmap.</summary>
        SymbologyPointBitmap Bitmap { get; set; }
    }

    /// <summary>
    /// Style of a polygon feature.
    /// </summary>
    public interface ISymbologyPolygonFeatureStyle : ISymbologyFeatureStyle
    {
        /// <summary>Gets or sets the outline's dash style.</summary>
        LineDashStyle OutlineStyle { get; set; }

        /// <summary>Gets or sets the outline thickness.</summary>
        float LineThickness { get; set; }
    }

    /// <summary>
    /// A bitmap a symbol is drawn with.
    /// </summary>
    public class SymbologyPointBitmap
    {
        /// <summary>Gets or sets the bitmap's name.</summary>
        public string BitmapName { get; set; }
    }

    #endregion

    #region Feature class settings

    /// <summary>
    /// Basic symbol options of a feature class.
    /// </summary>
    public interface ISymbologyBasicOptionScope
    {
        /// <summary>Gets or sets whether symbols are shown.</summary>
        bool ShowSymbol { get; set; }

        /// <summary>Gets or sets the symbol expression.</summary>
        string SymbolExpression { get; set; }

        /// <summary>Gets or sets the symbology option.</summary>
        SymbologyOption SymbologyType { get; set; }

        /// <summary>Gets or sets the symbol scope.</summary>
        SymbolScope SymbolScope { get; set; }
    }

    /// <summary>
    /// Category settings of a feature class.
    /// </summary>
    public interface ISymbologyCategorySettings
    {
        /// <summary>Gets or sets the field the categories are taken from.</summary>
        string SymbolField { get; set; }

        /// <summary>Gets or sets whether custom colours are used.</summary>
        bool UseCustomColor { get; set; }

        /// <summary>Gets the categories.</summary>
        List<ISymbologyCategorySetting> SpecifiedSymbols { get; }
    }

    /// <summary>
    /// One category of a feature class.
    /// </summary>
    public interface ISymbologyCategorySetting
    {
        /// <summary>Gets or sets the symbology option.</summary>
        SymbologyOption SymbolType { get; set; }

        /// <summary>Gets or sets the break value.</summary>
        string Value { get; set; }

        /// <summary>Gets or sets the description.</summary>
        string Description { get; set; }

        /// <summary>Gets or sets whether this is the style of all other values.</summary>
        bool IsOthersStyle { get; set; }

        /// <summary>Gets or sets the category's feature style.</summary>
        ISymbologyFeatureStyle SymbolFeature { get; set; }
    }

    /// <summary>
    /// One category of a feature class.
    /// </summary>
    public class SymbologyCategorySetting : ISymbologyCategorySetting
    {
        /// <summary>Gets or sets the symbology option.</summary>
        public SymbologyOption SymbolType { get; set; }

        /// <summary>Gets or sets the break value.</summary>
        public string Value { get; set; }

        /// <summary>Gets or sets the description.</summary>
        public string Description { get; set; }

        /// <summary>Gets or sets whether this is the style of all other values.</summary>
        public bool IsOthersStyle { get; set; }

        /// <summary>Gets or sets the category's feature style.</summary>
        public ISymbologyFeatureStyle SymbolFeature { get; set; }
    }

    /// <summary>
    /// Labelling of a feature class.
    /// </summary>
    public interface ISymbologyLabel
    {
        /// <summary>Gets or sets whether labels are shown.</summary>
        bool LabelVisible { get; set; }

        /// <summary>Gets or sets the labelled field.</summary>
        string LabelField { get; set; }

        /// <summary>Gets or sets the font size.</summary>
        int FontSize { get; set; }

        /// <summary>Gets or sets the font colour.</summary>
        Color FontColor { get; set; }
    }

    /// <summary>
    /// A graduated colour ramp.
    /// </summary>
    public class SymbologyGraduatedColorSpecific
    {
        /// <summary>Gets or sets the colour ramp.</summary>
        public ColorRamp ColorRamp { get; set; } = new ColorRamp();

        /// <summary>Gets or sets whether the ramp is inverted.</summary>
        public bool Invert { get; set; }
    }

    /// <summary>
    /// A graduated size range.
    /// </summary>
    public class SymbologyGraduatedSizeSpecific
    {
        /// <summary>Gets or sets the smallest size.</summary>
        public float SizeFrom { get; set; }

        /// <summary>Gets or sets the largest size.</summary>
        public float SizeTo { get; set; }
    }

    /// <summary>
    /// Default settings of a point feature class.
    /// </summary>
    public interface ISymbologyPointDefaultSetting
    {
        /// <summary>Gets the style of each symbology option.</summary>
        Dictionary<SymbologyOption, ISymbologyPointFeatureStyle> PointStyles { get; }

        /// <summary>Gets or sets the graduated colour ramp.</summary>
        SymbologyGraduatedColorSpecific GraduatedColorRamp { get; set; }

        /// <summary>Gets or sets the graduated size range.</summary>
        SymbologyGraduatedSizeSpecific GraduatedSizeRange { get; set; }
    }

    /// <summary>
    /// Default settings of a polyline feature class.
    /// </summary>
    public interface ISymbologyPolylineDefaultSetting
    {
        /// <summary>Gets the style of each symbology option.</summary>
        Dictionary<SymbologyOption, ISymbologyPolylineFeatureStyle> PolylineStyles { get; }

        /// <summary>Gets or sets the graduated colour ramp.</summary>
        SymbologyGraduatedColorSpecific GraduatedColorRamp { get; set; }

        /// <summary>Gets or sets the graduated thickness range.</summary>
        SymbologyGraduatedSizeSpecific GraduatedThicknessRange { get; set; }
    }

    /// <summary>
    /// Default settings of a polygon feature class.
    /// </summary>
    public interface ISymbologyPolygonDefaultSetting
    {
        /// <summary>Gets the style of each symbology option.</summary>
        Dictionary<SymbologyOption, ISymbologyPolygonFeatureStyle> PolygonStyles { get; }

        /// <summary>Gets or sets the graduated colour ramp.</summary>
        SymbologyGraduatedColorSpecific GraduatedColorRamp { get; set; }
    }

    #endregion

    #region Layer kinds

    /// <summary>
    /// Symbology of a feature file layer.
    /// </summary>
    public interface IFeatureFileLayerSymbology
    {
        /// <summary>Gets or sets whether the projection is read from a file.</summary>
        bool IsProjFile { get; set; }

        /// <summary>Gets or sets the projection.</summary>
        string Projection { get; set; }

        /// <summary>Gets or sets the title.</summary>
        string Title { get; set; }

        /// <summary>Gets or sets the feature file.</summary>
        string FileName { get; set; }

        /// <summary>Gets or sets the feature file's kind.</summary>
        CustomFeatureFileType FeatureFileType { get; set; }

        /// <summary>Gets or sets the style of point features.</summary>
        ISymbologyPointFeatureStyle PointSymbology { get; set; }

        /// <summary>Gets or sets the style of polyline features.</summary>
        ISymbologyPolylineFeatureStyle PolylineSymbology { get; set; }

        /// <summary>Gets or sets the style of polygon features.</summary>
        ISymbologyPolygonFeatureStyle PolygonSymbology { get; set; }
    }

    /// <summary>
    /// Properties of a background map.
    /// </summary>
    public interface IBackgroundMapProps
    {
        /// <summary>Gets or sets the map kind.</summary>
        BackgroundMapType MapType { get; set; }

        /// <summary>Gets or sets the online map style.</summary>
        GoogleMapStyle GoogleMapStyle { get; set; }

        /// <summary>Gets or sets whether shape files use a colour ramp.</summary>
        bool ShapeFileColorRamp { get; set; }
    }

    /// <summary>
    /// Symbology of an MZ chart raster.
    /// </summary>
    public interface IMzChartRasterSymbology
    {
        /// <summary>Gets or sets the coordinate system.</summary>
        string CoordinateSystem { get; set; }

        /// <summary>Gets or sets the unit of the z values.</summary>
        int ZValueUnitEnum { get; set; }

        /// <summary>Gets or sets the item number.</summary>
        int ItemNo { get; set; }

        /// <summary>Gets or sets the title.</summary>
        string Title { get; set; }

        /// <summary>Gets or sets the raster file.</summary>
        string FileName { get; set; }

        /// <summary>Gets or sets the palette choice.</summary>
        ColorPaletteOption ColorPaletteOption { get; set; }

        /// <summary>Gets or sets the transparency.</summary>
        int Transparency { get; set; }

        /// <summary>Gets or sets the raster kind.</summary>
        CustomMzChartRasterType MzChartRasterType { get; set; }

        /// <summary>Gets or sets the palette.</summary>
        MzPalette Palette { get; set; }
    }

    /// <summary>
    /// Symbology of an image layer.
    /// </summary>
    public interface IImageLayerSymbology
    {
        /// <summary>Gets or sets whether a world file places the image.</summary>
        bool UseWorldFile { get; set; }

        /// <summary>Gets or sets the title.</summary>
        string Title { get; set; }

        /// <summary>Gets or sets the image file.</summary>
        string FileName { get; set; }

        /// <summary>Gets or sets the image format.</summary>
        ImageFormat ImageFormat { get; set; }

        /// <summary>Gets or sets the lower left x.</summary>
        double LowerLeftX { get; set; }

        /// <summary>Gets or sets the lower left y.</summary>
        double LowerLeftY { get; set; }

        /// <summary>Gets or sets the upper right x.</summary>
        double UpperRightX { get; set; }

        /// <summary>Gets or sets the upper right y.</summary>
        double UpperRightY { get; set; }
    }

    /// <summary>
    /// Properties of a colour raster.
    /// </summary>
    public interface IThinkGeoRasterProps
    {
        /// <summary>Gets or sets the red part of the colour.</summary>
        int R { get; set; }

        /// <summary>Gets or sets the green part of the colour.</summary>
        int G { get; set; }

        /// <summary>Gets or sets the blue part of the colour.</summary>
        int B { get; set; }

        /// <summary>Gets or sets the transparency.</summary>
        int Transparency { get; set; }

        /// <summary>Gets or sets the raster kind.</summary>
        CustomThinkGeoRasterType ColorRasterType { get; set; }

        /// <summary>Gets or sets the raster file.</summary>
        string FileName { get; set; }
    }

    #endregion
}
