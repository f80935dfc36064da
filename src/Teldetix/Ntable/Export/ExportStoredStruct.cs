/*
 * Data contract for the saved export settings: the table kinds, the project info rows, the source
 * cross-break tree, every sheet with its tree, and the print options, each in serializable form.
 */
using System.Runtime.Serialization;

namespace Teldetix.Ntable.Export {
	/// <summary>
	/// Everything the export dialog saves in the settings string.
	/// </summary>
	[DataContract]
	public class ExportStoredStruct {
		[DataMember]
		public bool RegularTable { get; set; }

		[DataMember]
		public bool PercentSheet { get; set; }

		[DataMember]
		public bool ChartingData { get; set; }

		[DataMember]
		public ProjectInfoItem[] ProjectInfoItems { get; set; }

		[DataMember]
		public ItemSkeleton SourceCrossBreaks { get; set; }

		[DataMember]
		public RegistrySkeleton[] Registries { get; set; }

		[DataMember]
		public PrintOptionsSkeleton PrintOptions { get; set; }
	}
}
