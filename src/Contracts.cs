/*
 * Declares the JSON shapes the API returns. There are two response families. ResponseContract has
 * snake_case fields with paging totals, message_type and message_code, and the tests read it from
 * the workflow endpoints. ResponseBase has Data, Message and Acknowledge, and the tests read it
 * from the master-data and request endpoints. WfSearch is the body posted to the workflow list.
 */
using SoldeVex.Mobile.Element;
using System.Collections.Generic;

namespace SolreraESMobileAPI.Contracts
{
    /// <summary>
    /// Serialized as numbers: SUCCESS 0, INFO 1, WARNING 2, ERROR 3. The tests read 3 for a refused
    /// token and 1 for an empty date range.
    /// </summary>
    public enum message_type
    {
        SUCCESS,
        INFO,
        WARNING,
        ERROR
    }

    public class ResponseContract<T>
    {
        public T data { get; set; }
        public string message { get; set; }
        public int message_code { get; set; }
        public message_type message_type { get; set; }
        public int per_page { get; set; }
        public int total_data { get; set; }
        public int total_page { get; set; }
    }

    public class WorkFlowMain
    {
        public int request_no { get; set; }
        public string workflow_name { get; set; }
        public string bizproc_name { get; set; }
        public string requester_name { get; set; }
        public string subject { get; set; }
        public string description { get; set; }
        public System.DateTime date { get; set; }
        public string requester_profile_picture { get; set; }
    }

    public class WfSearch
    {
        /// <summary>
        /// The tests send Inbox, Outbox, Archive or Draft here.
        /// </summary>
        public string list_type { get; set; }
        public string workflow_name { get; set; }
        public int request_no { get; set; }
        /// <summary>
        /// Dates arrive as strings such as 2026-03-01. The tests expect a warning when only one of
        /// the two is given.
        /// </summary>
        public string start_date { get; set; }
        public string end_date { get; set; }
        /// <summary>
        /// The page is 1-based with ten items a page, per the tests.
        /// </summary>
        public int page { get; set; }
    }

    public class ListItem
    {
        public string id_str { get; set; }
        public string text { get; set; }
        public bool selected { get; set; }
    }
}

namespace SolreraESMobile.API.Common
{
    public static class Message
    {
        public const string Unauthorized = "You are not authorized";
    }
}

namespace SoldeVex.Mobile.API.Contracts
{
    /// <summary>
    /// Serialized as numbers: Success is 0 and Failed is 1, the values the tests compare against.
    /// </summary>
    public enum AcknowledgeType
    {
        Success,
        Failed
    }

    public class ResponseBase<T>
    {
        public T Data { get; set; }
        public string Message { get; set; }
        public AcknowledgeType Acknowledge { get; set; }
    }

    public class ResponseListBase<T> : ResponseBase<List<T>>
    {
    }

    /// <summary>
    /// Materials use the typed PMDMAT0001 row, while the other lookup responses carry raw string
    /// dictionaries.
    /// </summary>
    public class MaterialResponse : ResponseListBase<PMDMAT0001>
    {
    }

    public class TravelStatusResponse : ResponseListBase<Dictionary<string, string>>
    {
    }

    public class TravelTypeResponse : ResponseListBase<Dictionary<string, string>>
    {
    }

    public class TransportClassResponse : ResponseListBase<Dictionary<string, string>>
    {
    }

    public class TransportTypeResponse : ResponseListBase<Dictionary<string, string>>
    {
    }

    /// <summary>
    /// Data holds the request number from RequestManager.Result, which is 0 when the request was
    /// rejected.
    /// </summary>
    public class GoodsServiceResponse : ResponseBase<int>
    {
    }

    public class TravelReqResponse : ResponseBase<int>
    {
    }
}
