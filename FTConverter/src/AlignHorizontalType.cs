/*
 * Horizontal alignment choices, written to XML by their member names.
 */
using System.Xml.Serialization;

public enum AlignHorizontalType
{
    Left,
    Center,
    Right,
}
