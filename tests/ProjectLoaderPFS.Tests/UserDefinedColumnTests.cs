/*
 * Tests the user-defined columns loader. A root carries sub_count, and numbered column sections
 * carry table, field, header, data type and an expression for derived columns. Read values must
 * survive a round trip, and columns handed in through SetWriteData must be written and read back
 * equal.
 */
using System.Collections.Generic;
using System.Data;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.UserDefinedColumnCommon;
using Xunit;

namespace ProjectLoaderPFS.Tests
{
    public class UserDefinedColumnTests
    {
        /// <summary>
        /// DataType holds the numeric DbType value: 8 reads as Double and 11 as Int32. The third
        /// column omits IsDerived, Header and Expression.
        /// </summary>
        private const string Columns = @"
[UserDefinedColumns]
   sub_count = 3
   [UserDefinedColumns_1]
      IsDerived = false
      TableName = 'msm_Node'
      Field = 'Owner'
      Header = 'Owner'
      DataType = 16
      Expression = ''
   EndSect
   [UserDefinedColumns_2]
      IsDerived = true
      TableName = 'msm_Node'
      Field = 'Freeboard'
      Header = 'Freeboard, m'
      DataType = 8
      Expression = '[GroundLevel] - [CriticalLevel]'
   EndSect
   [UserDefinedColumns_3]
      TableName = 'msm_Link'
      Field = 'Year'
      DataType = 11
   EndSect
EndSect";

        [Fact]
        public void ColumnsAreReadAndSavedAs()
        {
            var oper = ProjectFiles.Open(Columns, ProjectFileReaderEnum.UserDefinedColumn);
            var data = oper.ProjectModulesReaders[ProjectFileReaderEnum.UserDefinedColumn].GetReadData(ModuleRootNodeModelType.UserDefinedColumn);

            // SubnodeCount is read from sub_count on the root section.
            Assert.Equal(3, ((UserDefinedColumnRootData)data["UserDefinedColumns"]).SubnodeCount);
            var derived = (UserDefinedColumnData)data["UserDefinedColumns_2"];
            Assert.True(derived.IsDerived);
            Assert.Equal(new[] { "msm_Node", "Freeboard", "Freeboard, m", "[GroundLevel] - [CriticalLevel]" },
                new[] { derived.TableName, derived.Field, derived.HeaderText, derived.Expression });
            Assert.Equal(DbType.Double, derived.DataType);
            Assert.Equal(DbType.Int32, ((UserDefinedColumnData)data["UserDefinedColumns_3"]).DataType);

            var saved = ProjectFiles.Data(ProjectFiles.SaveAndReopen(oper), ProjectFileReaderEnum.UserDefinedColumn);
            // Four entries are the root plus its three columns. The count check also shows no
            // extra section appeared on writing.
            Assert.Equal(4, saved.Count);
            ProjectFiles.AssertSame(data, saved);
        }

        [Fact]
        public void HandedInColumnsAreWrittenAndReadBack()
        {
            // SubnodeCount 2 matches the two columns. Each column leaves some properties unset,
            // and those must read back equal under AssertSame, where a null string matches an
            // empty one.
            var data = new Dictionary<string, IProjectData>
            {
                { "UserDefinedColumns", new UserDefinedColumnRootData { SubnodeCount = 2 } },
                { "UserDefinedColumns_1", new UserDefinedColumnData { TableName = "mw_Pipe", Field = "Age", HeaderText = "Age", DataType = DbType.Int32 } },
                { "UserDefinedColumns_2", new UserDefinedColumnData { IsDerived = true, TableName = "mw_Pipe", Field = "Area", Expression = "[D] * [D]" } }
            };
            var oper = ProjectFiles.NewOperator(ProjectFileReaderEnum.UserDefinedColumn);
            oper.ProjectModulesReaders[ProjectFileReaderEnum.UserDefinedColumn].SetWriteData(data, ModuleRootNodeModelType.UserDefinedColumn);

            ProjectFiles.AssertSame(data, ProjectFiles.Data(ProjectFiles.SaveAndReopen(oper), ProjectFileReaderEnum.UserDefinedColumn));
        }
    }
}
