/*
 * Returns the navigation entries that a given user may reach in an application. The user's rights
 * are listed first, and their codes then select the matching navigations. The single action runs
 * inside the base class's ExecuteFunction, whose lambda receives a user and an optional
 * application id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using GALREVAN.Framework.ApiUtils;
using GALREVAN.Framework.ApiUtils.Controllers;
using GALREVAN.Framework.ApiUtils.Responses;
using GALREVAN.Framework.ApiUtils.Utils;
using GALREVAN.Framework.Business;
using GALREVAN.Identity.Business;
using GALREVAN.Identity.Models.Models;

namespace GALREVAN.UserMng.Navigation.Apis
{
    [NonController]
    [ApiVersion("1.0")]
    [ApiController]
    [Route("v{api-version:apiVersion}/navigations")]
    public class UserNavigationsController : ApiControllerBase
    {
        private readonly INavigationService _navigationService;
        private readonly IRightService _rightService;

        public UserNavigationsController(INavigationService navigationService,
                                           IRightService rightService,
                                           IHttpRequestHelper httpRequestHelper,
                                               ILogger<NavigationController> logger) : base(httpRequestHelper, logger)
        {
            _navigationService = navigationService;
            _rightService = rightService;
        }

        /// <summary>
        /// The leading slash makes this route template absolute, so it is not joined to the
        /// controller's navigations route and instead answers under users/{userId}/navigations.
        /// </summary>
        [Authorize]
        [HttpGet("/v{api-version:apiVersion}/users/{userId}/navigations")]
        [ProducesResponseType(typeof(ResponseObject<IList<NavigationModel>>), StatusCodes.Status200OK)]
        public async Task<IActionResult> GetByUserIdAsync(Guid userId)
        {
            return await ExecuteFunction(async (u, appId) => 
            {
                // An explicit application id takes precedence, and when it is null the application
                // of the user object passed in is used.
                Guid applicationId = appId ?? u.ApplicationId;
                // Describes the requested user from the route, not the caller, so rights are
                // looked up for userId with IsSuperUser fixed to false.
                RequestUser undetailedRu = new RequestUser()
                {
                    ApplicationId = applicationId,
                    UserId = userId,
                    IsSuperUser = false
                };                
                var rights = await _rightService.ListRightsOfAnUserAsync(applicationId, undetailedRu);
                // Only the right codes are passed on, so an empty rights list gives an empty code
                // sequence.
                return await _navigationService.ListByRightCodesAsync(applicationId, rights.Select(x => x.Code));
            });
        }    
    }
}
