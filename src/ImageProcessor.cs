/*
 * Resizes, crops and watermarks image files with System.Drawing. Each static thumbnail method
 * loads a file and works out a source rectangle and a target canvas. It draws that region scaled
 * into the canvas with high-quality interpolation and saves the canvas as JPEG beside the
 * original, under a name built from a resource-string format and the extension. ScaleImage hands
 * off to ResizeToBox when no scaling is needed, and both write to the same output name. The
 * watermark methods draw onto the loaded image itself and save it to a separate path.
 */
using System;
using System.Drawing;

internal sealed class ImageProcessor
{

    public bool IsSupported()
    {
        return (false);
    }
    #region 生成缩略图

    /// <summary>
    /// 生成缩略图,只能为jpg格式
    /// </summary>
    /// <param name="originalImagePath">原图地址(原图和生成后的图片在同一目录,只是前缀不同.)</param>
    /// <param name="width">生成的宽</param>
    /// <param name="height">生成的高</param>
    /// <param name="mode">处理模式</param>
    public static void ResizeToMode(string originalImagePath, int width, int height, ResizeMode mode)
    {
        System.Drawing.Image image = System.Drawing.Image.FromFile(originalImagePath);
        // The extension is taken from the last dot, so a path without a dot makes Substring(-1)
        // throw. Every occurrence of that extension text in the path is then replaced to form the
        // output name.
        string ext = originalImagePath.Substring(originalImagePath.LastIndexOf('.'));
        string strNew = originalImagePath.Replace(ext, string.Format(ResourceStrings2.GetString(-1056042185), ext));
        int dw = width;
        int dh = height;
        int dtop = 0;
        int dleft = 0;
        int sw = image.Width;
        int sh = image.Height;

        // A mode not matched here keeps dw and dh at the requested size and uses the whole source,
        // so the image is stretched to exactly width by height.
        switch (mode)
        {
            case ResizeMode.H:
                // Keeps the requested width and derives the height from the aspect ratio,
                // multiplying before dividing so integer division loses less. For example, an
                // 800x600 source at width 200 gives 600*200/800 = 150.
                dh = image.Height * width / image.Width;
                break;
            case ResizeMode.W:
                // Mirror of the H case: an 800x600 source at height 150 gives dw = 800*150/600 =
                // 200.
                dw = image.Width * height / image.Height;
                break;
            case ResizeMode.CUTHW:
                // Crops a centred region with the target's aspect ratio before scaling. An 800x600
                // source into 200x200 is wider (1.33 > 1), so the full height is kept, sw =
                // 600*200/200 = 600 and dleft = (800-600)/2 = 100. Otherwise the full width is
                // kept and the crop is centred vertically.
                if ((double)image.Width / (double)image.Height > (double)dw / (double)dh)
                {
                    sh = image.Height;
                    sw = image.Height * dw / dh;
                    dtop = 0;
                    dleft = (image.Width - sw) / 2;
                }
                else
                {

                    sw = image.Width;
                    sh = image.Width * height / dw;
                    dleft = 0;
                    dtop = (image.Height - sh) / 2;

                }
                break;
        }

        Image dimage = new System.Drawing.Bitmap(dw, dh);
        Graphics g = System.Drawing.Graphics.FromImage(dimage);
        /* 新画布上的位置、缩放方式和原画布上的指定方式；*/
        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
        g.Clear(Color.Transparent);
        g.DrawImage(image, new System.Drawing.Rectangle(0, 0, dw, dh),
          new Rectangle(dleft, dtop, sw, sh), GraphicsUnit.Pixel);

        try
        {
            // The output is always JPEG, whatever the original extension was.
            dimage.Save(strNew, System.Drawing.Imaging.ImageFormat.Jpeg);
        }
        catch (System.Exception ex)
        {
            throw ex;
        }
        finally
        {
            // Disposing the source releases the file that Image.FromFile keeps open.
            image.Dispose();
            dimage.Dispose();
            g.Dispose();
        }
    }
    /// <summary>
    /// 生成缩略图，裁剪
    /// </summary>
    /// <param name="originalImagePath">原图地址(原图和生成后的图片在同一目录,只是前缀不同.)</param>
    /// <param name="ex_y1">裁剪位置Y 坐标</param>
    /// <param name="ex_x1">裁剪位置X 坐标</param>
    /// <param name="width">生成的宽</param>
    /// <param name="height">生成的高</param>

    public static void ResizeToBox(string originalImagePath, int ex_y1, int ex_x1, int width, int height)
    {
        // Copies a width-by-height block starting at (ex_x1, ex_y1) at 1:1 scale. The parameters
        // come in y, x order.
        System.Drawing.Image image = System.Drawing.Image.FromFile(originalImagePath);
        string ext = originalImagePath.Substring(originalImagePath.LastIndexOf('.'));
        // Uses a different resource-string format from ResizeToMode, so the two methods write to
        // different output names for the same source.
        string strNew = originalImagePath.Replace(ext, string.Format(ResourceStrings2.GetString(-1056042173), ext));
        Image dimage = new System.Drawing.Bitmap(width, height);
        Graphics g = System.Drawing.Graphics.FromImage(dimage);
        /* 新画布上的位置和缩放方式和原画布上的指定方式 */
        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
        g.Clear(Color.Transparent);
        g.DrawImage(image, new System.Drawing.Rectangle(0, 0, width, height),
          new Rectangle(ex_x1, ex_y1, width, height), GraphicsUnit.Pixel);

        try
        {
            dimage.Save(strNew, System.Drawing.Imaging.ImageFormat.Jpeg);
        }
        catch (System.Exception ex)
        {
            throw ex;
        }
        finally
        {
            image.Dispose();
            dimage.Dispose();
            g.Dispose();
        }
    }

