/*
 * Reads and writes a result-view file node. The base loader first handles id, name, title, valid
 * and the hybrid node keys. This class then adds file_path and an optional file_properties section
 * with the time-series settings. Inside that section, data_type_contained is stored as one string
 * of "(key, bool)" groups. WriteData produces that string, and ReadData splits it back with a
 * balanced-parenthesis regex.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.ResultViewCommon;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.ResultViewLoader.PfsLoader
{
    public class ResultViewPfsFileNodeLoader : ResultViewPfsLoaderBase
    {
        public ResultViewPfsFileNodeLoader(ProjectNodeData.Interface.IProjectData projectData)
            : base(projectData)
        {
        }

        /// <summary>
        /// PfsResultViewNodeBase.GetPfsNodeLoader maps FileNode back to this loader when it reads
        /// node_type.
        /// </summary>
        public override ResultViewNodeTypeEnum NodeType
        {
            get { return ResultViewNodeTypeEnum.FileNode; }
        }

        /// <summary>
        /// Called by the base ReadData only when the loader was built with null data.
        /// </summary>
        protected override void InitProjectData()
        {
            ProjData = new ProjectResultFileData();
        }
      public override void ReadData(IntPtr targetHandle)
      {
         // Must run first: it creates ProjData when missing and fills the shared keys.
         base.ReadData(targetHandle);

         // Assumes ProjData is a ProjectResultFileData; with any other type the cast yields null
         // and the next line fails.
         var projData = ProjData as ProjectResultFileData;

         projData.FilePath = PfsHelpFunctionCommon.PfsReadFilename(targetHandle, "file_path", 1, 1, string.Empty);

         var filePropertyHandle = PfsHelpFunctionCommon.PfsGetSection(targetHandle, "file_properties");
         // file_properties is optional. When the section is absent, FileProperties keeps whatever
         // value it already had.
         if (filePropertyHandle != IntPtr.Zero)
         {
            // Each read replaces the properties object, so values from an earlier read do not
            // carry over. Missing keywords fall back to the defaults passed to each PfsReadParam
            // call.
            var properties = projData.FileProperties = new ProjectResultTsFileProperties();
            properties.BeginDate = PfsHelpFunctionCommon.PfsReadParam(filePropertyHandle, "begin_data", 1, 1,
            DateTime.MinValue);
            properties.EndDate = PfsHelpFunctionCommon.PfsReadParam(filePropertyHandle, "end_data", 1, 1,
            DateTime.MinValue);
            properties.FirstTimeStep = PfsHelpFunctionCommon.PfsReadParam(filePropertyHandle, "first_step", 1, 1, 0);
            properties.HintSelectionID = PfsHelpFunctionCommon.PfsReadParam(filePropertyHandle, "select_id", 1, 1, "");
            properties.LastTimeStep = PfsHelpFunctionCommon.PfsReadParam(filePropertyHandle, "last_step", 1, 1, 0);
            properties.SourceId = PfsHelpFunctionCommon.PfsReadParam(filePropertyHandle, "source_id", 1, 1, Guid.Empty);
            properties.TimeStep = PfsHelpFunctionCommon.PfsReadParam(filePropertyHandle, "time_step", 1, 1, 0);
            properties.TsType = PfsHelpFunctionCommon.PfsReadParam(filePropertyHandle, "ts_type", 1, 1, 0);
            properties.UseFullTime = PfsHelpFunctionCommon.PfsReadParam(filePropertyHandle, "use_full_time", 1, 1,
            false);
            properties.FilePath = PfsHelpFunctionCommon.PfsReadFilename(filePropertyHandle, "file_path", 1, 1,
            string.Empty);

            // An empty or missing keyword leaves DataTypesContained as the new properties object
            // created it.
            string dataTypesContained = PfsHelpFunctionCommon.PfsReadParam(filePropertyHandle, "data_type_contained", 1, 1, "");
            if (!string.IsNullOrEmpty(dataTypesContained))
            {
               // The .NET balancing group DEPTH makes each match one outermost parenthesised group
               // with nested parentheses balanced. For example, "(Flow, True)(Level, False)"
               // yields the two matches "(Flow, True)" and "(Level, False)". Text outside the
               // groups is ignored.
               MatchCollection matches =
               Regex.Matches(dataTypesContained,
               @"\((?>[^()]+|\((?<DEPTH>)|\)(?<-DEPTH>))*(?(DEPTH)(?!))\)",
               RegexOptions.IgnoreCase);

               foreach (Match match in matches)
               {
                  string value = match.Value;
                  // TrimEnd and TrimStart remove every trailing ')' and every leading '(', not
                  // just one of each. "(Flow, True)" becomes "Flow, True".
                  string withoutClose = value.TrimEnd(new[] {')'});
                  string pairText = withoutClose.TrimStart(new[] {'('});
                  // For "Flow, True" the split gives "Flow" and " True". Convert.ToBoolean accepts
                  // the leading space, so the entry is Flow → true.
                  string[] pair = pairText.Split(new[] {','});
                  if (pair.Length == 2)
                  {
                     properties.DataTypesContained.Add(pair[0], Convert.ToBoolean(pair[1]));
                  }
                  else
                  {
                     // A group that splits into anything other than two parts, such as one whose
                     // key contains a comma, aborts the whole read.
                     throw new PfsLoadException("Wrong data type contained.");
                  }
               }
            }
         }
      }
      /// <summary>
      /// Mirror of ReadData: base keys first, then file_path, then the file_properties block.
      /// FileProperties must be non-null here.
      /// </summary>
      public override void WriteData(IntPtr targetHandle)
        {
            base.WriteData(targetHandle);
            ProjectResultFileData projData = ProjData as ProjectResultFileData;
            PfsHelpFunctionCommon.PfsWriteFilename(targetHandle, "file_path", projData.FilePath);
            // Opens the file_properties section. PfsEndSection at the end closes it, so all
            // property keywords must be written between the two calls.
            PfsHelpFunctionCommon.PfsAddSection(targetHandle, "file_properties");
            ProjectResultTsFileProperties properties = projData.FileProperties;
            PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "begin_data", properties.BeginDate);
            PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "end_data", properties.EndDate);
            PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "first_step", properties.FirstTimeStep);
            // A null selection id is written as an empty string.
            PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "select_id", properties.HintSelectionID ?? string.Empty);
            PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "last_step", properties.LastTimeStep);
            PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "source_id", properties.SourceId);
            PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "time_step", properties.TimeStep);
            PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "ts_type", properties.TsType);
            PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "use_full_time", properties.UseFullTime);
            PfsHelpFunctionCommon.PfsWriteFilename(targetHandle, "file_path", properties.FilePath);
            StringBuilder propBuilder = new StringBuilder();
            foreach (var pair in properties.DataTypesContained)
            {
                // The "(key, value)" format matches the parser in ReadData. A bool prints as True
                // or False, which Convert.ToBoolean reads back. An empty collection writes "",
                // which ReadData skips.
                propBuilder.Append(string.Format("({0}, {1})", pair.Key, pair.Value));
            }
            PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "data_type_contained", propBuilder.ToString());
            PfsHelpFunctionCommon.PfsEndSection(targetHandle);
        }
    }
}
