/*
 * Builds a support email with device details and the app and TPSDK logs zipped into one file, and
 * deletes either set of logs on request. SendLogFile gets the TPSDK folder from the
 * ReceiverManager registered with DependencyService and zips every log. It then picks an
 * attachment from the zip result, the zip size and what the mail client supports.
 */
using System.Collections.Generic;
using System.IO;
using Plugin.Messaging;
using ElleLin.Models;
using Xamarin.Forms;
using System.Linq;


namespace ElleLin.Services
{
    public class SupportManager
    {


        /// <summary>
        /// Returns all existing Tdl log files  + a new support file with some basic info about device settings
        /// </summary>
        public void SendLogFile()
        {
            LOG.i("Sending log files...");
            IOsSpecific osSpecific = DependencyService.Get<IOsSpecific>();

            string bodyMessage = "Hi Trimble Support,";
            bodyMessage += "\n\n";
            bodyMessage += "I have a question: ... ... ... ";
            bodyMessage += "\n\n";
            bodyMessage += "My system details are:";
            bodyMessage += "\n";
            bodyMessage += "   ElleLin version: " + osSpecific.AppVersion + "\n";
            bodyMessage += "   " + osSpecific.OSVersion + "\n";
            bodyMessage += "   Device: " + osSpecific.DeviceName + "\n";
            bodyMessage += "\n";
            bodyMessage += "My issue is: ... ... ... ";

            var storageLocation = osSpecific.StorageLocation;
            // The two app log files are listed by fixed path, and every file in the TPSDK log
            // folder is added after them.
            var logFileList = new List<FileInfo>
                              {
                                  new FileInfo(storageLocation + "/Trimble/ElleLin/ElleLin_Log.txt"),
                                  new FileInfo(storageLocation + "/Trimble/ElleLin/ElleLin_Log.old.txt")
                              };
            foreach (var tpsdkFile in Directory.GetFiles(DependencyService.Get<ReceiverManager>().GetTpsdkLogFilePath()))
            {
                logFileList.Add(new FileInfo(tpsdkFile));
            }

            string fileName = Path.Combine(storageLocation, "EmailSupportData.zip");
            var fileInfo = new FileInfo(fileName);
            var compressor = new Compress(logFileList, fileInfo);
            bool zipResult = compressor.Zip();
            // The limit is 24 × 1024 × 1024 = 25,165,824 bytes. Because of the && the size is read
            // only when zipping succeeded.
            bool tooBigForApi = zipResult && fileInfo.Length > 24L * 1024 * 1024;

            // view the email client on the users device available for message composition
            var emailMessenger = CrossMessaging.Current.EmailMessenger;
            if (emailMessenger.CanSendEmail)
            {
                // The note is added only when a zip exists but cannot be attached. Example: a
                // 30,408,704-byte zip of 5 files appends " (29.0Mb in 5 files)". A failed zip adds
                // no note.
                if (zipResult && (!emailMessenger.CanSendEmailAttachments | tooBigForApi))
                {
                    bodyMessage += "\n";
                    bodyMessage += "NOTE - Unable to attach logs!!";
                    string attachedFileInformation = $" ({fileInfo.Length / (1024.0 * 1024):f1}Mb in {logFileList.Count} files)";
                    bodyMessage += attachedFileInformation;
                    LOG.e("Unable to attach logs!!" + attachedFileInformation);
                }

                // send the email message
                var builder = new EmailMessageBuilder()
                    .To("send_fb_email".Translate())
                    .Subject("TDL related support")
                    .Body(bodyMessage);

                // Under the limit the zip is attached; over it, only the main app log text file
                // is. Nothing is attached when zipping failed or the client cannot attach files.
                if (zipResult && emailMessenger.CanSendEmailAttachments)
                {
                    if (!tooBigForApi)
                    {
                        builder = builder.WithAttachment(fileName, "zip");
                    }
                    else
                    {
                        builder = builder.WithAttachment(Path.Combine(storageLocation, "Trimble/ElleLin/ElleLin_Log.txt"), "txt");
                    }
                }
                emailMessenger.SendEmail(builder.Build());

                LOG.e("Email Sent");
            }
            else
            {
                // email not sent, can't send email from the device
                LOG.e("Unable to Send Email.");
            }
        }

        public void ExecuteDeleteTdlLogFiles(object obj)
        {
            var storageLocation = DependencyService.Get<IOsSpecific>().StorageLocation;
            // Only files directly inside the app log folder are removed. A file that cannot be
            // deleted is skipped, and the alert is still shown.
            foreach (var file in Directory.GetFiles(storageLocation + "/Trimble/ElleLin"))
            {
                try
                {
                    File.Delete(file);
                }
                catch { }
            }

            DependencyService.Get<IMessage>().ShortAlert("TDL log files deleted");
        }

        public void ExecuteDeleteTpsdkLogFiles(object obj)
        {
            // GetTpsdkLogFilePath creates the folder if it is missing, so listing it does not fail
            // before any TPSDK log exists. Undeletable files are skipped the same way.
            foreach (var file in Directory.GetFiles(DependencyService.Get<ReceiverManager>().GetTpsdkLogFilePath()))
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch { }
                }

            DependencyService.Get<IMessage>().ShortAlert("TPSDK log files deleted");
        }

       

        
    }
}
