/*
 * Reads and writes polyline layer symbology in PFS files through the shared feature-class loader
 * base. Each style is stored as a "feature_style" section, with image-polyline extras added only
 * when a bitmap object exists. The layer's default settings go in a "default_settings" section. It
 * holds a count, numbered "default_setting_N" subsections that each carry a symbology option and a
 * nested feature style, and optional "color_range" and "size_range" subsections. Reading rebuilds
 * each default style from NewFeatureStyle and then overwrites it with the values stored in the
 * file.
 */
using System;
using System.Drawing;

using ThinkGeo.MapSuite.Core;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.Utility;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader.PfsLoader
{
    public class SymbologyPfsPolylineLoader : SymbologyPfsBasicFeatureClassLoaderBase
    {
        public SymbologyPfsPolylineLoader(IProjectData projectData) : base(projectData)
        {
        }

        public override LayerCatogary LayerCatogary
        {
            get { return LayerCatogary.Polyline; }
        }

        /// <summary>
        /// Gives a fresh style that ReadFeatureStyle may overwrite: green fill and outline, solid
        /// 3-unit line, no arrow, and a bitmap object with no name. The bitmap object is created so
        /// the image-style branches, which require a non-null Bitmap, can run.
        /// </summary>
        protected override ISymbologyFeatureStyle NewFeatureStyle()
        {
            var style = new SymbologyPolylineFeatureStyle
                            {
                                FillColor = Color.Green,
                                OutlineColor = Color.Green,
                                FeatureType = FeatureType.Default,
                                Transparency = 0,
                                UserDefaultSymbology = false,
                                PositionOfArrow = PositionOfArrow.End,
                                DrawDirectionArrow = false,
                                LineStyle = LineDashStyle.Solid,
                                LineThickness = 3,
                                Bitmap = new SymbologyPointBitmap()
                                             {
                                                 BitmapName = null
                                             }
                            };
            return style;
        }

        /// <summary>
        /// Looks for the first "feature_style" section under the given handle. If that section is
        /// missing, or either argument is empty or null, the style is left unchanged.
        /// </summary>
        protected override void ReadFeatureStyle(IntPtr pfsHandle, ISymbologyFeatureStyle featureStyle)
        {
            if (pfsHandle == IntPtr.Zero || featureStyle == null)
            {
                return;
            }
            var sectionHandle = PfsHelpFunctionCommon.PfsGetSection(pfsHandle, "feature_style", 1);
            if (sectionHandle != IntPtr.Zero)
            {
                var polylineStyle = featureStyle as ISymbologyPolylineFeatureStyle;
                if (polylineStyle != null)
                {
                    // These read fallbacks differ from the NewFeatureStyle defaults. For example,
                    // a section without "line_thickness" gives 1, not 3, and one without
                    // "draw_arrow" gives true.
                    polylineStyle.FillColor = PfsHelpFunctionCommon.PfsReadParam(sectionHandle, "symbol_color", 1, 1, Color.White);
                    polylineStyle.OutlineColor = PfsHelpFunctionCommon.PfsReadParam(sectionHandle, "outline_color", 1, 1, Color.White);
                    polylineStyle.LineStyle = (LineDashStyle)PfsHelpFunctionCommon.PfsReadParam(sectionHandle, "line_style", 1, 1, 0);
                    polylineStyle.LineThickness = PfsHelpFunctionCommon.PfsReadParam(sectionHandle, "line_thickness", 1, 1, 1f);
                    polylineStyle.DrawDirectionArrow = PfsHelpFunctionCommon.PfsReadParam(sectionHandle, "draw_arrow", 1, 1, true);
                    // "arrow_postion" must stay spelled exactly as in WriteFeatureStyle, or saved
                    // arrow positions fall back to End on load.
                    polylineStyle.PositionOfArrow = (PositionOfArrow)PfsHelpFunctionCommon.PfsReadParam(sectionHandle, "arrow_postion", 1, 1, (int)PositionOfArrow.End);
                    polylineStyle.Transparency = PfsHelpFunctionCommon.PfsReadParam(sectionHandle, "layer_transparency", 1, 1, 0);
                    polylineStyle.FeatureType = (FeatureType)PfsHelpFunctionCommon.PfsReadParam(sectionHandle, "feature_type", 1, 1, (int)FeatureType.ColorFilter);
                }

                // This is checked apart from the polyline cast, so a style may take both sets of
                // keys. Without a Bitmap object, the stored bitmap name is not read.
                var imagePolylineStyle = featureStyle as ISymbologyImagePolylineFeatureStyle;
                if (imagePolylineStyle != null && imagePolylineStyle.Bitmap != null)
                {
                    imagePolylineStyle.SymbolStyle = (SymbolStyle)PfsHelpFunctionCommon.PfsReadParam(sectionHandle, "symbol_style", 1, 1, (int)SymbolStyle.OneTime);
                    imagePolylineStyle.Bitmap.BitmapName = PfsHelpFunctionCommon.PfsReadParam(sectionHandle, "bitmap", 1, 1, string.Empty);
                }
            }
        }

        /// <summary>
        /// Styles that are not polyline styles write nothing, so no empty "feature_style" section
        /// is left in the file.
        /// </summary>
        protected override void WriteFeatureStyle(IntPtr pfsHandle, ISymbologyFeatureStyle featureStyle)
        {
            if (pfsHandle == IntPtr.Zero || !(featureStyle is ISymbologyPolylineFeatureStyle))
            {
                return;
            }
            var style = featureStyle as ISymbologyPolylineFeatureStyle;
            PfsHelpFunctionCommon.PfsAddSection(pfsHandle, "feature_style");
            PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "feature_type", style.FeatureType);
            PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "symbol_color", style.FillColor);
            PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "outline_color", style.OutlineColor);
            PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "line_style", style.LineStyle);
            PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "line_thickness", style.LineThickness);
            PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "draw_arrow", style.DrawDirectionArrow);
            PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "arrow_postion", style.PositionOfArrow);
            PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "layer_transparency", style.Transparency);

            // The image keys are written inside the same "feature_style" section, before it is
            // closed, which is where ReadFeatureStyle looks for them.
            var imagePolylineStyle = style as ISymbologyImagePolylineFeatureStyle;
            if (imagePolylineStyle != null && imagePolylineStyle.Bitmap != null)
            {
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "symbol_style", imagePolylineStyle.SymbolStyle);
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "bitmap", imagePolylineStyle.Bitmap.BitmapName ?? string.Empty);
            }

            PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
        }

        /// <summary>
        /// The new data takes this loader's category, Polyline.
        /// </summary>
        protected override void InitProjectData()
        {
            ProjData = new ProjectBasicPolylineProperty { LayerCatogary = LayerCatogary };
        }

        /// <summary>
        /// The defaults are read into ProjectData, not into the defaultSetting argument. Nothing
        /// happens when the "default_settings" section is missing or the data is not an
        /// ISymbologyPolylineDefaultSetting.
        /// </summary>
        protected override void ReadFeatureClassDefaultSettings(IntPtr pfsHandle, IProjectSymbologyData defaultSetting)
        {
            var sectionHandle = PfsHelpFunctionCommon.PfsGetSection(pfsHandle, "default_settings", 1);
            if (sectionHandle != IntPtr.Zero)
            {
                var projectData = ProjectData as ISymbologyPolylineDefaultSetting;
                if (projectData != null)
                {
                    var defaultStyleCount = PfsHelpFunctionCommon.PfsReadParam(sectionHandle, "default_settings_count", 1, 1, 0);
                    if (defaultStyleCount > 0)
                    {
                        // Subsections are numbered from 1. With a count of 2, "default_setting_1"
                        // and "default_setting_2" are read, and a missing numbered subsection is
                        // skipped.
                        for (var i = 0; i < defaultStyleCount; i++)
                        {
                            var keyString = string.Format("default_setting_{0}", i + 1);
                            var styleHandle = PfsHelpFunctionCommon.PfsGetSection(sectionHandle, keyString, 1);
                            if (styleHandle != IntPtr.Zero)
                            {
                                // Each entry starts from a new default style, so keys missing from
                                // the file keep the values in NewFeatureStyle. ReadFeatureStyle
                                // then finds the "feature_style" section nested inside this entry.
                                var style = NewFeatureStyle() as ISymbologyPolylineFeatureStyle;
                                var option = (SymbologyOption)PfsHelpFunctionCommon.PfsReadParam(styleHandle, "symbology_type", 1, 1, (int)SymbologyOption.UseConfiguredSetting);

                                ReadFeatureStyle(styleHandle, style);

                                // When two entries share an option, the first one read is kept and
                                // later ones are dropped.
                                if (!projectData.PolylineStyles.ContainsKey(option))
                                {
                                    projectData.PolylineStyles.Add(option, style);
                                }
                            }
                        }
                    }
                    // The ramp and the thickness range are replaced on every read that reaches
                    // this point, even when their subsections were not written. The listed
                    // fallbacks are grey (176,176,176) to red, not inverted, and sizes 1 to 20.
                    var colorRampHandle = PfsHelpFunctionCommon.PfsGetSection(sectionHandle, "color_range", 1);
                    projectData.GraduatedColorRamp = new SymbologyGraduatedColorSpecific()
                    {
                        ColorRamp = new ColorRamp()
                            {
                                FromColor = PfsHelpFunctionCommon.PfsReadParam(colorRampHandle, "color_from", 1, 1, Color.FromArgb(176, 176, 176)),
                                ToColor = PfsHelpFunctionCommon.PfsReadParam(colorRampHandle, "color_to", 1, 1, Color.FromArgb(255, 0, 0))
                            },
                        Invert = PfsHelpFunctionCommon.PfsReadParam(colorRampHandle, "invert", 1, 1, false)
                    };
                    var sizeRangeHandle = PfsHelpFunctionCommon.PfsGetSection(sectionHandle, "size_range", 1);
                    projectData.GraduatedThicknessRange = new SymbologyGraduatedSizeSpecific()
                        {
                            SizeFrom = PfsHelpFunctionCommon.PfsReadParam(sizeRangeHandle, "size_from", 1, 1, 1f),
                            SizeTo = PfsHelpFunctionCommon.PfsReadParam(sizeRangeHandle, "size_to", 1, 1, 20f)
                        };
                }
            }
        }

        protected override void WriteFeatureClassDefaultSettings(IntPtr pfsHandle, IProjectSymbologyData defaultSetting)
        {
            // Nothing is written unless the data is an ISymbologyPolylineDefaultSetting, so no
            // "default_settings" section appears otherwise.
            var projectData = defaultSetting as ISymbologyPolylineDefaultSetting;
            if (projectData != null)
            {
                PfsHelpFunctionCommon.PfsAddSection(pfsHandle, "default_settings");
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "default_settings_count", projectData.PolylineStyles.Count);
                var defaultIndex = 1;
                // Entries get numbers 1, 2, … in dictionary enumeration order. The count written
                // above must match this numbering, because the reader loops from 1 up to the
                // count.
                foreach (var style in projectData.PolylineStyles)
                {
                    var keyString = string.Format("default_setting_{0}", defaultIndex);
                    PfsHelpFunctionCommon.PfsAddSection(pfsHandle, keyString);
                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "symbology_type", style.Key);
                    WriteFeatureStyle(pfsHandle, style.Value);
                    PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
                    defaultIndex += 1;
                }
                // "color_range" and "size_range" are opened before "default_settings" is closed,
                // so they nest inside it, where the reader looks them up.
                if (projectData.GraduatedColorRamp != null)
                {
                    PfsHelpFunctionCommon.PfsAddSection(pfsHandle, "color_range");
                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "color_from", projectData.GraduatedColorRamp.ColorRamp.FromColor);
                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "color_to", projectData.GraduatedColorRamp.ColorRamp.ToColor);
                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "invert", projectData.GraduatedColorRamp.Invert);
                    PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
                }

                if (projectData.GraduatedThicknessRange != null)
                {
                    PfsHelpFunctionCommon.PfsAddSection(pfsHandle, "size_range");
                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "size_from", projectData.GraduatedThicknessRange.SizeFrom);
                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "size_to", projectData.GraduatedThicknessRange.SizeTo);
                    PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
                }
                // This closes "default_settings" after all of its nested subsections.
                PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
            }
        }
    }
}
