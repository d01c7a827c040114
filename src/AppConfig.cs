using System;
using System.IO;

/// <summary>
/// Static paths and names for data, jigs, logs and backups, all set once when the type is first
/// touched.
/// </summary>
public sealed class AppConfig
{
    public static readonly string FileSearchPattern=StringDecoder.GetString(102555080);
    /// <summary>
    ///  대차 바코드 Model
    /// </summary>
    public static readonly string DataFileName=StringDecoder.GetString(102555124);
    /// <summary>
    /// 경로에 대한 클래스
    /// </summary>
    public static class DirectoryPaths
    {
        /// <summary>
        /// The base is the parent of the current directory at startup, so launching from another
        /// folder moves every derived path.
        /// </summary>
        public static readonly string BaseDirectory=Directory
        .GetParent(Environment.CurrentDirectory).FullName;
        /// <summary>
        ///  인스톨러 파일이 있는 폴더
        /// </summary>
        public static readonly string ExportDirectory=Path.Combine
        (BaseDirectory,StringDecoder.GetString(102554741));
        /// <summary>
        ///  리스트 및 결과물이 있는 폴더
        /// </summary>
        public static readonly string DataDirectory=Path.Combine
        (BaseDirectory,StringDecoder.GetString(102554722));
        /// <summary>
        ///  대한 바코드가 저장되는 폴더
        /// </summary>
        public static readonly string JigDirectory=Path.Combine
        (BaseDirectory,StringDecoder.GetString(102554735));
        /// <summary>
        ///  로컬 백업 폴더
        /// </summary>
        public static readonly string BackupDirectory=Path.Combine
        (BaseDirectory,StringDecoder.GetString(102554653));
        /// <summary>
        ///  로컬 결과 폴더
        /// </summary>
        public static readonly string TempDirectory=Path.Combine
        (BaseDirectory,StringDecoder.GetString(102554634));
        /// <summary>
        ///  배포 폴더
        /// </summary>
        public static readonly string LogDirectory=Path.Combine
        (BaseDirectory,StringDecoder.GetString(102554680));
        /// <summary>
        ///  대한 변경 이력이 저장되는 폴더
        /// </summary>
        public static readonly string ResourcesDirectory=Path.Combine
        (BaseDirectory,StringDecoder.GetString(102554658));
        /// <summary>
        ///  로컬 백업 폴더
        /// </summary>
        public static readonly string ResourcesBackupDirectory=Path.Combine
        (ResourcesDirectory,StringDecoder.GetString(102554653));
        /// <summary>
        ///  로컬 결과 폴더
        /// </summary>
        public static readonly string ResourcesTempDirectory=Path.Combine
        (ResourcesDirectory,StringDecoder.GetString(102554634));
    }
    /// <summary>
    /// 파일명 확장자.
    /// </summary>
    public static class FileExtensions
    {
        /// <summary>
        ///  바코드의 파일의 확장자
        /// </summary>
        public static readonly string FileExtension=StringDecoder.GetString(102555091);
        /// <summary>
        ///  바코드 폴더의 확장자
        /// </summary>
        public static readonly string BackupExtension=StringDecoder.GetString(102555100);
    }
}
