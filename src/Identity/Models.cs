/*
 * Plain data shapes for navigation entries, rights, roles and users, plus a helper that builds a
 * RequestUser for an application and user id with IsSuperUser set to false. A role links rights to
 * users by holding both lists, and an entry names the rights that open it in one comma-separated
 * string.
 */
using System;
using System.Collections.Generic;
using GALREVAN.Framework.Business;

namespace GALREVAN.Identity.Models.Models
{
    public class NavigationModel
    {
        public Guid Id { get; set; }
        public Guid ApplicationId { get; set; }
        public string Name { get; set; }
        /// <summary>The right codes that open the entry, separated by commas.</summary>
        public string RightCode { get; set; }
        /// <summary>
        /// Recomputed on each read: " Users, Roles," gives ["Users", "Roles"], because pieces are
        /// trimmed and empty ones dropped, and a null RightCode gives an empty list.
        /// </summary>
        public IList<string> RightCodeObj =>
            (RightCode ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    }

    public class RightModel
    {
        public string Code { get; set; }
    }

    public class RoleModel
    {
        public Guid Id { get; set; }
        public Guid ApplicationId { get; set; }
        public IList<string> RightCodes { get; set; } = new List<string>();
        public IList<Guid> UserIds { get; set; } = new List<Guid>();
    }
}

namespace GALREVAN.Identity.Models.UserModels
{
    public class BaseUserModel
    {
        public Guid Id { get; set; }
        public string UserName { get; set; }
    }
}

namespace GALREVAN.Identity.Common
{
    public static class RequestUserUtils
    {
        public static RequestUser CreateRequestUser(Guid applicationId, Guid userId)
        {
            return new RequestUser { ApplicationId = applicationId, UserId = userId, IsSuperUser = false };
        }
    }
}
