/*
 * A fixed dialog that shows update progress and installs a newer version. It opens with a marquee
 * bar. LoadQuestion turns the bar into a normal one and shows the download button, while
 * StopDownloadData reports that no newer version exists. The button downloads UriUpdated into the
 * temp folder under File, and the bar follows the percentage. On completion it either runs the
 * downloaded file or shows the error, then closes. File and UriUpdated must be set before a
 * download starts, and closing the window cancels a download in progress.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace WelveNex.CheckUpdate
{
    /// <summary>Окно проверки обновления, закачки и запуска установщика.</summary>
    public partial class FormCheckUpdate : Form
    {
        /// <summary>
        /// Null until a download starts; the closing handler relies on that.
        /// </summary>
        WebClient webClient;

        private String file;
        /// <summary>Имя файла установщика во временной папке.</summary>
        public String File
        {
            get
            {
                return file;
            }
            set
            {
                file = value;
            }
        }

        private String uriUpdated;
        /// <summary>URI адрес закачки установщика.</summary>
        public String UriUpdated
        {
            get
            {
                return uriUpdated;
            }
            set
            {
                uriUpdated = value;
            }
        }

        public FormCheckUpdate()
        {
            InitializeComponent();
        }

        /// <summary>Предлагает закачать и установить новую версию.</summary>
        public void LoadQuestion()
        {
            this.progressBar1.Style = ProgressBarStyle.Continuous;
            this.buttonDownload.Visible = true;
        }

        /// <summary>Закачивает установщик во временную папку, затем запускает его и закрывает окно.</summary>
        public void StartDownloadData()
        {
            // Disabling the button keeps a second click from starting another download.
            this.buttonDownload.Enabled = false;
            this.progressBar1.Style = ProgressBarStyle.Continuous;
            webClient = new WebClient();
            webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(webClient_DownloadProgressChanged);
            webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(webClient_DownloadFileCompleted);
            // A null or malformed UriUpdated, or a null File, throws here.
            webClient.DownloadFileAsync(new Uri(uriUpdated), Path.Combine(Path.GetTempPath(), file));
        }

        /// <summary>Останавливает проверку: новой версии нет.</summary>
        public void StopDownloadData()
        {
            this.progressBar1.Style = ProgressBarStyle.Continuous;
            this.label1.Text = ResourceCheckUpdate.NewVersionIsNot;
        }

        private void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            this.progressBar1.Value = e.ProgressPercentage;
        }

        private void webClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Only the closing handler cancels, so the form is already closing and is not closed
            // again.
            if (e.Cancelled)
            {
                return;
            }
            if (e.Error != null)
            {
                SupportClass.InnerExceptionsShow(e.Error, false);
            }
            else
            {
                // The same temp path the download wrote to.
                Process.Start(Path.Combine(Path.GetTempPath(), file));
            }
            this.Close();
        }

        private void buttonDownload_Click(object sender, EventArgs e)
        {
            StartDownloadData();
        }

        private void FormCheckUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (webClient != null)
            {
                // The completion handler then sees Cancelled and returns.
                webClient.CancelAsync();
            }
        }
    }
}
