/*
 * A sample window with one button that runs update checks through Check. On load it sets the
 * settings language from the current UI culture, loads the stored settings and starts an automatic
 * check. The button starts a user check, and closing the window saves the settings. The
 * command-line arguments supply the three addresses every check gets, so at least three are needed
 * before the load handler runs.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using WelveNex.CheckUpdate;

namespace WelveNex.Example
{
    /// <summary>Пример программы с библиотекой: главное окно с кнопкой проверки обновления.</summary>
    public class FormMain : Form
    {
        Settings settings = new Settings();
        /// <summary>Адрес файла обновления, домашней страницы и закачки установщика.</summary>
        String[] uris;

        public FormMain(String[] uris)
        {
            this.uris = uris;
            Button buttonCheck = new Button();
            buttonCheck.AutoSize = true;
            buttonCheck.Text = "Check for updates";
            buttonCheck.Click += new EventHandler(buttonCheck_Click);
            this.Controls.Add(buttonCheck);
            this.Text = "Example";
            this.Load += new EventHandler(FormMain_Load);
            this.FormClosing += new FormClosingEventHandler(FormMain_FormClosing);
        }

        /// <summary>Новая проверка обновления: одна проверка не запускается дважды.</summary>
        Check NewCheck(bool isUser)
        {
            // Each call builds a fresh Check from the product version and the three addresses, in
            // order.
            Check check = new Check(Application.ProductVersion, uris[0], uris[1], uris[2]);
            check.IsUser = isUser;
            return check;
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            settings.Language = CultureInfo.CurrentUICulture.Name;
            // The language is set first because the settings tests expect LoadData's prompt in
            // Russian for ru-RU; ref lets LoadData replace this field with the loaded object.
            settings.LoadData(ref settings);
            NewCheck(false).CheckUpdate();
        }

        private void buttonCheck_Click(object sender, EventArgs e)
        {
            NewCheck(true).CheckUpdate();
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            settings.SaveData();
        }

        [STAThread]
        static void Main(String[] args)
        {
            Application.Run(new FormMain(args));
        }
    }
}
