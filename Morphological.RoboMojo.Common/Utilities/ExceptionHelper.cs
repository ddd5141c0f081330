namespace Morphological.RoboMojo.Common.Utilities
{
    using System;
    using System.Collections;
    using System.Text;

    /// <summary>
    /// Formats exceptions for display.
    /// </summary>
    public static class ExceptionHelper
    {
        /// <summary>
        /// Gets an exception as text: its type, message, Data entries and stack trace, then its inner exceptions the same way.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <returns>the text</returns>
        public static string ExceptionAsString(Exception ex)
        {
            StringBuilder text = new StringBuilder();
            for (; ex != null; ex = ex.InnerException)
            {
                text.AppendFormat("{0}: {1}{2}", ex.GetType(), ex.Message, Environment.NewLine);
                foreach (DictionaryEntry entry in ex.Data)
                {
                    text.AppendFormat("\t{0} = {1}{2}", entry.Key, entry.Value, Environment.NewLine);
                }

                text.AppendFormat("{0}{1}", ex.StackTrace, Environment.NewLine);
            }

            return text.ToString();
        }
    }
}
