/*
 * Hosts a WPF Window inside this WinForms UserControl by making the window's native handle a child
 * of the control's handle. Attach stores the window and its handle, and the SizeChanged handler
 * uses them to keep the child window filling the control. Detach clears both, so later resizes are
 * ignored until the next Attach.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Forms;
using Teldetix.Utils;

namespace Teldetix.Controls
{
    public sealed class DockableControl : UserControl
    {
        private Window _window;
        private IntPtr _windowHandle;
        private const int WS_TABSTOP = 0x10000;
        private const int WS_CHILD = 0x40000000;
        private const uint SWP_NOZORDER = 0x0004;
        private const uint SWP_NOACTIVATE = 0x0010;
        private System.ComponentModel.IContainer components;

        public DockableControl()
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Adds a transparent ElementHost only when AddIn.IsOffice1316 is true; otherwise the
        /// control's child controls are left unchanged.
        /// </summary>
        public void InitElementHostHackIfNeed()
        {
            if (AddIn.IsOffice1316)
            {
                var elementHost = new ElementHost {Width = 9000, Height = 1, BackColorTransparent = true};
                this.Controls.Add(elementHost);
            }
        }

        /// <summary>
        /// Order matters here: EnsureHandle creates the handle before the parent and style are
        /// changed, and the window is shown only after it has become a child sized to the control's
        /// current Width and Height.
        /// </summary>
        public void Attach(Window window)
        {
            _window = window;
            var windowInteropHelper = new WindowInteropHelper(_window);
            _windowHandle = windowInteropHelper.EnsureHandle();
            HwndSource presentationSource = HwndSource.FromHwnd(_windowHandle);
            presentationSource.CompositionTarget.BackgroundColor = Colors.White;
            windowInteropHelper.Owner = this.Handle;
            WinApi.SetParent(_windowHandle, this.Handle);
            const int GWL_STYLE = -16;
            const int GWL_EXSTYLE = -20;
            // The whole style is replaced by these two bits, so caption and frame styles are
            // dropped; the extended style is then cleared to zero.
            var wstyle = WS_TABSTOP | WS_CHILD;
            WinApi.SetWindowLongPtr(_windowHandle, GWL_STYLE, unchecked((uint)wstyle));
            WinApi.SetWindowLongPtr(_windowHandle, GWL_EXSTYLE, 0);
            WinApi.SetWindowPos(_windowHandle, IntPtr.Zero, 0, 0, this.Width, this.Height, SWP_NOZORDER | SWP_NOACTIVATE);
            _window.Show();
        }

        /// <summary>
        /// A second call does nothing, because the null check skips it once the window has been
        /// released.
        /// </summary>
        public void Detach()
        {
            if (_window != null)
            {
                WinApi.SetParent(_windowHandle, IntPtr.Zero);
                _window.Hide();
                _window = null;
                _windowHandle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Runs on every resize and does nothing while no window is attached; exceptions from the
        /// native call are swallowed unless a debugger is attached.
        /// </summary>
        private void DockableControl_SizeChanged(object sender, EventArgs e)
        {
            if (_window == null)
                return;
            try
            {
                WinApi.SetWindowPos(_windowHandle, IntPtr.Zero, 0, 0,
                    this.Width, this.Height, SWP_NOZORDER | SWP_NOACTIVATE);
            }
            catch
            {
                if (Debugger.IsAttached)
                    throw;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DockableControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.DoubleBuffered = true;
            this.Name = "DockableControl";
            this.Size = new System.Drawing.Size(276, 238);
            this.SizeChanged += new System.EventHandler(this.DockableControl_SizeChanged);
            this.ResumeLayout(false);
        }
    }
}
