/*
 * End-to-end tests of Check that serve updates from a fresh local folder through file URIs. Each
 * test copies this test assembly there as the installer and can write an update file that names a
 * version and the installer. It then runs the check on the shared UI loop and steers it from the
 * done callback, which reads open windows and answers message boxes. Both user and automatic
 * checks are run.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WelveNex.CheckUpdate;
using Xunit;

namespace WelveNex.Tests
{
    public class CheckTests
    {
        /// <summary>Установщик: сборка .NET, которую Mono может запустить.</summary>
        byte[] installer = File.ReadAllBytes(typeof(CheckTests).Assembly.Location);
        String file = Guid.NewGuid() + ".exe";
        /// <summary>Папка в роли сервера обновлений.</summary>
        String folder = Directory.CreateDirectory(Guid.NewGuid().ToString()).FullName;

        /// <summary>Проверяет версию version, когда файл обновления называет версию update; null - файла нет.</summary>
        void RunCheck(String version, String update, bool isUser, Func<bool> done)
        {
            File.WriteAllBytes(Path.Combine(folder, file), installer);
            if (update != null)
            {
                // The update file holds the version, a space and the installer name, for example
                // 1.1.0 followed by the generated .exe name.
                File.WriteAllText(Path.Combine(folder, "update.txt"), update + " " + file);
            }
            // The trailing slash makes the URI name a folder, so appending file names yields
            // addresses inside it.
            String uri = new Uri(folder + "/").AbsoluteUri;
            Check check = new Check(version, uri + "update.txt", uri, uri + file);
            check.IsUser = isUser;
            Ui.Run(check.CheckUpdate, done);
        }

        static FormCheckUpdate Window()
        {
            return Application.OpenForms.OfType<FormCheckUpdate>().FirstOrDefault();
        }

        /// <summary>Закачанный во временную папку установщик.</summary>
        byte[] Downloaded()
        {
            // FormCheckUpdate downloads to the temp folder under the same name; the copy is
            // deleted after reading.
            String path = Path.Combine(Path.GetTempPath(), file);
            byte[] bytes = File.ReadAllBytes(path);
            File.Delete(path);
            return bytes;
        }

        [Fact]
        public void UserCheckDownloadsAndStartsNewerVersion()
        {
            bool clicked = false;
            RunCheck("1.0.10", "1.1.0", true, () =>
            {
                FormCheckUpdate form = Window();
                // Click only once, and only after the label shows that a newer version exists. The
                // test ends when the window has closed after the download.
                if (!clicked && (form != null) && (form.label1.Text == ResourceCheckUpdate.NewVersion))
                {
                    clicked = true;
                    ((Button)form.Controls["buttonDownload"]).PerformClick();
                }
                return clicked && (form == null);
            });
            Assert.Equal(installer, Downloaded());
        }

        [Fact]
        public void UserCheckSaysThatNoNewerVersionIsAvailable()
        {
            String text = null;
            RunCheck("1.0.1", "1.0.1", true, () => (text = Window()?.label1.Text) == ResourceCheckUpdate.NewVersionIsNot);
            Assert.Equal(ResourceCheckUpdate.NewVersionIsNot, text);
        }

        [Fact]
        public void UserCheckWithoutUpdateFileClosesWindowAndSaysNoConnection()
        {
            FormCheckUpdate open = null;
            String box = null;
            RunCheck("1.0.0", null, true, () =>
            {
                open = Window();
                return (box = Ui.AnswerBox()) != null;
            });
            Assert.NotNull(box);
            Assert.Null(open);
        }

        [Fact]
        public void AutomaticCheckAsksThenDownloadsNewerVersion()
        {
            bool answered = false;
            RunCheck("1.0.0", "1.0.1", false, () =>
            {
                // closed is computed before answered is updated, so the test ends on a later tick
                // than the one that answered, once the window is gone.
                bool closed = answered && (Window() == null);
                answered |= Ui.AnswerBox() != null;
                return closed;
            });
            Assert.Equal(installer, Downloaded());
        }

        [Fact]
        public void AutomaticCheckWithoutNewerVersionOpensNothing()
        {
            int ticks = 0;
            // The timer calls done once per tick. With no form ever open, the eleventh call raises
            // ticks to 11 and ends the test, while an opened form would end it with fewer ticks.
            RunCheck("1.9.0", "1.0.10", false, () => (Application.OpenForms.Count > 0) || (++ticks > 10));
            Assert.Equal(11, ticks);
        }
    }
}
