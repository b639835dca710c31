using System;
using System.Collections.Generic;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;

namespace LANNOLOR.Welrilio.ProjectNodeData.ResultViewCommon
{
    /// <summary>
    /// Kind of a result view node; picks its loader.
    /// </summary>
    public enum ResultViewNodeTypeEnum
    {
        /// <summary>No kind.</summary>
        None = 0,
        /// <summary>A folder of result nodes.</summary>
        FolderNode = 1,
        /// <summary>A result file.</summary>
        FileNode = 2
    }

    /// <summary>
    /// Data common to the result view nodes.
    /// </summary>
    public interface IProjectResultTsData : IProjectData
    {
        /// <summary>Gets or sets the node id.</summary>
        Guid Id { get; set; }

        /// <summary>Gets or sets the node name.</summary>
        string Name { get; set; }

        /// <summary>Gets or sets the node title.</summary>
        string Title { get; set; }

        /// <summary>Gets or sets whether the node is valid.</summary>
        bool Valid { get; set; }
    }

    /// <summary>
    /// Base of the result view nodes' data.
    /// </summary>
    public abstract class ProjectResultTsData : IProjectResultTsData, IHybirdProjectData
    {
        /// <summary>Gets or sets the node id.</summary>
        public Guid Id { get; set; }

        /// <summary>Gets or sets the node name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the node title.</summary>
        public string Title { get; set; }

        /// <summary>Gets or sets whether the node is valid.</summary>
        public bool Valid { get; set; } = true;

        /// <summary>Gets or sets the node type, a <see cref="ResultViewNodeTypeEnum"/> value.</summary>
        public int Type { get; set; }

        /// <summary>Gets or sets whether the node holds sub-nodes.</summary>
        public bool IsList { get; set; }

        /// <summary>Gets or sets the number of sub-nodes.</summary>
        public int SubnodeCount { get; set; }
    }

    /// <summary>
    /// Root of the result view tree.
    /// </summary>
    public class ProjectResultRootData : ProjectResultTsData
    {
        /// <summary>Creates the root data, a list of nodes.</summary>
        public ProjectResultRootData()
        {
            IsList = true;
        }
    }

    /// <summary>
    /// A folder of result nodes.
    /// </summary>
    public class ProjectResultFolderData : ProjectResultTsData
    {
        /// <summary>Creates folder data, a list of nodes.</summary>
        public ProjectResultFolderData()
        {
            Type = (int)ResultViewNodeTypeEnum.FolderNode;
            IsList = true;
        }
    }

    /// <summary>
    /// A result file.
    /// </summary>
    public class ProjectResultFileData : ProjectResultTsData
    {
        /// <summary>Creates file data.</summary>
        public ProjectResultFileData()
        {
            Type = (int)ResultViewNodeTypeEnum.FileNode;
        }

        /// <summary>Gets or sets the file path.</summary>
        public string FilePath { get; set; }

        /// <summary>Gets or sets the file's properties.</summary>
        public ProjectResultTsFileProperties FileProperties { get; set; } = new ProjectResultTsFileProperties();
    }

    /// <summary>
    /// Properties of a time series result file.
    /// </summary>
    public class ProjectResultTsFileProperties
    {
        /// <summary>Gets or sets the begin date.</summary>
        public DateTime BeginDate { get; set; }

        /// <summary>Gets or sets the end date.</summary>
        public DateTime EndDate { get; set; }

        /// <summary>Gets or sets the first time step.</summary>
        public int FirstTimeStep { get; set; }

        /// <summary>Gets or sets the last time step.</summary>
        public int LastTimeStep { get; set; }

        /// <summary>Gets or sets the time step.</summary>
        public int TimeStep { get; set; }

        /// <summary>Gets or sets the selection id hint.</summary>
        public string HintSelectionID { get; set; }

        /// <summary>Gets or sets the source id.</summary>
        public Guid SourceId { get; set; }

        /// <summary>Gets or sets the time series type.</summary>
        public int TsType { get; set; }

        /// <summary>Gets or sets whether the full time span is used.</summary>
        public bool UseFullTime { get; set; }

        /// <summary>Gets or sets the file path.</summary>
        public string FilePath { get; set; }

        /// <summary>Gets the data types contained, each with whether it is used.</summary>
        public Dictionary<string, bool> DataTypesContained { get; } = new Dictionary<string, bool>();
    }
}
