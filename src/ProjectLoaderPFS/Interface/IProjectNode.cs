using System;
using System.Collections.Generic;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.Interface
{
    /// <summary>
    /// A node of a project file: one section, its data and its sub-nodes.
    /// </summary>
    public interface IProjectNode
    {
        /// <summary>
        /// Gets the parent node, null for a root.
        /// </summary>
        IProjectNode ParentNode { get; }

        /// <summary>
        /// Gets or sets the section's name in the project file.
        /// </summary>
        string SectionName { get; set; }

        /// <summary>
        /// Gets or sets the data read from or written to the section.
        /// </summary>
        IProjectData ProjectData { get; set; }

        /// <summary>
        /// Adds a sub-node.
        /// </summary>
        /// <param name="subNode">The sub-node.</param>
        void AddSubNode(IProjectNode subNode);

        /// <summary>
        /// Removes all sub-nodes.
        /// </summary>
        void ClearSubNodes();

        /// <summary>
        /// Reads the node's section under the given pfs handle.
        /// </summary>
        /// <param name="pfsHandle">Pfs handle of the parent section.</param>
        void Read(IntPtr pfsHandle);

        /// <summary>
        /// Writes the node's section under the given pfs handle.
        /// </summary>
        /// <param name="pfsHandle">Pfs handle being written.</param>
        void Write(IntPtr pfsHandle);

        /// <summary>
        /// Takes the node's data from the dictionary, keyed by section name.
        /// </summary>
        /// <param name="data">Data to write, keyed by section name.</param>
        void SetWriteData(Dictionary<string, IProjectData> data);
    }

    /// <summary>
    /// A node whose sub-nodes are a list of one node type.
    /// </summary>
    public interface IProjectListNode : IProjectNode
    {
    }

    /// <summary>
    /// A node whose data picks the loader that reads and writes it.
    /// </summary>
    public interface IProjectHybirdNode : IProjectNode
    {
    }

    /// <summary>
    /// The root node of one module's section.
    /// </summary>
    public interface IProjectModuleRootNode : IProjectNode
    {
        /// <summary>
        /// Gets every node of the module, keyed by section name.
        /// </summary>
        Dictionary<string, IProjectNode> Nodes { get; }
    }

    /// <summary>
    /// Reads and writes the data of one kind of section.
    /// </summary>
    public interface IPfsNodeLoader
    {
        /// <summary>
        /// Gets the data read or to be written.
        /// </summary>
        IProjectData ProjectData { get; }

        /// <summary>
        /// Reads the data from a section.
        /// </summary>
        /// <param name="targetHandle">Pfs handle of the section.</param>
        void ReadData(IntPtr targetHandle);

        /// <summary>
        /// Writes the data to the open section.
        /// </summary>
        /// <param name="targetHandle">Pfs handle being written.</param>
        void WriteData(IntPtr targetHandle);
    }

    /// <summary>
    /// Data of a node whose type picks its loader, and which may hold a list of sub-nodes.
    /// </summary>
    public interface IHybirdProjectData : IProjectData
    {
        /// <summary>
        /// Gets or sets the type that picks the loader.
        /// </summary>
        int Type { get; set; }

        /// <summary>
        /// Gets or sets whether the node holds sub-nodes.
        /// </summary>
        bool IsList { get; set; }

        /// <summary>
        /// Gets or sets the number of sub-nodes.
        /// </summary>
        int SubnodeCount { get; set; }
    }

    /// <summary>
    /// Data of a list node.
    /// </summary>
    public interface IListProjectData : IProjectData
    {
        /// <summary>
        /// Gets or sets the number of sub-nodes.
        /// </summary>
        int SubnodeCount { get; set; }
    }
}
