/*
 * Serves paged table data to callers that present a token. Each action first checks the token
 * through UserData.GetByToken, and only then asks the GetData singleton for a page of rows,
 * wrapping the outcome in a SolreraResult. The two actions differ only in which GetData method
 * they call, and the Auth variant also forwards the token itself. Failures are returned rather
 * than thrown: a blank or unknown token, or any exception from the data call, gives success =
 * false with an error message.
 */
using SoldeVex.SolreraES.Core.Application.Message;
using SoldeVex.SolreraES.Data.Core;
using SoldeVex.SolreraES.Data.Element;
using SoldeVex.Mobile.DataAccess;
using System;
using System.Web.Http;

namespace SoldeVex.Mobile.API.Controllers
{
    public class UserController : BaseController
    {
        public SolreraResult GetStorePaging(string tableName, string param, string token, int page, int start, int limit)
        {
            // The result starts out successful with an empty message, so only the failure branches
            // need to change it.
            SolreraResult result = new SolreraResult();
            result.success = true;
            result.message = new SolreraMessage();
            int totalRows = 0;
            // A null, empty or whitespace-only token is rejected before any lookup, so the data
            // layer is never reached without a token.
            if (!String.IsNullOrWhiteSpace(token))
            {
                var u = UserData.GetByToken(token);
                if (u == null)
                {
                    result.success = false;
                    result.message.type = MessageType.Error;
                    result.message.text = "You Not Authorized";
                    return result;
                }
                try
                {

                    // Page, start and limit are passed through unchanged, and totalRows goes by
                    // ref for GetData to set.
                    var res = GetData.Instance.GetStorePaging(tableName, param, "", page, start, limit, ref totalRows);
                    result.data = res;
                }
                catch (Exception e)
                {
                    result.success = false;
                    result.message.type = MessageType.Error;
                    // The exception's own message becomes the text sent back, and data stays
                    // unset.
                    result.message.text = e.Message;
                }
                return result;
            }
            else
            {
                result.success = false;
                result.message.type = MessageType.Error;
                result.message.text = "You Not Autorized";
                return result;
            }
        }

        public SolreraResult GetStorePagingAuth(string tableName, string param, string token, int page, int start, int limit)
        {
            SolreraResult result = new SolreraResult();
            result.success = true;
            result.message = new SolreraMessage();
            int totalRows = 0;
            if (!String.IsNullOrWhiteSpace(token))
            {
                var u = UserData.GetByToken(token);
                if (u == null)
                {
                    result.success = false;
                    result.message.type = MessageType.Error;
                    result.message.text = "You Not Autorized";
                    return result;
                }
                try
                {

                    // Unlike GetStorePaging, the raw token is also handed to the data layer
                    // alongside the paging values.
                    var res = GetData.Instance.GetStorePagingAuth(tableName, param, "", token, page, start, limit, ref totalRows);
                    result.data = res;
                }
                catch (Exception e)
                {
                    result.success = false;
                    result.message.type = MessageType.Error;
                    result.message.text = e.Message;
                }
                return result;
            }
            else
            {
                result.success = false;
                result.message.type = MessageType.Error;
                result.message.text = "You Not Autorized";
                return result;
            }
        }
    }
}
