/*
 * Static helpers shared by the UI and the version checks: a SQL command runner wrapped in a
 * transaction, a query reader that returns a DataTable, the panel size for the collapsed or
 * expanded state, and a GET fetcher with a 20-second in-memory cache keyed by the exact URL
 * string. The cache list and the flags are static, so every caller in the process shares them.
 */
using RocketHelp.Properties;
using RocketHelp.Shared;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace RocketHelp.Controllers
{
    class Controller
    {
        #region Variaveis
        public static Button btnSelected = new Button();
        /// <summary>
        /// Each entry holds the URL, the response text and the time it was stored; AddCacheURL
        /// keeps at most one entry per URL.
        /// </summary>
        static List<Tuple<string, string, DateTime>> ListCacheURL = new List<Tuple<string, string, DateTime>>();
        public static bool Expand = false;
        public static DateTime dtLastSearch = DateTime.MinValue;
        public static string versions;
        public static Shared.Notify Notificacao = new Shared.Notify("RocketHelp", Resources.spring_swing_rocket__1_1);
        #endregion

        #region Functions

        public static FrmVersions GetFrmVersions(Point location)
        {
            return new FrmVersions(location);
        }

        /// <summary>
        /// Expects con to be open already. The statement runs in its own ReadCommitted transaction,
        /// which is committed on success.
        /// </summary>
        public static void ExecuteSql(SqlConnection con, string query)
        {
            SqlTransaction transaction = con.BeginTransaction(IsolationLevel.ReadCommitted);
            try
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = con;
                    cmd.Transaction = transaction;
                    cmd.CommandText = query;
                    // The timeout is in seconds, so a long statement can run for nearly three
                    // hours before it fails.
                    cmd.CommandTimeout = 10000;
                    cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                    transaction.Commit();
                    transaction.Dispose();
                }
            }
            catch (SqlException ex)
            {
                // Only a SqlException rolls back; the driver's text is rewrapped into a new
                // Exception.
                transaction.Rollback();
                transaction.Dispose();
                throw new Exception("Erro ao tentar gravar vinculo\n\rMessagem: " + ex.Message);
            }
        }
        public static DataTable GetConsulta(String consult, SqlConnection conn)
        {
            DataTable dt = new DataTable();
            using (SqlCommand sqlCmd = new SqlCommand(consult, conn))
            {
                using (dt = new DataTable())
                {
                    dt.Load(sqlCmd.ExecuteReader());
                }
            }
            return dt;
        }

        public static Size GetSize()
        {
            List<Size> sizes = new List<Size>();
            sizes.Add(new Size(200, 34));
            sizes.Add(new Size(200, 180));

            // Expand false gives 200x34 and true gives 200x180.
            if (!Expand)
                return sizes[0];
            else
                return sizes[1];
        }
        public static Tuple<string, string, DateTime> GetDataURLCache(string url)
        {
            return ListCacheURL.Find(t => t.Item1 == url);
        }
        private static void AddCacheURL(string url, string response)
        {
            int index = ListCacheURL.FindIndex(t => t.Item1 == url);
            if (index >= 0)
            {
                ListCacheURL[index] = new Tuple<string, string, DateTime>(url, response, DateTime.Now);
            }
            else
                ListCacheURL.Add(new Tuple<string, string, DateTime>(url, response, DateTime.Now));
        }

        public static string GetDataURL(string url)
        {
            Tuple<string, string, DateTime> cache = GetDataURLCache(url);
            if (cache != null)
            {
                // An entry stored 15 seconds ago is served from memory; one stored 25 seconds ago
                // falls through to a fresh request.
                if ((DateTime.Now - cache.Item3).TotalSeconds < 20)
                {
                    Console.WriteLine("GetDataURLCache: " + url + " cache: " + cache.Item2.Substring(0, Math.Min(30, cache.Item2.Length)));
                    return cache.Item2;
                }
            }
            string text;
            try
            {
                WebRequest req = WebRequest.Create(url);
                req.Credentials = CredentialCache.DefaultCredentials;
                // The timeout is in milliseconds, so an unresponsive host fails after two seconds.
                req.Timeout = 2000;

                using (Stream stream = req.GetResponse().GetResponseStream())
                {
                    text = new StreamReader(stream).ReadToEnd();
                }
                // Only successful responses are cached, so a failed URL is requested again on the
                // next call.
                AddCacheURL(url, text);
                System.Console.WriteLine("GetDataUrl : " + url);
                return text;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("GetDataUrl : " + ex.Message);
                // A failure returns an empty string, which VersionRocket.FormatResponse turns into
                // the unavailable marker.
                return "";
            }
        }
        #endregion
    }
}
