/*
 * Holds a parsed location as protocol prefix, separator, host, credentials, directory path and
 * file name, set fluently through the Com methods and turned back into a URI or path by ToString.
 */
using System.Linq;

namespace MeuFrameWork.CrossCutting
{
    public abstract class CaminhoModel
    {
        protected CaminhoModel()
        {
            
        }

        /// <summary>
        /// Setters are private, so values change only through the Com methods, which mutate and
        /// return the same instance; clone before changing a shared one.
        /// </summary>
        public class PathModel
        {
            public string Prot { get; private set; }
            public string Sepa { get; private set; }
            public string Host { get; private set; }
            public string User { get; private set; }
            public string Pass { get; private set; }
            public string Path { get; private set; }
            public string File { get; private set; }

            /// <summary>
            /// Order matters because ComSepa reads Prot. With a null sepa, a Prot containing "://"
            /// gets "/" and any other Prot gets "\\". A null Prot makes that call throw.
            /// </summary>
            public static PathModel New(
                string prot = null, 
                string sepa = null, 
                string host = null,
                string user = null, 
                string pass = null, 
                string path = null, 
                string file = null
            ) {
                return new PathModel()
                .ComProt(prot)
                .ComSepa(sepa)
                .ComHost(host)
                .ComAuth(user, pass)
                .ComPath(path)
                .ComFile(file);
            }

            public PathModel ComProt(string value)
            {
                this.Prot = value;
                return this;
            }

            public PathModel ComSepa(string value)
            {
                this.Sepa = value ?? (this.Prot.Contains("://") ? "/" : "\\");
                return this;
            }

            public PathModel ComHost(string value)
            {
                this.Host = value;
                return this;
            }

            public PathModel ComAuth(string user, string pass)
            {
                this.User = user;
                this.Pass = pass;
                return this;
            }

            public PathModel ComPath(string value)
            {
                this.Path = value;
                return this;
            }

            public PathModel ComFile(string value)
            {
                this.File = value;
                return this;
            }

            public override string ToString()
            {
                return this.Prot
                    + StringJoinExtensions.GetJoin(this.Sepa, 
                        this.Host,
                        this.Path, 
                        this.File
                    );
            }
        }
    }
}
