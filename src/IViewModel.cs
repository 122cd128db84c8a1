/*
 * Declares the contract exported by ViewModel: one settable Debug flag.
 */
namespace timetableWatcher_V3
{
    public interface IViewModel
    {
        bool Debug { get; set; }
    }
}
