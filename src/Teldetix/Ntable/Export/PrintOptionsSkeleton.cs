/*
 * Serializable page setup for an export: orientation, gridlines and page layout view, plus six
 * header and footer texts at left, center and right. Texts stay null until set.
 */
using System.Runtime.Serialization;

namespace Teldetix.Ntable.Export {
	[DataContract]
	public class PrintOptionsSkeleton {
		[DataMember]
		public bool LandscapeOrientation { get; set; }

		[DataMember]
		public bool ShowGridlines { get; set; }

		[DataMember]
		public string LeftHeader { get; set; }

		[DataMember]
		public string CenterHeader { get; set; }

		[DataMember]
		public string RightHeader { get; set; }

		[DataMember]
		public string LeftFooter { get; set; }

		[DataMember]
		public string CenterFooter { get; set; }

		[DataMember]
		public string RightFooter { get; set; }

		[DataMember]
		public bool PageLayoutView { get; set; }
	}
}
