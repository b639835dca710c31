/*
 * Tests the profile-plot module. Its root holds numbered ProfilePlot_n sections, each with a
 * General block and optional sections whose entries pack several comma-separated values on one
 * line. The first test reads a full plot and checks selected values. It then round-trips twice:
 * once by saving the reading operator, and once by handing the saved data to a fresh writer. The
 * second test reads a plot that holds only General and checks what the absent sections leave
 * behind.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.ProfilePlotCommon;
using Xunit;

namespace ProjectLoaderPFS.Tests
{
    public class ProfilePlotTests
    {
        /// <summary>
        /// Title and SubTitle pack visibility, text, font name, size, ARGB color and an alignment
        /// number. The asserts below read SubTitle's 2 as StringAlignment.Far and Title's 1 as
        /// Center.
        /// </summary>
        private const string General = @"
      [General]
         Title = true, 'Main street, profile', 'DejaVu Sans', 12, -16777216, 1
         SubTitle = true, 'Max water level', 'DejaVu Serif', 8, -16776961, 2, 'Text'
         ShowLegend = false
         ShowXAxisTitles = true
         ShowXAxisText = true
      EndSect";

        /// <summary>
        /// Both plots share General, but only ProfilePlot_1 carries the other sections. List
        /// sections give a Count followed by entries numbered from 1. In Range, 'NaN' reads as
        /// double.NaN and '1200.5' as the maximum.
        /// </summary>
        private const string Plots = @"
[ProfilePlot]
   sub_count = 2
   [ProfilePlot_1]" + General + @"
      [GraphicalData]
         Mode = 'Static'
         ShowNodeAxis = true
         NodeLabel = true, 'Id'
         ShowCriticalLevel = false
      EndSect
      [GraphicalStyle]
         Count = 1
         GraphicalStyleA1 = 'WaterLevel', 'base', 'Results', 'Water level', true
         GraphicalStyleB1 = 'WaterLevel', 0, 1
         GraphicalStyleC1 = 'WaterLevel', 3, -16776961, 'Circle', 2, -65536, 'Dash', true, 5, -16744448, 'Square'
      EndSect
      [Axes]
         [Common]
            Title = 'DejaVu Sans', 9, -16777216
            Label = 'DejaVu Sans', 8, -16777216
            Line = 2, -16777216
         EndSect
         [PimaryXAxis]
            Title = true, 'Chainage', true, 'm', 'Near'
            Scale = false, 50
            Label = true, 'Automatic', 1, true, 5
            Grid = true, -2894893, 1, 'Dot'
            Range = false, true, '0', '1200.5', false, 1
         EndSect
         [PimaryYAxis]
            Title = true, 'Level', true, 'm', 'Far'
            Scale = true, 1
            Label = true, 'Automatic', 2, false, 4
            Grid = false, -2894893, 2, 'Solid'
            Range = true, true, 'NaN', 'NaN', true, 3
         EndSect
      EndSect
      [SeriesXAxisCommon]
         Count = 1
         SeriesXAxisCommon1 = 'Chainage', 'Chainage', false, true
      EndSect
      [SeriesXAxisExtra]
         Count = 1
         SeriesXAxisExtra1 = 'Distance', 'Distance', true
      EndSect
      [NodeLabel]
         Count = 1
         NodeLabel1 = 'MH1', 'Outfall', true, 2, 0, 45, 20
      EndSect
      [EdgeLabel]
         Count = 1
         EdgeLabel1 = 'P12', 125.5, 'Pipe 12', true, 1, 10, 30, 15
      EndSect
   EndSect
   [ProfilePlot_2]" + General + @"
   EndSect
EndSect";

        [Fact]
        public void PlotsAreReadAndSavedAs()
        {
            var oper = ProjectFiles.Open(Plots, ProjectFileReaderEnum.ProfilePlot);
            var data = oper.ProjectModulesReaders[ProjectFileReaderEnum.ProfilePlot].GetReadData(ModuleRootNodeModelType.Both);

            Assert.Equal(2, ((ProfilePlotRootData)data["ProfilePlot"]).SubnodeCount);
            var plot = (ProfilePlotData)data["ProfilePlot_1"];
            Assert.Equal("Main street, profile", plot.Title.Text);
            Assert.Equal(new object[] { "DejaVu Serif", 8f, Color.Blue, StringAlignment.Far }, new object[] { plot.SubTitle.Font.Name, plot.SubTitle.Size, plot.SubTitle.Color, plot.SubTitleAlignment });
            // GraphicalStyleC1 packs line and marker styles together; its 'Dash' with -65536
            // becomes DashStyle.Dash and Color.Red on the single series.
            Assert.Equal(DashStyle.Dash, plot.Series.Single().DashStyle);
            Assert.Equal(Color.Red, plot.Series.Single().LineColor);
            // The Y axis title size 9 and line width 2 come from [Common]. 'Near' and the maximum
            // 1200.5 come from PimaryXAxis, and ratio 3 is the last Range value of PimaryYAxis.
            Assert.Equal(new object[] { 9f, 2, StringAlignment.Near, 1200.5, 3 }, new object[] { plot.AxisY.Title.Size, plot.AxisY.Width, plot.AxisX.TitleAlignment, plot.AxisX.VisualRange.Max, plot.AxisY.VisualRange.Ratio });
            Assert.True(double.IsNaN(plot.AxisY.VisualRange.Min));
            // Node and edge labels share one Labels list, told apart by ItemType. EdgeLabel1's
            // values map in order onto the properties listed in the next assert.
            var edge = plot.Labels.Single(l => l.ItemType == "Edge");
            Assert.Equal(new object[] { "P12", 125.5, "Pipe 12", true, 1, 10, 30, 15 },
                new object[] { edge.Name, edge.Chainage, edge.Text, edge.Visible, edge.ZValue, edge.Angle, edge.ConnectorAngle, edge.ConnectorLength });
            Assert.Equal("Outfall", plot.Labels.Single(l => l.ItemType == "Node").Text);

            var saved = ProjectFiles.Data(ProjectFiles.SaveAndReopen(oper), ProjectFileReaderEnum.ProfilePlot);
            ProjectFiles.AssertSame(data, saved);

            // This writer receives data that was itself read back from a save, so writing from
            // handed-in data must also reproduce the first read.
            var writer = ProjectFiles.NewOperator(ProjectFileReaderEnum.ProfilePlot);
            writer.ProjectModulesReaders[ProjectFileReaderEnum.ProfilePlot].SetWriteData(saved, ModuleRootNodeModelType.Both);
            ProjectFiles.AssertSame(data, ProjectFiles.Data(ProjectFiles.SaveAndReopen(writer), ProjectFileReaderEnum.ProfilePlot));
        }

        [Fact]
        public void PlotHoldingOnlyGeneralReadsDefaultsForTheRest()
        {
            var oper = ProjectFiles.Open(Plots, ProjectFileReaderEnum.ProfilePlot);
            var plot = (ProfilePlotData)ProjectFiles.Data(oper, ProjectFileReaderEnum.ProfilePlot)["ProfilePlot_2"];

            // ProfilePlot_2 holds only General, so its title matches ProfilePlot_1's, and
            // -16777216 reads as Color.Black.
            Assert.Equal(new object[] { true, "Main street, profile", "DejaVu Sans", 12f, Color.Black, StringAlignment.Center },
                new object[] { plot.Title.Visible, plot.Title.Text, plot.Title.Font.Name, plot.Title.Size, plot.Title.Color, plot.TitleAlignment });
            Assert.Equal(new[] { false, true, true }, new[] { plot.ShowLegend, plot.ShowXAxisTitles, plot.ShowXAxisText });
            // The absent sections give empty Series and Labels, a null Mode, and a NaN axis
            // minimum.
            Assert.Empty(plot.Series);
            Assert.Empty(plot.Labels);
            Assert.Null(plot.Mode);
            Assert.True(double.IsNaN(plot.AxisX.VisualRange.Min));
        }
    }
}
