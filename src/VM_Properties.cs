/*
 * Plain holder for two SolidColorBrush values, an int Cb_index and a string Schulnummer, with no
 * logic.
 */
using System.Windows.Media;

namespace timetableWatcher_V3
{
    class VM_Properties
    {
        public SolidColorBrush Bt_untis_bg { get; set; }
        public SolidColorBrush Bt_gpn_bg { get; set; }
        public int Cb_index { get; set; }

        public string Schulnummer { get; set; }
    }
}
