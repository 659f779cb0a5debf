/*
 * Keeps a preview count and a print count and stores them together as the user value "Status"
 * through C_Functions. Save and Load share one layout, with the print count first.
 */
namespace Envelomat
{
    /// <summary>
    /// Summary description for C_PrintCounter.
    /// </summary>
    public class C_PrintCounter
    {
        public C_PrintCounter()	{}

        /// <summary>
        /// Print-Counter
        /// </summary>
        private int _print;
        public int Print
        {
            get { return _print; }
            set { _print = value; }
        }

        /// <summary>
        /// Preview-Counter
        /// </summary>
        private int _preview;
        public int  Preview
        {
            get { return _preview; }
            set { _preview = value; }
        }
        public override string ToString()
        {
            return string.Format("Preview={0}, Print={1}", _preview, _print);
        }

        /// <summary>
        /// Save the PrintCounter to Database
        /// </summary>
        public void Save()
        {
            try
            {
                // The indices swap the arguments, so Preview=3, Print=7 is stored as "7;3". Errors
                // from the store are swallowed.
                string str = string.Format("{1};{0}", _preview, _print);
                C_Functions.SetUserValue("Status", str);
            }
            catch{}
        }

        /// <summary>
        /// Load the PrintCounter from Database
        /// </summary>
        public void Load()
        {
            try
            {
                string str =C_Functions.GetUserValueString("Status", "");
                string[] data = str.Split(';');
                // A missing or empty value makes data[1] throw before any field changes, so both
                // counts stay as they were.
                _preview = int.Parse(data[1]);
                _print = int.Parse(data[0]);
            }
            catch{}
        }
    }
}
