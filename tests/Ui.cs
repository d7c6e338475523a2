/*
 * Runs each test's UI work on one background STA thread with a Windows Forms message loop. The
 * thread is started on the first Run and kept for later ones, and the assembly attribute turns off
 * parallel tests so only one Run uses it at a time. Run posts a polling timer and the start action
 * to that loop. It then blocks the caller until done returns true or 30 seconds pass, and closes
 * all open forms.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelveNex.Tests
{
    /// <summary>Цикл сообщений в потоке STA, общий для всех тестов.</summary>
    static class Ui
    {
        static SynchronizationContext context;

        /// <summary>Запускает start и ждёт, пока done не вернёт true (не дольше 30 с), затем закрывает все окна.</summary>
        public static void Run(Action start, Func<bool> done)
        {
            ManualResetEvent finished = new ManualResetEvent(false);
            // The first call creates the thread and waits until it has stored its context, then
            // resets the event so it can serve as the completion signal.
            if (context == null)
            {
                Thread thread = new Thread(() =>
                {
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    context = SynchronizationContext.Current;
                    finished.Set();
                    // Running without a form keeps the loop alive after test windows close.
                    Application.Run();
                });
                thread.IsBackground = true;
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                finished.WaitOne();
                finished.Reset();
            }
            DateTime end = DateTime.Now.AddSeconds(30);
            context.Post(o =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Tick += (s, e) =>
                {
                    if (done() || (DateTime.Now > end))
                    {
                        timer.Stop();
                        // Copied to an array because closing a form removes it from OpenForms.
                        foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                        {
                            form.Close();
                        }
                        finished.Set();
                    }
                };
                timer.Start();
            }, null);
            context.Post(o => start(), null);
            finished.WaitOne();
        }

        /// <summary>Отвечает OK на открытый MessageBox и возвращает его заголовок; null, если его нет.</summary>
        public static String AnswerBox()
        {
            // Only message boxes shown as managed forms of this type name are found.
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
            if (box != null)
            {
                // Setting DialogResult on a modal form closes it.
                box.DialogResult = DialogResult.OK;
                return box.Text;
            }
            return null;
        }
    }
}
