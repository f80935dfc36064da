/*
 * Sink for warnings and errors, each given as a message alone, with a row and column, or with an
 * Area.
 */
using System.Diagnostics.Contracts;

namespace Teldetix.Errors
{
	[ContractClass(typeof(IErrorLogContracts))]
	public interface IErrorLog
	{
		void AddWarning(string message);
		void AddWarning(string message, int row, int column);
		void AddWarning(string message, Area rectangle);
		void AddError(string message);
		void AddError(string message, int row, int column);
		void AddError(string message, Area rectangle);
	}
}
