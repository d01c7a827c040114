/*
 * Writes application log entries to a rolling file through NLog, using one shared instance. Each
 * write takes syncRoot, rebuilds the configuration with LoggerSet, formats the caller's three
 * strings with CreateLogMessage, and logs the result at Debug or at a level mapped from LogLevel2.
 * Exceptions from configuring or writing are caught and discarded, so a failed log call does not
 * reach the caller.
 */
using NLog;
using NLog.Targets;
using System;
using System.IO;
using System.Text;

sealed class AppLogger
{
    /// <summary>
    /// Set by LoggerSet. If the first configuration fails it stays null, and a later write then
    /// throws inside its try block and is dropped.
    /// </summary>
    public NLog.Logger Logger;
    /// <summary>
    /// Shared by WriteLevel and WriteDebug, so one thread's rebuild and write cannot interleave
    /// with another thread's.
    /// </summary>
    public readonly object syncRoot;

    AppLogger()
    {
        LoggerSet();
        syncRoot = new object();
    }

    static AppLogger _logger = new AppLogger();

    public static AppLogger GetInstance()
    {
        if (_logger == null)
        {
            _logger = new AppLogger();
        }
        return _logger;
    }

    /// <summary>
    /// ロギング全般の設定を行います
    /// </summary>
    private void LoggerSet()
    {
        try
        {
            string NONDEBUG_LOGGING_FILE = Path.Combine(AppConfig.DirectoryPaths.LogDirectory, StringDecoder.GetString(102553838));
            string LOGGING_BACKUP_FILE = Path.Combine(AppConfig.DirectoryPaths.LogDirectory, StringDecoder.GetString(102553728));
            var config = new NLog.Config.LoggingConfiguration();

            // The file rolls over once it passes 1048576 bytes (1 MiB). Archives are named by
            // date, at most 19 are kept, and a byte order mark is written.
            using (FileTarget fileTarget = new FileTarget()
            {
                FileName = NONDEBUG_LOGGING_FILE,
                ArchiveFileName = LOGGING_BACKUP_FILE,
                ArchiveNumbering = ArchiveNumberingMode.Date,
                ArchiveDateFormat = StringDecoder.GetString(102553782),
                ArchiveAboveSize = 1048576L,
                MaxArchiveFiles = 19,
                Layout = StringDecoder.GetString(102553767),
                Encoding = Encoding.GetEncoding(StringDecoder.GetString(102553702)),
                WriteBom = true
            })
            {
                // Covers Debug through Error, so Trace and Fatal events are not written by this
                // rule.
                config.AddRule(NLog.LogLevel.Debug, NLog.LogLevel.Error, fileTarget, StringDecoder.GetString(102553618));
            }
            // Assigning Configuration replaces the previous configuration as a whole, so this
            // single rule is the one in force.
            NLog.LogManager.Configuration = config;
            this.Logger = NLog.LogManager.GetCurrentClassLogger();
        }
        catch (Exception)
        {
        }
    }

    public void WriteLevel(LogLevel2 level, string SyoriCd, string MethodName, string ErrString)
    {
        lock (syncRoot)
        {
            try
            {
                // The configuration is rebuilt before every write, so a change to the log
                // directory takes effect on the next entry.
                LoggerSet();

                LogEventInfo logEvent = null;
                string WriteLogMsg = CreateLogMessage(SyoriCd, MethodName, ErrString);

                switch (level)
                {
                    case LogLevel2.Info:
                        logEvent = new LogEventInfo(LogLevel.Info, _logger.Logger.Name, WriteLogMsg);
                        break;
                    case LogLevel2.Warning:
                        logEvent = new LogEventInfo(LogLevel.Warn, _logger.Logger.Name, WriteLogMsg);
                        break;
                    case LogLevel2.Error:
                        logEvent = new LogEventInfo(LogLevel.Error, _logger.Logger.Name, WriteLogMsg);
                        break;
                }

                // Passing AppLogger as the wrapper type lets NLog skip this class's frames when it
                // resolves caller information.
                _logger.Logger.Log(typeof(AppLogger), logEvent);
            }
            catch (Exception)
            {
                // 失敗はどうしようもないので。
            }
        }
    }

    /// <summary>
    /// Follows the same flow as WriteLevel, with the level fixed at Debug, which the file rule
    /// includes.
    /// </summary>
    public void WriteDebug(string SyoriCd, string MethodName, string ErrString)
    {
        lock (syncRoot)
        {
            try
            {
                LoggerSet();

                LogEventInfo logEvent = null;
                string WriteLogMsg = CreateLogMessage(SyoriCd, MethodName, ErrString);

                logEvent = new LogEventInfo(LogLevel.Debug, _logger.Logger.Name, WriteLogMsg);

                _logger.Logger.Log(typeof(AppLogger), logEvent);
            }
            catch (Exception)
            {
                // 失敗はどうしようもないので。
            }
        }
    }

    /// <summary>
    /// SyoriCd, MethodName and ErrString become format arguments 0, 1 and 2 of the decoded
    /// template.
    /// </summary>
    private string CreateLogMessage(string SyoriCd, string MethodName, string ErrString)
    {
        return string.Format(StringDecoder.GetString(102553626), SyoriCd, MethodName, ErrString);
    }
}
