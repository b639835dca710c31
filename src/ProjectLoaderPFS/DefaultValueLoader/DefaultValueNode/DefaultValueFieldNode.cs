/*
 * Maps one default-value field to a nested PFS section holding the FieldName and DefaultValue
 * keywords. The table node creates each field, adds it as a subnode and only then calls Read, so
 * the position lookup in SectionName finds it. ReadData fills the field data and WriteData writes
 * the same two keys back.
 */
using System;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.DefaultValueCommon;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.DefaultValueLoader.DefaultValueNode
{
    internal class DefaultValueFieldNode : PfsNodeBase
    {
        internal DefaultValueFieldNode(IProjectNode parentNode)
            :base(parentNode)
        {
            SecName = "Field";
        }

        protected override void ReadData(IntPtr targetHandle)
        {
            // Data already set, for example by SetWriteData or an earlier read, is reused; only a
            // missing object is replaced.
            if (ProjectData == null)
            {
                ProjectData = new ProjectDefaultValueFieldData();
            }
            var data = ProjectData as ProjectDefaultValueFieldData;
            if (data != null)
            {
                // string.Empty is passed as the fallback for a key that is not in the section.
                data.FieldName = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "FieldName", 1, 1, string.Empty);
                data.DefaultValue = PfsHelpFunctionCommon.PfsReadParam(targetHandle,"DefaultValue",1,1,string.Empty);
            }
            base.ReadData(targetHandle);
        }

        protected override void WriteData(IntPtr targetHandle)
        {
            var data = ProjectData as ProjectDefaultValueFieldData;
            if (data != null)
            {
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "FieldName", data.FieldName);
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "DefaultValue", data.DefaultValue);
                base.WriteData(targetHandle);
            }
        }

        public override string SectionName
        {
            get
            {
                string strSecName = SecName;
                // The position is 1-based: the second field of a table gives "Field_2". A node not
                // yet in its parent's list gets -1 here and keeps plain "Field".
                int nIndex = FindMyIndex();
                if (nIndex != -1)
                {
                    strSecName += "_" + (nIndex + 1);
                }
                // Appending the table's name, as in "Field_2_Table_1", keeps names distinct across
                // tables in the root's flat Nodes dictionary. AddSubNode skips any key already
                // present, so a later table's fields would otherwise not be registered.
                if (ParentNode != null && ParentNode != RootNode())
                {
                    strSecName += "_" + ParentNode.SectionName;
                }
                return strSecName;
            }
            set { SecName = value; }
        }
    }
}
