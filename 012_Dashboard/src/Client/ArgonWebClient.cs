using System.Collections.Generic;
using System.Configuration;
using System.Net;

using Newtonsoft.Json;
using RestSharp;

namespace ZalviRa.Dashboard.Client.Crawler
{
    /// <summary>
    /// Client of the content server at the address of the setting URL_Argon. Bodies and replies
    /// are JSON (Json.NET, object references kept so the domain's back-references survive); files
    /// go up as a multipart form. A request that reaches no server throws; any reply sets
    /// statusCode and is read as T.
    /// </summary>
    public class ArgonWebClient
    {
        private static readonly JsonSerializerSettings m_jsonSettings = new JsonSerializerSettings { PreserveReferencesHandling = PreserveReferencesHandling.Objects };

        /// <summary>
        /// Status code of the last reply.
        /// </summary>
        public HttpStatusCode statusCode { get; private set; }

        /// <summary>
        /// Sends body as JSON to path, on behalf of the user with that server id.
        /// </summary>
        public T Request<T>(string path, Method method, object body, int userId)
        {
            var request = new RestRequest(path, method);
            request.AddQueryParameter("user_id", userId.ToString());
            request.AddParameter("application/json", JsonConvert.SerializeObject(body, m_jsonSettings), ParameterType.RequestBody);
            return Execute<T>(request);
        }

        /// <summary>
        /// Posts the file as the form field "file", with the parameters as fields beside it (text
        /// as it is, anything else as JSON).
        /// </summary>
        public T FileUploadRequest<T>(string path, string filePath, Dictionary<string, object> parameters)
        {
            var request = new RestRequest(path, Method.POST);
            request.AddFile("file", filePath);
            foreach (var parameter in parameters)
                request.AddParameter(parameter.Key, parameter.Value as string ?? JsonConvert.SerializeObject(parameter.Value, m_jsonSettings));
            return Execute<T>(request);
        }

        private T Execute<T>(IRestRequest request)
        {
            IRestResponse response = new RestClient(ConfigurationManager.AppSettings.Get("URL_Argon")).Execute(request);
            if (response.ErrorException != null)
                throw response.ErrorException;
            statusCode = response.StatusCode;
            return JsonConvert.DeserializeObject<T>(response.Content, m_jsonSettings);
        }
    }
}
