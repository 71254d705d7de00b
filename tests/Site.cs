using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Script.Serialization;
using Xunit;

// The tests share one site and database, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The started site (bash web/site.sh test, address in SITE) seen by one browser: requests share cookies
    /// and are not redirected. Db reads the site's database directly.
    /// </summary>
    public class Site
    {
        public static readonly string Url = Environment.GetEnvironmentVariable("SITE") ?? "http://127.0.0.1:8080";
        private static readonly string database = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "web", "App_Data", "backend.db");
        private readonly HttpClient client;

        public Site()
        {
            HttpClientHandler handler = new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false };
            client = new HttpClient(handler) { BaseAddress = new Uri(Url) };
        }

        /// <summary>
        /// A browser signed in as the seeded administrator.
        /// </summary>
        public static Site Admin()
        {
            return SignIn("admin", "admin123");
        }

        /// <summary>
        /// A browser signed in with a user name and password.
        /// </summary>
        public static Site SignIn(string name, string password)
        {
            Site site = new Site();
            site.Post("/integration/user/LoginAction.aspx", "userName", name, "pwd", password);
            return site;
        }

        /// <summary>
        /// A user the administrator creates (password "secret", plus the given form values) and a browser signed in as it.
        /// </summary>
        public static Site Member(string name, out string id, params string[] values)
        {
            id = Admin().PostText("/integration/user/NewAction.aspx", new[] { "UserName", name, "Pwd", "secret" }.Concat(values).ToArray());
            return SignIn(name, "secret");
        }

        /// <summary>
        /// A value no other test uses: the prefix and eight hex digits.
        /// </summary>
        public static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        public HttpResponseMessage Get(string path)
        {
            return client.GetAsync(path).Result;
        }

        public HttpResponseMessage Post(string path, params string[] pairs)
        {
            List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < pairs.Length; i += 2)
                form.Add(new KeyValuePair<string, string>(pairs[i], pairs[i + 1]));
            return client.PostAsync(path, new FormUrlEncodedContent(form)).Result;
        }

        /// <summary>
        /// A multipart form post with one file (field name, file name, content) and the given name/value pairs.
        /// </summary>
        public HttpResponseMessage PostFile(string path, string fieldName, string fileName, byte[] bytes, params string[] pairs)
        {
            MultipartFormDataContent form = new MultipartFormDataContent();
            for (int i = 0; i < pairs.Length; i += 2)
                form.Add(new StringContent(pairs[i + 1]), pairs[i]);
            form.Add(new ByteArrayContent(bytes), fieldName, fileName);
            return client.PostAsync(path, form).Result;
        }

        public string Text(string path)
        {
            return Get(path).Content.ReadAsStringAsync().Result;
        }

        public byte[] Bytes(string path)
        {
            return Get(path).Content.ReadAsByteArrayAsync().Result;
        }

        public string PostText(string path, params string[] pairs)
        {
            return Post(path, pairs).Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// The JSON a page answers with.
        /// </summary>
        public IDictionary Json(string path)
        {
            return (IDictionary)new JavaScriptSerializer().DeserializeObject(Text(path));
        }

        /// <summary>
        /// The row a page answers under key.
        /// </summary>
        public IDictionary Row(string path, string key)
        {
            return Row(Json(path), key);
        }

        /// <summary>
        /// The rows a page answers under key.
        /// </summary>
        public IDictionary[] Rows(string path, string key)
        {
            return Rows(Json(path)[key]);
        }

        public static IDictionary Row(IDictionary json, string key)
        {
            return (IDictionary)json[key];
        }

        public static IDictionary[] Rows(IDictionary json, string key)
        {
            return Rows(json[key]);
        }

        public static IDictionary[] Rows(object list)
        {
            return ((IEnumerable)list).Cast<IDictionary>().ToArray();
        }

        public static void AssertRedirect(HttpResponseMessage response, string location)
        {
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.StartsWith(location, response.Headers.Location.OriginalString);
        }

        /// <summary>
        /// First column of the first row of a query on the site's database.
        /// </summary>
        public static object Db(string sql)
        {
            DbProviderFactory factory = DbProviderFactories.GetFactory("Mono.Data.Sqlite");
            using (DbConnection connection = factory.CreateConnection())
            {
                connection.ConnectionString = "Data Source=" + database;
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = sql;
                return command.ExecuteScalar();
            }
        }
    }
}
