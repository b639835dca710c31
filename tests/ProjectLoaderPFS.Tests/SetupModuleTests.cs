/*
 * Tests the setup loader. It reads the Modules, Description, CoorSys and NaturalChannelName
 * subsections nested inside Setup into typed data, and that data must survive a round trip. Data
 * handed in through SetWriteData must be written and read back equal, and subsections missing from
 * the text must still appear as keys holding null.
 */
using System.Collections.Generic;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SetupCommon;
using Xunit;

namespace ProjectLoaderPFS.Tests
{
    public class SetupModuleTests
    {
        /// <summary>
        /// Surface runoff has no key here, so it must read as false. FileLocation and file_path use
        /// bar delimiters.
        /// </summary>
        private const string Setup = @"
[Setup]
   [Modules]
      moduletype = 2
      collection_system = true
      water_quality = true
      rain_fall = true
   EndSect
   [Description]
      Description = 'Town centre, 2026'
      Title = 'Town'
   EndSect
   [CoorSys]
      ApplyToDEM = true
      MapProjection = 'UTM-32'
      FileLocation = |proj\utm32.prj|
   EndSect
   [NaturalChannelName]
      file_path = |channels\river.xns11|
   EndSect
EndSect";

        [Fact]
        public void SetupSectionsAreReadAndSavedAs()
        {
            var oper = ProjectFiles.Open(Setup, ProjectFileReaderEnum.Setup);
            var data = oper.ProjectModulesReaders[ProjectFileReaderEnum.Setup].GetReadData(ModuleRootNodeModelType.Setup);

            var modules = (ProjectSimulationModule)data["Modules"];
            Assert.Equal(2, modules.ModuleType);
            Assert.True(modules.EnableCollectionSystem && modules.EnableWaterQuality && modules.EnableRainFall);
            Assert.False(modules.EnableSurfaceRunoff);
            Assert.Equal("Town centre, 2026", ((ProjectDescriptionData)data["Description"]).Description);
            var coordinates = (ProjectCoordinateSystemData)data["CoorSys"];
            Assert.Equal(new object[] { true, "UTM-32", @"proj\utm32.prj" }, new object[] { coordinates.ApplyToDEM, coordinates.MapProjection, coordinates.FileLocation });
            Assert.Equal(@"channels\river.xns11", ((ProjectNaturalChannelData)data["NaturalChannelName"]).FilePath);

            ProjectFiles.AssertSame(data, ProjectFiles.Data(ProjectFiles.SaveAndReopen(oper), ProjectFileReaderEnum.Setup));
        }

        [Fact]
        public void HandedInSetupDataIsWrittenAndReadBack()
        {
            // The Setup root key carries null, and the re-read entry must compare equal to it
            // under AssertSame's null rule. Properties left unset must read back with the same
            // values as a new object.
            var data = new Dictionary<string, IProjectData>
            {
                { "Setup", null },
                { "Modules", new ProjectSimulationModule { ModuleType = 1, EnableSedTransport = true, EnableLongTimeStat = true } },
                { "Description", new ProjectDescriptionData { Description = "d", Title = "t" } },
                { "CoorSys", new ProjectCoordinateSystemData { WorkWithLocalSystem = true, MapProjection = "local", FileLocation = "a.prj" } },
                { "NaturalChannelName", new ProjectNaturalChannelData { FilePath = "n.xns11" } }
            };
            // SetWriteData is called without any prior read, so everything written comes from this
            // dictionary alone.
            var oper = ProjectFiles.NewOperator(ProjectFileReaderEnum.Setup);
            oper.ProjectModulesReaders[ProjectFileReaderEnum.Setup].SetWriteData(data, ModuleRootNodeModelType.Setup);

            ProjectFiles.AssertSame(data, ProjectFiles.Data(ProjectFiles.SaveAndReopen(oper), ProjectFileReaderEnum.Setup));
        }

        [Fact]
        public void MissingSetupSubSectionsReadAsNoData()
        {
            // Only Description is present inside Setup.
            var oper = ProjectFiles.Open("[Setup]\n[Description]\nTitle = 'Only'\nEndSect\nEndSect", ProjectFileReaderEnum.Setup);
            var data = ProjectFiles.Data(oper, ProjectFileReaderEnum.Setup);

            Assert.Equal("Only", ((ProjectDescriptionData)data["Description"]).Title);
            // Indexing a missing key would throw, so these asserts also prove the three absent
            // subsections are still present as keys, with null values.
            Assert.Null(data["Modules"]);
            Assert.Null(data["CoorSys"]);
            Assert.Null(data["NaturalChannelName"]);
        }
    }
}
