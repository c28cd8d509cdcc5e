/*
 * Answers two read-only questions that link users and navigation entries. In each question the
 * lambda passed to the base ExecuteFunction receives the calling RequestUser and an optional
 * application id, and it uses the caller's ApplicationId when no id is given. A user's navigation
 * is found by listing that user's rights and then the navigation entries that match those rights'
 * codes. A navigation entry's users are found the other way round: from the entry's right codes to
 * the roles that hold those rights, and from those roles to the users in them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using GALREVAN.Framework.ApiUtils.Controllers;
using GALREVAN.Framework.ApiUtils.Responses;
using GALREVAN.Framework.ApiUtils.Utils;
using GALREVAN.Framework.Business;
using GALREVAN.Identity.Business;
using GALREVAN.Identity.Common;
using GALREVAN.Identity.Models.Models;
using GALREVAN.Identity.Models.UserModels;

namespace GALREVAN.UserMng.Navigation.Apis
{
    /// <summary>
    /// Both actions use templates that start with "/", so ASP.NET Core does not combine them with
    /// these class routes. The actions can only be reached at their own "/v{version}/..." paths,
    /// and not under "api/".
    /// </summary>
    [ApiController, ApiVersion("1.0")]
    [Route("v{api-version:apiVersion}/navigations"), Route("api/v{api-version:apiVersion}/navigations")]
    public class UsersNavigationsController : ApiControllerBase
    {
        private readonly INavigationService _navigationService;
        private readonly IRoleService _roleService;
        private readonly IRightService _rightService;

        public UsersNavigationsController(INavigationService navigationService,
                                                IRoleService roleService,
                                                IRightService rightService,
                                                IHttpRequestHelper httpRequestHelper,
                                                ILogger<NavigationController> logger)
            : base(httpRequestHelper, logger)
        {
            _navigationService = navigationService;
            _roleService = roleService;
            _rightService = rightService;
        }

        #region Users Nav

        [HttpGet]
        [Route("/v{api-version:apiVersion}/users/{userId}/navigations")]
        [ProducesResponseType(typeof(ResponseObject<IList<NavigationModel>>), StatusCodes.Status200OK)]
        public virtual async Task<IActionResult> GetByUserIdAsync(System.Guid userId)
        {
            return await ExecuteFunction(async (RequestUser u, System.Guid? appId) =>
            {
                var applicationId = appId ?? u.ApplicationId;
                // The RequestUser is built for the userId taken from the route, not for the
                // caller, so the rights listed belong to the requested user.
                var user = RequestUserUtils.CreateRequestUser(applicationId, userId);

                var rights = await _rightService.ListRightsOfAnUserAsync(applicationId, user);

                // The codes are projected lazily and passed on as a sequence. For example, rights
                // with codes A and B select the navigation entries tied to A or B.
                return await _navigationService.ListByRightCodesAsync(applicationId, rights.Select(x => x.Code));
            });
        }

        #endregion

        #region Nav Users

        [HttpGet]
        [Route("/v{api-version:apiVersion}/navigations/{navigationId}/users")]
        [ProducesResponseType(typeof(ResponseList<BaseUserModel>), StatusCodes.Status200OK)]
        public virtual async Task<IActionResult> GetUsersByNavAsync(System.Guid navigationId)
        {
            return await ExecuteFunction(async (RequestUser user, System.Guid? applicationId) =>
            {
                var appId = applicationId ?? user.ApplicationId;
                var nav = await _navigationService.FindAsync(appId, navigationId);
                // The navigation entry's right codes become the starting point for the role
                // lookup.
                var rightCodes = nav.RightCodeObj;

                var roles = await _rightService.ListRolesByRightsAsync(appId, rightCodes);

                // Only role ids are passed on, so users are found through role membership and
                // never directly through rights.
                return await _roleService.ListUsersInRolesAsync(appId, roles.Select(x => x.Id));
            });
        }

        #endregion
    }
}
