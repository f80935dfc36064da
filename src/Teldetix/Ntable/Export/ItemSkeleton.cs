using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Teldetix.Ntable.Export {
	/// <summary>
	/// Saved form of a tree item. NameChain and NameIdxChain locate the item from the root by name
	/// and by position among siblings of the same name.
	/// </summary>
	[DataContract]
	public class ItemSkeleton {
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public int Uid { get; set; }

		[DataMember]
		public bool IsGroup { get; set; }

		[DataMember]
		public bool Visible { get; set; }

		[DataMember]
		public bool IsMissing { get; set; }

		[DataMember]
		public string[] NameChain { get; set; }

		[DataMember]
		public int[] NameIdxChain { get; set; }

		[DataMember]
		public ItemSkeleton[] Items { get; set; }

		/// <summary>
		/// Every descendant, depth first; not the item itself.
		/// </summary>
		public IEnumerable<ItemSkeleton> AllChildItems =>
			(Items ?? new ItemSkeleton[0]).SelectMany(i => new[] {i}.Concat(i.AllChildItems));

		/// <summary>
		/// This item or the first descendant with the Uid, or null.
		/// </summary>
		public ItemSkeleton FindByUid(int uid) {
			return Uid == uid ? this : AllChildItems.FirstOrDefault(i => i.Uid == uid);
		}
	}
}
