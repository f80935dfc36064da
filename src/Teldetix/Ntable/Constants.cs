using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Text.RegularExpressions;

namespace Teldetix.Ntable
{
    /// <summary>
    /// N'table's constants, which are used only in N'table's code
    /// </summary>
    public class Constants : Teldetix.Constants
    {
        /// <summary>
        /// Must run before any read of WebUrls or Icon, since both getters wait for these
        /// assignments. Each getter waits only for its own field.
        /// </summary>
        public static void Init(Icon icon)
        {
            WebUrls = new WebUrlsClass
            {
                WebApiServiceUrlPointer = @"http://teldetix.example/link/ntable/server-info-v3.php",
                HelpURL = @"http://teldetix.example/link/ntable/help.php",
                ContactURL = @"http://teldetix.example/link/ntable/contact.php",
                VersionHistoryUrl = @"http://teldetix.example/link/ntable/version-history.php",
                DownloadUrl = @"http://teldetix.example/link/download.php",
                SignUpUrl = @"http://teldetix.example/link/sign-up.php",
                PurchaseUrl = @"http://teldetix.example/link/ntable/purchase.php",
                SourceFormatsUrl = @"http://teldetix.example/link/ntable/source-formats.php",
                ExportHelpUrl = @"http://helpdesk.teldetix.example/index.php?title=Deutsch:N%27table:Export"
            };

            Icon = icon;
        }

        /// <summary>
        /// Main symbols for all the code
        /// </summary>
        public static class Symbols
        {
			public const string NamedRangeSubstituteForSpace = "·";  // (most common app encoding - CP1252, ANSI) can not represent character
			/// <summary>
			/// Matches runs of characters that cannot stay in a range name: anything except word
			/// characters, digits, dot, underscore, │ (U+2502) and № (U+2116). For example, "a b-c"
			/// matches " " and "-".
			/// </summary>
			public static readonly Regex NamedRangeRegex = new Regex(@"[^\u2502\u2116\w\d\._]+", RegexOptions.Multiline | RegexOptions.Compiled);

			public const char NumeroChar = '№';
			public const char PipeChar = '│';

			public const string RawDataTocStartSymbol = "_";
			public const string HideRowSymbol = "-";
            public const string HideRowsWithSmallValuesSymbol = "<";

            public const string UpArrow = "↑";
            public const string DownArrow = "↓";
            public const string RightArrow = "→";

			public const string ExportPageNumberString = "[page number]";

			public const string ImportSavValueIsNotDefined = "[...]";
			public const string ImportSavAnnotationMark = "* - ";
		}

        /// <summary>
        /// Config for working with tables (the sheet which contains formulas)
        /// </summary>
        public static class Table
        {
			public const double Epsilon = 1e-8;

            /// <summary>
            /// Column names for tables
            /// "Types" are case - insensitive
            /// </summary>
            public static class Types
            {
                public const string Query = "QUERY";
                public const string Base = "BASE";
                public const string Sum = "SUM";
                public const string Average = "AVERAGE";
                public const string Median = "MEDIAN";
                public const string StDev = "STDEV";
                public const string Formula = "FORMULA";
                public const string Question = "QUESTION";
                public const string SubQuestion = "SUB-QUESTION";
                public const string DoNotTouch = "DON'T TOUCH";
                public const string Type = "TYPE";
				/// <summary>
				/// Entries are upper-case. String.Empty makes a blank type cell count as relevant
				/// for tabulation.
				/// </summary>
				public static readonly ReadOnlyCollection<string> RelevantForTabulationTypes =
					new ReadOnlyCollection<string>(new[] { Query, Base, Sum, Average, Median, StDev, String.Empty });
                /// <summary>
                /// RelevantForTabulationTypes plus TYPE, FORMULA, QUESTION, SUB-QUESTION and DON'T
                /// TOUCH.
                /// </summary>
                public static readonly ReadOnlyCollection<string> AllTypes =
					new ReadOnlyCollection<string>(new[] { Type, Query, Base, Sum, Average, Median, StDev, Formula, Question, SubQuestion, DoNotTouch, String.Empty });
            }


			/// <summary>
			/// Significances
			/// </summary>
			public static class Significances
			{
				/// <summary>
				/// Two-sided critical z values of the normal distribution for 99%, 95% and 90%
				/// confidence.
				/// </summary>
				public const double Threshold_99 = 2.576;
				public const double Threshold_95 = 1.960;
				public const double Threshold_90 = 1.645;

				/// <summary>
				/// Pattern that is used to extract reference into round brackets from column names.
				/// Returns: 
				///	1) column + column letter
				/// 2) row number which is relative to the current row
				/// </summary>
				public static readonly Regex RegexR1C1 = new Regex(@"\w[\[\(\{]-?[\d]+[\]\)\}]\w[\[\(\{](-?[\d]+)[\]\)\}]",
																	RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
			}

            /// <summary>
            /// One-based indexes for columns, such as used in Excel interop.
            /// </summary>
            public static class Columns
            {
                public const int Type = 1;
                public const int Reference = 2;
                public const int Expression1 = 3;
                public const int Expression2 = 4;
                public const int Hide = 5;
                public const int Flags = 6;
                public const int MainCB1 = 7;
                public const int MainCB2 = 8;
                public const int ColumnSeparator = 9;
                public const int Code = 10;
                public const int TableText = 11;

                
                /// <summary>
                /// The expression part spans columns 1 to 4, from Type through Expression2.
                /// </summary>
                public const int FirstForExpressionPart = Type;
                public const int LastForExpressionPart = Expression2;
                /// <summary>
                /// The last special column.
                /// </summary>
                public const int LastSpecial = TableText;

