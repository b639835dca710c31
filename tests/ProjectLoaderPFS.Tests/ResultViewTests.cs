/*
 * Tests the results tree loader. The tree is built from text templates: a root, a folder holding
 * two file nodes, and a file node directly under the root. The tests check the parsed folder and
 * file values, then round-trip the read data. They also hand the same data to a fresh operator
 * through SetWriteData. A malformed data-type list must fail the load.
 */
using System;
using LANNOLOR.LayoutIO.PfsHelp;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.ResultViewCommon;
using Xunit;

namespace ProjectLoaderPFS.Tests
{
    public class ResultViewTests
    {
        /// <summary>
        /// Builds a file node section (node_type 2). Paths use bar delimiters and are read back
        /// without them. The id's last two digits are the section name's length: "ResultsView_2"
        /// gives "13", and both "ResultsView_1_x" names give "15".
        /// </summary>
        private static string FileNode(string section, string name, string dataTypes)
        {
            return @"
   [" + section + @"]
      node_type = 2
      id = '6f1c2a0e-2b4d-4c55-9a61-0d3f5b7e8a" + section.Length.ToString("D2") + @"'
      name = '" + name + @"'
      title = 'Run " + name + @"'
      valid = true
      file_path = |results\" + name + @".res1d|
      [file_properties]
         begin_data = '2026-01-01T00:00:00'
         end_data = '2026-01-02T06:30:00'
         file_path = |runs\" + name + @".res1d|
         first_step = 2
         select_id = 'all nodes'
         last_step = 288
         source_id = '0b7c9d11-5e3a-4f2b-8c6d-1a2b3c4d5e6f'
         time_step = 300
         ts_type = 1
         use_full_time = true
         data_type_contained = '" + dataTypes + @"'
      EndSect
   EndSect";
        }

        /// <summary>
        /// The root has node_type 0 and the folder node_type 1, each with sub_count 2. Only the
        /// first file node gets the data-type list under test. The other two get an empty one.
        /// </summary>
        private static string Tree(string dataTypes)
        {
            return "[ResultsView]\nnode_type = 0\nis_list = true\nsub_count = 2\n" +
                "[ResultsView_1]\nnode_type = 1\nname = 'Runs'\nvalid = false\nis_list = true\nsub_count = 2\n" +
                FileNode("ResultsView_1_1", "base", dataTypes) + FileNode("ResultsView_1_2", "future", "") +
                "\nEndSect\n" + FileNode("ResultsView_2", "observed", "") + "\nEndSect\n";
        }

        [Fact]
        public void ResultTreeIsReadAndSavedAs()
        {
            var oper = ProjectFiles.Open(Tree("(WaterLevel, True)(Discharge, False)"), ProjectFileReaderEnum.ResultView);
            var data = oper.ProjectModulesReaders[ProjectFileReaderEnum.ResultView].GetReadData(ModuleRootNodeModelType.Results);

            // The keys come root first, then both first-level children, then the folder's files.
            // This is not the order the sections appear in the text.
            Assert.Equal(new[] { "ResultsView", "ResultsView_1", "ResultsView_2", "ResultsView_1_1", "ResultsView_1_2" }, data.Keys);
            var folder = (ProjectResultFolderData)data["ResultsView_1"];
            // Valid reads false from the text, and SubnodeCount comes from sub_count.
            Assert.Equal(new object[] { "Runs", false, 2 }, new object[] { folder.Name, folder.Valid, folder.SubnodeCount });
            var file = (ProjectResultFileData)data["ResultsView_1_1"];
            Assert.Equal(new[] { @"results\base.res1d", @"runs\base.res1d" }, new[] { file.FilePath, file.FileProperties.FilePath });
            Assert.Equal(new DateTime(2026, 1, 2, 6, 30, 0), file.FileProperties.EndDate);
            Assert.Equal(Guid.Parse("0b7c9d11-5e3a-4f2b-8c6d-1a2b3c4d5e6f"), file.FileProperties.SourceId);
            // The order is first step, last step, time step, ts_type, use_full_time, and
            // select_id, which maps to HintSelectionID.
            Assert.Equal(new object[] { 2, 288, 300, 1, true, "all nodes" }, new object[] { file.FileProperties.FirstTimeStep,
                file.FileProperties.LastTimeStep, file.FileProperties.TimeStep, file.FileProperties.TsType, file.FileProperties.UseFullTime, file.FileProperties.HintSelectionID });
            // The "(name, flag)" groups are parsed into a map from data-type name to its flag.
            Assert.True(file.FileProperties.DataTypesContained["WaterLevel"]);
            Assert.False(file.FileProperties.DataTypesContained["Discharge"]);
            Assert.IsType<ProjectResultFileData>(data["ResultsView_2"]);

            ProjectFiles.AssertSame(data, ProjectFiles.Data(ProjectFiles.SaveAndReopen(oper), ProjectFileReaderEnum.ResultView));

            var writer = ProjectFiles.NewOperator(ProjectFileReaderEnum.ResultView);
            // The writer never reads a file. SetWriteData alone must let it write a tree that
            // reads back equal.
            writer.ProjectModulesReaders[ProjectFileReaderEnum.ResultView].SetWriteData(data, ModuleRootNodeModelType.Results);
            ProjectFiles.AssertSame(data, ProjectFiles.Data(ProjectFiles.SaveAndReopen(writer), ProjectFileReaderEnum.ResultView));
        }

        [Theory]
        [InlineData("(WaterLevel)")]
        [InlineData("(WaterLevel, True, 1)")]
        public void DataTypeContainedThatIsNotANamedFlagFails(string dataTypes)
        {
            var exception = Assert.Throws<PfsLoadException>(() => ProjectFiles.Open(Tree(dataTypes), ProjectFileReaderEnum.ResultView));
            Assert.Equal("Wrong data type contained.", exception.Message);
        }
    }
}
