// Stand-in for the maker's framework library (GALREVAN.Framework.*), which can't be had here:
// only the members that the controllers call. Sign-in is not rebuilt.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using GALREVAN.Framework.ApiUtils.Responses;
using GALREVAN.Framework.ApiUtils.Utils;
using GALREVAN.Framework.Business;

namespace GALREVAN.Framework.Business
{
    public class RequestUser
    {
        public Guid ApplicationId { get; set; }
        public Guid UserId { get; set; }
        public bool IsSuperUser { get; set; }
    }
}

namespace GALREVAN.Framework.ApiUtils.Responses
{
    public class ResponseObject<T>
    {
        public T Data { get; set; }
        public string Message { get; set; }
    }

    public class ResponseList<T> : ResponseObject<IList<T>> { }
}

namespace GALREVAN.Framework.ApiUtils.Utils
{
    public interface IHttpRequestHelper
    {
        RequestUser GetRequestUser(HttpRequest request);
        Guid? GetApplicationId(HttpRequest request);
    }

    public class HttpRequestHelper : IHttpRequestHelper
    {
        public RequestUser GetRequestUser(HttpRequest request)
        {
            Guid.TryParse(request.Headers["ApplicationId"], out var applicationId);
            return new RequestUser { ApplicationId = applicationId };
        }

        public Guid? GetApplicationId(HttpRequest request) =>
            Guid.TryParse(request.Query["applicationId"], out var applicationId) ? applicationId : null;
    }
}

namespace GALREVAN.Framework.ApiUtils.Controllers
{
    public abstract class ApiControllerBase : ControllerBase
    {
        private readonly IHttpRequestHelper _httpRequestHelper;
        private readonly ILogger _logger;

        protected ApiControllerBase(IHttpRequestHelper httpRequestHelper, ILogger logger)
        {
            _httpRequestHelper = httpRequestHelper;
            _logger = logger;
        }

        protected async Task<IActionResult> ExecuteFunction<T>(Func<RequestUser, Guid?, Task<T>> function)
        {
            try
            {
                var data = await function(_httpRequestHelper.GetRequestUser(Request), _httpRequestHelper.GetApplicationId(Request));
                return Ok(new ResponseObject<T> { Data = data });
            }
            catch (KeyNotFoundException ex)
            {
                _logger.LogWarning(ex, ex.Message);
                return NotFound(new ResponseObject<T> { Message = ex.Message });
            }
        }
    }
}
