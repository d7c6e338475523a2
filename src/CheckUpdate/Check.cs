/*
 * Checks in the background whether a newer version of the program is published, and lets the user
 * see or install it. Each CheckUpdate call runs the worker twice. The first pass tests the
 * internet connection. If a connection is found, the completion handler starts a second pass,
 * which downloads and compares the version. The checkConnect flag decides which pass runs and is
 * set back to true after the second pass. The isUser flag decides whether progress is shown in a
 * FormCheckUpdate window or the user is only asked once an update is found.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace WelveNex.CheckUpdate
{
    /// <summary>Класс для проверки обновление вашей программы.</summary>
    public class Check
    {
        /// <summary>
        /// Shared by every version check; it is reused across passes rather than created per
        /// download.
        /// </summary>
        WebClient webClient;
        BackgroundWorker bw;
        /// <summary>
        /// Created on the first pass when the user started the check, or after the user agrees to
        /// update; the second pass fills it in or stops it.
        /// </summary>
        FormCheckUpdate f;


        /// <summary>
        /// Installer name taken from the second space-separated word of the update file by
        /// IsUpdate, then handed to the form.
        /// </summary>
        private String file;

        /// <summary>Адрес txt файла с обновлением, формат содержимого: версия и адрес установщика через пробел.</summary>
        private String uriUpdate;

        /// <summary>Адрес сайта или страницы на которой будет размещено установка обновления.</summary>
        private String uriHome;

        /// <summary>URI адрес закачки установщика.</summary>
        private String uriUpdated;


        private String version;
        private bool isUser;
        /// <summary>isUser, определяет пользователь запустил проверку, или нет.</summary>
        public bool IsUser
        {
            get
            {
                return isUser;
            }
            set
            {
                isUser = value;
            }
        }

        /// <summary>Конструктор установки данных по умолчанию.</summary>
        /// <returns>Возвращает void. Устанавливает данные по умолчанию.</returns>
        /// <param name="version">version = Application.ProductVersion.</param>
        /// <param name="uriUpdate">Адрес txt файла с версией и адресом обновления.</param>
        /// <param name="uriHome">Адрес домашней страницы программы.</param>
        /// <param name="uriUpdated">Адрес закачки установщика.</param>
        public Check(String version, String uriUpdate, String uriHome, String uriUpdated
            )
        {
            this.uriUpdated = uriUpdated;
            this.uriUpdate = uriUpdate;
            this.version = version;
            webClient = new WebClient();
            // The handlers are attached once here, so every call to CheckUpdate goes through the
            // same two-pass cycle.
            bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
        }

        /// <summary>Запуск процедуры проверки обновления.</summary>
        /// <returns>Возвращает void. Запускает проверку обновления.</returns>
        public void CheckUpdate()
        {
            // BackgroundWorker throws InvalidOperationException if a pass is still running, so a
            // new check can start only after both passes finish.
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// True means the next worker pass tests the connection; false means it checks the version.
        /// </summary>
        bool checkConnect = true;

        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            if (checkConnect)
            {
                if (IsInetConnected())
                {
                    e.Result = true;
                }
                else
                {
                    e.Result = false;
                }
            }
            else
            {
                try
                {
                    if (IsUpdate())
                    {
                        e.Result = true;
                    }
                    else
                    {
                        e.Result = false;
                    }
                }
                catch
                {
                    // A failed download or unreadable version file counts as "no update" and sends
                    // the next check back to the connection test.
                    checkConnect = true;
                    e.Result = false;
                }
            }
        }

        /// <summary>Проверка подключения к интернету.</summary>
        /// <returns>true - соединение установлено.</returns>
        public static bool IsInetConnected()
        {
            int myStatus = 0;
            // The connection flags returned by the API are ignored; only the boolean result is
            // used.
            return InternetGetConnectedState(out myStatus, 0);

        }

        /// <summary>API процедура, которая определяет есть ли подключение к сети Интернет.</summary>
        [DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState")]
        static extern bool InternetGetConnectedState(out int connectionDescription, int reservedValue);

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if ((e.Error != null) && (isUser))
            {
                f.Close();
            }
            if (checkConnect)
            {
                if ((bool)e.Result)
                {
                    if (isUser)
                    {
                        f = new FormCheckUpdate();
                        f.Show();
                    }
                    // The flag is switched before the restart so the new pass runs the version
                    // check. Restarting from here works because the worker is no longer busy once
                    // its completion handler runs.
                    checkConnect = false;
                    bw.RunWorkerAsync();
                }
                else
                {
                    if (isUser)
                    {
                        if (f != null)
                        {
                            try
                            {
                                f.Close();
                            }
                            catch { }
                            
                        }
                        // The form is closed first, if one exists, so the message about a missing
                        // connection is not shown over a stale progress window.
                        MessageBox.Show(ResourceCheckUpdate.ConnectInetIsNot);
                    }
                }
            }
            else
            {
                if ((bool)e.Result)
                {
                    if (isUser)
                    {
                        f.File = file;
                        f.UriUpdated = uriUpdated;
                        f.label1.Text = ResourceCheckUpdate.NewVersion;
                        // In the user-started case the window already exists from the first pass,
                        // so it is only given the installer data and asked to prompt.
                        f.LoadQuestion();

                    }
                    else
                    {
                        // In an automatic check nothing is shown unless an update exists, and the
                        // download window appears only after OK.
                        if (MessageBox.Show(ResourceCheckUpdate.IsUpdate, "", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            f = new FormCheckUpdate();
                            f.UriUpdated = uriUpdated;
                            f.File = file;
                            f.Show();
                            f.StartDownloadData();
                        }
                    }
                }
                else
                {
                    if (isUser)
                    {
                        f.StopDownloadData();
                    }
                }
                // Resetting here makes the next CheckUpdate start with the connection test again.
                checkConnect = true;
            }
        }

        private bool IsUpdate()
        {
            // The text must hold a version, then a space, then the installer name. For example,
            // "2.1 setup.exe" with version "2.0.5" gives 2.1 > 2.0.5, so the method returns true.
            // An equal or lower version returns false. A missing second word or a malformed
            // version throws, and DoWork catches it.
            string updateStr = webClient.DownloadString(uriUpdate);
            string[] updateStrSplit = updateStr.Split(' ');
            file = updateStrSplit[1];
            Version versionUp = new Version(version);
            Version versionUpdate = new Version(updateStrSplit[0]);
            if (versionUpdate > versionUp)
            {
                return true;
            }
            return false;
        }
    }
}
