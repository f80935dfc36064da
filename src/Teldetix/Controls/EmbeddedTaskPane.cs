/*
 * Shows a WPF Window inside an Office custom task pane when CustomTaskPanes is set at
 * construction, and as an ordinary window otherwise. Show creates a DockableControl, adds it to
 * the collection as a pane, docks or floats and sizes it, then attaches this window into that
 * control. DisposeTaskPane reverses these steps and records the pane's size and dock position, and
 * the next Show reuses them. Message hooks installed on Loaded adjust focus handling for Word and
 * Excel, and a mouse-down handler pushes focus into the embedded window. Border deltas measured on
 * the first floating show are static and shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Microsoft.Office.Tools;
using Teldetix.Wpf;
using Teldetix.Utils;
using Size = System.Drawing.Size;
using Brushes = System.Windows.Media.Brushes;
using FontFamily = System.Windows.Media.FontFamily;
using Microsoft.Office.Core;

namespace Teldetix.Controls
{
    public class EmbeddedTaskPane : Window
    {
        /// <summary>
        /// Fixed in the constructor by whether CustomTaskPanes was non-null at that moment; setting
        /// CustomTaskPanes later does not switch an existing instance into task-pane mode.
        /// </summary>
        private readonly bool _taskPaneMode;
        private float _dpi;
        protected CustomTaskPane _taskPane;
        private DockableControl _dockableControl;
        /// <summary>
        /// True only while the mouse-down handler moves focus, so both message hooks ignore the
        /// focus messages that this step produces.
        /// </summary>
        private bool _refocus;
        /// <summary>
        /// Null until the first DisposeTaskPane; after that it supplies the size and dock position
        /// for the next pane.
        /// </summary>
        private TaskPanePosition _lastTaskPanePosition;
        /// <summary>
        /// Lets Word_TaskPaneGotFocus be raised once per focus gain: raising clears it, and a focus
        /// loss seen by the Word hook sets it again.
        /// </summary>
        private bool _dontSkipGotFocus = true;
        /// <summary>
        /// The single WindowActivate handler waiting to restore focus after a Word focus loss, kept
        /// so it can be unsubscribed when replaced or when the pane is removed.
        /// </summary>
        private Action<object> _windowActivateHandler;

        /// <summary>
        /// In task-pane mode closing is always cancelled, so the same Window object can be
        /// reattached to new panes after earlier ones are removed.
        /// </summary>
        protected EmbeddedTaskPane()
        {
            FontSize = 12;
            FontFamily = new FontFamily("Segoe UI");
            Focusable = true;
            IsHitTestVisible = true;
            Background = Brushes.White;
            KeyDown += EmbeddedWindow_KeyDown;
            if (CustomTaskPanes != null)
            {
                _taskPaneMode = true;
                PreviewMouseDown += EmbeddedTaskPane_PreviewMouseDown;
                Closing += (sender, e) => e.Cancel = true;
                Loaded += EmbeddedTaskPane_Loaded;
                WindowStyle = WindowStyle.None;
                ResizeMode = ResizeMode.NoResize;
            }
            CloseOnEscape = true;
        }

        /// <summary>
        /// In task-pane mode this is true only while a pane exists and is visible; otherwise it
        /// reflects the window's own IsVisible.
        /// </summary>
        public bool Visible => _taskPaneMode ? TaskPaneExists && _taskPane.Visible : IsVisible;

        public void HideTaskPane()
        {
            if (!_taskPaneMode)
                Hide();
            else if (TaskPaneExists)
                _taskPane.Visible = false;
        }

        public event Action<bool> VisibilityChanged;

        public bool CloseOnEscape { get; set; }

        private void EmbeddedWindow_KeyDown(object sender, KeyEventArgs e)
        {
            AddIn.ExecSafe(() =>
            {
                if (e.Key == Key.Escape && CloseOnEscape)
                    CloseTaskPane();
            });
        }

        /// <summary>
        /// Walks the entire visual tree below this window on every read, collecting each
        /// OverlayDialog at any depth, and is true if any of them is visible.
        /// </summary>
        protected bool ContainsVisibleOverlay
        {
            get
            {
                Func<DependencyObject, List<OverlayDialog>> findOverlayDialogs = null;
                findOverlayDialogs = obj =>
                {
                    var dialogs = new List<OverlayDialog>();
                    for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
                    {
                        DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                        if (child is OverlayDialog dialog)
                            dialogs.Add(dialog);
                        dialogs.AddRange(findOverlayDialogs(child));
                    }
                    return dialogs;
                };
                return findOverlayDialogs(this).Any(od => od.IsVisible);
            }
        }

        public event Action TaskPaneClosed;

        /// <summary>
        /// In task-pane mode the pane reopens at the dock position saved by the last
        /// DisposeTaskPane, or on the right when nothing has been saved yet.
        /// </summary>
        public void Show(object window = null)
        {
            if (_taskPaneMode)
                Show(_lastTaskPanePosition?.Position ?? MsoCTPDockPosition.msoCTPDockPositionRight, window);
            else
                base.Show();
        }

        /// <summary>
        /// Translates the public positions into Office dock positions; a value with no case here
        /// leaves the pane unchanged.
        /// </summary>
        public void Show(TaskPaneDockPosition position, object window = null)
        {
            switch (position)
            {
                case TaskPaneDockPosition.Left:
                    Show(MsoCTPDockPosition.msoCTPDockPositionLeft, window);
                    break;
                case TaskPaneDockPosition.Bottom:
                    Show(MsoCTPDockPosition.msoCTPDockPositionBottom, window);
                    break;
                case TaskPaneDockPosition.Right:
                    Show(MsoCTPDockPosition.msoCTPDockPositionRight, window);
                    break;
                case TaskPaneDockPosition.Float:
                    Show(MsoCTPDockPosition.msoCTPDockPositionFloating, window);
                    break;
            }
        }

        /// <summary>
        /// An existing pane is only made visible again, keeping its current position and size and
        /// ignoring the position argument. A new pane is created, shown and sized first; then
        /// pending messages are pumped on both sides of attaching the window, and foreground is
        /// handed back to AddIn.Hwnd.
        /// </summary>
        private void Show(MsoCTPDockPosition position, object window = null)
        {
            if (!TaskPaneExists)
            {
                CreateTaskPane(window);
                // The saved size is already in pane pixels; otherwise the WPF size is scaled by
                // DPI, e.g. Width 300 at 144 DPI gives 450.
                Size initSize = _lastTaskPanePosition?.Size
                    ?? ToWinFormCoords(Width, Height);
                if (position == MsoCTPDockPosition.msoCTPDockPositionFloating)
                    ShowFloatTaskPane(initSize);
                else
                    ShowNonFloatTaskPane(position, initSize);
                _taskPane.VisibleChanged += TaskPane_VisibleChanged;
                System.Windows.Forms.Application.DoEvents();
                _dockableControl.Attach(this);
                System.Windows.Forms.Application.DoEvents();
                WinApi.SetForegroundWindow(AddIn.Hwnd);
            }
            else
                _taskPane.Visible = true;
        }

        /// <summary>
        /// addBorderToSize is true only when no size was saved, because the WPF size then describes
        /// the content and the pane's border still has to be added, whereas a saved size is the
        /// pane's outer size.
        /// </summary>
        private void ShowFloatTaskPane(Size initSize)
        {
            bool addBorderToSize = _lastTaskPanePosition == null;
            // Для некоторых версий Word это нужно делать после первой отрисовки, иначе будет широкий пустой border.
            if (!AddIn.IsOffice1316 && !DeltaWidthAndHeightIsInited)
            {
                // The handler removes itself on its first call, so this deferred adjustment runs
                // once, after the control has received a real size.
                EventHandler dockableControlSizeChanged = null;
                dockableControlSizeChanged = (sender, e) =>
                {
                    _dockableControl.SizeChanged -= dockableControlSizeChanged;
                    AdjustFloatingTaskPane(initSize, addBorderToSize);
                };
                _dockableControl.SizeChanged += dockableControlSizeChanged;
            }

            SetProperty("DockPosition", MsoCTPDockPosition.msoCTPDockPositionFloating);
            _taskPane.Visible = true;
            _dockableControl.InitElementHostHackIfNeed();

            // On the first float outside IsOffice1316 the pane is sized now without border deltas,
            // and the one-shot handler resizes it again once the deltas can be measured.
            if (AddIn.IsOffice1316)
                AdjustFloatingTaskPane(initSize, addBorderToSize);
            else if (DeltaWidthAndHeightIsInited)
                AdjustFloatingTaskPane(initSize, addBorderToSize);
            else
                AdjustFloatingTaskPane(initSize, false);
        }

        /// <summary>
        /// Both helpers read or write pane properties through late binding by name, so a misspelled
        /// name fails only at run time.
        /// </summary>
        private void SetProperty<T>(string name, T value)
        {
            typeof (CustomTaskPane).InvokeMember(name, BindingFlags.SetProperty, null, _taskPane, new object[] {value});
        }

        private T GetProperty<T>(string name)
        {
            return (T) typeof (CustomTaskPane).InvokeMember(name, BindingFlags.GetProperty, null, _taskPane, null);
        }

        /// <summary>
        /// Both deltas must be non-zero to count as measured; because they are static, one
        /// measurement serves every instance.
        /// </summary>
        private static bool DeltaWidthAndHeightIsInited => _deltaWidth != 0 && _deltaHeight != 0;

        /// <summary>
        /// Example: content 450x600, pane 466x640 against control 450x600 gives deltas 16 and 40,
        /// so initSize becomes 466x640, clamped to the working area; on a 1920x1040 area at 0,0 it
        /// is centred at left (1920-466)/2 = 727 and top (1040-640)/2 = 200.
        /// </summary>
        private void AdjustFloatingTaskPane(Size initSize, bool addBorderToSize)
        {
            Rectangle bounds = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;

            if (addBorderToSize)
            {
                if (!DeltaWidthAndHeightIsInited)
                {
                    _deltaWidth = _taskPane.Width - _dockableControl.Width;
                    _deltaHeight = _taskPane.Height - _dockableControl.Height;
                }
                initSize.Width += _deltaWidth;
                initSize.Height += _deltaHeight;
                if (initSize.Width > bounds.Width)
                    initSize.Width = bounds.Width;
                if (initSize.Height > bounds.Height)
                    initSize.Height = bounds.Height;
            }

            _taskPane.Width = initSize.Width;
            _taskPane.Height = initSize.Height;

            int initialLeft = bounds.X + (bounds.Width - initSize.Width)/2;
            int initialTop = bounds.Y + (bounds.Height - initSize.Height)/2;

            WinApi.MoveWindow(
                handle: WinApi.FindWindow("MsoCommandBar", Title),
                x: initialLeft,
                y: initialTop,
                width: initSize.Width,
                height: initSize.Height,
                repaint: true
                );
        }

        /// <summary>
        /// DockPosition is written only when it differs from the current value; only the width is
        /// applied here, not the height.
        /// </summary>
        private void ShowNonFloatTaskPane(MsoCTPDockPosition position, Size initSize)
        {
            if (GetProperty<MsoCTPDockPosition>("DockPosition") != position)
                SetProperty("DockPosition", position);
            _taskPane.Width = initSize.Width;
            _taskPane.Visible = true;
        }

        /// <summary>
        /// Also stores the horizontal DPI in _dpi and uses it for both axes; the cast truncates,
        /// e.g. 301 at 120 DPI gives 376.25, which becomes 376.
        /// </summary>
        private Size ToWinFormCoords(double width, double height)
        {
            using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
                _dpi = graphics.DpiX;

            Func<double, int> toIntWithDpi = size => (int)(size*_dpi/96d); // Dependent on DPI

            return new Size
            {
                Width = toIntWithDpi(width),
                Height = toIntWithDpi(height)
            };
        }

        /// <summary>
        /// Any earlier control releases its window before a new one is made. The pane is bound to
        /// the given window, else to AddIn.ActiveWindow, else added without a window.
        /// DockPositionChanged is raised once so listeners see the new pane.
        /// </summary>
        private void CreateTaskPane(object window)
        {
            _dockableControl?.Detach();
            _dockableControl = new DockableControl();
            if (window != null)
                _taskPane = CustomTaskPanes.Add(_dockableControl, Title, window);
            else if (AddIn.ActiveWindow != null)
                _taskPane = CustomTaskPanes.Add(_dockableControl, Title, AddIn.ActiveWindow);
            else
                _taskPane = CustomTaskPanes.Add(_dockableControl, Title);
            SetProperty("DockPositionRestrict", MsoCTPDockPositionRestrict.msoCTPDockPositionRestrictNoHorizontal);
            _taskPane.DockPositionChanged += TaskPane_DockPositionChanged;
            DockPositionChanged?.Invoke();
        }

        /// <summary>
        /// Static and shared by all instances; it must be set before an instance is constructed for
        /// that instance to use task-pane mode.
        /// </summary>
        public static CustomTaskPaneCollection CustomTaskPanes { get; set; }

        /// <summary>
        /// Exceptions thrown by listeners are swallowed unless a debugger is attached.
        /// </summary>
        private void TaskPane_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                VisibilityChanged?.Invoke(_taskPane.Visible);
            }
            catch
            {
                if (Debugger.IsAttached)
                    throw;
            }
        }

        /// <summary>
        /// Size and dock position are read before the pane is removed, since they cannot be read
        /// afterwards. ScreenUpdating is forced on during removal and then restored to whatever it
        /// was, and any pending Word focus handler is unsubscribed.
        /// </summary>
        private void DisposeTaskPane()
        {
            if (!TaskPaneExists)
                return;

            if (_lastTaskPanePosition == null)
                _lastTaskPanePosition = new TaskPanePosition();
            _lastTaskPanePosition.Size = new Size(_taskPane.Width, _taskPane.Height);
            _lastTaskPanePosition.Position = GetProperty<MsoCTPDockPosition>("DockPosition");

            bool screenUpdating = Util.ScreenUpdating;
            Util.ScreenUpdating = true;
            _dockableControl.Detach();
            _taskPane.DockPositionChanged -= TaskPane_DockPositionChanged;
            AddIn.WindowActivate -= _windowActivateHandler;
            _windowActivateHandler = null;
            CustomTaskPanes.Remove(_taskPane);
            Util.ScreenUpdating = screenUpdating;
        }

        /// <summary>
        /// The hook is chosen by Office program name; programs other than Word and Excel get no
        /// hook.
        /// </summary>
        private void EmbeddedTaskPane_Loaded(object sender, RoutedEventArgs e)
        {
            var source = PresentationSource.FromVisual(this) as HwndSource;
            switch (AddIn.OfficeProgramName)
            {
                case Constants.OfficeProgramNames.Word:
                    source?.AddHook(MdiFormWndProcWord);
                    break;
                case Constants.OfficeProgramNames.Excel:
                    source?.AddHook(MdiFormWndProcExcel);
                    break;
            }
            source.AssumeNotNull();
        }

        /// <summary>
        /// Never marks a message handled. A focus loss with a zero wParam, meaning no window
        /// receives focus, while the WPF window itself is not focused starts waiting for the pane's
        /// window to be reactivated.
        /// </summary>
        private IntPtr MdiFormWndProcWord(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (_refocus)
                return IntPtr.Zero;
            if (msg == WinApi.WM_KILLFOCUS)
            {
                if (!IsFocused && wParam == IntPtr.Zero)
                    Word_OnWinApiLostFocus();
                _dontSkipGotFocus = true;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// The keyboard-focused element is captured now. When the pane's window is next activated
        /// while it is visible, the handler unsubscribes itself and asynchronously, on the main
        /// thread, raises the Word focus event and refocuses the control, the window and then that
        /// element.
        /// </summary>
        private void Word_OnWinApiLostFocus()
        {
            IInputElement focusedElement = IsKeyboardFocusWithin ? Keyboard.FocusedElement : null;
            Action<object> method = null;
            method =
                window =>
                {
                    if (Visible && window == _taskPane.Window)
                    {
                        AddIn.WindowActivate -= method;
                        _windowActivateHandler = null;
                        AddIn.ExecAsync(() =>
                        {
                            AddIn.ExecSafeInMainThread(() =>
                            {
                                Word_RaiseTaskPaneGotFocusIfNeed();
                                _dockableControl.Focus();
                                Focus();
                                focusedElement?.Focus();
                            }, false);
                        });
                    }
                };
            // Only the latest handler waits; one left from an earlier focus loss is removed.
            AddIn.WindowActivate -= _windowActivateHandler;
            _windowActivateHandler = method;
            AddIn.WindowActivate += method;
        }

        /// <summary>
        /// While the mouse is over something inside a Popup, the focus-loss message is marked
        /// handled so WPF does not act on it; other messages pass through.
        /// </summary>
        private IntPtr MdiFormWndProcExcel(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (_refocus)
                return IntPtr.Zero;
            if (msg == WinApi.WM_KILLFOCUS)
            {
                // Проблема со всплывающими подсказками в Excel
                // Из-за того что у всплывающих подсказок родительское окно == активный документ.
                var popup = Mouse.DirectlyOver as DependencyObject;
                if (popup?.FindParent<System.Windows.Controls.Primitives.Popup>() != null)
                    handled = true;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Acts only when the native window under the cursor is this window's own handle, so clicks
        /// in popups, which have their own handles, are skipped; _refocus keeps the hooks quiet
        /// during these focus changes.
        /// </summary>
        private void EmbeddedTaskPane_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            IntPtr hwnd = WinApi.WindowFromPoint(System.Windows.Forms.Cursor.Position);
            IntPtr windowHandle = new WindowInteropHelper(this).Handle;
            if (hwnd == windowHandle)
            {
                _refocus = true;
                Word_RaiseTaskPaneGotFocusIfNeed(); // Word way
                _dockableControl.Focus(); // сфокусируем встроенный контрол
                Focus(); // фокус самому окну
                _refocus = false;
            }
        }

        /// <summary>
        /// Raises the event only in Word, and only once until the Word hook sees the next focus
        /// loss.
        /// </summary>
        private void Word_RaiseTaskPaneGotFocusIfNeed()
        {
            if (AddIn.OfficeProgramName == Constants.OfficeProgramNames.Word && _dontSkipGotFocus)
            {
                Word_TaskPaneGotFocus?.Invoke();
                _dontSkipGotFocus = false;
            }
        }

        public event Action Word_TaskPaneGotFocus;

        public event Action DockPositionChanged;

        private void TaskPane_DockPositionChanged(object sender, EventArgs e)
        {
            DockPositionChanged?.Invoke();
        }

        /// <summary>
        /// Unlike Show, this maps Top as well; any unmapped Office position reads as Float.
        /// </summary>
        public TaskPaneDockPosition CurrentDockPosition
        {
            get
            {
                // Before any pane exists, or once it was removed, the position reads as Float.
                if (!TaskPaneExists)
                    return TaskPaneDockPosition.Float;
                switch (GetProperty<MsoCTPDockPosition>("DockPosition"))
                {
                    case MsoCTPDockPosition.msoCTPDockPositionRight:
                        return TaskPaneDockPosition.Right;
                    case MsoCTPDockPosition.msoCTPDockPositionLeft:
                        return TaskPaneDockPosition.Left;
                    case MsoCTPDockPosition.msoCTPDockPositionBottom:
                        return TaskPaneDockPosition.Bottom;
                    case MsoCTPDockPosition.msoCTPDockPositionTop:
                        return TaskPaneDockPosition.Top;
                    default:
                        return TaskPaneDockPosition.Float;
                }
            }
        }

        /// <summary>
        /// Any exception while checking the control or pane counts as no pane.
        /// </summary>
        protected bool TaskPaneExists
        {
            get
            {
                try
                {
                    return _dockableControl != null && !_dockableControl.IsDisposed
                           && _taskPane?.Control != null && !_taskPane.Control.IsDisposed;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// TaskPaneClosed is raised in both modes, even when no pane existed to remove.
        /// </summary>
        public void CloseTaskPane()
        {
            if (_taskPaneMode)
                DisposeTaskPane();
            else
                Close();
            TaskPaneClosed?.Invoke();
        }

        /// <summary>
        /// Static, so the border size measured by the first floating pane is reused by every later
        /// one.
        /// </summary>
        private static int _deltaWidth;
        private static int _deltaHeight;

        private class TaskPanePosition
        {
            public MsoCTPDockPosition Position { get; set; }
            public Size Size { get; set; }
        }

        /// <summary>
        /// The title is given to the pane only when it is added, so a new title needs a new pane:
        /// the old one is closed, which saves its size and position and raises TaskPaneClosed, and
        /// it is shown again only if it was visible.
        /// </summary>
        protected void SetTitle(string newTitle)
        {
            if (Title != newTitle)
            {
                Title = newTitle;
                if (_taskPaneMode && TaskPaneExists)
                {
                    bool visible = _taskPane.Visible;
                    _dockableControl.Detach();
                    CloseTaskPane();
                    if (visible)
                        Show(null);
                }
            }
        }
    }
}
