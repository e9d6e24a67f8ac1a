/*
 * Holds a user's identity, organisation, role and login details as a data contract, so a data
 * contract serializer writes only the DataMember properties, in ascending Order values.
 */
using System.Web;
using System;

using Comm.Helper;

namespace Comm.Helper
{
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Json;

    [DataContract]
    public class SERPUserInfoCookie
    {


        [DataMember(Order = 1)]
        public Guid UserID { get; set; }

        /// <summary>
        /// 登录帐号
        /// </summary>
        [DataMember(Order = 2)]
        public string UserName { get; set; }

        [DataMember(Order = 3)]
        public string TrueName { get; set; }

        /// <summary>
        /// DepartmentID, OfficeID, LastLoginTime and Logins are nullable and so may be absent,
        /// unlike UserID, RoleID and EntID, which always hold a value (Guid.Empty or 0 by default).
        /// </summary>
        [DataMember(Order = 4)]
        public int? DepartmentID { get; set; }

        [DataMember(Order = 5)]
        public int? OfficeID { get; set; }

        [DataMember(Order = 7)]
        public int RoleID { get; set; }

        [DataMember(Order = 8)]
        public DateTime? LastLoginTime { get; set; }

        [DataMember(Order = 9)]
        public string LastLoginIp { get; set; }

        [DataMember(Order = 10)]
        public int? Logins { get; set; }

        /// <summary>
        /// 该管理员所属角色权限的权限值集合，根据权限值集合以进行获取权限项数据
        /// </summary>
        [DataMember(Order = 11)]
        public string FunctionValue { get; set; }

        [DataMember(Order = 12)]
        public Guid EntID { get; set; }
    }
}
