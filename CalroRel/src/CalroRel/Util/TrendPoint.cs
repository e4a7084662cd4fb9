/*
 * Turns one trend point's XML node into seven CWProperty entries whose names carry the point's
 * index. The constructor reads the child elements once, and ToString joins the stored entries.
 * TagField lets a caller read or replace the tag-field entry before rendering.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using StudioScreen;

namespace CalroRel.Util
{
    class TrendPoint
    {
        int _index;
        CWProperty _label;
        CWProperty _color;
        CWProperty _tagField;
        CWProperty _minScale;
        CWProperty _maxScale;
        CWProperty _cursorValue;
        CWProperty _hide;
        
        public TrendPoint(int index, XmlNode point)
        {
            _index = index;
            // The index is padded to at least four digits, so index 7 gives PointLabel0007. A
            // missing child element gives an empty expression instead of an error. Only the label
            // is marked as a string expression, and only the color is not writable.
            _label = new CWProperty(String.Format("PointLabel{0:D4}", _index), (point["PointLabel"] != null ? point["PointLabel"].InnerText : ""), true, true, 0);
            _color = new CWProperty(String.Format("PointColor{0:D4}", _index), (point["PointColor"] != null ? point["PointColor"].InnerText : ""), false, false, 0);
            _tagField = new CWProperty(String.Format("PointTagField{0:D4}", _index), (point["PointTagField"] != null ? point["PointTagField"].InnerText : ""), true, false, 0);
            _minScale = new CWProperty(String.Format("PointMinScale{0:D4}", _index), (point["PointMinScale"] != null ? point["PointMinScale"].InnerText : ""), true, false, 0);
            _maxScale = new CWProperty(String.Format("PointMaxScale{0:D4}", _index), (point["PointMaxScale"] != null ? point["PointMaxScale"].InnerText : ""), true, false, 0);
            _cursorValue = new CWProperty(String.Format("PointOptionCursorValue{0:D4}", _index), (point["PointOptionCursorValue"] != null ? point["PointOptionCursorValue"].InnerText : ""), true, false, 0);
            _hide = new CWProperty(String.Format("PointHide{0:D4}", _index), (point["PointHide"] != null ? point["PointHide"].InnerText : ""), true, false, 0);
        }

        public override string ToString()
        {
            // The element order is fixed here: label, color, tag field, min scale, max scale,
            // cursor value, hide.
            return _label.ToString() + _color.ToString() + _tagField.ToString() + _minScale.ToString() + _maxScale.ToString() + _cursorValue.ToString() + _hide.ToString();
        }

        internal CWProperty TagField
        {
            get { return _tagField; }
            set { _tagField = value; }
        }
    }
}
