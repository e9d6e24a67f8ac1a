using System.Web;
using System.Data.SqlClient;
using System.Web.Configuration;

namespace Comm.Helper
{
    /// <summary>
    /// Numbering starts at 1, so default(SaveTypeEnum), which is 0, matches no member. None is 3,
    /// not the default.
    /// </summary>
    public enum SaveTypeEnum
    {
        /// <summary>
        /// 裁剪保存
        /// </summary>
        CutSave = 1,
        /// <summary>
        /// 白色补充
        /// </summary>
        FillWhite = 2,
        /// <summary>
        /// 无操作
        /// </summary>
        None = 3

    }
  
    
}
