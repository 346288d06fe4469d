/*
 * Works with FTP servers through FtpWebRequest, building each request from a PathModel's full URI
 * and credentials to list, download, upload, delete or rename. List parses each line of a
 * Unix-style LIST reply into an ArquivoFtpModel and stamps it with the listed directory. It can
 * recurse into subdirectories and filters by name last. ListDirectory and ListFile narrow that
 * result by type.
 */
using System;
using System.Net;
using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace MeuFrameWork.CrossCutting
{
    /// <summary>
    /// One listing entry; Date and Time keep the server's text, and Size is 0 when the size field
    /// does not convert to a number.
    /// </summary>
    public class ArquivoFtpModel
    {        
        public ArquivoFtpType Type { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public int Size { get; set; }
        public string PathFull { get => GetPathFull(); }

        public static ArquivoFtpModel New(
            ArquivoFtpType type, 
            string name = null, 
            string path = null, 
            string date = null, 
            string time = null, 
            int size = 0)
        => new ArquivoFtpModel() {
            Type = type,
            Name = name,
            Path = path,
            Date = date,
            Time = time,
            Size = size,
        };

        public ArquivoFtpModel ComPath(string value)
        {
            this.Path = value;
            return this;
        }        

        /// <summary>
        /// Joins only the non-blank parts with '/': Path "in" and Name "a.txt" give "in/a.txt", a
        /// blank Path gives "a.txt"; the host is never included.
        /// </summary>
        string GetPathFull()
        {
            var args = new List<string>();
            if (!string.IsNullOrWhiteSpace(this.Path)) args.Add(this.Path);
            if (!string.IsNullOrWhiteSpace(this.Name)) args.Add(this.Name);
            
            return string.Join("/", args);
        }
    }

    public static class ArquivoFtpModelExtensions
    {
        public static ArquivoFtpModel GetClone(this ArquivoFtpModel value)
        {
            return ArquivoFtpModel.New(value.Type, value.Name, value.Path, value.Date, value.Time, value.Size);
        }
    }

    public static class ArquivoFtp
    {
        /// <summary>
        /// Every request starts passive, binary and keep-alive; host is the full URI including path
        /// and file.
        /// </summary>
        static FtpWebRequest GetRequest(string host, string user, string pass)
        {
            var request = (FtpWebRequest)FtpWebRequest.Create(host);
            request.Credentials = new NetworkCredential(user, pass);
            request.UsePassive = true;
            request.UseBinary = true;
            request.KeepAlive = true;

            return request;
        }

        public static List<ArquivoFtpModel> List(
            CaminhoModel.PathModel model,
            string filter = null,
            bool isSub = false)
        {
            var liArquivos = new List<ArquivoFtpModel>();

            var request = GetRequest(model.ToString(), model.User, model.Pass);
            request.Method = "LIST";
            
            Stream ftpStream;

            using (var response = (FtpWebResponse)request.GetResponse())
            {
                ftpStream = response.GetResponseStream();

                using (var reader = new StreamReader(ftpStream))
                {
                    // Splitting on both CR and LF with RemoveEmptyEntries accepts CRLF or LF
                    // replies and drops blank lines; only entries typed Directory or File are
                    // kept.
                    var liArquivosText = reader.ReadToEnd().Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
                    liArquivos = liArquivosText.ConvertAll(x => x.GetArquivoFtpModel()).Where(x => x.IsAny()).ToList();

                    liArquivos.ForEach(liArquivo => {
                        // Stamping the listed directory lets PathFull locate the entry relative to
                        // the host.
                        liArquivo.ComPath(model.Path);
                    });
                }
            }            

            // Recursion runs before filtering, so every subdirectory is descended even when its
            // own name misses the filter; nested results are appended after this level's entries.
            if (isSub)
            {
                var liDirectories = liArquivos.Where(x => x.IsDirectory()).ToList();
                liDirectories.ForEach(directory =>
                {
                    var pathTemp = StringJoinExtensions.GetJoin("/", model.Path, directory.Name);
                    // Cloning is required because ComPath mutates; changing model itself would
                    // alter the caller's PathModel and the paths built for the remaining
                    // directories.
                    var modelTemp = CaminhoExtensions.GetClone(model).ComPath(pathTemp);
                    List(modelTemp, filter, isSub)
                        .ForEach(itemSub => {
                            liArquivos.Add(itemSub);
                        });
                });
            }

            if (filter.NotEmpty())
            {
                liArquivos = liArquivos.Where(x => IsFilter(x, filter)).ToList();
            }

            return liArquivos;
        }

        public static List<ArquivoFtpModel> ListAny(
            CaminhoModel.PathModel model,
            string filter = null,
            bool isSub = false)
        => List(model, filter, isSub);

        /// <summary>
        /// Type filtering runs after List, so with isSub the whole tree is still walked first.
        /// </summary>
        public static List<ArquivoFtpModel> ListDirectory(
            CaminhoModel.PathModel model,
            string filter = null,
            bool isSub = false)
        => List(model, filter, isSub).Where(IsDirectory).ToList();

        public static List<ArquivoFtpModel> ListFile(
            CaminhoModel.PathModel model,
            string filter = null,
            bool isSub = false)
        => List(model, filter, isSub).Where(IsFile).ToList();

        /// <summary>
        /// Case-sensitive ordinal match; parsed entries always have a non-null Name because it
        /// comes from string.Join.
        /// </summary>
        public static bool IsFilter(this ArquivoFtpModel item, string filter)
        {
            return item.Name.Contains(filter);
        }

        public static bool IsAny(this ArquivoFtpModel item)
        {
            return item.IsDirectory() || item.IsFile();
        }

        public static bool IsDirectory(this ArquivoFtpModel item)
        {
            return item.Type.IsDirectory();
        }

        public static bool IsFile(this ArquivoFtpModel item)
        {
            return item.Type.IsFile();
        }

        /// <summary>
        /// Parses one LIST line by position. Example: "drwxr-xr-x 2 u g 4096 Jan 10 12:34 my dir"
        /// gives Directory from 'd' ('-' gives File, anything else the enum default). The next
        /// three fields are dropped, Date is "Jan 10", Time "12:34" and Size 4096. The remainder,
        /// rejoined with spaces, becomes the Name "my dir". Lines with fewer than eight fields
        /// throw.
        /// </summary>
        public static ArquivoFtpModel GetArquivoFtpModel(this string value)
        {
            var elements = value.AllTrim().GetLista(' ').ToList();
            var type = elements[0].StartsWith("d") ? ArquivoFtpType.Directory : elements[0].StartsWith("-") ? ArquivoFtpType.File : ArquivoFtpType.Any;

            elements.RemoveAt(0);
            elements.RemoveRange(0, 3);

            var date = string.Join(" ", elements.GetRange(1, 2));
            var time = string.Join(" ", elements.GetRange(3, 1));
            elements.RemoveRange(1, 3);

            var size = elements[0];
            elements.RemoveAt(0);

            return new ArquivoFtpModel
            {
                Type = type,
                Name = string.Join(" ", elements),
                Date = date,
                Time = time,
                Size = size.ObterInteiro().GetValueOrDefault()
            };
        }

        /// <summary>
        /// Copies the remote file into the local file modelTo.File in 2048-byte chunks until Read
        /// returns 0; FileMode.Create overwrites. Always returns null.
        /// </summary>
        public static object DownloadFile(CaminhoModel.PathModel model, CaminhoModel.PathModel modelTo)
        {
            FtpWebRequest request = GetRequest(model.ToString(), model.User, model.Pass);
            request.Method = "RETR";

            FtpWebResponse response = (FtpWebResponse)request.GetResponse();

            Stream stream = response.GetResponseStream();

            byte[] buffer = new byte[2048];
            FileStream file = new FileStream(modelTo.File, FileMode.Create);

            try {
                int readCount = stream.Read(buffer, 0, buffer.Length);
                while (readCount > 0)
                {
                    file.Write(buffer, 0, readCount);
                    readCount = stream.Read(buffer, 0, buffer.Length);
                }
            } finally {
                file.Close();
                stream.Close();
                response.Close();
            }

            return null;
        }

        /// <summary>
        /// Sends the local file at model.ToString() to modelTo's URI. ContentLength comes from the
        /// local size, and KeepAlive is turned off here, overriding GetRequest. Both streams close
        /// even if copying fails.
        /// </summary>
        public static object UploadFile(CaminhoModel.PathModel model, CaminhoModel.PathModel modelTo)
        {
            FileInfo file = new FileInfo(model.ToString());

            FtpWebRequest request = GetRequest(modelTo.ToString(), modelTo.User, modelTo.Pass);
            request.Method = "STOR";
            request.KeepAlive = false;
            request.ContentLength = file.Length;

            Stream stream = request.GetRequestStream();

            byte[] buffer = new byte[2048];
            FileStream fStream = file.OpenRead();

            try {
                int readCount = fStream.Read(buffer, 0, buffer.Length);
                while (readCount > 0)
                {
                    stream.Write(buffer, 0, readCount);
                    readCount = fStream.Read(buffer, 0, buffer.Length);
                }
            } finally {
                fStream.Close();
                stream.Close();
            }

            return null;
        }

        public static object DeleteFile(CaminhoModel.PathModel model)
        {
            try
            {
                var request = GetRequest(model.ToString(), model.User, model.Pass);
                request.Method = "DELE";
                var response = (FtpWebResponse)request.GetResponse();
                response.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return null;
        }

        /// <summary>
        /// The rename happens on model's server with model's credentials; only Path and File of
        /// modelTo are used, joined with '/'.
        /// </summary>
        public static object RenameFile(CaminhoModel.PathModel model, CaminhoModel.PathModel modelTo)
        {
            try
            {
                var request = GetRequest(model.ToString(), model.User, model.Pass);
                request.Method = "RENAME";
                request.RenameTo = StringJoinExtensions.GetJoin("/", modelTo.Path, modelTo.File);

                var response = (FtpWebResponse)request.GetResponse();
                response.Close();
                request = null;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return null;
        }
    }
}
