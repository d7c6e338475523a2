using System;
using System.Windows.Forms;

namespace WelveNex
{
    /// <summary>Содержить набор методов.</summary>
    public class SupportClass
    {
        /// <summary>Составляет строку из всех вложенных исключений.</summary>
        /// <returns>Строка всех вложенных исключений.</returns>
        /// <param name="ex">Любое исключение.</param>
        /// <param name="stackTrace">true выводить ли сообщения перехваченных исключений.</param>
        public static string InnerExceptions(Exception ex, bool stackTrace)
        {
            // Outermost exception first, then each inner one, e.g. outer message, its trace, a
            // blank line, then the inner message.
            string str = ex.Message + Environment.NewLine;
            if (stackTrace)
            {
                // An exception that was never thrown has a null trace, which concatenates as empty
                // text.
                str += ex.StackTrace + Environment.NewLine + Environment.NewLine;
            }
            if (ex.InnerException != null)
            {
                // Recursion depth equals the length of the inner exception chain.
                str += InnerExceptions(ex.InnerException, stackTrace);
            }
            return str;
        }
        /// <summary>Отображает строку из всех вложенных исключений.</summary>
        /// <returns>void. Отображает MessageBox с со строкой из всех вложенных исключений.</returns>
        /// <param name="ex">Любое исключение.</param>
        /// <param name="stackTrace">true выводить ли сообщения перехваченных исключений.</param>
        public static void InnerExceptionsShow(Exception ex, bool stackTrace)
        {
            MessageBox.Show(InnerExceptions(ex, stackTrace));
        }
    }
}
