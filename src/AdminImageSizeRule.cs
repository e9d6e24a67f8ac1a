namespace Comm.Helper
{
    /// <summary>
    /// Each field lists the image sizes for one kind of upload as an array of two-number entries;
    /// the comments name the area that uses each field. Fields with several entries give several
    /// sizes, for example AccountImageSize gives 50x50 and 100x100, and IndustryProductSize and
    /// FaxImageSize also have two. The shown code never says which of the two numbers is width and
    /// which is height, so callers have to agree on that order. The arrays are public, static and
    /// writable, so a change made anywhere applies to every later upload in the process.
    /// </summary>
    public class AdminImageSizeRule
    {
        /// <summary>
        /// 平台信息
        /// </summary>
        public static int[][] SettingImageSize = new int[1][] { new int[] { 213, 32 } };
        /// <summary>
        /// 会员信息
        /// </summary>
        public static int[][] AccountImageSize = new int[2][] { new int[] { 50, 50 }, new int[] { 100, 100 } };
        /// <summary>
        /// 供应商
        /// </summary>
        public static int[][] AgentCompanyLogoSize = new int[1][] { new int[] { 120, 60 } };
        /// <summary>
        /// 行业类型
        /// </summary>
        public static int[][] IndustryTypeSize = new int[1][] { new int[] { 25, 25 } };
        /// <summary>
        /// 合作伙伴
        /// </summary>
        public static int[][] LinkImageSize = new int[1][] { new int[] { 95, 45 } };
        /// <summary>
        /// 行业资讯
        /// </summary>
        public static int[][] NewImageSize = new int[1][] { new int[] { 125, 100 } };
        /// <summary>
        /// 行业资讯类型
        /// </summary>
        public static int[][] NewTypeImageSize = new int[1][] { new int[] { 50, 50 } };
        /// <summary>
        /// 帮助类型
        /// </summary>
        public static int[][] HelpTypeImageSize = new int[1][] { new int[] { 50, 50 } };
        /// <summary>
        /// 站点底部图标
        /// </summary>
        public static int[][] PageFooterImageSize = new int[1][] { new int[] { 25, 25 } };
        /// <summary>
        /// 供求类型
        /// </summary>
        public static int[][] SupplyDemandTypeImageSize = new int[1][] { new int[] { 50, 50 } };
        /// <summary>
        /// 供求信息
        /// </summary>
        public static int[][] SupplyDemandImageSize = new int[1][] { new int[] { 125, 100 } };
        /// <summary>
        /// 设备信息原图生成
        /// </summary>
        public static int[][] IndustryProductSize = new int[2][] { new int[] { 125, 100 }, new int[] { 75, 75 } };
        /// <summary>
        /// 招聘信息
        /// </summary>
        public static int[][] RecruitmentImageSize = new int[1][] { new int[] { 125, 100 } };
        /// <summary>
        /// 招聘栏目
        /// </summary>
        public static int[][] RecruitmentTypeImageSize = new int[1][] { new int[] { 50, 50 } };
        /// <summary>
        /// 单页文章
        /// </summary>
        public static int[][] SinglePageArticleImageSize = new int[1][] { new int[] { 125, 100 } };
        /// <summary>
        /// 页面类型
        /// </summary>
        public static int[][] PageTemplateImageSize = new int[1][] { new int[] { 120, 120 } };
        /// <summary>
        /// 帮助中心
        /// </summary>
        public static int[][] HelpImageSize = new int[1][] { new int[] { 125, 100 } };
        /// <summary>
        /// 站点类型
        /// </summary>
        public static int[][] SiteImageSize = new int[1][] { new int[] { 50, 50 } };
        /// <summary>
        /// 服务体系
        /// </summary>
        public static int[][] PlatServiceImageSize = new int[1][] { new int[] { 50, 50 } };
        /// <summary>
        /// 系统短信类型
        /// </summary>
        public static int[][] SystemSmsTypeImageSize = new int[1][] { new int[] { 50, 50 } };
        /// <summary>
        /// 传真广告
        /// </summary>
        public static int[][] FaxImageSize = new int[2][] { new int[] { 100, 100 }, new int[] { 360, 360 } };
    }
}
