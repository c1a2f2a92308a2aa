/*
 * Loads whole lookup tables through one shared base class. Each concrete manager only names its
 * store. GetAll fetches every row of that store into Domains and returns a success result whose
 * message carries the row count. Domains is null until GetAll runs, and each call replaces it. The
 * transport managers sit in the nested Business.Business namespace, so callers need that namespace
 * to reach them.
 */
using SoldeVex.Mobile.DataAccess;
using System.Collections.Generic;

namespace SoldeVex.Mobile.Business
{
    public interface IMasterManager
    {
        List<Dictionary<string, string>> Domains { get; }
        IResult GetAll();
    }

    public interface ITravelStatusManager : IMasterManager
    {
    }

    public interface ITravelTypeManager : IMasterManager
    {
    }

    public interface ITransportClassManager : IMasterManager
    {
    }

    public interface ITransportTypeManager : IMasterManager
    {
    }

    public abstract class MasterManager : IMasterManager
    {
        private readonly string tableName;

        protected MasterManager(string tableName)
        {
            this.tableName = tableName;
        }

        public List<Dictionary<string, string>> Domains { get; private set; }

        public IResult GetAll()
        {
            int totalRows = 0;
            // Start 0 and limit int.MaxValue take every row, and the empty filter matches all of
            // them; GetStorePaging ignores sort and page. totalRows comes back by ref as the full
            // match count, e.g. "5 rows".
            Domains = GetData.Instance.GetStorePaging(tableName, "", "", 1, 0, int.MaxValue, ref totalRows);
            return new BusinessResult(true, totalRows + " rows");
        }
    }

    public class TravelStatusManager : MasterManager, ITravelStatusManager
    {
        public TravelStatusManager() : base("PTRVSTATUS")
        {
        }
    }

    public class TravelTypeManager : MasterManager, ITravelTypeManager
    {
        public TravelTypeManager() : base("PTRVTYPE")
        {
        }
    }
}

namespace SoldeVex.Mobile.Business.Business
{
    public class TransportClassManager : MasterManager, ITransportClassManager
    {
        public TransportClassManager() : base("PTRSCLASS")
        {
        }
    }

    public class TransportTypeManager : MasterManager, ITransportTypeManager
    {
        public TransportTypeManager() : base("PTRSTYPE")
        {
        }
    }
}
