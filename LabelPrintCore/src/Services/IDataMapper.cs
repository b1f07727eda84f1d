using LabelPrint.Model.Entity;
using LabelPrint.Model.NetServiceModel;
using System.Collections.Generic;

namespace LabelPrint.Core.Services
{
    /// <summary>
    /// Each queued label request becomes one response carrying field data; an empty input gives an
    /// empty sequence.
    /// </summary>
    public interface IDataMapper
    {
        /// <summary>
        /// Maps API response to FieldEntities.
        /// </summary>
        IEnumerable<APIResponse<FieldEntity>> MapAPIResponse(IEnumerable<Labelqueuebase> lqs);
    }
}
