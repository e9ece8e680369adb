/*
 * Adds Windows Firewall rules to the current profile through the firewall's COM interfaces,
 * created by ProgID: either an enabled program rule open to any remote address, or a globally open
 * TCP or UDP port. Each public method does its work in one call and never throws to the caller.
 * The program rule swallows any failure silently, while opening a port writes a trace warning or
 * error when the firewall manager cannot be created and otherwise swallows failures.
 */
using System;
using System.Diagnostics;
using NetFwTypeLib;

namespace EVTEVO.Networking
{
    public static class FirewallPuncher
    {
        /// <summary>
        /// Any failure is swallowed, including a missing ProgID, where GetTypeFromProgID with false
        /// returns null and CreateInstance then throws, so the caller cannot tell whether the rule
        /// was added.
        /// </summary>
        public static void ExceptionToFirewall(string imageFileName, string name)
        {

            try
            {
                Type NetFWMgrType = Type.GetTypeFromProgID("HNetCfg.FwMgr");
                INetFwMgr netFwMgr = (INetFwMgr)Activator.CreateInstance(NetFWMgrType);

                INetFwProfile CurrentProfile = netFwMgr.LocalPolicy.CurrentProfile;

                Type appType = Type.GetTypeFromProgID("HNetCfg.FwAuthorizedApplication", false);

                INetFwAuthorizedApplication auth = (INetFwAuthorizedApplication)Activator.CreateInstance(appType);

                auth.Name = name;
                auth.ProcessImageFileName = imageFileName;

                auth.Enabled = true;
                // The wildcard together with scope ALL lets any remote address reach the program.
                auth.RemoteAddresses = "*";

                auth.Scope = NET_FW_SCOPE_.NET_FW_SCOPE_ALL;

                CurrentProfile.AuthorizedApplications.Add(auth);

                
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Thin wrappers that only choose the protocol passed to OpenPort.
        /// </summary>
        public static void OpenPortTCP(int port)
        {
            OpenPort(port, NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP);
        }
        public static void OpenPortUDP(int port)
        {
            OpenPort(port, NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_UDP);
        }
        /// <summary>
        /// Works in two steps: creating the firewall manager, whose failures are traced and end the
        /// call, then checking for and adding the port rule, whose failures are swallowed.
        /// </summary>
        static void OpenPort(int port, NET_FW_IP_PROTOCOL_ protocol)
        {
            INetFwMgr manager = null;

            Type NetFWMgrType;
            try
            {
                NetFWMgrType = Type.GetTypeFromProgID("HNetCfg.FwMgr");
                manager = (INetFwMgr)Activator.CreateInstance(NetFWMgrType);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // A COMException is logged as a warning naming the protocol and port, so a
                // matching rule can be added by hand.
                string protocolString = "TCP/UDP";
                if (protocol == NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP)
                        protocolString = "TCP";
                else if (protocol == NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_UDP)
                    protocolString = "UDP";
                Trace.TraceWarning("Error Creating Firewall Exception: This is usually caused by the use of a third party firewall or the Windows Firewall is disabled."
                    + " If using a third party firewall please ensure an exception for "
                    + protocolString + " port " + port.ToString() + "is present." + Environment.NewLine + "HRESULT CODE: " + ex.ErrorCode.ToString() + Environment.NewLine + ex.ToString());

                
                return;
            }
            catch (Exception ex)
            {
                // Any other failure is logged as an error with the same protocol and port and
                // likewise ends the call.
                string protocolString = "TCP/UDP";
                if (protocol == NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP)
                    protocolString = "TCP";
                else if (protocol == NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_UDP)
                    protocolString = "UDP";
                Trace.TraceError("Unhandled Exception when creating a firewall exception for "
                    + protocolString + " port " + port.ToString() + Environment.NewLine + ex.ToString());
                
                return;
            }

            try
            {
                Type PortType = Type.GetTypeFromProgID("HNetCfg.FWOpenPort");
                INetFwOpenPort nfop = (INetFwOpenPort)Activator.CreateInstance(PortType);

                INetFwProfile currentProfile = manager.LocalPolicy.CurrentProfile;

                // An existing global port with the same number and protocol counts as already open.
                // So after opening TCP 6110, a call to open UDP 6110 still adds a UDP rule.
                foreach (INetFwOpenPort p in currentProfile.GloballyOpenPorts)
                {
                    if (p.Port == port && p.Protocol == protocol)
                        return;
                }

                nfop.Scope = NET_FW_SCOPE_.NET_FW_SCOPE_ALL;
                nfop.Enabled = true;
                // The rule name is the port number after a fixed prefix, so port 6110 gives
                // "EVTEVO : 6110"; TCP and UDP rules on one port share that name.
                nfop.Name = "EVTEVO : " + port.ToString();
                nfop.Port = port;
                nfop.Protocol = protocol;

                currentProfile.GloballyOpenPorts.Add(nfop);

                
            }
            catch (Exception)
            {
            }
        }

    }
}
