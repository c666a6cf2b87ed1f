// Stand-in for the web configuration service that LorroTra's WebConfigClient (SOAP) talks to. The
// real service is a server that commands other machines and is not rebuilt. This small console
// program listens on http://127.0.0.1:<port>/ (any path), answers the SOAP methods the client
// calls and keeps what it is sent in memory (kiosks, groups, users, messages), so that what is
// added is listed again. Nothing is kept after it stops.
//
// Start:  WebConfigService.exe <port> [<ftpHost> <ftpUser> <ftpPassword>]
// and point LorroTra at it with a custom server such as http://127.0.0.1:<port>/ws (the client adds
// its service name to the path, which is not looked at). The first login to a fresh service makes
// that login its administrator. The FTP server (optional) is where settings and user files of web
// kiosks are exchanged.
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Xml.Linq;

namespace WebConfigService
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: WebConfigService <port> [<ftpHost> <ftpUser> <ftpPassword>]");
                return 1;
            }
            var service = new Service();
            if (args.Length >= 4)
            {
                service.FtpHost = args[1];
                service.FtpUser = args[2];
                service.FtpPassword = args[3];
            }

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("WebConfigService listening on http://127.0.0.1:" + port + "/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(service, context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }
            }
        }

        /// <summary>Reads the SOAP call (method element with its sParam) and writes its SOAP reply.</summary>
        private static void Answer(Service service, HttpListenerContext context)
        {
            XDocument request;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                request = XDocument.Load(reader);
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
            XElement call = (XElement)request.Root.Element(soap + "Body").FirstNode;
            string method = call.Name.LocalName;
            XElement param = call.Element(call.Name.Namespace + "sParam");
            string result = service.Call(method, param == null ? null : param.Value);

            string reply = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">"
                + "<soap:Body><" + method + "Response xmlns=\"http://tempuri.org/\"><" + method + "Result>"
                + SecurityElement.Escape(result ?? "")
                + "</" + method + "Result></" + method + "Response></soap:Body></soap:Envelope>";
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
