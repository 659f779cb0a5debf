// Stand-in for the licence web service (SOAP 1.1, namespace http://vendor.example/).
// The program uses that service for the error reports (LogError) and as its time
// source (the HTTP Date header of any response). This stand-in keeps each error
// report as a file, answers every request with a Date header and refuses every
// other operation with a SOAP fault.
//
// Usage: LicenseServer.exe [port (default 18731)] [reports folder (default ./reports)]

using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace LicenseServer
{
    internal static class Program
    {
        private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string ServiceNs = "http://vendor.example/";

        private static string reportDir;
        private static int reportCount;

        private static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 18731;
            reportDir = Path.GetFullPath(args.Length > 1 ? args[1] : "reports");
            Directory.CreateDirectory(reportDir);

            string prefix = "http://127.0.0.1:" + port + "/";
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("listening on " + prefix);
            Console.WriteLine("reports go to " + reportDir);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            try
            {
                HttpListenerResponse response = context.Response;
                // The program takes the current time from this header; set it
                // explicitly so it is there whatever HttpListener does.
                response.Headers["Date"] = DateTime.UtcNow.ToString("r", CultureInfo.InvariantCulture);

                if (context.Request.HttpMethod != "POST")
                {
                    Send(response, 200, "text/plain; charset=utf-8",
                        "Stand-in for the licence web service. POST SOAP 1.1 requests here.\n");
                    return;
                }

                XmlElement operation;
                try
                {
                    operation = ReadOperation(context.Request.InputStream);
                }
                catch (XmlException e)
                {
                    SendFault(response, "soap:Client", "The request is not a SOAP 1.1 message: " + e.Message);
                    return;
                }

                if (operation == null)
                {
                    SendFault(response, "soap:Client", "The request is not a SOAP 1.1 message.");
                }
                else if (operation.LocalName == "LogError" && operation.NamespaceURI == ServiceNs)
                {
                    LogError(Child(operation, "inputKey"), Child(operation, "message"));
                    Send(response, 200, "text/xml; charset=utf-8",
                        "<soap:Envelope xmlns:soap=\"" + SoapNs + "\"><soap:Body>"
                        + "<LogErrorResponse xmlns=\"" + ServiceNs + "\"><LogErrorResult>OK</LogErrorResult></LogErrorResponse>"
                        + "</soap:Body></soap:Envelope>");
                }
                else
                {
                    SendFault(response, "soap:Client", "The operation '" + operation.LocalName
                        + "' is not served by the licence web service stand-in.");
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("request failed: " + e.Message);
                try
                {
                    context.Response.Abort();
                }
                catch (Exception)
                {
                }
            }
        }

        // Returns the first element inside soap:Body, or null.
        private static XmlElement ReadOperation(Stream input)
        {
            var doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            doc.XmlResolver = null;
            doc.Load(input);

            XmlElement envelope = doc.DocumentElement;
            if (envelope == null || envelope.LocalName != "Envelope" || envelope.NamespaceURI != SoapNs)
            {
                return null;
            }
            foreach (XmlNode node in envelope.ChildNodes)
            {
                if (node is XmlElement && node.LocalName == "Body" && node.NamespaceURI == SoapNs)
                {
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        if (child is XmlElement)
                        {
                            return (XmlElement)child;
                        }
                    }
                }
            }
            return null;
        }

        private static string Child(XmlElement parent, string name)
        {
            foreach (XmlNode node in parent.ChildNodes)
            {
                if (node is XmlElement && node.LocalName == name)
                {
                    return node.InnerText;
                }
            }
            return "";
        }

        private static void LogError(string inputKey, string message)
        {
            int n = Interlocked.Increment(ref reportCount);
            string name = "report-" + DateTime.Now.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture)
                + "-" + n + ".xml";
            string path = Path.Combine(reportDir, name);

            var settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            settings.Indent = true;
            settings.NewLineHandling = NewLineHandling.Entitize;
            using (var stream = new FileStream(path, FileMode.CreateNew))
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                writer.WriteStartElement("Report");
                writer.WriteElementString("InputKey", inputKey);
                writer.WriteElementString("Message", message);
                writer.WriteEndElement();
            }
            Console.WriteLine("report " + name + ": inputKey '" + inputKey + "', message of "
                + message.Length + " characters");
        }

        private static void SendFault(HttpListenerResponse response, string code, string text)
        {
            Send(response, 500, "text/xml; charset=utf-8",
                "<soap:Envelope xmlns:soap=\"" + SoapNs + "\"><soap:Body><soap:Fault>"
                + "<faultcode>" + code + "</faultcode><faultstring>" + Escape(text) + "</faultstring>"
                + "</soap:Fault></soap:Body></soap:Envelope>");
        }

        private static void Send(HttpListenerResponse response, int status, string contentType, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private static string Escape(string text)
        {
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }
    }
}
