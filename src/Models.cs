/*
 * Request bodies bound from JSON for travel and goods/service requests. A section left out of the
 * JSON stays null, which RequestManager skips. RequestNo defaults to 0, which RequestManager
 * treats as a request for a new number, and Action must be Draft or Submit.
 */
using System.Collections.Generic;

namespace SoldeVex.Mobile.API.Models
{
    public class TravelRequest
    {
        public Dictionary<string, string> Header { get; set; }
        public List<Dictionary<string, string>> Routes { get; set; }
        public List<Dictionary<string, string>> Accommodation { get; set; }
        public List<Dictionary<string, string>> Cost { get; set; }
        public string WorkflowName { get; set; }
        public int RequestNo { get; set; }
        public string Action { get; set; }
    }

    public class GoodsServiceRequest
    {
        public string WorkflowName { get; set; }
        public int RequestNo { get; set; }
        public string Action { get; set; }
        public Dictionary<string, string> Main { get; set; }
        public List<Dictionary<string, string>> Detail { get; set; }
    }
}
