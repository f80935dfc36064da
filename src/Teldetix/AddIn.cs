using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Teldetix.Contracts;
using Teldetix.FeedbackAndBugReport;

namespace Teldetix
{
	/// <summary>
	/// The running add-in: its names, its host and the ways code is run. A failure in ExecSafe is
	/// traced and offered to the user as a bug report; the NoMessages form only traces it.
	/// </summary>
	public static class AddIn
	{
		private static SynchronizationContext _mainThread;

		public static string ProgramName { get; private set; }

		public static string OfficeProgramName { get; private set; }

		public static GeneralInfo GeneralInfo { get; private set; }

		public static IAppWrapper AppWrapper { get; private set; }

		public static Version Version => typeof(AddIn).Assembly.GetName().Version;

		public static bool IsInDesignMode => LicenseManager.UsageMode == LicenseUsageMode.Designtime;

		public static bool IsOffice1316 => AppWrapper.IsOffice1316;

		public static IntPtr Hwnd => AppWrapper.Hwnd;

		public static object ActiveWindow => AppWrapper.ActiveWindow;

		public static event Action<object> WindowActivate
		{
			add => AppWrapper.WindowActivate += value;
			remove => AppWrapper.WindowActivate -= value;
		}

		/// <summary>
		/// Called on the main thread when the host starts the add-in.
		/// </summary>
		public static void Start(string programName, string officeProgramName, GeneralInfo generalInfo, IAppWrapper appWrapper)
		{
			ProgramName = programName;
			OfficeProgramName = officeProgramName;
			GeneralInfo = generalInfo;
			AppWrapper = appWrapper;
			_mainThread = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
		}

		private static SynchronizationContext MainThread => _mainThread ?? new SynchronizationContext();

		public static void ExecSafe(Action action)
		{
			try
			{
				action();
			}
			catch (Exception ex)
			{
				DebugOrTrace.Error("Unexpected error", ex);
				MainThread.Post(_ => ExecIfPossibleSafeNoMessages(() => BugReports.Instance.ShowForm(ex)), null);
			}
		}

		public static T ExecSafe<T>(Func<T> func)
		{
			var result = default(T);
			ExecSafe(() => { result = func(); });
			return result;
		}

		public static void ExecAsync(Action action)
		{
			Task.Run(() => ExecIfPossibleSafeNoMessages(action));
		}

		public static void ExecSafeAsync(Action action)
		{
			Task.Run(() => ExecSafe(action));
		}

		/// <summary>
		/// Runs the action on the main thread and waits for it.
		/// </summary>
		public static void ExecSafeInMainThread(Action action, bool showMessages = true)
		{
			ExecIfPossibleSafeNoMessages(() => MainThread.Send(_ =>
			{
				if (showMessages)
					ExecSafe(action);
				else
					ExecIfPossibleSafeNoMessages(action);
			}, null));
		}

		/// <summary>
		/// Queues the action for the main thread and returns at once.
		/// </summary>
		public static void ExecSafeAsyncInMainThread(Action action)
		{
			MainThread.Post(_ => ExecSafe(action), null);
		}

		/// <summary>
		/// Runs the action and only traces a failure; works before Start.
		/// </summary>
		public static void ExecIfPossibleSafeNoMessages(Action action)
		{
			try
			{
				action();
			}
			catch (Exception ex)
			{
				DebugOrTrace.Error("Error", ex);
			}
		}
	}
}
