using System;
using System.Collections.Generic;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.Base
{
    /// <summary>
	/// A class representing a base class of the project node which it's data is hybird type.
	/// This class is also an abstract class.
	/// </summary>
	/// <remarks>
	/// Inherits <see cref="PfsNodeBase"/>.
	/// Implements <see cref="IProjectHybirdNode"/>.
	/// </remarks>
	public abstract class PfsHybirdNodeBase : PfsNodeBase, IProjectHybirdNode
	{
        /// <summary>
		/// Returns the <see cref="IPfsNodeLoader"/>.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="otherInfo">Other information.</param>
		/// <returns>
		/// Returns the <see cref="IPfsNodeLoader"/> instance if the method has been implemented. If not, it returns null.
		/// </returns>
		public abstract IPfsNodeLoader GetPfsNodeLoader(int type, string otherInfo);

        /// <summary>
		/// Returns the new hybird sub node.
		/// </summary>
		/// <returns></returns>
		public abstract IProjectHybirdNode NewSubHybirdNode();

        /// <summary>
        /// Initializes a new instance of the <see cref="PfsHybirdNodeBase"/> class.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
		public PfsHybirdNodeBase(IProjectNode parentNode)
			: base(parentNode)
        {
        }

		/// <summary>
		/// Sets the data of <see cref="IProjectData"/> which be written to this project node with the specified <see cref="IProjectData"/>'s dictionary instance.
		/// </summary>
		/// <param name="data">The <see cref="IProjectData"/>'s dictionary.</param>
        public override void SetWriteData(Dictionary<string, IProjectData> data)
        {
            // A missing key or a null entry leaves ProjectData and the existing subnodes
            // unchanged. Unlike the root override, this one does not test data for null.
            if (data.ContainsKey(SectionName) && data[SectionName] != null)
            {
                ProjectData = data[SectionName];
                if (ProjectData is IHybirdProjectData &&
                    ((IHybirdProjectData) ProjectData).IsList)
                {
                    // Subnodes already present are not cleared, so each call appends SubnodeCount
                    // more. Nothing is added unless the data is a hybrid list.
                    for (int i = 0; i < ((IHybirdProjectData) ProjectData).SubnodeCount; i++)
                    {
                        IProjectHybirdNode node = NewSubHybirdNode();
                        // The subnode is attached before it gets its data, so a subnode whose
                        // SectionName depends on its position under this node can find its own
                        // entry. Every subnode receives the whole dictionary.
                        AddSubNode(node);
                        node.SetWriteData(data);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the type from PFS file to get the key value of IPfsLoader and call its ReadData().
        /// </summary>
        /// <param name="targetHandle">The target pfs handle.</param>
        /// <returns>Returns the IPfsNodeLoader instance which matched the type from PFS file. It returns null if no matched type was found. </returns>
        protected abstract IPfsNodeLoader GetPfsLoaderFromProjectFile(IntPtr targetHandle);

        /// <summary>
        /// Reads data from PFS file to the internal <see cref="PfsNodeBase.ProjectData"/>.
        /// </summary>
        /// <param name="targetHandle">The target pfs handle.</param>
        protected override void ReadData(IntPtr targetHandle)
        {
            // A null loader means the type stored in the file matched nothing. In that case
            // ProjectData keeps its previous value and no subnodes are created.
            IPfsNodeLoader loader = GetPfsLoaderFromProjectFile(targetHandle);
            if (loader != null)
            {
                loader.ReadData(targetHandle);
                ProjectData = loader.ProjectData;
                // The loader's data replaces ProjectData even if it is null. Subnodes are added
                // only when the new data is a hybrid list.
                if(ProjectData is IHybirdProjectData && ((IHybirdProjectData)ProjectData).IsList)
                    for (int i = 0; i < ((IHybirdProjectData) ProjectData).SubnodeCount; i++)
                    {
                        // The subnodes are only created here and hold no data yet. Existing
                        // subnodes are kept, so a second read appends more.
                        this.AddSubNode(NewSubHybirdNode());
                    }
            }
        }

        /// <summary>
        /// Writes <see cref="PfsNodeBase.ProjectData"/> to PFS file with the target pfs handle.
        /// </summary>
        /// <param name="targetHandle">The target pfs handle.</param>
        protected override void WriteData(IntPtr targetHandle)
        {
            // Nothing is written if ProjectData is not hybrid data or no loader exists for its
            // Type. This node writes no keywords of its own.
            if(ProjectData is IHybirdProjectData)
            {
                var loader = GetPfsNodeLoader(((IHybirdProjectData)ProjectData).Type, null);
                if (loader != null)
                {
                    loader.WriteData(targetHandle);
                }
            }
        }
    }
}
