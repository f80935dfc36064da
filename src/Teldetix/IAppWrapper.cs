/*
 * Abstracts a host application: its window handle, screen-update and animation switches, window
 * activation event, active window and version.
 */
using System;
using System.Runtime.CompilerServices;

namespace Teldetix
{
	public interface IAppWrapper
	{
		IntPtr Hwnd { get; }

		bool ScreenUpdating { get; set; }
		bool EnableMacroAnimations { get; set; }

		bool IsOffice1316 { get; }

		event Action<object> WindowActivate;
		object ActiveWindow { get; }

		Version Version { get; }
	}
}
