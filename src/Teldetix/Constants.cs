/*
 * Holds constants shared by all the projects, grouped in nested static classes: test values, Excel
 * sheet limits, the default culture and program names. WebUrls and Icon are the only settable
 * values. A derived class assigns them through protected setters, as the N'table Constants.Init
 * does. Their getters block the calling thread, polling every 10 ms, until a value exists, so
 * early reads wait instead of getting null.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace Teldetix
{
	/// <summary>
	/// Constants that are needed in all the projects. 
	/// </summary>
	public class Constants
	{
		/// <summary>
		/// Constants for unit tests
		/// </summary>
		public static class Tests
		{
			/// <summary>
			/// Tolerance for floating-point comparisons in unit tests.
			/// </summary>
			public const double Epsilon = 1e-3;

			public const string Lorem = "Lorem ipsum dolor sit amet, eum tota sale everti an. Nec agam purto movet ut. Cu vis quodsi audire. Ne quas partem dignissim nec, no causae facilisi quo, ut esteros regione. Ius justo mucius ullamcorper an, malis nostrudcommune quo cu. Sit autem indoctum iudicabit ne, quodsi habemus eteum, et per oratio iudicabit. Mea an scripta ceteros nominati.An aperiam albucius duo. In harum verear constituto vix. Eumerror omnium evertitur ad, pri urbanitas assentior repudiandae ad,et mutat postea quodsi est. Ea pri volumus deleniti interpretaris,nam accumsan lobortis an. Te error nullam cetero ius, est nullamnostrud principes an. Has audiam apeirian torquatos no, meltollit aliquip suavitate in. In has noster latine gloriatur.Sit facer urbanitas referrentur no, mel oblique accumsan ne.Eos verear iisque legimus no, falli liber accommodare ne eam,veniam fastidii dissentiunt est ad. Veri graeco ei per. Clitaanimal at eum. Nec harum definitiones ex";

			/// <summary>
			/// Resolved once, when the class is first used, to the current user's desktop.
			/// </summary>
			public static readonly string MainFolderForTestsOutput = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
		}

	    private static WebUrlsClass _webUrls = null;
        public static WebUrlsClass WebUrls {
            get {
                // If no derived class ever assigns a value, this loop never ends. A read made on
                // the UI thread before initialization would freeze it.
                while (Constants._webUrls == null) {
                    System.Threading.Thread.Sleep(10);
                }
                return Constants._webUrls;
            }
            protected set {
                Constants._webUrls = value;
            }
        }

        private static Icon _icon = null;
        public static Icon Icon {
            get {
                // This loop waits for the icon in the same way as WebUrls.
                while (_icon == null) {
                    System.Threading.Thread.Sleep(10);
                }

                return _icon;
            }
            protected set { _icon = value; }
        }

        public class WebUrlsClass
	    {
	        public const string HomeURL = "http://teldetix.example/";
            public const string DeveloperEmail = "developer@teldetix.example";
            public const string InfoEmail = "info@teldetix.example";
            public const string SupportEmail = "support@teldetix.example";

            /// <summary>
            /// These instance properties are filled by the derived initializer, while the constant
            /// addresses above are shared through the type itself.
            /// </summary>
            public string WebApiServiceUrlPointer { get; set; }
            public string HelpURL { get; set; }
            public string ContactURL { get; set; }
            public string VersionHistoryUrl { get; set; }
            public string DownloadUrl { get; set; }
            public string SignUpUrl { get; set; }
            public string PurchaseUrl { get; set; }
            public string SourceFormatsUrl { get; set; }
            public string ExportHelpUrl { get; set; }
	    }


        /// <summary>
        /// Style of the app
        /// </summary>
        public enum StyleEnum
        {
            StandardStyle,
            LibreezStyle
        }

        /// <summary>
        /// Until it is set, this is StandardStyle, the enum's zero value.
        /// </summary>
        public static StyleEnum Style { get; set; }

        /// <summary>
        /// All constants for working with Excel
        /// </summary>
        public class Excel
        {
            /// <summary>
            /// Excel worksheet limits: 32767 (2^15 − 1) characters per cell, 16384 columns (A to
            /// XFD), and 1048576 (2^20) rows.
            /// </summary>
            public const int MaxCharsInCell = 32767;
            public const int LastAllowableColumnInExcel = 16384;
            public const int LastAllowableRowInExcel = 1048576;
        }

		/// <summary>
		/// Constants that are used "globally" by several assemblies
		/// </summary>
		public static class Global
		{
			public const string CompanyName = "N'counter";
			/// <summary>
			/// A fixed culture keeps parsing and formatting the same whatever the user's locale.
			/// </summary>
			public static readonly CultureInfo DefaultCultureInfo = CultureInfo.GetCultureInfo("en-us");
		}

		/// <summary>
		/// Names of the programs
		/// </summary>
		public static class ProgramNames
		{
			public const string Ndraft = "N'draft";
			public const string Libreez = "Libreez";
			public const string Ntable = "N'table";
		}

		public static class OfficeProgramNames
		{
			/// <summary>
			/// This value stands for "no Office host", next to the Word and Excel names.
			/// </summary>
			public const string None = "None";
			public const string Word = "Word";
			public const string Excel = "Excel";
		}
	}
}
