namespace PrineRo.Common.Global.Preferences
{
    /// <summary>
    /// Immutable. Null strings are stored as empty strings, and the port is taken as given.
    /// </summary>
    public sealed class PreferencesSmtp
    {
        public string Host { get; }

        public int Port { get; }

        public string FromMailbox { get; }

        public string Username { get; }

        public string Password { get; }

        public bool AcceptAnyCertificate { get; }

        public PreferencesSmtp(string host, int port, string fromMailbox, string username, string password, bool acceptAnyCertificate)
        {
            Host = host ?? string.Empty;
            Port = port;
            FromMailbox = fromMailbox ?? string.Empty;
            Username = username ?? string.Empty;
            Password = password ?? string.Empty;
            AcceptAnyCertificate = acceptAnyCertificate;
        }
    }
}
