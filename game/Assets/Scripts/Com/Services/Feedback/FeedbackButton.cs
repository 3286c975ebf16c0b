/*
 * A scroll-area button that opens a prefilled feedback mail through the Android social gate. The
 * subject identifies the app and build, and the body holds device details below a prompt.
 */
using Assets.Scripts.Com;
using System;
using UnityEngine;

namespace Assets.Scripts.Com.Services.Feedback
{
    public class FeedbackButton : ScrollableAreaButton
    {
        private const string CytaVanFeedbackEmailAdress = "support@feedback.example";

        /// <summary>
        /// Placeholders are category, app name, bundle version, locale tag and app id.
        /// </summary>
        private const string SubjectFormat = "[{0}] \"{1}\", v{2} ({3}) [{4}]";

        private const string BodyFormat = "{0} \n\n\n ________________________________ \n {1} \n\n {2} {3} {4} \n\n Time: {5}";

        protected override void ButtonAction()
        {
            SendMail(ComposeSubject(), ComposeBody());
        }

        private string ComposeSubject()
        {
            var subject = string.Format(SubjectFormat, "Обратная связь", "Нолик", GetBundleVersion.BundleVersion, "RU", ServiceId.AppId.ToString());

            return subject;
        }

        private string ComposeBody()
        {
            // In this custom format U, T and C are copied literally and z gives the hour offset. A
            // device three hours ahead prints UTC+3 after the local time.
            var body = string.Format(BodyFormat, "Опишите подробно Ваш вопрос здесь:", "Не удалять:", SystemInfo.deviceModel, GetOsVersion(), Application.systemLanguage.ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss UTCz"));

            return body;
        }

        private string GetOsVersion()
        {
            return SystemInfo.operatingSystem;
        }

        private void SendMail(string subject, string body)
        {
            AndroidSocialGate.SendMail(string.Empty, body, subject, CytaVanFeedbackEmailAdress);
        }
    }
}
