/*
 * Holds an administrator's ID, account, role and permission-value string as a data contract, and a
 * data contract serializer writes the five DataMember properties in Order 1 to 5.
 */
using System.Web;
using System.Web.Security;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;

namespace Comm.Helper.WebHelper
{
    [DataContract]
    public class AdminCookie
    {
        [DataMember(Order = 1)]
        public int ManagerID { get; set; }

        /// <summary>
        /// 登录帐号
        /// </summary>
        [DataMember(Order = 2)]
        public string AccountName { get; set; }

        [DataMember(Order = 3)]
        public int RoleID { get; set; }

        [DataMember(Order = 4)]
        public string RoleName { get; set; }

        /// <summary>
        /// 该管理员所属角色权限的权限值集合，根据权限值集合以进行获取权限项数据
        /// </summary>
        [DataMember(Order = 5)]
        public string FunctionValue { get; set; }
    }


}
