/*
 * Loads jig design models, which are `JigModel` objects stored as XML-serialized files in the
 * configured jig directory. `LoadAllModels` creates that directory if needed, enumerates the files
 * matching the search pattern, and passes each file to `LoadModel`. It then sets the model's
 * `FileName` to the file name without its extension. A file that fails to load is logged and
 * skipped, so one bad file never stops the rest. A failure outside a single file is also only
 * logged, and whatever list was built by then is returned.
 */
using JigLink.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// 图卡文件加载
/// </summary>
public sealed class JigModelLoader
{
    /// <summary>
    /// 初始化构造函数
    /// </summary>
    public JigModelLoader()
    {
    }

    /// <summary>
    /// 获取Jig目录下所有的数据模型
    /// </summary>
    /// <returns>Jig数据模型</returns>
    public List<JigModel> LoadAllModels()
    {
        // Stays null only if the list constructor itself fails, so callers normally get a list,
        // possibly empty or partial.
        List<JigModel> targetModel = null;
        try
        {
            targetModel = new List<JigModel>();
            //确保目录要存在
            if (!Directory.Exists(AppConfig.DirectoryPaths.JigDirectory))
            {
                Directory.CreateDirectory(AppConfig.DirectoryPaths.JigDirectory);
            }
            JigModel tempModel;
            // Files are visited in the order `Directory.GetFiles` returns them, which is not
            // guaranteed to be sorted.
            foreach (string fullPath in Directory.GetFiles(AppConfig.DirectoryPaths.JigDirectory, AppConfig.FileSearchPattern))
            {
                tempModel = LoadModel(fullPath);
                if (tempModel != null)
                {
                    // The file name without its extension becomes the model's name, e.g. "A1.xml"
                    // gives "A1", regardless of the XML content.
                    tempModel.FileName = Path.GetFileNameWithoutExtension(fullPath);
                    targetModel.Add(tempModel);
                }
            }
        }
        catch (Exception exception)
        {
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error, StringDecoder.GetString(102554410), StringDecoder.GetString(102555188), string.Format(LogContent.ErrorInfo, exception.GetType(), exception.Message));
        }
        return targetModel;
    }

    /// <summary>
    /// 获取JigModel
    /// </summary>
    /// <param name="fullPath">Jig文件全路径</param>
    /// <returns>Jig数据模型</returns>
    public JigModel LoadModel(string fullPath)
    {
        JigModel targetModel = null;
        try
        {
            // `FileMode.Open` throws for a missing file, which the catch turns into a null result.
            using (FileStream fileStream = new FileStream(fullPath, FileMode.Open))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(JigModel));
                targetModel = (JigModel)xmlSerializer.Deserialize(fileStream);
            }
        }
        catch (Exception exception)
        {
            // Two log entries are written: the path to check, then the exception type and message.
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error, StringDecoder.GetString(102554410), StringDecoder.GetString(102555188), LogContent.PleaseCheck + fullPath);
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error, StringDecoder.GetString(102554410), StringDecoder.GetString(102555188), string.Format(LogContent.ErrorInfo, exception.GetType(), exception.Message));
        }
        return targetModel;
    }
}
