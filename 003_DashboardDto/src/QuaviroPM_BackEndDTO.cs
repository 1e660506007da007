/*
 * Defines the data shapes for user access management and saved filters, plus one helper that picks
 * a string by culture. Groups, roles, menus, privileges and users refer to each other through join
 * objects. Each join object carries int keys next to Guid keys and optional links back to both
 * ends, so a loaded graph can hold cycles. MenuDto nests itself through Parent and InverseParent
 * to form a menu tree. The saved-filter types split an incoming request, whose name has a Required
 * rule, from a stored filter tied to a user.
 */
using Dashboard.Dto.Localization;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Dashboard.Dto
{
    #region Helpers
    /// <summary>
    /// Internal and stateless, so only code in this assembly can call it.
    /// </summary>
    internal static class CultureHelper
    {
        /// <summary>
        /// Returns ArValue when the current thread's culture language is Arabic and EnValue
        /// otherwise; either argument is returned as given, even when null.
        /// </summary>
        internal static string GetCurrentLanguageString(string ArValue, string EnValue)
        {
            // TwoLetterISOLanguageName drops the region, so "ar-SA" and "ar-EG" both give "ar" and
            // pick ArValue, while "en-US", "fr-FR" or the invariant culture fall to EnValue. The
            // culture is read per thread, so calls made on threads with different cultures can
            // return different strings.
            bool arabicCulture = Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName.Equals("ar");
            return arabicCulture ? ArValue : EnValue;
        }
    }
    #endregion

    #region UserManagement
    namespace UserManagement
    {
        /// <summary>
        /// Root of a group's access graph: its menus, roles and users come through the three join
        /// lists, and each list may be null when it was not filled.
        /// </summary>
        public class GroupDto
        {
            public int GroupId { get; set; }
            public string? GroupName { get; set; }
            public List<GroupMenuDto>? GroupMenu { get; set; }
            public List<GroupRoleDto>? GroupRole { get; set; }
            public List<GroupUserDto>? GroupUser { get; set; }
        }

        /// <summary>
        /// Join between a group and a menu. IsAllowed is nullable, so a row can be allowed, denied
        /// or unset.
        /// </summary>
        public class GroupMenuDto
        {
            public Guid Id { get; set; }
            public int GroupMenuIdOld { get; set; }
            public int GroupIdOld { get; set; }
            public int MenuIdOld { get; set; }
            public bool? IsAllowed { get; set; }
            public Guid GroupId { get; set; }
            public Guid MenuId { get; set; }
            /// <summary>
            /// Points back to a GroupDto that may list this same row, so walking or serialising
            /// both directions can loop unless cycles are handled.
            /// </summary>
            public GroupDto? Group { get; set; }
            public MenuDto? Menu { get; set; }
        }

        public class GroupRoleDto
        {
            public Guid Id { get; set; }
            public int GroupIdOld { get; set; }
            public int RoleIdOld { get; set; }
            public bool? IsAllowed { get; set; }
            public GroupDto? Group { get; set; }
            public RoleDto? Role { get; set; }
        }

        public class GroupUserDto
        {
            public Guid Id { get; set; }
            public int GroupIdOld { get; set; }
            public Guid UserId { get; set; }
            public bool? IsAllowed { get; set; }
            public GroupDto? Group { get; set; }
            public UserDto? User { get; set; }
        }

        /// <summary>
        /// Node in a menu tree: Parent points up, InverseParent holds the children, and a null
        /// ParentId marks a top-level entry.
        /// </summary>
        public class MenuDto
        {
            public int? control { get; set; }
            public int? tab { get; set; }
            public int Id { get; set; }
            public int TabId { get; set; }
            public int? ParentId { get; set; }
            public string Name { get; set; } = null!;
            public string? Title { get; set; }
            public string PageIcon { get; set; } = null!;
            public string? Url { get; set; }
            public bool IsDropDown { get; set; }
            public bool? IsEnabled { get; set; }
            public string JobId { get; set; }
            public int? Ordering { get; set; }
            public Guid? ControlId { get; set; }
            public IEnumerable<MenuDto>? InverseParent { get; set; }
            public List<PrivilegeDto>? Privileges { get; set; }
            /// <summary>
            /// Starts as an empty list, so items can be added to a new MenuDto without a null check
            /// unless a caller sets it to null.
            /// </summary>
            public List<int>? groupMenu { get; set; } = new List<int>();
            public MenuDto? Parent { get; set; }
            /// <summary>
            /// NameAr and TitleAr hold Arabic text next to Name and Title, a pair of values that
            /// fits CultureHelper.GetCurrentLanguageString.
            /// </summary>
            public string? NameAr { get; set; }
            public string? TitleAr { get; set; }
        }

        public class PrivilegeDto
        {
            public Guid Id { get; set; }
            public int PrivilegeIdOld { get; set; }
            public string PrivilegeTitle { get; set; } = null!;
            public bool IsBulkAction { get; set; }
            public int PrivilegeId { get; set; }
            public string PrivilegeName { get; set; } = null!;
            public string? URL { get; set; }
        }

        public class RoleDto
        {
            public Guid Id { get; set; }
            public int RoleIdOld { get; set; }
            public string? Name { get; set; }
            public List<GroupRoleDto>? GroupRole { get; set; }
            public List<RolePrivilegesDto>? RolePrivileges { get; set; }
            public List<UserRoleDto>? UserRole { get; set; }
        }

        public class RolePrivilegesDto
        {
            public Guid Id { get; set; }
            public int RolePrivilegeIdOld { get; set; }
            public int PrivilegeIdOld { get; set; }
            public int RoleIdOld { get; set; }
            public bool IsAllowed { get; set; }
            public PrivilegeDto? Privilege { get; set; }
            public RoleDto? Role { get; set; }
        }

        /// <summary>
        /// Carries credentials, token, roles and resolved menus in one object. Roles and Menu are
        /// initialised with null!, so they start as null despite the non-null hint.
        /// </summary>
        public class UserDto
        {
            public Guid Id { get; set; }
            public string Name { get; set; } = null!;
            public string? Email { get; set; }
            public string? Password { get; set; }
            public string FullName { get; set; } = null!;
            public string? FullNameAr { get; set; }
            public string? Mobile { get; set; }
            public string? Photo { get; set; }
            public int? BusinessUnitId { get; set; }
            public List<RoleDto>? Roles { get; set; } = null!;
            public List<string>? bulkActions { get; set; }
            public string? ProfilePhoto { get; set; }
            public string? Token { get; set; }
            public bool IsActive { get; set; }
            public bool IsSuperAdmin { get; set; }
            public List<MenuDto>? Menu { get; set; } = null!;
            public List<int>? Groups { get; set; }
        }

        public class UserRoleDto
        {
            public Guid Id { get; set; }
            public Guid UserId { get; set; }
            public int RoleIdOld { get; set; }
            public RoleDto? Role { get; set; }
            public UserDto? User { get; set; }
        }
    }
    #endregion

    #region Saved Filters
    namespace SavedFilters
    {
        /// <summary>
        /// Request shape for creating a filter on a control; it has no user id, unlike
        /// SavedFilterDto.
        /// </summary>
        public class NewSavedFilterDto
        {
            public Guid ControlId { get; set; }
            /// <summary>
            /// DataAnnotations validation fails when FilterName is null, empty or whitespace. The
            /// message is looked up in DashboardResource by the name SavedFilterNameRequired.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Required(ErrorMessageResourceName = nameof(DashboardResource.SavedFilterNameRequired), ErrorMessageResourceType = typeof(DashboardResource))]
            public string FilterName { get; set; }
            public string FilterRules { get; set; }
            public bool IsPrivate { get; set; }
            public bool IsAdvancedFilter { get; set; }
        }

        /// <summary>
        /// Stored filter returned for a user; it omits the ControlId, IsPrivate and
        /// IsAdvancedFilter values that the new-filter request carries.
        /// </summary>
        public class SavedFilterDto
        {
            public Guid FilterId { get; set; }
            public Guid UserId { get; set; }
            public string FilterName { get; set; }
            public string FilterRules { get; set; }
        }
    }
    #endregion
}
