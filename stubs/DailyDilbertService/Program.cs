// Stand-in for the DailyDilbert SOAP web service, which is never called from here: serves
// DailyDilbertImage (the newest image file of a folder, as base64) and DailyDilbertImagePath
// (that file's path) on a loopback port. Usage: mono DailyDilbertService.exe PORT FOLDER
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;

namespace DailyDilbertService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]), args[1]);
            Console.WriteLine("DailyDilbert stand-in listening on port " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(int port, string folder)
        {
            HttpListener listener = new HttpListener();
            // The "*" host lets Mono's HttpListener take requests sent through it as a proxy,
            // whose request line holds the real service's absolute URI.
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            new Thread(() => { while (listener.IsListening) Serve(listener.GetContext(), folder); }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Serve(HttpListenerContext context, string folder)
        {
            context.Request.InputStream.CopyTo(Stream.Null);
            string action = (context.Request.Headers["SOAPAction"] ?? "").Trim('"');
            string body;
            if (action == "http://tempuri.org/DailyDilbertImage")
                body = Result("DailyDilbertImage", Convert.ToBase64String(File.ReadAllBytes(Newest(folder))));
            else if (action == "http://tempuri.org/DailyDilbertImagePath")
                body = Result("DailyDilbertImagePath", SecurityElement.Escape(Newest(folder)));
            else
            {
                context.Response.StatusCode = 500;
                body = "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>Unknown SOAPAction: "
                    + SecurityElement.Escape(action) + "</faultstring></soap:Fault>";
            }
            byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + body + "</soap:Body></soap:Envelope>");
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static string Newest(string folder)
        {
            return new DirectoryInfo(folder).GetFiles().OrderByDescending(file => file.LastWriteTimeUtc).First().FullName;
        }

        private static string Result(string operation, string value)
        {
            return "<" + operation + "Response xmlns=\"http://tempuri.org/\"><" + operation + "Result>" + value
                + "</" + operation + "Result></" + operation + "Response>";
        }
    }
}
