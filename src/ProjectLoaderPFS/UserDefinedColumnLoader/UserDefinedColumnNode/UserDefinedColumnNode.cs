/*
 * Maps one user-defined column between UserDefinedColumnData and keys on a PFS handle. Reading
 * creates the data object if none exists and fills six fields. Writing first turns null strings
 * into empty ones and then writes the same six keys, with HeaderText stored under the key
 * "Header".
 */
using System;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.UserDefinedColumnCommon;
using LANNOLOR.LayoutIO.PfsHelp;
using System.Data;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.UserDefinedColumnLoader.UserDefinedColumnNode
{
    public class UserDefinedColumnNode : PfsNodeBase
    {
        #region Constructors

        public UserDefinedColumnNode(IProjectNode parent)
            : base(parent)
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// DataType is read as an int with DbType.Double as the passed default and then cast back
        /// to DbType. IsDerived defaults to false and the strings to empty.
        /// </summary>
        protected override void ReadData(IntPtr targetHandle)
        {
            // A node with no data yet gets a new UserDefinedColumnData, so reading does not need
            // pre-created data.
            if (ProjectData == null)
            {
                ProjectData = new UserDefinedColumnData();
            }

            var projeData = ProjectData as UserDefinedColumnData;
            if (projeData != null)
            {
                projeData.IsDerived = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "IsDerived", 1, 1, false);
                projeData.TableName = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "TableName", 1, 1, string.Empty);
                projeData.Field = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "Field", 1, 1, string.Empty);
                projeData.HeaderText = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "Header", 1, 1, string.Empty);
                projeData.DataType = (DbType)PfsHelpFunctionCommon.PfsReadParam(targetHandle, "DataType", 1, 1, (int)DbType.Double);
                projeData.Expression = PfsHelpFunctionCommon.PfsReadParam(targetHandle, "Expression", 1, 1,string.Empty);
            }
        }

        protected override void WriteData(IntPtr targetHandle)
        {
            // If ProjectData is null or of another type, nothing is written.
            var projeData = ProjectData as UserDefinedColumnData;
            if (projeData != null)
            {
                // These assignments change the data object itself, so after a write its former
                // null strings remain empty strings.
                projeData.TableName = projeData.TableName ?? string.Empty;
                projeData.Field = projeData.Field ?? string.Empty;
                projeData.HeaderText = projeData.HeaderText ?? string.Empty;
                projeData.Expression = projeData.Expression ?? string.Empty;

                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "IsDerived", projeData.IsDerived);
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "TableName", projeData.TableName);
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Field", projeData.Field);
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Header", projeData.HeaderText);
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "DataType", projeData.DataType);
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Expression", projeData.Expression);
            }
        }

        #endregion Methods
    }
}
