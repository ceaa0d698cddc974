// Stand-in for the network endpoint of SQL Server: a TDS listener on the loopback address that lets the
// real System.Data.SqlClient talk to the stand-in's servers. It speaks only what that client needs: PRELOGIN
// (no encryption), LOGIN7 (SQL authentication), SQL batches and RPC calls of sp_executesql, answered by the
// stand-in's statement reader with result sets, DONE and ERROR tokens.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.SqlServer.Management.Smo.Sql;

namespace Microsoft.SqlServer.Management.Smo.Tds
{
    public static class SqlEndpoint
    {
        private static TcpListener s_listener;
        private static readonly object s_lock = new object();

        /// <summary>
        /// Starts the listener if needed and returns a connection string for it. The server is named in the
        /// Application Name; a null login means Windows authentication, sent as DOMAIN\user, a name no SQL
        /// login can have.
        /// </summary>
        public static string ConnectionString(string serverName, string login, string password)
        {
            SqlConnectionStringBuilder b = new SqlConnectionStringBuilder();
            b.DataSource = IPAddress.Loopback + "," + Port();
            b.ApplicationName = serverName;
            b.UserID = string.IsNullOrEmpty(login) ? Environment.UserDomainName + "\\" + Environment.UserName : login;
            b.Password = password ?? "";
            b.Pooling = false;
            b.Encrypt = false;
            return b.ConnectionString;
        }

        private static int Port()
        {
            lock (s_lock)
            {
                if (s_listener == null)
                {
                    string setting = Environment.GetEnvironmentVariable("SQLJM_TDS_PORT");
                    TcpListener l = new TcpListener(IPAddress.Loopback, string.IsNullOrEmpty(setting) ? 0 : int.Parse(setting));
                    l.Start();
                    Thread t = new Thread(() => Accept(l));
                    t.IsBackground = true;
                    t.Name = "TDS listener";
                    t.Start();
                    s_listener = l;
                }
                return ((IPEndPoint)s_listener.LocalEndpoint).Port;
            }
        }

        private static void Accept(TcpListener l)
        {
            while (true)
            {
                TcpClient c = l.AcceptTcpClient();
                Thread t = new Thread(() => new Session(c).Run());
                t.IsBackground = true;
                t.Start();
            }
        }
    }

    internal class Session
    {
        private const byte SqlBatch = 1, Rpc = 3, Reply = 4, Attention = 6, Login7 = 0x10, PreLogin = 0x12;
        internal static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private readonly TcpClient m_client;
        private readonly Stream m_stream;
        private int m_packetSize = 4096;
        private ServerState m_server;
        private string m_db = "master";

        public Session(TcpClient c)
        {
            m_client = c;
            m_stream = c.GetStream();
        }

        public void Run()
        {
            try
            {
                byte type;
                byte[] msg;
                while ((msg = Receive(out type)) != null)
                {
                    if (type == PreLogin)
                    {
                        SendPreLogin();
                    }
                    else if (type == Login7)
                    {
                        if (!DoLogin(msg))
                        {
                            break;
                        }
                    }
                    else if (m_server == null)
                    {
                        break;
                    }
                    else if (type == SqlBatch)
                    {
                        int h = BitConverter.ToInt32(msg, 0);
                        Execute(Encoding.Unicode.GetString(msg, h, msg.Length - h), null, false);
                    }
                    else if (type == Rpc)
                    {
                        DoRpc(msg);
                    }
                    else if (type == Attention)
                    {
                        TokenWriter w = new TokenWriter();
                        w.Done(0xFD, 0x20, 0, 0);
                        Send(w);
                    }
                    else
                    {
                        TokenWriter w = new TokenWriter();
                        w.Error(new SqlStatementException(40000, 16, "The stand-in does not support TDS message type " + type + "."), m_server.Name);
                        w.Done(0xFD, 2, 0, 0);
                        Send(w);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (SocketException)
            {
            }
            finally
            {
                m_client.Close();
            }
        }

        private byte[] Receive(out byte type)
        {
            MemoryStream ms = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadFully(header, 8))
                {
                    return null;
                }
                type = header[0];
                int len = (header[2] << 8 | header[3]) - 8;
                byte[] body = new byte[len];
                if (!ReadFully(body, len))
                {
                    return null;
                }
                ms.Write(body, 0, len);
                // Only the end-of-message status bit is read here; the reset-connection bit is
                // ignored, whereas a real server resets the session's state when a client sets it.
                if ((header[1] & 1) != 0)
                {
                    return ms.ToArray();
                }
            }
        }

        private bool ReadFully(byte[] buf, int len)
        {
            int got = 0;
            while (got < len)
            {
                int n = m_stream.Read(buf, got, len - got);
                if (n <= 0)
                {
                    return false;
                }
                got += n;
            }
            return true;
        }

        private void Send(TokenWriter w)
        {
            byte[] data = w.ToArray();
            int chunk = m_packetSize - 8, pos = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(chunk, data.Length - pos);
                bool last = pos + n >= data.Length;
                byte[] p = new byte[n + 8];
                p[0] = Reply;
                p[1] = (byte)(last ? 1 : 0);
                p[2] = (byte)((n + 8) >> 8);
                p[3] = (byte)(n + 8);
                p[5] = 0x34;
                p[6] = id++;
                Buffer.BlockCopy(data, pos, p, 8, n);
                m_stream.Write(p, 0, p.Length);
                pos += n;
            }
            while (pos < data.Length);
            m_stream.Flush();
        }

