namespace CommunicationComponents
{
    /// <summary>
    /// A named value that a page in the ServerBrowser asks the host for or hands to it. A handler
    /// that answers sets Value, Valid and Handled.
    /// </summary>
    public class ProviderContent
    {
        public ProviderContent(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public string Value { get; set; }

        public bool Valid { get; set; }

        public bool Handled { get; set; }
    }
}
