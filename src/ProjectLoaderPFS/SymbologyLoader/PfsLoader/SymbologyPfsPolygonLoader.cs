/*
 * Reads and writes polygon-layer symbology in PFS sections through PfsHelpFunctionCommon,
 * specializing the base feature-class loader. NewFeatureStyle supplies a blue polygon style, which
 * serves both as a fresh style and as the object that ReadFeatureClassDefaultSettings fills from
 * each numbered section. The writer nests "default_settings" (holding a style count), one
 * "default_setting_N" section per style with its own "feature_style", and an optional
 * "color_range"; the reader walks the same layout. Each PfsAddSection must be matched by a
 * PfsEndSection, so the order of those calls decides the nesting.
 */
using System;

using System.Drawing;

using LANNOLOR.Welrilio.ProjectNodeData;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.LayoutIO.PfsHelp;


using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;



namespace LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader.PfsLoader
{
    public class SymbologyPfsPolygonLoader : SymbologyPfsBasicFeatureClassLoaderBase
    {

        public SymbologyPfsPolygonLoader(IProjectData projectData) : base(projectData)
            {
            }

        /// <summary>
        /// Reports the Polygon category, matching the category given to ProjData in
        /// InitProjectData.
        /// </summary>
        public override LayerCatogary LayerCatogary
        {
            get { return LayerCatogary.Polygon; }
        }

        #region Overrided Methods

        override protected ISymbologyFeatureStyle NewFeatureStyle()
        {
            // Defaults for a new style: light blue fill, steel blue solid outline 2 wide,
            // transparency 0. The fallbacks in ReadFeatureStyle are different (white fill, black
            // outline, thickness 1), so a keyword missing from a file does not give back these
            // values.
            return new SymbologyPolygonFeatureStyle()
            {
                FillColor = Color.LightBlue,
                OutlineColor = Color.SteelBlue,
                FeatureType = FeatureType.Polygon,
                Transparency = 0,
                OutlineStyle = ThinkGeo.MapSuite.Core.LineDashStyle.Solid,
                LineThickness = 2
            };
        }


