/*
 * Saves a workflow request as one registration row plus one data row per part, all under a shared
 * request number. A subclass passes its header through the base constructor and adds its other row
 * lists with AddParts. Request then validates the input and picks or reuses the number. It writes
 * the registration to the draft or outbox store and the parts to the request data store, then
 * exposes the number in Result. All store work runs under one static lock, so concurrent Request
 * calls in this process do not compute the same new number.
 */
using SoldeVex.Mobile.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVex.Mobile.Business
{
    public interface IRequestManager
    {
        int Result { get; }
        IResult Request();
    }

    public interface ITravelReqManager : IRequestManager
    {
    }

    public interface IGoodsServiceReqManager : IRequestManager
    {
    }

    public abstract class RequestManager : IRequestManager
    {
        private const string RequestDataStore = "PDSWFREQDATA";
        private const string DraftStore = "PDSWFDRAFT0002M";
        private const string OutboxStore = "PDSWFOUTBOX0002M";
        /// <summary>
        /// These are the four stores scanned for the highest RegID in use when a new number is
        /// needed.
        /// </summary>
        private static readonly string[] WorkflowStores = { "PDSWFINBOX0002M", OutboxStore, "PDSWFARCHIVE0002M", DraftStore };
        private static readonly object sync = new object();

        private readonly string workflowName;
        private readonly int requestNo;
        private readonly string action;
        private readonly Dictionary<string, string> user;
        private readonly Dictionary<string, string> header;
        /// <summary>
        /// Rows to write, in order, each paired with the label stored in its Part column. The
        /// header comes first because the base constructor adds it before subclass constructors
        /// run.
        /// </summary>
        private readonly List<KeyValuePair<string, Dictionary<string, string>>> parts = new List<KeyValuePair<string, Dictionary<string, string>>>();

        protected RequestManager(string workflowName, int requestNo, string action, Dictionary<string, string> user, string headerPart, Dictionary<string, string> header)
        {
            this.workflowName = workflowName;
            this.requestNo = requestNo;
            this.action = action;
            this.user = user;
            this.header = header;
            // A null header still enters the list as one null row, but Request rejects that case
            // before it reads the parts.
            AddParts(headerPart, new[] { header });
        }

        public int Result { get; private set; }

        protected void AddParts(string part, IEnumerable<Dictionary<string, string>> rows)
        {
            // A null row list adds nothing, so omitted sections are allowed. Rows are held by
            // reference, and Request copies each one before adding RegID and Part.
            parts.AddRange((rows ?? Enumerable.Empty<Dictionary<string, string>>()).Select(r => new KeyValuePair<string, Dictionary<string, string>>(part, r)));
        }

        public IResult Request()
        {
            // These checks run before any store is touched, so a rejected request writes nothing
            // and leaves Result at 0.
            if (header == null)
            {
                return new BusinessResult(false, "The request has no header");
            }
            if (String.IsNullOrWhiteSpace(workflowName))
            {
                return new BusinessResult(false, "The workflow name is empty");
            }
            if (action != "Draft" && action != "Submit")
            {
                return new BusinessResult(false, "The action must be Draft or Submit");
            }

            var data = GetData.Instance;
            lock (sync)
            {
                int regId = requestNo;
                // A positive number is reused. Its draft, outbox and part rows are deleted first
                // so the rewrite does not duplicate them. Inbox and archive rows with that number
                // are kept.
                if (regId > 0)
                {
                    foreach (var store in new[] { DraftStore, OutboxStore, RequestDataStore })
                    {
                        data.Delete(store, "RegID[=]" + regId);
                    }
                }
                else
                {
                    int totalRows = 0;
                    // The new number is the largest RegID across the four stores plus one, e.g. a
                    // highest RegID of 41 gives 42. With no rows at all, DefaultIfEmpty gives 0,
                    // so the first number is 1. A RegID that is not an integer makes int.Parse
                    // throw.
                    regId = WorkflowStores.SelectMany(s => data.GetStorePaging(s, "", "", 1, 0, int.MaxValue, ref totalRows))
                        .Select(r => int.Parse(r["RegID"])).DefaultIfEmpty().Max() + 1;
                }

                // user must hold UserName and Token or the indexer throws. Subject and Description
                // become empty strings when the header lacks them. CreateDate is local time in
                // yyyyMMddHHmmss form, e.g. 20260315093000.
                var registration = new Dictionary<string, string>
                {
                    { "RegID", regId.ToString() },
                    { "BizProcID", workflowName },
                    { "BizFlowName", workflowName },
                    { "BizProcessName", workflowName },
                    { "RequesterIDName", user["UserName"] },
                    { "Subject", Field(header, "Subject") },
                    { "Description", Field(header, "Description") },
                    { "CreateDate", DateTime.Now.ToString("yyyyMMddHHmmss") },
                    { "Token", user["Token"] }
                };
                // Only submitted requests get ResultType 1; drafts carry no ResultType key at all.
                if (action == "Submit")
                {
                    registration["ResultType"] = "1";
                }
                data.Insert(action == "Draft" ? DraftStore : OutboxStore, registration);

                foreach (var part in parts)
                {
                    // The row is copied so the caller's dictionary is left unchanged. RegID and
                    // Part overwrite any keys of the same name the client sent.
                    var row = new Dictionary<string, string>(part.Value);
                    row["RegID"] = regId.ToString();
                    row["Part"] = part.Key;
                    data.Insert(RequestDataStore, row);
                }
                // Result is set only here, after every write has succeeded.
                Result = regId;
            }
            return new BusinessResult(true, action == "Draft" ? "Request saved as draft" : "Request submitted");
        }

        /// <summary>
        /// Returns the named value, or an empty string when the key is absent.
        /// </summary>
        private static string Field(Dictionary<string, string> row, string name)
        {
            string value;
            return row.TryGetValue(name, out value) ? value : "";
        }
    }

    public class TravelReqManager : RequestManager, ITravelReqManager
    {
        /// <summary>
        /// The header is labelled Header, and its parts follow in the order Routes, Accommodation,
        /// Cost.
        /// </summary>
        public TravelReqManager(Dictionary<string, string> header, List<Dictionary<string, string>> routes, List<Dictionary<string, string>> accommodation, List<Dictionary<string, string>> cost, Dictionary<string, string> user, string workflowName, int requestNo, string action)
            : base(workflowName, requestNo, action, user, "Header", header)
        {
            AddParts("Routes", routes);
            AddParts("Accommodation", accommodation);
            AddParts("Cost", cost);
        }
    }

    public class GoodsServiceReqManager : RequestManager, IGoodsServiceReqManager
    {
        /// <summary>
        /// Main is stored under the label Main, followed by each Detail row.
        /// </summary>
        public GoodsServiceReqManager(string workflowName, int requestNo, string action, Dictionary<string, string> user, Dictionary<string, string> main, List<Dictionary<string, string>> detail)
            : base(workflowName, requestNo, action, user, "Main", main)
        {
            AddParts("Detail", detail);
        }
    }
}
