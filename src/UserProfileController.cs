/*
 * Returns stored images as files. Both actions pass the id straight to
 * GetData.Instance.GetImageArray and wrap the returned bytes in a FileContentResult typed
 * image/png, so the bytes are labelled PNG whatever they hold.
 */
using SoldeVex.Mobile.DataAccess;
using SoldeVex.Mobile.Element;
using System.Web.Mvc;

namespace SoldeVex.Mobile.API.Controllers
{
    public class UserProfileController : Controller
    {
        [HttpGet]
        public ActionResult GetImageFromByteArray(string id)
        {
            var arrayImage = GetData.Instance.GetImageArray(id);
            return new FileContentResult(arrayImage, "image/png");
        }
        public ActionResult GetImageFromAttachment(string id)
        {
            var arrayImage = GetData.Instance.GetImageArray(id);
            return new FileContentResult(arrayImage, "image/png");
        }
    }
}
