namespace Teldetix.Ntable.Export {
	/// <summary>
	/// The project info labels in the user's language.
	/// </summary>
	public interface ILangResource {
		string ProjectName { get; }
		string Client { get; }
		string ProducedBy { get; }
		string Contact { get; }
		string DateOfDelivery { get; }
	}
}
