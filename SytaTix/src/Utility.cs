/*
 * Small colour and geometry helpers for drawing: a percentage blend of two colours, an RGB
 * inversion, and the translation of point arrays. Each method is static, keeps no state and
 * returns a new value instead of changing its input.
 */
using System;
using System.Drawing;

namespace SytaTix
{
    internal static class Utility
    {
        /// <summary>
        /// Mixes each RGB channel as blend*p + base*(1-p) with p = cAlpha/100, and the cast
        /// truncates toward zero. For example, blend (200,0,0) and base (0,0,100) with cAlpha 25
        /// give (50,0,75). The inputs' alpha is ignored, so the result is always opaque.
        /// </summary>
        public static Color Fondi(Color BlendColor, Color BaseColor, byte cAlpha)
        {
            int gBlend = 0;
            int bBlend = 0;
            int rBase = 0;
            int gBase = 0;
            int bBase = 0;

            // Tách lấy các giá trị RGB của mỗi màu được chọn
            byte rBlend = BlendColor.R;
            gBlend = BlendColor.G;
            bBlend = BlendColor.B;
            rBase = BaseColor.R;
            gBase = BaseColor.G;
            bBase = BaseColor.B;

            // Lấy kết quả phối
            int wRed = 0;
            int wGreen = 0;
            int wBlue = 0;
            // cAlpha is a percentage: 0 gives the base colour, 100 or more the blend colour.
            cAlpha = Math.Min(cAlpha, (byte)100);
            wRed = (Int32)Math.Abs(((rBlend * (cAlpha / 100.0)) + (rBase * (1 - (cAlpha / 100.0)))));
            wGreen = (Int32)Math.Abs((gBlend * (cAlpha / 100.0)) + (gBase * (1 - (cAlpha / 100.0))));
            wBlue = (Int32)Math.Abs((bBlend * (cAlpha / 100.0)) + (bBase * (1 - (cAlpha / 100.0))));

            // tạo màu mới từ các giá trị RGB phối
            return Color.FromArgb(wRed, wGreen, wBlue);
        }

        /// <summary>
        /// Returns a new array with every point moved by (x, y) and leaves the input array
        /// unchanged. An empty input gives an empty array.
        /// </summary>
        public static PointF[] PointOffSet(PointF[] Points, float x, float y)
        {
            PointF[] pts = new PointF[Points.Length];
            for (int i = 0; i <= Points.Length - 1; i++)
            {
                pts[i].X = Points[i].X + x;
                pts[i].Y = Points[i].Y + y;
            }

            return pts;
        }

        public static Point[] PointOffSet(Point[] Points, int x, int y)
        {
            Point[] Pts = new Point[Points.Length];
            for (int i = 0; i <= Points.Length - 1; i++)
            {
                Pts[i].X = Points[i].X + x;
                Pts[i].Y = Points[i].Y + y;
            }

            return Pts;
        }

        /// <summary>
        /// Subtracts each channel from 255, so (10,200,255) becomes (245,55,0). Alpha is dropped,
        /// so the result is opaque.
        /// </summary>
        public static Color RGBInvert(Color clr)
        {
            return Color.FromArgb(255 - clr.R, 255 - clr.G, 255 - clr.B);
        }
    }
}
