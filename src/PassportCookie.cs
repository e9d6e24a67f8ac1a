using System;
using System.Runtime.Serialization;

namespace Comm.Helper
{
    /// <summary>
    /// Members serialize in ascending Order, so renumbering or reordering them changes the layout
    /// and can stop data written earlier from reading back. CityID and LastLoginTime may be null;
    /// the Guids default to Guid.Empty.
    /// </summary>
    [DataContract]
    public class PassportCookie
    {
        /// <summary>
        /// 账户Id
        /// </summary>
        [DataMember(Order = 1)]
        public Guid AccountId { get; set; }

        /// <summary>
        /// 账户（登录）
        /// </summary>
        [DataMember(Order = 2)]
        public string AccountName { get; set; }

        /// <summary>
        /// 账户类型
        /// </summary>
        [DataMember(Order = 3)]
        public int PassportType { get; set; }

        /// <summary>
        /// 城市Id
        /// </summary>
        [DataMember(Order = 4)]
        public int? CityID { get; set; }

        /// <summary>
        /// 上次登录时间
        /// </summary>
        [DataMember(Order = 5)]
        public DateTime? LastLoginTime { get; set; }

        /// <summary>
        /// 上次登陆IP
        /// </summary>
        [DataMember(Order = 6)]
        public string LastLoginIp { get; set; }

        /// <summary>
        /// 登陆次数
        /// </summary>
        [DataMember(Order = 7)]
        public int Logins { get; set; }

        /// <summary>
        /// 企业Id
        /// </summary>
        [DataMember(Order = 8)]
        public Guid EntID { get; set; }
    }
}
