// Stand-in for the ERP framework's message, result and user types, which can't be had here.
using SoldevexConnection;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVex.SolreraES.Core.Application.Message
{
    public enum MessageType
    {
        Info,
        Warning,
        Error
    }

    public class SolreraMessage
    {
        public MessageType type { get; set; }
        public string text { get; set; }
    }
}

namespace SoldeVex.SolreraES.Data.Element
{
    using SoldeVex.SolreraES.Core.Application.Message;

    public class SolreraResult
    {
        public bool success { get; set; }
        public SolreraMessage message { get; set; }
        public object data { get; set; }
    }
}

namespace SoldeVex.SolreraES.Data.Core
{
    public static class UserData
    {
        public static Dictionary<string, string> GetByToken(string token)
        {
            lock (DataStore.SyncRoot)
            {
                return DataStore.Table("PSYSUSER").FirstOrDefault(u => u["Token"] == token);
            }
        }
    }
}
