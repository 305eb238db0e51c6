namespace HotKeys2
{// to pass a single eventarg variable with 2 parameters
    /// <summary>
    /// Parameter1 and Parameter2 have no fixed meaning here; sender and handler must agree on it.
    /// </summary>
    public class Event2Parameters
    {
        public string Parameter1 { get; set; }
        public int Parameter2 { get; set; }
    }
}
