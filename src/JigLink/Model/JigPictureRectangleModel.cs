/*
 * One capture position of a jig. Its grid coordinates come from the No string when read, and only
 * No, the offsets and the flags are serialized; the Disp offsets are left out.
 */
using System;
using System.Xml.Serialization;

namespace JigLink.Model
{
    /// <summary>
    /// 撮影位置情報のModel
    /// </summary>
    [Serializable]
    public class JigPictureRectangleModel
    {
        /// <summary>
        /// 通番
        /// </summary>
        [XmlElement("No")]
        public string No { get; set; }

        /// <summary>
        /// X位置
        /// </summary>
        [XmlIgnore]
        public int X {
            get {
                // Reads the first three characters, so No "012x034" gives X = 12, and non-numeric
                // text gives 0. A null No or one shorter than three characters throws.
                if (!int.TryParse(No.Substring(0, 3), out int buf)) {
                    return 0;
                }
                return buf;
            }
        }

        /// <summary>
        /// Y位置
        /// </summary>
        [XmlIgnore]
        public int Y {
            get {
                // Reads characters 4 to 6 and skips the fourth, so "012x034" gives Y = 34. No must
                // have at least seven characters.
                if (!int.TryParse(No.Substring(4, 3), out int buf)) {
                    return 0;
                }
                return buf;
            }
        }

        /// <summary>
        /// H方向オフセット
        /// </summary>
        [XmlElement("OffsetH")]
        public double OffsetH { get; set; }

        /// <summary>
        /// W方向オフセット
        /// </summary>
        [XmlElement("OffsetW")]
        public double OffsetW { get; set; }

        /// <summary>
        /// H方向オフセット
        /// </summary>
        [XmlIgnore]
        public double DispOffsetH { get; set; }

        /// <summary>
        /// W方向オフセット
        /// </summary>
        [XmlIgnore]
        public double DispOffsetW { get; set; }

        /// <summary>
        /// 使用フラグ
        /// </summary>
        [XmlElement("Use")]
        public bool Use { get; set; }

        /// <summary>
        /// デジタル補正フラグ
        /// </summary>
        [XmlElement("NeedDigitalAdjust")]
        public bool NeedDigitalAdjust { get; set; }
    }
}