    /// <summary>
    /// 生成缩略图，任意尺寸的图片
    /// </summary>
    /// <param name="originalImagePath">原图地址(原图和生成后的图片在同一目录,只是前缀不同.)</param>
    /// <param name="ex_y1">裁剪位置Y 坐标</param>
    /// <param name="ex_x1">裁剪位置X 坐标</param>
    /// <param name="width">生成的宽</param>
    /// <param name="height">生成的高</param>
    /// <param name="ratio">缩放比例</param>

    public static void ScaleImage(string originalImagePath, int ex_y1, int ex_x1, int width, int height, double ratio)
    {
        // Exact comparison on the double: only a ratio of exactly 1 takes the unscaled ResizeToBox
        // path.
        if (ratio == 1)
        {
            ResizeToBox(originalImagePath, ex_y1, ex_x1, width, height);
            return;
        }
        System.Drawing.Image image = System.Drawing.Image.FromFile(originalImagePath);
        int h = image.Height;
        int w = image.Width;
        // The box and offset are given in scaled coordinates and mapped back to source pixels by
        // dividing by ratio and rounding up. With ratio 0.5, a 100x80 box at (30, 20) reads a
        // 200x160 region at (60, 40). A ratio of 0 gives infinity, which Convert.ToInt32 rejects
        // with an exception.
        int ih = Convert.ToInt32(Math.Ceiling(height / ratio));
        int iw = Convert.ToInt32(Math.Ceiling(width / ratio));
        ex_y1 = Convert.ToInt32(Math.Ceiling(ex_y1 / ratio));
        ex_x1 = Convert.ToInt32(Math.Ceiling(ex_x1 / ratio));
        // Only the region's size is clamped to the image dimensions. When clamping applies, the
        // region no longer matches the box's aspect ratio, and the drawing is stretched to fill
        // the output.
        if (ih > h)
        {
            ih = h;
        }
        if (iw > w)
        {
            iw = w;
        }
        string ext = originalImagePath.Substring(originalImagePath.LastIndexOf('.'));
        string strNew = originalImagePath.Replace(ext, string.Format(ResourceStrings2.GetString(-1056042173), ext));
        Image dimage = new System.Drawing.Bitmap(width, height);
        Graphics g = System.Drawing.Graphics.FromImage(dimage);
        /* 新画布上的位置和缩放方式和原画布上的指定方式 */
        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
        g.Clear(Color.Transparent);
        g.DrawImage(image, new System.Drawing.Rectangle(0, 0, width, height),
          new Rectangle(ex_x1, ex_y1, iw, ih), GraphicsUnit.Pixel);

        try
        {
            dimage.Save(strNew, System.Drawing.Imaging.ImageFormat.Jpeg);
        }
        catch (System.Exception ex)
        {
            throw ex;
        }
        finally
        {
            image.Dispose();
            dimage.Dispose();
            g.Dispose();
        }
    }

    /// <summary>
    /// 通过图形加水印
    /// </summary>
    /// <param name="path">待加水印图片地址</param>
    /// <param name="newPath">加水印后保存的新地址</param>
    protected void AddTextWatermark(string path, string newPath)
    {
        string addText = "www.watermark.example";
        // Graphics.FromImage cannot wrap images with an indexed pixel format. Because FromFile
        // keeps the source open until Dispose, newPath must differ from path.
        System.Drawing.Image image = System.Drawing.Image.FromFile(path);
        System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image);
        g.DrawImage(image, 0, 0, image.Width, image.Height);
        System.Drawing.Font f = new System.Drawing.Font("Verdana", 60);
        System.Drawing.Brush b = new System.Drawing.SolidBrush(System.Drawing.Color.Green);
        // The text is drawn in 60-point green Verdana, 35 pixels from the top-left corner, and is
        // not scaled to the image size.
        g.DrawString(addText, f, b, 35, 35);
        g.Dispose();
        f.Dispose();
        b.Dispose();

        image.Save(newPath);
        image.Dispose();
    }

    /// <summary>
    /// 按照图片生成水印
    /// </summary>
    /// <param name="path">待添加水印图片</param>
    /// <param name="newPath">加水印后保存的新地址</param>
    /// <param name="filename">水印图片地址</param>
    protected void AddImageWatermark(string path, string newPath, string filename)
    {
        System.Drawing.Image image = System.Drawing.Image.FromFile(path);
        System.Drawing.Image copyImage = System.Drawing.Image.FromFile(filename);
        System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image);
        // Pins the watermark to the bottom-right corner at its own size: an 800x600 image with a
        // 100x50 mark gets the rectangle (700, 550, 100, 50). A mark larger than the image gets a
        // negative offset and is clipped.
        g.DrawImage(copyImage, new Rectangle(image.Width - copyImage.Width, image.Height - copyImage.Height, copyImage.Width, copyImage.Height), 0, 0, copyImage.Width, copyImage.Height, GraphicsUnit.Pixel);
        g.Dispose();
        copyImage.Dispose();

        image.Save(newPath);
        image.Dispose();
    }
    #endregion
}
