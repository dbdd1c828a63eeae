using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Threading.Tasks;
using PrineRo.Common.Extensions;
using PrineRo.Common.Global.Logging;
using MailKit;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;
using PreferencesSmtp = PrineRo.Common.Global.Preferences.PreferencesSmtp;
using SmtpClient = MailKit.Net.Smtp.SmtpClient;

namespace PrineRo.Common.Helpers
{
    /// <summary>
    /// Static helper that sends mail through MailKit. System.Net.Mail types build the message, and
    /// MimeMessage.CreateFromMailMessage converts it before sending.
    /// </summary>
    public static class MailHelper
    {
        private static readonly ILog Logger = AppLogger.GetForCurrentClass();

        public const char MailAddressSeparator = ',';

        public static void Send(
            string from,
            string to,
            string subject,
            string body,
            PreferencesSmtp preferences)
        {
            // This overload passes `to` straight to the MailMessage constructor instead of
            // splitting it on MailAddressSeparator.
            using (var message = new MailMessage(from, to, subject, body))
            {
                Send(message, SmtpSettings.Create(preferences));
            }
        }

        public static void Send(
            string from,
            string to,
            string subject,
            string body,
            PreferencesSmtp preferences,
            MemoryStream attachmentStream,
            string attachmentName)
        {
            // The attachment wraps the caller's stream and is disposed in finally, whether sending
            // returns or throws.
            Attachment attachment = null;
            try
            {
                // A null stream sends the mail without an attachment.
                if (attachmentStream != null)
                {
                    attachment = new Attachment(attachmentStream, attachmentName);
                }

                Send(from, to, subject, body, preferences, attachment);
            }
            finally
            {
                attachment?.Dispose();
            }
        }

        public static void Send(
            string from,
            string to,
            string subject,
            string body,
            PreferencesSmtp preferences,
            FileAttachment fileAttachment)
        {
            // CreateAttachment returns null for a null FileAttachment, and using accepts a null
            // resource.
            using (var attachment = CreateAttachment(fileAttachment))
            {
                Send(from, to, subject, body, preferences, attachment);
            }
        }

        /// <summary>
        /// Send failures are logged by the private SendSafe and not thrown. Failures while building
        /// the attachment or message happen outside that catch and still throw.
        /// </summary>
        public static void SendSafe(
            string from,
            string to,
            string subject,
            string body,
            SmtpSettings smtpSettings,
            FileAttachment fileAttachment)
        {
            var attachment = CreateAttachment(fileAttachment);
            try
            {
                using (var message = CreateMailMessage(from, to, subject, body, attachment))
                {
                    SendSafe(MimeMessage.CreateFromMailMessage(message), smtpSettings);
                }
            }
            finally
            {
                attachment?.Dispose();
            }
        }

        /// <summary>
        /// Returns null when there is nothing to attach. The Attachment constructor reads the file,
        /// so a missing path throws here.
        /// </summary>
        private static Attachment CreateAttachment(FileAttachment fileAttachment)
        {
            if (fileAttachment == null)
            {
                return null;
            }

            Attachment attachment = null;
            try
            {
                attachment = new Attachment(fileAttachment.Filepath) { Name = fileAttachment.Name };
                return attachment;
            }
            catch
            {
                attachment?.Dispose();
                throw;
            }
        }

        /// <summary>
        /// The message stays owned here until it is returned. On any failure it is disposed before
        /// the exception is rethrown.
        /// </summary>
        private static MailMessage CreateMailMessage(
            string from,
            string to,
            string subject,
            string body,
            Attachment attachment)
        {
            MailMessage message = null;
            try
            {
                message = new MailMessage();
                message.From = new MailAddress(from);

                var addresses = to.Split(new[] { MailAddressSeparator }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var address in addresses)
                {
                    message.To.Add(address);
                }

                message.Subject = subject;
                message.Body = body;
                if (attachment != null)
                {
                    message.Attachments.Add(attachment);
                }

                return message;
            }
            catch
            {
                message?.Dispose();
                throw;
            }
        }

