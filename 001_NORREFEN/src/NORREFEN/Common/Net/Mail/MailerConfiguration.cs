using NORREFEN.Common.Security;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net.Mail;
using System.Security;

namespace NORREFEN.Common.Net.Mail
{
    /// <summary>
    /// Реализация настроек отправки почты
    /// </summary>
    public sealed class MailerConfiguration
    {
        // default values
        private static readonly string defaultSmtpHost;
        /// <summary>
        /// Static field initializers and the static constructor both run before any instance
        /// exists, so the instance fields below can use these defaults.
        /// </summary>
        private static readonly int defaultSmtpPort;
        private static readonly string defaultAddressFrom;
        private static readonly string defaultSmtpUserName;
        private static readonly SecureString defaultSmtpPassword;
        private static readonly bool defaultEnableSsl;

        // mailAddressFrom
        private MailAddress mailAddressFrom = new MailAddress(defaultAddressFrom);
        // mailAddressFrom display name
        private string mailAddressFromDisplayName;
        /// <summary>
        /// Почт аддресс отправителя
        /// </summary>
        private string mailAddressFromMail = defaultAddressFrom;
        /// <summary>
        /// Почт аддреса получателя
        /// </summary>
        private MailAddressCollection mailAddressesTo = new MailAddressCollection();
        /// <summary>
        /// Почт аддреса получателя
        /// </summary>
        private StringCollection mailAddressesToMail = new StringCollection();

        static MailerConfiguration()
        {
            defaultSmtpHost = "smtp.yandex.ru";
            defaultSmtpPort = 587;
            defaultAddressFrom = "user-name@mail.io";
            defaultSmtpUserName = "user-name@mail.io";
            defaultSmtpPassword = "password".ToSecureString();
            defaultEnableSsl = true;
        }

        /// <summary>
        /// Адрес почтового агента SMTP
        /// </summary>
        public string SmtpHost { get; set; } = defaultSmtpHost;

        /// <summary>
        /// Пароль почтового агента SMTP
        /// </summary>
        public SecureString SmtpPassword { get; set; } = defaultSmtpPassword;
        /// <summary>
        /// Порт почтового агента SMTP
        /// </summary>
        public int SmtpPort { get; set; } = defaultSmtpPort;

        /// <summary>
        /// Логин почтового агента SMTP
        /// </summary>
        public string SmtpUserName { get; set; } = defaultSmtpUserName;

        /// <summary>
        /// Использовать ли защищеннного соединения. Если соединение небезопасное - должна быть убрана
        /// </summary>
        public bool EnableSsl { get; set; } = defaultEnableSsl;

        /// <summary>
        /// Адрес почты отправителя
        /// </summary>
        public MailAddress AddressFrom
        {
            get => mailAddressFrom;
            set
            {
                // All three sender fields are set together from one address, so the display name
                // and the address string always match AddressFrom.
                mailAddressFrom = value ?? throw new ArgumentNullException(nameof(value));
                mailAddressFromDisplayName = mailAddressFrom.DisplayName;
                mailAddressFromMail = mailAddressFrom.Address;
            }
        }

        /// <summary>
        /// Отображаемое имя отправителя
        /// </summary>
        public string AddressFromDisplayName
        {
            get => mailAddressFromDisplayName;
            set
            {
                mailAddressFromDisplayName = value;
                // MailAddress is rebuilt from the stored address string, so changing the name
                // keeps the address. An invalid address string makes MailAddress throw here.
                this.mailAddressFrom = new MailAddress(mailAddressFromMail, mailAddressFromDisplayName);
            }
        }

        /// <summary>
        /// Адрес почты отправителя
        /// </summary>
        public string AddressFromMail
        {
            get => mailAddressFromMail;
            set
            {
                mailAddressFromMail = value ?? throw new ArgumentNullException(nameof(value));
                // The current display name is kept. A null value is rejected before MailAddress
                // parses the string.
                this.mailAddressFrom = new MailAddress(mailAddressFromMail, mailAddressFromDisplayName);
            }
        }

        /// <summary>
        /// Почтовые адреса отправки почты
        /// </summary>
        public MailAddressCollection AddressesTo
        {
            get => mailAddressesTo;
            set
            {
                mailAddressesTo = value ?? throw new ArgumentNullException(nameof(value));
                // The string list is rebuilt from scratch so that it holds exactly the addresses
                // of the new collection.
                mailAddressesToMail.Clear();
                mailAddressesToMail.AddRange(mailAddressesTo.Select(x => x.Address).ToArray());
            }
        }

        /// <summary>
        /// Mail почтовые адреса отправки почты
        /// </summary>
        public StringCollection AddressesToMail
        {
            get => mailAddressesToMail;
            set
            {
                mailAddressesToMail = value ?? throw new ArgumentNullException(nameof(value));
                // The MailAddress collection is rebuilt from the strings.
                // MailAddressCollection.Add parses each entry and throws on a malformed one, which
                // can leave the collection partly filled.
                mailAddressesTo.Clear();
                foreach (var s in mailAddressesToMail)
                    mailAddressesTo.Add(s);
            }
        }
    }
}
