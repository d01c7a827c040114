using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JigLink.Model
{
    /// <summary>
    /// ジグの全体Model
    /// </summary>
    [Serializable]
    [XmlRoot("Jig")]
    public class JigModel
    {
        // バージョン情報
        [XmlElement("ParamVersion")]
        public string ParamVersion { get; set; }

        // デフォルトフラグ
        [XmlElement("IsDefault")]
        public bool IsDefault { get; set; }   

        // ファイル名
        [XmlElement("FileName")]
        public string FileName { get; set; }

        // 読み取り時拡張・編集 フラグ
        [XmlElement("ReadOnlyEditable")]
        public bool ReadOnlyEditable { get; set; }

        // ジグ全体のW方向サイズ
        [XmlElement("WholeSizeW")]
        public double WholeSizeW { get; set; }

        // ジグ全体のH方向サイズ
        [XmlElement("WholeSizeH")]
        public double WholeSizeH { get; set; }

        // ジグ1格子のW方向サイズ
        [XmlElement("JigSizeW")]
        public double JigSizeW { get; set; }

        // ジグ1格子のH方向サイズ
        [XmlElement("JigSizeH")]
        public double JigSizeH { get; set; }

        // ⓪地点のW方向サイズ
        [XmlElement("JigOriginW")]
        public double JigOriginW { get; set; }

        // ⓪地点のH方向サイズ
        [XmlElement("JigOriginH")]
        public double JigOriginH { get; set; }

        // ジグ原点からの回転の角度
        [XmlElement("JigDeskew")]
        public double JigDeskew { get; set; }

        // 第1ジグ原点補正量のW方向サイズ
        [XmlElement("FirstOriginW")]
        public double FirstOriginW { get; set; }

        // 第1ジグ原点補正量のH方向サイズ
        [XmlElement("FirstOriginH")]
        public double FirstOriginH { get; set; }

        // 撮影データ　W方向のサイズ
        [XmlElement("BasePictureSizeW")]
        public double BasePictureSizeW { get; set; }

        // 撮影データ　H方向のサイズ
        [XmlElement("BasePictureSizeH")]
        public double BasePictureSizeH { get; set; }

        // 撮影データ　W方向のピッチ
        [XmlElement("BasePicturePitchW")]
        public double BasePicturePitchW { get; set; }

        // 撮影データ　H方向のピッチ
        [XmlElement("BasePicturePitchH")]
        public double BasePicturePitchH { get; set; }

        // 撮影データ　W方向の個数
        [XmlElement("PictureCountsW")]
        public int PictureCountsW { get; set; }

        // 撮影データ　H方向の個数
        [XmlElement("PictureCountsH")]
        public int PictureCountsH { get; set; }

        // 撮影位置　結果出力方針の設定
        [XmlElement("PositioningPolicy")]
        public int PositioningPolicy { get; set; }

        // 汎用点検専用
        // フィット方式フラグ
        [XmlElement("FittedScale")]
        public bool FittedScale { get; set; }

        // 固定スケール方式フラグ
        [XmlElement("FixedScale")]
        public bool FixedScale { get; set; }

        // 撮影位置情報
        [XmlArray("PictureRectangles")]
        [XmlArrayItem("PictureRectangle")]
        public List<JigPictureRectangleModel> PictureRectangles { get; set; }

        // PDF出力線要素の線の太さ
        [XmlElement("PdfLineWidth")]
        public int PdfLineWidth { get; set; }

        // PDF出力線要素のオフセット方式
        [XmlElement("PdfLineOffsetMode")]
        public int PdfLineOffsetMode { get; set; }

        // PDF出力線要素のオフセット量
        [XmlElement("PdfLineOffset")]
        public double PdfLineOffset { get; set; }

        // PDF出力線要素の線の色
        [XmlElement("PdfLineColor")]
        public JigPdfLineColorModel PdfLineColor { get; set; }

        // スマートフォン用ジグ使用フラグ
        [XmlElement("UseMobilePhoneJig")]
        public bool UseMobilePhoneJig { get; set; }

        // スマートフォン用ジグ角度
        [XmlElement("MobilePhoneJigAngle")]
        public float MobilePhoneJigAngle { get; set; }

        // スマートフォン用ジグ高さ
        [XmlElement("MobilePhoneJigHeight")]
        public float MobilePhoneJigHeight { get; set; }

        // スマートフォン用ジグ方向
        [XmlElement("Direction")]
        public int Direction { get; set; }
    }
}
