// Stand-in for SQL Server (not main code): a TDS 7.4 listener on loopback that SqlClient connects to as to
// SQL Server. It answers PRELOGIN (no encryption), LOGIN7 (any user) and RPC requests, which run the
// procedures of the database script through Database.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace SqlServer
{
    public sealed class TdsServer : IDisposable
    {
        private const int PacketSize = 4096;
        // SQL_Latin1_General_CP1_CI_AS
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private readonly TcpListener listener;
        private readonly Database database;

        public TdsServer(string scriptPath, int port)
        {
            database = new Database(scriptPath);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(Accept);
        }

        public int Port { get; }

        public void Dispose()
        {
            listener.Stop();
            database.Dispose();
        }

        private async Task Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            client.NoDelay = true;
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    while (true)
                    {
                        byte[] message = Receive(stream, out int type);
                        if (message == null) return;
                        var reply = new MemoryStream();
                        var w = new BinaryWriter(reply, Encoding.Unicode);
                        switch (type)
                        {
                            case 0x12: Prelogin(w); break;
                            // The LOGIN7 payload is never read, so the user, password, database
                            // and packet size the client asks for are ignored and Login always
                            // reports DataAccessLayer and 4096-byte packets, where SQL Server
                            // checks the login and uses the catalog requested.
                            case 0x10: Login(w); break;
                            case 0x03: Rpc(message, w); break;
                            // Each request runs to completion before the next message is read, so
                            // an attention is only acknowledged and nothing is cancelled.
                            case 0x06: Done(w, 0xFD, 0x20, 0, 0); break;
                            // SQL batches and every other message type get error 50000 here, where
                            // SQL Server runs a batch's T-SQL.
                            default:
                                WriteError(w, 50000, "Only RPC requests are served");
                                Done(w, 0xFD, 0x02, 0, 0);
                                break;
                        }
                        Send(stream, reply.ToArray());
                    }
                }
                catch (IOException) { }
            }
        }

        // Reads one message, the payloads of its packets up to the one marked end of message.
        private static byte[] Receive(Stream stream, out int type)
        {
            var message = new MemoryStream();
            type = -1;
            while (true)
            {
                byte[] header = ReadExactly(stream, 8);
                if (header == null) return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                message.Write(ReadExactly(stream, length - 8) ?? throw new IOException("Connection closed"));
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0) return null;
                read += n;
            }
            return buffer;
        }

        private static void Send(Stream stream, byte[] payload)
        {
            byte id = 1;
            int offset = 0;
            do
            {
                int length = Math.Min(PacketSize - 8, payload.Length - offset);
                bool last = offset + length == payload.Length;
                stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, id++, 0 });
                stream.Write(payload, offset, length);
                offset += length;
            } while (offset < payload.Length);
        }

        private static void Prelogin(BinaryWriter w)
        {
            // Options VERSION, ENCRYPTION (NOT_SUP), INSTOPT, MARS: 5-byte headers, a terminator, then the data.
            byte[][] data = { new byte[] { 16, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
            byte[] tokens = { 0, 1, 2, 4 };
            int offset = tokens.Length * 5 + 1;
            for (int i = 0; i < tokens.Length; i++)
            {
                w.Write(new byte[] { tokens[i], (byte)(offset >> 8), (byte)offset, 0, (byte)data[i].Length });
                offset += data[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (byte[] d in data) w.Write(d);
        }

        private static void Login(BinaryWriter w)
        {
            byte[] name = Encoding.Unicode.GetBytes("Microsoft SQL Server");
            w.Write((byte)0xAD);
            w.Write((ushort)(1 + 4 + 1 + name.Length + 4));
            w.Write(new byte[] { 1, 0x74, 0x00, 0x00, 0x04, (byte)(name.Length / 2) });
            w.Write(name);
            w.Write(new byte[] { 16, 0, 0x07, 0xD0 });
            EnvChange(w, 1, BVarChar("DataAccessLayer"), BVarChar("master"));
            EnvChange(w, 4, BVarChar(PacketSize.ToString()), BVarChar(PacketSize.ToString()));
            EnvChange(w, 7, new[] { (byte)Collation.Length }.Concat(Collation).ToArray(), new byte[] { 0 });
            Done(w, 0xFD, 0, 0, 0);
        }

        private static byte[] BVarChar(string s) => new[] { (byte)s.Length }.Concat(Encoding.Unicode.GetBytes(s)).ToArray();

        private static void EnvChange(BinaryWriter w, byte type, byte[] newValue, byte[] oldValue)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + newValue.Length + oldValue.Length));
            w.Write(type);
            w.Write(newValue);
            w.Write(oldValue);
        }

        private static void Done(BinaryWriter w, byte token, ushort status, ushort command, long count)
        {
            w.Write(token);
            w.Write(status);
            w.Write(command);
            w.Write(count);
        }

        private static void WriteError(BinaryWriter w, int number, string message)
        {
            byte[] server = BVarChar("DataAccessLayer");
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + server.Length + 1 + 4));
            w.Write(number);
            w.Write((byte)1);
            w.Write((byte)16);
            w.Write((ushort)message.Length);
            w.Write(Encoding.Unicode.GetBytes(message));
            w.Write(server);
            w.Write((byte)0);
            w.Write(1);
        }

        private void Rpc(byte[] message, BinaryWriter w)
        {
            var r = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
            r.BaseStream.Position = r.ReadInt32();
            ushort nameLength = r.ReadUInt16();
            // A procedure sent by its numeric id becomes a name such as #10, which Database never
            // holds, so sp_executesql and the other system procedures fail with error 2812 here.
            string name = nameLength == 0xFFFF ? "#" + r.ReadUInt16() : Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2));
            r.ReadUInt16();
            var arguments = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            var sent = new List<string>();
            var outputs = new List<string>();
            while (r.BaseStream.Position < message.Length && message[r.BaseStream.Position] != 0xFF && message[r.BaseStream.Position] != 0x80)
            {
                string parameter = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                byte status = r.ReadByte();
                object value = ReadValue(r);
                sent.Add(parameter);
                if ((status & 0x01) != 0) outputs.Add(parameter);
                if ((status & 0x02) == 0) arguments[parameter] = value;
            }
            try
            {
                List<StatementResult> results = database.Execute(name, arguments, out Procedure procedure, out var variables);
                foreach (StatementResult result in results)
                {
                    if (result.Columns != null)
                    {
                        w.Write((byte)0x81);
                        w.Write((ushort)result.Columns.Count);
                        foreach (Column column in result.Columns)
                        {
                            w.Write(0);
                            w.Write((ushort)0x0001);
                            WriteTypeInfo(w, column.Type);
                            w.Write(BVarChar(column.Name));
                        }
                        foreach (object[] row in result.Rows)
                        {
                            w.Write((byte)0xD1);
                            for (int i = 0; i < row.Length; i++) WriteValue(w, result.Columns[i].Type, row[i]);
                        }
                    }
                    Done(w, 0xFF, 0x11, (ushort)(result.Columns != null ? 0xC1 : 0xC3), result.Count);
                }
                w.Write((byte)0x79);
                // The return status sent is always 0.
                w.Write(0);
                foreach (Parameter p in procedure.Parameters.Where(p => outputs.Contains(p.Name, StringComparer.OrdinalIgnoreCase)))
                {
                    w.Write((byte)0xAC);
                    w.Write((ushort)sent.FindIndex(o => string.Equals(o, p.Name, StringComparison.OrdinalIgnoreCase)));
                    w.Write(BVarChar(p.Name));
                    w.Write((byte)0x01);
                    w.Write(0);
                    w.Write((ushort)0x0001);
                    WriteTypeInfo(w, p.Type);
                    WriteValue(w, p.Type, variables[p.Name]);
                }
                Done(w, 0xFE, 0, 0, 0);
            }
            catch (SqlError e)
            {
                // An error throws away every result already written for this request, where SQL
                // Server would still have sent the results of the statements before the error.
                w.BaseStream.SetLength(0);
                WriteError(w, e.Number, e.Message);
                Done(w, 0xFE, 0x02, 0, 0);
            }
        }

        // Reads a parameter's TYPE_INFO and value, as SqlClient sends them, into the value SQLite holds.
        private static object ReadValue(BinaryReader r)
        {
            byte type = r.ReadByte();
            switch (type)
            {
                case 0x26: // INTN
                case 0x68: // BITN
                case 0x6D: // FLTN
                case 0x6F: // DATETIMN
                    r.ReadByte();
                    byte length = r.ReadByte();
                    if (length == 0) return null;
                    if (type == 0x6D) return length == 4 ? r.ReadSingle() : r.ReadDouble();
                    if (type == 0x6F)
                    {
                        DateTime date = new DateTime(1900, 1, 1).AddDays(r.ReadInt32());
                        // Fractions of a second are rounded away, where SQL Server keeps a
                        // datetime to 1/300 second.
                        return date.AddSeconds(Math.Round(r.ReadUInt32() / 300.0)).ToString(Database.DateFormat, CultureInfo.InvariantCulture);
                    }
                    byte[] bytes = r.ReadBytes(length);
                    return length == 1 ? bytes[0] : length == 2 ? BitConverter.ToInt16(bytes) : length == 4 ? BitConverter.ToInt32(bytes) : BitConverter.ToInt64(bytes);
                case 0x6A: // DECIMALN
                case 0x6C: // NUMERICN
                    r.ReadByte();
                    r.ReadByte();
                    byte scale = r.ReadByte();
                    byte size = r.ReadByte();
                    if (size == 0) return null;
                    bool positive = r.ReadByte() == 1;
                    byte[] magnitude = r.ReadBytes(size - 1);
                    var unscaled = new System.Numerics.BigInteger(magnitude, isUnsigned: true);
                    // Decimal parameters become doubles, so digits beyond a double's precision are
                    // lost, where SQL Server keeps the exact decimal.
                    double value = (double)unscaled / Math.Pow(10, scale);
                    return positive ? value : -value;
                case 0xE7: // NVARCHAR
                    ushort max = r.ReadUInt16();
                    r.ReadBytes(5);
                    if (max != 0xFFFF)
                    {
                        ushort n = r.ReadUInt16();
                        return n == 0xFFFF ? null : Encoding.Unicode.GetString(r.ReadBytes(n));
                    }
                    if (r.ReadUInt64() == ulong.MaxValue) return null;
                    var text = new MemoryStream();
                    for (uint chunk; (chunk = r.ReadUInt32()) != 0;) text.Write(r.ReadBytes((int)chunk));
                    return Encoding.Unicode.GetString(text.ToArray());
                default:
                    // Any other parameter type, such as varchar, varbinary or datetime2, ends the
                    // connection through the IOException catch in Serve, where SQL Server accepts
                    // it.
                    throw new IOException($"TDS type 0x{type:X2} is not served");
            }
        }

        private static void WriteTypeInfo(BinaryWriter w, SqlType type)
        {
            switch (type.Name)
            {
                case "int": w.Write(new byte[] { 0x26, 4 }); break;
                case "bigint": w.Write(new byte[] { 0x26, 8 }); break;
                case "bit": w.Write(new byte[] { 0x68, 1 }); break;
                case "float": w.Write(new byte[] { 0x6D, 8 }); break;
                case "datetime": w.Write(new byte[] { 0x6F, 8 }); break;
                case "decimal": w.Write(new byte[] { 0x6A, 17, type.Precision, type.Scale }); break;
                default:
                    w.Write((byte)0xE7);
                    w.Write((ushort)8000);
                    w.Write(Collation);
                    break;
            }
        }

        private static void WriteValue(BinaryWriter w, SqlType type, object value)
        {
            if (value == null)
            {
                if (type.Name == "nvarchar") w.Write((ushort)0xFFFF);
                else w.Write((byte)0);
                return;
            }
            switch (type.Name)
            {
                case "int": w.Write((byte)4); w.Write(Convert.ToInt32(value)); break;
                case "bigint": w.Write((byte)8); w.Write(Convert.ToInt64(value)); break;
                case "bit": w.Write((byte)1); w.Write((byte)(Convert.ToInt64(value) != 0 ? 1 : 0)); break;
                case "float": w.Write((byte)8); w.Write(Convert.ToDouble(value)); break;
                case "datetime":
                    DateTime date = Database.ParseDate(value.ToString());
                    w.Write((byte)8);
                    w.Write((date.Date - new DateTime(1900, 1, 1)).Days);
                    w.Write((uint)Math.Round(date.TimeOfDay.TotalSeconds * 300));
                    break;
                case "decimal":
                    decimal unscaled = decimal.Truncate(Math.Round(Convert.ToDecimal(value), type.Scale) * (decimal)Math.Pow(10, type.Scale));
                    int[] bits = decimal.GetBits(unscaled);
                    w.Write((byte)17);
                    w.Write((byte)(unscaled < 0 ? 0 : 1));
                    w.Write(bits[0]);
                    w.Write(bits[1]);
                    w.Write(bits[2]);
                    w.Write(0);
                    break;
                default:
                    byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                    w.Write((ushort)text.Length);
                    w.Write(text);
                    break;
            }
        }
    }
}
