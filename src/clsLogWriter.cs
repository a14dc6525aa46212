/*
 * Writes exceptions, plain messages and failed SQL statements with their exception to a per-day
 * file under the application base directory's Log folder. All three public methods pass through
 * writeLine, which builds one line from the local time, the source object's full type name and the
 * text.
 */
using System;
using System.IO;

namespace ulbempworkplan
{
    /// <summary>
    /// clsLogWriter: appends time-stamped lines to a daily file in the site's Log folder
    /// </summary>
    public static class clsLogWriter
    {
        /// <summary>
        /// Concurrent writers in this process take turns, so two requests can't interleave their
        /// text in the shared daily file.
        /// </summary>
        private static readonly object objLock = new object();

        public static void writeEx(Exception ex, object objSource)
        {
            writeLine(objSource, ex.ToString());
        }

        public static void writeExMsg(string strMsg, object objSource)
        {
            writeLine(objSource, strMsg);
        }

        public static void writeSQLEx(string strSQLStmt, Exception ex, object objSource)
        {
            writeLine(objSource, "SQL : " + strSQLStmt + Environment.NewLine + ex.ToString());
        }

        private static void writeLine(object objSource, string strText)
        {
            try
            {
                string strDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                // A null source leaves the type column empty instead of throwing.
                string strSource = objSource == null ? "" : objSource.GetType().FullName;
                lock (objLock)
                {
                    Directory.CreateDirectory(strDir);
                    File.AppendAllText(Path.Combine(strDir, DateTime.Now.ToString("yyyy-MM-dd") + ".log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " | " + strSource + " | " + strText + Environment.NewLine);
                }
            }
            catch (Exception ex)
            {
                // A failed write is only traced, so a full disk or missing permission cannot turn
                // a logged error into a new exception.
                System.Diagnostics.Debug.WriteLine("Error to write log: " + ex.Message);
            }
        }
    }
}