                /// <summary>
                /// TableText is left out.
                /// </summary>
                public const int LastEssentialForTabulation = Code;

                /// <summary>
                /// Columns that has to be removed when export
                /// </summary>
                public const int RemoveWhenExport = 9;
            }

            public static class MainXml
            {
                public const string Main = "Column";

                public static class Flags
                {
                    public const string SignificancesChanged = "SignificancesChanged";
                    public const string ContentChanged = "ContentChanged";
                }
            }

            /// <summary>
            /// One-based number for significant cells, such as used in Excel interop.
            /// </summary>
            public static class Rows
            {
                public const int MaxAllowable = 100000;  // This is master condition. If this condition is met the number of significant rows will be negative at the end of the table processing.
                public const int MainXml = 1;
                public const int Query = 2;
                public const int FormulaToCompareAgainst = 3;
                
                /// <summary>
                /// Cross break name
                /// </summary>
                public const int FirstForCrossBreakName = 4;
                /// <summary>
                /// Cross break name
                /// </summary>
                public const int LastForCrossBreakName = 6;

                public const int LetterForSignComparing = 7;
                public const int AbsPercentSign = 8;
                /// <summary>
                /// Rows 1 to 8 make up the title block, ending at AbsPercentSign.
                /// </summary>
                public const int LastTitle = AbsPercentSign;

                /// <summary>
                /// Last row to be removed when export
                /// </summary>
                public const int RemoveWhenExport = 3;
                /// <summary>
                /// This rows can be added to create nice export (redundant columns + filled with links)
                /// </summary>
                public const int AddInfoWhenExport = 10;
				/// <summary>
				/// First and second columns (A & B) are service columns - VSTO inserts fields into the first column and when saving
				/// VSTO renames the second column to
				/// "p1_<_End_of_Table_{0}>", where {0} is guid
				/// </summary>
				public const int RowForCBWidth = 1;
			}
		}

		/// <summary>
		/// Config for working with projects (the options window)
		/// </summary>
		public static class Project
		{
			public const string SheetName_Table = "Table";      // VSTO sheet name is "Tables".
			public const string SheetName_RawData = "Rawdata";  // VSTO sheet name is "Raw data and TOCs".
			public const string SheetName_Settings = "Settings";
            public const string SheetName_Source = "Source";    // For compatibility with pre-v3 structure

			public const string TabulatorProjectTag = "Tabulator Project";
		}

		/// <summary>
		/// Config for working with projecst' settings
		/// </summary>
		public static class ProjectSettings
		{
			public const string WorkbookTagIndicator = "#WorkbookTag#";
			public const string WorkbookTagIndicatorLocation = "A1";
			public const string WorkbookTagValueLocation = "B1";
			public const string TableFormatIdLocation = "B3";
			/// <summary>
			/// The settings-sheet cell addresses below are in A1 notation.
			/// </summary>
			public const string RawDataFormulaLocation = "A6";
			/// <summary>
			/// The format id stored at TableFormatIdLocation (B3).
			/// </summary>
			public const int CurrentTableFormatId = 1;
			public const string RootNode = "Root";
		}

		/// <summary>
		/// Config for working with raw data sheet
		/// </summary>
		public static class RawData
		{
			public const int UseThisRespondentColumn = 1;
			/// <summary>
			/// Same limit as Table.Rows.MaxAllowable.
			/// </summary>
			public const int MaxAllowableRow = Table.Rows.MaxAllowable;

			public const string ColumnXValue = "Yes";
			public const string ColumnXName = "Valid?";
            /// <summary>
            /// 1048576 is the last worksheet row, Excel.LastAllowableRowInExcel.
            /// </summary>
            public const string ColumnXFormula = "=COUNT(Rawdata!R1:R1048576)";
		}

		public static class Registry
		{
			/// <summary>
			/// The installer opens this same path under HKCU from its own string literal. Keep both
			/// equal.
			/// </summary>
			public const string AddInKey = @"Software\Microsoft\Office\Excel\Addins\Teldetix.Ntable";
			// ReSharper disable InconsistentNaming
			public const string ActivateOnLoad = "ActivateOnLoad";
			public const string LoadAsPro = "LoadAsPro";
			public const string LoadBehavior = "LoadBehavior";
			// ReSharper restore InconsistentNaming
		}

		public static class Trial
		{
			public const int RowsInTable = 1000;
			/// <summary>
			/// The figure 100 also appears in RawdataRestrictionsToolTip ("n = 100"). Change both
			/// together.
			/// </summary>
			public const int RowsInRawData = 100;
			public const string RawDataColumnXRestrictedValue = "Pro version";
			public const string RawdataRestrictionsToolTip = "You are working with the Free version, which has a limitation of n = 100 cases/respondents. Any cases above this limit will be IGNORED for purposes of tabulation and preview!";
			public const string ByProMenuLocation = "the N’table ribbon\u00A0➔ Program\u00A0➔ Buy Pro version";
		}
	}
}
