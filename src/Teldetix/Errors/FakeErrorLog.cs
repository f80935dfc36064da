/*
 * Implements the error log by discarding everything: each warning and error overload has an empty
 * body, so nothing is recorded.
 */
namespace Teldetix.Errors
{
	public class FakeErrorLog : IErrorLog
	{
		public void AddWarning(string message)
		{
		}

		public void AddWarning(string message, int row, int column)
		{
		}

		public void AddWarning(string message, Area rectangle)
		{
		}

		public void AddError(string message)
		{
		}

		public void AddError(string message, int row, int column)
		{
		}

		public void AddError(string message, Area rectangle)
		{
		}	
	}
}
