// Stand-in for the maker's shared library (Talrilia.CALLAREL_Forms.FrmMainBase): the base of a
// program's main window, holding its settings and starting its trace log.
using System.Configuration;
using System.Diagnostics;
using System.Windows.Forms;

namespace Talrilia.CALLAREL_Forms
{
    /// <summary>
    /// Base class of a main window.
    /// </summary>
    public class FrmMainBase : Form
    {
        /// <summary>
        /// The program's settings.
        /// </summary>
        public ApplicationSettingsBase AppSettings { get; set; }

        /// <summary>
        /// Sends trace output to the given file, or to the console when no file is given.
        /// </summary>
        public void ActivateLogging(string logFilePath)
        {
            Trace.Listeners.Add(logFilePath == null ? new ConsoleTraceListener() : new TextWriterTraceListener(logFilePath));
            Trace.AutoFlush = true;
        }
    }
}
