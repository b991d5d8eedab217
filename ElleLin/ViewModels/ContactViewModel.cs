/*
 * Supplies the contact page with translated regional address text, a mailto link and a command
 * that opens a prefilled feedback email.
 */
using System.Windows.Input;
using ElleLin.Resx;
using Plugin.Messaging;
using Xamarin.Forms;

namespace ElleLin.ViewModels
{
    class ContactViewModel : BaseViewModel
    {
        public ContactViewModel()
        {
            this.Title = "help_contact_us".Translate();
        }

        public string EMailHTML
        {
            get
            {
                // The translated feedback address is used both as the mailto target and as the
                // visible link text.
                return "<html><body>" +
                       "<a href = \"mailto:" + "send_fb_email".Translate() + "\">" + "send_fb_email".Translate() + "</a>" +
                       "</body></html>";
            }
        }

        public string na_add
        {
            // The translated text holds literal backslash-n pairs, and each pair becomes a real
            // newline so the address spreads over several lines.
            get { return "na_add".Translate().Replace("\\n", "\n"); }
        }

        public string eu_add
        {
            get { return "eu_add".Translate().Replace("\\n", "\n"); }
        }

        public string ap_add
        {
            get { return "ap_add".Translate().Replace("\\n", "\n"); }
        }

        public ICommand ClickEmailCommand
        {
            get { return new Command(ExecuteClickEmailCommand); }
        }

        void ExecuteClickEmailCommand()
        {
            var emailMessenger = CrossMessaging.Current.EmailMessenger;
            // On a device that can't send mail, the command does nothing and shows nothing.
            if (emailMessenger.CanSendEmail)
            {
                // Recipient, subject and body all come from translated strings, with the app name
                // appended to the subject and the body.
                var emailMessageBuilder = new EmailMessageBuilder()
                    .To("send_fb_email".Translate())
                    .Subject("send_fb".Translate() + " ElleLin")
                    .Body("send_fb".Translate() + " ElleLin");
                emailMessenger.SendEmail(emailMessageBuilder.Build());
            }
        }
    }
}
