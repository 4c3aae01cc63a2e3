/*
 * Holds one segment for ColorLabel: the text to draw and the colour to draw it in.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;

namespace PrjDoc.Ctr
{
    [Serializable()]
    public class TextColor
    {
        private string _Text;

        /// <summary>
        /// 表示テキスト。
        /// </summary>
        public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                _Text = value;
            }
        }

        /// <summary>
        /// 表示色。
        /// </summary>
        public Color Color { get; set; }
    }
}
