namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Drawing;

    using ElleLix.Visualization.GraphicLibrary.Common;

    /// <summary>
    /// Provides a implementation of rectangle with the same like API as that of
    /// the more familiar Drawing.RectangleF class
    /// </summary>
    public struct aaRectangleStruct
    {
        //A null area rectangle
        public static readonly aaRectangleStruct Empty = new aaRectangleStruct();

        /// <summary>
        /// The x coordinate of the left top corner of the rectangle
        /// </summary>
        /// 
        public float X;

        /// <summary>
        /// The y coordinate of the left top corner of the rectangle
        /// </summary>
        public float Y;

        /// <summary>
        /// The width of the rectangle
        /// </summary>

        public float Width;

        /// <summary>
        /// The height of the rectangle
        /// </summary>
        public float Height;

        #region Constructors


        /// <summary>
        /// Construct a rectangle using floating point values
        /// </summary>
        /// <param name="p_X"></param>
        /// <param name="p_Y"></param>
        /// <param name="p_Width"></param>
        /// <param name="p_Height"></param>
        public aaRectangleStruct(float p_X, float p_Y, float p_Width, float p_Height)
        {
            this.X = p_X; this.Y = p_Y; this.Width = p_Width; this.Height = p_Height;
        }

        /// <summary>
        /// Construct a rectangle using integer values
        /// </summary>
        /// <param name="p_X"></param>
        /// <param name="p_Y"></param>
        /// <param name="p_Width"></param>
        /// <param name="p_Height"></param>
        public aaRectangleStruct(int p_X, int p_Y, int p_Width, int p_Height)
        {
            this.X = p_X; this.Y = p_Y; this.Width = p_Width; this.Height = p_Height;
        }

        /// <summary>
        /// Construct a rectangle from the given point anf size values
        /// </summary>
        /// <param name="p_location"></param>
        /// <param name="p_size"></param>
        public aaRectangleStruct(Point p_location, Size p_size)
        {
            this.X = p_location.X; this.Y = p_location.Y; this.Width = p_size.Width; this.Height = p_size.Height;
        }

        /// <summary>
        /// Construct a rectangle from the given point anf size values
        /// </summary>
        /// <param name="p_location"></param>
        /// <param name="p_size"></param>
        public aaRectangleStruct(PointF p_location, SizeF p_size)
        {
            this.X = p_location.X; this.Y = p_location.Y; this.Width = p_size.Width; this.Height = p_size.Height;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="p_Rect"></param>
        public aaRectangleStruct(Rectangle p_Rect)
        {
            this.X = p_Rect.X; this.Y = p_Rect.Y; this.Width = p_Rect.Width; this.Height = p_Rect.Height;
        }
 
        ///<summary>
        /// Copy constructor
        /// </summary>
        /// <param name="p_Rect"></param>
        public aaRectangleStruct(RectangleF p_Rect)
        {
            this.X = p_Rect.X; this.Y = p_Rect.Y; this.Width = p_Rect.Width; this.Height = p_Rect.Height;
        }

        #endregion
        #region Properties

        /// <summary>
        /// Returns the extent of the right side of the rectangle
        /// </summary>
        public float Right { get { return this.X + this.Width; } }

        /// <summary>
        /// Returns the extent of the bottom side of the rectangle
        /// </summary>
        public float Bottom { get { return this.Y + this.Height; } }

        /// <summary>
        /// Returns the location of the rectangle
        /// </summary>
        public PointF Location
        {
            get { return new PointF(this.X, this.Y); }
            // Moves the rectangle without changing its size.
            set { this.X = value.X; this.Y = value.Y; }
        }
        internal aaPointF Location_aaPointF
        {
            get { return new aaPointF(X, Y); }
        }
        /// <summary>
        /// Returns the Size of the rectangle
        /// </summary>
        public SizeF Size { 
            get { return new SizeF(this.Width, this.Height); }
            set { this.Width = value.Width; this.Height = value.Height; } 
        }

        /// <summary>
        /// Checks if the width or height of the rectangle is zero
        /// </summary>
        public Boolean HasZeroWidthOrHeight
        {
        	// The threshold is half a unit, so a width of 0.4 counts as zero, and so does any
        	// negative extent. True if either side is that small.
        	get { return (this.Width <= 0.5f || this.Height <=0.5f ); }
        }

        /// <summary>
        /// Checks if the width and height of the rectangle is zero
        /// </summary>
        public Boolean HasZeroSize
        {
        	// Both sides must be at most 0.5. A 0.4 by 100 rectangle is not zero-sized here,
        	// though HasZeroWidthOrHeight is true for it.
        	get { return (this.Width <= 0.5f && this.Height <=0.5f ); }
        }
        #endregion

        /// <summary>
        /// Returns the size of the rectangle with its width and height rounded to integers
        /// </summary>
        internal System.Drawing.Size Size_Rounded
        {
            // Width and height are rounded on their own, independent of the position.
            get { return new System.Drawing.Size(aaMath.Round(this.Width), aaMath.Round(this.Height)); }
        }
        #region Methods

        /// <summary>
        /// The equivalent to System.Drawing.Rectangle.Inflate
        /// Expands the rectangle by the width width and height values
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void Inflate(float width, float height)
        {
            // Moves each side outward by the given amount; negative amounts shrink the rectangle.
            // Example: (10, 10, 20, 20) inflated by (2, 3) becomes (8, 7, 24, 26).
            this.X -= width;
            this.Y -= height;
            this.Width += 2 * width;
            this.Height += 2 * height;
        }

        /// <summary>
        /// Checks if the rectangle is within the passed rectangle's boundaries. 
        /// In this case the side boundaries cannot intersect
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public Boolean IsInside(aaRectangleStruct rect)
        {
            // added 2 rounding factor to make this correct mathematically and consistent with 
            // the other API intersects methods
            return (aaMath.Round((double)rect.X, 2) < aaMath.Round((double)this.X, 2) &&
                    aaMath.Round((double)(this.X + this.Width), 2) < aaMath.Round((double)(rect.X + rect.Width), 2) &&
                    aaMath.Round((double)rect.Y, 2) < aaMath.Round((double)this.Y, 2) &&
                    aaMath.Round((double)(this.Y + this.Height), 2) < aaMath.Round((double)(rect.Y + rect.Height), 2));
        }

        /// <summary>
        /// Checks if this rect contains the rectangle within its boundaries. This includes 
        /// the case where the sides intersect the boundaries
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public Boolean Contains(aaRectangleStruct rect)
        {
            // Edges may coincide, so a rectangle contains itself.
            return (this.X <= rect.X && rect.X + rect.Width <= this.X + this.Width &&
                    this.Y <= rect.Y && rect.Y + rect.Height <= this.Y + this.Height);
        }

        /// <summary>
        /// Checks to see if the rectangle contains the passed points, as specified
        /// </summary>
        /// <param name="pnt"></param>
        /// <returns></returns>
        public Boolean Contains(PointF pnt)
        {
            // Half-open: the left and top edges are inside, the right and bottom edges are not.
            // Example: (0, 0, 10, 10) contains (0, 0) but not (10, 5).
            return (this.X <= pnt.X && pnt.X < this.X + this.Width && 
                this.Y <= pnt.Y && pnt.Y < this.Y + this.Height);
        }

        /// <summary>
        /// Checks if the rectangle contains the passed point
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public Boolean Contains(float x, float y)
        {
            return (this.X <= x && x < (this.X + this.Width) && 
                    this.Y <= y && y < (this.Y + this.Height)); 
        }

        /// <summary>
        /// Reduces this rectangle to the portion that overlaps the passed rectangle.
        /// Leaves a valid Rect if the rectangles overlap, becomes an empty Rect if they don't
        /// </summary>
        /// <param name="rect"></param>
        public void Intersect(System.Drawing.RectangleF rect)
        {
            // The overlap runs from the larger left and top to the smaller right and bottom.
            float maxX   = (this.X > rect.X) ? this.X : rect.X;
            float minR   = Math.Min(this.X + this.Width, rect.X + rect.Width);
            float maxY   = (this.Y > rect.Y) ? this.Y : rect.Y;
            float minB   = Math.Min(this.Y + this.Height, rect.Y + rect.Height);

            // Rectangles that only touch pass this test and leave a zero-width or zero-height
            // strip at the shared edge, not Empty. Example: (0, 0, 10, 10) with (10, 0, 5, 10)
            // gives (10, 0, 0, 10).
            if (minR >= maxX && minB >= maxY)
            {
                this.X      = maxX;
                this.Y      = maxY;
                this.Width  = minR - maxX;
                this.Height = minB - maxY;
            }
            else
            {
                // With no overlap the result is (0, 0, 0, 0), so the old position is lost.
                this = aaRectangleStruct.Empty;
            }
        }

        /// <summary>
        /// Checks if this rectangle intersects with the passed rectangle.
        /// Equialent to System.Drawing.RectangleF.IntersectsWith(RectangenF rc)
        /// </summary>
        /// <param name="rc"></param>
        /// <returns></returns>
        public Boolean IntersectsWith(ref aaRectangleStruct rc)
        {
            // Edges count, so rectangles that merely touch are reported as intersecting.
            return  (!(this.X > rc.X + rc.Width || 
                      this.X + this.Width < rc.X || 
                      this.Y > rc.Y + rc.Height || 
                      this.Y + this.Height < rc.Y)); 
        }

        /// <summary>
        /// The Equals method for the rectangle API, defined for completeness
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals( object obj)
        {
            // Compares all four fields exactly as floats. RoundedEqual is the tolerant form.
            return (obj != null && obj is aaRectangleStruct && (aaRectangleStruct)obj == this);
        }

        /// <summary>
        /// GetHashCode for completeness
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns the minimum bounding rectangle that bounds this rectangle and the 
        /// passed rectangle
        /// </summary>
        /// <param name="rc"></param>
        public void Union(ref aaRectangleStruct rc)
        {
            // The far edges are taken before X and Y change, because the new width and height are
            // measured from the new origin.
            float maxR = (this.X + this.Width > rc.X + rc.Width) ? this.X + this.Width: rc.X + rc.Width;
            float maxB = (this.Y + this.Height > rc.Y + rc.Height) ? this.Y + this.Height : rc.Y + rc.Height;

            // An Empty operand still acts as a point at the origin and stretches the result.
            // Example: (5, 5, 10, 10) united with Empty gives (0, 0, 15, 15).
            this.X = this.X < rc.X ? this.X : rc.X;
            this.Y = this.Y < rc.Y ? this.Y : rc.Y;
            this.Width = maxR - this.X;
            this.Height = maxB - this.Y;           
        }

        /// <summary>
        /// Copy values overwrite version of self union rect method
        /// </summary>
        /// <param name="rc"></param>
        public void Union(aaRectangleStruct rc)
        {
            float maxR = (this.X + this.Width > rc.X + rc.Width) ? this.X + this.Width : rc.X + rc.Width;
            float maxB = (this.Y + this.Height > rc.Y + rc.Height) ? this.Y + this.Height : rc.Y + rc.Height;

            this.X = (this.X < rc.X) ? this.X : rc.X;
            this.Y = this.Y < rc.Y ? this.Y : rc.Y;
            this.Width = maxR - this.X;
            this.Height = maxB - this.Y;
        }

        /// <summary>
        /// Non-instance version of the Union operation above.
        /// </summary>
        /// <param name="rc1"></param>
        /// <param name="rc2"></param>
        /// <returns></returns>
        public static aaRectangleStruct Union(aaRectangleStruct rc1, aaRectangleStruct rc2)
        {
            // rc1 is a copy, so the caller's rectangles are left unchanged.
            float maxR = (rc1.X + rc1.Width > rc2.X + rc2.Width) ? rc1.X + rc1.Width : rc2.X + rc2.Width;
            float maxB = (rc1.Y + rc1.Height > rc2.Y + rc2.Height) ? rc1.Y + rc1.Height : rc2.Y + rc2.Height;

            rc1.X = rc1.X < rc2.X ? rc1.X : rc2.X;
            rc1.Y = rc1.Y < rc2.Y ? rc1.Y : rc2.Y;
            rc1.Width = maxR - rc1.X;
            rc1.Height = maxB - rc1.Y;
            
            return rc1;
        }

        /// <summary>
        /// Used to scale a rectangle by the scale factor
        /// </summary>
        /// <param name="scaleFactor"></param>
        public void Scale(float scaleFactor)
        {
            // Scales about the origin, so the position moves too. Example: (10, 20, 4, 6) scaled
            // by 2 becomes (20, 40, 8, 12).
            this.X *= scaleFactor;
            this.Y *= scaleFactor;
            this.Width *= scaleFactor;
            this.Height *= scaleFactor;
        }

        /// <summary>
        /// Defines the ToString for the rectangle for debugging purposes
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return String.Format("({0}, {1}, {2}, {3})", new Object[]{X, Y, Width, Height});
        }

        /// <summary>
        /// Gets the corner points supplied an array of sufficient size
        /// </summary>
        /// <param name="pts"></param>
        internal void GetCornerPoints(aaPointF[] pts)
        {
            // The array needs at least four elements. Points are filled top-left, top-right,
            // bottom-right, bottom-left.
            pts[0].X = this.X;
            pts[0].Y = this.Y;
            pts[1].X = this.X + this.Width;
            pts[1].Y = this.Y;
            pts[2].X = this.X + this.Width;
            pts[2].Y = this.Y + this.Height;
            pts[3].X = this.X;
            pts[3].Y = this.Y + this.Height;
        }

        /// <summary>
        /// Gets the corner points supplied an array of sufficient size
        /// </summary>
        /// <param name="pts"></param>
        internal void GetCornerPoints_PointF(PointF[] pts)
        {
            // Uses the same corner order as GetCornerPoints.
            pts[0].X = this.X;
            pts[0].Y = this.Y;
            pts[1].X = this.X + this.Width;
            pts[1].Y = this.Y;
            pts[2].X = this.X + this.Width;
            pts[2].Y = this.Y + this.Height;
            pts[3].X = this.X;
            pts[3].Y = this.Y + this.Height;
        }

        /// <summary>
        /// Returns a Boolean to indicate whether the rectangle is equal to the given rectangle by first rounding 
        /// in case there are fractional values whose differences may not be exactly zero
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        internal Boolean RoundedEqual(ref aaRectangleStruct rect)
        {
            // Each field is rounded to a whole number separately before comparing.
            return (aaMath.Round(this.X) == aaMath.Round(rect.X) &&
                        aaMath.Round(this.Y) == aaMath.Round(rect.Y) &&
                        aaMath.Round(this.Width) == aaMath.Round(rect.Width) &&
                        aaMath.Round(this.Height) == aaMath.Round(rect.Height));
        }

        /// <summary>
        /// Returns a Boolean value to specify whether the rect is equal to the current one.
        /// The comparision will be exact and will not allow for rounding or tolerance 
        /// differences to provide for liberal determination. Use RoundedEqual for that.
        /// </summary>
        /// <param name="rc"></param>
        /// <returns></returns>
        public Boolean IsEqual(ref aaRectangleStruct rc)
        {
            return (this.X == rc.X && this.Y == rc.Y && this.Width == rc.Width && this.Height == rc.Height);
        }

        /// <summary>
        /// Indicates if the rectangle is empty by checking the member variables
        /// </summary>
        /// <returns></returns>
        public Boolean IsEmpty()
        {
            // Only the all-zero rectangle is empty. A zero-size rectangle at (5, 5) is not,
            // although HasZeroSize treats it as zero.
            return (this.X == 0 && this.Y == 0 && this.Width == 0 && this.Height == 0);
        }
        #endregion

        #region Conversion Operators

        public static explicit operator Rectangle (aaRectangleStruct m)
        {
            // Each field is rounded on its own, so the right edge can differ from the rounded
            // Right. Example: X 0.4 and Width 0.4 both round to 0, though Right 0.8 rounds to 1.
            return new Rectangle(aaMath.Round(m.X), aaMath.Round(m.Y), aaMath.Round(m.Width), aaMath.Round(m.Height));
        }

        public static implicit operator RectangleF(aaRectangleStruct m)
        {
            // Converts without rounding, so this rectangle can be passed wherever a RectangleF is
            // expected.
            return new RectangleF(m.X, m.Y, m.Width, m.Height);
        }
        #endregion

        #region Operators
        /// <summary>
        /// checks to see if the member variables are equal
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static Boolean operator == (aaRectangleStruct x, aaRectangleStruct y)
        {
            return (x.X == y.X && x.Y == y.Y && x.Width == y.Width && x.Height == y.Height);
        }

        /// <summary>
        /// checks to see if the member variables are different
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static Boolean operator != ( aaRectangleStruct x, aaRectangleStruct y)
        { 
                return (x.X != y.X || x.Y != y.Y || x.Width != y.Width || x.Height != y.Height);
        }

        /// <summary>
        /// Mimics the add operator for points. Differs from System.Drawing.Rectangle.Union.
        /// 
        /// </summary>
        /// <param name="x"></param>
        public void AddRect(aaRectangleStruct x)
        {
            // Adds field by field, unlike Union. Example: (1, 2, 3, 4) plus (10, 10, 5, 5) gives
            // (11, 12, 8, 9).
            this.X += x.X;
            this.Y += x.Y;
            this.Width += x.Width;
            this.Height += x.Height;
        }

        /// <summary>
        /// Mimics the subtract operator for points.
        /// </summary>
        /// <param name="x"></param>
        public void SubtractRect(aaRectangleStruct x)
        {
            this.X -= x.X;
            this.Y -= x.Y;
            this.Width -= x.Width;
            this.Height -= x.Height;
        }
        
        /// <summary>
        ///  Mimics the add operator for points. Differs from System.Drawing.Rectangle.Union.
        /// Not the same as Set operations union on Rectangle (Use aaRectangleStruct.Union(..) for that
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static aaRectangleStruct operator + (aaRectangleStruct x, aaRectangleStruct y)
        {
            // Works field by field like AddRect; it does not produce a bounding union.
            return new aaRectangleStruct(x.X + y.X, x.Y + y.Y, x.Width + y.Width, x.Height + y.Height);
        }

        /// <summary>
        /// Mimics the subtract operation for points
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static aaRectangleStruct operator - (aaRectangleStruct x, aaRectangleStruct y)
        {
            // Width or height turns negative when the right operand's extent is larger.
            return new aaRectangleStruct(x.X - y.X, x.Y - y.Y, x.Width - y.Width, x.Height - y.Height);
        }

        #endregion
    }
}
