/// <summary>
/// 常量
/// <para>仪器输出文件名、图卡XPath及格式</para>
/// </summary>
public static class Constant
{
    /// <summary>
    /// 仪器输出的图卡文件名,如 Picture_0001.xml
    /// </summary>
    public const string RegexIsResultPictureFileName = @"Picture_[0-9A-Za-z]+\.xml";
    /// <summary>
    /// 仪器输出的结果文件名,如 Result_0001.xml,与同一键的图卡配对
    /// </summary>
    public const string RegexIsResultXMLFileName = @"Result_[0-9A-Za-z]+\.xml";
    /// <summary>
    /// 文件名分隔符,第二段为配对键
    /// </summary>
    public const string BorderPoint = "_";
    /// <summary>
    /// 图卡根节点
    /// </summary>
    public const string ApiContext = "/ApiContext";
    /// <summary>
    /// 图卡中的图片节点
    /// </summary>
    public const string ApiPicture = "Picture";
    /// <summary>
    /// 图片中的偏移节点,每张图片有多个
    /// </summary>
    public const string PicOffset = "Picture/PicOffset";
    /// <summary>
    /// 偏移节点中的矩形区编号,从1开始
    /// </summary>
    public const string ApiPicNum = "PicNum";
    /// <summary>
    /// 偏移节点中的W方向零点
    /// </summary>
    public const string ApiZeroPointW = "ZeroPointW";
    /// <summary>
    /// 偏移节点中的H方向零点
    /// </summary>
    public const string ApiZeroPointH = "ZeroPointH";
    /// <summary>
    /// 零点数值格式(毫米)
    /// </summary>
    public const string MillimeterFormat = "0.000";
    /// <summary>
    /// 修正后图卡文件名的结尾,含扩展名
    /// </summary>
    public const string ApiFileSuffix = "_Api.xml";
    /// <summary>
    /// 备份目录的日期时间格式
    /// </summary>
    public const string BeijingTimeFormat = "yyyyMMddHHmmss";
    /// <summary>
    /// FileSystemWatcher事件的日志方法名
    /// </summary>
    public const string FileSystemEvent = "TC400ResultWatcher_Created";
}
