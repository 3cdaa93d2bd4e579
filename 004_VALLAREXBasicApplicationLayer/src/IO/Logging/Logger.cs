using System;
using System.IO;

namespace VALLAREX.BasicApplicationLayer.IO.Logging
{
    /// <summary>
    /// Appends exceptions to a log file in the user's application-data folder.
    /// </summary>
    public class Logger
    {
        #region Fields

        private readonly string strLogFile;

        #endregion

        #region Constructor

        public Logger()
        {
            this.strLogFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VALLAREX", "VALLAREX.log");
        }

        #endregion

        #region Methods

        /// <summary>
        /// Appends a time-stamped entry with the exception's type, message and stack trace. Never throws.
        /// </summary>
        public void Log(Exception exception)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(this.strLogFile));
                File.AppendAllText(this.strLogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + exception.GetType().FullName + ": " + exception.Message
                    + Environment.NewLine + exception.StackTrace + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
