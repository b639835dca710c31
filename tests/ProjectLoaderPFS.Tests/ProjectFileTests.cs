/*
 * Tests the project file service on whole files. They check that the module's assembly registers
 * one on-demand service for the operations interface, and that database settings, global options
 * and layout entries survive a write and re-read. They also check that a file without a closed
 * target section is rejected, that every loader shows its root section under both model types, and
 * that detaching, resetting and creating a new operator leave no module loaders. All text passes
 * through the ProjectFiles helpers and temporary files.
 */
using System;
using System.Linq;
using LANNOLOR.Welrilio.ProjectLoaderPFS;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface.Service;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using Microsoft.Practices.CompositeUI;
using Xunit;

namespace ProjectLoaderPFS.Tests
{
    public class ProjectFileTests
    {
        /// <summary>
        /// Enum.GetValues returns the values sorted by their underlying number, so opening with
        /// this array adds one loader per enum value in that order.
        /// </summary>
        private static readonly ProjectFileReaderEnum[] AllLoaders =
            (ProjectFileReaderEnum[])Enum.GetValues(typeof(ProjectFileReaderEnum));

        [Fact]
        public void HostLoadsModuleAndCreatesTheRegisteredService()
        {
            // The module is built on a fresh WorkItem only to reach its assembly. Every type in it
            // is scanned for ServiceAttribute entries whose RegisterAs is the operations
            // interface.
            var module = new Module(new WorkItem());
            var registrations = module.GetType().Assembly.GetTypes()
                .SelectMany(t => t.GetCustomAttributes(typeof(ServiceAttribute), false).Cast<ServiceAttribute>().Select(a => new { Type = t, Attribute = a }))
                .Where(r => r.Attribute.RegisterAs == typeof(IProjectFileOperations))
                .ToList();

            // Assert.Single fails on zero registrations and on more than one. The type is then
            // created with Activator, which needs a public parameterless constructor.
            var registration = Assert.Single(registrations);
            Assert.True(registration.Attribute.AddOnDemand);
            var service = (IProjectFileOperations)Activator.CreateInstance(registration.Type);
            service.AddModuleLoader(ProjectFileReaderEnum.Setup);
            // Quoted values in the text come back without their single quotes, as the two asserts
            // below show.
            ProjectFiles.ReadText(service, "[MIKE_URBAN]\n   ServerName = 'db01'\n   Password = 'plain'\nEndSect\n");
            Assert.Equal("db01", service.ProjectRootNodeData.ModuleData.ServerName);
            Assert.Equal("plain", service.ProjectRootNodeData.ModuleData.Password);
        }

        [Fact]
        public void ProjectSettingsAndLayoutAreWrittenAndReadBack()
        {
            IProjectFileOperations oper = ProjectFiles.NewOperator();
            var db = oper.ProjectRootNodeData.ModuleData;
            // The numeric value is cast straight to the enum. Only its round trip matters here.
            db.DBType = (DBTypes)2;
            db.ServerName = "sql.example";
            db.DBName = "town";
            db.UserName = "modeller";
            // The password holds a comma, a space and single quotes. The written text must not
            // contain it literally, yet the re-read value must equal it exactly.
            db.Password = "a,b 'c'";
            db.DBFilePath = @"model\network.mdb";
            db.Port = 5432;
            oper.ProjectRootNodeData.GlobalOptions.ShowWarningOnScenarioChange = true;
            oper.ProjectRootNodeData.GlobalOptions.SingleEditorStyle = true;
            oper.LayoutManager.LayoutEntries["MainWindow"] = "0, 0, 1280, 800";
            oper.LayoutManager.LayoutEntries["Docking"] = "map:fill";

            Assert.DoesNotContain("a,b", ProjectFiles.WriteText(oper));
            // No loaders were added, so the reopened operator has none either.
            IProjectFileOperations again = ProjectFiles.SaveAndReopen(oper);

            // AssertSame walks every public property, so each global option is compared, not just
            // the two set above.
            ProjectFiles.AssertSame(oper.ProjectRootNodeData.GlobalOptions, again.ProjectRootNodeData.GlobalOptions);
            var read = again.ProjectRootNodeData.ModuleData;
            Assert.Equal((DBTypes)2, read.DBType);
            Assert.Equal(new[] { "sql.example", "town", "modeller", "a,b 'c'", @"model\network.mdb" },
                new[] { read.ServerName, read.DBName, read.UserName, read.Password, read.DBFilePath });
            Assert.Equal(5432, read.Port);
            ProjectFiles.AssertSame(oper.LayoutManager.LayoutEntries, again.LayoutManager.LayoutEntries);
        }

