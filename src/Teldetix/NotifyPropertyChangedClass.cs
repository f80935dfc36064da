using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Teldetix
{
	/// <summary>
	/// Base of the view models. Marked as a data contract so that derived contracts can be saved.
	/// </summary>
	[DataContract]
	public class NotifyPropertyChangedClass : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