        private void SendPreLogin()
        {
            // Options VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS, then the terminator.
            byte[][] values = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            TokenWriter w = new TokenWriter();
            int offset = values.Length * 5 + 1;
            for (int i = 0; i < values.Length; i++)
            {
                w.Byte(i);
                w.Byte(offset >> 8);
                w.Byte(offset);
                w.Byte(values[i].Length >> 8);
                w.Byte(values[i].Length);
                offset += values[i].Length;
            }
            w.Byte(0xFF);
            foreach (byte[] v in values)
            {
                w.Bytes(v);
            }
            Send(w);
        }

        private static string LoginString(byte[] m, int at)
        {
            int off = BitConverter.ToUInt16(m, at), len = BitConverter.ToUInt16(m, at + 2);
            return Encoding.Unicode.GetString(m, off, len * 2);
        }

        private bool DoLogin(byte[] m)
        {
            string user = LoginString(m, 40), app = LoginString(m, 48);
            int off = BitConverter.ToUInt16(m, 44), len = BitConverter.ToUInt16(m, 46);
            byte[] pwd = new byte[len * 2];
            for (int i = 0; i < pwd.Length; i++)
            {
                // The client XORs each byte with 0xA5 and swaps its nibbles.
                int b = m[off + i] ^ 0xA5;
                pwd[i] = (byte)((b << 4 | b >> 4) & 0xFF);
            }
            string password = Encoding.Unicode.GetString(pwd);
            int size = BitConverter.ToInt32(m, 8);
            TokenWriter w = new TokenWriter();
            ServerState server = ServerState.Find(app ?? "");
            if (server == null)
            {
                // Here a server that did answer sends error 53 as an ERROR token; with a real
                // server, this error comes from the client library itself when no server is found.
                w.Error(new SqlStatementException(53, 20, "A network-related or instance-specific error occurred while establishing a connection to SQL Server. The server was not found or was not accessible. (provider: SQL Network Interfaces, error: 26 - Error Locating Server/Instance Specified)"), "");
                w.Done(0xFD, 2, 0, 0);
                Send(w);
                return false;
            }
            if (!ServerData.CheckLogin(app, user, password))
            {
                w.Error(new SqlStatementException(18456, 14, "Login failed for user '" + user + "'."), server.Name);
                w.Done(0xFD, 2, 0, 0);
                Send(w);
                return false;
            }
            m_server = server;
            m_db = ServerData.DefaultDatabase(server, user);
            // Unlike a real server, this login reply carries no INFO messages about the changed
            // database context and language, so SqlConnection.InfoMessage receives none at login.
            w.EnvChange(1, m_db, "master");
            w.EnvChangeBytes(7, Collation);
            w.EnvChange(2, "us_english", "");
            // LOGINACK: interface, TDS version (big-endian here), program name and version.
            uint version = 0x74000004u;
            string prog = "Microsoft SQL Server";
            int[] v = ServerData.Version(server);
            w.Byte(0xAD);
            w.Short(1 + 4 + 1 + prog.Length * 2 + 4);
            w.Byte(1);
            w.Byte((int)(version >> 24));
            w.Byte((int)(version >> 16));
            w.Byte((int)(version >> 8));
            w.Byte((int)version);
            w.BVarChar(prog);
            w.Byte(v[0]);
            w.Byte(v[1]);
            w.Byte(v[2] >> 8);
            w.Byte(v[2]);
            if (size >= 512 && size <= 32767)
            {
                w.EnvChange(4, size.ToString(), m_packetSize.ToString());
            }
            w.Done(0xFD, 0, 0, 0);
            Send(w);
            if (size >= 512 && size <= 32767)
            {
                m_packetSize = size;
            }
            return true;
        }

