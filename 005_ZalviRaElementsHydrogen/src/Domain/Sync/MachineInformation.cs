/*
 * Collects a snapshot of the current machine for reporting: GetMachineInfo fills each property by
 * calling the static helpers, which read the environment, the network interfaces and DNS. The MAC
 * helpers drop interfaces whose physical address string is empty or shorter than 12 characters,
 * and GetMacAddress keeps the fastest qualifying one. ExternalIp is not looked up.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Net;
using System.Net.NetworkInformation;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class MachineInformation
    {
        public virtual string MachineName { get; set; }
        public virtual string UserName { get; set; }
        public virtual string OperatingSystem { get; set; }
        public virtual string MacAddress { get; set; }
        public virtual string ExternalIp { get; set; }
        public virtual string InternalIp { get; set; }
        public virtual string ApplicationVersion { get; set; }

        public static MachineInformation GetMachineInfo()
        {
            // ApplicationVersion holds the full assembly display name (name, version, culture and
            // public key token), not only the version number.
            return new MachineInformation
            {
                ApplicationVersion = Assembly.GetExecutingAssembly().GetName().ToString(),
                ExternalIp = "",
                InternalIp = GetIPAddress(),
                MacAddress = GetMacAddress(),
                MachineName = GetMachineName(),
                OperatingSystem = GetOSVersion(),
                UserName = GetUserName()
            };
        }

        /// <summary>
        /// Gets the Mac Address of the NIC with the greatest bandwidth.
        /// </summary>
        public static string GetMacAddress()
        {
            string macAddressString = string.Empty;
            // Starting at -1 lets an interface reporting speed 0 still be picked when it is the
            // only one qualifying.
            long maxSpeed = -1;
            string result;

            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                result = nic.GetPhysicalAddress().ToString();
                // Strictly greater means ties keep the first interface seen, e.g. speeds 1000,
                // 1000 and 100 pick the first; if none qualifies, the initial value is returned.
                if (nic.Speed > maxSpeed && !string.IsNullOrEmpty(result) && result.Length >= 12)
                {
                    maxSpeed = nic.Speed;
                    macAddressString = result;
                }
            }

            return macAddressString;
        }

        /// <summary>
        /// Gets the Mac Addresses of all local NICs. 
        /// </summary>
        public static List<string> GetMacAddresses()
        {
            List<string> macAddressList = new List<string>();
            string result;

            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                result = nic.GetPhysicalAddress().ToString();
                // Same 12-character filter as GetMacAddress but with no speed ranking, so every
                // qualifying address is returned in enumeration order.
                if (!string.IsNullOrEmpty(result) && result.Length >= 12)
                {
                    macAddressList.Add(result);
                }
            }

            return macAddressList;
        }

        public static string GetIPAddress()
        {
            IPHostEntry hostEntry;
            string IPAddress = "?";

            hostEntry = Dns.GetHostEntry(Dns.GetHostName());

            foreach (IPAddress ip in hostEntry.AddressList)
            {
                // InterNetwork is the IPv4 family; the loop does not break, so the last IPv4
                // address in the list wins, and "?" remains if there is none.
                if (ip.AddressFamily.ToString() == "InterNetwork")
                {
                    IPAddress = ip.ToString();
                }
            }

            return IPAddress;
        }

        public static string GetMachineName()
        {
            return Environment.MachineName;
        }

        public static string GetOSVersion()
        {
            return Environment.OSVersion.ToString();
        }

        public static string GetUserName()
        {
            return Environment.UserName;
        }

        private static string GetProcessorCount()
        {
            return Environment.ProcessorCount.ToString();
        }

        private static string GetMachineDescription()
        {
            // Concatenates name, OS version and processor count with no separator.
            return GetMachineName() + GetOSVersion() + GetProcessorCount();
        }
    }
}
