namespace PrineRo.Entities.Settings
{
    public class SmtpSettings : BaseSettingsAsset
    {
        public string Server { get; set; }

        /// <summary>
        /// 0 until set; no default port is chosen here.
        /// </summary>
        public int Port { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public string FromMailbox { get; set; }

        public bool AcceptAnyCertificate { get; set; }
    }
}
