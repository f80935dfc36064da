/*
 * Code Contracts class tied to IErrorLog through the paired ContractClass and ContractClassFor
 * attributes; its method bodies hold only preconditions that apply to every implementation.
 */
using System.Diagnostics.Contracts;

namespace Teldetix.Errors
{
	[ContractClassFor(typeof(IErrorLog))]
	abstract class IErrorLogContracts : IErrorLog
	{
		public void AddError(string message)
		{
			// Every overload requires a message that is neither null nor empty; row, column and
			// Area carry no condition.
			Contract.Requires(message != null);
			Contract.Requires(message != "");
		}

		public void AddError(string message, Area rectangle)
		{
			Contract.Requires(message != null);
			Contract.Requires(message != "");
		}

		public void AddError(string message, int row, int column)
		{
			Contract.Requires(message != null);
			Contract.Requires(message != "");
		}

		public void AddWarning(string message)
		{
			Contract.Requires(message != null);
			Contract.Requires(message != "");
		}

		public void AddWarning(string message, Area rectangle)
		{
			Contract.Requires(message != null);
			Contract.Requires(message != "");
		}

		public void AddWarning(string message, int row, int column)
		{
			Contract.Requires(message != null);
			Contract.Requires(message != "");
		}
	}
}
