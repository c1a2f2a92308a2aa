/*
 * Declares an empty ApiController subclass that adds no members or behaviour.
 */
using System.Web.Http;

namespace SoldeVex.Mobile.API.Controllers
{
    public class BaseController : ApiController
    {
    }
}
