namespace Teldetix
{
	/// <summary>
	/// Assumptions for the static checker; at run time each returns its argument unchanged.
	/// </summary>
	public static class ContractLinq
	{
		public static T AssumeNotNull<T>(this T value, string message = null)
		{
			return value;
		}

		public static object AssumeType<T>(object value)
		{
			return value;
		}
	}
}
