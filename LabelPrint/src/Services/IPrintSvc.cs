using Microsoft.Web.WebView2.WinForms;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace LabelPrint.Services
{
    public interface IPrintSvc
    {
        Task<bool> PrintLabel(Form fm, RichTextBox rtxt, string templatename, WebView2 wv,
            string htmlraw = "", float height = 0.0f, float width = 0.0f);
    }
}
