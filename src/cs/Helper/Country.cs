namespace cs
{
    /// <summary>
    /// A country
    /// </summary>
    public class Country
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Country()
        {
            // Defaults keep Name and Filename non-null and Load false, so a new country is not
            // loaded until the flag is set.
            id = 0;
            name = "";
            filename = "";
            load = false;
        }

        private int id;
        /// <summary>
        /// Country ID
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        private string name;
        /// <summary>
        /// Name of country
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string filename;
        /// <summary>
        /// File name of country map
        /// </summary>
        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }
        private bool load;
        /// <summary>
        /// Tells whether the country file has tob be loaded
        /// </summary>
        public bool Load
        {
            get { return load; }
            set { load = value; }
        }
        /// <summary>
        /// Text representation ofcountry
        /// </summary>
        /// <returns>country name plus file name</returns>
        public override string ToString()
        {
            // Example: name "X" and filename "x.map" give "X (x.map)". With the defaults this
            // returns " ()".
            return name + " (" + filename + ")";
        }
    }
}
