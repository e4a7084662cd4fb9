/*
 * Supplies extension helpers for the SVG converters. GetConverter picks a converter by comparing
 * the object's exact runtime type against a fixed list, so a subclass of a listed type gets null.
 * QuerySelectorAll walks an element tree depth first and fills one result slot per simple
 * selector, using MatchingQuery to test each element against the selectors still unfilled. The
 * number helpers trim floating-point noise and format with an en-US culture, and the matrix
 * helpers check six-entry affine transforms.
 */
namespace ScreenDataContracts.SvgGenerator.Library
{    
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using System.Xml;
        
    /// <summary>
    /// Extension methods
    /// </summary>
    internal static class ScreenObjectFactory
    {
        /// <summary>
        /// Gets the english culture info.
        /// </summary>
        public static CultureInfo EnglishCulture { get { return englishCulture; } }

        /// <summary>
        /// Created once when the class is initialized and shared by every ToHtmlString call.
        /// </summary>
        static CultureInfo englishCulture = new CultureInfo("en-US");

        /// <summary>
        /// Returns a new converter for each call, or null for unmapped types. obj must not be null,
        /// because GetType is called on it directly; ConvertElement checks for null before calling.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static IScreenObjectConverter GetConverter(this ObjectBase obj)
        {
            IScreenObjectConverter converter = null;
            Type t = obj.GetType();
            if (t == typeof(RectangleType))
            {
                converter = new Rectangle();
            }
            else if (t == typeof(ArcType))
            {
                converter = new Arc();
            }
            else if (t == typeof(ButtonType))
            {
                converter = new Button();
            }
            else if (t == typeof(ElleLixCalendarType))
            {
                converter = new Calendar();
            }
            else if (t == typeof(CheckBoxType))
            {
                converter = new CheckBox();
            }
            else if (t == typeof(ChordType))
            {
                converter = new Chord();
            }
            else if (t == typeof(ClosedCurveType))
            {
                converter = new ClosedCurve();
            }
            else if (t == typeof(ClosedPolygonType))
            {
                converter = new ClosedPolygon();
            }
            else if (t == typeof(ComboBoxType))
            {
                // ComboBoxType is split three ways by DropDownType; any value other than DropDown
                // or Simple falls through to the plain ComboBox converter.
                ComboBoxType objct = obj as ComboBoxType;
                if (objct.DropDownType == ComboBoxDropDownType.DropDown)
                {
                    converter = new ComboBoxDropDown();
                }
                else if (objct.DropDownType == ComboBoxDropDownType.Simple)
                {
                    converter = new ComboBoxSimple();
                }
                else
                {
                    converter = new ComboBox();
                }
            }
            else if (t == typeof(CustomWidgetType)
                || t == typeof(ElleLixHTMLWidgetType)
                || t == typeof(ElleLixWindowType)
                || t == typeof(ElleLixLayoutType)
                || t == typeof(ElleLixAlarmControlType)
                || t == typeof(ElleLixTrendControlType))
            {
                // These six types all share the one CustomWidget converter.
                converter = new CustomWidget();
            }
            else if (t == typeof(ElleLixDateTimePickerType))
            {
                converter = new DateTimePicker();
            }
            else if (t == typeof(ElleLixEditBoxType))
            {
                converter = new EditBox();
            }
            else if (t == typeof(EllipseType))
            {
                converter = new Ellipse();
            }
            else if (t == typeof(GroupType))
            {
                converter = new Group();
            }
            else if (t == typeof(LineType))
            {
                converter = new Line();
            }
            else if (t == typeof(LinkedPictureType))
            {
                converter = new LinkedPicture();
            }
            else if (t == typeof(ElleLixListBoxType))
            {
                converter = new ListBox();
            }
            else if (t == typeof(OpenCurveType))
            {
                converter = new OpenCurve();
            }
            else if (t == typeof(OpenPolygonType))
            {
                converter = new OpenPolygon();
            }
            else if (t == typeof(PathType))
            {
                converter = new Path();
            }
            else if (t == typeof(PieType))
            {
                converter = new Pie();
            }
            else if (t == typeof(RadioButtonType))
            {
                converter = new RadioButton();
            }
            else if (t == typeof(RoundedRectangleType))
            {
                converter = new RoundedRectangle();
            }
            else if (t == typeof(StatusElementType))
            {
                converter = new StatusElement();
            }
           
            else if (t == typeof(TextType))
            {
                converter = new Text();
            }
            else if (t == typeof(TextBoxType))
            {
                converter = new TextBox();
            }
            else if (t == typeof(TrendPenType))
            {
                converter = new TrendPen();
            }
            // Any type with no branch above leaves converter null, and ConvertElement logs that as
            // a missing converter.
            return converter;
        }

