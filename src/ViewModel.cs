using System.ComponentModel.Composition;

namespace timetableWatcher_V3
{
    /// <summary>
    /// The part that MainWindow imports; titel is the window title, set before Compose, and the
    /// AppVersion line of the crash log.
    /// </summary>
    [Export(typeof(IViewModel))]
    public class ViewModel : IViewModel
    {
        public static string titel = "timetableWatcher V3";

        public bool Debug { get; set; }
    }
}
