/*
 * Writes an error message and its exception, stack trace included, to the trace listeners.
 */
using System;
using System.Diagnostics;

namespace Teldetix
{
	public static class DebugOrTrace
	{
		public static void Error(string message, Exception exception)
		{
			Trace.TraceError("{0}: {1}", message, exception);
		}
	}
}
