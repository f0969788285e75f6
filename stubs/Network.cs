// Stand-in for the engine's API: the network layer. No socket is opened; the host program
// connects phones by adding them to Network.connections, and reads what they are sent from
// NetworkView.sent. It is not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace UnityEngine
{
    public class NetworkPlayer
    {
        static int next = 1;
        readonly int number;

        public string ipAddress;
        public int port;

        /// <summary>Each new one gets the next number from 1.</summary>
        public NetworkPlayer(string ip, int port) : this(ip, port, next++)
        {
        }

        NetworkPlayer(string ip, int port, int number)
        {
            ipAddress = ip;
            this.port = port;
            this.number = number;
        }

        /// <summary>This machine: its first non-loopback IPv4 address, else 127.0.0.1; number 0.</summary>
        internal static NetworkPlayer Local()
        {
            next = 1;
            IPAddress address = NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address)
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a));
            return new NetworkPlayer((address ?? IPAddress.Loopback).ToString(), 0, 0);
        }

        public override string ToString()
        {
            return number.ToString();
        }
    }

    public struct NetworkMessageInfo
    {
        public NetworkPlayer sender;
    }

    public struct NetworkViewID
    {
    }

    public enum RPCMode
    {
        Others,
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RPC : Attribute
    {
    }

    public static class Network
    {
        /// <summary>HOST: the phones connected.</summary>
        public static NetworkPlayer[] connections = new NetworkPlayer[0];
        public static NetworkPlayer player = NetworkPlayer.Local();
        /// <summary>What InitializeServer was given; listenPort is 0 while no server runs.</summary>
        public static int maxConnections;
        public static int listenPort;
        public static bool useNat;

        public static void InitializeServer(int connections, int listenPort, bool useNat)
        {
            maxConnections = connections;
            Network.listenPort = listenPort;
            Network.useNat = useNat;
        }

        public static void Disconnect()
        {
            connections = new NetworkPlayer[0];
            listenPort = 0;
        }

        /// <summary>Whether this machine's address lies outside the private ranges.</summary>
        public static bool HavePublicAddress()
        {
            byte[] a = IPAddress.Parse(player.ipAddress).GetAddressBytes();
            return !(a[0] == 10 || a[0] == 127 || (a[0] == 172 && a[1] >= 16 && a[1] <= 31) || (a[0] == 192 && a[1] == 168));
        }

        internal static void Reset()
        {
            Disconnect();
            player = NetworkPlayer.Local();
            maxConnections = 0;
            useNat = false;
        }
    }

    public class NetworkView : Behaviour
    {
        /// <summary>HOST: each call sent, as { name, target, args... }.</summary>
        public List<object[]> sent = new List<object[]>();

        public void RPC(string name, NetworkPlayer target, params object[] args)
        {
            Record(name, target, args);
        }

        public void RPC(string name, RPCMode mode, params object[] args)
        {
            Record(name, mode, args);
        }

        void Record(string name, object target, object[] args)
        {
            sent.Add(new object[] { name, target }.Concat(args).ToArray());
        }
    }
}
