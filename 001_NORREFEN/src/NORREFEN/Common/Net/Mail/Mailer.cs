using System;
using System.Collections.Concurrent;
using NORREFEN.Common.Assistant;
using NORREFEN.Common.Collections.Concurrent;
using NORREFEN.Common.Properties;
using NORREFEN.Common.Runtime;
using NORREFEN.Common.Threading;
using System.Diagnostics;
using System.Net;
using System.Net.Mail;
using System.Threading;

namespace NORREFEN.Common.Net.Mail
{
    /// <summary>
    ///Объект для работы с почтойю
    /// </summary>
    public sealed class Mailer : IDisposable
    {
        /// <summary>
        /// Очередь для хранения писем которые нужно отправить
        /// </summary>
        private ConcurrentQueue<Tuple<string, string>> mailsQueue = new ConcurrentQueue<Tuple<string, string>>();
        /// <summary>
        /// SMTP клиент для отправки почты
        /// </summary>
        private SmtpClient client;
        /// <summary>
        /// Поток для отправки почты
        /// </summary>
        private Thread queueProcessorThread;
        /// <summary>
        /// Признак остановки потока обработки очереди
        /// </summary>
        private bool queueProcessorThreadStop;
        /// <summary>
        /// Время ожидания потока очереди в случае ошибки
        /// </summary>
        private int stopTimeErrorCase;

        /// <summary>
        /// Настройки отправки почты
        /// </summary>
        public MailerConfiguration Configuration { get; }
        /// <summary>
        /// Размер очереди для Email списка
        /// </summary>
        public int QueueCapacity { get; }
        /// <summary>
        /// Очищена очередь или нет
        /// </summary>
        public bool QueueIsEmpty => mailsQueue?.IsEmpty ?? true;


        /// <summary>
        /// Создает объект для отправки почты
        /// </summary>
        /// <param name="configuration">Параметры настройки почты</param>
        /// <param name="queueCapacity">Размер очереди для отправки почты</param>
        /// <param name="stopTimeErrorCase">Время в ms, в течение которого поток делает паузу после ошибки отправки email</param>
        public Mailer(MailerConfiguration configuration, int queueCapacity = 100, int stopTimeErrorCase = 300000)
        {
            // Each failed check returns early with no client and no worker thread, so Send then
            // always returns false.
            if (configuration == null)
            {
                Trace.TraceError("Не указаны настройки почтового агента");
                return;
            }
            // Only AddressesToMail is checked for recipients; it stays in step with AddressesTo
            // only through their setters.
            if (configuration.AddressesToMail.Count == 0)
            {
                Trace.TraceWarning("Не указана настройка почтового агента " + nameof(MailerConfiguration.AddressesToMail));
                return;
            }
            if (string.IsNullOrEmpty(configuration.AddressFromMail))
            {
                Trace.TraceError("Не указана настройка почтового агента " + nameof(MailerConfiguration.AddressFromMail));
                return;
            }
            if (string.IsNullOrEmpty(configuration.SmtpHost))
            {
                Trace.TraceError("Не указана настройка почтового агента " + nameof(MailerConfiguration.SmtpHost));
                return;
            }
            Configuration = configuration;
            QueueCapacity = queueCapacity;
            // The worker pauses in 10 ms steps, so the pause in ms is divided by 10 to get a step
            // count: the default 300000 ms gives 30000 steps, about five minutes. A negative value
            // falls back to 30000 steps.
            this.stopTimeErrorCase = stopTimeErrorCase < 0 ? 30000 : stopTimeErrorCase / 10;
            InitializeClient();
            InitializeQueueProcessor();
        }


        /// <summary>
        /// Отправляет письмо с ошибкой
        /// </summary>
        public bool SendError(string subject, string message, Exception ex, int skipFrames)
        {
            return Send(subject, RuntimeEnvironment.CreateErrorReport(message, ex, skipFrames));
        }

        /// <summary>
        /// Добавляет сообщение на отправку
        /// </summary>
        public bool Send(string subject, string body)
        {
            bool result;
            if (string.IsNullOrEmpty(subject))
            {
                Trace.TraceError("Тема письма не указана");
                result = false;
            }
            else if (string.IsNullOrEmpty(body))
            {
                Trace.TraceError("Текст письма не указан");
                result = false;
            }
            else if (client == null)
            {
                // A null client means either the constructor returned early or InitializeClient
                // failed.
                Trace.TraceError("Невозможно отправить сообщение. не задан" + nameof(client));
                result = false;
            }
            else
            {
                // The message is added first and the size checked afterwards, so with capacity 100
                // the 101st message pushes out the first one.
                mailsQueue.Enqueue(new Tuple<string, string>(subject, body));
                // при переполнении очереди удаляется самое старое письмо
                var isProcessing = mailsQueue.Count > QueueCapacity;
                if (isProcessing)
                    mailsQueue.Dequeue();
                result = true;
            }
            return result;
        }


