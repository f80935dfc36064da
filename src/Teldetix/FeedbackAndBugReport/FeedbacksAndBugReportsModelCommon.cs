/*
 * Holds the state of a feedback or bug report form. It fills the picture from the screen or the
 * clipboard and the attachment from an open-file dialog. Each setter except DialogResult raises
 * PropertyChanged, so bound views follow the change. Both capture paths replace Screenshot, so the
 * latest one wins.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using Teldetix.Utils;
using Clipboard = System.Windows.Clipboard;

namespace Teldetix.FeedbackAndBugReport
{
    /// <summary>
    /// What the feedback and bug report forms share: the message, e-mail, screenshot and attached
    /// file, and whether the user pressed OK.
    /// </summary>
    public class FeedbacksAndBugReportsModelCommon : NotifyPropertyChangedClass
    {
        private string _formName;
        private string _message;
        private string _email;
        private bool _sendMeCopy;
        private BitmapSource _screenshot;
        private string _attachedFilePath;

        public string FormName
        {
            get { return _formName; }
            set { _formName = value; NotifyPropertyChanged(); }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; NotifyPropertyChanged(); }
        }

        public string Email
        {
            get { return _email; }
            set { _email = value; NotifyPropertyChanged(); }
        }

        public bool SendMeCopy
        {
            get { return _sendMeCopy; }
            set { _sendMeCopy = value; NotifyPropertyChanged(); }
        }

        public BitmapSource Screenshot
        {
            get { return _screenshot; }
            set { _screenshot = value; NotifyPropertyChanged(); }
        }

        public string AttachedFilePath
        {
            get { return _attachedFilePath; }
            set { _attachedFilePath = value; NotifyPropertyChanged(); }
        }

        public bool DialogResult { get; set; }

        /// <summary>
        /// Takes a picture of the whole primary screen.
        /// </summary>
        public void LaunchSnippingToolOrTakeScreenshot()
        {
            // Only the primary screen is captured; other monitors are left out of the picture.
            var bounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            using (var bitmap = new Bitmap(bounds.Width, bounds.Height))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                    graphics.CopyFromScreen(bounds.Location, System.Drawing.Point.Empty, bounds.Size);
                var hBitmap = bitmap.GetHbitmap();
                Screenshot = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                // GetHbitmap makes a GDI object that the garbage collector does not free. It is
                // deleted here because the BitmapSource already holds its own copy of the pixels.
                WinApi.DeleteObject(hBitmap);
            }
        }

        public void PasteImage()
        {
            // With no image on the clipboard, the earlier screenshot stays as it was.
            if (Clipboard.ContainsImage())
                Screenshot = Clipboard.GetImage();
        }

        /// <summary>
        /// The file dialog needs the main thread, whichever thread calls this.
        /// </summary>
        public void AttachFile()
        {
            // Send waits for the main thread, so AttachedFilePath is already set when this method
            // returns. A failure inside the dialog is traced and offered as a bug report, because
            // showMessages defaults to true.
            AddIn.ExecSafeInMainThread(() =>
            {
                var dialog = new OpenFileDialog();
                // ShowDialog returns a nullable bool; cancelling gives false and keeps the earlier
                // path.
                if (dialog.ShowDialog() == true)
                    AttachedFilePath = dialog.FileName;
            });
        }
    }
}
