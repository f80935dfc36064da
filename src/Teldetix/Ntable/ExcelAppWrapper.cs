/*
 * Adapts Excel's Application to IAppWrapper: handle, screen updating and animations pass straight
 * through, the version string becomes a Version, and Excel's two-argument WindowActivate is
 * re-raised with the window alone.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace Teldetix.Ntable
{
    /// <summary>
    /// The host as the shared code sees it, over Excel's Application.
    /// </summary>
    internal class ExcelAppWrapper : IAppWrapper
    {
        private readonly Application _application;

        public ExcelAppWrapper(Application application)
        {
            _application = application;
            // Hooked once, for the wrapper's life; the workbook argument is dropped, so
            // AddIn.WindowActivate handlers get only the window.
            _application.WindowActivate += (workbook, window) => WindowActivate?.Invoke(window);
        }

        public IntPtr Hwnd => new IntPtr(_application.Hwnd);

        public bool ScreenUpdating
        {
            get => _application.ScreenUpdating;
            set => _application.ScreenUpdating = value;
        }

        public bool EnableMacroAnimations
        {
            get => _application.EnableAnimations;
            set => _application.EnableAnimations = value;
        }

        /// <summary>
        /// Excel 2013 is version 15 and Excel 2016 and later are 16.
        /// </summary>
        public bool IsOffice1316 => Version.Major == 15 || Version.Major == 16;

        public event Action<object> WindowActivate;

        public object ActiveWindow => _application.ActiveWindow;

        /// <summary>
        /// Parsed on each read: "16.0" gives Major 16, so IsOffice1316 is true; a string with no
        /// dot throws ArgumentException.
        /// </summary>
        public Version Version => new Version(_application.Version);
    }
}
