// Stand-in for the ERP framework's data connection, which can't be had here:
// its stores are held in memory, loaded once from the embedded Data.json.
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;

namespace SoldevexConnection
{
    public static class DataStore
    {
        public static readonly object SyncRoot = new object();

        private static readonly Dictionary<string, List<Dictionary<string, string>>> tables = Load();

        public static List<Dictionary<string, string>> Table(string name)
        {
            List<Dictionary<string, string>> rows;
            if (!tables.TryGetValue(name, out rows))
            {
                throw new KeyNotFoundException("Store " + name + " does not exist");
            }
            return rows;
        }

        private static Dictionary<string, List<Dictionary<string, string>>> Load()
        {
            using (var reader = new StreamReader(typeof(DataStore).Assembly.GetManifestResourceStream("SoldevexConnection.Data.json")))
            {
                return new JavaScriptSerializer().Deserialize<Dictionary<string, List<Dictionary<string, string>>>>(reader.ReadToEnd());
            }
        }
    }
}