        // private methods --------------------------------------

        /// <summary>
        /// Создать и настроить клиент
        /// </summary>
        private void InitializeClient()
        {
            try
            {
                //настройка клиента
                client = new SmtpClient(Configuration.SmtpHost, Configuration.SmtpPort);
                // Credentials are set only when both the user name and the password are given;
                // otherwise the client connects without signing in.
                if (!string.IsNullOrEmpty(Configuration.SmtpUserName) && Configuration.SmtpPassword != null)
                    client.Credentials = new NetworkCredential(Configuration.SmtpUserName, Configuration.SmtpPassword);
                client.EnableSsl = Configuration.EnableSsl;
            }
            catch (Exception ex)
            {
                // On failure the client is left null, and Send rejects every message from then on.
                Trace.TraceError(nameof(InitializeClient) + Environment.NewLine + ex.ToString());
                client = null;
            }
        }

        /// <summary>
        /// Инициализирует поток обработки очереди почтовых сообщений
        /// </summary>
        private void InitializeQueueProcessor()
        {
            queueProcessorThreadStop = false;
            queueProcessorThread = new Thread(QueueProcessorRun);
            queueProcessorThread.Name = nameof(NORREFEN) + nameof(Net) + nameof(Mail) + "." +
                                        nameof(InitializeQueueProcessor);
            // The thread is not a background thread, so the process keeps running until Dispose
            // stops it.
            queueProcessorThread.Priority = ThreadPriority.BelowNormal; // низкий приоритет
            queueProcessorThread.Start();
        }

        /// <summary>
        /// Создает объект MailMessage, указывая текст и тему письма.
        /// </summary>
        private MailMessage CreateMessage(string subject, string body)
        {
            var result = new MailMessage
            {
                From = Configuration.AddressFrom
            };
            foreach (var t in Configuration.AddressesTo)
            {
                result.To.Add(t);
            }
            result.Subject = subject;
            result.Body = body;
            return result;
        }

        /// <summary>
        /// Поток обработки очереди почтовых сообщений
        /// </summary>
        private void QueueProcessorRun()
        {
            // The pause counter starts at one step of 10 ms. After a send error it is set to
            // stopTimeErrorCase steps.
            int c = 1;
            do
            {
                // Пауза перед обработкой очереди
                while (!queueProcessorThreadStop && c-- > 0)
                {
                    // The stop flag is checked on every step, so Dispose cuts short even the long
                    // pause after an error.
                    Thread.Sleep(10);
                }
                c = 1;

                // The loop keeps running after stop is requested until the queue is empty, so
                // Dispose sends what is left.
                if (mailsQueue.IsEmpty)
                    continue;

                // Извлечение сообщения из очереди
                var mail = mailsQueue.Peek();
                try
                {
                    // отправка сообщений
                    using (var message = CreateMessage(mail.Item1, mail.Item2))
                    {
                        client.Send(message);
                    }
                    // сообщения успешно отправлено - удаление
                    mailsQueue.Dequeue();
                }
                catch (Exception ex)
                {
                    var s = string.Format(Resources.Mailer_QueueProcessorRun_NotSentMsg_Mask, Environment.NewLine, mail.Item2);
                    Trace.TraceError(MessageAssistant.ToErrorMessage(s, ex));

                    // при остановке потока ожидание не требуется
                    if (queueProcessorThreadStop)
                        return;
                    // Пауза для предотвращения нагрузки при нерабочем сервере
                    c = stopTimeErrorCase;
                }
            }
            while (!queueProcessorThreadStop || !mailsQueue.IsEmpty);
        }


        // IDisposable --------------------------------------

        /// <summary>
        /// Освобождает ресурсы
        /// </summary>
        #region IDisposable

        public void Dispose()
        {
            // остановка рабочего потока
            queueProcessorThreadStop = true;
            // The flag is set before waiting so that the worker can leave its loop. Dispose
            // returns only after the remaining messages are sent or a send fails.
            queueProcessorThread.WaitForStatus(System.Threading.ThreadState.Stopped | System.Threading.ThreadState.Aborted);
            queueProcessorThread = null;

            // плавное закрытие клиента
            try
            {
                // Errors while closing the client are ignored so the rest of the cleanup still
                // runs.
                client?.Dispose();
            }
            catch { }
            client = null;

            // освобождение очереди
            mailsQueue = null;

            GC.SuppressFinalize(this);
        }

        #endregion IDisposable
    }
}
