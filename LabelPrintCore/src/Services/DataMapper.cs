/*
 * Copies each label-queue row into an APIResponse, renaming queue columns to response properties,
 * for example companyname to Client and labeltype to TemplateName.
 */
using LabelPrint.Model.Entity;
using LabelPrint.Model.NetServiceModel;
using System.Collections.Generic;
using System.Linq;

namespace LabelPrint.Core.Services
{
    public class DataMapper: IDataMapper
    {
        /// <summary>
        /// The Select is lazy: rows are read only when the result is enumerated, and each
        /// enumeration builds new response objects.
        /// </summary>
        public IEnumerable<APIResponse<FieldEntity>> MapAPIResponse(IEnumerable<Labelqueuebase> lqdata)
        {
            return lqdata.Select(c => new APIResponse<FieldEntity>
            {
                Client = c.companyname,
                Date = c.cdate,
                Product = c.productname,
                QueueID = c.labelqueueID,
                Title = c.title,
                TemplateName = c.labeltype,
                SubTitle = c.subtitle,
                ProjectNumber = c.projectnumber,
                LabelNotes = c.labelnotes,
                Printed = c.printed,
                VideoStandard = c.videostandard,
                Depot = c.depot
            });
        }
    }
}
