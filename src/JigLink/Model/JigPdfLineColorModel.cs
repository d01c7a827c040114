using System;
using System.Xml.Serialization;

namespace JigLink.Model
{
    /// <summary>
    /// PDF出力線の色のModel
    /// </summary>
    [Serializable]
    public class JigPdfLineColorModel
    {
        /// <summary>
        /// ColorSpace
        /// </summary>
        [XmlElement("ColorSpace")]
        public int ColorSpace { get; set; }

        /// <summary>
        /// Color
        /// </summary>
        [XmlElement("Color")]
        public string Color { get; set; }

        /// <summary>
        /// Density
        /// </summary>
        [XmlElement("Density")]
        public int Density { get; set; }
    }
}
