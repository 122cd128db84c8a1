using System.ComponentModel.Composition;

namespace timetableWatcher_V3
{
    /// <summary>
    /// The part that MainWindow imports; titel is read before Compose as the window title.
    /// </summary>
    [Export(typeof(IViewModel))]
    public class ViewModel : IViewModel
    {
        public static string titel = "timetableWatcher V3";

        public bool Debug { get; set; }
    }
}
