using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace LabelPrint.Core.JsonLib
{
    /// <summary>
    /// Uses default Newtonsoft settings on both paths, so property names and formats must match the
    /// entity types as declared.
    /// </summary>
    public class JsonUtility<T> : IJsonLibrary<T> where T : class
    {
        /// <summary>
        /// Converts list of objects to Json
        /// </summary>
        public string EntitiesToJson(List<T> entities)
        {
            return JsonConvert.SerializeObject(entities);
        }

        /// <summary>
        /// Converts object to Json
        /// </summary>
        public string EntityToJson(T ent)
        {
            return JsonConvert.SerializeObject(ent);
        }

        /// <summary>
        /// Converts Json string to list of objects
        /// </summary>
        public IEnumerable<T> JsonToEntities(string json)
        {
            try
            {
                // Any parse failure, including null or malformed text, makes this return null
                // rather than throw, so callers must check for null.
                IEnumerable<T> entities = JsonConvert.DeserializeObject<IEnumerable<T>>(json);
                // The literal "null" deserializes to null, which is passed through unchanged.
                if (entities == null)
                    return null;
                else
                    return entities.ToList();
            }
            catch(System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Converts Json string to object
        /// </summary>
        public T JsonToEntity(string json)
        {
            try
            {
                // Exceptions are swallowed here as well; a null result means either unreadable
                // text or a JSON null.
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch(System.Exception)
            {
                return null;
            }
        }


    }
}
