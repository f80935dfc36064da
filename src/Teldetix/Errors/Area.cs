namespace Teldetix.Errors
{
	/// <summary>
	/// A rectangle of cells, from its first row and column to its last.
	/// </summary>
	public class Area
	{
		public Area(int firstRow, int firstColumn, int lastRow, int lastColumn)
		{
			FirstRow = firstRow;
			FirstColumn = firstColumn;
			LastRow = lastRow;
			LastColumn = lastColumn;
		}

		public int FirstRow { get; }
		public int FirstColumn { get; }
		public int LastRow { get; }
		public int LastColumn { get; }
	}
}