        public static void Send(
            string from,
            string to,
            string subject,
            string body,
            PreferencesSmtp preferences,
            Attachment attachment)
        {
            using (var message = CreateMailMessage(from, to, subject, body, attachment))
            {
                Send(message, SmtpSettings.Create(preferences));
            }
        }

        /// <summary>
        /// Name is the attachment's display name, and Filepath is the file read from disk.
        /// </summary>
        public sealed class FileAttachment
        {
            public string Name { get; }

            public string Filepath { get; }

            public FileAttachment(string name, string filepath)
            {
                Name = name;
                Filepath = filepath;
            }
        }

        public sealed class SmtpSettings
        {
            public string Server { get; }

            public int Port { get; }

            public string Username { get; }

            public string Password { get; }

            public bool AcceptAnyCertificate { get; }

            public SmtpSettings(
                string server,
                int port,
                string username,
                string password,
                bool acceptAnyCertificate)
            {
                Server = server;
                Port = port;
                Username = username;
                Password = password;
                AcceptAnyCertificate = acceptAnyCertificate;
            }

            public static SmtpSettings Create(
                PreferencesSmtp preferences,
                bool acceptAnyCertificate)
            {
                return new SmtpSettings(
                    server: preferences.Host,
                    port: preferences.Port,
                    username: preferences.Username,
                    password: preferences.Password,
                    acceptAnyCertificate: preferences.AcceptAnyCertificate);
            }

            public static SmtpSettings Create(PreferencesSmtp preferences)
            {
                return Create(preferences, preferences.AcceptAnyCertificate);
            }
        }

        /// <summary>
        /// Passes a null message, so this only connects, authenticates and disconnects. Any
        /// exception is logged and reported as false.
        /// </summary>
        public static async Task<bool> TestConnection(SmtpSettings smtpSettings)
        {
            try
            {
                await SendAsync(null, smtpSettings);
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Test connection failed.");
                return false;
            }
        }

        /// <summary>
        /// Sends a plain-text message from the mailbox to itself. An unparsable address makes
        /// MailboxAddress.Parse throw, which is caught and reported as false.
        /// </summary>
        public static async Task<bool> SendTestEmail(
            string fromMailbox,
            SmtpSettings smtpSettings)
        {
            try
            {
                var message = new MimeMessage();
                message.From.Add(MailboxAddress.Parse(fromMailbox));
                message.To.Add(MailboxAddress.Parse(fromMailbox));
                message.Subject = "CALVANIX Test Message";
                message.Body = new TextPart("plain")
                {
                    Text = "This is an e-mail message sent automatically by " +
                           "CALVANIX while testing your smtp setting.",
                };
                await SendAsync(message, smtpSettings);
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Sending test email failed.");
                return false;
            }
        }

        /// <summary>
        /// MailKit sends only MimeMessage, so the System.Net.Mail message is converted first.
        /// </summary>
        private static void Send(MailMessage message, SmtpSettings smtpSettings)
        {
            Send(MimeMessage.CreateFromMailMessage(message), smtpSettings);
        }

        /// <summary>
        /// The certificate callback must be set before Connect, because the TLS handshake happens
        /// while connecting. XOAUTH2 can only be removed after Connect, which fills
        /// AuthenticationMechanisms from the server's reply, and it must be removed before
        /// Authenticate.
        /// </summary>
        private static void Send(MimeMessage message, SmtpSettings smtpSettings)
        {
            using (var client = new SmtpClient())
            {
                if (smtpSettings.AcceptAnyCertificate)
                {
                    // Returning true accepts whatever certificate the server presents. This
                    // applies only when AcceptAnyCertificate is set.
                    client.ServerCertificateValidationCallback = delegate
                    {
                        return true; // This will allow any cert.
                    };
                }

                // With Auto, MailKit uses SSL on connect for port 465. Otherwise it uses STARTTLS
                // when the server offers it.
                client.Connect(
                    host: smtpSettings.Server,
                    port: smtpSettings.Port,
                    options: SecureSocketOptions.Auto);

                // Keeps MailKit from choosing XOAUTH2 for a username/password login.
                DisableXOAUTH2(client);
                Authenticate(client, smtpSettings.Username, smtpSettings.Password);

                client.Send(message);
                // quit: true sends QUIT before the socket closes.
                client.Disconnect(quit: true);
            }
        }

