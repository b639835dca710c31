/*
 * Maps one default-value table to a nested PFS section holding nCount and TableName, with one
 * field subsection for each counted field. Read finds the section by the table's computed name and
 * reads its data. It then creates, adds and reads each field under the table's own handle. Writing
 * goes through the base Write, which emits these keywords before the fields.
 */
using System;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.DefaultValueCommon;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.DefaultValueLoader.DefaultValueNode
{
    internal class DefaultValueTableNode : PfsNodeBase
    {
        internal DefaultValueTableNode(IProjectNode parentNode)
            : base(parentNode)
        {
            SecName = "Table";
        }

        /// <summary>
        /// Unlike the base Read, the children are created here from the stored count instead of by
        /// walking the existing subnodes.
        /// </summary>
        public override void Read(IntPtr pfsHandle)
        {
            string strSecName = SectionName;
            if (string.IsNullOrEmpty(strSecName) || pfsHandle == IntPtr.Zero)
            {
                return;
            }
            // The section is looked up by name within the parent's handle. A zero handle means the
            // section is absent, and the table reads no data and no fields.
            IntPtr subHandle = PfsHelpFunctionCommon.PfsGetSection(pfsHandle, strSecName, 1);
            if (subHandle != IntPtr.Zero)
            {
                ReadData(subHandle);
                var data = ProjectData as ProjectDefaultValueTableData;
                if (data != null)
                {
                    // Subnodes are not cleared here. The root builds a new table node on each
                    // read, so the fields start from an empty list.
                    int nCount = data.Count;
                    for (int i = 0; i < nCount; i++)
                    {
                        DefaultValueFieldNode fieldNode = new DefaultValueFieldNode(this);
                        // Adding the field before Read gives it its index, so its name resolves
                        // as, for example, "Field_1_Table_3" rather than plain "Field".
                        AddSubNode(fieldNode);
                        fieldNode.Read(subHandle);
                    }
                }
            }
        }

        protected override void ReadData(IntPtr targetHandle)
        {
            if (ProjectData == null)
            {
                ProjectData = new ProjectDefaultValueTableData();
            }
            var data = ProjectData as ProjectDefaultValueTableData;
            if (data != null)
            {
                // 0 is the fallback for a missing nCount, so such a table reads no fields.
                data.Count = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "nCount",1,1,0);
                data.TableName = PfsHelpFunctionCommon.PfsReadParam(targetHandle,"TableName",1,1,"");
            }
            base.ReadData(targetHandle);
        }

        protected override void WriteData(IntPtr targetHandle)
        {
            var data = ProjectData as ProjectDefaultValueTableData;
            if (data != null)
            {
                // The count is written from the data, not from Subnodes. Keep it equal to the
                // number of field subnodes, or a reload reads a different number of fields.
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "nCount", data.Count);
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "TableName", data.TableName);
                base.WriteData(targetHandle);
            }
        }

        public override string SectionName
        {
            get
            {
                string strSecName = SecName;
                int nIndex = FindMyIndex();
                if (nIndex != -1)
                {
                    strSecName += "_" + (nIndex + 1);
                }
                // When the parent is the topmost node, as DefaultValueRootNode is when built with
                // a null parent, no suffix is added and the third table is just "Table_3".
                if(ParentNode!=null && ParentNode!=RootNode()){
                    strSecName += "_" + ParentNode.SectionName;
                }
                return strSecName;
            }
            set { SecName = value; }
        }
    }
}
