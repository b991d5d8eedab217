// Stand-in for Plugin.Messaging: the e-mail messenger. The phone's mail app is the host: a sent mail is
// shown as a notice (to, subject, body, attachments). Android.App.Host.MailAppInstalled says if there is one.
using System.Collections.Generic;
using Android.App;

namespace Plugin.Messaging
{
    public static class CrossMessaging
    {
        public static MessagingImplementation Current { get; } = new MessagingImplementation();
    }

    public class MessagingImplementation
    {
        public EmailTask EmailMessenger { get; } = new EmailTask();
    }

    public class EmailTask
    {
        public bool CanSendEmail => Host.MailAppInstalled;

        public bool CanSendEmailAttachments => Host.MailAppInstalled;

        /// <summary>
        /// Nothing is sent here: the mail is only shown as a host notice, with attachments by path.
        /// </summary>
        public void SendEmail(EmailMessage email)
        {
            var text = "email: to " + string.Join(", ", email.Recipients) + "; subject: " + email.Subject + "; body: " + email.Message;
            if (email.Attachments.Count > 0)
                text += "; attachments: " + string.Join(", ", email.Attachments);
            Host.AddNotice(text);
        }
    }

    public class EmailMessage
    {
        public List<string> Recipients { get; } = new List<string>();
        public string Subject { get; set; }
        public string Message { get; set; }
        public List<string> Attachments { get; } = new List<string>();
    }

    public class EmailMessageBuilder
    {
        readonly EmailMessage _message = new EmailMessage();

        public EmailMessageBuilder To(string to)
        {
            _message.Recipients.Add(to);
            return this;
        }

        public EmailMessageBuilder Subject(string subject)
        {
            _message.Subject = subject;
            return this;
        }

        public EmailMessageBuilder Body(string body)
        {
            _message.Message = body;
            return this;
        }

        /// <summary>
        /// contentType is ignored here; only the path is kept.
        /// </summary>
        public EmailMessageBuilder WithAttachment(string filePath, string contentType)
        {
            _message.Attachments.Add(filePath);
            return this;
        }

        public EmailMessage Build() => _message;
    }
}
