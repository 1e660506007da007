namespace Dashboard.Dto.Localization {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class DashboardResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DashboardResource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dashboard.Dto.Localization.DashboardResource", typeof(DashboardResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        
        
        public static string Active {
            get {
                return ResourceManager.GetString("Active", resourceCulture);
            }
        }
        
        
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        
        public static string AddAnalysis {
            get {
                return ResourceManager.GetString("AddAnalysis", resourceCulture);
            }
        }
        
        
        public static string AddComponentToDashboard {
            get {
                return ResourceManager.GetString("AddComponentToDashboard", resourceCulture);
            }
        }
        
        
        public static string AddETL {
            get {
                return ResourceManager.GetString("AddETL", resourceCulture);
            }
        }
        
        
        public static string AddExistingAnalysis {
            get {
                return ResourceManager.GetString("AddExistingAnalysis", resourceCulture);
            }
        }
        
        
        public static string AddNewAnalysis {
            get {
                return ResourceManager.GetString("AddNewAnalysis", resourceCulture);
            }
        }
        
        
        public static string AddToDashboard {
            get {
                return ResourceManager.GetString("AddToDashboard", resourceCulture);
            }
        }
        
        
        public static string AddToExistingDashboard {
            get {
                return ResourceManager.GetString("AddToExistingDashboard", resourceCulture);
            }
        }
        
        
        public static string AddToNewDashboard {
            get {
                return ResourceManager.GetString("AddToNewDashboard", resourceCulture);
            }
        }
        
        
        public static string AdvancedFilters {
            get {
                return ResourceManager.GetString("AdvancedFilters", resourceCulture);
            }
        }
        
        
        public static string Age {
            get {
                return ResourceManager.GetString("Age", resourceCulture);
            }
        }
        
        
        public static string alarm_id {
            get {
                return ResourceManager.GetString("alarm_id", resourceCulture);
            }
        }
        
        
        public static string AlarmList {
            get {
                return ResourceManager.GetString("AlarmList", resourceCulture);
            }
        }
        
        
        public static string alarmperiod {
            get {
                return ResourceManager.GetString("alarmperiod", resourceCulture);
            }
        }
        
        
        public static string Alarms {
            get {
                return ResourceManager.GetString("Alarms", resourceCulture);
            }
        }
        
        
        public static string AllColumnTypesRequired {
            get {
                return ResourceManager.GetString("AllColumnTypesRequired", resourceCulture);
            }
        }
        
        
        public static string Analysis {
            get {
                return ResourceManager.GetString("Analysis", resourceCulture);
            }
        }
        
        
        public static string AnalysisChart {
            get {
                return ResourceManager.GetString("AnalysisChart", resourceCulture);
            }
        }
        
        
        public static string AnalysisCreated {
            get {
                return ResourceManager.GetString("AnalysisCreated", resourceCulture);
            }
        }
        
        
        public static string AnalysisDuplicated {
            get {
                return ResourceManager.GetString("AnalysisDuplicated", resourceCulture);
            }
        }
        
        
        public static string AnalysisParameters {
            get {
                return ResourceManager.GetString("AnalysisParameters", resourceCulture);
            }
        }
        
        
        public static string AnalysisRequired {
            get {
                return ResourceManager.GetString("AnalysisRequired", resourceCulture);
            }
        }
        
        
        public static string AnalysisUpdated {
            get {
                return ResourceManager.GetString("AnalysisUpdated", resourceCulture);
            }
        }
        
        
        public static string ArabicStreamNameRequired {
            get {
                return ResourceManager.GetString("ArabicStreamNameRequired", resourceCulture);
            }
        }
        
        
        public static string Are_you_sure_you_want_to_create_a_new_stream_from_the_excel_file_you_uploaded_ {
            get {
                return ResourceManager.GetString("Are you sure you want to create a new stream from the excel file you uploaded?", resourceCulture);
            }
        }
        
        
        public static string assignedby_id {
            get {
                return ResourceManager.GetString("assignedby_id", resourceCulture);
            }
        }
        
        
        public static string assignedby_name {
            get {
                return ResourceManager.GetString("assignedby_name", resourceCulture);
            }
        }
        
        
        public static string assignedto_id {
            get {
                return ResourceManager.GetString("assignedto_id", resourceCulture);
            }
        }
        
        
        public static string assignedto_name {
            get {
                return ResourceManager.GetString("assignedto_name", resourceCulture);
            }
        }
        
        
        public static string assignment_date {
            get {
                return ResourceManager.GetString("assignment_date", resourceCulture);
            }
        }
        
        
        public static string Auto {
            get {
                return ResourceManager.GetString("Auto", resourceCulture);
            }
        }
        
        
        public static string Avg {
            get {
                return ResourceManager.GetString("Avg", resourceCulture);
            }
        }
        
        
        public static string BlacklistFlag {
            get {
                return ResourceManager.GetString("BlacklistFlag", resourceCulture);
            }
        }
        
        
        public static string Calculation {
            get {
                return ResourceManager.GetString("Calculation", resourceCulture);
            }
        }
        
        
        public static string can_assign {
            get {
                return ResourceManager.GetString("can_assign", resourceCulture);
            }
        }
        
        
        public static string can_change_status {
            get {
                return ResourceManager.GetString("can_change_status", resourceCulture);
            }
        }
        
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        
        public static string CASE_ID {
            get {
                return ResourceManager.GetString("CASE_ID", resourceCulture);
            }
        }
        
        
        public static string CategoriesLabel {
            get {
                return ResourceManager.GetString("CategoriesLabel", resourceCulture);
            }
        }
        
        
        public static string Chart {
            get {
                return ResourceManager.GetString("Chart", resourceCulture);
            }
        }
        
        
        public static string Chart_Type {
            get {
                return ResourceManager.GetString("Chart Type", resourceCulture);
            }
        }
        
        
        public static string ChartType {
            get {
                return ResourceManager.GetString("ChartType", resourceCulture);
            }
        }
        
        
        public static string ChartTypeRequired {
            get {
                return ResourceManager.GetString("ChartTypeRequired", resourceCulture);
            }
        }
        
        
        public static string Choose {
            get {
                return ResourceManager.GetString("Choose", resourceCulture);
            }
        }
        
        
        public static string Choose_a_calculation {
            get {
                return ResourceManager.GetString("Choose a calculation", resourceCulture);
            }
        }
        
        
        public static string Choose_a_date_grouping {
            get {
                return ResourceManager.GetString("Choose a date grouping", resourceCulture);
            }
        }
        
        
        public static string Choose_a_dimension {
            get {
                return ResourceManager.GetString("Choose a dimension", resourceCulture);
            }
        }
        
        
        public static string Choose_a_filter_type {
            get {
                return ResourceManager.GetString("Choose a filter type", resourceCulture);
            }
        }
        
        
        public static string Choose_a_type {
            get {
                return ResourceManager.GetString("Choose a type", resourceCulture);
            }
        }
        
        
        public static string ChooseAnalysis {
            get {
                return ResourceManager.GetString("ChooseAnalysis", resourceCulture);
            }
        }
        
        
        public static string ChooseDashboard {
            get {
                return ResourceManager.GetString("ChooseDashboard", resourceCulture);
            }
        }
        
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        
        public static string COLOR {
            get {
                return ResourceManager.GetString("COLOR", resourceCulture);
            }
        }
        
        
        public static string Colors {
            get {
                return ResourceManager.GetString("Colors", resourceCulture);
            }
        }
        
        
        public static string Column {
            get {
                return ResourceManager.GetString("Column", resourceCulture);
            }
        }
        
        
        public static string Column_Name {
            get {
                return ResourceManager.GetString("Column Name", resourceCulture);
            }
        }
        
        
        public static string ColumnChart {
            get {
                return ResourceManager.GetString("ColumnChart", resourceCulture);
            }
        }
        
        
        public static string Columns {
            get {
                return ResourceManager.GetString("Columns", resourceCulture);
            }
        }
        
        
        public static string ColumnSuggestionsAvailable {
            get {
                return ResourceManager.GetString("ColumnSuggestionsAvailable", resourceCulture);
            }
        }
        
        
        public static string ColumnWithLineChart {
            get {
                return ResourceManager.GetString("ColumnWithLineChart", resourceCulture);
            }
        }
        
        
        public static string Component_Specific {
            get {
                return ResourceManager.GetString("Component Specific", resourceCulture);
            }
        }
        
        
        public static string ComponentAddToDashBoard {
            get {
                return ResourceManager.GetString("ComponentAddToDashBoard", resourceCulture);
            }
        }
        
        
        public static string ComponentDetails {
            get {
                return ResourceManager.GetString("ComponentDetails", resourceCulture);
            }
        }
        
        
        public static string ComponentId {
            get {
                return ResourceManager.GetString("ComponentId", resourceCulture);
            }
        }
        
        
        public static string ComponentName {
            get {
                return ResourceManager.GetString("ComponentName", resourceCulture);
            }
        }
        
        
        public static string ComponentTypeId {
            get {
                return ResourceManager.GetString("ComponentTypeId", resourceCulture);
            }
        }
        
        
        public static string Condition {
            get {
                return ResourceManager.GetString("Condition", resourceCulture);
            }
        }
        
        
        public static string Configuration {
            get {
                return ResourceManager.GetString("Configuration", resourceCulture);
            }
        }
        
        
        public static string Consequence {
            get {
                return ResourceManager.GetString("Consequence", resourceCulture);
            }
        }
        
        
        public static string Constraint_List {
            get {
                return ResourceManager.GetString("Constraint List", resourceCulture);
            }
        }
        
        
        public static string Control {
            get {
                return ResourceManager.GetString("Control", resourceCulture);
            }
        }
        
        
        public static string control_id {
            get {
                return ResourceManager.GetString("control_id", resourceCulture);
            }
        }
        
        
        public static string control_name {
            get {
                return ResourceManager.GetString("control_name", resourceCulture);
            }
        }
        
        
        public static string Control_Templates {
            get {
                return ResourceManager.GetString("Control Templates", resourceCulture);
            }
        }
        
        
        public static string ControlDetails {
            get {
                return ResourceManager.GetString("ControlDetails", resourceCulture);
            }
        }
        
        
        public static string ControlName {
            get {
                return ResourceManager.GetString("ControlName", resourceCulture);
            }
        }
        
        
        public static string Count {
            get {
                return ResourceManager.GetString("Count", resourceCulture);
            }
        }
        
        
        public static string CountDistinct {
            get {
                return ResourceManager.GetString("CountDistinct", resourceCulture);
            }
        }
        
        
        public static string Countofrecord {
            get {
                return ResourceManager.GetString("Countofrecord", resourceCulture);
            }
        }
        
        
        public static string CountQuery {
            get {
                return ResourceManager.GetString("CountQuery", resourceCulture);
            }
        }
        
        
        public static string Create_stream_From_Excel {
            get {
                return ResourceManager.GetString("Create stream From Excel", resourceCulture);
            }
        }
        
        
        public static string CreateChartComponent {
            get {
                return ResourceManager.GetString("CreateChartComponent", resourceCulture);
            }
        }
        
        
        public static string CreateDashboardWithAnalysisComponent {
            get {
                return ResourceManager.GetString("CreateDashboardWithAnalysisComponent", resourceCulture);
            }
        }
        
        
        public static string CreateMasterDimension {
            get {
                return ResourceManager.GetString("CreateMasterDimension", resourceCulture);
            }
        }
        
        
        public static string CreatePivotTable {
            get {
                return ResourceManager.GetString("CreatePivotTable", resourceCulture);
            }
        }
        
        
        public static string CreateRule {
            get {
                return ResourceManager.GetString("CreateRule", resourceCulture);
            }
        }
        
        
        public static string CreateStream {
            get {
                return ResourceManager.GetString("CreateStream", resourceCulture);
            }
        }
        
        
        public static string creation_date {
            get {
                return ResourceManager.GetString("creation_date", resourceCulture);
            }
        }
        
        
        public static string Daily_Average {
            get {
                return ResourceManager.GetString("Daily Average", resourceCulture);
            }
        }
        
        
        public static string DailyAverage {
            get {
                return ResourceManager.GetString("DailyAverage", resourceCulture);
            }
        }
        
        
        public static string DashboardConfiguration {
            get {
                return ResourceManager.GetString("DashboardConfiguration", resourceCulture);
            }
        }
        
        
        public static string DashboardCreatedWithComponent {
            get {
                return ResourceManager.GetString("DashboardCreatedWithComponent", resourceCulture);
            }
        }
        
        
        public static string DashboardNameRequired {
            get {
                return ResourceManager.GetString("DashboardNameRequired", resourceCulture);
            }
        }
        
        
        public static string DashboardUpdated {
            get {
                return ResourceManager.GetString("DashboardUpdated", resourceCulture);
            }
        }
        
        
        public static string DataSource {
            get {
                return ResourceManager.GetString("DataSource", resourceCulture);
            }
        }
        
        
        public static string DataSourceRequired {
            get {
                return ResourceManager.GetString("DataSourceRequired", resourceCulture);
            }
        }
        
        
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        
        public static string Date_Condition {
            get {
                return ResourceManager.GetString("Date Condition", resourceCulture);
            }
        }
        
        
        public static string Date_Dimentions {
            get {
                return ResourceManager.GetString("Date Dimentions", resourceCulture);
            }
        }
        
        
        public static string Date_Grouping {
            get {
                return ResourceManager.GetString("Date Grouping", resourceCulture);
            }
        }
        
        
        public static string Date_Type {
            get {
                return ResourceManager.GetString("Date Type", resourceCulture);
            }
        }
        
        
        public static string DateDimensions {
            get {
                return ResourceManager.GetString("DateDimensions", resourceCulture);
            }
        }
        
        
        public static string DateGroupingRequired {
            get {
                return ResourceManager.GetString("DateGroupingRequired", resourceCulture);
            }
        }
        
        
        public static string Day {
            get {
                return ResourceManager.GetString("Day", resourceCulture);
            }
        }
        
        
        public static string Default_Subtract {
            get {
                return ResourceManager.GetString("Default Subtract", resourceCulture);
            }
        }
        
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        
        public static string DeleteAnalysisConfirm {
            get {
                return ResourceManager.GetString("DeleteAnalysisConfirm", resourceCulture);
            }
        }
        
        
        public static string DeleteFilter {
            get {
                return ResourceManager.GetString("DeleteFilter", resourceCulture);
            }
        }
        
        
        public static string DeleteSavedFilterConfirm {
            get {
                return ResourceManager.GetString("DeleteSavedFilterConfirm", resourceCulture);
            }
        }
        
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        
        public static string Description_column {
            get {
                return ResourceManager.GetString("Description column", resourceCulture);
            }
        }
        
        
        public static string Dimension {
            get {
                return ResourceManager.GetString("Dimension", resourceCulture);
            }
        }
        
        
        public static string Dimensions {
            get {
                return ResourceManager.GetString("Dimensions", resourceCulture);
            }
        }
        
        
        public static string Display_Name {
            get {
                return ResourceManager.GetString("Display Name", resourceCulture);
            }
        }
        
        
        public static string DisplayNameAr {
            get {
                return ResourceManager.GetString("DisplayNameAr", resourceCulture);
            }
        }
        
        
        public static string DisplayNameArRequired {
            get {
                return ResourceManager.GetString("DisplayNameArRequired", resourceCulture);
            }
        }
        
        
        public static string DisplayNameEn {
            get {
                return ResourceManager.GetString("DisplayNameEn", resourceCulture);
            }
        }
        
        
        public static string DisplayNameEnRequired {
            get {
                return ResourceManager.GetString("DisplayNameEnRequired", resourceCulture);
            }
        }
        
        
        public static string DisplayPivotTable {
            get {
                return ResourceManager.GetString("DisplayPivotTable", resourceCulture);
            }
        }
        
        
        public static string DistinctMSISDNs {
            get {
                return ResourceManager.GetString("DistinctMSISDNs", resourceCulture);
            }
        }
        
        
        public static string DistinctPackage {
            get {
                return ResourceManager.GetString("DistinctPackage", resourceCulture);
            }
        }
        
        
        public static string DistinctPOS {
            get {
                return ResourceManager.GetString("DistinctPOS", resourceCulture);
            }
        }
        
        
        public static string DistinctSubscribers {
            get {
                return ResourceManager.GetString("DistinctSubscribers", resourceCulture);
            }
        }
        
        
        public static string DonutChart {
            get {
                return ResourceManager.GetString("DonutChart", resourceCulture);
            }
        }
        
        
        public static string Download_As_PowerPoint {
            get {
                return ResourceManager.GetString("Download As PowerPoint", resourceCulture);
            }
        }
        
        
        public static string DownloadAsExcel {
            get {
                return ResourceManager.GetString("DownloadAsExcel", resourceCulture);
            }
        }
        
        
        public static string DownloadAsPDF {
            get {
                return ResourceManager.GetString("DownloadAsPDF", resourceCulture);
            }
        }
        
        
        public static string DownloadAsPowerPoint {
            get {
                return ResourceManager.GetString("DownloadAsPowerPoint", resourceCulture);
            }
        }
        
        
        public static string Drag_Drop_Chart_Types {
            get {
                return ResourceManager.GetString("Drag&Drop Chart Types", resourceCulture);
            }
        }
        
        
        public static string Drilldown {
            get {
                return ResourceManager.GetString("Drilldown", resourceCulture);
            }
        }
        
        
        public static string DrilldownColumns {
            get {
                return ResourceManager.GetString("DrilldownColumns", resourceCulture);
            }
        }
        
        
        public static string Drops {
            get {
                return ResourceManager.GetString("Drops", resourceCulture);
            }
        }
        
        
        public static string DuplicateAnalysis {
            get {
                return ResourceManager.GetString("DuplicateAnalysis", resourceCulture);
            }
        }
        
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        
        public static string EndDate {
            get {
                return ResourceManager.GetString("EndDate", resourceCulture);
            }
        }
        
        
        public static string EnglishStreamRequired {
            get {
                return ResourceManager.GetString("EnglishStreamRequired", resourceCulture);
            }
        }
        
        
        public static string EnterMissingFields {
            get {
                return ResourceManager.GetString("EnterMissingFields", resourceCulture);
            }
        }
        
        
        public static string EnterPivotName {
            get {
                return ResourceManager.GetString("EnterPivotName", resourceCulture);
            }
        }
        
        
        public static string Equal {
            get {
                return ResourceManager.GetString("Equal", resourceCulture);
            }
        }
        
        
        public static string ErrorCreatingDashboardWithComponent {
            get {
                return ResourceManager.GetString("ErrorCreatingDashboardWithComponent", resourceCulture);
            }
        }
        
        
        public static string ErrorLoadingFilters {
            get {
                return ResourceManager.GetString("ErrorLoadingFilters", resourceCulture);
            }
        }
        
        
        public static string ETLDetails {
            get {
                return ResourceManager.GetString("ETLDetails", resourceCulture);
            }
        }
        
        
        public static string ETLList {
            get {
                return ResourceManager.GetString("ETLList", resourceCulture);
            }
        }
        
        
        public static string FieldName {
            get {
                return ResourceManager.GetString("FieldName", resourceCulture);
            }
        }
        
        
        public static string FieldValue {
            get {
                return ResourceManager.GetString("FieldValue", resourceCulture);
            }
        }
        
        
        public static string Figure {
            get {
                return ResourceManager.GetString("Figure", resourceCulture);
            }
        }
        
        
        public static string Filter_Type {
            get {
                return ResourceManager.GetString("Filter Type", resourceCulture);
            }
        }
        
        
        public static string FilterCreatedSuccessfully {
            get {
                return ResourceManager.GetString("FilterCreatedSuccessfully", resourceCulture);
            }
        }
        
        
        public static string FilterDeleteConfirm {
            get {
                return ResourceManager.GetString("FilterDeleteConfirm", resourceCulture);
            }
        }
        
        
        public static string FilterDeleted {
            get {
                return ResourceManager.GetString("FilterDeleted", resourceCulture);
            }
        }
        
        
        public static string FilterExist {
            get {
                return ResourceManager.GetString("FilterExist", resourceCulture);
            }
        }
        
        
        public static string FilterExistAuto {
            get {
                return ResourceManager.GetString("FilterExistAuto", resourceCulture);
            }
        }
        
        
        public static string FilterName {
            get {
                return ResourceManager.GetString("FilterName", resourceCulture);
            }
        }
        
        
        public static string Filters {
            get {
                return ResourceManager.GetString("Filters", resourceCulture);
            }
        }
        
        
        public static string FilterSaved {
            get {
                return ResourceManager.GetString("FilterSaved", resourceCulture);
            }
        }
        
        
        public static string FilterType {
            get {
                return ResourceManager.GetString("FilterType", resourceCulture);
            }
        }
        
        
        public static string FilterUpdatedSuccessfully {
            get {
                return ResourceManager.GetString("FilterUpdatedSuccessfully", resourceCulture);
            }
        }
        
        
        public static string FilterVisibility {
            get {
                return ResourceManager.GetString("FilterVisibility", resourceCulture);
            }
        }
        
        
        public static string First_X_Axis {
            get {
                return ResourceManager.GetString("First X Axis", resourceCulture);
            }
        }
        
        
        public static string FirstWave {
            get {
                return ResourceManager.GetString("FirstWave", resourceCulture);
            }
        }
        
        
        public static string Four {
            get {
                return ResourceManager.GetString("Four", resourceCulture);
            }
        }
        
        
        public static string FRD {
            get {
                return ResourceManager.GetString("FRD", resourceCulture);
            }
        }
        
        
        public static string GreaterThan {
            get {
                return ResourceManager.GetString("GreaterThan", resourceCulture);
            }
        }
        
        
        public static string GreaterThanEqual {
            get {
                return ResourceManager.GetString("GreaterThanEqual", resourceCulture);
            }
        }
        
        
        public static string HASNEWALARMS {
            get {
                return ResourceManager.GetString("HASNEWALARMS", resourceCulture);
            }
        }
        
        
        public static string HeatMapChart {
            get {
                return ResourceManager.GetString("HeatMapChart", resourceCulture);
            }
        }
        
        
        public static string Id {
            get {
                return ResourceManager.GetString("Id", resourceCulture);
            }
        }
        
        
        public static string Identifier {
            get {
                return ResourceManager.GetString("Identifier", resourceCulture);
            }
        }
        
        
        public static string In_progress {
            get {
                return ResourceManager.GetString("In progress", resourceCulture);
            }
        }
        
        
        public static string Include_Column {
            get {
                return ResourceManager.GetString("Include Column", resourceCulture);
            }
        }
        
        
        public static string InsertPivotName {
            get {
                return ResourceManager.GetString("InsertPivotName", resourceCulture);
            }
        }
        
        
        public static string Interval {
            get {
                return ResourceManager.GetString("Interval", resourceCulture);
            }
        }
        
        
        public static string IntervalCount {
            get {
                return ResourceManager.GetString("IntervalCount", resourceCulture);
            }
        }
        
        
        public static string InvalidQuery {
            get {
                return ResourceManager.GetString("InvalidQuery", resourceCulture);
            }
        }
        
        
        public static string Is_Active {
            get {
                return ResourceManager.GetString("Is Active", resourceCulture);
            }
        }
        
        
        public static string Is_Measure {
            get {
                return ResourceManager.GetString("Is Measure", resourceCulture);
            }
        }
        
        
        public static string Key_Field_Name {
            get {
                return ResourceManager.GetString("Key Field Name", resourceCulture);
            }
        }
        
        
        public static string LastWave {
            get {
                return ResourceManager.GetString("LastWave", resourceCulture);
            }
        }
        
        
        public static string Layout {
            get {
                return ResourceManager.GetString("Layout", resourceCulture);
            }
        }
        
        
        public static string LessThan {
            get {
                return ResourceManager.GetString("LessThan", resourceCulture);
            }
        }
        
        
        public static string LessThanEqual {
            get {
                return ResourceManager.GetString("LessThanEqual", resourceCulture);
            }
        }
        
        
        public static string Limit_Result {
            get {
                return ResourceManager.GetString("Limit Result", resourceCulture);
            }
        }
        
        
        public static string LineChart {
            get {
                return ResourceManager.GetString("LineChart", resourceCulture);
            }
        }
        
        
        public static string LinkedUnites {
            get {
                return ResourceManager.GetString("LinkedUnites", resourceCulture);
            }
        }
        
        
        public static string LinkedWaves {
            get {
                return ResourceManager.GetString("LinkedWaves", resourceCulture);
            }
        }
        
        
        public static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }
        
        
        public static string Lowest {
            get {
                return ResourceManager.GetString("Lowest", resourceCulture);
            }
        }
        
        
        public static string MainQuery {
            get {
                return ResourceManager.GetString("MainQuery", resourceCulture);
            }
        }
        
        
        public static string Margin_After {
            get {
                return ResourceManager.GetString("Margin After", resourceCulture);
            }
        }
        
        
        public static string Margin_Before {
            get {
                return ResourceManager.GetString("Margin Before", resourceCulture);
            }
        }
        
        
        public static string MasterDimension {
            get {
                return ResourceManager.GetString("MasterDimension", resourceCulture);
            }
        }
        
        
        public static string MasterDimension_List {
            get {
                return ResourceManager.GetString("MasterDimension List", resourceCulture);
            }
        }
        
        
        public static string Measure_Calculation {
            get {
                return ResourceManager.GetString("Measure Calculation", resourceCulture);
            }
        }
        
        
        public static string Measures {
            get {
                return ResourceManager.GetString("Measures", resourceCulture);
            }
        }
        
        
        public static string MissingFields {
            get {
                return ResourceManager.GetString("MissingFields", resourceCulture);
            }
        }
        
        
        public static string Month {
            get {
                return ResourceManager.GetString("Month", resourceCulture);
            }
        }
        
        
        public static string More {
            get {
                return ResourceManager.GetString("More", resourceCulture);
            }
        }
        
        
        public static string MostViolatedRule {
            get {
                return ResourceManager.GetString("MostViolatedRule", resourceCulture);
            }
        }
        
        
        public static string MultiSelect {
            get {
                return ResourceManager.GetString("MultiSelect", resourceCulture);
            }
        }
        
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        
        public static string Name_Ar {
            get {
                return ResourceManager.GetString("Name Ar", resourceCulture);
            }
        }
        
        
        public static string Name_En {
            get {
                return ResourceManager.GetString("Name En", resourceCulture);
            }
        }
        
        
        public static string NameAr {
            get {
                return ResourceManager.GetString("NameAr", resourceCulture);
            }
        }
        
        
        public static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }
        
        
        public static string New_Filter {
            get {
                return ResourceManager.GetString("New Filter", resourceCulture);
            }
        }
        
        
        public static string New_Stream_Configuration {
            get {
                return ResourceManager.GetString("New Stream Configuration", resourceCulture);
            }
        }
        
        
        public static string NewSavedFilter {
            get {
                return ResourceManager.GetString("NewSavedFilter", resourceCulture);
            }
        }
        
        
        public static string NewStreamAnalysis {
            get {
                return ResourceManager.GetString("NewStreamAnalysis", resourceCulture);
            }
        }
        
        
        public static string NewStreamFromExcelFile {
            get {
                return ResourceManager.GetString("NewStreamFromExcelFile", resourceCulture);
            }
        }
        
        
        public static string NoAvailableSuggestions {
            get {
                return ResourceManager.GetString("NoAvailableSuggestions", resourceCulture);
            }
        }
        
        
        public static string NoData {
            get {
                return ResourceManager.GetString("NoData", resourceCulture);
            }
        }
        
        
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        
        public static string NoPredefinedDimensionsAvailable {
            get {
                return ResourceManager.GetString("NoPredefinedDimensionsAvailable", resourceCulture);
            }
        }
        
        
        public static string NoPredefinedFilterAvailable {
            get {
                return ResourceManager.GetString("NoPredefinedFilterAvailable", resourceCulture);
            }
        }
        
        
        public static string Number {
            get {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }
        
        
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        
        public static string One {
            get {
                return ResourceManager.GetString("One", resourceCulture);
            }
        }
        
        
        public static string OPENED {
            get {
                return ResourceManager.GetString("OPENED", resourceCulture);
            }
        }
        
        
        public static string OpenSelected {
            get {
                return ResourceManager.GetString("OpenSelected", resourceCulture);
            }
        }
        
        
        public static string Operator {
            get {
                return ResourceManager.GetString("Operator", resourceCulture);
            }
        }
        
        
        public static string Order {
            get {
                return ResourceManager.GetString("Order", resourceCulture);
            }
        }
        
        
        public static string PieChart {
            get {
                return ResourceManager.GetString("PieChart", resourceCulture);
            }
        }
        
        
        public static string PleaseBuildFilterBeforeSaving {
            get {
                return ResourceManager.GetString("PleaseBuildFilterBeforeSaving", resourceCulture);
            }
        }
        
        
        public static string PleaseSelectPivot {
            get {
                return ResourceManager.GetString("PleaseSelectPivot", resourceCulture);
            }
        }
        
        
        public static string Preview_Data {
            get {
                return ResourceManager.GetString("Preview Data", resourceCulture);
            }
        }
        
        
        public static string Private {
            get {
                return ResourceManager.GetString("Private", resourceCulture);
            }
        }
        
        
        public static string Public {
            get {
                return ResourceManager.GetString("Public", resourceCulture);
            }
        }
        
        
        public static string Query {
            get {
                return ResourceManager.GetString("Query", resourceCulture);
            }
        }
        
        
        public static string QueryCondition {
            get {
                return ResourceManager.GetString("QueryCondition", resourceCulture);
            }
        }
        
        
        public static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }
        
        
        public static string reopenedclosedTabs {
            get {
                return ResourceManager.GetString("reopenedclosedTabs", resourceCulture);
            }
        }
        
        
        public static string Rewaves {
            get {
                return ResourceManager.GetString("Rewaves", resourceCulture);
            }
        }
        
        
        public static string Rule {
            get {
                return ResourceManager.GetString("Rule", resourceCulture);
            }
        }
        
        
        public static string RuleGroup {
            get {
                return ResourceManager.GetString("RuleGroup", resourceCulture);
            }
        }
        
        
        public static string RuleName {
            get {
                return ResourceManager.GetString("RuleName", resourceCulture);
            }
        }
        
        
        public static string RuleOrder {
            get {
                return ResourceManager.GetString("RuleOrder", resourceCulture);
            }
        }
        
        
        public static string Rules {
            get {
                return ResourceManager.GetString("Rules", resourceCulture);
            }
        }
        
        
        public static string RuleType {
            get {
                return ResourceManager.GetString("RuleType", resourceCulture);
            }
        }
        
        
        public static string SankeyChart {
            get {
                return ResourceManager.GetString("SankeyChart", resourceCulture);
            }
        }
        
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        
        public static string SavedFilterDeleted {
            get {
                return ResourceManager.GetString("SavedFilterDeleted", resourceCulture);
            }
        }
        
        
        public static string SavedFilterNameRequired {
            get {
                return ResourceManager.GetString("SavedFilterNameRequired", resourceCulture);
            }
        }
        
        
        public static string SaveFilter {
            get {
                return ResourceManager.GetString("SaveFilter", resourceCulture);
            }
        }
        
        
        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        
        public static string SearchTableNotFound {
            get {
                return ResourceManager.GetString("SearchTableNotFound", resourceCulture);
            }
        }
        
        
        public static string SearchToCheckTable {
            get {
                return ResourceManager.GetString("SearchToCheckTable", resourceCulture);
            }
        }
        
        
        public static string Second_X_Axis {
            get {
                return ResourceManager.GetString("Second X Axis", resourceCulture);
            }
        }
        
        
        public static string Select_Calculation {
            get {
                return ResourceManager.GetString("Select Calculation", resourceCulture);
            }
        }
        
        
        public static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }
        
        
        public static string SelectPredefinedFilter {
            get {
                return ResourceManager.GetString("SelectPredefinedFilter", resourceCulture);
            }
        }
        
        
        public static string SelectQuery {
            get {
                return ResourceManager.GetString("SelectQuery", resourceCulture);
            }
        }
        
        
        public static string SetActive {
            get {
                return ResourceManager.GetString("SetActive", resourceCulture);
            }
        }
        
        
        public static string SetInactive {
            get {
                return ResourceManager.GetString("SetInactive", resourceCulture);
            }
        }
        
        
        public static string Shared {
            get {
                return ResourceManager.GetString("Shared", resourceCulture);
            }
        }
        
        
        public static string SharedString {
            get {
                return ResourceManager.GetString("SharedString", resourceCulture);
            }
        }
        
        
        public static string ShowPivotTables {
            get {
                return ResourceManager.GetString("ShowPivotTables", resourceCulture);
            }
        }
        
        
        public static string ShowTable {
            get {
                return ResourceManager.GetString("ShowTable", resourceCulture);
            }
        }
        
        
        public static string Some_column_types_couldn_t_be_detected_please_choose_column_type {
            get {
                return ResourceManager.GetString("Some column types couldn\'t be detected please choose column type", resourceCulture);
            }
        }
        
        
        public static string Source_Id_Column {
            get {
                return ResourceManager.GetString("Source Id Column", resourceCulture);
            }
        }
        
        
        public static string Source_Value_Column {
            get {
                return ResourceManager.GetString("Source Value Column", resourceCulture);
            }
        }
        
        
        public static string SplitPackedBubbleChart {
            get {
                return ResourceManager.GetString("SplitPackedBubbleChart", resourceCulture);
            }
        }
        
        
        public static string StackedChart {
            get {
                return ResourceManager.GetString("StackedChart", resourceCulture);
            }
        }
        
        
        public static string StartDate {
            get {
                return ResourceManager.GetString("StartDate", resourceCulture);
            }
        }
        
        
        public static string status {
            get {
                return ResourceManager.GetString("status", resourceCulture);
            }
        }
        
        
        public static string status_id {
            get {
                return ResourceManager.GetString("status_id", resourceCulture);
            }
        }
        
        
        public static string StepName {
            get {
                return ResourceManager.GetString("StepName", resourceCulture);
            }
        }
        
        
        public static string Steps {
            get {
                return ResourceManager.GetString("Steps", resourceCulture);
            }
        }
        
        
        public static string StepType {
            get {
                return ResourceManager.GetString("StepType", resourceCulture);
            }
        }
        
        
        public static string stream {
            get {
                return ResourceManager.GetString("stream", resourceCulture);
            }
        }
        
        
        public static string Stream_Configuration {
            get {
                return ResourceManager.GetString("Stream Configuration", resourceCulture);
            }
        }
        
        
        public static string Stream_filter_Configuration {
            get {
                return ResourceManager.GetString("Stream filter Configuration", resourceCulture);
            }
        }
        
        
        public static string stream_id {
            get {
                return ResourceManager.GetString("stream_id", resourceCulture);
            }
        }
        
        
        public static string Stream_Name {
            get {
                return ResourceManager.GetString("Stream Name", resourceCulture);
            }
        }
        
        
        public static string Stream_Name_Ar {
            get {
                return ResourceManager.GetString("Stream Name Ar", resourceCulture);
            }
        }
        
        
        public static string Stream_Name_En {
            get {
                return ResourceManager.GetString("Stream Name En", resourceCulture);
            }
        }
        
        
        public static string StreamAnalysisDeleted {
            get {
                return ResourceManager.GetString("StreamAnalysisDeleted", resourceCulture);
            }
        }
        
        
        public static string StreamCreated {
            get {
                return ResourceManager.GetString("StreamCreated", resourceCulture);
            }
        }
        
        
        public static string StreamCreatedFromExcel {
            get {
                return ResourceManager.GetString("StreamCreatedFromExcel", resourceCulture);
            }
        }
        
        
        public static string StreamDeleteConfirm {
            get {
                return ResourceManager.GetString("StreamDeleteConfirm", resourceCulture);
            }
        }
        
        
        public static string StreamDeleted {
            get {
                return ResourceManager.GetString("StreamDeleted", resourceCulture);
            }
        }
        
        
        public static string StreamFromFile {
            get {
                return ResourceManager.GetString("StreamFromFile", resourceCulture);
            }
        }
        
        
        public static string Streams_Configuration {
            get {
                return ResourceManager.GetString("Streams Configuration", resourceCulture);
            }
        }
        
        
        public static string StreamsAnalysis {
            get {
                return ResourceManager.GetString("StreamsAnalysis", resourceCulture);
            }
        }
        
        
        public static string Submit {
            get {
                return ResourceManager.GetString("Submit", resourceCulture);
            }
        }
        
        
        public static string Subtitle {
            get {
                return ResourceManager.GetString("Subtitle", resourceCulture);
            }
        }
        
        
        public static string Suggestions {
            get {
                return ResourceManager.GetString("Suggestions", resourceCulture);
            }
        }
        
        
        public static string Sum {
            get {
                return ResourceManager.GetString("Sum", resourceCulture);
            }
        }
        
        
        public static string SwapAxis {
            get {
                return ResourceManager.GetString("SwapAxis", resourceCulture);
            }
        }
        
        
        public static string Table {
            get {
                return ResourceManager.GetString("Table", resourceCulture);
            }
        }
        
        
        public static string Table_datasource {
            get {
                return ResourceManager.GetString("Table datasource", resourceCulture);
            }
        }
        
        
        public static string Table_Name {
            get {
                return ResourceManager.GetString("Table Name", resourceCulture);
            }
        }
        
        
        public static string Table_Short_Name {
            get {
                return ResourceManager.GetString("Table Short Name", resourceCulture);
            }
        }
        
        
        public static string TableComponentDetails {
            get {
                return ResourceManager.GetString("TableComponentDetails", resourceCulture);
            }
        }
        
        
        public static string TableDataSource {
            get {
                return ResourceManager.GetString("TableDataSource", resourceCulture);
            }
        }
        
        
        public static string TableFound {
            get {
                return ResourceManager.GetString("TableFound", resourceCulture);
            }
        }
        
        
        public static string TableName {
            get {
                return ResourceManager.GetString("TableName", resourceCulture);
            }
        }
        
        
        public static string TableNameRequired {
            get {
                return ResourceManager.GetString("TableNameRequired", resourceCulture);
            }
        }
        
        
        public static string TableNameToLong {
            get {
                return ResourceManager.GetString("TableNameToLong", resourceCulture);
            }
        }
        
        
        public static string TableNotFound {
            get {
                return ResourceManager.GetString("TableNotFound", resourceCulture);
            }
        }
        
        
        public static string TableShortNameRequired {
            get {
                return ResourceManager.GetString("TableShortNameRequired", resourceCulture);
            }
        }
        
        
        public static string TableShortNameToLong {
            get {
                return ResourceManager.GetString("TableShortNameToLong", resourceCulture);
            }
        }
        
        
        public static string Target_Id_Column {
            get {
                return ResourceManager.GetString("Target Id Column", resourceCulture);
            }
        }
        
        
        public static string Target_Value_Column {
            get {
                return ResourceManager.GetString("Target Value Column", resourceCulture);
            }
        }
        
        
        public static string Template_Builder {
            get {
                return ResourceManager.GetString("Template Builder", resourceCulture);
            }
        }
        
        
        public static string Template_Control {
            get {
                return ResourceManager.GetString("Template Control", resourceCulture);
            }
        }
        
        
        public static string Text {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }
        
        
        public static string The_data_returned_is_too_large_to_display_ {
            get {
                return ResourceManager.GetString("The data returned is too large to display.", resourceCulture);
            }
        }
        
        
        public static string there_must_be_an_oracle_data_source_in_order_to_create_a_stream_from_an_excel_file {
            get {
                return ResourceManager.GetString("there must be an oracle data source in order to create a stream from an excel file", resourceCulture);
            }
        }
        
        
        public static string Threshold {
            get {
                return ResourceManager.GetString("Threshold", resourceCulture);
            }
        }
        
        
        public static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        
        public static string Today {
            get {
                return ResourceManager.GetString("Today", resourceCulture);
            }
        }
        
        
        public static string Top {
            get {
                return ResourceManager.GetString("Top", resourceCulture);
            }
        }
        
        
        public static string TotalAlarms {
            get {
                return ResourceManager.GetString("TotalAlarms", resourceCulture);
            }
        }
        
        
        public static string TotalDrops {
            get {
                return ResourceManager.GetString("TotalDrops", resourceCulture);
            }
        }
        
        
        public static string TotalTransactions {
            get {
                return ResourceManager.GetString("TotalTransactions", resourceCulture);
            }
        }
        
        
        public static string TRX {
            get {
                return ResourceManager.GetString("TRX", resourceCulture);
            }
        }
        
        
        public static string Two {
            get {
                return ResourceManager.GetString("Two", resourceCulture);
            }
        }
        
        
        public static string unit {
            get {
                return ResourceManager.GetString("unit", resourceCulture);
            }
        }
        
        
        public static string unit_id {
            get {
                return ResourceManager.GetString("unit_id", resourceCulture);
            }
        }
        
        
        public static string Unit_List {
            get {
                return ResourceManager.GetString("Unit List", resourceCulture);
            }
        }
        
        
        public static string unit_name {
            get {
                return ResourceManager.GetString("unit_name", resourceCulture);
            }
        }
        
        
        public static string Unit360 {
            get {
                return ResourceManager.GetString("Unit360", resourceCulture);
            }
        }
        
        
        public static string UnitField_List {
            get {
                return ResourceManager.GetString("UnitField List", resourceCulture);
            }
        }
        
        
        public static string UnitType {
            get {
                return ResourceManager.GetString("UnitType", resourceCulture);
            }
        }
        
        
        public static string UPDATE_DATE {
            get {
                return ResourceManager.GetString("UPDATE_DATE", resourceCulture);
            }
        }
        
        
        public static string Update_Stream_Configuration {
            get {
                return ResourceManager.GetString("Update Stream Configuration", resourceCulture);
            }
        }
        
        
        public static string Upload_Preview {
            get {
                return ResourceManager.GetString("Upload_Preview", resourceCulture);
            }
        }
        
        
        public static string UserStatus {
            get {
                return ResourceManager.GetString("UserStatus", resourceCulture);
            }
        }
        
        
        public static string ValidTableName {
            get {
                return ResourceManager.GetString("ValidTableName", resourceCulture);
            }
        }
        
        
        public static string ValidTableShortName {
            get {
                return ResourceManager.GetString("ValidTableShortName", resourceCulture);
            }
        }
        
        
        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        
        public static string Value_Field_Name {
            get {
                return ResourceManager.GetString("Value Field Name", resourceCulture);
            }
        }
        
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        
        public static string View_details {
            get {
                return ResourceManager.GetString("View details", resourceCulture);
            }
        }
        
        
        public static string ViolatedRules {
            get {
                return ResourceManager.GetString("ViolatedRules", resourceCulture);
            }
        }
        
        
        public static string Wave_ID {
            get {
                return ResourceManager.GetString("Wave_ID", resourceCulture);
            }
        }
        
        
        public static string WaveAlarm {
            get {
                return ResourceManager.GetString("WaveAlarm", resourceCulture);
            }
        }
        
        
        public static string WaveList {
            get {
                return ResourceManager.GetString("WaveList", resourceCulture);
            }
        }
        
        
        public static string WaveRulesCNT {
            get {
                return ResourceManager.GetString("WaveRulesCNT", resourceCulture);
            }
        }
        
        
        public static string Waves {
            get {
                return ResourceManager.GetString("Waves", resourceCulture);
            }
        }
        
        
        public static string WaveTransaction {
            get {
                return ResourceManager.GetString("WaveTransaction", resourceCulture);
            }
        }
        
        
        public static string WaveTransactions {
            get {
                return ResourceManager.GetString("WaveTransactions", resourceCulture);
            }
        }
        
        
        public static string Week {
            get {
                return ResourceManager.GetString("Week", resourceCulture);
            }
        }
        
        
        public static string Where {
            get {
                return ResourceManager.GetString("Where", resourceCulture);
            }
        }
        
        
        public static string Widget_Type {
            get {
                return ResourceManager.GetString("Widget Type", resourceCulture);
            }
        }
        
        
        public static string Width {
            get {
                return ResourceManager.GetString("Width", resourceCulture);
            }
        }
        
        
        public static string Y_Axis {
            get {
                return ResourceManager.GetString("Y Axis", resourceCulture);
            }
        }
        
        
        public static string Year {
            get {
                return ResourceManager.GetString("Year", resourceCulture);
            }
        }
    }
}
