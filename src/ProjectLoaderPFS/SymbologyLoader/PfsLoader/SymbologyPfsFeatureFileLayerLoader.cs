/*
 * Reads and writes the symbology of a layer drawn from an external feature file, stored as
 * sections of a PFS document. ReadData lets the base class read first, then fills the basic fields
 * (projection, title, file name and type) and the point, polyline and polygon styles from their
 * own sections. WriteData runs the base write, then emits the same sections in the order basic,
 * point, polyline, polygon. Both methods reach the data through IFeatureFileLayerSymbology, so
 * every key and value type written by one must match what the other reads. When no data exists
 * yet, _InitProjectData supplies defaults that the sections then overwrite.
 */
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader.PfsLoader;
using System;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using ThinkGeo.MapSuite.Core;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader.PfsLoader
{
    /// <summary>
    /// Built by PfsSymbologyNodeBase.GetPfsNodeLoader for the FeatureFileData category, receiving
    /// that node's ProjectData through the base constructor.
    /// </summary>
    public class SymbologyPfsFeatureFileLayerLoader : SymbologyPfsLoaderBase
    {
        public SymbologyPfsFeatureFileLayerLoader(IProjectData projectData) : base(projectData)
        {

        }

        /// <summary>
        /// Returns FeatureFileData, the same category value under which PfsSymbologyNodeBase
        /// constructs this loader, so the two must change together.
        /// </summary>
        public override LayerCatogary LayerCatogary
        {
            get
            {
                return LayerCatogary.FeatureFileData;
            }
        }

        private ProjectFeatureFileLayerSymbologyData _InitProjectData()
        {
            var projData = new ProjectFeatureFileLayerSymbologyData() 
            {                
                // defaultness 
                PointSymbology = new SymbologyPointFeatureStyle
                {
                    FeatureType = FeatureType.Point,
                    FillColor = System.Drawing.Color.Green,
                    OutlineColor = System.Drawing.Color.Green,
                    PointSize = 5,
                    PointStyle = PointSymbolType.Circle,
                    OutlineThickness = 1,
                    Transparency = 0,
                    SymbolStyle = SymbolStyle.Vector,
                    Bitmap = null
                },
                PolylineSymbology = new SymbologyPolylineFeatureStyle
                {
                    FillColor = System.Drawing.Color.LightBlue,
                    OutlineColor = System.Drawing.Color.SteelBlue,
                    LineThickness = 2,
                    LineStyle = LineDashStyle.Solid,
                    DrawDirectionArrow = true,
                    FeatureType = FeatureType.Polyline,
                    PositionOfArrow = PositionOfArrow.End,
                    Transparency = 0
                },
                PolygonSymbology = new SymbologyPolygonFeatureStyle
                {
                    LineThickness = 2,
                    FeatureType = FeatureType.Polygon,
                    FillColor = System.Drawing.Color.LightBlue,
                    OutlineColor = System.Drawing.Color.Green,
                    OutlineStyle = LineDashStyle.Solid,
                    Transparency = 0                   
                }
            };

            return projData;
        }

        /// <summary>
        /// Defaults are set before base.ReadData runs, and the feature-file fields are read only
        /// after it returns.
        /// </summary>
        public override void ReadData(IntPtr pfsHandle)
        {
            // Defaults are built only when no project data was given; existing data keeps its
            // current values until the sections below replace them.
            if (this.ProjectData == null)
            {
                ProjData = _InitProjectData();
            }

            base.ReadData(pfsHandle);

            // The as-cast yields null for any other data type, and then nothing beyond the base
            // read happens.
            var projData = this.ProjectData as IFeatureFileLayerSymbology;

            if (projData != null)
            {
                // The point, polyline and polygon sections are read only inside this check, so a
                // document without symbol_basic leaves all three styles at their prior values.
                IntPtr targetBasicHandle = PfsHelpFunctionCommon.PfsGetSection(pfsHandle, "symbol_basic", 1);

                if (targetBasicHandle != IntPtr.Zero)
                {
                    // These keys must match the ones WriteData puts into symbol_basic.
                    projData.IsProjFile = PfsHelpFunctionCommon.PfsReadParam<bool>(targetBasicHandle, "read_proj", 1, 1, false);

                    projData.Projection = PfsHelpFunctionCommon.PfsReadParam<string>(targetBasicHandle, "projection", 1, 1, "");

                    projData.Title = PfsHelpFunctionCommon.PfsReadParam<string>(targetBasicHandle, "title", 1, 1, "");

                    // The file name goes through PfsReadFilename rather than PfsReadParam,
                    // matching PfsWriteFilename in WriteData.
                    projData.FileName = PfsHelpFunctionCommon.PfsReadFilename(targetBasicHandle, "file_name", 1, 1, "");

                    // The stored integer is cast straight to CustomFeatureFileType; in C# such a
                    // cast does not fail, so an unknown number becomes an unnamed enum value.
                    projData.FeatureFileType = (CustomFeatureFileType)PfsHelpFunctionCommon.PfsReadParam<int>(targetBasicHandle, "file_type", 1, 1, 0);

                    // The style sections are looked up on the document handle, not inside
                    // symbol_basic, because WriteData closes symbol_basic before opening them.
                    IntPtr targetSymbologyPointHandle = PfsHelpFunctionCommon.PfsGetSection(pfsHandle, "symbol_point", 1);

                    var pointSymbology = projData.PointSymbology;
                    
                    // When the section exists, every point field is assigned from it, with the
                    // last argument as the fallback (for example White fill and Black outline)
                    // instead of the green values from _InitProjectData.
                    if (targetSymbologyPointHandle != IntPtr.Zero && pointSymbology != null)
                    {
                        //FeatureType
                        pointSymbology.FeatureType = (FeatureType)PfsHelpFunctionCommon.PfsReadParam<int>(targetSymbologyPointHandle,
                            "feature_type", 1, 1, (int)FeatureType.Point);

                        //FillColor
                        pointSymbology.FillColor = PfsHelpFunctionCommon.PfsReadParam<System.Drawing.Color>(targetSymbologyPointHandle,
                            "fill_color", 1, 1, System.Drawing.Color.White);

                        //OutlineColor
                        pointSymbology.OutlineColor = PfsHelpFunctionCommon.PfsReadParam<System.Drawing.Color>(targetSymbologyPointHandle,
                            "outline_color", 1, 1, System.Drawing.Color.Black);
                        //PointSize

                        pointSymbology.PointSize = PfsHelpFunctionCommon.PfsReadParam<float>(targetSymbologyPointHandle,
                            "point_size", 1, 1, 5f);

                        // point_style and symbol_style are stored as integers and cast to
                        // PointSymbolType and SymbolStyle; the fallback 0 becomes whichever member
                        // has the value 0.
                        pointSymbology.PointStyle = (PointSymbolType)PfsHelpFunctionCommon.PfsReadParam<int>(targetSymbologyPointHandle,
                            "point_style", 1, 1, 0);

                        pointSymbology.OutlineThickness = PfsHelpFunctionCommon.PfsReadParam<float>(targetSymbologyPointHandle,
                            "outline_thickness", 1, 1, 1f);


                        // All three style sections store transparency under the key
                        // layer_transparency.
                        pointSymbology.Transparency =
                            PfsHelpFunctionCommon.PfsReadParam<int>(targetSymbologyPointHandle,
                            "layer_transparency", 1, 1, 0);

                        pointSymbology.SymbolStyle = (SymbolStyle)PfsHelpFunctionCommon.PfsReadParam<int>(targetSymbologyPointHandle,
                            "symbol_style", 1, 1, 0);                        
                    }

                    // Polyline styling is read only when both the section and the existing
                    // PolylineSymbology object are present; a null style is not created here.
                    IntPtr targetSymbologyPolylineHandle = PfsHelpFunctionCommon.PfsGetSection(pfsHandle,
                        "symbol_polyline", 1);

                    var polylineSymbology = projData.PolylineSymbology;

                    if ((targetSymbologyPolylineHandle != IntPtr.Zero) && projData.PolylineSymbology != null)
                    {
                        polylineSymbology = projData.PolylineSymbology;
                        if (polylineSymbology != null)
                        {
                            // Polyline fill is stored under symbol_color, not under fill_color as
                            // in the point and polygon sections; WriteData uses the same key, so
                            // both must change together.
                            polylineSymbology.FillColor = PfsHelpFunctionCommon.PfsReadParam<System.Drawing.Color>(targetSymbologyPolylineHandle,
                            "symbol_color", 1, 1, System.Drawing.Color.White);

                            polylineSymbology.OutlineColor = PfsHelpFunctionCommon.PfsReadParam<System.Drawing.Color>(targetSymbologyPolylineHandle,
                                "outline_color", 1, 1, System.Drawing.Color.White);

                            polylineSymbology.LineStyle = (LineDashStyle)PfsHelpFunctionCommon.PfsReadParam<int>(targetSymbologyPolylineHandle,
                                "line_style", 1, 1, 0);

                            polylineSymbology.LineThickness = PfsHelpFunctionCommon.PfsReadParam<float>(targetSymbologyPolylineHandle,
                             "line_thickness", 1, 1, 1f);

                            polylineSymbology.DrawDirectionArrow = PfsHelpFunctionCommon.PfsReadParam<bool>(targetSymbologyPolylineHandle,
                                "draw_arrow", 1, 1, true);

                            // The key is spelled arrow_postion in both ReadData and WriteData;
                            // changing it in only one place would stop the arrow position from
                            // carrying over between save and load.
                            polylineSymbology.PositionOfArrow = (PositionOfArrow)PfsHelpFunctionCommon.PfsReadParam<int>
                                (targetSymbologyPolylineHandle, "arrow_postion", 1, 1, (int)PositionOfArrow.End);

                            polylineSymbology.Transparency = PfsHelpFunctionCommon.PfsReadParam<int>(targetSymbologyPolylineHandle,
                                "layer_transparency", 1, 1, 0);

                            // feature_type is read last in this block, although WriteData writes
                            // it first in the polyline section.
                            polylineSymbology.FeatureType = (FeatureType)PfsHelpFunctionCommon.PfsReadParam<int>(targetSymbologyPolylineHandle,
                                "feature_type", 1, 1, (int)FeatureType.Polyline);
                        }
                    }

                    IntPtr targetSymbologyPolygonHandle = PfsHelpFunctionCommon.PfsGetSection(pfsHandle,
                        "symbol_polygon", 1);

                    // Polygons carry no arrow or point size; OutlineStyle is stored as a
                    // LineDashStyle integer under outline_style.
                    if ((targetSymbologyPolygonHandle != IntPtr.Zero) && projData.PolygonSymbology != null)
                    {
                        var polygonSymbology = projData.PolygonSymbology;

                        if (polygonSymbology != null)
                        {
                            polygonSymbology.FeatureType = (FeatureType)PfsHelpFunctionCommon.PfsReadParam<int>(targetSymbologyPolygonHandle,
                                "feature_type", 1, 1, (int)FeatureType.Polygon);

                            polygonSymbology.FillColor = PfsHelpFunctionCommon.PfsReadParam<System.Drawing.Color>(targetSymbologyPolygonHandle,
                                "fill_color", 1, 1, System.Drawing.Color.White);

                            polygonSymbology.OutlineColor = PfsHelpFunctionCommon.PfsReadParam<System.Drawing.Color>(targetSymbologyPolygonHandle,
                                "outline_color", 1, 1, System.Drawing.Color.Black);

                            polygonSymbology.OutlineStyle = (LineDashStyle)PfsHelpFunctionCommon.PfsReadParam<int>(targetSymbologyPolygonHandle,
                                "outline_style", 1, 1, 0);

                            polygonSymbology.LineThickness = PfsHelpFunctionCommon.PfsReadParam<float>(targetSymbologyPolygonHandle,
                                "line_thickness", 1, 1, 1);

                            polygonSymbology.Transparency = PfsHelpFunctionCommon.PfsReadParam<int>(targetSymbologyPolygonHandle,
                                "layer_transparency", 1, 1, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs base.WriteData first, writes symbol_basic whenever the data is feature-file
        /// symbology, and writes each style section only when that style is not null. Each
        /// PfsAddSection is closed by PfsEndSection before the next one opens, so the sections sit
        /// side by side as ReadData expects.
        /// </summary>
        public override void WriteData(IntPtr pfsHandle)
        {
            base.WriteData(pfsHandle);

            var data = this.ProjectData as IFeatureFileLayerSymbology;

            if (data != null)
            {
                //basic
                PfsHelpFunctionCommon.PfsAddSection(pfsHandle, "symbol_basic");

                // Each value is passed as a one-element object array.
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "read_proj",
                   new object[] { data.IsProjFile });

                // Null strings are written as empty strings.
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "projection",
                    new object[] { data.Projection ?? String.Empty });

                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "title",
                    new object[] { data.Title ?? String.Empty });

                PfsHelpFunctionCommon.PfsWriteFilename(pfsHandle, "file_name", data.FileName ?? String.Empty);

                // The enum is written as an enum object and read back by ReadData as an integer.
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "file_type",
                    new object[] { data.FeatureFileType });

                PfsHelpFunctionCommon.PfsEndSection(pfsHandle);

                var pointSymbology = data.PointSymbology;

                // A null style writes no section, so on the next read that style keeps whatever
                // value the data object already holds.
                if (pointSymbology != null)
                {
                    PfsHelpFunctionCommon.PfsAddSection(pfsHandle, "symbol_point");

                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "feature_type",
                        new object[] { pointSymbology.FeatureType });

                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "fill_color",
                        new object[] { pointSymbology.FillColor });

                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "outline_color",
                        new object[] { pointSymbology.OutlineColor });

                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "point_size",
                        new object[] { pointSymbology.PointSize });

                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "point_style",
                        new object[] { pointSymbology.PointStyle });

                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "outline_thickness",
                        new object[] { pointSymbology.OutlineThickness });

                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "layer_transparency",
                        new object[] { pointSymbology.Transparency });

                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "symbol_style",
                       new object[] { pointSymbology.SymbolStyle });

                    PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
                }

                // The polyline section is written after the point section and before the polygon
                // section.
                var polylineSymbology = data.PolylineSymbology;

                if (polylineSymbology != null)
                {
                    PfsHelpFunctionCommon.PfsAddSection(pfsHandle, "symbol_polyline");

                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "feature_type",
                        new object[] { polylineSymbology.FeatureType }); 

                    // symbol_color carries the polyline FillColor; it is the key ReadData reads
                    // for that field.
                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "symbol_color",
                        new object[] { polylineSymbology.FillColor });

                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "outline_color",
                        new object[] { polylineSymbology.OutlineColor });

                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "line_style",
                        new object[] { polylineSymbology.LineStyle });

                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "line_thickness",
                        new object[] { polylineSymbology.LineThickness });

                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "draw_arrow",
                        new object[] { polylineSymbology.DrawDirectionArrow });

                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "arrow_postion",
                       new object[] { polylineSymbology.PositionOfArrow });

                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "layer_transparency",
                        new object[] { polylineSymbology.Transparency });

                    PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
                }

                var polygonSymbology = data.PolygonSymbology;

                if (polygonSymbology != null)
                {
                    // The polygon section is the last one this loader writes.
                    PfsHelpFunctionCommon.PfsAddSection(pfsHandle, "symbol_polygon");

                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "feature_type",
                        new object[] { polygonSymbology.FeatureType }); 

                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "fill_color",
                        new object[] { polygonSymbology.FillColor });

                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "outline_color",
                       new object[] { polygonSymbology.OutlineColor });

                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "line_thickness",
                        new object[] { polygonSymbology.LineThickness });

                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "outline_style",
                       new object[] { polygonSymbology.OutlineStyle });

                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "layer_transparency",
                       new object[] { polygonSymbology.Transparency });

                    PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
                }
            }
        }
    }
}
