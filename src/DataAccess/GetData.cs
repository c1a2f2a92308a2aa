/*
 * Gives filtered and paged reads, inserts and deletes over the data store through one shared
 * instance. Every store access locks DataStore.SyncRoot. Filters are strings of comma-separated
 * Key[=]Value conditions that must all match exactly. The auth variant appends a Token condition,
 * and the other helpers build their own filters and call GetStorePaging.
 */
using SoldevexConnection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVex.Mobile.DataAccess
{
    public class GetData
    {
        public static readonly GetData Instance = new GetData();

        private GetData()
        {
        }

        public List<Dictionary<string, string>> GetStorePaging(string tableName, string param, string sort, int page, int start, int limit, ref int totalRows)
        {
            lock (DataStore.SyncRoot)
            {
                // sort and page are not used; only start and limit slice the list. totalRows
                // counts all matches before slicing, e.g. 15 matches with start 10 and limit 10
                // give totalRows 15 and 5 rows.
                var list = DataStore.Table(tableName).Where(Matches(param)).ToList();
                totalRows = list.Count;
                return list.Skip(start).Take(limit).ToList();
            }
        }

        public List<Dictionary<string, string>> GetStorePagingAuth(string tableName, string param, string sort, string token, int page, int start, int limit, ref int totalRows)
        {
            var tokenParam = "Token[=]" + token;
            // An empty param becomes just Token[=]token; otherwise the token condition is appended
            // after a comma.
            return GetStorePaging(tableName, String.IsNullOrEmpty(param) ? tokenParam : param + "," + tokenParam, sort, page, start, limit, ref totalRows);
        }

        public List<Dictionary<string, object>> GetDefBizDataByTaskId(string bizProcId, string taskId, string tableRef, string lang)
        {
            int totalRows = 0;
            var param = "BizProcID[=]" + bizProcId + ",TaskID[=]" + taskId + ",TableRef[=]" + tableRef + ",Lang[=]" + lang;
            // Values are boxed as object only to fit the return type; the strings themselves are
            // unchanged.
            return GetStorePaging("PDSBIZFIELDDEF", param, "", 1, 0, int.MaxValue, ref totalRows)
                .Select(r => r.ToDictionary(f => f.Key, f => (object)f.Value)).ToList();
        }

        public byte[] GetImageArray(string id)
        {
            int totalRows = 0;
            // Takes at most one row, so a missing ID gives null instead of throwing. Content must
            // be valid base64 or FromBase64String throws.
            var image = GetStorePaging("PDSATTACHMENT", "ID[=]" + id, "", 1, 0, 1, ref totalRows).FirstOrDefault();
            return image == null ? null : Convert.FromBase64String(image["Content"]);
        }

        public void Insert(string tableName, Dictionary<string, string> row)
        {
            lock (DataStore.SyncRoot)
            {
                DataStore.Table(tableName).Add(row);
            }
        }

        public void Delete(string tableName, string param)
        {
            lock (DataStore.SyncRoot)
            {
                // Removes every row that matches all conditions; an empty param therefore clears
                // the whole store.
                DataStore.Table(tableName).RemoveAll(new Predicate<Dictionary<string, string>>(Matches(param)));
            }
        }

        private static Func<Dictionary<string, string>, bool> Matches(string param)
        {
            // A null or empty param yields no conditions, so every row matches. A condition
            // without [=] compares against an empty string. The split limit of 2 keeps any later
            // [=] inside the value. Values cannot contain commas, since commas separate
            // conditions. A row that lacks the key never matches.
            var conditions = (param ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(c => c.Split(new[] { "[=]" }, 2, StringSplitOptions.None)).ToList();
            return row => conditions.All(c =>
            {
                string value;
                return row.TryGetValue(c[0], out value) && value == (c.Length > 1 ? c[1] : "");
            });
        }
    }
}
