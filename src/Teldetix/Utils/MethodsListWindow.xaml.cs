/*
 * Dialog that lists method name strings through Methods and closes on a list double-click with a
 * true result; SelectedIndex has no change notification.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace Teldetix.Utils
{
    /// <summary>
    /// Interaction logic for MethodsListWindow.xaml
    /// </summary>
    public partial class MethodsListWindow : Window, INotifyPropertyChanged
    {
        private string[] _methods;
        public string[] Methods
        {
            get => _methods;
            set
            {
                _methods = value;
                // Only replacing the whole array raises the notification; changing its elements in
                // place does not.
                NotifyPropertyChanged("Methods");
            }
        }

        public int SelectedIndex { get; set; }

        public MethodsListWindow()
        {
            InitializeComponent();
        }

        private void ListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Setting DialogResult needs the window to have been opened with ShowDialog, and it
            // makes that call return true.
            DialogResult = true;
            Close();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string info)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }
    }
}
