using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace NetMassUpdate
{
    public delegate void FreshEventHandler(object sender, FreshEventArgs e);
    public delegate void ProcessEventHandler(object sender, ProcessEventArgs e);

    /// <summary>
    /// 搜索到一个终端：Index 为它在 UpdataTask 中的序号
    /// </summary>
    public class FreshEventArgs : EventArgs
    {
        public int Index;

        public FreshEventArgs(int index)
        {
            Index = index;
        }
    }

    /// <summary>
    /// 升级状态：Index 为列表中的行号，Message 为要显示的状态
    /// </summary>
    public class ProcessEventArgs : EventArgs
    {
        public int Index;
        public string Message;

        public ProcessEventArgs(int index, string message)
        {
            Index = index;
            Message = message;
        }
    }

    /// <summary>
    /// 一个终端的升级任务。After a search UpList holds three bytes per device (extension address,
    /// major, minor); before an update it holds one extension address per checked row, with the
    /// row's index at the same place in IndexList.
    /// </summary>
    public class TerminalTask
    {
        public IPAddress Target;
        public byte[] UpList = new byte[255 * 3];
        public int[] IndexList = new int[255];
        public int DeviceCount;
    }

    /// <summary>
    /// 搜索终端并向其扩展设备下载升级文件。
    /// The protocol runs over UDP; numbers of more than one byte are big-endian:
    /// search 01 -> 81 n (addr major minor)*n; start 02 addr length(4) -> 82 addr status;
    /// data 03 addr seq(2) bytes -> 83 addr seq(2); end 04 addr sum(2) -> 84 addr status.
    /// A status of 0 means ready or whole.
    /// </summary>
    public class ClassDown
    {
        private const int Port = 6000;
        private const int PacketSize = 512;
        private const int Tries = 3;

        public TerminalTask[] UpdataTask = new TerminalTask[20];

        public event FreshEventHandler FreshForm;
        public event ProcessEventHandler FreshMessage;

        public ClassDown()
        {
            for (int i = 0; i < UpdataTask.Length; i++)
            {
                UpdataTask[i] = new TerminalTask();
            }
        }

        /// <summary>
        /// Asks every address from start to end, then takes replies until none has come for a
        /// second. Each terminal that answers fills UpdataTask[Globel.TerminalIndex].
        /// </summary>
        public void Search(IPAddress start, IPAddress end)
        {
            using (UdpClient udp = new UdpClient(new IPEndPoint(Globel.HostIP, 0)))
            {
                for (long ip = ToNumber(start); ip <= ToNumber(end); ip++)
                {
                    try
                    {
                        udp.Send(new byte[] { 1 }, 1, new IPEndPoint(new IPAddress(new byte[] { (byte)(ip >> 24), (byte)(ip >> 16), (byte)(ip >> 8), (byte)ip }), Port));
                    }
                    catch (SocketException)
                    {
                        // an address that cannot be reached is as silent as one that does not answer
                    }
                }
                udp.Client.ReceiveTimeout = 1000;
                while (Globel.TerminalIndex < UpdataTask.Length)
                {
                    IPEndPoint from = null;
                    byte[] reply;
                    try
                    {
                        reply = udp.Receive(ref from);
                    }
                    catch (SocketException ex)
                    {
                        // Windows reports an earlier request's unreachable port here; a timeout ends the search
                        if (ex.SocketErrorCode == SocketError.ConnectionReset) continue;
                        break;
                    }
                    if (reply.Length < 2 || reply[0] != 0x81 || reply.Length < 2 + 3 * reply[1]) continue;
                    TerminalTask task = UpdataTask[Globel.TerminalIndex];
                    task.Target = from.Address;
                    task.DeviceCount = reply[1];
                    Array.Copy(reply, 2, task.UpList, 0, 3 * reply[1]);
                    if (FreshForm != null) FreshForm(this, new FreshEventArgs(Globel.TerminalIndex));
                    Globel.TerminalIndex++;
                }
            }
        }

        /// <summary>
        /// 升级线程：把 Globel.FilePath 发给任务 index 中选中的每个扩展设备
        /// </summary>
        public void Down_Thread(object index)
        {
            TerminalTask task = UpdataTask[(int)index];
            if (task.DeviceCount == 0) return;
            byte[] file = File.ReadAllBytes(Globel.FilePath);
            using (UdpClient udp = new UdpClient(new IPEndPoint(Globel.HostIP, 0)))
            {
                udp.Client.ReceiveTimeout = 1000;
                udp.Connect(task.Target, Port);
                for (int k = 0; k < task.DeviceCount; k++)
                {
                    bool ok = Upgrade(udp, task.UpList[k], file, task.IndexList[k]);
                    Report(task.IndexList[k], ok ? Text("升级成功", "Update succeeded") : Text("升级失败", "Update failed"));
                }
            }
        }

        private bool Upgrade(UdpClient udp, byte addr, byte[] file, int row)
        {
            int length = file.Length;
            byte[] reply = Ask(udp, new byte[] { 2, addr, (byte)(length >> 24), (byte)(length >> 16), (byte)(length >> 8), (byte)length });
            if (reply == null || reply[2] != 0) return false;
            for (int seq = 0; seq * PacketSize < length; seq++)
            {
                int size = Math.Min(PacketSize, length - seq * PacketSize);
                byte[] data = new byte[4 + size];
                data[0] = 3;
                data[1] = addr;
                data[2] = (byte)(seq >> 8);
                data[3] = (byte)seq;
                Array.Copy(file, seq * PacketSize, data, 4, size);
                if (Ask(udp, data) == null) return false;
                Report(row, Text("升级中 ", "Updating ") + ((long)(seq * PacketSize + size) * 100 / length) + "%");
            }
            int sum = 0;
            foreach (byte b in file) sum += b;
            reply = Ask(udp, new byte[] { 4, addr, (byte)(sum >> 8), (byte)sum });
            return reply != null && reply[2] == 0;
        }

        /// <summary>
        /// Sends request up to Tries times and returns its answer, or null when none came. An
        /// answer has the request's type with bit 7 set and repeats its address, and for data its
        /// sequence number; other datagrams are passed over.
        /// </summary>
        private static byte[] Ask(UdpClient udp, byte[] request)
        {
            int same = request[0] == 3 ? 4 : 2;
            for (int i = 0; i < Tries; i++)
            {
                try
                {
                    udp.Send(request, request.Length);
                    while (true)
                    {
                        IPEndPoint from = null;
                        byte[] reply = udp.Receive(ref from);
                        bool match = reply.Length >= Math.Max(3, same) && reply[0] == (request[0] | 0x80);
                        for (int j = 1; match && j < same; j++) match = reply[j] == request[j];
                        if (match) return reply;
                    }
                }
                catch (SocketException)
                {
                    // no answer in time, or the terminal's port is closed: try again
                }
            }
            return null;
        }

        private void Report(int row, string message)
        {
            if (FreshMessage != null) FreshMessage(this, new ProcessEventArgs(row, message));
        }

        private static string Text(string chinese, string english)
        {
            return Globel.Language == (int)SysLanage.Chinese ? chinese : english;
        }

        private static long ToNumber(IPAddress address)
        {
            byte[] b = address.GetAddressBytes();
            return ((long)b[0] << 24) | ((long)b[1] << 16) | ((long)b[2] << 8) | b[3];
        }
    }
}
