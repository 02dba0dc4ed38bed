/*
 * Supplies the indicator and result images as solid-colour bitmaps drawn through Blank. Each
 * property read allocates a new Bitmap that the caller owns. The cn and en variants are drawn
 * identically.
 */
using System.Drawing;

namespace Notion.ProductionTools
{
    /// <summary>
    /// UCInternetAccess 显示的图片。这里是按图片框大小（指示灯 44×41，结果 71×28）在代码中生成的纯色占位图，
    /// 每次读取返回新的 Bitmap（同 resx 生成的资源类）。
    /// </summary>
    public static class Resource
    {
        public static Bitmap greenLed { get { return Blank(44, 41, Color.LimeGreen); } }
        public static Bitmap redLed { get { return Blank(44, 41, Color.Red); } }
        public static Bitmap succ_cn { get { return Blank(71, 28, Color.LimeGreen); } }
        public static Bitmap succ_en { get { return Blank(71, 28, Color.LimeGreen); } }
        public static Bitmap fail_cn { get { return Blank(71, 28, Color.Red); } }
        public static Bitmap fail_en { get { return Blank(71, 28, Color.Red); } }
        public static Bitmap normal { get { return Blank(71, 28, Color.LightGray); } }

        private static Bitmap Blank(int width, int height, Color color)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // Clear fills every pixel, so no part keeps the bitmap's initial transparent
                // colour.
                g.Clear(color);
            }
            return bitmap;
        }
    }
}
