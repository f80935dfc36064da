using System.Runtime.Serialization;

namespace Teldetix.Ntable.Export {
	/// <summary>
	/// One row of the project info: a label and its value.
	/// </summary>
	[DataContract]
	public class ProjectInfoItem : NotifyPropertyChangedClass {
		private string _field;
		private string _value;

		[DataMember]
		public string Field {
			get => _field;
			set {
				_field = value;
				NotifyPropertyChanged();
			}
		}

		[DataMember]
		public string Value {
			get => _value;
			set {
				_value = value;
				NotifyPropertyChanged();
			}
		}
	}
}
