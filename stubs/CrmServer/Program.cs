// Stand-in for the CRM 2011 organization service (a server that cannot be had here).
// Usage: CrmServer <port> [data file]; serves http://127.0.0.1:<port>/<org>/XRMServices/2011/Organization.svc/web
// until standard input ends.
using System;

namespace CrmServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: CrmServer <port> [data file]");
                return 2;
            }
            using (OrganizationServer server = new OrganizationServer(int.Parse(args[0]), args.Length > 1 ? args[1] : null))
            {
                server.Start();
                Console.WriteLine("CRM stand-in listening on " + server.BaseUrl + " (any organization name); end input to stop");
                while (Console.In.ReadLine() != null) { }
            }
            return 0;
        }
    }
}
