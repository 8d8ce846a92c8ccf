// STAND-IN for a network terminal device, not the device's firmware: it answers NetMassUpdate's
// search with its list of extension devices and takes firmware images for them, so that the
// program can be tried and tested on 127.0.0.x addresses.
//   mono Terminal.exe <ip> <addr>:<major>.<minor> ...
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Terminal
{
    public class TerminalListener
    {
        public const int Port = 6000;

        private class Image
        {
            public int Length;
            public int Next;
            public MemoryStream Data = new MemoryStream();
        }

        private readonly IPAddress ip;
        private readonly byte[] devices;
        private readonly Dictionary<byte, Image> images = new Dictionary<byte, Image>();
        private UdpClient udp;

        /// <summary>devices holds three bytes a device: extension address, major, minor.</summary>
        public TerminalListener(IPAddress ip, byte[] devices)
        {
            if (ip.GetAddressBytes()[0] != 127) throw new ArgumentException("the stand-in binds 127.x addresses only");
            this.ip = ip;
            this.devices = devices;
        }

        public void Start()
        {
            udp = new UdpClient(new IPEndPoint(ip, Port));
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            udp.Close();
        }

        private void Listen()
        {
            try
            {
                while (true)
                {
                    IPEndPoint from = null;
                    byte[] reply = Answer(udp.Receive(ref from));
                    if (reply != null) udp.Send(reply, reply.Length, from);
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private byte[] Answer(byte[] p)
        {
            if (p.Length == 1 && p[0] == 1)
            {
                byte[] reply = new byte[2 + devices.Length];
                reply[0] = 0x81;
                reply[1] = (byte)(devices.Length / 3);
                devices.CopyTo(reply, 2);
                return reply;
            }
            if (p.Length < 4) return null;
            byte addr = p[1];
            Image image;
            images.TryGetValue(addr, out image);
            switch (p[0])
            {
                case 2:
                    bool known = false;
                    for (int i = 0; i < devices.Length; i += 3) known |= devices[i] == addr;
                    if (!known || p.Length < 6) return new byte[] { 0x82, addr, 1 };
                    images[addr] = new Image { Length = (p[2] << 24) | (p[3] << 16) | (p[4] << 8) | p[5] };
                    return new byte[] { 0x82, addr, 0 };
                case 3:
                    int seq = (p[2] << 8) | p[3];
                    if (image == null || seq > image.Next) return null;
                    if (seq == image.Next)
                    {
                        image.Data.Write(p, 4, p.Length - 4);
                        image.Next++;
                    }
                    return new byte[] { 0x83, addr, p[2], p[3] };
                case 4:
                    if (image == null) return new byte[] { 0x84, addr, 1 };
                    images.Remove(addr);
                    byte[] data = image.Data.ToArray();
                    int sum = 0;
                    foreach (byte b in data) sum += b;
                    if (data.Length != image.Length || (sum & 0xffff) != ((p[2] << 8) | p[3])) return new byte[] { 0x84, addr, 1 };
                    File.WriteAllBytes(ip + "_" + addr + ".bin", data);
                    Console.WriteLine("{0}: device {1} took {2} bytes", ip, addr, data.Length);
                    return new byte[] { 0x84, addr, 0 };
            }
            return null;
        }

        public static void Main(string[] args)
        {
            byte[] devices = new byte[(args.Length - 1) * 3];
            for (int i = 1; i < args.Length; i++)
            {
                string[] parts = args[i].Split(':', '.');
                for (int j = 0; j < 3; j++) devices[(i - 1) * 3 + j] = byte.Parse(parts[j]);
            }
            new TerminalListener(IPAddress.Parse(args[0]), devices).Start();
            Console.WriteLine("{0} answers on UDP port {1}; Ctrl+C ends it", args[0], Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
