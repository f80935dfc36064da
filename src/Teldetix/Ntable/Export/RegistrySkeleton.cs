/*
 * Saved form of one sheet: its name, whether it is current, and its item tree.
 */
using System.Runtime.Serialization;

namespace Teldetix.Ntable.Export {
	[DataContract]
	public class RegistrySkeleton {
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public bool IsCurrent { get; set; }

		[DataMember]
		public ItemSkeleton Tree { get; set; }
	}
}