        /// <summary>
        /// Failures are logged and swallowed, so callers get no signal whether the mail went out.
        /// </summary>
        private static void SendSafe(MimeMessage message, SmtpSettings smtpSettings)
        {
            try
            {
                Send(message, smtpSettings);
                Logger.Info($"Email '{message.Subject}' was successfully sent to {message.To}.");
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Email '{message.Subject}' was not sent to {message.To}. Reason: {e.Message}.");
            }
        }

        /// <summary>
        /// Async twin of the sync Send. A null message skips sending, which TestConnection relies
        /// on.
        /// </summary>
        private static async Task SendAsync(MimeMessage message, SmtpSettings smtpSettings)
        {
            using (var client = new SmtpClient())
            {
                if (smtpSettings.AcceptAnyCertificate)
                {
                    client.ServerCertificateValidationCallback = delegate
                    {
                        return true; // This will allow any cert.
                    };
                }

                await client.ConnectAsync(
                    host: smtpSettings.Server,
                    port: smtpSettings.Port,
                    options: SecureSocketOptions.Auto);

                DisableXOAUTH2(client);
                await AuthenticateAsync(client, smtpSettings.Username, smtpSettings.Password);

                if (message != null)
                {
                    await client.SendAsync(message);
                }

                await client.DisconnectAsync(quit: true);
            }
        }

        /// <summary>
        /// Skips login when the server advertises no AUTH. A blank username uses NTLM with the
        /// process's Windows credentials; otherwise it uses username and password.
        /// </summary>
        private static void Authenticate(SmtpClient client, string smtpUserName, string smtpPassword)
        {
            // Authenticate only if server supports authentication
            var serverDoesNotSupportAuthentication = (client.Capabilities & SmtpCapabilities.Authentication) == 0;
            if (serverDoesNotSupportAuthentication)
            {
                return;
            }

            if (smtpUserName.IsNullOrWhiteSpace())
            {
                AuthenticateNTLM(client);
            }
            else
            {
                client.Authenticate(smtpUserName, smtpPassword);
            }
        }

        private static async Task AuthenticateAsync(SmtpClient client, string smtpUserName, string smtpPassword)
        {
            // Authenticate only if server supports authentication
            var serverDoesNotSupportAuthentication = (client.Capabilities & SmtpCapabilities.Authentication) == 0;
            if (serverDoesNotSupportAuthentication)
            {
                return;
            }

            if (smtpUserName.IsNullOrWhiteSpace())
            {
                // The NTLM login runs synchronously here, as in Authenticate.
                AuthenticateNTLM(client);
            }
            else
            {
                await client.AuthenticateAsync(smtpUserName, smtpPassword);
            }
        }

        /// <summary>
        /// Clearing the list first leaves NTLM as the only mechanism MailKit may choose.
        /// DefaultNetworkCredentials are those of the current security context.
        /// </summary>
        private static void AuthenticateNTLM(IMailService client)
        {
            client.AuthenticationMechanisms.Clear();
            client.AuthenticationMechanisms.Add("NTLM");
            client.Authenticate(CredentialCache.DefaultNetworkCredentials);
        }

        private static void DisableXOAUTH2(SmtpClient client)
        {
            client.AuthenticationMechanisms.Remove("XOAUTH2");
        }
    }
}