        /// <summary>
        /// Returns one slot per query, in query order, holding the first element in pre-order (root
        /// included) that matched it, or null where none did. Each element fills at most one slot.
        /// For example, with queries {"#a", "rect"}, a root &lt;rect id="a"&gt; takes slot 0 only,
        /// and a rect child then takes slot 1. A null element or a null list returns an empty
        /// array.
        /// </summary>
        internal static XmlElement[] QuerySelectorAll(this XmlElement element, params string[] elementQueryList)
        {
            if (element == null || elementQueryList==null)
            {
                return new XmlElement[0];
            }
            XmlElement[] result = new XmlElement[elementQueryList.Length];
            // Indices of queries still unmatched, kept in ascending order; removing an index on a
            // match means later elements can no longer take that slot.
            System.Collections.Generic.List<int> missingIndex = new System.Collections.Generic.List<int>();
            for (int i = 0; i < elementQueryList.Length; i++)
            {
                missingIndex.Add(i);
            }
            // Declared as null first so the lambda can call itself recursively through the
            // variable.
            Action<XmlElement> interatorFunc=null;
            interatorFunc = rootElement =>
            {
                // The count is checked before matching, after matching and before each child, so
                // the walk ends as soon as the last query is filled.
                if (missingIndex.Count <= 0)
                {
                    return;
                }
                int index = MatchingQuery(rootElement, elementQueryList, missingIndex);

                if (index >= 0)
                {
                    result[index] = rootElement;
                    missingIndex.Remove(index);
                }

                if (missingIndex.Count <= 0)
                {
                    return;
                }
                foreach (XmlNode childNode in rootElement.ChildNodes)
                {
                    if (missingIndex.Count <= 0)
                    {
                        return;
                    }

                    var child = childNode as XmlElement;
                    if (child != null)
                    {
                        interatorFunc(child);
                    }
                }
            };

            interatorFunc(element);
            missingIndex.Clear();
            missingIndex = null;
            return result;
        }

