/*
 * Answers identity queries from one IdentityData object shared by the three services, each
 * filtering its lists by application id. Results are computed at once and wrapped with
 * Task.FromResult. The queries chain: an entry's RightCodeObj can feed ListRolesByRightsAsync,
 * whose role Ids can feed ListUsersInRolesAsync, giving the users who can open that entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GALREVAN.Framework.Business;
using GALREVAN.Identity.Models.Models;
using GALREVAN.Identity.Models.UserModels;

namespace GALREVAN.Identity.Business
{
    // Bound from identity.json.
    public class IdentityData
    {
        public IList<NavigationModel> Navigations { get; set; } = new List<NavigationModel>();
        public IList<RoleModel> Roles { get; set; } = new List<RoleModel>();
        public IList<BaseUserModel> Users { get; set; } = new List<BaseUserModel>();
    }

    public interface INavigationService
    {
        Task<IList<NavigationModel>> ListByRightCodesAsync(Guid applicationId, IEnumerable<string> rightCodes);
        Task<NavigationModel> FindAsync(Guid applicationId, Guid navigationId);
    }

    public interface IRightService
    {
        Task<IList<RightModel>> ListRightsOfAnUserAsync(Guid applicationId, RequestUser user);
        Task<IList<RoleModel>> ListRolesByRightsAsync(Guid applicationId, IEnumerable<string> rightCodes);
    }

    public interface IRoleService
    {
        Task<IList<BaseUserModel>> ListUsersInRolesAsync(Guid applicationId, IEnumerable<Guid> roleIds);
    }

    public class NavigationService : INavigationService
    {
        private readonly IdentityData _data;

        public NavigationService(IdentityData data) => _data = data;

        /// <summary>
        /// An entry matches when any of its right codes equals any given code. Intersect compares
        /// strings ordinally, so case matters, and an empty rightCodes yields no entries.
        /// </summary>
        public Task<IList<NavigationModel>> ListByRightCodesAsync(Guid applicationId, IEnumerable<string> rightCodes) =>
            Task.FromResult<IList<NavigationModel>>(_data.Navigations
                .Where(x => x.ApplicationId == applicationId && x.RightCodeObj.Intersect(rightCodes).Any()).ToList());

        /// <summary>
        /// An entry of another application counts as missing, and a missing entry throws rather
        /// than giving null.
        /// </summary>
        public Task<NavigationModel> FindAsync(Guid applicationId, Guid navigationId) =>
            Task.FromResult(_data.Navigations.FirstOrDefault(x => x.ApplicationId == applicationId && x.Id == navigationId)
                ?? throw new KeyNotFoundException($"Navigation {navigationId} was not found."));
    }

    public class RightService : IRightService
    {
        private readonly IdentityData _data;

        public RightService(IdentityData data) => _data = data;

        /// <summary>
        /// Collects the right codes of every role of this application that lists the user, once
        /// each: a user in two roles that both grant "Users" gets a single "Users" right.
        /// </summary>
        public Task<IList<RightModel>> ListRightsOfAnUserAsync(Guid applicationId, RequestUser user) =>
            Task.FromResult<IList<RightModel>>(_data.Roles
                .Where(x => x.ApplicationId == applicationId && x.UserIds.Contains(user.UserId))
                .SelectMany(x => x.RightCodes).Distinct().Select(x => new RightModel { Code = x }).ToList());

        /// <summary>
        /// Same matching rule as ListByRightCodesAsync, applied to the role's own code list.
        /// </summary>
        public Task<IList<RoleModel>> ListRolesByRightsAsync(Guid applicationId, IEnumerable<string> rightCodes) =>
            Task.FromResult<IList<RoleModel>>(_data.Roles
                .Where(x => x.ApplicationId == applicationId && x.RightCodes.Intersect(rightCodes).Any()).ToList());
    }

    public class RoleService : IRoleService
    {
        private readonly IdentityData _data;

        public RoleService(IdentityData data) => _data = data;

        public Task<IList<BaseUserModel>> ListUsersInRolesAsync(Guid applicationId, IEnumerable<Guid> roleIds)
        {
            // The hash set drops repeats, so a user in several matching roles is listed once. User
            // ids that have no entry in Users are dropped, and Users itself is not filtered by
            // application.
            var userIds = _data.Roles.Where(x => x.ApplicationId == applicationId && roleIds.Contains(x.Id))
                .SelectMany(x => x.UserIds).ToHashSet();
            return Task.FromResult<IList<BaseUserModel>>(_data.Users.Where(x => userIds.Contains(x.Id)).ToList());
        }
    }
}
