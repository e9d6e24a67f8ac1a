/*
 * Exercises FileHelper uploads, thumbnails, watermarks, downloads and plain file helpers against
 * real temporary folders and pictures drawn in memory with System.Drawing. Uploads go through
 * Post, which builds a multipart body by hand and passes it to Site.Request so that
 * HttpContext.Current.Request.Files holds the file; those tests run inside Site.Run. Saved
 * pictures are read back with SizeOf or Bitmap to check sizes and pixel colours. Each folder is
 * unique per call and is left in place afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Comm.Helper.WebHelper.CommonImageSize;
using Xunit;

namespace Comm.Helper.Tests
{
    public class FileTests
    {
        /// <summary>
        /// A GUID in N form gives each call its own empty folder under the temp path, so tests
        /// running in parallel do not share files.
        /// </summary>
        private static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "comm-helper-" + Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>
        /// Fills the whole picture with one colour and encodes it in the given format, so later
        /// pixel checks know which colour to look for.
        /// </summary>
        private static byte[] Picture(int width, int height, ImageFormat format, Color color)
        {
            using (Bitmap bitmap = new Bitmap(width, height))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (MemoryStream stream = new MemoryStream())
            {
                graphics.Clear(color);
                bitmap.Save(stream, format);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// 以 multipart 请求上传一个文件，返回请求中的 HttpPostedFile
        /// </summary>
        private static HttpPostedFile Post(string fileName, byte[] content)
        {
            MemoryStream body = new MemoryStream();
            // The boundary is the literal b. The part header names the form field file and carries
            // the given file name, so the extension checks see that name.
            byte[] head = Encoding.UTF8.GetBytes("--b\r\nContent-Disposition: form-data; name=\"file\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            byte[] tail = Encoding.UTF8.GetBytes("\r\n--b--\r\n");
            body.Write(head, 0, head.Length);
            body.Write(content, 0, content.Length);
            body.Write(tail, 0, tail.Length);
            // The content type names the same boundary b that frames the body.
            Site.Request(null, "multipart/form-data; boundary=b", body.ToArray());
            // Only one part is posted, so the file is at index 0.
            return HttpContext.Current.Request.Files[0];
        }

        private static Size SizeOf(string path)
        {
            // Image.FromFile keeps the file locked until it is disposed, so the using block
            // releases it before the test goes on.
            using (Image image = Image.FromFile(path))
            {
                return image.Size;
            }
        }

        [Fact]
        public void UploadSavesTheFileAndItsCutThumbnails() => Site.Run(() =>
        {
            string folder = NewFolder(), name;
            HttpPostedFile file = Post("photo.jpg", Picture(200, 100, ImageFormat.Jpeg, Color.Red));
            // The allowed list mixes png and JPG, so the extension check is expected to ignore
            // case. Each row of the size array is a width and height pair, and the thumbnails are
            // expected to be named with -width-height before the extension.
            Assert.True(FileHelper.UploadFile(file, folder, new[] { "png", "JPG" }, true, new int?[,] { { 50, 50 }, { 40, 20 } }, out name, SaveTypeEnum.CutSave, null, null, null, null));
            // The backslash join means these paths assume Windows separators.
            string saved = folder + "\\" + name;
            Assert.EndsWith(".jpg", name);
            Assert.True(File.Exists(saved));
            // CutSave is expected to give exactly the requested sizes: the 200 by 100 picture
            // becomes 50 by 50 and 40 by 20.
            Assert.Equal(new Size(50, 50), SizeOf(saved.Replace(".jpg", "-50-50.jpg")));
            Assert.Equal(new Size(40, 20), SizeOf(saved.Replace(".jpg", "-40-20.jpg")));
        });

        [Fact]
        public void FillWhiteKeepsTheSizeAndNoneScalesToFit() => Site.Run(() =>
        {
            string folder = NewFolder(), name;
            // The last argument is expected to set the saved file name, since the thumbnail is
            // looked up as white-50-50.jpg.
            Assert.True(FileHelper.UploadFile(Post("photo.jpg", Picture(200, 100, ImageFormat.Jpeg, Color.Red)), folder, null, true, new int?[,] { { 50, 50 } }, out name, SaveTypeEnum.FillWhite, null, null, null, null, "white"));
            using (Bitmap white = new Bitmap(folder + "\\white-50-50.jpg"))
            {
                Assert.Equal(new Size(50, 50), white.Size);
                // FillWhite is expected to scale 200 by 100 down to 50 by 25 and pad the rest with
                // white. That puts the pixel at y 2 in the padding and the centre pixel inside the
                // red picture.
                Assert.True(white.GetPixel(25, 2).GetBrightness() > 0.9f);
                Assert.True(white.GetPixel(25, 25).R > 200 && white.GetPixel(25, 25).G < 60);
            }
            Assert.True(FileHelper.UploadFile(Post("photo.jpg", Picture(200, 100, ImageFormat.Jpeg, Color.Red)), folder, null, true, new int?[,] { { 50, 50 } }, out name, SaveTypeEnum.None, null, null, null, null, "none"));
            // None scales to fit without padding: fitting 200 by 100 into 50 by 50 keeps the 2 to
            // 1 ratio and gives 50 by 25.
            Assert.Equal(new Size(50, 25), SizeOf(folder + "\\none-50-50.jpg"));
        });

        [Fact]
        public void UploadRefusesWithItsMessage() => Site.Run(() =>
        {
            string folder = NewFolder(), error;
            // Each refusal is checked by its message. An empty file is refused as no file chosen.
            Assert.False(FileHelper.UploadFile(Post("a.jpg", new byte[0]), folder, null, out error, SaveTypeEnum.None));
            Assert.Equal("请选择要上传的文件。", error);
            // The third argument is expected to be a limit in KB: 2048 bytes is 2 KB, which is
            // over the limit of 1.
            Assert.False(FileHelper.UploadFile(Post("a.jpg", new byte[2048]), folder, 1, null, false, null, out error, null, SaveTypeEnum.None, null, null, null, null, null));
            Assert.Equal("你选择的上传文件过大，最多不能超过 1 KB.", error);
            Assert.False(FileHelper.UploadFile(Post("a.exe", new byte[10]), folder, new[] { "jpg" }, out error, SaveTypeEnum.None));
            Assert.Equal("你选择的文件类型不被允许。", error);
            // A null in a thumbnail size is expected to be refused, and the message names the
            // empty value.
            Assert.False(FileHelper.UploadFile(Post("a.jpg", new byte[10]), folder, null, true, new int?[,] { { 50, null } }, out error, SaveTypeEnum.CutSave, null, null, null, null));
            Assert.Equal("缩略小图的尺寸有空值", error);
            // None of the four refused uploads may leave a file behind.
            Assert.Empty(Directory.GetFileSystemEntries(folder));
        });

        [Fact]
        public void WaterMarksLandInTheirCorner()
        {
            string folder = NewFolder();
            // A white 200 by 200 base and a black 40 by 40 mark make the marked corner easy to
            // tell apart by pixel colour.
            File.WriteAllBytes(Path.Combine(folder, "old.png"), Picture(200, 200, ImageFormat.Png, Color.White));
            File.WriteAllBytes(Path.Combine(folder, "mark.png"), Picture(40, 40, ImageFormat.Png, Color.Black));
            FileHelper.AddWaterMark(Path.Combine(folder, "old.png"), Path.Combine(folder, "image.png"), FileHelper.WaterMarkType.ImageMark, Path.Combine(folder, "mark.png"), FileHelper.WaterMarkPosition.WMP_Right_Bottom, Color.Red);
            using (Bitmap marked = new Bitmap(Path.Combine(folder, "image.png")))
            {
                // Right-bottom puts the mark near the 200,200 corner, so the pixel at 160,160 is
                // expected to change while the top-left and bottom-left probes stay white.
                Assert.NotEqual(Color.White.ToArgb(), marked.GetPixel(160, 160).ToArgb());
                Assert.Equal(Color.White.ToArgb(), marked.GetPixel(40, 40).ToArgb());
                Assert.Equal(Color.White.ToArgb(), marked.GetPixel(40, 160).ToArgb());
            }
            FileHelper.AddWaterMark(Path.Combine(folder, "old.png"), Path.Combine(folder, "text.png"), FileHelper.WaterMarkType.TextMark, "Mark", FileHelper.WaterMarkPosition.WMP_Left_Top, Color.Red);
            // The text mark is only checked to keep the base size.
            Assert.Equal(new Size(200, 200), SizeOf(Path.Combine(folder, "text.png")));

            // A missing mark image is expected to throw without writing the output file and
            // without touching the source.
            Assert.ThrowsAny<Exception>(() => FileHelper.AddWaterMark(Path.Combine(folder, "old.png"), Path.Combine(folder, "lost.png"), FileHelper.WaterMarkType.ImageMark, Path.Combine(folder, "missing.png"), FileHelper.WaterMarkPosition.WMP_Left_Top, Color.Red));
            Assert.True(File.Exists(Path.Combine(folder, "old.png")));
            Assert.False(File.Exists(Path.Combine(folder, "lost.png")));
        }

        [Fact]
        public void DownLoadFileWritesWhatTheUrlServes()
        {
            // HttpListener prefixes must end with a slash, hence the trailing one.
            string url = "http://127.0.0.1:" + Site.FreePort() + "/";
            byte[] served = { 1, 2, 3, 250 };
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            // Serves exactly one request and closes the response.
            Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                context.Response.OutputStream.Write(served, 0, served.Length);
                context.Response.Close();
            });
            string path = Path.Combine(NewFolder(), "got.bin");
            FileHelper.DownLoadFile(url + "file.bin", path);
            // Stopping the listener leaves nothing to answer, so the second download is expected
            // to fail with a WebException.
            listener.Stop();
            Assert.Equal(served, File.ReadAllBytes(path));
            Assert.Throws<WebException>(() => FileHelper.DownLoadFile(url + "file.bin", path));
        }

        [Fact]
        public void HttpDownLoadFileSendsAnAttachment() => Site.Run(() =>
        {
            // The StringWriter returned by Site.Request is expected to collect the response body.
            StringWriter output = Site.Request();
            File.WriteAllText(HttpContext.Current.Server.MapPath("~/report.txt"), "report data");
            HttpContext.Current.Response.Write("page before");
            // A second read handle with FileShare.Read stays open, so the download must succeed
            // while another reader holds the file.
            using (new FileStream(HttpContext.Current.Server.MapPath("~/report.txt"), FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                FileHelper.HttpDownLoadFile("~/report.txt", "报表 1.txt");
            }
            // Only the file text is expected in the output, so the page before text written
            // earlier must have been cleared.
            Assert.Equal("report data", output.ToString());
            Assert.Equal("application/octet-stream", HttpContext.Current.Response.ContentType);
            // The file name is expected URL-encoded in Content-Disposition and followed by a
            // semicolon.
            Assert.Equal("attachment;filename=" + HttpUtility.UrlEncode("报表 1.txt") + ";", HttpContext.Current.Response.Headers["Content-Disposition"]);
        });

        [Fact]
        public void FileHelpersWriteReadCopyAndDelete()
        {
            string folder = NewFolder(), file = Path.Combine(folder, "a.txt");
            FileHelper.WriteFile(file, "中文\r\n第二行");
            // WriteFile is expected to write GB2312 bytes and add a trailing new line.
            Assert.Equal(Encoding.GetEncoding("GB2312").GetBytes("中文\r\n第二行" + Environment.NewLine), File.ReadAllBytes(file));
            // ReadFile is expected to drop line breaks, both CRLF and bare LF, and join the lines.
            Assert.Equal("中文第二行", FileHelper.ReadFile(file));
            File.WriteAllText(file, "one\ntwo\n");
            Assert.Equal("onetwo", FileHelper.ReadFile(file));

            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "sub", "b.txt"), "b");
            string copy = Path.Combine(NewFolder(), "copy");
            // The true flag is expected to copy subfolders into a target path that does not exist
            // yet.
            FileHelper.CopyDirAll(folder, copy, true);
            Assert.Equal("b", File.ReadAllText(Path.Combine(copy, "sub", "b.txt")));
            Assert.True(FileHelper.FileExists(Path.Combine(copy, "a.txt")));
            Assert.True(FileHelper.DeleteDirAll(copy, true));
            Assert.False(Directory.Exists(copy));

            // GetFileName is expected to drop the query string after the last path segment. A name
            // with no dot gives a null extension.
            Assert.Equal("photo.jpg", FileHelper.GetFileName("http://files.example/up/photo.jpg?v=2"));
            Assert.Equal("jpg", FileHelper.GetFileExtends(FileHelper.GetFileName("http://files.example/up/photo.jpg?v=2")));
            Assert.Null(FileHelper.GetFileExtends("README"));
        }

        [Fact]
        public void ImageAddressesUseTheFileDomain() => Site.Run(() =>
        {
            // With a null domain the default file domain is expected. A given domain replaces it,
            // trailing slash included, and the size suffix goes in before the extension.
            Assert.Equal("http://files.example/up/a-100-100.jpg", ImagesRuleComm.FormatImageUrl(AdminImageSizeRule.AccountImageSize[1], "up/a.jpg", null));
            Assert.Equal("http://cdn.example/up/a-100-100.jpg", ImagesRuleComm.FormatImageUrl(AdminImageSizeRule.AccountImageSize[1], "up/a.jpg", "http://cdn.example/"));
            Assert.Equal("http://files.example/up/a-50-50.jpg", FileHelper.GetThumbnailName("up/a.jpg", 50, 50));
        });
    }
}
