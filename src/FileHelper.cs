/*
 * Static helpers for ASP.NET file work: validated uploads with resized copies drawn through GDI+,
 * fetching a URL to disk, streaming a server file to the browser, path and name utilities, GB2312
 * text read and write, recursive folder copy and delete, and image watermarks. On the upload path,
 * the short UploadFile overloads fill in a 20 MB limit and a null random length and then call the
 * fullest overload. That overload validates the request, saves the file, and hands the saved path
 * to CreatwMakeThumbnail, which calls MakeThumbnail once per size row. Watermarking starts in
 * AddWaterMark, which either renders text into a small bitmap or loads a picture from a path; both
 * routes end in the Image overload of addWatermarkImage, which scales the mark, fades it and
 * places it in a corner. The class keeps no fields, so calls share no state.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Web;

namespace Comm.Helper
{
    public static class FileHelper
    {
        /// <summary>
        /// 上传图片
        /// </summary>
        /// <param name="postFile">待上传的文件</param>
        /// <param name="savePhysicalPath">保存文件的物理绝对路径,如果是用相对路径,则在客户端IIS主目录(wwwroot)下的路径为准</param>
        /// <param name="fileTypes">扩展名不带点号,如果此值为 null 或 0 长度,则不做类型检查,允许所有类型文件,如果只允许 jpg 与 png 则 fileTypes = new string[2]{"jpg","png"}</param>
        /// <param name="toWidth">等比缩放后缩略图的宽度</param>
        /// <param name="toHeight">等比缩放后缩略图的高度</param>
        /// <param name="errresult">成功返回保存后的文件名,失败返回信息</param>
        /// <param name="saveType">阶段图片方式</param>
        /// <param name="cutY">裁剪图片的起始y轴坐标</param>
        /// <param name="cutX">裁剪图片的起始x轴坐标</param>
        /// <param name="cutWidth">裁剪图片的宽度</param>
        /// <param name="cutHeight">裁剪图片的高度</param>
        /// <returns>成功返回 true, 失败返回 false</returns>
        public static bool UploadFile(HttpPostedFile postFile, string savePhysicalPath, string[] fileTypes, int toWidth, int toHeight, out string errresult, SaveTypeEnum saveType, int? cutX, int? cutY, int? cutWidth, int? cutHeight)
        {
            //缩略小图的尺寸数组
            int?[,] sizeThumbnail = new int?[1, 2] { { toWidth, toHeight } };

            // The single width and height pair becomes a one-row size table and thumbnails are
            // always made; the overload reached takes no file name, so the stored name is
            // generated.
            return UploadFile(postFile, savePhysicalPath, fileTypes, true, sizeThumbnail, out errresult, saveType, cutX, cutY, cutWidth, cutHeight);
        }

        /// <summary>
        /// 上传图片,图片的物理保存路径与路径都改成虚拟的.
        /// </summary>
        /// <param name="postFile">待上传的文件</param>
        /// <param name="savePhysicalPath">保存文件的物理绝对路径,如果是用相对路径,则在客户端IIS主目录(wwwroot)下的路径为准</param>
        /// <param name="fileTypes">扩展名不带点号,如果此值为 null 或 0 长度,则不做类型检查,允许所有类型文件,如果只允许 jpg 与 png 则 fileTypes = new string[2]{"jpg","png"}</param>
        /// <param name="isThumbnail">是否对图片进行处理阶段</param>
        /// <param name="sizeThumbnail">生成缩略图尺寸的二维数组, sizeThumbnail[0,0]=第一张图的宽度,sizeThumbnail[0,1]=第一张图的高度, sizeThumbnail[1,0]=第二张图的宽度,sizeThumbnail[1,1]=第二张图的高度,//宽与高均不能为空</param>
        /// <param name="errresult">成功返回保存后的文件名,失败返回信息</param>
        /// <param name="saveType">阶段方式</param>
        /// <param name="cutY">裁剪图片的起始y轴坐标</param>
        /// <param name="cutX">裁剪图片的起始x轴坐标</param>
        /// <param name="cutWidth">裁剪图片的宽度</param>
        /// <param name="cutHeight">裁剪图片的高度</param>
        /// <param name="filename">保存的文件名(不含扩展名),为空时自动生成</param>
        /// <returns>成功返回 true, 失败返回 false</returns>
        /// <remarks>fileTypes 为扩展名数组不带点号</remarks>
        public static bool UploadFile(HttpPostedFile postFile, string savePhysicalPath, string[] fileTypes, bool isThumbnail, int?[,] sizeThumbnail, out string errresult, SaveTypeEnum saveType, int? cutX, int? cutY, int? cutWidth, int? cutHeight, string filename)
        {
            // maxSize is counted in KB and the main overload multiplies it by 1024 again, so 20 *
            // 1024 KB allows 20,971,520 bytes.
            int maxSize = 20 * 1024; //20MB

            // randomLength is passed as null, so a generated name gets no extra digits; a
            // non-empty filename is used as given.
            return UploadFile(postFile, savePhysicalPath, maxSize, fileTypes, isThumbnail, sizeThumbnail, out errresult, null, saveType, cutX, cutY, cutWidth, cutHeight, filename);
        }

        /// <summary>
        /// 上传图片
        /// </summary>
        public static bool UploadFile(HttpPostedFile postFile, string savePhysicalPath, string[] fileTypes, bool isThumbnail, int?[,] sizeThumbnail, out string errresult, SaveTypeEnum saveType, int? cutX, int? cutY, int? cutWidth, int? cutHeight)
        {
            int maxSize = 20 * 1024; //20MB

            // Same as the overload above with filename null, so the stored name always comes from
            // CreateFileName.
            return UploadFile(postFile, savePhysicalPath, maxSize, fileTypes, isThumbnail, sizeThumbnail, out errresult, null, saveType, cutX, cutY, cutWidth, cutHeight, null);
        }

        /// <summary>
        /// 上传文件,不生成缩略图
        /// </summary>
        public static bool UploadFile(HttpPostedFile postFile, string savePhysicalPath, string[] fileTypes, out string errresult, SaveTypeEnum saveType)
        {
            int maxSize = 20 * 1024; //20MB

            // isThumbnail is false, so sizeThumbnail may be null here; both its validation and
            // CreatwMakeThumbnail are skipped.
            return UploadFile(postFile, savePhysicalPath, maxSize, fileTypes, false, null, out errresult, null, saveType, null, null, null, null, null);
        }

        /// <summary>
        /// 上传文件,不生成缩略图,并指定文件名
        /// </summary>
        public static bool UploadFile(HttpPostedFile postFile, string savePhysicalPath, string[] fileTypes, out string errresult, SaveTypeEnum saveType, string filename)
        {
            int maxSize = 20 * 1024; //20MB

            // Like the previous overload, except that a non-empty filename replaces the generated
            // name; the original extension is still appended.
            return UploadFile(postFile, savePhysicalPath, maxSize, fileTypes, false, null, out errresult, null, saveType, null, null, null, null, filename);
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="postFile">待上传的文件</param>
        /// <param name="savePhysicalPath">保存文件的物理绝对路径</param>
        /// <param name="maxSize">允许上传的最大尺寸,单位 KB</param>
        /// <param name="fileTypes">扩展名不带点号,如果此值为 null 或 0 长度,则不做类型检查</param>
        /// <param name="isThumbnail">是否对图片进行处理阶段</param>
        /// <param name="sizeThumbnail">生成缩略图尺寸的二维数组</param>
        /// <param name="errresult">成功返回保存后的文件名,失败返回信息</param>
        /// <param name="randomLength">随机文件名中附加的随机数字长度</param>
        /// <param name="saveType">阶段方式</param>
        /// <param name="cutX">裁剪图片的起始x轴坐标</param>
        /// <param name="cutY">裁剪图片的起始y轴坐标</param>
        /// <param name="cutWidth">裁剪图片的宽度</param>
        /// <param name="cutHeight">裁剪图片的高度</param>
        /// <param name="filename">保存的文件名(不含扩展名),为空时自动生成</param>
        /// <returns>成功返回 true, 失败返回 false</returns>
        public static bool UploadFile(HttpPostedFile postFile, string savePhysicalPath, int maxSize, string[] fileTypes, bool isThumbnail, int?[,] sizeThumbnail, out string errresult, int? randomLength, SaveTypeEnum saveType, int? cutX, int? cutY, int? cutWidth, int? cutHeight, string filename)
        {
            // Checks run in a fixed order (empty upload, size, thumbnail table, extension) and
            // stop at the first failure, and nothing touches the disk until all of them pass.
            if (postFile.ContentLength == 0)
            {
                errresult = "请选择要上传的文件。";
                return false;
            }

            // Compared in bytes: maxSize 20480 gives a limit of 20480 * 1024 bytes, and a file of
            // exactly that size passes.
            if (postFile.ContentLength > maxSize * 1024)
            {
                errresult = "你选择的上传文件过大，最多不能超过 " + maxSize + " KB.";
                return false;
            }

            if (isThumbnail)
            {
                // Length counts every cell, so a one-row table of two sizes gives 2; an empty
                // table or an odd cell count is rejected.
                int length = sizeThumbnail.Length;
                if (length % 2 != 0 || length == 0)//缩略小图的提供的数值不是偶数
                {
                    errresult = "缩略小图的尺寸不正确,请检查";
                    return false;
                }


                // GetUpperBound(0) + 1 is the row count, and each row needs both a width in column
                // 0 and a height in column 1 because CreatwMakeThumbnail reads them with .Value.
                int rows = sizeThumbnail.GetUpperBound(0) + 1;
                for (int i = 0; i < rows; i++)
                {
                    if (sizeThumbnail[i, 0] == null || sizeThumbnail[i, 1] == null)//缩略小图的尺寸有空值
                    {
                        errresult = "缩略小图的尺寸有空值";
                        return false;
                    }
                }
            }

            bool inArray;
            // A null or empty fileTypes skips this check and accepts any extension.
            if (fileTypes != null && fileTypes.Length > 0) //检查上传的文件是否为允许的文件类型
            {
                inArray = false;
                for (int i = 0; i < fileTypes.Length; i++)
                {
                    // The extension loses its dot and is compared case-insensitively, so photo.JPG
                    // matches "jpg"; a name with no extension yields "" and matches only an empty
                    // entry.
                    if (String.Compare(Path.GetExtension(postFile.FileName).TrimStart('.'), fileTypes[i], true) == 0)
                    {
                        inArray = true;
                        break; //跳出循环
                    }
                }

                if (!inArray)
                {
                    errresult = "你选择的文件类型不被允许。";
                    return false;
                }
            }

            //检查保存文件的物理路径是否存在，如果不存在则创建。
            if (!savePhysicalPath.EndsWith("\\"))
            {
                // Only a backslash is appended, so the saved path is a plain concatenation of
                // folder and name.
                savePhysicalPath += "\\";
            }

            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(savePhysicalPath))
            {
                Directory.CreateDirectory(savePhysicalPath);
            }

            //创建随机物理文件名
            StringBuilder RndFileName = new StringBuilder();
            // A caller-given name is used as it stands; otherwise CreateFileName supplies a
            // timestamp followed by randomLength digits.
            if (!string.IsNullOrEmpty(filename))
                RndFileName = RndFileName.Append(filename);
            else
                RndFileName = CreateFileName(randomLength);
            // The original extension keeps its dot and its case, for example name + ".JPG".
            string saveFileName = RndFileName.Append(Path.GetExtension(postFile.FileName)).ToString();
            //保存文件
            string fileSaveName = savePhysicalPath + saveFileName;
            // The original is written before any thumbnail work, so if a thumbnail step throws,
            // the original stays on disk and the exception reaches the caller.
            postFile.SaveAs(fileSaveName);


            // On success errresult holds only the file name, not the folder; on failure it holds
            // the message instead.
            errresult = saveFileName;
            //处理生成缩略图
            if (isThumbnail)
            {
                // Thumbnails are made from the saved file, and every size row uses the same crop
                // values.
                CreatwMakeThumbnail(fileSaveName, sizeThumbnail, saveType, cutX, cutY, cutWidth, cutHeight);
            }

            return true;
        }

        /// <summary>
        /// 创建随机文件名
        /// </summary>
        /// <param name="randomLength"></param>
        /// <returns></returns>
        public static StringBuilder CreateFileName(int? randomLength)
        {
            // The base name is an 18-digit local timestamp that goes down to ten-thousandths of a
            // second.
            StringBuilder fileName = new StringBuilder(DateTime.Now.ToString("yyyyMMddHHmmssffff"));

            // null, or a count of zero or less, adds no digits; randomLength 3, for example,
            // appends three digits from 0 to 9.
            if (randomLength != null)
            {
                // One Random instance supplies all the digits of this call.
                Random Random = new Random();
                while (randomLength > 0)
                {
                    fileName.Append(Random.Next(0, 10));

                    randomLength--;
                }
            }

            return fileName;
        }

        /// <summary>
        /// 获取指定尺寸的缩略小图名称
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public static string GetThumbnailName(string filePath, int width, int height)
        {
            string extension = Path.GetExtension(filePath);
            // The size suffix is inserted before the last occurrence of the extension, so width
            // 100 and height 80 turn img/a.jpg into img/a-100-80.jpg; WebHelpers.DomainFile is
            // then prefixed.
            return WebHelpers.DomainFile + filePath.Insert(filePath.LastIndexOf(extension), string.Format("-{0}-{1}", width, height));
        }


        /// <summary>
        /// Prefixes WebHelpers.DomainFile to the stored path without adding any size suffix.
        /// </summary>
        public static string GetThumbnailName(string filePath)
        {
            return WebHelpers.DomainFile + filePath;
        }

        #region 生成缩略图

        /// <summary>
        /// 生成缩略图
        /// </summary>
        public static void CreatwMakeThumbnail(string imagePath, int?[,] sizeThumbnail, SaveTypeEnum saveType, int? cutX, int? cutY, int? cutWidth, int? cutHeight)
        {
            // Each row of the size table produces one output file; rows are processed in order,
            // and each MakeThumbnail call reopens the source image.
            int rows = sizeThumbnail.GetUpperBound(0) + 1;

            for (int i = 0; i < rows; i++)
            {
                // .Value relies on UploadFile's null check, or on a caller that fills every cell.
                int width = sizeThumbnail[i, 0].Value;
                int height = sizeThumbnail[i, 1].Value;

                MakeThumbnail(imagePath, width, height, saveType, cutX, cutY, cutWidth, cutHeight);
            }
        }

        /// <summary>
        /// 生成指定尺寸的缩略图
        /// </summary>
        /// <param name="imagePath">原图路径</param>
        /// <param name="toWidth">缩略图的宽度</param>
        /// <param name="toHeight">缩略图的高度</param>
        private static void MakeThumbnail(string imagePath, int toWidth, int toHeight, SaveTypeEnum saveType, int? cutX, int? cutY, int? cutWidth, int? cutHeight)
        {

            // Image.FromFile keeps the source file locked until the image is disposed in the
            // finally block.
            Image image = Image.FromFile(imagePath);
            // The output path comes from FormatExtension, given the size pair and the source path.
            string tbImgPath = WebHelper.CommonImageSize.ImagesRuleComm.FormatExtension(new[] { toWidth, toHeight }, imagePath);  //缩略图路径



            // tocutX, tocutY, toCutWidth and toCutHeight form the destination rectangle on the
            // canvas; cutX, cutY, cutWidth and cutHeight form the source rectangle; toWidth and
            // toHeight are the canvas size.
            int tocutX = 0;   //需在图片中需要切除坐标
            int tocutY = 0;   //需在图片中需要切除坐标


            // By default the source rectangle is stretched over the whole canvas, which is the
            // layout CutSave keeps.
            int toCutWidth = toWidth;//切图的宽度
            int toCutHeight = toHeight;//切图的高度


            int imageWidth = image.Width; 
            int imageHeight = image.Height;

            // The automatic layout runs only when at least one of the four crop values is missing;
            // when all four are given they serve directly as the source rectangle.
            if (!cutX.HasValue || !cutY.HasValue || !cutWidth.HasValue || !cutHeight.HasValue)
            {  //未设置待截取坐标与宽高,用客户端最小尺寸
                // The image must be strictly smaller in both directions and is then never
                // enlarged: 100x50 into 200x200 is drawn unscaled at offset (50, 75), and under
                // None the canvas later shrinks to 100x50.
                if (imageWidth < toWidth && imageHeight < toHeight)//图片的宽与高均比要生成的小图尺寸小
                {
                    cutWidth = imageWidth;
                    cutHeight = imageHeight;
                    cutX = cutY = 0;

                    //小图内部未被图占据位置(空白)的坐标x与y
                    tocutX = (toWidth - imageWidth) / 2;
                    tocutY = (toHeight - imageHeight) / 2;


                    toCutWidth = imageWidth;
                    toCutHeight = imageHeight;

                }
                else
                {
                    // 如果宽度大高度小或宽度小高度大则按照大的算
                    double cutImageWH, imageWH;
                    // These are per-axis ratios of source size to target size.
                    cutImageWH = (double)imageWidth / toWidth;
                    imageWH = (double)imageHeight / toHeight;


                    // True when the image is proportionally taller than the target; 800x1200 into
                    // 200x200, for example, gives 4 < 6.
                    if (cutImageWH < imageWH)
                    {  //宽度相对较大用宽度
                        if (saveType == SaveTypeEnum.CutSave)//裁剪
                        {
                            // Keeps the full width and a centred band with the target's
                            // proportions: 800x1200 into 200x200 takes 800x800 starting at y =
                            // 200.
                            cutWidth = imageWidth;
                            cutHeight = (int)(toHeight * cutImageWH);
                            cutX = 0;
                            cutY = (imageHeight - cutHeight) / 2;
                        }
                        if (saveType == SaveTypeEnum.FillWhite)//填充空白
                        {
                            // Here cutWidth and cutHeight mean the drawn size, not a source area:
                            // 800x1200 fits as 133x200, and the FillWhite block below centres it
                            // at x = 33.
                            cutHeight = toHeight;
                            cutWidth = (int)(imageWidth / imageWH);
                            cutX = 0;
                            cutY = 0;
                        }
                        if (saveType == SaveTypeEnum.None)//直接压缩
                        {
                            // Gives the same fitted size as FillWhite, but the None block below
                            // turns it into the canvas size, so no padding is added.
                            cutHeight = toHeight;
                            cutWidth = (int)(imageWidth / imageWH);
                            cutX = 0;
                            cutY = 0;
                        }


                    }
                    else
                    {  //宽度相对较小,用高度
                        if (saveType == SaveTypeEnum.CutSave)//裁剪
                        {
                            // The image is proportionally wider than the target, or equal: this
                            // keeps the full height and a centred band, so 1200x800 into 200x200
                            // takes 800x800 starting at x = 200.
                            cutWidth = (int)(toWidth * imageWH);
                            cutHeight = imageHeight;
                            cutX = (imageWidth - cutWidth) / 2;
                            cutY = 0;
                        }
                        if (saveType == SaveTypeEnum.FillWhite)//填充空白
                        {
                            // Fits by width: 1200x800 into 200x200 gives 200x133, which the block
                            // below centres at y = 33.
                            cutHeight = (int)(imageHeight / cutImageWH);
                            cutWidth = toWidth;
                            cutX = 0;
                            cutY = 0;
                        }
                        if (saveType == SaveTypeEnum.None)//直接压缩
                        {
                            // Same as FillWhite; for the 1200x800 example the canvas later becomes
                            // 200x133.
                            cutHeight = (int)(imageHeight / cutImageWH);
                            cutWidth = toWidth;
                            cutX = 0;
                            cutY = 0;
                        }
                    }
                }
            }

            // Turns the fitted size into a centred destination and sets the source size to the
            // full image, while the source origin stays at cutX and cutY.
            if (saveType == SaveTypeEnum.FillWhite)//填充空白
            {

                tocutX = (toWidth - cutWidth.Value) / 2;
                tocutY = (toHeight - cutHeight.Value) / 2;

                toCutWidth = cutWidth.Value;
                toCutHeight = cutHeight.Value;

                cutWidth = imageWidth;
                cutHeight = imageHeight;
            }

            // Draws at the origin and shrinks the canvas to the fitted size, so the output keeps
            // the source's aspect ratio.
            if (saveType == SaveTypeEnum.None)//直接压缩
            {

                tocutX = 0;
                tocutY = 0;

                toCutWidth = cutWidth.Value;
                toCutHeight = cutHeight.Value;

                toWidth = toCutWidth;
                toHeight = toCutHeight;

                cutWidth = imageWidth;
                cutHeight = imageHeight;
            }


            // Bitmap needs both dimensions to be at least 1: under None, 1000x2 into 100x100 fits
            // to 100x0, which becomes 100x1 here.
            if (toHeight < 1) toHeight = 1;
            if (toWidth < 1) toWidth = 1;

            //生成新图
            //新建一个bmp图片
            Image newImage = new Bitmap(toWidth, toHeight);

            //------------新建一个画板---

            Graphics canvas = Graphics.FromImage(newImage);
            // High-quality compositing, bicubic interpolation and smoothing trade speed for
            // smoother downscaling.
            canvas.CompositingQuality = CompositingQuality.HighQuality;
            canvas.InterpolationMode = InterpolationMode.HighQualityBicubic;
            canvas.SmoothingMode = SmoothingMode.HighQuality;


            //用白色涂满
            string extension = Path.GetExtension(imagePath);
            // PNG output keeps a transparent background around the drawn area; every other format
            // gets white, which is where FillWhite's padding shows.
            if (string.Compare(extension, ".png", true) == 0)
            {
                canvas.Clear(Color.Transparent);
            }
            else
            {
                canvas.Clear(Color.White);
            }

            //上面的矩角是实际指定绘制图的开始x,y坐标与画布的宽高,
            //第一个矩角是用在画布上绘制图片的开始位置与绘制出图片的的宽高
            //色二个矩角是截取原图的开始坐标与宽高
            canvas.DrawImage(image, new Rectangle(tocutX, tocutY, toCutWidth, toCutHeight),
                      new Rectangle(cutX.Value, cutY.Value, cutWidth.Value, cutHeight.Value),
                      GraphicsUnit.Pixel);

            try
            {
                //保存缩略图
                switch (extension.ToLower())
                {
                    // The output format follows the source extension, and any extension not listed
                    // is saved as JPEG.
                    case ".jpg":
                    case ".jpeg": newImage.Save(tbImgPath, ImageFormat.Jpeg); break;
                    case ".bmp": newImage.Save(tbImgPath, ImageFormat.Bmp); break;
                    case ".png": newImage.Save(tbImgPath, ImageFormat.Png); break;
                    case ".gif": newImage.Save(tbImgPath, ImageFormat.Gif); break;
                    //保存图片
                    default: newImage.Save(tbImgPath, ImageFormat.Jpeg); break;
                }

            }
            catch
            {
                throw;
            }
            finally
            {
                //释放资源
                image.Dispose();

                // Disposing in finally releases the source file lock and the GDI+ objects even
                // when Save throws.
                newImage.Dispose();

                canvas.Dispose();
            }
        }
        #endregion

        #region 下载服务器上的文件
        /// <summary>
        /// 下载服务器上的文件
        /// </summary>
        /// <param name="fileURL"></param>
        /// <param name="filePath"></param>
        public static void DownLoadFile(string fileURL, string filePath)
        {
            // Declared outside the try so that the finally block can close the file even if
            // reading the response fails partway.
            FileStream stream = null;
            try
            {
                // GetResponse throws on failure before any local file has been created.
                WebRequest request = WebRequest.Create(fileURL);
                using (WebResponse response = request.GetResponse())
                using (Stream file = response.GetResponseStream())
                {
                    // FileMode.Create overwrites any existing file at filePath.
                    stream = new FileStream(filePath, System.IO.FileMode.Create);
                    byte[] wby = new byte[4096];
                    // Copies in chunks of up to 4096 bytes until Read returns 0 at the end of the
                    // response stream.
                    int osize = file.Read(wby, 0, wby.Length);
                    while (osize > 0)
                    {
                        stream.Write(wby, 0, osize);
                        osize = file.Read(wby, 0, wby.Length);
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (stream != null) stream.Close();
            }
        }
        #endregion
        #region 通过HTTP来下载一个文件
        /// <summary>
        /// 通过HTTP来下载一个文件
        /// </summary>
        /// <param name="fileURL">文件在服务器上的地址</param>
        /// <param name="fileName">文件的名称</param>
        public static void HttpDownLoadFile(string fileURL, string fileName)
        {
            HttpContext context = HttpContext.Current;
            // With buffering on, Clear drops any output already queued, so only the file bytes
            // follow the headers.
            context.Response.Buffer = true;
            context.Response.Clear();
            // The file name is URL-encoded as UTF-8 so that non-ASCII names survive in the header.
            context.Response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(fileName, Encoding.GetEncoding("UTF-8")) + ";");
            context.Response.ContentType = "application/octet-stream";
            Stream myStream = null;

            try
            {
                // fileURL is a virtual path mapped to disk, and FileShare.Read lets other readers
                // open the file at the same time.
                myStream = new FileStream(context.Server.MapPath(fileURL), System.IO.FileMode.Open, FileAccess.Read, FileShare.Read);
                // For an empty file only the headers are set, and the request is not ended here.
                if (myStream.Length != 0)
                {
                    // The whole file is loaded into one buffer sized to its length.
                    byte[] fileBuffer = new byte[myStream.Length];
                    myStream.Read(fileBuffer, 0, fileBuffer.Length);
                    context.Response.BinaryWrite(fileBuffer);
                    context.Response.Flush();
                    // In classic ASP.NET, Response.End stops the request by throwing; the finally
                    // block still closes the stream.
                    context.Response.End();
                }
            }
            finally
            {
                if (myStream != null)
                {
                    myStream.Close();
                    myStream.Dispose();
                }
            }
        }
        #endregion
        #region 得到文件扩展名
        /// <summary>
        /// 得到文件扩展名
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetFileExtends(string fileName)
        {
            string ret = null;
            // A dot at index 0 counts as none, so .config returns null; archive.tar.gz returns gz
            // without the dot, and a trailing dot returns an empty string.
            if (fileName.IndexOf('.') > 0)
            {
                string[] names = fileName.Split('.');
                ret = names[names.Length - 1];
            }
            return ret;
        }
        #endregion
        #region 根据绝对路径得到文件名称
        /// <summary>
        /// 根据绝对路径得到文件名称
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetFileName(string url)
        {
            if (url == null)
            {
                return "";
            }
            // Keeps the text after the last forward slash and before the first question mark, so
            // img/a.png?v=2 gives a.png; backslashes do not split.
            String[] parts = url.Split('/');
            String lastPart = parts[parts.Length - 1];
            return lastPart.Split('?')[0];
        }
        #endregion
        #region  判断文件是否存在
        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static bool FileExists(string filename)
        {
            // Returns false for a folder path.
            return File.Exists(filename);
        }
        #endregion
        #region 获取strPath的物理路径
        /// <summary>
        /// 获取strPath的物理路径
        /// </summary>
        /// <param name="strPath">相对路径</param>
        /// <returns>物理路径</returns>
        public static string GetAbsPath(string strPath)
        {
            // Inside a web request MapPath maps the path; otherwise it is joined to the
            // application base folder, and Path.Combine returns a rooted strPath unchanged.
            if (HttpContext.Current != null)
            {
                return HttpContext.Current.Server.MapPath(strPath);
                
            }
            //non-asp.net app
            return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strPath);
        }
        #endregion

        #region 写入文件
        /// <summary>
        /// Overwrites the file using GB2312 and adds a line break after the content.
        /// </summary>
        public static void WriteFile(string writepath, string content)
        {
            using (StreamWriter sw = new StreamWriter(writepath, false, Encoding.GetEncoding("GB2312")))
            {
                sw.WriteLine(content);
                sw.Flush();
                sw.Close();
            }
        }
        #endregion

        #region 读取文件
        /// <summary>
        /// Lines are joined with no separator, so text written by WriteFile comes back without its
        /// line breaks.
        /// </summary>
        public static string ReadFile(string readpath)
        {
            StringBuilder sb = new StringBuilder();
            using (StreamReader sr = new StreamReader(readpath, Encoding.GetEncoding("GB2312")))
            {
                string tempstring;
                while ((tempstring = sr.ReadLine()) != null)
                    sb.Append(tempstring);

                sr.Close();
            }

            return sb.ToString();
        }
        #endregion

        #region 删除文件
        public static void DeleteFile(string url)
        {
            // File.Delete does nothing when the file is missing, but throws when its folder does
            // not exist.
            File.Delete(url);
        }
        #endregion

        #region 删除文件夹及文件
        /// <summary>
        /// Deletes aimPath and everything under it, returning false instead of throwing on any
        /// error; both containDir branches list files and folders alike, and containDir is only
        /// passed down.
        /// </summary>
        public static bool DeleteDirAll(string aimPath, bool containDir)
        {
            try
            {
                // An empty aimPath fails at this index, so the method returns false.
                if (aimPath[aimPath.Length - 1] != Path.DirectorySeparatorChar)
                {
                    aimPath += Path.DirectorySeparatorChar;
                }
                String[] fileList = null;
                if (containDir)
                {
                    fileList = Directory.GetFileSystemEntries(aimPath);
                }
                else
                {
                    fileList = Directory.GetFileSystemEntries(aimPath);
                }
                // Entries are handled in listing order: a subfolder through recursion, which also
                // removes it, and a file directly.
                foreach (string file in fileList)
                {
                    if (Directory.Exists(file))
                    {
                        DeleteDirAll(aimPath + Path.GetFileName(file), containDir);
                    }
                    else
                    {
                        File.Delete(aimPath + Path.GetFileName(file));
                    }
                }
                // The recursive delete then removes aimPath itself, so on success the folder never
                // remains.
                Directory.Delete(aimPath, true);
            }
            catch
            {
                return false;
            }
            return true;

        }
        #endregion

        /// <summary>
        /// 将文件夹(包括下级子文件)从用户的硬盘上复制到临时目录下
        /// </summary>
        /// <param name="srcPath">文件夹在用户硬盘的路 径</param>
        /// <param name="aimPath">文件夹在临时目录下的路径</param>
        /// <param name="containDir">是否包含目录  为true包括，为false只允许文件？</param>
        public static void CopyDirAll(string srcPath, string aimPath, bool containDir)
        {
            // An empty aimPath throws here; unlike DeleteDirAll, errors reach the caller.
            if (aimPath[aimPath.Length - 1] != Path.DirectorySeparatorChar)
            {
                aimPath += Path.DirectorySeparatorChar;
            }

            // An existing target is wiped and recreated first, so anything already there is lost,
            // even files that srcPath lacks.
            if (!Directory.Exists(aimPath))
            {
                Directory.CreateDirectory(aimPath);
            }
            else
            {
                DirectoryInfo dirInfo = new DirectoryInfo(aimPath);
                dirInfo.Delete(true);
                Directory.CreateDirectory(aimPath);
            }

            //将文件复制到 aimPath 目录下
            String[] fileList = null;
            // With containDir false only top-level files are copied and subfolders are skipped;
            // true copies the whole tree through recursion.
            if (containDir)
            {
                fileList = Directory.GetFileSystemEntries(srcPath);
            }
            else
            {
                fileList = Directory.GetFiles(srcPath);
            }

            // File.Copy overwrites, and each subfolder goes through the same wipe-and-recreate
            // step.
            foreach (string file in fileList)
            {
                // 判断是否为文件夹
                if (Directory.Exists(file))
                {
                    // 递归调用本方法
                    CopyDirAll(file, aimPath + Path.GetFileName(file), containDir);
                }
                else//文件copy
                {
                    // 直接复制
                    File.Copy(file, aimPath + Path.GetFileName(file), true);
                }
            }
        }

        #region   增加图片水印
        /// <summary>   
        /// 增加图片水印   
        /// </summary>   
        /// <param name="oldpath">旧图片</param>   
        /// <param name="newpath">新图片</param>   
        /// <param name="wmtType">水印类型</param>   
        /// <param name="sWaterMarkContent">水印的文字或图片路径</param>   
        /// <param name="_watermarkPosition">水印的位置</param>   
        /// <param name="_watermarkColor">水印文字的颜色</param>   
        public static void AddWaterMark(string oldpath, string newpath,
                                        WaterMarkType wmtType,
                                        string sWaterMarkContent,
                                        WaterMarkPosition _watermarkPosition,
                                        Color _watermarkColor)
        {
            // Any failure deletes newpath so that no half-written image stays behind, then
            // rethrows.
            try
            {
                // The source is redrawn onto a 24-bit RGB canvas cleared to white, so transparent
                // areas turn white and the output has no alpha.
                using (System.Drawing.Image img = System.Drawing.Image.FromFile(oldpath))
                using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(img.Width, img.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
                {
                    g.Clear(System.Drawing.Color.White);
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                    g.DrawImage(img, 0, 0, img.Width, img.Height);
                    // For ImageMark sWaterMarkContent is a file path, for TextMark it is the text
                    // itself; any other type saves the redrawn image without a watermark.
                    switch (wmtType)
                    {
                        case WaterMarkType.ImageMark:
                            addWatermarkImage(g, sWaterMarkContent, _watermarkPosition, img.Width, img.Height);
                            break;
                        case WaterMarkType.TextMark:
                            addWatermarkText(g, sWaterMarkContent, _watermarkPosition, img.Width, img.Height, _watermarkColor);
                            break;
                    }
                    // The save happens while img is still open, so the source file stays locked
                    // during it.
                    bmp.Save(newpath);
                }
            }
            catch
            {
                //防止黑图
                if (File.Exists(newpath))
                {
                    File.Delete(newpath);
                }
                throw;
            }
        }
        #endregion

        #region   增加文本水印

        /// <summary>
        /// 增加文本水印
        /// </summary>
        private static void addWatermarkText(System.Drawing.Graphics picture, string _watermarkText,
                                             WaterMarkPosition _watermarkPosition,
                                             int _width, int _height,
                                             System.Drawing.Color _watermarkColor)
        {
            //常用的英文字体大小       
            int[] sizes = new int[] { 32, 30, 28, 26, 24, 22, 20, 18, 16, 14, 12, 10, 8, 6, 4 };

            // Font sizes are tried from 32 points down to 4, and the first whose measured width is
            // narrower than the picture wins; if none fits, size 4, the last one tried, is kept.
            System.Drawing.Font crFont = null;

            System.Drawing.SizeF crSize = new System.Drawing.SizeF();

            //字体大小从大向小试探,只要有一个字体合适就停止       
            for (int i = 0; i < sizes.Length; i++)
            {
                // Each rejected font is disposed before the next one is created, and the chosen
                // font lives until drawing is done.
                if (crFont != null) crFont.Dispose();
                crFont = new System.Drawing.Font("Arial Black", sizes[i], System.Drawing.FontStyle.Bold);

                crSize = picture.MeasureString(_watermarkText, crFont);

                // Both widths are truncated to ushort before they are compared.
                if ((ushort)crSize.Width < (ushort)_width)
                    break;
            }

            //背景图宽度和文字大小

            int picturewidth = (int)crSize.Width + 3;

            // The 3-pixel margin leaves room for the shadow copies, which are offset by up to 2
            // pixels.
            int pictureheight = (int)crSize.Height + 3;

            //生成背景Bitmap图象满足以上宽度和文字大小的要求

            System.Drawing.Bitmap bmpOut = new System.Drawing.Bitmap(picturewidth,
                pictureheight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            // The 32-bit ARGB bitmap starts fully transparent, so only the text pixels show when
            // it is merged onto the picture.
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmpOut);

            System.Drawing.PointF TextPos = new System.Drawing.PointF(0, 0);

            //使用灰色在DrawString的时候做偏移虚拟文本阴影     
            System.Drawing.Brush shadowBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255,
                System.Drawing.Color.Black));

            // Both brushes are opaque black; the five offset draws build a shadow below and to the
            // right of the text.
            System.Drawing.Brush outerShadowBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255,
                System.Drawing.Color.Black));

            //在指定位置画阴影背景文字

            g.DrawString(_watermarkText, crFont, shadowBrush, TextPos.X, TextPos.Y + 1);

            g.DrawString(_watermarkText, crFont, shadowBrush, TextPos.X + 1, TextPos.Y);

            g.DrawString(_watermarkText, crFont, outerShadowBrush, TextPos.X + 1, TextPos.Y + 1);

            g.DrawString(_watermarkText, crFont, outerShadowBrush, TextPos.X, TextPos.Y + 2);

            g.DrawString(_watermarkText, crFont, outerShadowBrush, TextPos.X + 2, TextPos.Y);

            shadowBrush.Dispose();

            outerShadowBrush.Dispose();

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            //在指定位置画使用指定颜色前景文字         
            System.Drawing.Brush foreBrush = new System.Drawing.SolidBrush(_watermarkColor);
            // The coloured text is drawn last, at the origin, on top of the shadow.
            g.DrawString(_watermarkText, crFont, foreBrush, TextPos.X, TextPos.Y, System.Drawing.StringFormat.GenericDefault);
            g.Save();

            g.Dispose();

            foreBrush.Dispose();

            crFont.Dispose();

            // The text bitmap then goes through the same scaling, fading and placement as an image
            // watermark.
            addWatermarkImage(picture, bmpOut,
                _watermarkPosition, _width, _height);

            bmpOut.Dispose();
        }

        #endregion

        #region   增加图片水印

        /// <summary>
        /// 增加图片水印
        /// </summary>
        private static void addWatermarkImage(System.Drawing.Graphics picture, System.Drawing.Image iTheImage,
                                              WaterMarkPosition _watermarkPosition,
                                              int _width, int _height)
        {
            // Works on a copy, so the caller's image stays untouched and can be disposed
            // separately.
            System.Drawing.Image img = new System.Drawing.Bitmap(iTheImage);



            System.Drawing.Imaging.ImageAttributes imgAttributes = new System.Drawing.Imaging.ImageAttributes();

            System.Drawing.Imaging.ColorMap colorMap = new System.Drawing.Imaging.ColorMap();

            // Opaque pure green is remapped to fully transparent, so pixels of that colour act as
            // a cut-out.
            colorMap.OldColor = System.Drawing.Color.FromArgb(255, 0, 255, 0);

            colorMap.NewColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);

            System.Drawing.Imaging.ColorMap[] remapTable = { colorMap };

            imgAttributes.SetRemapTable(remapTable, System.Drawing.Imaging.ColorAdjustType.Bitmap);

            // The matrix is the identity except for 0.3 on the alpha row, which multiplies every
            // pixel's alpha by 0.3 and draws the watermark at 30% opacity.
            float[][] colorMatrixElements = {  
                    new float[] {1f,0f,0f,0f,0f},
                    new float[] {0f,1f,0f,0f,0f},
                    new float[] {0f,0f,1f,0f,0f},
                    new float[] {0f,0f,0f,0.3f,0f},
                    new float[] {0f,0f,0f,0f,1f}
                };

            System.Drawing.Imaging.ColorMatrix wmColorMatrix = new System.Drawing.Imaging.ColorMatrix(colorMatrixElements);

            imgAttributes.SetColorMatrix(wmColorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);

            int x = 0;

            int y = 0;

            int newWidth = 0;

            int newHeight = 0;

            // The mark is scaled to at most a quarter of the picture along the limiting axis, and
            // _height / 4 uses integer division, so 401 / 4 gives 100.
            double dWaterMarkZoomScale = 1;



            // The mark keeps its natural size only when the picture is more than four times larger
            // in both directions; exact multiples fall through to the last branch.
            if (_width > img.Width * 4 && _height > img.Height * 4)
            {
                dWaterMarkZoomScale = 1;
            }
            else if (_width > img.Width * 4 && _height < img.Height * 4)
            {
                // For a picture that is wide but short, 1000x400 with a 200x200 mark gives a scale
                // of 100 / 200 = 0.5.
                dWaterMarkZoomScale = Convert.ToDouble(_height / 4) / Convert.ToDouble(img.Height);
            }
            else if (_width < img.Width * 4 && _height > img.Height * 4)
            {
                dWaterMarkZoomScale = Convert.ToDouble(_width / 4) / Convert.ToDouble(img.Width);
            }
            else
            {
                // When neither direction exceeds four times, the mark is scaled by height if the
                // picture is relatively wider than the mark, and by width otherwise.
                if (_width * img.Height > _height * img.Width)
                {
                    dWaterMarkZoomScale = Convert.ToDouble(_height / 4) / Convert.ToDouble(img.Height);
                }
                else
                {
                    dWaterMarkZoomScale = Convert.ToDouble(_width / 4) / Convert.ToDouble(img.Width);
                }
            }

            // 20 pixels are added after scaling, so the 0.5 example draws at 120x120, and a 100x50
            // mark at natural size draws at 120x70.
            newWidth = Convert.ToInt32(img.Width * dWaterMarkZoomScale) + 20;

            newHeight = Convert.ToInt32(img.Height * dWaterMarkZoomScale) + 20;



            // Each corner keeps a 10-pixel margin, and a position not listed leaves x and y at 0.
            switch (_watermarkPosition)
            {
                case WaterMarkPosition.WMP_Left_Top:
                    x = 10;
                    y = 10;
                    break;
                case WaterMarkPosition.WMP_Left_Bottom:
                    x = 10;
                    y = _height - newHeight - 10;
                    break;
                case WaterMarkPosition.WMP_Right_Top:
                    x = _width - newWidth - 10;
                    y = 10;
                    break;
                case WaterMarkPosition.WMP_Right_Bottom:
                    // On a 1000x1000 picture, a 120x70 mark is placed at (870, 920).
                    x = _width - newWidth - 10;
                    y = _height - newHeight - 10;
                    break;
            }

            // The whole mark is stretched into the target rectangle, with the green remap and the
            // 30% alpha set above.
            picture.DrawImage(img, new System.Drawing.Rectangle(x, y, newWidth, newHeight),   //这个矩形的意思大概是得到水印图及其在置于画板上的开始位置
                                                                              // 与其需要呈现的宽与高，最后一个是画出水印图    
                0, 0, img.Width, img.Height, System.Drawing.GraphicsUnit.Pixel, imgAttributes);



            img.Dispose();

            imgAttributes.Dispose();
        }

        #endregion

        #region   增加图片水印
        /// <summary>
        /// 增加图片水印
        /// </summary>
        private static void addWatermarkImage(System.Drawing.Graphics picture, string WaterMarkPicPath, WaterMarkPosition _watermarkPosition, int _width, int _height)
        {
            //图片格式没有进行检查


            using (System.Drawing.Image img = new System.Drawing.Bitmap(WaterMarkPicPath))
            {
                // The loaded file is disposed after drawing, since the callee draws from its own
                // copy.
                addWatermarkImage(picture, img, _watermarkPosition, _width, _height);
            }
        }
        #endregion

        #region ##保存图片
        /// <summary>
        /// ##保存图片
        /// </summary>
        private static void SaveImage(System.Drawing.Image image, string savePath, System.Drawing.Imaging.ImageCodecInfo ici)
        {

            System.Drawing.Imaging.EncoderParameters Params = new System.Drawing.Imaging.EncoderParameters(1);

            // Quality 90 applies to encoders that honour it, such as JPEG.
            Params.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 90L);
            // The caller supplies the codec, and GetCodecInfo can find one from a MIME type.
            image.Save(savePath, ici, Params);

            Params.Dispose();
        }
        #endregion

        #region ##获取图片编码信息
        /// <summary>
        /// ##获取图片编码信息
        /// </summary>
        private static System.Drawing.Imaging.ImageCodecInfo GetCodecInfo(string mimeType)
        {
            System.Drawing.Imaging.ImageCodecInfo[] CodecInfo = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
            foreach (System.Drawing.Imaging.ImageCodecInfo ici in CodecInfo)
            {
                // MIME types are compared exactly and case-sensitively, as in "image/jpeg", and
                // null is returned when no installed encoder matches.
                if (ici.MimeType == mimeType) return ici;
            }
            return null;
        }
        #endregion

        #region   enum WaterMarkType

        /// <summary>
        /// Selects AddWaterMark's branch: text drawn as a shadowed bitmap, or an image loaded from
        /// a path.
        /// </summary>
        public enum WaterMarkType
        {
            TextMark = 0, ImageMark = 1
        }

        #endregion

        #region   enum WaterMarkPosition

        /// <summary>
        /// The corner where addWatermarkImage places the mark, 10 pixels in from the picture edges.
        /// </summary>
        public enum WaterMarkPosition
        {
            WMP_Left_Top = 0,

            WMP_Left_Bottom = 1,

            WMP_Right_Top = 2,

            WMP_Right_Bottom = 3
        }

        #endregion
    }
}
