/*
 * Defines serializable point, size and rect value types, plus static helpers that build them,
 * parse them from brace-and-comma text, read rect edges and midpoints, and test equality,
 * containment, intersection and distance. Parsing goes through the *Of converters, which return
 * zero or false for unparsable text instead of throwing. Tolerances differ: rects compare exactly,
 * points and sizes within Mathf.Epsilon, and FloatPrecisionEquals within 0.1.
 */
using UnityEngine;
using System;

namespace Neuron
{
	/// <summary>
	/// Serializable so that Unity can store it in serialized fields; as a struct it is copied on
	/// assignment.
	/// </summary>
	[System.Serializable]
    public struct CPoint
    {
        public float x;
        public float y;
        
        public CPoint(float x1, float y1)
        {
            x = x1;
            y = y1;
        }   
    }
	[System.Serializable]
    public struct CSize
    {
        public float width;
        public float height;
        
        public CSize(float width1, float height1)
        {
            width = width1;
            height = height1;
        }   
    }
	/// <summary>
	/// The far edges are origin plus size, so a negative size puts them before the origin.
	/// </summary>
	[System.Serializable]
    public struct CRect
    {
        public CPoint origin;
        public CSize size;
        
        public CRect(float x1, float y1, float width1, float height1)
        {
            origin.x = x1;
            origin.y = y1;
            size.width = width1;
            size.height = height1;
        }   
    }    

    public class CGeometry
    {
        /// <summary>
        /// These are static fields; CRectFromString copies CRectZero into a local, and changes to
        /// that struct copy leave the field unchanged.
        /// </summary>
        public static CRect CRectZero = new CRect(0, 0, 0, 0);
        public static CSize CSizeZero = new CSize(0,0);
        public static CPoint CPointZero = new CPoint(0,0);
        
        public static CPoint CPointMake(float x, float y)
        {
            CPoint p = new CPoint();
            
            p.x = x;
            p.y = y;
            
            return p;
        }
        
        public static CSize CSizeMake(float width, float height)
        {
            CSize s = new CSize();
            
            s.width = width;
            s.height = height;

            return s;
        }
        
        public static CRect CRectMake(float x, float y, float width, float height)
        {
            CRect r = new CRect();
            
            r.origin.x = x;
            r.origin.y = y;
            r.size.width = width;
            r.size.height = height;

            return r;
        }

        /// <summary>
        /// Gives 0 for null, empty, out-of-range or mixed text such as "12abc".
        /// </summary>
        public static int IntOf(string inValue)
        {
            int value = 0;
            if (!int.TryParse(inValue, out value))
            {
                value = 0;
            }
            return value;
        }

        /// <summary>
        /// A negative value such as "-1" fails to parse as uint and gives 0.
        /// </summary>
        public static uint UIntOf(string inValue)
        {
            uint value = 0;
            if (!uint.TryParse(inValue, out value))
            {
                value = 0;
            }
            return value;
        }

        /// <summary>
        /// Without a format provider, TryParse uses the current culture's number format.
        /// </summary>
        public static float FloatOf(string inValue)
        {
            float value = 0.0f;
            if (!float.TryParse(inValue, out value))
            {
                value = 0.0f;
            }
            return value;
        }

        public static double DoubleOf(string inValue)
        {
            double value = 0.0;
            if (!double.TryParse(inValue, out value))
            {
                value = 0.0;
            }
            return value;
        }
        /// <summary>
        /// "true" or "false" in any case; anything else gives false.
        /// </summary>
        public static bool BoolOf(string inValue)
        {
            bool value = false;
            if (!bool.TryParse(inValue, out value))
            {
                value = false;
            }
            return value;
        }

        /// <summary>
        /// Strips all whitespace, splits on ',', '{' and '}' while dropping empty pieces, and reads
        /// the first four pieces as x, y, width and height. "{{10, 20}, {30, 40}}" gives origin
        /// (10, 20) and size (30, 40). Fewer than four pieces give CRectZero, and extra pieces are
        /// ignored. Whitespace alone does not separate values, so "{1 2}" becomes the single piece
        /// "12".
        /// </summary>
        public static CRect CRectFromString(string inString)
        {
            CRect lRect = CRectZero;
            if (!string.IsNullOrEmpty(inString))
            {
                inString = System.Text.RegularExpressions.Regex.Replace(inString,@"\s+", string.Empty);
                char[] delimiters = new char[] {',', '{', '}'};
                string[] lStringArray = inString.Split(delimiters, System.StringSplitOptions.RemoveEmptyEntries);
                if (lStringArray.Length >= 4)
                {
                    lRect.origin.x      = FloatOf(lStringArray[0]);
                    lRect.origin.y      = FloatOf(lStringArray[1]);
                    lRect.size.width    = FloatOf(lStringArray[2]);
                    lRect.size.height   = FloatOf(lStringArray[3]);
                }
            }
            return lRect;
        }

