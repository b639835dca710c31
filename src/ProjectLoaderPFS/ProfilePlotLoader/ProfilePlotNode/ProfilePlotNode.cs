/*
 * Maps a ProfilePlotData object to and from a store of named sections reached through native
 * handles. WriteData emits sections of keywords, each holding positional values. ReadData looks
 * the same sections up by name and pulls each value back by keyword and position. The two form a
 * round trip, so the value order in each WriteData keyword must match the positions ReadData asks
 * for, and repeated entries sit behind a leading Count keyword, numbered from 1. Both work on the
 * ProjectData inherited from PfsNodeBase, and range bounds pass through _Convert2Double on the way
 * in so that NaN survives the trip.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.ProfilePlotCommon;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.ProfilePlotLoader.ProfilePlotNode
{
    /// <summary>
    /// Project node that keeps a ProfilePlotData in its ProjectData and overrides the base read and
    /// write hooks, each of which receives a native handle to the target store.
    /// </summary>
    public class ProfilePlotNode : PfsNodeBase
    {
        /// <summary>
        /// Hands the parent straight to PfsNodeBase; no plot data exists until ReadData creates it
        /// or ProjectData is assigned.
        /// </summary>
        public ProfilePlotNode(IProjectNode parent) : base(parent)
        {
        }

        /// <summary>
        /// Fills ProjectData from the store behind targetHandle one top-level section at a time:
        /// General, GraphicalData, GraphicalStyle, Axes with its three subsections,
        /// SeriesXAxisCommon, SeriesXAxisExtra, NodeLabel and EdgeLabel. A section that yields
        /// IntPtr.Zero is skipped, which leaves its fields as they already were on the data object.
        /// Inside a section each value is fetched by keyword and by 1-based position, and the
        /// trailing argument serves as the default value.
        /// </summary>
        protected override void ReadData(IntPtr targetHandle)
        {
            // Creating the data object here lets a freshly built node be read without any prior
            // setup.
            if (ProjectData == null)
            {
                ProjectData = new ProfilePlotData();
            }
            // The as cast gives null when ProjectData holds some other type, so an existing object
            // of a different kind is never replaced.
            ProfilePlotData profilePlotData = ProjectData as ProfilePlotData;
            // Nothing is read in that case and the node keeps its current data.
            if (profilePlotData == null) return;

            {
                // Each top-level section is looked up by name on the root handle, and that section
                // handle is reused for every read inside it.
                IntPtr section = PfsHelpFunctionCommon.PfsGetSection(targetHandle, "General", 1);
                // A zero handle means the section could not be found, so the whole block is
                // skipped rather than reading from an invalid handle.
                if (section != IntPtr.Zero)
                {
                    // Positions 1 to 6 of Title follow the order WriteData puts them in:
                    // visibility, text, font, size, ARGB colour and alignment. Only the font name
                    // is written, so the size is kept separately in position 4.
                    profilePlotData.Title.Visible = PfsHelpFunctionCommon.PfsReadParam(section, "Title", 1, 1, true);
                    profilePlotData.Title.Text = PfsHelpFunctionCommon.PfsReadParam(section, "Title", 1, 2, string.Empty);
                    profilePlotData.Title.Font = PfsHelpFunctionCommon.PfsReadParam(section, "Title", 1, 3, Control.DefaultFont);
                    profilePlotData.Title.Size = PfsHelpFunctionCommon.PfsReadParam(section, "Title", 1, 4, 12);
                    // Colours are stored as ToArgb integers; each one read is passed through
                    // Helper.AsKnownColor before it is stored on the data object.
                    profilePlotData.Title.Color = ProfilePlotCommon.Helper.AsKnownColor(PfsHelpFunctionCommon.PfsReadParam(section, "Title", 1, 5, Color.Black));
                    profilePlotData.TitleAlignment = PfsHelpFunctionCommon.PfsReadParam(section, "Title", 1, 6, StringAlignment.Center);

                    // SubTitle repeats the Title layout with a default size of 8 instead of 12 and
                    // Near alignment instead of Center.
                    profilePlotData.SubTitle.Visible = PfsHelpFunctionCommon.PfsReadParam(section, "SubTitle", 1, 1, true);
                    profilePlotData.SubTitle.Text = PfsHelpFunctionCommon.PfsReadParam(section, "SubTitle", 1, 2, string.Empty);
                    profilePlotData.SubTitle.Font = PfsHelpFunctionCommon.PfsReadParam(section, "SubTitle", 1, 3, Control.DefaultFont);
                    profilePlotData.SubTitle.Size = PfsHelpFunctionCommon.PfsReadParam(section, "SubTitle", 1, 4, 8);
                    profilePlotData.SubTitle.Color = ProfilePlotCommon.Helper.AsKnownColor(PfsHelpFunctionCommon.PfsReadParam(section, "SubTitle", 1, 5, Color.Black));
                    profilePlotData.SubTitleAlignment = PfsHelpFunctionCommon.PfsReadParam(section, "SubTitle", 1, 6, StringAlignment.Near);
                    // The seventh position, SubTitleData, exists only for the subtitle and
                    // defaults to "Text".
                    profilePlotData.SubTitleData = PfsHelpFunctionCommon.PfsReadParam(section, "SubTitle", 1, 7, "Text");

                    // These three switches are single-value keywords; ShowXAxisTitles is the only
                    // one that defaults to false.
                    profilePlotData.ShowLegend = PfsHelpFunctionCommon.PfsReadParam(section, "ShowLegend", 1, 1, true);
                    profilePlotData.ShowXAxisTitles = PfsHelpFunctionCommon.PfsReadParam(section, "ShowXAxisTitles", 1, 1, false);
                    profilePlotData.ShowXAxisText = PfsHelpFunctionCommon.PfsReadParam(section, "ShowXAxisText", 1, 1, true);
                }
                // GraphicalData holds plot-wide switches and is read independently of General, so
                // either section may be absent.
                section = PfsHelpFunctionCommon.PfsGetSection(targetHandle, "GraphicalData", 1);
                if (section != IntPtr.Zero)
                {
                    profilePlotData.Mode = PfsHelpFunctionCommon.PfsReadParam(section, "Mode", 1, 1, string.Empty);
                    profilePlotData.ShowNodeAxis = PfsHelpFunctionCommon.PfsReadParam(section, "ShowNodeAxis", 1, 1, true);
                    // NodeLabel here is one keyword with two values: position 1 is the show flag
                    // and position 2 the label source, the pair WriteData writes. It is separate
                    // from the top-level NodeLabel section read further down, which holds
                    // individual labels.
                    profilePlotData.ShowNodeLabel = PfsHelpFunctionCommon.PfsReadParam(section, "NodeLabel", 1, 1, true);
                    profilePlotData.NodeLabel = PfsHelpFunctionCommon.PfsReadParam(section, "NodeLabel", 1, 2, "Id");
                    profilePlotData.ShowCriticalLevel = PfsHelpFunctionCommon.PfsReadParam(section, "ShowCriticalLevel", 1, 1, true);
                }
                // Each series is spread over three keywords that share the suffix i, so entry 2
                // reads GraphicalStyleA2, GraphicalStyleB2 and GraphicalStyleC2.
                section = PfsHelpFunctionCommon.PfsGetSection(targetHandle, "GraphicalStyle", 1);
                if (section != IntPtr.Zero)
                {
                    // Count defaults to 0, so a section without it adds no series; a zero or
                    // negative count also skips the loop.
                    int count = PfsHelpFunctionCommon.PfsReadParam(section, "Count", 1, 1, 0);
                    // Keywords are read from 1 up to Count with no gaps, which matches WriteData
                    // numbering every series from 1 in list order.
                    for (int i = 1; i <= count; i++)
                    {
                        string keywordA = "GraphicalStyleA" + i;
                        // Series built here are appended to the Series list already on the data
                        // object.
                        SeriesAppearance series = new SeriesAppearance
                                                 {
                                                     GroupName = PfsHelpFunctionCommon.PfsReadParam(section, keywordA, 1, 1, string.Empty),
                                                     TocSource = PfsHelpFunctionCommon.PfsReadParam(section, keywordA, 1, 2, string.Empty),
                                                     TocGroupName = PfsHelpFunctionCommon.PfsReadParam(section, keywordA, 1, 3, string.Empty),
                                                     Title = PfsHelpFunctionCommon.PfsReadParam(section, keywordA, 1, 4, string.Empty),
                                                     Visible = PfsHelpFunctionCommon.PfsReadParam(section, keywordA, 1, 5, true)
                                                 };
                        // B and C are read from position 2 because WriteData puts series.GroupName
                        // in position 1 of both; the group name is taken once, from
                        // GraphicalStyleA.
                        string keywordB = "GraphicalStyleB" + i;
                        // Both indices default to int.MinValue when absent.
                        series.SourceIndex = PfsHelpFunctionCommon.PfsReadParam(section, keywordB, 1, 2, int.MinValue);
                        series.DrawingIndex = PfsHelpFunctionCommon.PfsReadParam(section, keywordB, 1, 3, int.MinValue);
                        string keywordC = "GraphicalStyleC" + i;
                        // Position 2 of C is the point size and position 5 the line width; both
                        // default to 1.
                        series.Size = PfsHelpFunctionCommon.PfsReadParam(section, keywordC, 1, 2, 1);
                        series.Color = ProfilePlotCommon.Helper.AsKnownColor(PfsHelpFunctionCommon.PfsReadParam(section, keywordC, 1, 3, Color.Black));
                        series.PointStyle = PfsHelpFunctionCommon.PfsReadParam(section, keywordC, 1, 4, "Square");
                        series.Width = PfsHelpFunctionCommon.PfsReadParam(section, keywordC, 1, 5, 1);
                        series.LineColor = ProfilePlotCommon.Helper.AsKnownColor(PfsHelpFunctionCommon.PfsReadParam(section, keywordC, 1, 6, Color.Black));
                        // DashStyle is stored as its enum name and parsed back with Enum.Parse. A
                        // name that is not a DashStyle member throws ArgumentException, which ends
                        // the whole read.
                        series.DashStyle = (DashStyle)Enum.Parse(typeof(DashStyle), PfsHelpFunctionCommon.PfsReadParam(section, keywordC, 1, 7, "Solid"));
                        series.ShowMarker = PfsHelpFunctionCommon.PfsReadParam(section, keywordC, 1, 8, false);
                        series.MarkerSize = PfsHelpFunctionCommon.PfsReadParam(section, keywordC, 1, 9, 5);
                        series.MarkerColor = ProfilePlotCommon.Helper.AsKnownColor(PfsHelpFunctionCommon.PfsReadParam(section, keywordC, 1, 10, Color.Black));
                        series.MarkerStyle = PfsHelpFunctionCommon.PfsReadParam(section, keywordC, 1, 11, "Square");
                        profilePlotData.Series.Add(series);
                    }
                }
                // Axes is a parent section: Common, PimaryXAxis and PimaryYAxis are looked up on
                // its handle, not on the root.
                section = PfsHelpFunctionCommon.PfsGetSection(targetHandle, "Axes", 1);
                if (section != IntPtr.Zero)
                {
                    // Common holds styling shared by both axes. WriteData fills it from AxisX
                    // only, so it is read into AxisX and then copied to AxisY.
                    IntPtr axisSection = PfsHelpFunctionCommon.PfsGetSection(section, "Common", 1);
                    if (axisSection != IntPtr.Zero)
                    {
                        profilePlotData.AxisX.Title.Font = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Title", 1, 1, Control.DefaultFont);
                        profilePlotData.AxisX.Title.Size = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Title", 1, 2, 8f);
                        profilePlotData.AxisX.Title.Color = ProfilePlotCommon.Helper.AsKnownColor(PfsHelpFunctionCommon.PfsReadParam(axisSection, "Title", 1, 3, Color.Black));
                        // Copying keeps AxisY matching AxisX even when Common falls back to
                        // defaults. Font is a reference type, so both axes end up holding the same
                        // Font object.
                        profilePlotData.AxisY.Title.Font = profilePlotData.AxisX.Title.Font;
                        profilePlotData.AxisY.Title.Size = profilePlotData.AxisX.Title.Size;
                        profilePlotData.AxisY.Title.Color = profilePlotData.AxisX.Title.Color;
                        // Label font, size and colour follow the same read-then-copy pattern as
                        // the axis title; the sizes here default to the float 8f.
                        profilePlotData.AxisX.Label.Font = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Label", 1, 1, Control.DefaultFont);
                        profilePlotData.AxisX.Label.Size = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Label", 1, 2, 8f);
                        profilePlotData.AxisX.Label.Color = ProfilePlotCommon.Helper.AsKnownColor(PfsHelpFunctionCommon.PfsReadParam(axisSection, "Label", 1, 3, Color.Black));
                        profilePlotData.AxisY.Label.Font = profilePlotData.AxisX.Label.Font;
                        profilePlotData.AxisY.Label.Size = profilePlotData.AxisX.Label.Size;
                        profilePlotData.AxisY.Label.Color = profilePlotData.AxisX.Label.Color;
                        // Line holds the axis width at position 1 and the colour at position 2,
                        // and both are mirrored onto AxisY below.
                        profilePlotData.AxisX.Width = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Line", 1, 1, 1);
                        profilePlotData.AxisX.Color = ProfilePlotCommon.Helper.AsKnownColor(PfsHelpFunctionCommon.PfsReadParam(axisSection, "Line", 1, 2, Color.Black));
                        profilePlotData.AxisY.Width = profilePlotData.AxisX.Width;
                        profilePlotData.AxisY.Color = profilePlotData.AxisX.Color;
                    }
                    // The X and Y subsections use identical keywords and positions, and each feeds
                    // only its own axis.
                    axisSection = PfsHelpFunctionCommon.PfsGetSection(section, "PimaryXAxis", 1);
                    if (axisSection != IntPtr.Zero)
                    {
                        // Title holds five positions: title visibility and text, unit visibility
                        // and text (unit text defaults to "m"), then alignment.
                        profilePlotData.AxisX.Title.Visible = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Title", 1, 1, false);
                        profilePlotData.AxisX.Title.Text = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Title", 1, 2, string.Empty);
                        profilePlotData.AxisX.Unit.Visible = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Title", 1, 3, true);
                        profilePlotData.AxisX.Unit.Text = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Title", 1, 4, "m");
                        // The axis alignment is written with ToString and parsed here with
                        // Enum.Parse. An unrecognised name throws ArgumentException, and the
                        // default "Far" applies only when nothing is read.
                        profilePlotData.AxisX.TitleAlignment = (StringAlignment)Enum.Parse(typeof(StringAlignment), PfsHelpFunctionCommon.PfsReadParam(axisSection, "Title", 1, 5, "Far"));
                        // Scale pairs AutoSpace with SpaceDistance. Label holds visibility,
                        // numeric format, decimal places, tickmark flag and tickmark length. Grid
                        // holds visibility, colour, width and dash style.
                        profilePlotData.AxisX.AutoSpace = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Scale", 1, 1, true);
                        profilePlotData.AxisX.SpaceDistance = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Scale", 1, 2, 1);
                        profilePlotData.AxisX.Label.Visible = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Label", 1, 1, true);
                        profilePlotData.AxisX.NumericFormat = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Label", 1, 2, "Automatic");
                        profilePlotData.AxisX.DecimalPlaces = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Label", 1, 3, 1);
                        profilePlotData.AxisX.TickmarkVisible = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Label", 1, 4, true);
                        profilePlotData.AxisX.TickmarkLength = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Label", 1, 5, 5);
                        profilePlotData.AxisX.GridVisible = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Grid", 1, 1, true);
                        profilePlotData.AxisX.GridColor = ProfilePlotCommon.Helper.AsKnownColor(PfsHelpFunctionCommon.PfsReadParam(axisSection, "Grid", 1, 2, Color.LightGray));
                        profilePlotData.AxisX.GridWidth = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Grid", 1, 3, 1);
                        profilePlotData.AxisX.GridStyle = (DashStyle)Enum.Parse(typeof(DashStyle), PfsHelpFunctionCommon.PfsReadParam(axisSection, "Grid", 1, 4, "Solid"));
                        // Range positions are: 1 auto flag, 2 pan flag, 3 and 4 the min and max as
                        // strings, 5 ratio flag, 6 ratio.
                        profilePlotData.AxisX.VisualRange.Auto = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Range", 1, 1, true);
                        profilePlotData.AxisX.VisualRange.PanOutsideRange = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Range", 1, 2, true);
                        // The bounds are read as strings defaulting to "NaN" and converted by
                        // _Convert2Double, so an unset bound stays NaN. For example, "250.5"
                        // becomes 250.5 and "NaN" becomes Double.NaN.
                        profilePlotData.AxisX.VisualRange.Min = _Convert2Double(PfsHelpFunctionCommon.PfsReadParam(axisSection, "Range", 1, 3, "NaN"));
                        profilePlotData.AxisX.VisualRange.Max = _Convert2Double(PfsHelpFunctionCommon.PfsReadParam(axisSection, "Range", 1, 4, "NaN"));
                        profilePlotData.AxisX.VisualRange.RatioEnabled = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Range", 1, 5, true);
                        profilePlotData.AxisX.VisualRange.Ratio = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Range", 1, 6, 1);
                    }
                    // The same layout as the X axis subsection, feeding AxisY.
                    axisSection = PfsHelpFunctionCommon.PfsGetSection(section, "PimaryYAxis", 1);
                    if (axisSection != IntPtr.Zero)
                    {
                        profilePlotData.AxisY.Title.Visible = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Title", 1, 1, false);
                        profilePlotData.AxisY.Title.Text = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Title", 1, 2, string.Empty);
                        profilePlotData.AxisY.Unit.Visible = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Title", 1, 3, true);
                        profilePlotData.AxisY.Unit.Text = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Title", 1, 4, "m");
                        // Parsed the same way as the X axis alignment, with the same
                        // ArgumentException on an unknown name.
                        profilePlotData.AxisY.TitleAlignment = (StringAlignment)Enum.Parse(typeof(StringAlignment), PfsHelpFunctionCommon.PfsReadParam(axisSection, "Title", 1, 5, "Far"));
                        profilePlotData.AxisY.AutoSpace = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Scale", 1, 1, true);
                        profilePlotData.AxisY.SpaceDistance = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Scale", 1, 2, 1);
                        profilePlotData.AxisY.Label.Visible = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Label", 1, 1, true);
                        profilePlotData.AxisY.NumericFormat = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Label", 1, 2, "Automatic");
                        profilePlotData.AxisY.DecimalPlaces = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Label", 1, 3, 1);
                        profilePlotData.AxisY.TickmarkVisible = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Label", 1, 4, true);
                        profilePlotData.AxisY.TickmarkLength = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Label", 1, 5, 5);
                        profilePlotData.AxisY.GridVisible = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Grid", 1, 1, true);
                        profilePlotData.AxisY.GridColor = ProfilePlotCommon.Helper.AsKnownColor(PfsHelpFunctionCommon.PfsReadParam(axisSection, "Grid", 1, 2, Color.LightGray));
                        profilePlotData.AxisY.GridWidth = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Grid", 1, 3, 1);
                        profilePlotData.AxisY.GridStyle = (DashStyle)Enum.Parse(typeof(DashStyle), PfsHelpFunctionCommon.PfsReadParam(axisSection, "Grid", 1, 4, "Solid"));
                        profilePlotData.AxisY.VisualRange.Auto = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Range", 1, 1, true);
                        profilePlotData.AxisY.VisualRange.PanOutsideRange = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Range", 1, 2, true);
                        // The Y bounds also go through _Convert2Double, so a missing value leaves
                        // NaN.
                        profilePlotData.AxisY.VisualRange.Min = _Convert2Double(PfsHelpFunctionCommon.PfsReadParam(axisSection, "Range", 1, 3, "NaN"));
                        profilePlotData.AxisY.VisualRange.Max = _Convert2Double(PfsHelpFunctionCommon.PfsReadParam(axisSection, "Range", 1, 4, "NaN"));
                        profilePlotData.AxisY.VisualRange.RatioEnabled = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Range", 1, 5, true);
                        profilePlotData.AxisY.VisualRange.Ratio = PfsHelpFunctionCommon.PfsReadParam(axisSection, "Range", 1, 6, 1);
                    }
                }
                // These entries go to their own list with four positions each: name, title,
                // extra-axis flag, and show-on-top flag defaulting to true.
                section = PfsHelpFunctionCommon.PfsGetSection(targetHandle, "SeriesXAxisCommon", 1);
                if (section != IntPtr.Zero)
                {
                    // The same scheme of Count followed by numbered keywords as GraphicalStyle; a
                    // missing Count gives no entries.
                    int count = PfsHelpFunctionCommon.PfsReadParam(section, "Count", 1, 1, 0);
                    for (int i = 1; i <= count; i++)
                    {
                        string keyword = "SeriesXAxisCommon" + i;
                        // Each entry sets only the four fields written for it, so the other
                        // SeriesAppearance members are left as constructed.
                        profilePlotData.SeriesXAxisCommon.Add(new SeriesAppearance
                                                                  {
                                                                      Name = PfsHelpFunctionCommon.PfsReadParam(section, keyword, 1, 1, string.Empty),
                                                                      Title = PfsHelpFunctionCommon.PfsReadParam(section, keyword, 1, 2, string.Empty),
                                                                      IsExtraXAxis = PfsHelpFunctionCommon.PfsReadParam(section, keyword, 1, 3, false),
                                                                      ShowXAxisOnTop = PfsHelpFunctionCommon.PfsReadParam(section, keyword, 1, 4, true),
                                                                  });
                    }
                }
                // SeriesXAxisExtra entries have three positions only, so ShowXAxisOnTop is neither
                // read nor written for them.
                section = PfsHelpFunctionCommon.PfsGetSection(targetHandle, "SeriesXAxisExtra", 1);
                if (section != IntPtr.Zero)
                {
                    // The count is read per section, so the common and extra lists can differ in
                    // length.
                    int count = PfsHelpFunctionCommon.PfsReadParam(section, "Count", 1, 1, 0);
                    for (int i = 1; i <= count; i++)
                    {
                        string keyword = "SeriesXAxisExtra" + i;
                        profilePlotData.SeriesXAxisExtra.Add(new SeriesAppearance
                                                                 {
                                                                     Name = PfsHelpFunctionCommon.PfsReadParam(section, keyword, 1, 1, string.Empty),
                                                                     Title = PfsHelpFunctionCommon.PfsReadParam(section, keyword, 1, 2, string.Empty),
                                                                     IsExtraXAxis = PfsHelpFunctionCommon.PfsReadParam(section, keyword, 1, 3, false)
                                                                 });
                    }
                }
                // The NodeLabel and EdgeLabel sections both feed the single Labels list. ItemType
                // comes from the section being read rather than from stored data, and WriteData
                // later splits the list again by that value.
                section = PfsHelpFunctionCommon.PfsGetSection(targetHandle, "NodeLabel", 1);
                if (section != IntPtr.Zero)
                {
                    // Missing Count means zero node labels.
                    int count = PfsHelpFunctionCommon.PfsReadParam(section, "Count", 1, 1, 0);
                    for (int i = 1; i <= count; i++)
                    {
                        string keyword = "NodeLabel" + i;
                        // Node labels have seven positions: name, text, visibility, Z value,
                        // angle, connector angle and connector length.
                        profilePlotData.Labels.Add(new LANNOLOR.Welrilio.ProjectNodeData.ProfilePlotCommon.Label
                                                       {
                                                           ItemType = "Node",
                                                           Name = PfsHelpFunctionCommon.PfsReadParam(section, keyword, 1, 1, string.Empty),
                                                           Text = PfsHelpFunctionCommon.PfsReadParam(section, keyword, 1, 2, string.Empty),
                                                           Visible = PfsHelpFunctionCommon.PfsReadParam(section, keyword, 1, 3, true),
                                                           ZValue = PfsHelpFunctionCommon.PfsReadParam(section, keyword, 1, 4, 0),
                                                           Angle = PfsHelpFunctionCommon.PfsReadParam(section, keyword, 1, 5, 0),
                                                           ConnectorAngle = PfsHelpFunctionCommon.PfsReadParam(section, keyword, 1, 6, 0),
                                                           ConnectorLength = PfsHelpFunctionCommon.PfsReadParam(section, keyword, 1, 7, 0)
                                                       });
                    }
                }
                // Edge labels are read the same way but carry a chainage.
                section = PfsHelpFunctionCommon.PfsGetSection(targetHandle, "EdgeLabel", 1);
                if (section != IntPtr.Zero)
                {
                    // The edge labels have their own Count, independent of the node labels.
                    int count = PfsHelpFunctionCommon.PfsReadParam(section, "Count", 1, 1, 0);
                    for (int i = 1; i <= count; i++)
                    {
                        string keyword = "EdgeLabel" + i;
                        // Chainage sits at position 2 and defaults to 0.0, so every later value is
                        // one position further along than for node labels. For example, Visible is
                        // position 4 here but 3 for node labels.
                        profilePlotData.Labels.Add(new LANNOLOR.Welrilio.ProjectNodeData.ProfilePlotCommon.Label
                                                       {
                                                           ItemType = "Edge",
                                                           Name = PfsHelpFunctionCommon.PfsReadParam(section, keyword, 1, 1, string.Empty),
                                                           Chainage = PfsHelpFunctionCommon.PfsReadParam(section, keyword, 1, 2, 0.0),
                                                           Text = PfsHelpFunctionCommon.PfsReadParam(section, keyword, 1, 3, string.Empty),
                                                           Visible = PfsHelpFunctionCommon.PfsReadParam(section, keyword, 1, 4, true),
                                                           ZValue = PfsHelpFunctionCommon.PfsReadParam(section, keyword, 1, 5, 0),
                                                           Angle = PfsHelpFunctionCommon.PfsReadParam(section, keyword, 1, 6, 0),
                                                           ConnectorAngle = PfsHelpFunctionCommon.PfsReadParam(section, keyword, 1, 7, 0),
                                                           ConnectorLength = PfsHelpFunctionCommon.PfsReadParam(section, keyword, 1, 8, 0)
                                                       });
                    }
                }
            }
        }
        /// <summary>
        /// Writes ProjectData into the store behind targetHandle as nested sections. Each
        /// PfsAddSection is matched by a PfsEndSection, and keywords written between them belong to
        /// that section, so adds and ends must stay paired and in order. Axes encloses three
        /// subsections, and repeated items are written as a Count keyword followed by keywords
        /// numbered from 1, the layout ReadData expects.
        /// </summary>
        protected override void WriteData(IntPtr targetHandle)
        {
            // When ProjectData is null or not a ProfilePlotData, the method returns and the target
            // receives no sections at all.
            ProfilePlotData profilePlotData = ProjectData as ProfilePlotData;
            if (profilePlotData == null) return;

            {
                // Sections are opened on the same handle that keywords are written to, so
                // placement depends only on the add and end sequence.
                PfsHelpFunctionCommon.PfsAddSection(targetHandle, "General");
                // The Title values go in the order ReadData reads at positions 1 to 6. Null text
                // becomes an empty string, and the font is reduced to its name while the size is
                // written as its own value.
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Title", new object[]
                                                                             {
                                                                                 profilePlotData.Title.Visible,
                                                                                 profilePlotData.Title.Text ?? string.Empty,
                                                                                 profilePlotData.Title.Font.Name,
                                                                                 profilePlotData.Title.Size,
                                                                                 profilePlotData.Title.Color.ToArgb(),
                                                                                 profilePlotData.TitleAlignment
                                                                             });
                // SubTitle adds SubTitleData as a seventh value, which ReadData reads at position
                // 7.
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "SubTitle", new object[]
                                                                                {
                                                                                    profilePlotData.SubTitle.Visible,
                                                                                    profilePlotData.SubTitle.Text ?? string.Empty,
                                                                                    profilePlotData.SubTitle.Font.Name,
                                                                                    profilePlotData.SubTitle.Size,
                                                                                    profilePlotData.SubTitle.Color.ToArgb(),
                                                                                    profilePlotData.SubTitleAlignment,
                                                                                    profilePlotData.SubTitleData
                                                                                });
                // Single-value keywords are still passed as one-element arrays.
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "ShowLegend", new object[] { profilePlotData.ShowLegend });
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "ShowXAxisTitles", new object[] { profilePlotData.ShowXAxisTitles });
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "ShowXAxisText", new object[] { profilePlotData.ShowXAxisText });
                // Closes General before GraphicalData opens, so the next keywords land in their
                // own section.
                PfsHelpFunctionCommon.PfsEndSection(targetHandle);
                PfsHelpFunctionCommon.PfsAddSection(targetHandle, "GraphicalData");
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Mode", new object[] { profilePlotData.Mode });
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "ShowNodeAxis", new object[] { profilePlotData.ShowNodeAxis });
                // A two-value keyword inside GraphicalData, separate from the NodeLabel section
                // written later.
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "NodeLabel", new object[] { profilePlotData.ShowNodeLabel, profilePlotData.NodeLabel });
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "ShowCriticalLevel", new object[] { profilePlotData.ShowCriticalLevel });
                PfsHelpFunctionCommon.PfsEndSection(targetHandle);
                // Every series is written, including hidden ones, so Count below always equals the
                // number of numbered entries.
                PfsHelpFunctionCommon.PfsAddSection(targetHandle, "GraphicalStyle");
                // Count goes first so that ReadData knows how many numbered keywords to fetch.
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Count", new object[] { profilePlotData.Series.Count });
                // num supplies the 1-based suffix and is reset before each later list, so each
                // section numbers from 1.
                int num = 1;
                foreach (SeriesAppearance series in profilePlotData.Series)
                {
                    // A, B and C share the suffix num, so the third series writes
                    // GraphicalStyleA3, GraphicalStyleB3 and GraphicalStyleC3.
                    PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "GraphicalStyleA" + num, new object[] { series.GroupName, series.TocSource, series.TocGroupName, series.Title, series.Visible });
                    // GroupName also leads B and C, which is why ReadData starts those keywords at
                    // position 2.
                    PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "GraphicalStyleB" + num, new object[] { series.GroupName, series.SourceIndex, series.DrawingIndex });
                    // Colours go out as ARGB integers and DashStyle as its enum name, the form
                    // that Enum.Parse in ReadData expects.
                    PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "GraphicalStyleC" + num, new object[] { series.GroupName, series.Size, series.Color.ToArgb(), series.PointStyle, series.Width, series.LineColor.ToArgb(), series.DashStyle.ToString(), series.ShowMarker, series.MarkerSize, series.MarkerColor.ToArgb(), series.MarkerStyle });
                    num++;
                }
                // Closes GraphicalStyle after the last numbered entry.
                PfsHelpFunctionCommon.PfsEndSection(targetHandle);
                // Axes stays open while Common, PimaryXAxis and PimaryYAxis are written inside it.
                PfsHelpFunctionCommon.PfsAddSection(targetHandle, "Axes");
                PfsHelpFunctionCommon.PfsAddSection(targetHandle, "Common");
                // Only AxisX styling goes into Common, and ReadData copies it to AxisY, so the
                // font, size and colour set on AxisY are not stored.
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Title", new object[]
                                                                             {
                                                                                 profilePlotData.AxisX.Title.Font.Name,
                                                                                 profilePlotData.AxisX.Title.Size,
                                                                                 profilePlotData.AxisX.Title.Color.ToArgb()
                                                                             });
                // The same three values as Title: font name, size and ARGB colour.
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Label", new object[]
                                                                             {
                                                                                 profilePlotData.AxisX.Label.Font.Name,
                                                                                 profilePlotData.AxisX.Label.Size,
                                                                                 profilePlotData.AxisX.Label.Color.ToArgb()
                                                                             });
                // Width then colour, read back at positions 1 and 2.
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Line", new object[]
                                                                            {
                                                                                profilePlotData.AxisX.Width,
                                                                                profilePlotData.AxisX.Color.ToArgb()
                                                                            });
                // Closes Common only; Axes is still open.
                PfsHelpFunctionCommon.PfsEndSection(targetHandle);
                PfsHelpFunctionCommon.PfsAddSection(targetHandle, "PimaryXAxis");
                // Alignment is written with ToString so that ReadData can parse the name back.
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Title", new object[]
                                                                             {
                                                                                 profilePlotData.AxisX.Title.Visible,
                                                                                 profilePlotData.AxisX.Title.Text ?? string.Empty,
                                                                                 profilePlotData.AxisX.Unit.Visible,
                                                                                 profilePlotData.AxisX.Unit.Text ?? string.Empty,
                                                                                 profilePlotData.AxisX.TitleAlignment.ToString()
                                                                             });
                // These two values are read back as Scale positions 1 and 2.
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Scale", new object[]
                                                                             {
                                                                                 profilePlotData.AxisX.AutoSpace,
                                                                                 profilePlotData.AxisX.SpaceDistance
                                                                             });
                // Five values, in the order ReadData reads Label positions 1 to 5.
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Label", new object[]
                                                                             {
                                                                                 profilePlotData.AxisX.Label.Visible,
                                                                                 profilePlotData.AxisX.NumericFormat,
                                                                                 profilePlotData.AxisX.DecimalPlaces,
                                                                                 profilePlotData.AxisX.TickmarkVisible,
                                                                                 profilePlotData.AxisX.TickmarkLength
                                                                             });
                // Grid colour goes out as ARGB and the dash style as its enum name.
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Grid", new object[]
                                                                            {
                                                                                profilePlotData.AxisX.GridVisible,
                                                                                profilePlotData.AxisX.GridColor.ToArgb(),
                                                                                profilePlotData.AxisX.GridWidth,
                                                                                profilePlotData.AxisX.GridStyle.ToString()
                                                                            });
                // Min and Max are formatted with the invariant culture, so 1234.5 is written as
                // "1234.5" in any locale and NaN as "NaN", which _Convert2Double turns back into
                // Double.NaN. Ratio is cast to double before writing.
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Range", new object[]
                                                                             {
                                                                                 profilePlotData.AxisX.VisualRange.Auto,
                                                                                 profilePlotData.AxisX.VisualRange.PanOutsideRange,
                                                                                 profilePlotData.AxisX.VisualRange.Min.ToString(CultureInfo.InvariantCulture),
                                                                                 profilePlotData.AxisX.VisualRange.Max.ToString(CultureInfo.InvariantCulture),
                                                                                 profilePlotData.AxisX.VisualRange.RatioEnabled,
                                                                                 (double)profilePlotData.AxisX.VisualRange.Ratio
                                                                             });
                // Ends PimaryXAxis; Axes remains open for the Y axis.
                PfsHelpFunctionCommon.PfsEndSection(targetHandle);
                // The same keyword layout as the X axis, filled from AxisY.
                PfsHelpFunctionCommon.PfsAddSection(targetHandle, "PimaryYAxis");
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Title", new object[]
                                                                             {
                                                                                 profilePlotData.AxisY.Title.Visible,
                                                                                 profilePlotData.AxisY.Title.Text ?? string.Empty,
                                                                                 profilePlotData.AxisY.Unit.Visible,
                                                                                 profilePlotData.AxisY.Unit.Text ?? string.Empty,
                                                                                 profilePlotData.AxisY.TitleAlignment.ToString()
                                                                             });
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Scale", new object[]
                                                                             {
                                                                                 profilePlotData.AxisY.AutoSpace,
                                                                                 profilePlotData.AxisY.SpaceDistance
                                                                             });
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Label", new object[]
                                                                             {
                                                                                 profilePlotData.AxisY.Label.Visible,
                                                                                 profilePlotData.AxisY.NumericFormat,
                                                                                 profilePlotData.AxisY.DecimalPlaces,
                                                                                 profilePlotData.AxisY.TickmarkVisible,
                                                                                 profilePlotData.AxisY.TickmarkLength
                                                                             });
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Grid", new object[]
                                                                            {
                                                                                profilePlotData.AxisY.GridVisible,
                                                                                profilePlotData.AxisY.GridColor.ToArgb(),
                                                                                profilePlotData.AxisY.GridWidth,
                                                                                profilePlotData.AxisY.GridStyle.ToString()
                                                                            });
                // The Y bounds use the same invariant formatting as the X bounds.
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Range", new object[]
                                                                             {
                                                                                 profilePlotData.AxisY.VisualRange.Auto,
                                                                                 profilePlotData.AxisY.VisualRange.PanOutsideRange,
                                                                                 profilePlotData.AxisY.VisualRange.Min.ToString(CultureInfo.InvariantCulture),
                                                                                 profilePlotData.AxisY.VisualRange.Max.ToString(CultureInfo.InvariantCulture),
                                                                                 profilePlotData.AxisY.VisualRange.RatioEnabled,
                                                                                 (double)profilePlotData.AxisY.VisualRange.Ratio
                                                                             });
                // The first end closes PimaryYAxis and the second closes Axes; both are needed to
                // get back to the top level before SeriesXAxisCommon opens.
                PfsHelpFunctionCommon.PfsEndSection(targetHandle);
                PfsHelpFunctionCommon.PfsEndSection(targetHandle);
                // Every entry is written, so Count matches the numbered keywords.
                PfsHelpFunctionCommon.PfsAddSection(targetHandle, "SeriesXAxisCommon");
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Count", new object[] { profilePlotData.SeriesXAxisCommon.Count });
                num = 1;
                foreach (SeriesAppearance series in profilePlotData.SeriesXAxisCommon)
                {
                    // Four values, matching the four positions ReadData reads.
                    PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "SeriesXAxisCommon" + num, new object[] { series.Name, series.Title, series.IsExtraXAxis, series.ShowXAxisOnTop });
                    num++;
                }
                PfsHelpFunctionCommon.PfsEndSection(targetHandle);
                // The extra list is written with its own Count and its own numbering from 1.
                PfsHelpFunctionCommon.PfsAddSection(targetHandle, "SeriesXAxisExtra");
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Count", new object[] { profilePlotData.SeriesXAxisExtra.Count });
                num = 1;
                foreach (SeriesAppearance series in profilePlotData.SeriesXAxisExtra)
                {
                    // Three values only; ShowXAxisOnTop is not stored for extra entries.
                    PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "SeriesXAxisExtra" + num, new object[] { series.Name, series.Title, series.IsExtraXAxis });
                    num++;
                }
                PfsHelpFunctionCommon.PfsEndSection(targetHandle);
                // Node labels get their own section, separate from the NodeLabel keyword in
                // GraphicalData.
                PfsHelpFunctionCommon.PfsAddSection(targetHandle, "NodeLabel");
                // Only labels with ItemType "Node" and a non-empty Name are written, and Count
                // uses the same filter so that it matches the numbered keywords. For example, with
                // three node labels, one of them unnamed, plus two edge labels, Count is 2 and
                // only NodeLabel1 and NodeLabel2 are written.
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Count", new object[] { profilePlotData.Labels.Count(l => l.ItemType == "Node" && !String.IsNullOrEmpty(l.Name)) });
                num = 1;
                // The filter is evaluated again here; it must stay identical to the one in Count,
                // or ReadData would fetch a different number of keywords than were written.
                foreach (LANNOLOR.Welrilio.ProjectNodeData.ProfilePlotCommon.Label label in profilePlotData.Labels.Where(l => l.ItemType == "Node" && !String.IsNullOrEmpty(l.Name)))
                {
                    // Seven values in the order ReadData reads them; Chainage is not written for
                    // node labels.
                    PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "NodeLabel" + num, new object[] { label.Name, label.Text, label.Visible, label.ZValue, label.Angle, label.ConnectorAngle, label.ConnectorLength });
                    num++;
                }
                // Closes NodeLabel before EdgeLabel opens.
                PfsHelpFunctionCommon.PfsEndSection(targetHandle);
                PfsHelpFunctionCommon.PfsAddSection(targetHandle, "EdgeLabel");
                // Edge labels use the same filter with ItemType "Edge". A label with any other
                // ItemType, or with an empty name, is written in neither section.
                PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "Count", new object[] { profilePlotData.Labels.Count(l => l.ItemType == "Edge" && !String.IsNullOrEmpty(l.Name)) });
                num = 1;
                // Same filter as the Count above, so the numbering stays contiguous.
                foreach (LANNOLOR.Welrilio.ProjectNodeData.ProfilePlotCommon.Label label in profilePlotData.Labels.Where(l => l.ItemType == "Edge" && !String.IsNullOrEmpty(l.Name)))
                {
                    // Chainage goes second, matching position 2 in ReadData.
                    PfsHelpFunctionCommon.PfsWriteKeyword(targetHandle, "EdgeLabel" + num, new object[] { label.Name, label.Chainage, label.Text, label.Visible, label.ZValue, label.Angle, label.ConnectorAngle, label.ConnectorLength});
                    num++;
                }
                // Closes EdgeLabel, the last section, so no section is left open.
                PfsHelpFunctionCommon.PfsEndSection(targetHandle);
            }
        }

        /// <summary>
        /// Turns a stored range bound back into a double. Null, empty or "NaN" give Double.NaN, and
        /// anything else is parsed with the invariant culture so a period is always the decimal
        /// separator. A string that is not a number makes Double.Parse throw FormatException, which
        /// propagates out of ReadData.
        /// </summary>
        private double _Convert2Double(string s)
        {
            // The "NaN" text is the form WriteData produces for an unset bound through invariant
            // formatting.
            if (string.IsNullOrEmpty(s) || s == "NaN")
                return Double.NaN;
            // Invariant parsing matches the invariant formatting in WriteData; for example,
            // "-3.25" yields -3.25 even where the current culture uses a comma.
            return Double.Parse(s, CultureInfo.InvariantCulture);
        }
    }
}
