using LANNOLOR.Welrilio.ProjectNodeData.Interface;

namespace LANNOLOR.Welrilio.ProjectNodeData.DefaultValueCommon
{
    /// <summary>
    /// Default values of all tables.
    /// </summary>
    public class ProjectDefaultValueRootData : IProjectData
    {
        /// <summary>Gets or sets the number of tables.</summary>
        public int Count { get; set; }
    }

    /// <summary>
    /// Default values of one table.
    /// </summary>
    public class ProjectDefaultValueTableData : IProjectData
    {
        /// <summary>Gets or sets the number of fields.</summary>
        public int Count { get; set; }

        /// <summary>Gets or sets the table name.</summary>
        public string TableName { get; set; }
    }

    /// <summary>
    /// Default value of one field.
    /// </summary>
    public class ProjectDefaultValueFieldData : IProjectData
    {
        /// <summary>Gets or sets the field name.</summary>
        public string FieldName { get; set; }

        /// <summary>Gets or sets the default value.</summary>
        public string DefaultValue { get; set; }
    }
}
