using System;
using System.Collections.Generic;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.Base
{
    /// <summary>
    /// Defines a <see cref="PfsNodeBase"/>.
    /// This class is a base class for all list root node, he nodes which are type of a single value, and derive from <see cref="PfsNodeBase"/>.
    /// Its value are written as a list, does not have sub node level.
    /// </summary>
    /// <typeparam name="T"/>
    /// <remarks>
    /// Inherits <see cref="PfsNodeBase"/>
    /// Implements <see cref="IProjectListNode"/>
    /// </remarks>
    public class PfsListNodeBase<T> : PfsNodeBase, IProjectListNode where T:class,IProjectNode
    {
        /// <summary>
        /// Creates a new instance of the <see cref="PfsListNodeBase{T}"/>, using the Parent project node instance.
        /// </summary>
        /// <param name="parentNode">Parent project node instance.</param>
        public PfsListNodeBase(IProjectNode parentNode)
            : base(parentNode)
        {
        }

        /// <summary>
        /// Add a subnode into this project node instance's list.
        /// </summary>
        /// <param name="subNode">The subnode to add to this project node's list</param>
        public override void AddSubNode(IProjectNode subNode)
        {
            // The check is on the exact runtime type, so a subclass of T is rejected as well.
            if( subNode.GetType() != typeof(T))
            {
                throw new Exception("Type not matched.");
            }
            base.AddSubNode(subNode);
        }

        /// <summary>
        /// Sets write data into this project node instance.
        /// Using SectionName as keyword to search project data.
        /// </summary>
        /// <param name="data">As a write data source</param>
        public override void SetWriteData(Dictionary<string, IProjectData> data)
        {
            if(data!=null && data.ContainsKey(SectionName))
            {
                var projData = data[SectionName] as IListProjectData;
                if (projData != null)
                {
                    // Only a module root clears before rebuilding, because ClearSubNodes also
                    // empties the root's Nodes dictionary for the whole module.
                    if(this is IProjectModuleRootNode)
                    {
                        ClearSubNodes();
                    }

                    ProjectData = projData;
                    int nCount = projData.SubnodeCount;
                    if (nCount>0)
                    {
                        for (int i = 0; i < nCount; i++)
                        {
                           // T needs a public constructor that takes the parent node as its one
                           // argument, or Activator throws.
                           var node = Activator.CreateInstance(typeof(T),new object[]{this})as IProjectNode;
                            // The node must join the children before SetWriteData runs, because
                            // its SectionName comes from its position under this list. For
                            // example, the third child of "Layers" looks up "Layers_3".
                            AddSubNode(node);
                            
                            if (node != null)
                                node.SetWriteData(data);                         
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Writes <see cref="PfsNodeBase.ProjectData"/> to PFS file with the target pfs handle.
        /// </summary>
        /// <param name="targetHandle">The target pfs handle.</param>
        protected override void WriteData(IntPtr targetHandle)
        {
            var data = ProjectData as IListProjectData;
            if (data != null)
            {
                // Read reads this count back to recreate the same number of sub-nodes.
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle,"sub_count", data.SubnodeCount);
            }
        }

        /// <summary>
        /// Reads data from PFS file to the internal <see cref="PfsNodeBase.ProjectData"/>.
        /// </summary>
        /// <param name="targetHandle">The target pfs handle.</param>
        protected override void ReadData(IntPtr targetHandle)
        {
            var count = PfsHelpFunctionCommon.PfsReadParam<int>(targetHandle, "sub_count", 1, 1, 0);
            var data = ProjectData as IListProjectData;
            if (data != null) data.SubnodeCount = count;
            // A stored count of zero or less creates no sub-nodes.
            if(count>0)
            {
                for (int i = 0; i < count; i++)
                {
                    // The sub-nodes must exist now. Read runs ReadData before it reads each child,
                    // so only nodes created here get read.
                    AddSubNode(Activator.CreateInstance(typeof(T), new object[] { this }) as IProjectNode);
                }
            }
        }
    }
}
