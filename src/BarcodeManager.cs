/*
 * Keeps an XML file of barcode records in the data directory in step with the jig files in the jig
 * directory. The constructor creates the data directory and, if the file is missing, saves an
 * empty model first, so that Load always has a file to read. Load deserializes the model and then
 * runs Reconcile, which in a fixed order drops records with no matching jig file, fills in empty
 * barcodes and adds a record for each jig model not yet listed. Each barcode is a running counter
 * plus a check digit from CalculateCheckDigit. Most methods log exceptions through AppLogger
 * instead of throwing, and Reconcile changes only memory until Save is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using ZXing;
using ZXing.Common;
using ZXing.Datamatrix;
using ZXing.Datamatrix.Encoder;
using ZXing.OneD;
using ZXing.QrCode;

using JigLink.Model;

public sealed class BarcodeManager
{
    /// <summary>
    /// Stays null if the file exists but cannot be deserialized, because Load only logs that error.
    /// </summary>
    public BarcodeModel BarcodeData;
    public BarcodeManager()
    {
        try
        {
            if (!Directory.Exists(AppConfig.DirectoryPaths.DataDirectory)) Directory.CreateDirectory(AppConfig.DirectoryPaths.DataDirectory);
            if(!File.Exists(DataFilePath))
            {
                // 바코드 데이타 XML 파일이 없으면 초기화
                BarcodeData=new BarcodeModel();
                BarcodeData.BarcodeCount=0;
                // The counter is seeded with the same string that AddDetail resets it to when it
                // wraps around.
                BarcodeData.LastIssueBarcode=StringDecoder.GetString(102555209);
                BarcodeData.LastIssueID=0;
                BarcodeData.BarcodeDataDetails=new List<BarcodeDataDetail>();
                Save();
            }
            // Runs on both paths, so a newly created file is also reconciled against the jig files
            // that already exist.
            Load();
        }
        catch(Exception ex)
        {
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error,StringDecoder.GetString(102555255),StringDecoder.GetString(102555255),
            string.Format(StringDecoder.GetString(102555159),ex.GetType(),ex.Message));
        }
    }
    /// <summary>
    /// Computed once from the AppConfig paths when the class is first used.
    /// </summary>
    private static string DataFilePath=Path.Combine(AppConfig.DirectoryPaths.DataDirectory,AppConfig.DataFileName);
    public void Load()
    {
        try
        {
            // FileMode.Open throws if the file is missing; the catch logs the error and leaves
            // BarcodeData as it was.
            using(FileStream stream=new FileStream(DataFilePath,FileMode.Open))
            {
                XmlSerializer serializer=new XmlSerializer(typeof(BarcodeModel));
                BarcodeData=(BarcodeModel)serializer.Deserialize(stream);
            }
            // Runs only after deserialization succeeds.
            Reconcile();
        }
        catch(Exception ex)
        {
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error,StringDecoder.GetString(102555255),StringDecoder.GetString(102555188),
            StringDecoder.GetString(102555169));
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error,StringDecoder.GetString(102555255),StringDecoder.GetString(102555188),
            string.Format(StringDecoder.GetString(102555159),ex.GetType(),ex.Message));
        }
    }
    /// <summary>
    /// Removal comes first so that BarcodeCount is recomputed from the surviving records before
    /// AddDetail checks it against 100.
    /// </summary>
    public void Reconcile()
    {
        RemoveMissingDetails();
        AssignMissingBarcodes();
        AddNewJigs();
    }
    private void AddNewJigs()
    {
        JigModelLoader loader=new JigModelLoader();
        foreach(JigModel jig in loader.LoadAllModels())
        {
            // Matching is by name, so a jig that is already listed is never added twice, however
            // often Reconcile runs.
            if(BarcodeData.BarcodeDataDetails.Any(detail =>detail.Name==jig.FileName))
            {
                continue;
            }
            else
            {
                AddDetail(jig.FileName);
            }
        }
    }
    public void Save()
    {
        try
        {
            if(!Directory.Exists(AppConfig.DirectoryPaths.DataDirectory)) Directory.CreateDirectory(AppConfig.DirectoryPaths.DataDirectory);
            // FileMode.Create replaces any existing file with the newly serialized model.
            using(FileStream stream=new FileStream(DataFilePath,FileMode.Create))
            {
                using(StreamWriter writer=new StreamWriter(stream,Encoding.UTF8))
                {
                    XmlSerializer serializer=new XmlSerializer(typeof(BarcodeModel));
                    serializer.Serialize(writer,BarcodeData);
                    writer.Flush();
                }
            }
        }
        catch(Exception ex)
        {
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error,StringDecoder.GetString(102555255),StringDecoder.GetString(102555586),
            StringDecoder.GetString(102555598));
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error,StringDecoder.GetString(102555255),StringDecoder.GetString(102555586),
            string.Format(StringDecoder.GetString(102555159),ex.GetType(),ex.Message));
        }
    }
    private void AddDetail(string name)
    {
        try
        {
            BarcodeDataDetail detail=new BarcodeDataDetail();
            detail.Check=false;
            // The ID is pre-incremented from the persisted LastIssueID, so IDs keep rising and one
            // freed by RemoveDetail is not issued again.
            detail.ID=++BarcodeData.LastIssueID; //새 바코드 ID로 등록
            detail.Name=name;
            detail.Remarks=string.Empty;
            // Only while fewer than 100 records are counted does the new record get a barcode. At
            // a count of 100 the record is still added with Barcode left unset, and the count
            // becomes 101.
            if(BarcodeData.BarcodeCount<100) //임시로 제한
            {
                // Repeats while the candidate is null or already used by another record, so a
                // clash with an existing barcode moves on to the next counter value.
                while(BarcodeData.BarcodeDataDetails.Any(other =>other.Barcode==detail.Barcode)
                ||detail.Barcode==null)
                {
                    // Once the counter reaches 9999999 it is reset to its seed before being
                    // incremented. A non-numeric counter makes Convert.ToInt32 throw, and the
                    // catch below logs it.
                    if(Convert.ToInt32(BarcodeData.LastIssueBarcode)>=9999999)
                    {
                        BarcodeData.LastIssueBarcode=StringDecoder.GetString(102555209);
                    }
                    BarcodeData.LastIssueBarcode=(Convert.ToInt32(BarcodeData.LastIssueBarcode)+1)
                    .ToString(StringDecoder.GetString(102555538));
                    // The stored barcode is LastIssueBarcode followed by one check digit.
                    detail.Barcode=BarcodeData.LastIssueBarcode+CalculateCheckDigit(BarcodeData.LastIssueBarcode);
                }
            }
            // Incremented even when the limit above left the record without a barcode.
            BarcodeData.BarcodeCount++;
            BarcodeData.BarcodeDataDetails.Add(detail);
        }
        catch(Exception ex)
        {
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error,StringDecoder.GetString(102555255),StringDecoder.GetString(102555549),
            string.Format(StringDecoder.GetString(102555159),ex.GetType(),ex.Message));
        }
    }
    private void AssignMissingBarcodes()
    {
        try
        {
            //바코드가 없는 항목이 있으면 혹시 모를 초기화 (100개가 넘는 경우 등 때문)
            for(int index=0;index<BarcodeData.BarcodeDataDetails.Count;index++)
            {
                // Only the first 100 list positions are filled. The counter goes up by one for
                // each empty entry: with the counter at 41, empty entries at index 3 and 5 get 42
                // and 43, each followed by its check digit.
                if(BarcodeData.BarcodeDataDetails[index].Barcode==null&&index<100)
                {
                    BarcodeData.LastIssueBarcode=(Convert.ToInt32(BarcodeData.LastIssueBarcode)+1)
                    .ToString(StringDecoder.GetString(102555538));
                    BarcodeData.BarcodeDataDetails[index].Barcode=BarcodeData.LastIssueBarcode
                    +CalculateCheckDigit(BarcodeData.LastIssueBarcode);
                }
            }
        }
        catch(Exception ex)
        {
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error,StringDecoder.GetString(102555255),StringDecoder.GetString(102555527),
            string.Format(StringDecoder.GetString(102555159),ex.GetType(),ex.Message));
        }
    }
    private string CalculateCheckDigit(string code)
    {
        try
        {
            // Positions are zero-based, so the 1st, 3rd, 5th and 7th characters are weighted 3 and
            // the others 1, and a non-digit counts as 0. For 1234567: (1+3+5+7)*3 + (2+4+6) = 60,
            // the remainder is 0 and the check digit is 0.
            int oddSum=code.Where((c, position) =>position%2==0).Select(c =>
            {int digit; if(!int.TryParse(c.ToString(),out digit))
            {return 0;}return digit;}).Sum();
            int evenSum=code.Where((c, position) =>position%2==1)
            .Select(c =>{int digit;
                if(!int.TryParse(c.ToString(),out digit))
                {return 0;}return digit;}).Sum();
            // For 0000001 the 1 stands at position 6, which is even and weighs 3: the total is 3 and
            // the check digit 7.
            int remainder=(oddSum*3+evenSum)%10;
            // The outer % 10 turns a remainder of 0 into the digit 0 rather than 10, so the result
            // is always a single character.
            return((10-remainder)%10).ToString();
        }
        catch(Exception ex)
        {
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error,StringDecoder.GetString(102555255),StringDecoder.GetString(102555579),
            string.Format(StringDecoder.GetString(102555159),ex.GetType(),ex.Message));
            // An empty string here leaves the caller's barcode without a check digit.
            return string.Empty;
        }
    }
    public void RemoveDetail(string name)
    {
        try
        {
            //장비를 제거하거나 리네임할 경우
            BarcodeDataDetail detail=FindByName(name);
            if(detail!=null)
            {
                // RemoveAll removes every record with this name, and BarcodeCount is decreased by
                // one.
                BarcodeData.BarcodeDataDetails.RemoveAll(other =>other.Name==detail.Name);
                //대상장비 폴더내 바코드 이미지 삭제
                File.Delete(Path.Combine(AppConfig.DirectoryPaths.JigDirectory,detail.Name+AppConfig.FileExtensions.FileExtension));
                BarcodeData.BarcodeCount--;
                // The log entry records the removed record's ID, name, barcode and remarks.
                AppLogger.GetInstance().WriteLevel(LogLevel2.Info,StringDecoder.GetString(102555255),StringDecoder.GetString(102555567),
                string.Format(StringDecoder.GetString(102555482),
                detail.ID,detail.Name,detail.Barcode,detail.Remarks));
            }
        }
        catch(Exception ex)
        {
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error,StringDecoder.GetString(102555255),StringDecoder.GetString(102555567),
            string.Format(StringDecoder.GetString(102555159),ex.GetType(),ex.Message));
        }
    }
    private void RemoveMissingDetails()
    {
        try
        {
            //Model 에 존재하지 않는 바코드 삭제
            if(!Directory.Exists(AppConfig.DirectoryPaths.JigDirectory)) Directory.CreateDirectory(AppConfig.DirectoryPaths.JigDirectory);
            // Names are compared without their extension, which matches how record names are
            // stored.
            List<string> fileNames=Directory.GetFiles(AppConfig.DirectoryPaths.JigDirectory,AppConfig.FileSearchPattern).Select(file =>Path.GetFileNameWithoutExtension(file)).ToList();
            // Both operands are bound before the list is replaced below, so when removedDetails is
            // enumerated later it still yields the records dropped from the old list.
            IEnumerable<BarcodeDataDetail> removedDetails = BarcodeData.BarcodeDataDetails.Except(BarcodeData.BarcodeDataDetails.Where(detail =>fileNames.Contains(detail.Name)).ToList());
            //다 지워 지기 전에 지워지는 바코드 리스트 구함.
            BarcodeData.BarcodeDataDetails = BarcodeData.BarcodeDataDetails.Where(detail =>fileNames.Contains(detail.Name)).ToList();
            // The count is recalculated from the filtered list rather than adjusted step by step.
            BarcodeData.BarcodeCount = BarcodeData.BarcodeDataDetails.Count();    //재 연산
            foreach(BarcodeDataDetail detail in removedDetails)
            {
                // Writes one Info entry for each record that was dropped.
                AppLogger.GetInstance().WriteLevel(LogLevel2.Info,StringDecoder.GetString(102555255),StringDecoder.GetString(102555405),
                StringDecoder.GetString(102555437)+detail.Name+AppConfig.FileExtensions.FileExtension);
            }
        }
        catch(Exception ex)
        {
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error,StringDecoder.GetString(102555255),StringDecoder.GetString(102555405),
            string.Format(StringDecoder.GetString(102555159),ex.GetType(),ex.Message));
        }
    }
    /// <summary>
    /// The match is on Barcode, the same as the lookup window's.
    /// </summary>
    public BarcodeDataDetail FindByBarcode(string barcode)
    {
        try
        {
            // Returns the first match, or null if no record has this barcode.
            return BarcodeData.BarcodeDataDetails
            .Where(detail =>detail.Barcode==barcode).FirstOrDefault();
        }
        catch(Exception)
        {
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error,StringDecoder.GetString(102555255),StringDecoder.GetString(102554874),
            StringDecoder.GetString(102554768)+barcode);
            return null;
        }
    }
    private BarcodeDataDetail FindByName(string name)
    {
        try
        {
            // Returns the first record with this name, or null if there is none.
            return BarcodeData.BarcodeDataDetails.Where(detail =>detail.Name==name)
            .FirstOrDefault();
        }
        catch(Exception)
        {
            AppLogger.GetInstance().WriteLevel(LogLevel2.Error,StringDecoder.GetString(102555255),StringDecoder.GetString(102554813),
            StringDecoder.GetString(102554798)+name);
            return null;
        }
    }
    /// <summary>
    /// Used as a validity test: an EAN-8 image is rendered and thrown away, and true means Write
    /// did not throw. Any exception gives false and is not logged.
    /// </summary>
    public bool TryGenerateBarcode(string barcode)
    {
        try
        {
            BarcodeWriter writer=new BarcodeWriter();
            writer.Format=BarcodeFormat.EAN_8;
            writer.Write(barcode);
            return true;
        }
        catch(Exception)
        {
            return false;
        }
    }
}
