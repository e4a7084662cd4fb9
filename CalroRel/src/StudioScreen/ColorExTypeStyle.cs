using System;

namespace StudioScreen
{
    [Serializable()]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    public enum ColorExTypeStyle
    {
        None,

        Solid,

        HorizontalTopToBottom,

        HorizontalBottomToTop,

        HorizontalTopBottomToCenter,

        HorizontalCenterToTopBottom,

        VerticalLeftToRight,

        VerticalRightToLeft,

        VerticalLeftRightToCenter,

        VerticalCenterToLeftRight,

        DiagonalUpLeftTopToRightBottom,

        DiagonalUpRightBottomToLeftTop,

        DiagonalUpCornersToCenter,

        DiagonalUpCenterToCorners,

        DiagonalDownRightTopToLeftBottom,

        DiagonalDownLeftBottomToRightTop,

        DiagonalDownCornersToCenter,

        DiagonalDownCenterToCorners,

        FromCornerLeftTop,

        FromCornerRightTop,

        FromCornerLeftBottom,

        FromCornerRightBottom,

        FromCenterRectangle,

        FromCenterToRectangle,

        FromCenterEllipse,

        FromCenterToEllipse,

        ConicalLeft,

        ConicalTop,

        ConicalRight,

        ConicalBottom,

        ConicalCornerLeftTop,

        ConicalCornerRightTop,

        ConicalCornerLeftBottom,

        ConicalCornerRightBottom,
    }
}
