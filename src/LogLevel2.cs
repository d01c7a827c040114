/// <summary>
/// AppLogger.WriteLevel のログレベル。
/// </summary>
public enum LogLevel2
{
    Info,
    Warning,
    Error
}
