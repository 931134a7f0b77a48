// Stand-in for the purchase-check server: HTTP on 127.0.0.1. "makeAuthCode" answers a fresh auth
// number; "verify" answers "ok" only for an auth number a test's own call to MarkPaid has marked
// paid, and "unpaid" for every other.
using System;
using System.Collections.Generic;

namespace Servers
{
    public class PurchaseCheckServer : LoopbackServer
    {
        private HashSet<string> paid = new HashSet<string>();
        private Random random = new Random();

        public string LastAuthNumber { get; private set; }

        public void MarkPaid(string authNumber)
        {
            lock (paid)
                paid.Add(authNumber);
        }

        protected override string Answer(string query)
        {
            if (query.Contains("makeAuthCode"))
            {
                LastAuthNumber = random.Next(100000000, 999999999).ToString();
                return "{\"status\":true,\"authNumber\":\"" + LastAuthNumber + "\"}";
            }
            if (!query.Contains("verify"))
                return null;
            bool ok;
            lock (paid)
                ok = paid.Contains(Param(query, "authNumber"));
            return "{\"status\":\"" + (ok ? "ok" : "unpaid") + "\"}";
        }

        private static string Param(string query, string name)
        {
            foreach (string part in query.Split('&', '/', '?'))
                if (part.StartsWith(name + "="))
                    return part.Substring(name.Length + 1);
            return "";
        }
    }
}
