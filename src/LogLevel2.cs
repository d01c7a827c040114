/// <summary>
/// AppLogger.WriteLevel のログレベル。呼び出し側の別名は INFO / WARNING / ERROR と同じ値です。
/// </summary>
public enum LogLevel2
{
    INFO,
    WARNING,
    ERROR,
    Info = INFO,
    Information = INFO,
    _info = INFO,
    _note = INFO,
    Warning = WARNING,
    Error = ERROR,
    _error = ERROR
}
