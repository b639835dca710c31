/*
 * Tests that the default-values section is read into one flat dictionary keyed by section name and
 * written back. That section is a root holding table subsections, and each table holds field
 * subsections. The first test reads hand-written text and checks selected values. It then saves
 * two ways and compares each reopened result with the first read: a fresh writer given a copy of
 * the data, and the operator that did the reading. The second test hands in a partial dictionary
 * and inspects the written text to see which sections appear.
 */
using System.Collections.Generic;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.DefaultValueCommon;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using Xunit;

namespace ProjectLoaderPFS.Tests
{
    public class DefaultValuesTests
    {
        /// <summary>
        /// The root nCount is 2 and Table_2 declares 3 fields. Field sections are named
        /// Field_n_Table_m, so every key stays unique across tables once flattened. Values are
        /// quoted strings, and 'Concrete, normal' keeps its comma.
        /// </summary>
        private const string DefaultValues = @"
[DefaultValues]
   nCount = 2
   [Table_1]
      nCount = 2
      TableName = 'msm_Node'
      [Field_1_Table_1]
         FieldName = 'Diameter'
         DefaultValue = '1.0'
      EndSect
      [Field_2_Table_1]
         FieldName = 'GroundLevel'
         DefaultValue = '12.5'
      EndSect
   EndSect
   [Table_2]
      nCount = 3
      TableName = 'msm_Link'
      [Field_1_Table_2]
         FieldName = 'Material'
         DefaultValue = 'Concrete, normal'
      EndSect
      [Field_2_Table_2]
         FieldName = 'Diameter'
         DefaultValue = '0.3'
      EndSect
      [Field_3_Table_2]
         FieldName = 'Manning'
         DefaultValue = '75'
      EndSect
   EndSect
EndSect";

        [Fact]
        public void TablesAndFieldsAreReadAndSavedAs()
        {
            var oper = ProjectFiles.Open(DefaultValues, ProjectFileReaderEnum.DefaultValues);
            var data = oper.ProjectModulesReaders[ProjectFileReaderEnum.DefaultValues].GetReadData(ModuleRootNodeModelType.DefaultValues);

            Assert.Equal(2, ((ProjectDefaultValueRootData)data["DefaultValues"]).Count);
            Assert.Equal("msm_Link", ((ProjectDefaultValueTableData)data["Table_2"]).TableName);
            Assert.Equal(3, ((ProjectDefaultValueTableData)data["Table_2"]).Count);
            var field = (ProjectDefaultValueFieldData)data["Field_1_Table_2"];
            Assert.Equal(new[] { "Material", "Concrete, normal" }, new[] { field.FieldName, field.DefaultValue });
            // The 8 entries are the root, two tables and five fields (2 + 3), so each section
            // becomes exactly one entry.
            Assert.Equal(8, data.Count);

            // A new dictionary is handed in, so keys the writer might add or remove do not change
            // data, which later serves as the expected value.
            var handedIn = new Dictionary<string, IProjectData>(data);
            var writer = ProjectFiles.NewOperator(ProjectFileReaderEnum.DefaultValues);
            writer.ProjectModulesReaders[ProjectFileReaderEnum.DefaultValues].SetWriteData(handedIn, ModuleRootNodeModelType.DefaultValues);
            // Both save paths must reproduce the first read: the writer built only from handed-in
            // data, and the operator that did the reading.
            ProjectFiles.AssertSame(data, ProjectFiles.Data(ProjectFiles.SaveAndReopen(writer), ProjectFileReaderEnum.DefaultValues));
            ProjectFiles.AssertSame(data, ProjectFiles.Data(ProjectFiles.SaveAndReopen(oper), ProjectFileReaderEnum.DefaultValues));
        }

        [Fact]
        public void KeysMissingFromHandedInDataLeaveTheirNodesOut()
        {
            // Table_1 claims 2 fields, but only the key Field_2_Table_1 is supplied, and no
            // Table_2 key exists at all.
            var data = new Dictionary<string, IProjectData>
            {
                { "DefaultValues", new ProjectDefaultValueRootData { Count = 2 } },
                { "Table_1", new ProjectDefaultValueTableData { Count = 2, TableName = "msm_Node" } },
                { "Field_2_Table_1", new ProjectDefaultValueFieldData { FieldName = "Diameter", DefaultValue = "1" } }
            };
            var oper = ProjectFiles.NewOperator(ProjectFileReaderEnum.DefaultValues);
            oper.ProjectModulesReaders[ProjectFileReaderEnum.DefaultValues].SetWriteData(data, ModuleRootNodeModelType.DefaultValues);

            string text = ProjectFiles.WriteText(oper);
            // The one field given under Field_2_Table_1 is written as [Field_1_Table_1], so fields
            // are numbered by their place among those written. Table_2 has no key and so no
            // section.
            Assert.Contains("[Table_1]", text);
            Assert.Contains("[Field_1_Table_1]", text);
            Assert.Contains("FieldName = 'Diameter'", text);
            Assert.DoesNotContain("[Table_2]", text);
            Assert.DoesNotContain("[Field_2_Table_1]", text);
        }
    }
}
