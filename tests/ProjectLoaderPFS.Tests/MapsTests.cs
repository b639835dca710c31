/*
 * Tests the Maps module's symbology tree. A [Symbology] root holds numbered Symbology_n layers,
 * and group layers hold Symbology_n_m sublayers; all of them are flattened into one dictionary
 * keyed by section name. Two helpers build layer text. Each test reads it, checks properties
 * specific to the layer kind, then saves, reopens and compares with the first read. One test
 * builds the tree in code and writes it first. Another shows that a layer with no matching loader
 * yields a null entry and loses its sublayers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using LANNOLOR.Generic.MikeZero.MzChart;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface.Service;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface.SymbologyCommon;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using ThinkGeo.MapSuite.Core;
using Xunit;

namespace ProjectLoaderPFS.Tests
{
    public class MapsTests
    {
        /// <summary>
        /// Wraps the layer bodies in a root whose sub_count equals the argument count, numbering
        /// them in argument order. For two bodies the text is: [Symbology], sub_count = 2, is_list
        /// = true, [Symbology_1] body EndSect, [Symbology_2] body EndSect, then the root's EndSect.
        /// </summary>
        private static IProjectFileOperations OpenLayers(params string[] layers)
        {
            string body = "[Symbology]\nsub_count = " + layers.Length + "\nis_list = true\n";
            for (int i = 0; i < layers.Length; i++)
            {
                body += "[Symbology_" + (i + 1) + "]\n" + layers[i] + "\nEndSect\n";
            }
            return ProjectFiles.Open(body + "EndSect\n", ProjectFileReaderEnum.Maps);
        }

        /// <summary>
        /// Writes the keywords every layer here shares. The title is 'Layer ' plus the name, which
        /// the theory below expects back as NodeTitle, and visible is false, which it expects back
        /// as Visible.
        /// </summary>
        private static string Layer(int type, string name)
        {
            return "type = " + type + "\nlayer_name = '" + name + "'\ntitle = 'Layer " + name + "'\nvisible = false";
        }

        [Fact]
        public void HandedInLayerTreeIsWrittenAndReadBack()
        {
            // Each layer object also sets nested styles, ramps, bitmaps, collections and fonts, so
            // the round trip covers those fields as well as the shared ones.
            var point = new ProjectBasicPointProperty { LayerCatogary = LayerCatogary.ID1DLayer, NodeKeyName = "msm_Node", NodeTitle = "Nodes",
                SymbolExpression = "Diameter > 1", SymbolField = "NodeType", UseCustomColor = true, LabelVisible = true, LabelField = "MUID", FontSize = 9, FontColor = Color.Navy };
            point.PointStyles.Add(SymbologyOption.UseConfiguredSetting, new SymbologyPointFeatureStyle { FeatureType = FeatureType.FillOutline, FillColor = Color.Green,
                PointSize = 6.5f, OutlineThickness = 1.5f, Transparency = 20, SymbolStyle = SymbolStyle.Cross, Bitmap = new SymbologyPointBitmap { BitmapName = "mh.png" } });
            point.GraduatedColorRamp.ColorRamp.FromColor = Color.White;
            point.GraduatedColorRamp.ColorRamp.ToColor = Color.Red;
            point.GraduatedColorRamp.Invert = true;
            point.GraduatedSizeRange = new SymbologyGraduatedSizeSpecific { SizeFrom = 2, SizeTo = 14.5f };
            point.SpecifiedSymbols.Add(new SymbologyCategorySetting { Value = "2", Description = "Basins, open", IsOthersStyle = true,
                SymbolFeature = new SymbologyPointFeatureStyle { FillColor = Color.Blue, PointSize = 8, Bitmap = new SymbologyPointBitmap() } });
            var polyline = new ProjectBasicPolylineProperty { LayerCatogary = LayerCatogary.OverlayLayer, NodeKeyName = "msm_Link" };
            polyline.PolylineStyles.Add(SymbologyOption.UseConfiguredSetting, new SymbologyPolylineFeatureStyle { FeatureType = FeatureType.Polyline, FillColor = Color.Blue,
                LineThickness = 2.5f, DrawDirectionArrow = true, PositionOfArrow = PositionOfArrow.End, SymbolStyle = SymbolStyle.OneTime, Bitmap = new SymbologyPointBitmap { BitmapName = "flow.png" } });
            polyline.GraduatedThicknessRange.SizeTo = 8;
            var polygon = new ProjectBasicPolygonProperty { LayerCatogary = LayerCatogary.Result2DLayer, NodeKeyName = "msm_Catchment", Visible = false };
            polygon.PolygonStyles.Add(SymbologyOption.UseConfiguredSetting, new SymbologyPolygonFeatureStyle { FeatureType = FeatureType.Polygon, FillColor = Color.LightBlue,
                OutlineStyle = LineDashStyle.Solid, LineThickness = 1, Transparency = 50 });
            // The group sets IsList and SubnodeCount = 1. Its single sublayer is stored under
            // Symbology_4_1, which is the group's key plus _1.
            var flooding = new Project2DOverlandLayersData { LayerCatogary = LayerCatogary.OverlayLayer, NodeKeyName = "Flooding2DOverlays", IsList = true, SubnodeCount = 1 };
            var legend = new ProjectLegendCollection { LayerCatogary = LayerCatogary.SpecialLayer, NodeKeyName = "Legend" };
            legend.Legends.Add(new Legend("nodes") { Text = "Node types", X = 10, Y = 20.5f, Font = new Font("DejaVu Sans", 9f, FontStyle.Bold) });
            var mzChart = new ProjectMzChartRasterSymbologyData { LayerCatogary = LayerCatogary.MZChart, NodeKeyName = "Depth", FileName = @"res\flood.dfs2", ItemNo = 2 };
            mzChart.Palette.Entries.Add(new MzPaletteEntry { Value = 0.25, Color = Color.Blue });
            mzChart.Palette.Entries.Add(new MzPaletteEntry { Value = 1.5, Color = Color.Red });
            // The root SubnodeCount of 6 matches the top-level keys Symbology_1 to Symbology_6;
            // the sublayer key is not counted.
            var data = new Dictionary<string, IProjectData>
            {
                { "Symbology", new ProjectSymbologyRootData { SubnodeCount = 6 } },
                { "Symbology_1", point },
                { "Symbology_2", polyline },
                { "Symbology_3", polygon },
                { "Symbology_4", flooding },
                { "Symbology_4_1", new ProjectBasicPointProperty { LayerCatogary = LayerCatogary.Result2DLayer, NodeKeyName = "mw_Junction" } },
                { "Symbology_5", legend },
                { "Symbology_6", mzChart }
            };
            var oper = ProjectFiles.NewOperator(ProjectFileReaderEnum.Maps);
            oper.ProjectModulesReaders[ProjectFileReaderEnum.Maps].SetWriteData(data, ModuleRootNodeModelType.Symbology);

            // Nothing was read before this write, so the comparison shows that the handed-in
            // objects themselves survive a save and reopen.
            var read = ProjectFiles.Data(ProjectFiles.SaveAndReopen(oper), ProjectFileReaderEnum.Maps);
            ProjectFiles.AssertSame(data, read);
        }

        [Fact]
        public void HandWrittenGroupLayerReadsItsSubLayersAndIsSavedAs()
        {
            // Symbology_1 is a type 3 group with two sublayers. One is a type 3 catchment layer
            // with a [labeling] section; the other is a type 9 raster with a [symbol_basic]
            // section. Symbology_2 is a type 5 file layer whose [symbol_basic] section carries its
            // own title. File names are enclosed in bars instead of quotes.
            var oper = OpenLayers(Layer(3, "Flooding2DOverlays") + "\nis_list = true\nsub_count = 2\n" +
                "[Symbology_1_1]\n" + Layer(3, "msm_Catchment") + "\n[labeling]\nshowlabel = true\nlabelfield = 'Area'\nfontsize = 7\nfontcolor = -65536\nEndSect\nEndSect\n" +
                "[Symbology_1_2]\n" + Layer(9, "DEM") + "\n[symbol_basic]\ncolor = 200, 180, 40\ntransparency = 30\nfile_name = |gis\\dem.tif|\nEndSect\nEndSect",
                Layer(5, "Roads") + "\n[symbol_basic]\nread_proj = true\ntitle = 'Roads, main'\nfile_name = |gis\\roads.shp|\nfile_type = 1\nEndSect\n" +
                "[symbol_polyline]\nsymbol_color = -8355712\nline_thickness = 3\ndraw_arrow = false\nEndSect");
            var data = ProjectFiles.Data(oper, ProjectFileReaderEnum.Maps);

            // Keys arrive as the root, both top-level layers, and then the group's sublayers.
            // Sublayers therefore come after every top-level layer, not directly after their
            // group.
            Assert.Equal(new[] { "Symbology", "Symbology_1", "Symbology_2", "Symbology_1_1", "Symbology_1_2" }, data.Keys);
            Assert.Equal(2, ((Project2DOverlandLayersData)data["Symbology_1"]).SubnodeCount);
            var catchments = (ProjectBasicPolygonProperty)data["Symbology_1_1"];
            // fontcolor -65536 is compared through ToArgb with Color.Red. Color equality also
            // weighs whether a color is named, so comparing Color values directly would not match.
            Assert.Equal(new object[] { "Area", 7, Color.Red.ToArgb() }, new object[] { catchments.LabelField, catchments.FontSize, catchments.FontColor.ToArgb() });
            var raster = (ProjectColorRasterSymbologyData)data["Symbology_1_2"];
            Assert.Equal(new object[] { 200, 180, 40, 30, @"gis\dem.tif" }, new object[] { raster.R, raster.G, raster.B, raster.Transparency, raster.FileName });
            var roads = (ProjectFeatureFileLayerSymbologyData)data["Symbology_2"];
            // Title 'Roads, main' comes from the [symbol_basic] section, and its quoted comma
            // stays in the string. line_thickness 3 reads back as 3f.
            Assert.Equal(new object[] { true, "Roads, main", 3f, false }, new object[] { roads.IsProjFile, roads.Title, roads.PolylineSymbology.LineThickness, roads.PolylineSymbology.DrawDirectionArrow });

            ProjectFiles.AssertSame(data, ProjectFiles.Data(ProjectFiles.SaveAndReopen(oper), ProjectFileReaderEnum.Maps));
        }

        /// <summary>
        /// Each row gives a type number, a layer name and the expected data class. The same type
        /// maps to different classes by name. For example, type 0 gives ProjectBasicPointProperty
        /// for msm_Node but Project2DOverlandLayersData for Flooding2DOverlays, and type 6 gives a
        /// legend or a custom-label collection.
        /// </summary>
        [Theory]
        [InlineData(0, "msm_Node", typeof(ProjectBasicPointProperty))]
        [InlineData(1, "mw_Pipe", typeof(ProjectBasicPolylineProperty))]
        [InlineData(2, "msm_Catchment", typeof(ProjectBasicPolygonProperty))]
        [InlineData(3, "CSBoundaryOverlays", typeof(ProjectBoundaryConditionsData))]
        [InlineData(0, "Flooding2DOverlays", typeof(Project2DOverlandLayersData))]
        [InlineData(4, "Depth", typeof(ProjectMzChartRasterSymbologyData))]
        [InlineData(5, "Roads", typeof(ProjectFeatureFileLayerSymbologyData))]
        [InlineData(6, "Legend", typeof(ProjectLegendCollection))]
        [InlineData(6, "CustomLabels", typeof(ProjectCustomLabelCollection))]
        [InlineData(7, "Orthophoto", typeof(ProjectImageLayerSymbologyData))]
        [InlineData(8, "Background", typeof(ProjectBackgroundMapData))]
        [InlineData(9, "DEM", typeof(ProjectColorRasterSymbologyData))]
        public void EachLayerKindReachesItsLoaderOnReadAndWrite(int type, string layerName, Type dataType)
        {
            var oper = OpenLayers(Layer(type, layerName));
            var layer = (IProjectSymbologyData)ProjectFiles.Data(oper, ProjectFileReaderEnum.Maps)["Symbology_1"];

            Assert.IsType(dataType, layer);
            // The type must read back both cast to LayerCatogary and as the raw integer Type, so
            // for row 9 the expected values are (LayerCatogary)9 and 9.
            Assert.Equal(new object[] { (LayerCatogary)type, type, "Layer " + layerName, false },
                new object[] { layer.LayerCatogary, ((IHybirdProjectData)layer).Type, layer.NodeTitle, layer.Visible });
            ProjectFiles.AssertSame(layer, ProjectFiles.Data(ProjectFiles.SaveAndReopen(oper), ProjectFileReaderEnum.Maps)["Symbology_1"]);
        }

        [Fact]
        public void LayerKindFieldsRoundTrip()
        {
            // One layer each of types 4, 6, 7 and 8 with their own keywords. palette_entry repeats
            // once per entry as a value plus an ARGB color, and palette_count gives the number of
            // entries. The custom label sits in a [label_1] section counted by label_count.
            var oper = OpenLayers(
                Layer(4, "Depth") + "\n[symbol_basic]\nitem_no = 2\nfile_name = |res\\flood.dfs2|\ntransparency = 40\nz_unit = 3\npalette_count = 2\n" +
                    "palette_entry = 0.1, -16776961\npalette_entry = 1.25, -65536\nEndSect",
                Layer(6, "CustomLabels") + "\nlabel_count = 1\n[label_1]\ntype = 1\ntext = 'Pump, P1'\nheight = 21\nx = 501200.5\ny = 6201100\nfont = 'DejaVu Serif, 10pt'\nEndSect",
                Layer(7, "Orthophoto") + "\n[symbol_basic]\nfile_name = |gis\\ortho.png|\nimage_format = 'b96b3caf-0728-11d3-9d7b-0000f81ef32e'\nleft_lx = 500000\nright_uy = 6202000.5\nEndSect",
                Layer(8, "Background") + "\n[symbol_basic]\nmaptype = 1\ngooglemap_style = 2\ncolor_ramp = true\nEndSect");
            var data = ProjectFiles.Data(oper, ProjectFileReaderEnum.Maps);

            var palette = ((ProjectMzChartRasterSymbologyData)data["Symbology_1"]).Palette.Entries;
            // Palette entries keep file order. The second entry, written as -65536, must match
            // Color.Red by ARGB.
            Assert.Equal(new[] { 0.1, 1.25 }, palette.Select(e => e.Value));
            Assert.Equal(Color.Red.ToArgb(), palette[1].Color.ToArgb());
            var label = ((ProjectCustomLabelCollection)data["Symbology_2"]).CustomLabels.Single();
            // The font text 'DejaVu Serif, 10pt' splits into the family name and size 10. x =
            // 501200.5 reads back as the float 501200.5f.
            Assert.Equal(new object[] { "Pump, P1", 501200.5f, "DejaVu Serif", 10f }, new object[] { label.Text, label.X, label.Font.Name, label.Font.Size });
            var image = (ProjectImageLayerSymbologyData)data["Symbology_3"];
            // The image_format GUID string is read into an ImageFormat whose Guid must equal
            // ImageFormat.Png.Guid, and right_uy fills UpperRightY.
            Assert.Equal(ImageFormat.Png.Guid, image.ImageFormat.Guid);
            Assert.Equal(6202000.5, image.UpperRightY);
            Assert.True(((ProjectBackgroundMapData)data["Symbology_4"]).ShapeFileColorRamp);

            ProjectFiles.AssertSame(data, ProjectFiles.Data(ProjectFiles.SaveAndReopen(oper), ProjectFileReaderEnum.Maps));
        }

        /// <summary>
        /// Rows are type 0 with an unknown name, type 6 with a name other than Legend or
        /// CustomLabels, and type -1 with a name that type 0 accepts. Each row carries a sublayer
        /// that would read on its own.
        /// </summary>
        [Theory]
        [InlineData(0, "NoSuchLayer")]
        [InlineData(6, "Scale bar")]
        [InlineData(-1, "msm_Node")]
        public void LayerWithoutALoaderReadsNoDataAndNoSubLayers(int type, string layerName)
        {
            var oper = OpenLayers(Layer(type, layerName) + "\nis_list = true\nsub_count = 1\n[Symbology_1_1]\n" + Layer(0, "msm_Node") + "\nEndSect");
            var data = ProjectFiles.Data(oper, ProjectFileReaderEnum.Maps);

            // The layer key is still present but holds null. The sublayer key is absent, because
            // its parent's section was never read.
            Assert.Null(data["Symbology_1"]);
            Assert.False(data.ContainsKey("Symbology_1_1"));
        }
    }
}
