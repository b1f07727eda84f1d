using LabelPrint.Model.ConfigModel;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LabelPrint.Services
{
    /// <summary>
    /// Templates and printer configuration kept on the label-queue service.
    /// </summary>
    public interface IApiService<T> where T : class
    {
        Task<IEnumerable<ITemplate>> GetTemplates();
        Task<ITemplate> GetTemplate(string templateName);
        Task<bool> CreateTemplate(Template template);
        Task<bool> UpdateTemplate(Template template);
        Task<bool> DeleteTemplate(string templateName);
        Task<bool> UpdatePrinterConfig(List<LQPrinterBase> printerConfig);
        Task<IEnumerable<LQPrinterBase>> GetPrinterConfigAll();
    }
}
