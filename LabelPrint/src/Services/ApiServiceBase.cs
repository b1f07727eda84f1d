/*
 * Wraps a remote REST API for a label-printing app: it reads print queues, marks queue entries as
 * printed, and reads, creates, updates and deletes label templates and printer settings that are
 * stored as JSON config records. Most methods build a fresh ServiceDS holding the auth code from
 * Vars.gApiConfig, a URI from the configured routes, an HTTP verb and form parameters, then pass
 * it to a new APIProcCALRALIA typed for the expected response. Writes serialize their payload as
 * JSON into a single "record" form field. Names and references are turned into a numeric configID
 * first, with 0 meaning no match. SelectedFields is shared instance state: TemplateNameToID and
 * ReferenceToID replace it, so later template reads on the same instance ask only for that
 * narrowed field list.
 */
using APIClient.Library;
using LabelPrint.Core.JsonLib;
using LabelPrint.Core.Library;
using LabelPrint.Core.Services;
using LabelPrint.Library;
using LabelPrint.Model.ConfigModel;
using LabelPrint.Model.Entity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace LabelPrint.Services
{
    /// <summary>
    /// T is used only as the response entity of the queue methods; the template and printer-config
    /// methods work with fixed entity types whatever T is.
    /// </summary>
    public class ApiServiceBase<T> : IApiService<T>
        where T : class
    {
        /// <summary>
        /// Reassigned at the start of nearly every request method, so it only ever holds the
        /// descriptor of the most recent request made by this instance.
        /// </summary>
        ServiceDS _serviceDS;

        public ApiServiceBase()
        {
        }

        /// <summary>
        /// Selected Fields in Select should be seperated by commas: x1, x2, x3
        /// </summary>
        public string[] SelectedFields { get; set; }

        private bool EnsureAuthenticated() =>
            !string.IsNullOrEmpty(Vars.gApiConfig.AuthCode)
                ? true
                : throw new UnauthorizedAccessException();

        /// <summary>
        /// Joins with a bare comma, e.g. {"configID","reference"} gives "configID,reference"; a
        /// null or empty array gives an empty string.
        /// </summary>
        private string GenSelectedFields(string[] fields) =>
            fields == null || fields.Length == 0 ? string.Empty : string.Join(",", fields);

        /// <summary>
        /// List overload, used for the field names that ParseFeildsAndBind collects from a
        /// template.
        /// </summary>
        private string GenSelectedFields(List<string> fields) =>
            fields == null || fields.Count == 0 ? string.Empty : string.Join(",", fields);

        /// <summary>
        /// When no api is passed, a default GET proc and descriptor are built. The filter is depot
        /// = queuename, plus printed = "0" unless pullAll is true, in which case printed and
        /// unprinted entries both come back.
        /// </summary>
        public async Task<IEnumerable<IAPIResponse<T>>> GetQueues(IAPIProc<APIResponse<T>> api = null, ServiceDS ds = null, string queuename = "", bool pullAll = false)
        {
            try
            {
                if (api == null)
                {
                    api = new APIProcCALRALIA<APIResponse<T>>();
                    ds = new ServiceDS
                    {
                        AuthCode = Vars.gApiConfig.AuthCode,
                        Uri = CommonFuncs.ConstructUri(Vars.gApiConfig.APIBaseUri, Vars.gApiConfig.APIQueueRoute),
                        HttpVerb = "GET"
                    };
                }

                var kvp = new Dictionary<string, string>
                {
                    { "depot", queuename }
                };
                if (!pullAll)
                    kvp.Add("printed", "0");   //Take the List whose 'printed' is '0'
                ds.KVP = kvp;// Only list unprinted labels

                // The URI is set to the queue route even when the caller supplied its own
                // descriptor, so a caller-supplied Uri is always replaced.
                ds.Uri = CommonFuncs.ConstructUri(Vars.gApiConfig.APIBaseUri, Vars.gApiConfig.APIQueueRoute);

                /* Send Request*/
                return await api.GetRequest(ds);
            }
            catch (UnauthorizedAccessException)
            {
                // Only an unauthorized failure reaches the caller, after the stored auth code has
                // been cleared. Any other exception is logged and turns into a null result, so
                // callers must handle null.
                Vars.gApiConfig.AuthCode = string.Empty;
                throw;
            }
            catch (Exception ex)
            {
                ErrLogger.LogMessage(ex);
                return null;
            }
        }

        public Task<IAPIResponse<T>> GetQueue(string queueId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Removes an entry from the unprinted list by posting a record that sets printed to "1".
        /// queueId is inserted unquoted, so "42" gives {"labelqueueID":42,"printed":"1"}; it must
        /// be a numeric string for the record to be valid JSON.
        /// </summary>
        public async Task<bool> DeleteQueue(string queueId)
        {
            try
            {
                IAPIProc<FieldEntity> apiProc = new APIProcCALRALIA<FieldEntity>();   // Here does not matter which entity to use to do automap to FieldEntity

                ServiceDS dsDelQueue = new ServiceDS
                {
                    AuthCode = Vars.gApiConfig.AuthCode,
                    Uri = CommonFuncs.ConstructUri(Vars.gApiConfig.APIBaseUri, Vars.gApiConfig.APIQueueDeleteRoute),
                    HttpVerb = "POST",
                    Content_Type = "application/x-www-form-urlencoded",
                    KVP = new Dictionary<string, string>
                    {
                        { "record", "{\"labelqueueID\":" + queueId + ",\"printed\":\"1\"}" }
                    }
                };
                // The result depends only on the HTTP status. An exception from building or
                // sending the request is logged and reported as false.
                var response = await apiProc.SendRequest(dsDelQueue);
                return response.IsSuccessStatusCode;
            }
            catch (Exception ex)
            {
                ErrLogger.LogMessage(ex);
                return false;
            }
        }

        /// <summary>
        /// Lists JSON templates at version 1, keeps only those whose reference starts with
        /// Vars.CLabelTemplate followed by "_", and deserializes each record's content into a
        /// Template. Records whose content does not deserialize are dropped.
        /// </summary>
        public async Task<IEnumerable<ITemplate>> GetTemplates()
        {
            IAPIProc<CalraliaConfig> api = new APIProcCALRALIA<CalraliaConfig>();
            List<ITemplate> templates = new List<ITemplate>();
            JsonUtility<Template> _json = new JsonUtility<Template>();

            _serviceDS = new ServiceDS
            {
                AuthCode = Vars.gApiConfig.AuthCode,
                Uri = CommonFuncs.ConstructUri(Vars.gApiConfig.APIBaseUri, Vars.gApiConfig.APITemplateRoute),
                HttpVerb = "GET",
                Content_Type = "application/x-www-form-urlencoded",
                KVP = new Dictionary<string, string> { { "type", "json" }, { "version", "1" } }, // 'Many' method will ONLY pull 'json' template.
            };
            // SelectedFields may still hold the narrowed list left by an earlier TemplateNameToID
            // or ReferenceToID call on this instance.
            if (SelectedFields != null)
                _serviceDS.KVP.Add("select", GenSelectedFields(SelectedFields));

            var results = await api.GetRequest(_serviceDS);
            foreach (var result in results.Where(s => s.reference.StartsWith(Vars.CLabelTemplate + "_")))
            {
                var curTemplate = _json.JsonToEntity(result.content);
                if (curTemplate != null)
                {
                    // Unlike the single-template reads, this always overwrites ConfigID with the
                    // record's configID, even when the stored JSON already carries one.
                    curTemplate.ConfigID = result.configID;   // ConfigId is necessary for the template
                    templates.Add(curTemplate);
                }

            }
            return templates;
        }

        /// <summary>
        /// Builds the single-record URI by removing "/many" from the template route and appending
        /// configId, then reads it with GetRequestOne. Form parameters are sent only when
        /// SelectedFields is set.
        /// </summary>
        public async Task<ITemplate> GetTemplate(int configId)
        {
            IAPIProc<CalraliaConfig> api = new APIProcCALRALIA<CalraliaConfig>();
            JsonUtility<Template> _json = new JsonUtility<Template>();

            _serviceDS = new ServiceDS
            {
                AuthCode = Vars.gApiConfig.AuthCode,
                Uri = CommonFuncs.ConstructUri(Vars.gApiConfig.APIBaseUri, Vars.gApiConfig.APITemplateRoute.Replace("/many", ""), configId.ToString()),
                HttpVerb = "GET",
                Content_Type = "application/x-www-form-urlencoded",
            };
            // Construct Field List
            if (SelectedFields != null)
                _serviceDS.KVP = new Dictionary<string, string> { { "select", GenSelectedFields(SelectedFields) } };

            var result = await api.GetRequestOne(_serviceDS);
            var template = _json.JsonToEntity(result.content);
            // ConfigID stored inside the template JSON wins; the record's configID is used only
            // when the JSON left it at 0.
            if (template != null && template.ConfigID == 0)
                template.ConfigID = result.configID;
            return template;
        }

        /// <summary>
        /// Queries by the reference that GenReference builds from templateName, then re-checks
        /// every returned record for an exact reference match. Returns null when nothing matches or
        /// the content does not deserialize.
        /// </summary>
        public async Task<ITemplate> GetTemplate(string templateName)
        {
            IAPIProc<CalraliaConfig> api = new APIProcCALRALIA<CalraliaConfig>();
            JsonUtility<Template> _json = new JsonUtility<Template>();
            Template template = null;

            _serviceDS = new ServiceDS
            {
                AuthCode = Vars.gApiConfig.AuthCode,
                Uri = CommonFuncs.ConstructUri(Vars.gApiConfig.APIBaseUri, Vars.gApiConfig.APITemplateRoute),
                HttpVerb = "GET",
                Content_Type = "application/x-www-form-urlencoded",
                KVP = new Dictionary<string, string> { { "reference", CommonFuncs.GenReference(templateName) } },
            };
            // Construct Field List
            if (SelectedFields != null)
                _serviceDS.KVP.Add("select", GenSelectedFields(SelectedFields));

            var pagedResults = await api.GetRequest(_serviceDS);
            if (pagedResults.ToList().Count != 0) // Label which 'reference' = templateName in SQL database exist.
            {
                var result = pagedResults.ToList().Find(s => s.reference == CommonFuncs.GenReference(templateName));    // 'reference' in SQL database is the unique field.
                if (result != null)
                {
                    template = _json.JsonToEntity(result.content);
                    if (template != null && template.ConfigID == 0)
                        template.ConfigID = result.configID;
                }
            }
            return template;
        }

        /// <summary>
        /// Writes the template to the update route. The record keeps configID, a reference
        /// generated from TemplateName, and the template's own JSON as a string field, so the
        /// content is JSON nested inside the JSON record. A non-success status throws with the
        /// response body as its message.
        /// </summary>
        public async Task<bool> UpdateTemplate(Template template)
        {
            IAPIProc<CalraliaConfig> proc = new APIProcCALRALIA<CalraliaConfig>();
            JsonUtility<Template> _json = new JsonUtility<Template>();
            var tempConfigId = template.ConfigID;
            if (tempConfigId == 0)
            {
                // This lookup goes through GetTemplate, so it also replaces SelectedFields. If the
                // name is not found, the record is sent with configID 0.
                tempConfigId = await TemplateNameToID(template.TemplateName);
            }

            _serviceDS = new ServiceDS
            {
                AuthCode = Vars.gApiConfig.AuthCode,
                Uri = CommonFuncs.ConstructUri(Vars.gApiConfig.APIBaseUri, Vars.gApiConfig.APITemplateUpdateRoute),
                HttpVerb = "POST",
                Content_Type = "application/x-www-form-urlencoded",
            };

            var content = _json.EntityToJson(template);
            var template2Write = new CalraliaConfig
            {
                configID = tempConfigId,
                reference = CommonFuncs.GenReference(template.TemplateName),
                content = content,
                type = "json",
                version = 1,
                domain = "",
            };
            _serviceDS.KVP = new Dictionary<string, string>
            {
                { "record", JsonConvert.SerializeObject(template2Write) }
            };

            var response = await proc.SendRequest(_serviceDS);
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(response.Content.ReadAsStringAsync().Result);
            }

            return true;
        }

        /// <summary>
        /// Same record as UpdateTemplate but without a configID. It goes to the update route with
        /// "update" replaced by "create" ignoring case, so a route ending in "Update" ends in
        /// "create".
        /// </summary>
        public async Task<bool> CreateTemplate(Template template)
        {
            IAPIProc<CalraliaConfig> proc = new APIProcCALRALIA<CalraliaConfig>();
            JsonUtility<Template> _json = new JsonUtility<Template>();

            _serviceDS = new ServiceDS
            {
                AuthCode = Vars.gApiConfig.AuthCode,
                Uri = CommonFuncs.ConstructUri(Vars.gApiConfig.APIBaseUri, Vars.gApiConfig.APITemplateUpdateRoute.Replace("update", "create", StringComparison.OrdinalIgnoreCase)),
                HttpVerb = "POST",
                Content_Type = "application/x-www-form-urlencoded",
            };

            var content = _json.EntityToJson(template);
            var template2Write = new CalraliaConfig
            {
                reference = CommonFuncs.GenReference(template.TemplateName),
                content = content,
                type = "json",
                version = 1,
                domain = "",
            };
            _serviceDS.KVP = new Dictionary<string, string>
            {
                { "record", JsonConvert.SerializeObject(template2Write) }
            };

            var response = await proc.SendRequest(_serviceDS);
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(response.Content.ReadAsStringAsync().Result);
            }

            return true;
        }
        /// <summary>
        /// Fills a template's content with queue data in three stages. First, TemplateBinding binds
        /// what it can from resobj, rewriting content through ref and returning the field names it
        /// needs. Next, the remaining placeholders not covered by resobj's own properties are added
        /// to that list. Finally, those fields are fetched for this queue entry in one request and
        /// substituted. Content comes back unchanged when nothing needs fetching.
        /// </summary>
        public async Task<string> ParseFeildsAndBind(string content, APIResponse<FieldEntity> resobj)
        {
            var labelFields = new List<string>();  //Fields used in labels
            var lbFieldByTemplate = TemplateBinding.BindAPIResposeToHtml(ref content, resobj);
            labelFields.AddRange(lbFieldByTemplate);

            // Matches a double-brace placeholder containing no whitespace or closing brace, such
            // as "{{weight}}" or "{{a.weight}}".
            string placeholderPattern = @"\{\{[^\s}]*\}\}";
            var placeholders = LqParser.ParseString(content, placeholderPattern);
            if (placeholders.Count == 0 && labelFields.Count == 0)
                return content;

            var fieldList = typeof(APIResponse<FieldEntity>).GetProperties();
            foreach (var placeholder in placeholders)
            {
                if (!string.IsNullOrEmpty(placeholder))
                {
                    var slist = placeholder.Split('.');  // Items that need to be updated.
                    // Only the last dot-separated segment is compared, ignoring case, with the
                    // property names of APIResponse<FieldEntity>; a match means resobj already
                    // supplies that value.
                    var matchedProperty = fieldList.FirstOrDefault(p => p.Name.ToLower() == slist[slist.Length - 1].ToLower());   //Match case insensitive.
                    // If Field not in APIResponse<FieldEntity> propertity.
                    if (matchedProperty == null)
                        labelFields.Add(slist.Length == 1 ? Vars.CLibrary + "." + placeholder : placeholder);
                }
            }
            if (labelFields.Count == 0) // No More Match
                return content;

            IAPIProc<FieldEntity> apiProxy = new APIProcCALRALIA<FieldEntity>();
            // Reads one queue record by turning "many" into "one" in the queue route and appending
            // resobj.QueueID, selecting only the collected field names.
            _serviceDS = new ServiceDS
            {
                AuthCode = Vars.gApiConfig.AuthCode,
                Uri = CommonFuncs.ConstructUri(Vars.gApiConfig.APIBaseUri, Vars.gApiConfig.APIQueueRoute.Replace("many", "one"), resobj.QueueID),
                HttpVerb = "GET",
                Content_Type = "application/x-www-form-urlencoded",
                KVP = new Dictionary<string, string> { { "select", GenSelectedFields(labelFields) } }
            };

            var jsonStr = await apiProxy.GetRequestJson(_serviceDS);
            // A null response becomes "", which Json.NET deserializes to null, so the merge is
            // skipped and content is returned as it is.
            var fieldValues = JsonConvert.DeserializeObject<Dictionary<string, object>>(jsonStr ?? "");

            /* Merge data */
            if (fieldValues != null)
            {
                foreach (var item in fieldValues.ToList())
                {
                    string dtStr = string.Empty;
                    // The Vars.CLibrary key holds a nested object. Its text is re-parsed into a
                    // string dictionary, and each inner entry is bound as its own field.
                    if (item.Key == Vars.CLibrary)
                    {
                        var valueContent = JsonConvert.DeserializeObject<Dictionary<string, string>>((item.Value ?? "").ToString());
                        // A null library object has no fields to bind.
                        foreach (var v in (valueContent ?? new Dictionary<string, string>()).ToList())
                        {
                            // A null value is logged and bound as an empty string so its
                            // placeholder is still replaced. A value that parses as a date is
                            // reformatted with DateTimeFormating before binding.
                            if (v.Value == null)
                                ErrLogger.LogMessage($"Field '{v.Key}' is null for Label '{resobj.TemplateName}'.");
                            dtStr = v.Value ?? "";
                            if (dtStr.IsDatetime())
                                dtStr = Convert.ToDateTime(dtStr).DateTimeFormating();
                            content = TemplateBinding.ReplaceByPatterns(content, v.Key, dtStr, Vars.CLibrary, "labelqueue");
                        }
                    }
                    else
                    {
                        if (item.Value == null)
                            ErrLogger.LogMessage($"Field '{item.Key}' is null for Label '{resobj.TemplateName}'.");
                        dtStr = (item.Value ?? "").ToString();
                        if (dtStr.IsDatetime())
                            dtStr = Convert.ToDateTime(dtStr).DateTimeFormating();
                        content = TemplateBinding.ReplaceByPatterns(content, item.Key, dtStr, Vars.CLibrary, "labelqueue");
                    }
                }
            }

            return content;
        }

        /// <summary>
        /// Reuses GetTemplate(string), which needs "content" to build the Template it reads
        /// ConfigID from. The assignment to SelectedFields is not undone, so it stays in effect for
        /// later calls on this instance. Returns 0 when the name is not found.
        /// </summary>
        public async Task<int> TemplateNameToID(string name)  //Templates configID
        {
            // Light-weight function - No need to generate all fields. Only need Name and ID
            var tpId = 0;
            this.SelectedFields = new string[] { "configID", "content", "reference" };
            var rslt = await GetTemplate(name);
            if (rslt != null)
            {
                tpId = rslt.ConfigID;
            }
            return tpId;
        }

        /// <summary>
        /// Reads the "labelqueue" rows of the xref table, selecting only "description", and
        /// flattens every value of every row into one list, with null values becoming "". Returns
        /// null, not an empty list, when there are no rows.
        /// </summary>
        public async Task<List<string>> GetQueueNames()
        {
            IAPIProc<FieldEntity> api = new APIProcCALRALIA<FieldEntity>();

            _serviceDS = new ServiceDS
            {
                AuthCode = Vars.gApiConfig.AuthCode,
                Uri = CommonFuncs.ConstructUri(Vars.gApiConfig.APIBaseUri, "xref", "many"),
                HttpVerb = "GET",
                KVP = new Dictionary<string, string> { { "category", "labelqueue" }, { "select", "description" } },
            };

            var jsonStr = await api.GetRequestJson(_serviceDS);
            var pagedResults = JsonConvert.DeserializeObject<IEnumerable<Dictionary<string, object>>>(jsonStr);
            if (pagedResults == null || pagedResults.ToList().Count == 0)
                return null;

            List<string> rsltList = new List<string>();
            foreach (var result in pagedResults.ToList())
            {
                foreach (var itm in result)
                {
                    rsltList.Add((itm.Value ?? "").ToString());
                }
            }
            return rsltList;
        }
        /// <summary>
        /// Acts as create-or-update: when a record with reference Vars.CPrinterConfigRef already
        /// exists, the call is handed to UpdatePrinterConfig. Otherwise the whole list is
        /// serialized as the content of one new config record posted to the create route.
        /// </summary>
        public async Task<bool> CreatePrinterConfig(List<LQPrinterBase> printerConfigs)
        {
            var printerConfigID = await ReferenceToID(Vars.CPrinterConfigRef);
            if (printerConfigID != 0)
                return await UpdatePrinterConfig(printerConfigs);

            //Create New Config
            IAPIProc<CalraliaConfig> proc = new APIProcCALRALIA<CalraliaConfig>();

            _serviceDS = new ServiceDS
            {
                AuthCode = Vars.gApiConfig.AuthCode,
                Uri = CommonFuncs.ConstructUri(Vars.gApiConfig.APIBaseUri, Vars.gApiConfig.APITemplateUpdateRoute.Replace("update", "create", StringComparison.OrdinalIgnoreCase)),
                HttpVerb = "POST",
                Content_Type = "application/x-www-form-urlencoded",
            };

            var content = JsonConvert.SerializeObject(printerConfigs);
            var config2Write = new CalraliaConfig
            {
                reference = Vars.CPrinterConfigRef,
                content = content,
                type = "json",
            };
            _serviceDS.KVP = new Dictionary<string, string>
            {
                { "record", JsonConvert.SerializeObject(config2Write) }
            };

            var response = await proc.SendRequest(_serviceDS);
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(response.Content.ReadAsStringAsync().Result);
            }

            return true;
        }
        /// <summary>
        /// Looks the ID up again by reference, so a call coming through CreatePrinterConfig makes
        /// two lookups. If no record exists, the record is sent with configID 0. The whole list
        /// replaces the stored content, and a non-success status throws with the response body.
        /// </summary>
        public async Task<bool> UpdatePrinterConfig(List<LQPrinterBase> printerConfig)
        {
            IAPIProc<CalraliaConfig> proc = new APIProcCALRALIA<CalraliaConfig>();
            var tempConfigId = await ReferenceToID(Vars.CPrinterConfigRef);

            _serviceDS = new ServiceDS
            {
                AuthCode = Vars.gApiConfig.AuthCode,
                Uri = CommonFuncs.ConstructUri(Vars.gApiConfig.APIBaseUri, Vars.gApiConfig.APITemplateUpdateRoute),
                HttpVerb = "POST",
                Content_Type = "application/x-www-form-urlencoded",
            };

            var content = JsonConvert.SerializeObject(printerConfig);
            var config2Write = new CalraliaConfig
            {
                configID = tempConfigId,
                reference = Vars.CPrinterConfigRef,
                content = content,
                type = "json",
            };
            _serviceDS.KVP = new Dictionary<string, string>
            {
                { "record", JsonConvert.SerializeObject(config2Write) }
            };

            var response = await proc.SendRequest(_serviceDS);
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(response.Content.ReadAsStringAsync().Result);
            }

            return true;
        }

        /// <summary>
        /// Resolves a config reference to its configID by a filtered query, then an exact reference
        /// match over the results. It replaces SelectedFields with configID and reference, which
        /// persists, so a following GetTemplates call on the same instance selects only those two
        /// fields.
        /// </summary>
        public async Task<int> ReferenceToID(string reference)  //Config configID
        {
            // Light-weight function - No need to generate all fields. Only need reference and ID
            IAPIProc<CalraliaConfig> api = new APIProcCALRALIA<CalraliaConfig>();
            var cfgId = 0;

            _serviceDS = new ServiceDS
            {
                AuthCode = Vars.gApiConfig.AuthCode,
                Uri = CommonFuncs.ConstructUri(Vars.gApiConfig.APIBaseUri, Vars.gApiConfig.APITemplateRoute),
                HttpVerb = "GET",
                Content_Type = "application/x-www-form-urlencoded",
                KVP = new Dictionary<string, string> { { "reference", reference } },
            };
            this.SelectedFields = new string[] { "configID", "reference" };
            // Construct Field List
            if (SelectedFields != null)
                _serviceDS.KVP.Add("select", GenSelectedFields(SelectedFields));

            var pagedResults = await api.GetRequest(_serviceDS);
            if (pagedResults.ToList().Count != 0)
            {
                var result = pagedResults.ToList().Find(s => s.reference == reference);    // 'reference' in SQL database is the unique field.
                // No exact match leaves result null, giving 0 just as an empty result does.
                cfgId = result?.configID ?? 0;
            }
            return cfgId;
        }
        /// <summary>
        /// Resolves the name to an ID, then posts {"configID":id} to the template route with "many"
        /// replaced by "delete". An unknown name resolves to 0 and is still posted. Any exception
        /// is logged and reported as false.
        /// </summary>
        public async Task<bool> DeleteTemplate(string templateName)
        {
            try
            {
                var configId = await TemplateNameToID(templateName);
                // Here does not matter which entity to use to do automap to FieldEntity
                IAPIProc<FieldEntity> apiProc = new APIProcCALRALIA<FieldEntity>();

                _serviceDS = new ServiceDS
                {
                    AuthCode = Vars.gApiConfig.AuthCode,
                    Uri = CommonFuncs.ConstructUri(Vars.gApiConfig.APIBaseUri, Vars.gApiConfig.APITemplateRoute.Replace("many", "delete")),
                    HttpVerb = "POST",
                    Content_Type = "application/x-www-form-urlencoded",
                    KVP = new Dictionary<string, string>
                    {
                        { "record", "{\"configID\":" + configId + "}" }
                    }
                };
                var response = await apiProc.SendRequest(_serviceDS);
                return response.IsSuccessStatusCode;
            }
            catch (Exception ex)
            {
                ErrLogger.LogMessage(ex);
                return false;
            }
        }

        public async Task<LQPrinterBase> GetPrinterConfig(string queueName)
        {
            // Loads the full printer list and returns the first entry whose LabelQueue equals
            // queueName exactly, with case counted; null when there is no list or no match.
            var rslt = await GetPrinterConfigAll();
            if (rslt != null && rslt.Any())
                return rslt.ToList().Find(l => l.LabelQueue == queueName);
            return null;
        }

        public async Task<IEnumerable<LQPrinterBase>> GetPrinterConfigAll()
        {
            // Makes two requests: this one resolves the printer-config record's ID by reference,
            // and the next fetches only that record's content. A missing record gives 0, which is
            // still sent as the configID filter.
            var tempConfigId = await ReferenceToID(Vars.CPrinterConfigRef);

            IAPIProc<CalraliaConfig> api = new APIProcCALRALIA<CalraliaConfig>();
            _serviceDS = new ServiceDS
            {
                AuthCode = Vars.gApiConfig.AuthCode,
                Uri = CommonFuncs.ConstructUri(Vars.gApiConfig.APIBaseUri, Vars.gApiConfig.APITemplateRoute),
                HttpVerb = "GET",
                Content_Type = "application/x-www-form-urlencoded",
                KVP = new Dictionary<string, string>
                {
                    {"configID", tempConfigId.ToString()},
                    {"select","content" },
                }
            };

            var response = await api.GetRequest(_serviceDS);
            if (response == null || !response.Any())
                return null;

            // Only the first returned record is read; its content holds the JSON array written by
            // CreatePrinterConfig or UpdatePrinterConfig.
            return JsonConvert.DeserializeObject<IEnumerable<LQPrinterBase>>(response.FirstOrDefault().content);
        }
    }
}
