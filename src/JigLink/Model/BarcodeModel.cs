/*
 * Data for the barcode store, shaped for XmlSerializer. The BarcodeData root holds the last issued
 * barcode, the last ID, a count, and BarcodeDetail elements written directly under the root, each
 * with an ID attribute. BarcodeLookupForm compares scans against Barcode, then shows Name and
 * Remarks and deletes entries by Name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JigLink.Model
{
    #region BarcodeModel
    /// <summary>
    /// バーコード情報の全体Model
    /// </summary>
    [XmlRoot("BarcodeData")]
    public class BarcodeModel
    {
        /// <summary> 最後の発行バーコード</summary>
        private string _LastIssueBarcode;
        /// <summary> 最後のバーコードID</summary>
        private int _LastIssueID = 0;
        /// <summary> バーコード登録数</summary>
        private int _BarcodeCount = 0;
        /// <summary> BarcodeDataDetailのリスト</summary>
        private List<BarcodeDataDetail> _BarcodeDataDetail = null;

        /// <summary>
        /// 最後の発行バーコード
        /// </summary>
        [XmlElement("LastIssueBarcode")]
        public string LastIssueBarcode { get => _LastIssueBarcode; set => _LastIssueBarcode = value; }

        /// <summary>
        /// 最後のバーコードID
        /// </summary>
        [XmlElement("LastIssueID")]
        public int LastIssueID { get => _LastIssueID; set => _LastIssueID = value; }

        /// <summary>
        /// バーコード登録数
        /// </summary>
        [XmlElement("BarcodeCount")]
        public int BarcodeCount { get => _BarcodeCount; set => _BarcodeCount = value; }

        /// <summary>
        /// BarcodeDataDetailのリスト
        /// </summary>
        [XmlElement("BarcodeDetail")]
        public List<BarcodeDataDetail> BarcodeDataDetails { get => _BarcodeDataDetail; set => _BarcodeDataDetail = value; }
    }
    #endregion

    #region BarcodeDataDetail
    /// <summary>
    /// バーコード登録数Model
    /// </summary>
    public class BarcodeDataDetail
    {
        /// <summary>
        /// BarcodeDataDetail
        /// </summary>
        private int _ID;
        private bool _Check;
        /// <summary>
        /// Shown in BarcodeNoLbl and passed to RemoveDetail, so it identifies the entry when
        /// deleting.
        /// </summary>
        private string _Name;
        /// <summary>
        /// Compared by exact string equality with the scanned input.
        /// </summary>
        private string _Barcode;
        /// <summary>
        /// Shown in the read-only text box after a successful lookup.
        /// </summary>
        private string _Remarks;

        /// <summary>
        /// Id
        /// </summary>
        [XmlAttribute("ID")]
        public int ID { get => _ID; set => _ID = value; }

        /// <summary>
        /// Check
        /// </summary>
        [XmlElement("Check")]
        public bool Check { get => _Check; set => _Check = value; }

        /// <summary>
        /// Name
        /// </summary>
        [XmlElement("Name")]
        public string Name { get => _Name; set => _Name = value; }

        /// <summary>
        /// Barcode
        /// </summary>
        [XmlElement("Barcode")]
        public string Barcode { get => _Barcode; set => _Barcode = value; }

        /// <summary>
        /// Remarks
        /// </summary>
        [XmlElement("Remarks")]
        public string Remarks { get => _Remarks; set => _Remarks = value; }
    }
    #endregion
}