        /// <summary>
        /// The first text has no target section. The second opens one but never closes it with
        /// EndSect.
        /// </summary>
        [Theory]
        [InlineData("[Project]\n   DBType = 1\nEndSect\n")]
        [InlineData("[MIKE_URBAN]\n   DBType = 1\n")]
        public void ReadOfAFileWithoutMikeUrbanTargetFails(string text)
        {
            // Assert.Throws matches the exact type, so a class derived from Exception would fail
            // this test.
            var exception = Assert.Throws<Exception>(() => ProjectFiles.ReadText(ProjectFiles.NewOperator(), text));
            Assert.Equal("Invalid project file.", exception.Message);
        }

        [Fact]
        public void EveryReaderGivesItsRootForBothModelTypes()
        {
            // Description is nested inside Setup. Every other root section is empty, yet each
            // loader must still find its own root.
            IProjectFileOperations oper = ProjectFiles.Open(
                "[Setup]\n[Description]\nTitle = 'T'\nEndSect\nEndSect\n[ResultsView]\nEndSect\n[DefaultValues]\nEndSect\n" +
                "[Symbology]\nEndSect\n[UserDefinedColumns]\nEndSect\n[ProfilePlot]\nEndSect\n", AllLoaders);
            string[] expected = { "Setup", "ResultsView", "DefaultValues", "Symbology", "UserDefinedColumns", "ProfilePlot" };

            // SwithModelType is called with both values. The same roots and the same nested
            // description are expected after each call.
            foreach (bool wdModel in new[] { true, false })
            {
                oper.SwithModelType(wdModel);
                var readers = oper.ProjectModulesReaders.Values.ToList();
                Assert.Equal(expected, readers.Select(r => r.ActiveRootNode.SectionName));
                // Each reader's active data is keyed by section name and must include its own root
                // section.
                Assert.All(readers, r => Assert.Contains(r.ActiveRootNode.SectionName, r.GetActiveModelReadDatas().Keys));
                Assert.Equal("T", ((LANNOLOR.Welrilio.ProjectNodeData.SetupCommon.ProjectDescriptionData)
                    oper.ProjectModulesReaders[ProjectFileReaderEnum.Setup].GetActiveModelReadDatas()["Description"]).Title);
            }
        }

        [Fact]
        public void DetachResetAndNewOperatorLeaveNoModuleLoader()
        {
            IProjectFileOperations oper = ProjectFiles.Open("[Setup]\nEndSect\n", AllLoaders);
            oper.LayoutManager.LayoutEntries["MainWindow"] = "max";

            // After detaching, the written text still holds the target and Layout sections but no
            // Setup section, so Setup is written only through its loader.
            oper.DeattachAllModuleLoader();
            Assert.Empty(oper.ProjectModulesReaders);
            string text = ProjectFiles.WriteText(oper);
            Assert.Contains("[MIKE_URBAN]", text);
            Assert.Contains("[Layout]", text);
            Assert.DoesNotContain("[Setup]", text);

            oper.AddModuleLoader(ProjectFileReaderEnum.Setup);
            // Reset removes the loader added after detaching and clears the file path to null.
            oper.Reset();
            Assert.Empty(oper.ProjectModulesReaders);
            Assert.Null(oper.ProjectFilePath);

            // The new operator is a separate instance without loaders. Changing its DBName and
            // round-tripping it leaves the original's module data unchanged.
            IProjectFileOperations created = oper.CreateNewProjectFileOperator();
            Assert.NotSame(oper, created);
            Assert.Empty(created.ProjectModulesReaders);
            created.ProjectRootNodeData.ModuleData.DBName = "own";
            Assert.Equal("own", ProjectFiles.SaveAndReopen(created).ProjectRootNodeData.ModuleData.DBName);
            Assert.NotEqual("own", oper.ProjectRootNodeData.ModuleData.DBName);
        }
    }
}
