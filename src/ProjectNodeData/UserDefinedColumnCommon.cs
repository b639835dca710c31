using System.Data;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;

namespace LANNOLOR.Welrilio.ProjectNodeData.UserDefinedColumnCommon
{
    /// <summary>
    /// The list of user-defined columns.
    /// </summary>
    public class UserDefinedColumnRootData : IListProjectData
    {
        /// <summary>Gets or sets the number of columns.</summary>
        public int SubnodeCount { get; set; }
    }

    /// <summary>
    /// One user-defined column.
    /// </summary>
    public class UserDefinedColumnData : IProjectData
    {
        /// <summary>Gets or sets whether the column is derived from an expression.</summary>
        public bool IsDerived { get; set; }

        /// <summary>Gets or sets the table name.</summary>
        public string TableName { get; set; }

        /// <summary>Gets or sets the field name.</summary>
        public string Field { get; set; }

        /// <summary>Gets or sets the header text.</summary>
        public string HeaderText { get; set; }

        /// <summary>Gets or sets the data type.</summary>
        public DbType DataType { get; set; } = DbType.Double;

        /// <summary>Gets or sets the expression.</summary>
        public string Expression { get; set; }
    }
}
