/*
 * Prepares a per-user ISVW3 folder with a temp subfolder under the roaming application data
 * folder, then builds the main window and shows it. Before the window is shown, MEF fills its
 * [Import] members from an ApplicationCatalog. The constructor hooks two handlers, one for the UI
 * dispatcher and one for the whole AppDomain. Each handler appends details of an unhandled
 * exception to logfile.txt in the ISVW3 folder and shows the message in a dialog. The log writing
 * expects the ISVW3 folder that OnStartup creates to exist.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.ComponentModel.Composition;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace timetableWatcher_V3
{
    /// <summary>
    /// Interaktionslogik für "App.xaml"
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Holds the window created in OnStartup so that OnExit can reach it later.
        /// </summary>
        private Window mainWindow = null;

        public App()
        {
            // The dispatcher handler sees exceptions raised on the UI thread and can mark them
            // handled. The AppDomain handler sees exceptions from any thread but has no way to
            // mark them handled.
            this.Dispatcher.UnhandledException += OnDispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
        }


        protected override void OnStartup(StartupEventArgs e)
        {
            // On a fresh profile this creates both folders. The separate check below covers a
            // profile where ISVW3 exists but temp was removed.
            if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ISVW3"))
            {
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ISVW3");
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ISVW3\temp");
            }

            if(!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ISVW3\temp"))
            {
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ISVW3\temp");
            }

            // A pack URI with application:,,, resolves to a resource compiled into the application
            // assembly, not to a file on disk.
            Uri iconUri = new Uri("pack://application:,,,/Icons/apple-touch-icon-precomposed.png", UriKind.RelativeOrAbsolute);

           base.OnStartup(e);

            // The catalog collects exported parts from the assemblies in the application's base
            // directory; IViewModel must be exported from one of them.
            var catalog = new ApplicationCatalog();

            var container = new CompositionContainer(catalog);

            // The window constructor reads the startup arguments for the debug flag, so the window
            // must exist before composition copies that flag into the view model.
            mainWindow = new MainWindow(e);
            mainWindow.Title = ViewModel.titel;

            mainWindow.Icon = BitmapFrame.Create(iconUri);

            // Adding the existing window as a part makes Compose set its [Import] ViewModel
            // property. Compose fails if no single matching IViewModel export is found.
            CompositionBatch batch = new CompositionBatch();
            batch.AddPart(mainWindow);
            container.Compose(batch);

            // The window is shown only after composition, so its DataContext is already set when
            // it first renders.
            mainWindow.Show();
        }


        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
            mainWindow.Close();
        }


        //Logfileerstellung
        private void OnDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // The dialog text is the exception message followed by a German hint that points to
            // the log file.
            string errorMessage = string.Format("{0} Weitere Informationen finden Sie im Log-File unter %appdata%/ISVW3/logfile.txt", e.Exception.Message);
            StreamWriter log;
            // If the log file is missing, the StreamWriter creates it. Otherwise AppendText keeps
            // the earlier entries and writes after them.
            if (!File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ISVW3" + @"\logfile.txt"))
            {
                log = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ISVW3" + @"\logfile.txt");
            }
            else
            {
                log = File.AppendText(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ISVW3" + @"\logfile.txt");
            }
            // The finally block closes the stream even if a write throws, so the file is not left
            // open for the next exception.
            try
            {
                // Write to the file:
                log.WriteLine("AppVersion:" + ViewModel.titel);
                log.WriteLine("Data Time:" + DateTime.Now.ToString());
                log.WriteLine("Framework Version:" + Environment.Version.ToString());
                log.WriteLine("Windows Version:" + Environment.OSVersion.ToString());
                log.WriteLine("Exception Name:" + errorMessage);
                log.WriteLine("Exception Name:" + e.Exception.StackTrace);
                // After the fixed fields, the output of exHandler.GetExceptionMessages for the
                // exception is appended as the last line of the entry.
                log.WriteLine(exHandler.GetExceptionMessages(e.Exception, ""));
            }
            finally
            {
                // Close the stream:
                log.Close();
            }


            // Marking the exception handled keeps the application running after the user dismisses
            // the dialog.
            e.Handled = true;
            MessageBox.Show(errorMessage, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        private void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            // ExceptionObject is typed as object, and the cast expects an Exception.
            Exception e = (Exception)args.ExceptionObject;
            string errorMessage = string.Format("{0} Weitere Informationen finden Sie im Log-File unter %appdata%/ISVW3/logfile.txt", e.Message);
            StreamWriter log;
            // Writes the same entry layout as the dispatcher handler, so both kinds of failure end
            // up in one file.
            if (!File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ISVW3" + @"\logfile.txt"))
            {
                log = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ISVW3" + @"\logfile.txt");
            }
            else
            {
                log = File.AppendText(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ISVW3" + @"\logfile.txt");
            }

            try
            {
                // Write to the file:
                log.WriteLine("AppVersion:" + ViewModel.titel);
                log.WriteLine("Data Time:" + DateTime.Now.ToString());
                log.WriteLine("Framework Version:" + Environment.Version.ToString());
                log.WriteLine("Windows Version:" + Environment.OSVersion.ToString());
                log.WriteLine("Exception Name:" + errorMessage);
                log.WriteLine("Exception Name:" + e.StackTrace);
                log.WriteLine(exHandler.GetExceptionMessages(e, ""));
            }
            finally
            {
                // Close the stream:
                log.Close();
            }

            // This event has no Handled flag, so the handler can only report the failure.
            MessageBox.Show(errorMessage, "Error", MessageBoxButton.OK, MessageBoxImage.Error);

        }
    }
}