        /// <summary>
        /// Tests the element against each unfilled query in index order and returns the first one
        /// it satisfies, or -1. A query starting with # needs an exact, case-sensitive id match.
        /// One starting with . matches when its text occurs anywhere in the class attribute,
        /// ignoring case, so .btn matches class="iconbtn big". Any other query is compared with the
        /// element name, ignoring case. Empty queries never match.
        /// </summary>
        private static int MatchingQuery(XmlElement element,string[] elementQueryList,System.Collections.Generic.IEnumerable<int> missingIndex)
        {
            // Per-call cache of the tag name, id and class, so that several queries against one
            // element read each value once; null in a slot means not read yet.
            var eleMatchCache = new string[3];
            const int tagNameMatchCacheIndex = 0;
            const int htmlIdMatchCacheIndex = 1;
            const int htmlClassMatchCacheIndex = 2;

            
            foreach (var i in missingIndex)
            {
                var query = elementQueryList[i];
                if (!string.IsNullOrEmpty(query))
                {
                    //html id query
                    if (query[0] == '#')
                    {
                        if (eleMatchCache[htmlIdMatchCacheIndex] == null)
                        {
                            // A missing id is cached as an empty string, so the slot is no longer
                            // null and the attribute is not looked up again.
                            eleMatchCache[htmlIdMatchCacheIndex] = element.HasAttribute("id") ? element.Attributes["id"].Value : string.Empty;
                        }

                        //if id does not match, no need to do further comparation
                        if (!eleMatchCache[htmlIdMatchCacheIndex].Equals(query.Substring(1)))
                        {
                            continue;
                        }
                        else
                        {
                            //matching
                            return i;
                        }
                    }
                    //html class query
                    else if (query[0] == '.')
                    {
                        if (eleMatchCache[htmlClassMatchCacheIndex] == null)
                        {
                            // The whole class attribute is searched as one string, so the match is
                            // on a substring, not on a whole class token.
                            eleMatchCache[htmlClassMatchCacheIndex] = element.HasAttribute("class") ? element.Attributes["class"].Value : string.Empty;
                        }

                        //if class does not match, no need to do further comparation
                        if (eleMatchCache[htmlClassMatchCacheIndex].IndexOf(query.Substring(1), 0, StringComparison.OrdinalIgnoreCase) < 0)
                        {
                            continue;
                        }
                        else
                        {
                            //matching
                            return i;
                        }
                    }
                    else
                    {
                        if (eleMatchCache[tagNameMatchCacheIndex] == null)
                        {
                            // XmlElement.Name includes any prefix, so the query rect does not
                            // match an element named svg:rect.
                            eleMatchCache[tagNameMatchCacheIndex] = element.Name;
                        }
                        //if tag name matches
                        if (string.Equals(eleMatchCache[tagNameMatchCacheIndex], query, StringComparison.OrdinalIgnoreCase))
                        {
                            //matching
                            return i;
                        }
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Tests a single query against this element alone; no descendants are searched.
        /// </summary>
        public static bool MatchingQuery(this XmlElement element,string query)
        {
            return MatchingQuery(element, new string[] { query }, new int[] { 0 }) >=0;
        }

        /// <summary>
        /// Trims floating-point noise. A fractional part under 0.000005 in magnitude returns the
        /// integer part, so 2.0000001 gives 2 and -3.0000001 gives -3. Otherwise, a non-null
        /// referenceSizing (its value is never read) switches to fewer decimals for larger numbers;
        /// without it the number is rounded to 5 places.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static double ToHtmlDecimal(this double number, int? referenceSizing = null)
        {
            //have integer part & only decimal part
            var intPart = (int)number;
            var decialPart = ((double)number) - intPart;
            if (Math.Abs(decialPart) < 0.000005)
            {
                return intPart;
            }

            //have referenceSizing based on display.
            if (referenceSizing.HasValue)
            {
                // Decimal places come from the magnitude of the integer part. 1234.56 keeps 0 and
                // gives 1235; 123.456 keeps 1 and gives 123.5. 10.12345 keeps 3 because the test
                // is greater than 10, giving 10.123, and 0.123456 keeps 4, giving 0.1235.
                var roundNumber = 4;
                var value = Math.Abs(intPart);
                if (value >= 1000)
                {
                    roundNumber = 0;
                }
                else if (value >= 100)
                {
                    roundNumber = 1;
                }
                else if (value > 10)
                {
                    roundNumber = 2;
                }
                else if (value > 1)
                {
                    roundNumber = 3;
                }

                // Math.Round with a digit count uses its default midpoint rule, which rounds
                // halves to the even digit.
                return Math.Round(number, roundNumber);
            }

            return Math.Round(number, 5);
        }

        /// <summary>
        /// Widens to double, applies the same rules and narrows back to float.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static float ToHtmlDecimal(this float number, int? referenceSizing = null)
        {
            return (float)(ToHtmlDecimal((double)number, referenceSizing));
        }

        /// <summary>
        /// Rounds first, then formats with the en-US culture, so the decimal separator is a dot
        /// whatever the thread culture is; 1.25 gives "1.25".
        /// </summary>
        public static string ToHtmlString(this double number, int? referenceSizing = null)
        {
            return number.ToHtmlDecimal(referenceSizing).ToString(EnglishCulture);
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ToHtmlString(this float number, int? referenceSizing = null)
        {
            return number.ToHtmlDecimal(referenceSizing).ToString(EnglishCulture);
        }

        /// <summary>
        /// True for any array with at least six entries; IsMatrixIdentity ignores entries past the
        /// sixth.
        /// </summary>
        public static bool IsMatrixValid(this double[] matrix)
        {
            return matrix != null && matrix.Length >= 6;
        }

        /// <summary>
        /// Compares the six affine entries a, b, c, d, e, f with 1, 0, 0, 1, 0, 0 using exact
        /// equality, so a value of 1.0000001 in a fails. A null or short array returns false.
        /// </summary>
        public static bool IsMatrixIdentity(this double[] matrix)
        {
            if (!matrix.IsMatrixValid())
            {
                return false;
            }

            return matrix[0] == 1 && matrix[1] == 0 && matrix[2] == 0 && matrix[3] == 1
                && matrix[4] == 0 && matrix[5] == 0;
        }
    }
}