        private void DoRpc(byte[] m)
        {
            RpcReader r = new RpcReader(m, BitConverter.ToInt32(m, 0));
            string proc = r.ProcName();
            r.Short();
            List<KeyValuePair<string, object>> args = new List<KeyValuePair<string, object>>();
            // The loop stops at the first 0x80 or 0xFF batch separator, so any further RPC
            // requests in the same message are never run; a real server executes each of them in
            // turn.
            while (!r.End && r.Peek() != 0x80 && r.Peek() != 0xFF)
            {
                string name = r.BVarChar();
                // The parameter's status flags are read and dropped, so output parameters never
                // come back as RETURNVALUE tokens, as they would from a real server.
                r.Byte();
                args.Add(new KeyValuePair<string, object>(name, r.Value()));
            }
            Dictionary<string, object> pars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 2; i < args.Count; i++)
            {
                pars[args[i].Key] = args[i].Value;
            }
            // SqlCommand calls only sp_executesql; any other procedure is read as EXEC name, which the reader refuses.
            Execute(proc == "sp_executesql" && args.Count > 0 ? args[0].Value as string ?? "" : "EXEC " + proc, pars, true);
        }

        private void Execute(string sql, Dictionary<string, object> pars, bool rpc)
        {
            TokenWriter w = new TokenWriter();
            List<SqlResult> results = new List<SqlResult>();
            SqlStatementException error = null;
            try
            {
                SqlStatementReader.Run(m_server, sql, pars, ref m_db, results);
            }
            catch (SqlStatementException e)
            {
                error = e;
            }
            catch (Exception e)
            {
                error = new SqlStatementException(50000, 16, e.Message);
            }
            byte done = (byte)(rpc ? 0xFF : 0xFD);
            for (int i = 0; i < results.Count; i++)
            {
                SqlResult res = results[i];
                bool more = rpc || error != null || i < results.Count - 1;
                if (res.Database != null)
                {
                    w.EnvChange(1, res.Database, res.OldDatabase);
                    w.Done(done, more ? 1 : 0, 0xE2, 0);
                }
                else if (res.Table != null)
                {
                    w.Table(res.Table);
                    w.Done(done, (more ? 1 : 0) | 0x10, 0xC1, res.Table.Rows.Count);
                }
                else
                {
                    w.Done(done, more ? 1 : 0, 0, 0);
                }
            }
            if (error != null)
            {
                w.Error(error, m_server.Name);
                if (!rpc)
                {
                    w.Done(0xFD, 2, 0, 0);
                }
            }
            if (rpc)
            {
                w.Byte(0x79);
                w.Int(error == null ? 0 : -6);
                w.Done(0xFE, error == null ? 0 : 2, 0xE0, 0);
            }
            else if (results.Count == 0 && error == null)
            {
                w.Done(0xFD, 0, 0, 0);
            }
            Send(w);
        }
    }

    internal class TokenWriter
    {
        private readonly MemoryStream m_ms = new MemoryStream();
        private readonly BinaryWriter m_w;

        public TokenWriter()
        {
            m_w = new BinaryWriter(m_ms, Encoding.Unicode);
        }

        public byte[] ToArray()
        {
            m_w.Flush();
            return m_ms.ToArray();
        }

        public void Byte(int b) { m_w.Write((byte)b); }
        public void Short(int s) { m_w.Write((ushort)s); }
        public void Int(int i) { m_w.Write(i); }
        public void Bytes(byte[] b) { m_w.Write(b); }

        public void BVarChar(string s)
        {
            Byte(s.Length);
            m_w.Write(Encoding.Unicode.GetBytes(s));
        }

        public void Done(byte token, int status, int cmd, long rows)
        {
            Byte(token);
            Short(status);
            Short(cmd);
            m_w.Write(rows);
        }

        public void EnvChange(int type, string now, string old)
        {
            Byte(0xE3);
            Short(3 + (now.Length + old.Length) * 2);
            Byte(type);
            BVarChar(now);
            BVarChar(old);
        }

        public void EnvChangeBytes(int type, byte[] now)
        {
            Byte(0xE3);
            Short(3 + now.Length);
            Byte(type);
            Byte(now.Length);
            Bytes(now);
            Byte(0);
        }

        public void Error(SqlStatementException e, string server)
        {
            string msg = e.Message;
            Byte(0xAA);
            Short(4 + 1 + 1 + 2 + msg.Length * 2 + 1 + server.Length * 2 + 1 + 4);
            Int(e.Number);
            Byte(e.State);
            Byte(e.Class);
            Short(msg.Length);
            m_w.Write(Encoding.Unicode.GetBytes(msg));
            BVarChar(server);
            BVarChar("");
            // The procedure name is always empty and the line number is always 1, whereas a real
            // server reports the line where the error occurred.
            Int(1);
        }

        public void Table(DataTable t)
        {
            int n = t.Columns.Count;
            bool[] plp = new bool[n];
            Byte(0x81);
            Short(n);
            for (int c = 0; c < n; c++)
            {
                Type type = t.Columns[c].DataType;
                Int(0);
                // Every column is sent with user type 0 and the nullable flag, whatever the
                // DataTable column's AllowDBNull says; a real server sends each column's declared
                // nullability.
                Short(1);
                // The reader's result sets hold only strings, Guids and ints.
                if (type == typeof(string))
                {
                    foreach (DataRow r in t.Rows)
                    {
                        plp[c] |= r[c] is string && ((string)r[c]).Length > 4000;
                    }
                    Byte(0xE7);
                    // The column is declared as nvarchar(4000), or as nvarchar(max) when any value
                    // in it is longer than 4000 characters, so the type depends on the rows sent
                    // rather than on a real column definition.
                    Short(plp[c] ? 0xFFFF : 8000);
                    Bytes(Session.Collation);
                }
                else if (type == typeof(Guid))
                {
                    Byte(0x24);
                    Byte(16);
                }
                else
                {
                    Byte(0x26);
                    Byte(4);
                }
                BVarChar(t.Columns[c].ColumnName);
            }
            foreach (DataRow r in t.Rows)
            {
                Byte(0xD1);
                for (int c = 0; c < n; c++)
                {
                    Value(r[c], t.Columns[c].DataType, plp[c]);
                }
            }
        }

        private void Value(object o, Type type, bool plp)
        {
            if (type == typeof(string))
            {
                byte[] data = o is DBNull ? null : Encoding.Unicode.GetBytes((string)o);
                if (!plp)
                {
                    Short(data == null ? 0xFFFF : data.Length);
                }
                else if (data == null)
                {
                    m_w.Write(ulong.MaxValue);
                    return;
                }
                else
                {
                    m_w.Write((ulong)data.Length);
                    if (data.Length > 0)
                    {
                        Int(data.Length);
                    }
                }
                if (data != null)
                {
                    Bytes(data);
                }
                if (plp)
                {
                    Int(0);
                }
            }
            else if (o is DBNull)
            {
                Byte(0);
            }
            else if (type == typeof(Guid))
            {
                Byte(16);
                Bytes(((Guid)o).ToByteArray());
            }
            else
            {
                Byte(4);
                Int(Convert.ToInt32(o));
            }
        }
    }

    /// <summary>Reads the procedure name and the typed parameters of an RPC request.</summary>
    internal class RpcReader
    {
        private readonly byte[] m_m;
        private int m_p;

        public RpcReader(byte[] m, int start)
        {
            m_m = m;
            m_p = start;
        }

        public bool End { get { return m_p >= m_m.Length; } }
        public int Peek() { return m_m[m_p]; }
        public int Byte() { return m_m[m_p++]; }

        public int Short()
        {
            m_p += 2;
            return BitConverter.ToUInt16(m_m, m_p - 2);
        }

        private byte[] Take(int n)
        {
            byte[] b = new byte[n];
            Buffer.BlockCopy(m_m, m_p, b, 0, n);
            m_p += n;
            return b;
        }

        public string BVarChar()
        {
            return Encoding.Unicode.GetString(Take(Byte() * 2));
        }

        public string ProcName()
        {
            int n = Short();
            if (n != 0xFFFF)
            {
                return Encoding.Unicode.GetString(Take(n * 2));
            }
            int id = Short();
            return id == 10 ? "sp_executesql" : "sp_procid" + id;
        }

        /// <summary>Reads a TYPE_INFO and the value after it; the program's parameters are nvarchar(n), int and uniqueidentifier.</summary>
        public object Value()
        {
            int type = Byte();
            if (type == 0x24 || type == 0x26)
            {
                // GUIDN and INTN: the type's length, then the value's length (0 for NULL) and bytes.
                Byte();
                byte[] v = Take(Byte());
                return v.Length == 0 ? DBNull.Value : type == 0x24 ? (object)new Guid(v) : BitConverter.ToInt32(v, 0);
            }
            if (type != 0xE7 || Short() == 0xFFFF)
            {
                throw new SqlStatementException(8016, 16, "The stand-in reads only nvarchar(n), int and uniqueidentifier parameters, not TDS type 0x" + type.ToString("X2") + ".");
            }
            Take(5);
            int len = Short();
            return len == 0xFFFF ? (object)DBNull.Value : Encoding.Unicode.GetString(Take(len));
        }
    }
}
