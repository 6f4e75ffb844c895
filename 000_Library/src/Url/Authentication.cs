namespace Library.Url
{
    /// <summary>
    /// How requests to an address authenticate: a mode (such as "Basic") and its value.
    /// </summary>
    public sealed class Authentication
    {
        public static readonly Authentication None = new Authentication(string.Empty, string.Empty);

        public Authentication(string mode, string value)
        {
            Mode = mode;
            Value = value;
        }

        public string Mode { get; }

        public string Value { get; }
    }
}