        /// <summary>
        /// Write a polygon feature style to PFS.
        /// </summary>
        /// <param name="pfsHandle">Specified PFS handle.</param>
        /// <param name="featureStyle">Specified polygon feature style.</param>
        override protected void WriteFeatureStyle(IntPtr pfsHandle, ISymbologyFeatureStyle featureStyle)
        {
            // If the handle is zero or the style is not a polygon style, nothing is written, not
            // even an empty section.
            if (pfsHandle == IntPtr.Zero || !(featureStyle is ISymbologyPolygonFeatureStyle))
                return;

            var polyStyle = featureStyle as ISymbologyPolygonFeatureStyle;
            // Keywords below go into this section until PfsEndSection closes it. Closing it
            // returns later writes to the caller's open section.
            PfsHelpFunctionCommon.PfsAddSection(pfsHandle, "feature_style");

            PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "feature_type", polyStyle.FeatureType);
            PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "fill_color", polyStyle.FillColor);
            PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "outline_color", polyStyle.OutlineColor);
            PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "line_thickness", polyStyle.LineThickness);
            PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "outline_style", polyStyle.OutlineStyle);
            PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "layer_transparency", polyStyle.Transparency);

            PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
        }


        /// <summary>
        /// Read a polygon feature style from PFS.
        /// </summary>
        /// <param name="pfsHandle">Specified PFS handle.</param>
        /// <param name="featureStyle">Specified polygon feature style.</param>
        override protected void ReadFeatureStyle(IntPtr pfsHandle, ISymbologyFeatureStyle featureStyle)
        {
            // A non-null style that is not a polygon style passes this check but is skipped by the
            // cast below.
            if (pfsHandle == IntPtr.Zero || featureStyle == null)
                return;

            // If the "feature_style" section is missing, the style keeps whatever values it
            // already had.
            var symbologyStyle = PfsHelpFunctionCommon.PfsGetSection(pfsHandle, "feature_style", 1);
            if (symbologyStyle != IntPtr.Zero)
            {
                var polystyle = featureStyle as ISymbologyPolygonFeatureStyle;
                if (polystyle != null)
                {
                    // Each keyword falls back to its default when absent. Integers are cast to the
                    // enums, so feature_type defaults to Polygon and outline_style to dash style
                    // 0.
                    polystyle.FeatureType = (FeatureType)PfsHelpFunctionCommon.PfsReadParam<int>(symbologyStyle, "feature_type", 1, 1, (int)FeatureType.Polygon);
                    polystyle.FillColor = PfsHelpFunctionCommon.PfsReadParam<Color>(symbologyStyle, "fill_color", 1, 1, Color.White);
                    polystyle.OutlineColor = PfsHelpFunctionCommon.PfsReadParam<Color>(symbologyStyle, "outline_color", 1, 1, Color.Black);
                    polystyle.OutlineStyle = (ThinkGeo.MapSuite.Core.LineDashStyle)PfsHelpFunctionCommon.PfsReadParam<int>(symbologyStyle, "outline_style", 1, 1, 0);
                    polystyle.LineThickness = PfsHelpFunctionCommon.PfsReadParam<float>(symbologyStyle, "line_thickness", 1, 1, 1);
                    polystyle.Transparency = PfsHelpFunctionCommon.PfsReadParam<int>(symbologyStyle, "layer_transparency", 1, 1, 0);
                }
            }
        }

        protected override void InitProjectData()
        {
            // Creates the polygon property object that the base loader holds as ProjData.
            ProjData = new ProjectBasicPolygonProperty() { LayerCatogary = LayerCatogary.Polygon };
        }


        protected override void ReadFeatureClassDefaultSettings(IntPtr pfsHandle, IProjectSymbologyData defaultSetting)
        {
            IntPtr pfsDefaultSetting = PfsHelpFunctionCommon.PfsGetSection(pfsHandle, "default_settings", 1);
            if (pfsDefaultSetting != IntPtr.Zero)
            {

                // Results go into this.ProjectData, not the defaultSetting argument. If
                // ProjectData is not a polygon default setting, nothing is read.
                var projDefault = this.ProjectData as ISymbologyPolygonDefaultSetting;
                if (projDefault != null)
                {
                    // With a count of 0 or less, no style sections are read. Names are 1-based to
                    // match the writer: a count of 2 reads default_setting_1 and
                    // default_setting_2.
                    var cntDefaultSetting = PfsHelpFunctionCommon.PfsReadParam<int>(pfsDefaultSetting, "default_settings_count", 1, 1, 0);
                    if (cntDefaultSetting > 0)
                    {
                        for (int i = 0; i < cntDefaultSetting; i++)
                        {
                            var sectionName = string.Format("default_setting_{0}", i + 1);
                            // A numbered section that is missing is skipped, and the loop goes on
                            // to the next one.
                            var oneDefaultSetting = PfsHelpFunctionCommon.PfsGetSection(pfsDefaultSetting, sectionName, 1);
                            if (oneDefaultSetting != IntPtr.Zero)
                            {
                                // Starts from NewFeatureStyle defaults, then ReadFeatureStyle
                                // overwrites them from the section's "feature_style". If that
                                // sub-section is absent, the defaults remain.
                                var style = NewFeatureStyle() as ISymbologyPolygonFeatureStyle;
                                // An absent symbology_type reads as 0, cast to SymbologyOption.
                                var option = (SymbologyOption)PfsHelpFunctionCommon.PfsReadParam<int>(oneDefaultSetting, "symbology_type", 1, 1, 0);
                                ReadFeatureStyle(oneDefaultSetting, style);
                                // When two sections share a symbology type, the first one read is
                                // kept and later ones are dropped.
                                if (!projDefault.PolygonStyles.ContainsKey(option))
                                {
                                    projDefault.PolygonStyles.Add(option, style);
                                }
                            }
                        }
                    }

                    IntPtr pfsColorRamp = PfsHelpFunctionCommon.PfsGetSection(pfsDefaultSetting, "color_range", 1);
                    // GraduatedColorRamp is replaced on every read. An absent key falls back to a
                    // grey (176,176,176) to red ramp with no inversion.
                    projDefault.GraduatedColorRamp = new SymbologyGraduatedColorSpecific()
                    {
                        ColorRamp = new LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.Utility.ColorRamp()
                        {
                            FromColor = PfsHelpFunctionCommon.PfsReadParam<Color>(pfsColorRamp, "color_from", 1, 1, Color.FromArgb(176, 176, 176)),
                            ToColor = PfsHelpFunctionCommon.PfsReadParam<Color>(pfsColorRamp, "color_to", 1, 1, Color.FromArgb(255, 0, 0))
                        },
                        Invert = PfsHelpFunctionCommon.PfsReadParam<bool>(pfsColorRamp, "invert", 1, 1, false)
                    };
                }
            }
        }


        protected override void WriteFeatureClassDefaultSettings(IntPtr pfsHandle, IProjectSymbologyData defaultSetting)
        {
            // If the argument is not a polygon default setting, no "default_settings" section is
            // written.
            ISymbologyPolygonDefaultSetting projDefault = defaultSetting as ISymbologyPolygonDefaultSetting;
            if (projDefault != null)
            {
                PfsHelpFunctionCommon.PfsAddSection(pfsHandle, "default_settings");
                // The count is written before the numbered sections so the reader knows how many
                // default_setting_N names to look up.
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "default_settings_count", projDefault.PolygonStyles.Count);

                // Starts at 1 to match the reader's i + 1 naming.
                int step = 1;
                foreach (var defaultStyle in projDefault.PolygonStyles)
                {
                    string sectionName = string.Format("default_setting_{0}", step);
                    PfsHelpFunctionCommon.PfsAddSection(pfsHandle, sectionName);

                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "symbology_type", defaultStyle.Key);
                    // Called while the numbered section is still open, so "feature_style" is
                    // nested inside it.
                    WriteFeatureStyle(pfsHandle, defaultStyle.Value);
                    PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
                    step++;
                }

                // With no ramp, "color_range" is omitted, and the reader later falls back to its
                // default colors.
                if (projDefault.GraduatedColorRamp != null)
                {
                    PfsHelpFunctionCommon.PfsAddSection(pfsHandle, "color_range");
                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "color_from", projDefault.GraduatedColorRamp.ColorRamp.FromColor);
                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "color_to", projDefault.GraduatedColorRamp.ColorRamp.ToColor);
                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "invert", projDefault.GraduatedColorRamp.Invert);
                    PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
                }
                // Closes "default_settings", which was opened above the loop.
                PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
            }
        }

        #endregion
    }
}
