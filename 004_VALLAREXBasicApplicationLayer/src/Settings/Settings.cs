using System;
using System.IO;
using System.Xml.Serialization;

namespace VALLAREX.BasicApplicationLayer.Settings
{
    /// <summary>
    /// The application's settings, read once from Settings.xml beside the program (plain XML, the
    /// shape of AllSettings); the defaults apply when there is no such file.
    /// </summary>
    public class Settings
    {
        #region Fields

        private static readonly Lazy<Settings> objInstance = new Lazy<Settings>(() => new Settings());

        #endregion

        #region Constructor

        private Settings()
        {
            string strFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.xml");
            if (File.Exists(strFile))
            {
                using (FileStream stream = File.OpenRead(strFile))
                {
                    this.AllSettings = (AllSettings)new XmlSerializer(typeof(AllSettings)).Deserialize(stream);
                }
            }
            else
            {
                this.AllSettings = new AllSettings();
            }
        }

        #endregion

        #region Properties

        public static Settings Instance
        {
            get { return objInstance.Value; }
        }

        public AllSettings AllSettings { get; private set; }

        #endregion
    }

    /// <summary>
    /// All setting groups; the root element of Settings.xml.
    /// </summary>
    public class AllSettings
    {
        public ReportingSets ReportingSets { get; set; } = new ReportingSets();
    }

    /// <summary>
    /// Settings of the reports.
    /// </summary>
    public class ReportingSets
    {
        /// <summary>
        /// Report windows torn out of a tab stay above the other windows.
        /// </summary>
        public bool ReportFloatingWindowTopMost { get; set; }
    }
}
