/*
 * Drives the shared lifecycle of a feedback item or bug report. It shows a task pane bound to the
 * current model; when the pane closes with OK, it turns the model into an item, attaches any
 * chosen file and sends the item in the background. Sending is tried three times, and if every
 * attempt fails the item is appended to a locked local cache file named by the subclass, which
 * TryToSendCachedToServer later drains. A FaultException from the server counts as final, so such
 * items are neither retried nor cached.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Teldetix.Contracts;
using System.Windows.Media.Imaging;
using Teldetix.Controls;
using MessageBox = System.Windows.MessageBox;

namespace Teldetix.FeedbackAndBugReport
{
    public abstract class FeedbacksAndBugReportsCommon<T> where T : FeedbackAndBugReportCommon
    {
        /// <summary>
        /// The cache file name passed to FileDataManager; each subclass supplies its own, so
        /// feedbacks and bug reports are cached apart.
        /// </summary>
        private readonly string _fileName;

        protected FeedbacksAndBugReportsModelCommon _model;
        /// <summary>
        /// Fills the not-connected message; for example, "bug report" produces "to send the bug
        /// report."
        /// </summary>
        private readonly string _thisEntitySubstitutionString;

        protected abstract T GetItemFromModel();

        protected abstract EmbeddedTaskPane CreateWindow();

        protected FeedbacksAndBugReportsCommon(string fileName, string thisEntitySubstitutionString)
        {
            _fileName = fileName;
            _thisEntitySubstitutionString = thisEntitySubstitutionString;
        }

        public virtual void ShowForm()
        {
            var form = CreateWindow();

            // Declared before it is assigned so the lambda can refer to itself and unsubscribe on
            // the first close.
            Action method = null;
            method = () =>
            {
                form.TaskPaneClosed -= method;

                // False after Cancel, so closing the pane that way sends nothing.
                if (_model.DialogResult)
                {
                    var item = GetItemFromModel();
                    try
                    {
                        // Any exception while reading the attachment is swallowed, so the item is
                        // still sent, possibly without its file data.
                        if (File.Exists(_model.AttachedFilePath))
                        {
                            item.AttachedFileName = Path.GetFileName(_model.AttachedFilePath);
                            using (var fileStream = new FileStream(_model.AttachedFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            {
                                var fileSize = (int)fileStream.Length;
                                item.AttachedFileData = new byte[fileSize];
                                fileStream.Read(item.AttachedFileData, 0, fileSize);
                            }
                        }
                    }
                    catch { }

                    AddIn.ExecAsync(() => TryToSendToServer(item));
                }
            };

            form.TaskPaneClosed += method;
            form.Show();
        }

        protected virtual SendFeedbackResponse Send(T item)
        {
            return null;
        }


        /// <summary>
        /// Send cached feedbacks/bug reports
        /// </summary>
        protected void TryToSendCachedToServer()
        {
            try
            {
                List<T> cached;
                // The file is read and emptied under one lock, and the lock is released before the
                // slow sends, so failures in TryToSendToServer can append meanwhile.
                using (var fileDataManager = FileDataManager.GetLockedFileStream(_fileName, FileAccess.ReadWrite))
                {
                    var array = fileDataManager.ReadData<T[]>();
                    if (array == null || array.Length == 0)
                        return;
                    fileDataManager.WriteData(new T[0]);//clearing file
                    cached = array.ToList();
                }
                foreach (var item in cached.ToArray())//Converted to Array for create copy
                {
                    // Each item gets up to three attempts, 500 ms apart, and a FaultException
                    // drops it without a retry. For example, with three cached items where the
                    // first sends, the second faults and the third fails three times, only the
                    // third is written back.
                    for (var i = 0; i < 3; i++)
                    {
                        try
                        {
                            Send(item);
                            cached.Remove(item);
                            break;
                        }
                        catch (FaultException)
                        {
                            cached.Remove(item);
                            break;
                        }
                        catch
                        {
                            Thread.Sleep(500);
                        }
                    }
                }

                if (cached.Count > 0)
                {
                    using (var fileDataManager = FileDataManager.GetLockedFileStream(_fileName, FileAccess.ReadWrite))
                    {
                        // Merges with items cached by other sends since the file was emptied, so
                        // those are not overwritten.
                        cached.AddRange(fileDataManager.ReadData<T[]>());//need to do this, could be added..
                        fileDataManager.WriteData(cached.ToArray());//save left to file
                    }
                }
            }
            catch (Exception ex)
            {
                DebugOrTrace.Error("Cannot Send Cached feedbacks or bugreports to server", ex);
            }
        }


        private bool TryToSendToServer(T item)
        {
            for (var i = 0; i < 3; i++)
            {
                try
                {
                    var response = Send(item);
                    // Shows the server's reply message in the taskbar for 10 seconds.
                    NotifyIconManager.NotifyTaskbar(AddIn.ProgramName, response.Message, ToolTipIcon.Info, 10000);
                    return true;
                }
                catch (FaultException)
                {
                    //if client error or something else happened, which could not be handled
                    return true;
                }
                catch
                {
                    Thread.Sleep(500);
                }
            }
            MessageBox.Show($"Could not connect to the server right now to send the {_thisEntitySubstitutionString}.{Environment.NewLine}It will be cached locally and sent at a later time.",
                AddIn.ProgramName,
                MessageBoxButton.OK,
                MessageBoxImage.Information);
            // The read, append and write all happen under one lock, so concurrent failures keep
            // each other's items; a null read starts a new list.
            using (var fileDataManager = FileDataManager.GetLockedFileStream(_fileName, FileAccess.ReadWrite))
            {
                var cached = (fileDataManager.ReadData<T[]>() ?? new T[0]).ToList();
                cached.Add(item);
                fileDataManager.WriteData(cached.ToArray());//save left to file
            }
            return false;
        }


        /// <summary>
        /// Encodes the WPF image as PNG in memory and loads it as a GDI+ bitmap for ImageConverter;
        /// a null input returns null.
        /// </summary>
        protected static Bitmap BitmapSourceToBitmap(BitmapSource bitmapsource)
        {
            if (bitmapsource == null)
                return null;

            using (var outStream = new MemoryStream())
            {
                var enc = new PngBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(bitmapsource));
                enc.Save(outStream);
                // A copy, because a bitmap read from a stream needs that stream for its whole life.
                using (var bitmap = new Bitmap(outStream))
                    return new Bitmap(bitmap);
            }
        }
    }
}
