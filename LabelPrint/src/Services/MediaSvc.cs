using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace LabelPrint.Services
{
    public class MediaSvc : IMediaSvc
    {
        /// <summary>
        /// Returns null for malformed base64 or undecodable image data instead of throwing. The
        /// image keeps its stream open, as GDI+ reads from it for the image's lifetime.
        /// </summary>
        public Image ConvBase64ToImage(string base64str)
        {
            try
            {
                MemoryStream memstream = new(Convert.FromBase64String(base64str));
                return Image.FromStream(memstream);
            }
            catch
            {
                return null;
            }
        }

        public string ConvImageToBase64(byte[] imagebitys)
        {
            return Convert.ToBase64String(imagebitys);
        }

        /// <summary>
        /// Always encodes as PNG, whatever format the source image had.
        /// </summary>
        public string ConvImageToBase64(Image image)
        {
            using (MemoryStream m = new())
            {
                image.Save(m, ImageFormat.Png);

                return Convert.ToBase64String(m.ToArray());
            }
        }
    }
}
