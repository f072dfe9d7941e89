/*
 * Returns the text form of the first network interface's physical address that is not empty, in
 * enumeration order, or the literal "empty" if none has one.
 */
using System.Net.NetworkInformation;
using UnityEngine;
using UnityEngine.Networking;

namespace Utils
{
    public static class NetworkController
    {
        public static string GetMacAddress()
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                PhysicalAddress address = nic.GetPhysicalAddress();
                if (address.ToString() != "")
                {
                    return (address.ToString());
                }
            }

            return "empty";
        }
    }
}
