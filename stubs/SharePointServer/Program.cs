// A stand-in for a SharePoint server (a site's lists.asmx, versions.asmx, authentication.asmx and file
// downloads), written for this project's tests and local tries. It is not SharePoint.
namespace SharePointServer
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// Command line: &lt;folder&gt; &lt;port&gt; [--user name:password]... [--forms] [--page-size N].
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var users = new Dictionary<string, string>();
            bool forms = false;
            int pageSize = 100;
            try
            {
                for (int i = 2; i < args.Length; i++)
                {
                    if (args[i] == "--user")
                    {
                        var s = args[++i].Split(new[] { ':' }, 2);
                        users[s[0]] = s[1];
                    }
                    else if (args[i] == "--forms") forms = true;
                    else if (args[i] == "--page-size") pageSize = int.Parse(args[++i]);
                    else throw new ArgumentException(args[i]);
                }

                using (var site = new SharePointSite(args[0], int.Parse(args[1]), users, forms, pageSize))
                {
                    site.Start();
                    Console.WriteLine(site.Url + " serves " + args[0] + "; Enter or Ctrl+C stops it.");
                    // Without a console (stdin at its end) it runs until killed.
                    if (Console.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
                }

                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message + "\nusage: SharePointServer <folder> <port> [--user name:password]... [--forms] [--page-size N]");
                return 2;
            }
        }
    }
}
