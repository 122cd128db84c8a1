/*
 * Holds a single path string, set in the constructor and writable afterwards.
 */
namespace timetableWatcher_V3
{
    public class U_pfad
    {

        public U_pfad(string s)
        {
            this.Pfad = s;
        }


        public string Pfad { get; set; }

    }
}
