/*
 * Main window of the application. Its constructor sets a debug flag from the first command-line
 * argument. When MEF sets the imported view model, the window makes it the DataContext and passes
 * the flag on. Clicked hyperlinks are opened through explorer.exe.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Navigation;

namespace timetableWatcher_V3
{

    public partial class MainWindow : Window
    {
        /// <summary>
        /// Stays false unless the first argument contains "--debug".
        /// </summary>
        bool debug;
        private IViewModel _viewModel;

        public MainWindow(StartupEventArgs e)
        {
            InitializeComponent();
            

            // Only Args[0] is checked, and Contains matches a substring, so "--debug=1" also turns
            // debugging on.
            if (e.Args.Length !=0)
            {
                if (e.Args[0].Contains("--debug")) debug = true;
            }
            else
            {
               debug = false;
            }
        }

        /// <summary>
        /// Set by the composition in App.OnStartup, after the constructor has run.
        /// </summary>
        [Import]
        public IViewModel ViewModel
        {
            get { return _viewModel; }
            // Debug is copied when MEF sets the property, which happens after the constructor has
            // already set debug.
            set { _viewModel = value; DataContext = value;
                _viewModel.Debug = debug;
            }
        }

        private void Fenster_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            System.Diagnostics.ProcessStartInfo sInfo = new System.Diagnostics.ProcessStartInfo();
            sInfo.FileName = "explorer.exe";
            // The link target is passed to explorer.exe, which opens it with whatever program
            // handles that URI. The cast expects the sender to be a Hyperlink.
            sInfo.Arguments = (sender as System.Windows.Documents.Hyperlink).NavigateUri.ToString();
            System.Diagnostics.Process.Start(sInfo);
        }
    }
}
