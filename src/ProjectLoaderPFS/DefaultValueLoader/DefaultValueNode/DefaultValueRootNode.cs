/*
 * Top of the default-value tree. It reads the section's nCount, builds that many table nodes and
 * reads each one inside this section, and each table in turn reads its fields. Writing uses the
 * base traversal, which writes nCount before the children. Nodes maps each registered section name
 * to its node.
 */
using System;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.DefaultValueCommon;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.DefaultValueLoader.DefaultValueNode
{
    internal class DefaultValueRootNode:ProjectModuleRootNodeBase
    {
        public DefaultValueRootNode(IProjectNode parentNode, string sectionKeyName) : base(parentNode, sectionKeyName)
        {
        }

        /// <summary>
        /// Replaces the base Read so that the number of tables comes from the file rather than from
        /// the existing subnodes.
        /// </summary>
        public override void Read(IntPtr pfsHandle)
        {
            string strSecName = SectionName;
            if (string.IsNullOrEmpty(strSecName) || pfsHandle == IntPtr.Zero)
            {
                return;
            }
            // Existing tables are dropped first, so a repeated read does not append. When this
            // node has no parent, this also empties Nodes, which is why the self entry is added
            // again after ReadData.
            ClearSubNodes();
            IntPtr subHandle = PfsHelpFunctionCommon.PfsGetSection(pfsHandle, strSecName, 1);
            if (subHandle != IntPtr.Zero)
            {
                ReadData(subHandle);
                Nodes.Add(SectionName, this);
                ProjectDefaultValueRootData data = ProjectData as ProjectDefaultValueRootData;
                if (data != null)
                {
                    int nCount = data.Count;
                    for (int i = 0; i < nCount; i++)
                    {
                        // The table must be added before it is read: only once it is in Subnodes
                        // is its index found, and so its section name (index 0 gives "Table_1").
                        DefaultValueTableNode tableNode = new DefaultValueTableNode(this);
                        AddSubNode(tableNode);
                        tableNode.Read(subHandle);
                    }
                }
            }
        }


        protected override void ReadData(IntPtr targetHandle)
        {
            if(ProjectData == null)
            {
                ProjectData = new ProjectDefaultValueRootData();
            }
            ProjectDefaultValueRootData data = ProjectData as ProjectDefaultValueRootData;
            if(data!=null)
            {
                // 0 is the fallback for a missing nCount, which leaves the tree with no tables.
                data.Count = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "nCount",1,1,0);
            }
            base.ReadData(targetHandle);
        }

        protected override void WriteData(IntPtr targetHandle)
        {
            ProjectDefaultValueRootData data = ProjectData as ProjectDefaultValueRootData;
            if (data != null)
            {
                // The count is taken from data.Count, not from Subnodes. It must match the table
                // subnodes for the file to read back the same tables.
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "nCount", data.Count);
                base.WriteData(targetHandle);
            }
        }

        protected override void InitNodesDictionary()
        {
            // This runs inside the base constructor after SecName has been set from
            // sectionKeyName, so this name replaces that argument.
            SectionName = "DefaultValues";
            Nodes.Add(SectionName, this);
        }
    }
}
