// Stand-in for Plugin.Messaging: the e-mail messenger. The phone's mail app is the host: a sent mail is
// shown as a notice (to, subject, body, attachments). Android.App.Host.MailAppInstalled says if there is one.
using System.Collections.Generic;
using System.Linq;
using Android.App;

namespace Plugin.Messaging
{
    public static class CrossMessaging
    {
        public static IMessaging Current { get; } = new Messaging();

        class Messaging : IMessaging
        {
            public IEmailTask EmailMessenger { get; } = new EmailTask();
        }
    }

    public interface IMessaging
    {
        IEmailTask EmailMessenger { get; }
    }

    public interface IEmailTask
    {
        bool CanSendEmail { get; }
        bool CanSendEmailAttachments { get; }
        void SendEmail(IEmailMessage email);
    }

    public interface IEmailMessage
    {
        List<string> Recipients { get; }
        string Subject { get; }
        string Message { get; }
        List<EmailAttachment> Attachments { get; }
    }

    public class EmailAttachment
    {
        public EmailAttachment(string filePath, string contentType)
        {
            FilePath = filePath;
            ContentType = contentType;
        }

        public string FilePath { get; }
        public string ContentType { get; }
    }

    class EmailTask : IEmailTask
    {
        public bool CanSendEmail => Host.MailAppInstalled;

        public bool CanSendEmailAttachments => Host.MailAppInstalled;

        public void SendEmail(IEmailMessage email)
        {
            if (!CanSendEmail)
                return;
            var text = "email: to " + string.Join(", ", email.Recipients) + "; subject: " + email.Subject + "; body: " + email.Message;
            if (email.Attachments.Count > 0)
                text += "; attachments: " + string.Join(", ", email.Attachments.Select(a => a.FilePath));
            Host.AddNotice(text);
        }
    }

    public class EmailMessageBuilder
    {
        readonly ComposedMail _message = new ComposedMail();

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

        public EmailMessageBuilder WithAttachment(string filePath, string contentType)
        {
            _message.Attachments.Add(new EmailAttachment(filePath, contentType));
            return this;
        }

        public IEmailMessage Build() => _message;

        class ComposedMail : IEmailMessage
        {
            public List<string> Recipients { get; } = new List<string>();
            public string Subject { get; set; }
            public string Message { get; set; }
            public List<EmailAttachment> Attachments { get; } = new List<EmailAttachment>();
        }
    }
}