        /// <summary>
        /// "{5, 7}" gives (5, 7); fewer than two pieces leave (0, 0).
        /// </summary>
        public static CPoint CPointFromString(string inString)
        {
            CPoint lPoint = new CPoint(0, 0);
            if (!string.IsNullOrEmpty(inString))
            {
                inString = System.Text.RegularExpressions.Regex.Replace(inString,@"\s+", string.Empty);
                char[] delimiters = new char[] {',', '{', '}'};
                string[] lStringArray = inString.Split(delimiters, System.StringSplitOptions.RemoveEmptyEntries);
                if (lStringArray.Length >= 2)
                {
                    lPoint.x      = FloatOf(lStringArray[0]);
                    lPoint.y      = FloatOf(lStringArray[1]);
                }
            }
            return lPoint;
        }

        /// <summary>
        /// A piece that fails to parse becomes 0 rather than rejecting the whole string.
        /// </summary>
        public static CSize CSizeFromString(string inString)
        {
            CSize lSize = CSizeMake(0, 0);
            if (!string.IsNullOrEmpty(inString))
            {
                inString = System.Text.RegularExpressions.Regex.Replace(inString,@"\s+", string.Empty);
                char[] delimiters = new char[] {',', '{', '}'};
                string[] lStringArray = inString.Split(delimiters, System.StringSplitOptions.RemoveEmptyEntries);
                if (lStringArray.Length >= 2)
                {
                    lSize.width      = FloatOf(lStringArray[0]);
                    lSize.height     = FloatOf(lStringArray[1]);
                }
            }
            return lSize;
        }
        
        // Rect functions
        public static float CRectGetMidX(CRect rect)
        {
            // Origin 10 and width 30 give 10 + 15 = 25.
            float x = rect.origin.x + rect.size.width / 2;
            
            return x;
        }

        public static float CRectGetMidY(CRect rect)
        {
            float y = rect.origin.y + rect.size.height / 2;
            
            return y;
        }
        
        public static float CRectGetMaxX(CRect rect)
        {
            float x = rect.origin.x + rect.size.width;
            
            return x;
        }
        
        public static float CRectGetMaxY(CRect rect)
        {
            float y = rect.origin.y + rect.size.height;
            
            return y;
        }
        
        public static float CRectGetMinX(CRect rect)
        {
            float x = rect.origin.x;
            
            return x;
        }
        
        public static float CRectGetMinY(CRect rect)
        {
            float y = rect.origin.y;
            
            return y;
        }

        public static bool CRectEqualToRect(CRect rectA, CRect rectB)
        {
            // Uses exact ==, with no Mathf.Epsilon margin as in CPointEqualToPoint.
            bool Equal =    rectA.origin.x      == rectB.origin.x   &&
                            rectA.origin.y      == rectB.origin.y   &&
                            rectA.size.width    == rectB.size.width &&
                            rectA.size.height   == rectB.size.height;
                                           
            return Equal;
        }
        
        public static bool CRectContainsPoint(CRect rect, CPoint point)
        {
            bool lContains = false;
            
            // Edges are inclusive, so rect (0, 0, 10, 10) contains both (10, 5) and (0, 0).
            if (point.x >= rect.origin.x &&
                    point.x <= rect.origin.x+rect.size.width &&
                    point.y >= rect.origin.y &&
                    point.y <= rect.origin.y+rect.size.height)
            {
                lContains = true;
            }
            
            return lContains;
        }
        
        public static bool CPointEqualToPoint(CPoint point1, CPoint point2)
        {
            return FloatEquals(point1.x, point2.x) && FloatEquals(point1.y, point2.y);
        }
        
        public static bool CSizeEqualToSize(CSize size1, CSize size2)
        {
            return FloatEquals(size1.width, size2.width) && FloatEquals(size1.height, size2.height);
        }
        
        public static bool CRectIntersectsRect(CRect RectA, CRect RectB) 
        {
            bool lIntersect = false;

            // The comparisons are strict, so rects that only share an edge don't intersect: A (0,
            // 0, 10, 10) and B (10, 0, 5, 5) fail at 0 + 10 > 10.
            if ( RectA.origin.x < RectB.origin.x + RectB.size.width &&
                 RectA.origin.x + RectA.size.width > RectB.origin.x &&
                 RectA.origin.y < RectB.origin.y + RectB.size.height &&
                 RectA.origin.y + RectA.size.height > RectB.origin.y )  
            {
                lIntersect = true;
            }
            
            return lIntersect;
        }
        
        public static float CDistanceBetweenPoints(CPoint point1, CPoint point2)
        {
            // (0, 0) to (3, 4) gives sqrt(9 + 16) = 5.
            return Mathf.Sqrt((point2.x-point1.x)*(point2.x-point1.x)+(point2.y-point1.y)*(point2.y-point1.y));
        }
        
        public static bool FloatEquals(float float1, float float2)
        {
            // Mathf.Epsilon is the smallest positive float, so for values well away from zero this
            // test behaves like exact equality.
            return float1 >= float2 - Mathf.Epsilon && float1 <= float2 + Mathf.Epsilon;
        }
        
        public static bool FloatPrecisionEquals(float float1, float float2)
        { 
            // The 0.1 tolerance is inclusive: 1.0 and 1.05 count as equal, while 1.0 and 1.2 do
            // not.
            return float1 >= float2 - 0.1f  && float1 <= float2 + 0.1f;
        }
    }
}
