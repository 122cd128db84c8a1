/*
 * Plain settings holder with twenty-one read-write boolean flags and five read-write strings, with
 * no logic of its own.
 */
namespace timetableWatcher_V3
{
    class UserSettings
    {
        /// <summary>
        /// Each flag is false until something sets it, since nothing here gives a default.
        /// </summary>
        public bool Gpu001 { get; set; }
        public bool Gpu002 { get; set; }
        public bool Gpu003 { get; set; }
        public bool Gpu004 { get; set; }
        public bool Gpu005 { get; set; }
        public bool Gpu006 { get;  set; }
        public bool Gpu007 { get;  set; }
        public bool Gpu008 { get;  set; }
        public bool Gpu009 { get; set; }
        public bool Gpu010 { get; set; }
        public bool Gpu011 { get; set; }
        public bool Gpu012 { get; set; }
        public bool Gpu013 { get; set; }
        public bool Gpu014 { get; set; }
        public bool Gpu015 { get; set; }
        public bool Gpu016 { get; set; }
        public bool Gpu017 { get; set; }
        public bool Gpu018 { get; set; }
        public bool Gpu019 { get; set; }
        public bool Gpu020 { get; set; }
        public bool Gpu021 { get; set; }

        /// <summary>
        /// The string settings start as null, so any reader that runs before they are assigned must
        /// handle null.
        /// </summary>
        public string Token { get; set; }
        public string UntisPfad { get; set; }
        public string UntisGpn { get; set; }
        public string GpnVersion { get; set; }
        public string Schulnummer { get; set; }
        
        
    }
}
