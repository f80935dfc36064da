using System.Diagnostics;

namespace Teldetix.Utils
{
	public static class Util
	{
		/// <summary>
		/// Opens the address with the system's default program.
		/// </summary>
		public static void LaunchURL(string url)
		{
			Process.Start(url);
		}

		/// <summary>
		/// The host's screen updating; true while no host is set.
		/// </summary>
		public static bool ScreenUpdating
		{
			get => AddIn.AppWrapper?.ScreenUpdating ?? true;
			set
			{
				if (AddIn.AppWrapper != null)
					AddIn.AppWrapper.ScreenUpdating = value;
			}
		}
	}
}
