/*
 * Maps GPU file names to a type label, and also maps the same names with a ".old" suffix. GetType
 * looks up a file name and returns its label, or null for any name that is not listed. The lookup
 * uses the default string comparer, so it is exact and case-sensitive. For example, "gpu001.txt"
 * returns null.
 */
using System.Collections.Generic;

namespace timetableWatcher_V3
{
    static class gpudict
    {
        /// <summary>
        /// Each of the 21 GPU file names appears twice, plain and with ".old", and both map to the
        /// same label. This way a current file and its older copy resolve to one type. The
        /// collection initializer calls Add, so a repeated key throws when the class is first used.
        /// </summary>
        static Dictionary<string, string> _dict = new Dictionary<string, string>()
        {
            //new
           {"GPU001.TXT", "timetable"},
           {"GPU002.TXT", "lessons"},
           {"GPU003.TXT", "classes"},
           {"GPU004.TXT", "teacher"},
           {"GPU005.TXT", "rooms"},
           {"GPU006.TXT", "noun"},
           {"GPU007.TXT", "departments"},
           {"GPU008.TXT", "qualification"},
           {"GPU009.TXT", "pausenaufsicht"},
           {"GPU010.TXT", "students"},
           {"GPU011.TXT", "stundentafel"},
           {"GPU012.TXT", "absenzgruende"},
           {"GPU013.TXT", "absenzen"},
           {"GPU014.TXT", "changes"},
           {"GPU015.TXT", "kurswahl"},
           {"GPU016.TXT", "zeitwuensche"},
           {"GPU017.TXT", "klausuren"},
           {"GPU018.TXT", "ferien"},
           {"GPU019.TXT", "unterrichtsfg."},
           {"GPU020.TXT", "anrechnungen"},
           {"GPU021.TXT", "anrechungsgruende"},

            //old
            {"GPU001.TXT.old", "timetable"},
           { "GPU002.TXT.old", "lessons"},
           { "GPU003.TXT.old", "classes"},
           { "GPU004.TXT.old", "teacher"},
           { "GPU005.TXT.old", "rooms"},
           { "GPU006.TXT.old", "noun"},
           { "GPU007.TXT.old", "departments"},
           { "GPU008.TXT.old", "qualification"},
           { "GPU009.TXT.old", "pausenaufsicht"},
           { "GPU010.TXT.old", "students"},
           { "GPU011.TXT.old", "stundentafel"},
           { "GPU012.TXT.old", "absenzgruende"},
           { "GPU013.TXT.old", "absenzen"},
           { "GPU014.TXT.old", "changes"},
           { "GPU015.TXT.old", "kurswahl"},
           { "GPU016.TXT.old", "zeitwuensche"},
           { "GPU017.TXT.old", "klausuren"},
           { "GPU018.TXT.old", "ferien"},
           { "GPU019.TXT.old", "unterrichtsfg."},
           { "GPU020.TXT.old", "anrechnungen"},
           { "GPU021.TXT.old", "anrechungsgruende"},
        };


        /// <summary>
        /// Worked examples: "GPU014.TXT.old" returns "changes", while "GPU022.TXT" or a full path
        /// such as "C:\\x\\GPU001.TXT" returns null. The caller must therefore pass the bare file
        /// name.
        /// </summary>
        public static string GetType(string filename)
        {
            if (_dict.TryGetValue(filename, out string type))
            {
                return type;
            }
            else
            {
                return null;
            }
        }
    }
}
