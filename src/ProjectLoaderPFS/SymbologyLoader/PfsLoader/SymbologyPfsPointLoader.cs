/*
 * Reads and writes point-layer symbology between project data objects and sections of a PFS
 * handle, using PfsHelpFunctionCommon. A point style lives in a "feature_style" section. The
 * class-wide defaults live in a "default_settings" section that holds a count, numbered
 * "default_setting_N" subsections (each with a symbology type and its own nested feature_style),
 * and "color_range" and "size_range" subsections. Reading and writing use the same section names,
 * keys and nesting, so written defaults read back into the same shape. NewFeatureStyle supplies
 * the blank style that the reading code then fills in.
 */
using System;
using System.Drawing;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.LayoutIO.PfsHelp;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.Utility;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader.PfsLoader
{
    /// <summary>
    /// Supplies the point-specific overrides of SymbologyPfsBasicFeatureClassLoaderBase: the layer
    /// category, the blank style, style reading and writing, the project data object, and reading
    /// and writing of default settings.
    /// </summary>
    public class SymbologyPfsPointLoader : SymbologyPfsBasicFeatureClassLoaderBase
    {
        #region Constructors

        public SymbologyPfsPointLoader(IProjectData projectData)
            : base(projectData)
        {
        }

        #endregion Constructors


        #region Properties

        /// <summary>
        /// Reports the point category; InitProjectData stamps the same value on the data it
        /// creates.
        /// </summary>
        public override LayerCatogary LayerCatogary
        {
            get
            {
                return LayerCatogary.Point;
            }
        }


        #endregion Properties

        #region Methods

        /// <summary>
        /// Builds the starting point style: green fill and outline, circle, cross symbol, size 5
        /// and outline thickness 2. The Bitmap object is created with a null name because
        /// ReadFeatureStyle only sets the bitmap name when a Bitmap object already exists.
        /// </summary>
        protected override ISymbologyFeatureStyle NewFeatureStyle()
        {
            return new SymbologyPointFeatureStyle()
            {
                FillColor = Color.Green,
                OutlineColor = Color.Green,
                FeatureType = FeatureType.FillOutline,
                OutlineThickness = 2.0f,
                PointStyle = ThinkGeo.MapSuite.Core.PointSymbolType.Circle,
                SymbolStyle = SymbolStyle.Cross,
                Transparency = 0,
                PointSize = 5.0f,
                Bitmap = new SymbologyPointBitmap() { BitmapName = null }
            };
        }

        /// <summary>
        /// Fills symbol from the first "feature_style" section under pfsHandle. A zero handle, a
        /// null symbol, a missing section or a symbol that is not a point style all leave symbol
        /// unchanged.
        /// </summary>
        protected override void ReadFeatureStyle(IntPtr pfsHandle, ISymbologyFeatureStyle symbol)
        {

            if (pfsHandle != IntPtr.Zero && symbol != null)
            {
                var sectionHandle = PfsHelpFunctionCommon.PfsGetSection(pfsHandle, "feature_style", 1);
                if (sectionHandle != IntPtr.Zero)
                {
                    var pointFeatureStyle = symbol as ISymbologyPointFeatureStyle;
                    if (pointFeatureStyle != null)
                    {
                        // Each value is read at index 1, with the last argument passed as its
                        // default, and enum-typed values are read as int and cast. These defaults
                        // differ from NewFeatureStyle's values; for example, fill_color's default
                        // is White where NewFeatureStyle uses Green, and outline_thickness's
                        // default is 1 where NewFeatureStyle uses 2.
                        pointFeatureStyle.FeatureType = (FeatureType)PfsHelpFunctionCommon.PfsReadParam<int>(sectionHandle, "feature_type", 1, 1, (int)FeatureType.FillOutline);
                        pointFeatureStyle.FillColor = PfsHelpFunctionCommon.PfsReadParam<Color>(sectionHandle, "fill_color", 1, 1, Color.White);
                        pointFeatureStyle.OutlineColor = PfsHelpFunctionCommon.PfsReadParam<Color >(sectionHandle,"outline_color",1,1,Color.Black);
                        pointFeatureStyle.PointSize = PfsHelpFunctionCommon.PfsReadParam<float>(sectionHandle, "point_size", 1, 1, 5.0f);
                        pointFeatureStyle.PointStyle = (ThinkGeo.MapSuite.Core.PointSymbolType)PfsHelpFunctionCommon.PfsReadParam<int>(sectionHandle, "point_style", 1, 1, 0);
                        pointFeatureStyle.OutlineThickness = PfsHelpFunctionCommon.PfsReadParam<float>(sectionHandle, "outline_thickness", 1, 1, 1.0f);
                        pointFeatureStyle.Transparency = PfsHelpFunctionCommon.PfsReadParam<int>(sectionHandle, "layer_transparency", 1, 1, 0);
                        pointFeatureStyle.SymbolStyle = (SymbolStyle)PfsHelpFunctionCommon.PfsReadParam<int>(sectionHandle, "symbol_style", 1, 1, 0);
                        // The bitmap name is only filled when the style already carries a Bitmap
                        // object, which styles from NewFeatureStyle do.
                        if (pointFeatureStyle.Bitmap != null)
                        {
                            pointFeatureStyle.Bitmap.BitmapName = PfsHelpFunctionCommon.PfsReadParam<string>(sectionHandle, "bitmap", 1, 1, string.Empty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the point style as its own "feature_style" section, using the same keys that
        /// ReadFeatureStyle reads. Nothing is written for a zero handle, a null style or a style
        /// that is not a point style.
        /// </summary>
        protected override void WriteFeatureStyle(IntPtr pfsHandle, ISymbologyFeatureStyle featureStyle)
        {
            if (pfsHandle == IntPtr.Zero || featureStyle == null) return;
            var pointFeatureStyle = featureStyle as ISymbologyPointFeatureStyle;
            if (pointFeatureStyle != null)
            {
                // The section is opened here and closed at the end of this method. A caller
                // writing inside default_setting_N therefore gets feature_style nested there,
                // which is where ReadFeatureStyle looks for it.
                PfsHelpFunctionCommon.PfsAddSection(pfsHandle, "feature_style");
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "feature_type", pointFeatureStyle.FeatureType);
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "fill_color", pointFeatureStyle.FillColor);
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "outline_color", pointFeatureStyle.OutlineColor);
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "point_size", pointFeatureStyle.PointSize);
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "point_style", pointFeatureStyle.PointStyle);
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "outline_thickness", pointFeatureStyle.OutlineThickness);
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "layer_transparency", pointFeatureStyle.Transparency);
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "symbol_style", pointFeatureStyle.SymbolStyle);
                // A null BitmapName is written as an empty string; when there is no Bitmap object,
                // the key is left out entirely.
                if (pointFeatureStyle.Bitmap != null)
                {
                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "bitmap", pointFeatureStyle.Bitmap.BitmapName ?? string.Empty);
                }
                PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
            }
        }

        /// <summary>
        /// Replaces ProjData with a new point property object tagged with the point category.
        /// </summary>
        protected override void InitProjectData()
        {
            ProjData = new ProjectBasicPointProperty()
            {
                LayerCatogary = LayerCatogary.Point
            };
        }

        /// <summary>
        /// Loads the point defaults into the loader's ProjectData when it is an
        /// ISymbologyPointDefaultSetting; nothing happens if there is no "default_settings"
        /// section.
        /// </summary>
        protected override void ReadFeatureClassDefaultSettings(IntPtr pfsHandle, IProjectSymbologyData defaultSetting)
        {
            var symbologyFeatureClassDefaultSettingSectionHandle = PfsHelpFunctionCommon.PfsGetSection(pfsHandle, "default_settings", 1);
            if (symbologyFeatureClassDefaultSettingSectionHandle != IntPtr.Zero)
            {
                var pointfeatureClassDefaultSetting = ProjectData as ISymbologyPointDefaultSetting;
                if (pointfeatureClassDefaultSetting != null)
                {
                    int totalSymbologyCount = PfsHelpFunctionCommon.PfsReadParam<int>(symbologyFeatureClassDefaultSettingSectionHandle,
                        "default_settings_count", 1, 1, 0);
                    // Sections are numbered from 1, so a count of 3 reads default_setting_1,
                    // default_setting_2 and default_setting_3. A count of 0 or less skips the
                    // loop, and a missing numbered section is skipped.
                    if (totalSymbologyCount > 0)
                    {
                        for (int i = 0; i < totalSymbologyCount; i++)
                        {
                            string symbologySection = string.Format("default_setting_{0}", i + 1);
                            var symbologySectionHandle = PfsHelpFunctionCommon.PfsGetSection(symbologyFeatureClassDefaultSettingSectionHandle, symbologySection, 1);
                            if (symbologySectionHandle != IntPtr.Zero)
                            {
                                // Each entry starts from NewFeatureStyle and is then overwritten
                                // from its nested feature_style section.
                                ISymbologyPointFeatureStyle symbol = NewFeatureStyle() as ISymbologyPointFeatureStyle;
                                SymbologyOption symType = (SymbologyOption)PfsHelpFunctionCommon.PfsReadParam<int>(symbologySectionHandle, "symbology_type", 1, 1, 0);
                                ReadFeatureStyle(symbologySectionHandle, symbol);
                                // When two sections share a symbology type, the first one read is
                                // kept and later ones are dropped.
                                if (!pointfeatureClassDefaultSetting.PointStyles.ContainsKey(symType))
                                {
                                    pointfeatureClassDefaultSetting.PointStyles.Add(symType, symbol);
                                }
                            }
                        }
                    }

                    // The color ramp is replaced whenever default_settings is present, even if
                    // "color_range" is absent. Its passed defaults are grey (176,176,176) to red
                    // (255,0,0), not inverted.
                    var colorRangeHandle = PfsHelpFunctionCommon.PfsGetSection(symbologyFeatureClassDefaultSettingSectionHandle, "color_range", 1);
                    pointfeatureClassDefaultSetting.GraduatedColorRamp = new SymbologyGraduatedColorSpecific()
                        {
                            ColorRamp = new ColorRamp()
                            {
                                FromColor = PfsHelpFunctionCommon.PfsReadParam<Color>(colorRangeHandle, "color_from", 1, 1, Color.FromArgb(176, 176, 176)),
                                ToColor = PfsHelpFunctionCommon.PfsReadParam<Color>(colorRangeHandle, "color_to", 1, 1, Color.FromArgb(255, 0, 0)),
                            },
                            Invert = PfsHelpFunctionCommon.PfsReadParam<bool>(colorRangeHandle, "invert", 1, 1, false)
                        };



                    // The size range is likewise rebuilt unconditionally, with passed defaults of
                    // 1 through 20.
                    var sizeRangeSectionHandel = PfsHelpFunctionCommon.PfsGetSection(symbologyFeatureClassDefaultSettingSectionHandle, "size_range", 1);
                    pointfeatureClassDefaultSetting.GraduatedSizeRange = new SymbologyGraduatedSizeSpecific()
                        {
                            SizeFrom = PfsHelpFunctionCommon.PfsReadParam<float>(sizeRangeSectionHandel, "size_from", 1, 1, 1.0f),
                            SizeTo = PfsHelpFunctionCommon.PfsReadParam<float>(sizeRangeSectionHandel, "size_to", 1, 1, 20.0f),
                        };
                }
            }
        }

        /// <summary>
        /// Writes what ReadFeatureClassDefaultSettings reads, taking the data from defaultSetting;
        /// a setting that is not a point default setting writes nothing.
        /// </summary>
        protected override void WriteFeatureClassDefaultSettings(IntPtr pfsHandle, IProjectSymbologyData defaultSetting)
        {
            var pointfeatureClassDefaultSetting = defaultSetting as ISymbologyPointDefaultSetting;
            if (pointfeatureClassDefaultSetting != null)
            {
                PfsHelpFunctionCommon.PfsAddSection(pfsHandle, "default_settings");
                // The count written here matches the number of numbered sections below, because
                // each dictionary entry produces exactly one section.
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "default_settings_count", pointfeatureClassDefaultSetting.PointStyles.Count);
                // Numbering starts at 1 to match the reader's i + 1; entries are written in
                // dictionary enumeration order.
                int startIndex = 1;

                foreach (var item in pointfeatureClassDefaultSetting.PointStyles)
                {
                    string symbologySection = string.Format("default_setting_{0}", startIndex);
                    PfsHelpFunctionCommon.PfsAddSection(pfsHandle, symbologySection);
                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "symbology_type", item.Key);
                    // WriteFeatureStyle nests a feature_style section inside default_setting_N,
                    // which is where the reader's ReadFeatureStyle call looks for it.
                    WriteFeatureStyle(pfsHandle, item.Value);
                    PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
                    startIndex++;
                }

                // A null ramp or size range simply leaves its section out of the file.
                if (pointfeatureClassDefaultSetting.GraduatedColorRamp != null)
                {
                    PfsHelpFunctionCommon.PfsAddSection(pfsHandle, "color_range");
                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "color_from", pointfeatureClassDefaultSetting.GraduatedColorRamp.ColorRamp.FromColor);
                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "color_to", pointfeatureClassDefaultSetting.GraduatedColorRamp.ColorRamp.ToColor);
                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "invert", pointfeatureClassDefaultSetting.GraduatedColorRamp.Invert);
                    PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
                }

                if (pointfeatureClassDefaultSetting.GraduatedSizeRange != null)
                {
                    PfsHelpFunctionCommon.PfsAddSection(pfsHandle, "size_range");
                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "size_from", pointfeatureClassDefaultSetting.GraduatedSizeRange.SizeFrom);
                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "size_to", pointfeatureClassDefaultSetting.GraduatedSizeRange.SizeTo);
                    PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
                }

                // Closes default_settings last, so color_range and size_range end up nested inside
                // it. This matches the reader, which looks them up under the default_settings
                // handle.
                PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
            }
        }
        #endregion Methods
    }
}
