using System.Drawing;

namespace LabelPrint.Services
{
    public interface IMediaSvc
    {
        Image ConvBase64ToImage(string base64str);
        string ConvImageToBase64(byte[] imagebitys);
        string ConvImageToBase64(Image image);
    }
}
