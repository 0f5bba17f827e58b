// Stand-in for the CRM 2011 organization service: answers SOAP 1.1 POSTs to
// {org}/XRMServices/2011/Organization.svc/web for Create, Update, Delete, Execute and RetrieveMultiple,
// (de)serialising with the proxy's data contracts from LANTEBEX.CRM. The work is done by OrganizationStore;
// a failed operation becomes a SOAP fault.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Xml;
using LANTEBEX.CRM.OrionService;

namespace CrmServer
{
    public class OrganizationServer : IDisposable
    {
        const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        const string Services = "http://schemas.microsoft.com/xrm/2011/Contracts/Services";
        const string Path = "/XRMServices/2011/Organization.svc/web";

        static readonly Type[] KnownTypes = typeof(IOrganizationService)
            .GetCustomAttributes<ServiceKnownTypeAttribute>().Select(a => a.Type).ToArray();

        readonly HttpListener listener = new HttpListener();
        readonly string dataFile;
        Thread thread;

        /// <param name="port">the port on 127.0.0.1; 0 picks a free one</param>
        /// <param name="dataFile">metadata and seed rows; crm-data.xml beside the program when null</param>
        public OrganizationServer(int port = 0, string dataFile = null)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            this.dataFile = dataFile ?? System.IO.Path.Combine(AppContext.BaseDirectory, "crm-data.xml");
            Reset();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        /// <summary>Starts the organization over from the data file.</summary>
        public void Reset()
        {
            Store = new OrganizationStore(dataFile);
        }

        public int Port { get; private set; }
        public OrganizationStore Store { get; private set; }
        public string BaseUrl { get { return "http://127.0.0.1:" + Port; } }

        /// <summary>The organisation URL a client is given, e.g. http://127.0.0.1:5555/Contoso.</summary>
        public Uri OrganizationUrl(string org)
        {
            return new Uri(BaseUrl + "/" + org);
        }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Listen) { IsBackground = true, Name = "CrmServer" };
            thread.Start();
        }

        void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                // Any POST to this path is answered without checking who sends it, unlike the CRM
                // organization service, which requires an authenticated caller.
                if (context.Request.HttpMethod != "POST" || !context.Request.Url.AbsolutePath.EndsWith(Path, StringComparison.OrdinalIgnoreCase))
                {
                    response.StatusCode = 404;
                    return;
                }
                byte[] body;
                try
                {
                    body = Reply(context.Request.InputStream);
                }
                catch (Exception ex)
                {
                    response.StatusCode = 500;
                    body = Fault(ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException.Message : ex.Message);
                }
                response.ContentType = "text/xml; charset=utf-8";
                response.OutputStream.Write(body, 0, body.Length);
            }
            finally
            {
                response.Close();
            }
        }

        byte[] Reply(Stream input)
        {
            using (XmlReader reader = XmlReader.Create(input, new XmlReaderSettings { IgnoreWhitespace = true }))
            {
                reader.ReadToFollowing("Body", Soap);
                reader.Read();
                reader.MoveToContent();
                string operation = reader.LocalName;
                bool empty = reader.IsEmptyElement;
                reader.Read();
                Func<Type, object> next = type =>
                {
                    reader.MoveToContent();
                    return new DataContractSerializer(type, KnownTypes).ReadObject(reader, false);
                };
                // Only these five operations are answered. Others, such as Retrieve or Associate,
                // become faults here, while CRM's organization service answers them.
                switch (operation)
                {
                    case "Create":
                        return Result(operation, typeof(Guid), Store.Create((Entity)next(typeof(Entity))));
                    case "Update":
                        Store.Update((Entity)next(typeof(Entity)));
                        return Result(operation, null, null);
                    case "Delete":
                        string entityName = (string)next(typeof(string));
                        Store.Delete(entityName, (Guid)next(typeof(Guid)));
                        return Result(operation, null, null);
                    case "Execute":
                        return Result(operation, typeof(OrganizationResponse), Store.Execute((OrganizationRequest)next(typeof(OrganizationRequest))));
                    case "RetrieveMultiple":
                        return Result(operation, typeof(EntityCollection), Store.RetrieveMultiple((QueryBase)next(typeof(QueryBase))));
                    default:
                        throw new InvalidOperationException("The operation " + operation + " is not supported.");
                }
            }
        }

        static byte[] Envelope(Action<XmlWriter> writeBody)
        {
            MemoryStream output = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(output, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                writer.WriteStartElement("s", "Envelope", Soap);
                writer.WriteStartElement("s", "Body", Soap);
                writeBody(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            return output.ToArray();
        }

        static byte[] Result(string operation, Type type, object value)
        {
            return Envelope(writer =>
            {
                writer.WriteStartElement(operation + "Response", Services);
                if (type != null)
                    new DataContractSerializer(type, operation + "Result", Services, KnownTypes).WriteObject(writer, value);
                writer.WriteEndElement();
            });
        }

        /// <summary>
        /// The fault holds only faultcode and faultstring. CRM's organization service also puts an
        /// OrganizationServiceFault in the fault's detail.
        /// </summary>
        static byte[] Fault(string message)
        {
            return Envelope(writer =>
            {
                writer.WriteStartElement("s", "Fault", Soap);
                writer.WriteElementString("faultcode", "s:Client");
                writer.WriteElementString("faultstring", message);
                writer.WriteEndElement();
            });
        }

        public void Dispose()
        {
            if (listener.IsListening)
                listener.Stop();
            listener.Close();
        }
    }
}
