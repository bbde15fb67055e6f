// Replacement for the reader maker's UHF RFID SDK (namespaces DLL and RfidApiLib), written
// from UHFConnector's calls: only those members. It talks to the reader over the TCP socket
// with a small text protocol of its own (stubs/UHFReader answers it): one request line, one
// reply line, "OK ..." or "ERR". Each call returns 0 on success, non-zero when the reader
// refuses or no socket is open; a connection that the reader closed throws.
using System;
using System.Net.Sockets;
using System.Text;

namespace DLL
{
    public struct hComSocket
    {
        public int hCom;
        public Socket sockClient;
    }

    public struct BufferData
    {
        public byte[] Data;
    }

    // The memory banks an inventory reads (MembankMask: 0x01 reserved, 0x02 EPC, 0x04 TID,
    // 0x08 user) and, for each, the first word and the number of words.
    public struct WordptrAndLength
    {
        public byte ReserveWordPtr;
        public byte ReserveWordCnt;
        public byte EpcWordPtr;
        public byte EpcWordCnt;
        public byte TidWordPtr;
        public byte TidWordCnt;
        public byte UserWordPtr;
        public byte UserWordCnt;
        public byte MembankMask;
    }

    public class RFID_StandardProtocol
    {
        const int Refused = 1;
        const int NotConnected = 2;

        public int Socket_ConnectSocket(ref Socket sockClient, string ip, int port)
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.ReceiveTimeout = 3000;
            try
            {
                socket.Connect(ip, port);
            }
            catch (SocketException)
            {
                socket.Close();
                sockClient = null;
                return NotConnected;
            }
            sockClient = socket;
            return 0;
        }

        public int Socket_CloseSocket(Socket sockClient)
        {
            sockClient.Close();
            return 0;
        }

        public int Config_GetLocatorVersion(hComSocket cs, ref byte hVer, ref byte lVer, byte readerNum)
        {
            int status = Exchange(cs, "VER", out string[] reply);
            if (status == 0)
            {
                hVer = byte.Parse(reply[1]);
                lVer = byte.Parse(reply[2]);
            }
            return status;
        }

        public int Parameter_GetReader(hComSocket cs, byte memPtr, byte memLen, byte[] pData, byte readerNum)
        {
            int status = Exchange(cs, "PARAM " + memPtr + " " + memLen, out string[] reply);
            if (status == 0)
                Convert.FromHexString(reply[1]).CopyTo(pData, 0);
            return status;
        }

        public int Config_SetOutPort(hComSocket cs, byte port, byte level, byte readerNum)
        {
            return Exchange(cs, "OUT " + port + " " + level, out _);
        }

        // Inventories the tags in the field; the reader keeps a record of each until fetched.
        public int GEN2_MultiTagRead(hComSocket cs, WordptrAndLength words, ref int recnt, byte readerNum)
        {
            string request = string.Join(" ", "INV", words.MembankMask,
                words.ReserveWordPtr, words.ReserveWordCnt, words.EpcWordPtr, words.EpcWordCnt,
                words.TidWordPtr, words.TidWordCnt, words.UserWordPtr, words.UserWordCnt);
            int status = Exchange(cs, request, out string[] reply);
            if (status == 0)
                recnt = int.Parse(reply[1]);
            return status;
        }

        // Fetches the kept records, each the tag's 12-byte EPC followed by the words read.
        public int BufferM_GetTagData(hComSocket cs, ref int totalRead, BufferData[] bufData, byte readerNum)
        {
            int status = Exchange(cs, "GET " + bufData.Length, out string[] reply);
            if (status == 0)
            {
                totalRead = reply.Length - 1;
                for (int i = 0; i < totalRead; i++)
                    Convert.FromHexString(reply[i + 1]).CopyTo(bufData[i].Data, 0);
            }
            return status;
        }

        // One request line, one reply line, under a lock so that callers on other threads
        // don't take each other's replies.
        int Exchange(hComSocket cs, string request, out string[] reply)
        {
            reply = null;
            Socket socket = cs.sockClient;
            if (socket == null)
                return NotConnected;
            lock (socket)
            {
                socket.Send(Encoding.ASCII.GetBytes(request + "\n"));
                StringBuilder line = new StringBuilder();
                byte[] buffer = new byte[4096];
                while (line.Length == 0 || line[line.Length - 1] != '\n')
                {
                    int read = socket.Receive(buffer);
                    if (read == 0)
                        throw new SocketException((int)SocketError.ConnectionReset);
                    line.Append(Encoding.ASCII.GetString(buffer, 0, read));
                }
                reply = line.ToString().Trim().Split(' ');
            }
            return reply[0] == "OK" ? 0 : Refused;
        }
    }
}

namespace RfidApiLib
{
    // The maker's second API object: UHFConnector only constructs it.
    public class RfidApi
    {
    }
}
