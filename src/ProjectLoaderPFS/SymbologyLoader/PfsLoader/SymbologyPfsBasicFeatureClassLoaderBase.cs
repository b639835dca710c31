using System;
using System.Linq;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using System.Drawing;

using LANNOLOR.Welrilio.ProjectNodeData;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;

using LANNOLOR.LayoutIO.PfsHelp;

using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader.PfsLoader
{
    /// <summary>
    /// Shared read/write flow for point and polygon layers, in this order: symbol options, default
    /// settings, category settings, then labeling. Subclasses supply the feature style and
    /// default-settings parts through the hooks below.
    /// </summary>
    public abstract class SymbologyPfsBasicFeatureClassLoaderBase : SymbologyPfsLoaderBase
    {
        public SymbologyPfsBasicFeatureClassLoaderBase(IProjectData projectData)
            : base(projectData)
        {
        }

        #region Methods that can be overrided

        /// <summary>
        /// Must return a new style with usable defaults. Those values stay in place for any field
        /// whose section or key is absent from the file.
        /// </summary>
        abstract protected ISymbologyFeatureStyle NewFeatureStyle();

        /// <summary>
        /// Receives the enclosing section handle (a category or default setting), not the style
        /// section itself.
        /// </summary>
        virtual protected void ReadFeatureStyle(IntPtr pfsHandle, ISymbologyFeatureStyle symbol)
        {
        }

        virtual protected void WriteFeatureStyle(IntPtr pfsHandle, ISymbologyFeatureStyle featureStyle) 
        {
        }

        /// <summary>
        /// Called only when no data object exists yet; the overrides assign a new layer-specific
        /// object.
        /// </summary>
        virtual protected void InitProjectData()
        {
        }

        virtual protected void ReadFeatureClassDefaultSettings(IntPtr pfsHandle, IProjectSymbologyData defaultSetting)
        {
        }
        virtual protected void WriteFeatureClassDefaultSettings(IntPtr pfsHandle, IProjectSymbologyData defaultSetting)
        {
        }
        #endregion

        #region ReadData
        public override void ReadData(IntPtr pfsHandle)
        {
            // Must run before base.ReadData and the section reads so there is an object to fill.
            if (this.ProjectData == null)
            {
                InitProjectData();
            }

            base.ReadData(pfsHandle);

            IntPtr pfsSymbol = PfsHelpFunctionCommon.PfsGetSection(pfsHandle, "symbol_options", 1);
            if (pfsSymbol != IntPtr.Zero)
            {
                ISymbologyBasicOptionScope projSymBasicOptions = this.ProjectData as ISymbologyBasicOptionScope;
                if (projSymBasicOptions != null)
                {
                    projSymBasicOptions.ShowSymbol = PfsHelpFunctionCommon.PfsReadParam<bool>(pfsSymbol, "show_symbol", 1, 1, true);
                    projSymBasicOptions.SymbolExpression = PfsHelpFunctionCommon.PfsReadParam<string>(pfsSymbol, "expression", 1, 1, string.Empty);
                    // Stored as an int and cast back; C# does not range-check an int cast to an
                    // enum.
                    projSymBasicOptions.SymbologyType = (SymbologyOption)PfsHelpFunctionCommon.PfsReadParam<int>(pfsSymbol, "symbology_type", 1, 1, 0);
                    projSymBasicOptions.SymbolScope = (SymbolScope)PfsHelpFunctionCommon.PfsReadParam<int>(pfsSymbol, "symbol_scope", 1, 1, 0);
                }
            }

            // Sits in the same position as WriteFeatureClassDefaultSettings, so read and write
            // handle the sections in the same order.
            ReadFeatureClassDefaultSettings(pfsHandle, this.ProjectData as IProjectSymbologyData);

            IntPtr pfsCategorySetting = PfsHelpFunctionCommon.PfsGetSection(pfsHandle, "category_settings", 1);
            if (pfsCategorySetting != IntPtr.Zero)
            {
                ISymbologyCategorySettings projCategories = this.ProjectData as ISymbologyCategorySettings;
                if (projCategories != null)
                {
                    projCategories.SymbolField = PfsHelpFunctionCommon.PfsReadParam<string>(pfsCategorySetting, "symbol_field", 1, 1, string.Empty);
                    projCategories.UseCustomColor = PfsHelpFunctionCommon.PfsReadParam<bool>(pfsCategorySetting, "use_custom_color", 1, 1, false);

                    // A missing key gives 0, so no classes are read. Sections are numbered from 1;
                    // for example, classify_no = 3 reads category_setting_1 to category_setting_3.
                    int classCount = PfsHelpFunctionCommon.PfsReadParam<int>(pfsCategorySetting, "classify_no", 1, 1, 0);
                    for (int i = 0; i < classCount; i++)
                    {
                        string sectionName = string.Format("category_setting_{0}", i + 1);
                        IntPtr classSetting = PfsHelpFunctionCommon.PfsGetSection(pfsCategorySetting, sectionName, 1);
                        SymbologyCategorySetting symCategorySetting = new SymbologyCategorySetting();
                        symCategorySetting.SymbolType = (SymbologyOption)PfsHelpFunctionCommon.PfsReadParam<int>(classSetting, "symbology_type", 1, 1, 0);
                        symCategorySetting.Value = PfsHelpFunctionCommon.PfsReadParam<string>(classSetting, "break_value", 1, 1, string.Empty);
                        symCategorySetting.Description = PfsHelpFunctionCommon.PfsReadParam<string>(classSetting, "description", 1, 1, string.Empty);
                        symCategorySetting.IsOthersStyle = PfsHelpFunctionCommon.PfsReadParam<bool>(classSetting, "is_others_style", 1, 1, false);
                        ISymbologyFeatureStyle featureStyle = NewFeatureStyle();
                        ReadFeatureStyle(classSetting, featureStyle);
                        symCategorySetting.SymbolFeature = featureStyle;
                        // Classes are appended, so reading into data that already holds classes
                        // adds to them.
                        projCategories.SpecifiedSymbols.Add(symCategorySetting);
                    }
                }
            }

            ISymbologyLabel projLabel = this.ProjectData as ISymbologyLabel;
            if (projLabel != null)
            {
                IntPtr pfsLabel = PfsHelpFunctionCommon.PfsGetSection(pfsHandle, "labeling", 1);
                if (pfsLabel != IntPtr.Zero)
                {
                    projLabel.LabelVisible = PfsHelpFunctionCommon.PfsReadParam<bool>(pfsLabel, "showlabel", 1, 1, false);
                    projLabel.LabelField = PfsHelpFunctionCommon.PfsReadParam<string>(pfsLabel, "labelfield", 1, 1, "");
                    // Missing keys give a hidden label with size 4 and black text.
                    projLabel.FontSize = PfsHelpFunctionCommon.PfsReadParam<int>(pfsLabel, "fontsize", 1, 1, 4);
                    projLabel.FontColor = PfsHelpFunctionCommon.PfsReadParam<Color>(pfsLabel, "fontcolor", 1, 1, Color.Black);
                }
            }
        }

        #endregion

        #region WriteData
        public override void WriteData(IntPtr pfsHandle)
        {
            base.WriteData(pfsHandle);
            if (this.ProjectData is ISymbologyBasicOptionScope)
            {
                ISymbologyBasicOptionScope projBasicSymbol = this.ProjectData as ISymbologyBasicOptionScope;
                // Each PfsAddSection in this method is matched by one PfsEndSection, so the next
                // section starts at the same level.
                PfsHelpFunctionCommon.PfsAddSection(pfsHandle, "symbol_options");
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "show_symbol", projBasicSymbol.ShowSymbol);
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "expression", projBasicSymbol.SymbolExpression ?? string.Empty);
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "symbology_type", projBasicSymbol.SymbologyType);
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "symbol_scope", projBasicSymbol.SymbolScope);
                PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
            }

            WriteFeatureClassDefaultSettings(pfsHandle, this.ProjectData as IProjectSymbologyData);
                       
            ISymbologyCategorySettings projCategories = this.ProjectData as ISymbologyCategorySettings;
            if (projCategories != null)
            {
                PfsHelpFunctionCommon.PfsAddSection(pfsHandle, "category_settings");
                string symbolField = string.IsNullOrEmpty(projCategories.SymbolField) ? string.Empty : projCategories.SymbolField;
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "symbol_field", symbolField);
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "use_custom_color", projCategories.UseCustomColor);            

                if (projCategories.SpecifiedSymbols != null)
                {
                    // Must equal the number of category_setting_n sections written below, because
                    // the reader loops on this count.
                    PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "classify_no", projCategories.SpecifiedSymbols.Count);

                    for (int i = 0; i < projCategories.SpecifiedSymbols.Count; i++)
                    {
                        string sectionName = string.Format("category_setting_{0}", i + 1);
                        ISymbologyCategorySetting classSetting = projCategories.SpecifiedSymbols[i];
                        PfsHelpFunctionCommon.PfsAddSection(pfsHandle, sectionName);
                        // Writes a nested feature_style section inside category_setting_n. The
                        // reader finds it by name, so placing it before the keywords is harmless.
                        WriteFeatureStyle(pfsHandle, classSetting.SymbolFeature);
                        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "symbology_type", classSetting.SymbolType);
                        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "break_value", classSetting.Value);
                        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "description", classSetting.Description);
                        PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "is_others_style", classSetting.IsOthersStyle);
                        PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
                    }
                }
                // Closes category_settings even when SpecifiedSymbols is null; classify_no is then
                // absent and reads back as 0.
                PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
            }

            if (this.ProjectData is ISymbologyLabel)
            {
                ISymbologyLabel projLabel = this.ProjectData as ISymbologyLabel;
                PfsHelpFunctionCommon.PfsAddSection(pfsHandle, "labeling");
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "showlabel", projLabel.LabelVisible);
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "labelfield", projLabel.LabelField ?? string.Empty);
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "fontsize", projLabel.FontSize);
                PfsHelpFunctionCommon.PfsWriteKeyword(pfsHandle, "fontcolor", projLabel.FontColor);
                PfsHelpFunctionCommon.PfsEndSection(pfsHandle);
            }
        }
        #endregion
    }
}
