// Stand-in for the licence web service: a console program that answers the program's SOAP calls
// on 127.0.0.1. Initialize answers "Initialized"; GetCodeFromApp refuses every serial code with
// "1:" and a message, as the real service does for a code it cannot validate.
// Usage: AuthService.exe <port>   then point config.xml's AuthenticationServiceUrl at
// http://127.0.0.1:<port>/AuthenticationWebService/service.asmx
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

static class Program
{
    const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    const string Service = "http://tempuri.org/";

    static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8089;
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("Licence service stand-in at http://127.0.0.1:" + port + "/AuthenticationWebService/service.asmx");
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string method = null;
            try
            {
                XmlDocument request = new XmlDocument();
                request.XmlResolver = null;
                request.Load(context.Request.InputStream);
                XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
                ns.AddNamespace("soap", Soap);
                method = request.SelectSingleNode("/soap:Envelope/soap:Body/*", ns).LocalName;
            }
            catch (Exception) { }
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + (method ?? "(not a SOAP request)"));

            string body;
            if (method == "Initialize")
                body = Result(method, "Initialized");
            else if (method == "GetCodeFromApp")
                body = Result(method, "1:The serial code could not be validated.");
            else
            {
                context.Response.StatusCode = 500;
                body = "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>Unknown request</faultstring></soap:Fault>";
            }
            byte[] reply = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + Soap + "\"><soap:Body>" + body + "</soap:Body></soap:Envelope>");
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = reply.Length;
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }
    }

    static string Result(string method, string value)
    {
        return "<" + method + "Response xmlns=\"" + Service + "\"><" + method + "Result>" + value + "</" + method + "Result></" + method + "Response>";
    }
}
