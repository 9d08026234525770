/*
 * Uses ICMP echo to test whether a host answers, to turn a name into an address, and to turn an
 * address into a short host name. Each method sends one echo with the same payload, timeout and
 * DontFragment setting. Each one catches any failure and reports it through its return value
 * instead of throwing.
 */
using System;
using System.Text;
using System.Net.NetworkInformation;
using System.Net;

namespace JoinDomain
{
    class Ping_Actions
    {
        public bool chkForLife(string PC)
        {
            Ping ping = new Ping();
            PingOptions pingOptions = new PingOptions();
            pingOptions.DontFragment = true;
            // 32 ASCII bytes of payload.
            string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
            byte[] buffer = Encoding.ASCII.GetBytes(data);
            // Timeout in milliseconds.
            int timeout = 120;
            try{
                PingReply reply = ping.Send(PC, timeout, buffer, pingOptions);
                if (reply.Status == IPStatus.Success)
                {
                    return true;
                }
            }catch(Exception)
            {
            }
            // Reached when the status is not Success or when Send throws, e.g. for a name that
            // can't be resolved.
            return false;
        }

        public string cvtNameToIp(string address)
        {
            string returnAddr = "";
            Ping ping = new Ping();
            PingOptions pingOptions = new PingOptions();
            pingOptions.DontFragment = true;
            string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
            byte[] buffer = Encoding.ASCII.GetBytes(data);
            int timeout = 120;
            try{
                PingReply reply = ping.Send(address, timeout, buffer, pingOptions);
                if (reply.Status == IPStatus.Success)
                {
                    returnAddr = reply.Address.ToString();
                }
            }catch(Exception)
            {
                returnAddr = null;
            } 
            // Returns the address that replied, an empty string when the reply was not Success, or
            // null when Send threw.
            return returnAddr;
        }

        public string cvtIpToName(string address)
        {
            string returnAddr = "";
            string returnString = "";
            string[] result;
            Ping ping = new Ping();
            PingOptions pingOptions = new PingOptions();
            pingOptions.DontFragment = true;
            string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
            byte[] buffer = Encoding.ASCII.GetBytes(data);
            int timeout = 120;
            try{
                PingReply reply = ping.Send(address, timeout, buffer, pingOptions);
                if (reply.Status == IPStatus.Success)
                {
                    returnAddr = reply.Address.ToString();
                    // The reverse DNS lookup runs only on an address that answered the ping; any
                    // failure leaves returnString empty.
                    returnString = Dns.GetHostEntry(returnAddr).HostName;
                }
            }catch(Exception)
            {
            }
            // Keeps the label before the first dot, e.g. "ws1.ad.local" gives "ws1"; an empty
            // returnString gives an empty result.
            result = returnString.Split('.');
            return result[0];
        }
    }
}
