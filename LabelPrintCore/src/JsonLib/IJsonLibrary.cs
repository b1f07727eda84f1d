using System.Collections.Generic;

namespace LabelPrint.Core.JsonLib
{
    /// <summary>
    /// The read methods signal unreadable text by returning null instead of throwing, so
    /// implementations should keep that contract.
    /// </summary>
    public interface IJsonLibrary<T> where T : class
    {
        /// <summary>
        /// Converts object to Json object.
        /// </summary>
        string EntityToJson(T ent);

        /// <summary>
        /// Converts list of object to Json object.
        /// </summary>
        string EntitiesToJson(List<T> entities);

        /// <summary>
        /// Converts Json object to object.
        /// </summary>
        T JsonToEntity(string json);

        /// <summary>
        /// Converts Json object to list of object
        /// </summary>
        IEnumerable<T> JsonToEntities(string json);
    }
}
