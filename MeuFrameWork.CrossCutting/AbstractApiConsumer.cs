/*
 * Base class for clients of a JSON web API whose responses share one envelope: a status code, a
 * message code, a message and a payload of type TRetorno. The constructor builds a single
 * HttpClient from the base site and an optional token. GetAsync and PostAsync reuse that client,
 * address the node path plus the Id of their argument, and block until the result arrives.
 * Subclasses can replace any step, such as the headers, the URI, the body or the handling of
 * status codes.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Linq;
using System.Reflection;
using System.Net;

namespace MeuFrameWork.CrossCutting
{
    public class AbstractApiConsumer<TRetorno> where TRetorno : class
    {

        /// <summary>
        /// Every response is parsed into this envelope; PostAsync sets StatusCode from the HTTP
        /// response, not from the body.
        /// </summary>
        public class ApiRetorno
        {
            public HttpStatusCode StatusCode { get; set; }
            public String CodigoMensagem { get; set; }
            public String Mensagem { get; set; }
            public TRetorno Conteudo { get; set; }
        }

        protected readonly string _baseSite;
        protected readonly string _baseNode;
        protected readonly string _baseAuth;
        protected HttpClient _client;

        public AbstractApiConsumer(string baseSite = null, string baseNode = null, string baseAuth = null)
        {
            _baseSite = baseSite ?? _baseSite;
            _baseNode = baseNode ?? _baseNode;
            _baseAuth = baseAuth ?? _baseAuth;
            // GetClient runs after the fields are set because it reads _baseSite and _baseAuth.
            _client = GetClient();
        }

        public virtual ApiRetorno GetAsync(object entrada, string url = null)
        {
            SetProtocolo();
            // Blocks on the task; GetStringAsync fails on a non-success status, so only a
            // successful body reaches the envelope parser.
            var json = _client.GetStringAsync(GetUri(GetValueId(entrada))).Result;
            return JsonExtensions.GetObjectFromJson<ApiRetorno>(json);
        }

        public virtual ApiRetorno PostAsync(object entrada, string url = null)
        {
            SetProtocolo();
            // The same object supplies the Id for the URI and is sent as the JSON body.
            var response = _client.PostAsync(GetUri(GetValueId(entrada)), GetContent(entrada)).Result;
            CheckUtil.That(!response.IsSuccessStatusCode, "response", "Erro na requisicao / StatusCode: " + response.StatusCode);
            return HandleHttpStatusCode(response);
        }

        protected virtual HttpClient GetClient()
        {
            // BaseAddress makes the relative paths from GetUri resolve against the base site.
            var client = new HttpClient
            {
                BaseAddress = _baseSite != null ? new Uri(_baseSite) : null
            };
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.UserAgent.Add(new ProductInfoHeaderValue("Mozilla", "5.0"));
            SetHeader(client);
            return client;
        }
        protected virtual void SetHeader(HttpClient client)
        {
            // The token is sent in a header named token, and only when _baseAuth is non-empty.
            if (_baseAuth.NotEmpty()) client.DefaultRequestHeaders.Add("token", _baseAuth);
        }
        /// <summary>
        /// Joins node and id with a slash and skips blank parts; for example, node "clientes" and
        /// id "7" give "clientes/7", an id alone gives "/7", and neither gives an empty string.
        /// </summary>
        protected virtual String GetUri(String id = null)
        {
            var uri = String.Empty;

            if (!String.IsNullOrWhiteSpace(_baseNode))
                uri += _baseNode;

            if (!String.IsNullOrWhiteSpace(id))
                uri = uri + "/" + id;
            
            return uri;
        }
        protected virtual string GetValueId(object obj)
        {
            // A list has no single Id, so the request goes to the node alone.
            if (obj is System.Collections.IList) return null;
            PropertyInfo propInfo = obj.GetType().GetProperty("Id");
            // An object without an Id property, or with a null Id, also yields null.
            return propInfo?.GetValue(obj, null)?.ToString();
        }
        protected virtual void SetProtocolo()
        {
            // Switches the process-wide ServicePointManager setting to TLS 1.2 when the base is
            // HTTPS or port 443; this affects every connection made afterwards in the process.
            if (_baseSite.StartsWith("https://") || _baseSite.Contains(":443"))
            {
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            }
        }
        protected virtual StringContent GetContent(object entrada)
        {
            string json = JsonExtensions.GetJsonFromObject<object>(entrada, false);
            return new StringContent(json, Encoding.UTF8, "application/json");
        }
        protected virtual ApiRetorno GetApiRetorno(String retorno)
        {
            return JsonExtensions.GetObjectFromJson<ApiRetorno>(retorno);
        }
        protected virtual ApiRetorno HandleHttpStatusCode(HttpResponseMessage response)
        {
            ApiRetorno retorno = null;
            // The body is read and logged at Debug level before the status is checked.
            var responseContent = response.Content.ReadAsStringAsync().Result;
            Logger.Debug(responseContent);
            try
            {
                switch (response.StatusCode)
                {
                    // Only these status codes get the body parsed into the envelope, with the HTTP
                    // status copied onto it; any other status returns null.
                    case HttpStatusCode.OK:
                    case HttpStatusCode.Accepted:
                    case HttpStatusCode.BadRequest:
                    case HttpStatusCode.Forbidden:
                    case HttpStatusCode.NotFound:
                        retorno = GetApiRetorno(responseContent);
                        retorno.StatusCode = response.StatusCode;
                        break;
                }
            }
            catch (Exception e)
            {
                // If parsing or filling the envelope throws, the error is logged and null is
                // returned.
                Logger.Erro("Erro na requisicao", ex:e);
            }
            return retorno;
        }
    }
}
