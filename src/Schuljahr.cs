/*
 * Holds one process-wide string array, set and read through Akt_schuljahr.
 */
namespace timetableWatcher_V3
{
    public static class Schuljahr
    {
        private static string[] akt_schuljahr;
        public static string[] Akt_schuljahr
        {
            set
			{
                if (akt_schuljahr == null)
                {
                    akt_schuljahr = new string[2];
                }
                    // The array passed in is stored as it is, so a null value leaves the property
                    // null.
                    akt_schuljahr = value;
            }

            get
			{
                return akt_schuljahr;
			}
        }
    }
}
