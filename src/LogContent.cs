/// <summary>
/// 日志内容
/// </summary>
public static class LogContent
{
    /// <summary>
    /// 异常信息:{0}异常类型,{1}异常消息
    /// </summary>
    public const string ErrorInfo = "{0}: {1}";
    /// <summary>
    /// Format text whose {0} takes the info code file that was written.
    /// </summary>
    public const string InfoCode = "Created info code file {0}";
    /// <summary>
    /// Format text whose {0} takes the info code file that could not be written.
    /// </summary>
    public const string FailToCreateOneInfoCode = "Failed to create info code file {0}";
    /// <summary>
    /// {0}设计文件中的矩形区个数,{1}每张图片的偏移个数
    /// </summary>
    public const string CardNumNotMatchInstrument = "Rectangles in the design: {0}, offsets per picture: {1}";
    /// <summary>
    /// Plain prefixes that the caller appends a path or name to; CorrespondingCardInfo begins with
    /// a comma so that it can follow another of these texts on the same line.
    /// </summary>
    public const string PleaseCheck = "Please check ";
    public const string WinSCPCreatedOne = "WinSCP created ";
    public const string ImageIsZero = "Image size is zero: ";
    public const string DeleteOne = "Deleted ";
    public const string SkipOne = "Skipped ";
    public const string StartProcess = "Start processing ";
    public const string CorrespondingCardInfo = ", design file ";
    public const string SaveCardWithDateCorrect = "Saved card with corrected zero points: ";
    /// <summary>
    /// 日志中的方法名
    /// </summary>
    public const string StartClick = "ButtonStart_Click";
    /// <summary>
    /// Method names that are written to the log beside a message, in the same way as StartClick.
    /// </summary>
    public const string StartProcessQueue = "DealInstrumentResult";
    public const string CreateOneInfoCode = "ProcessCardExceptionResult";
    public const string CleanTC400Result = "CleanTC400Result";
    public const string CleanLocalResult = "CleanLocalResult";
    public const string CreateDirectory = "CreateDirectory";
}
