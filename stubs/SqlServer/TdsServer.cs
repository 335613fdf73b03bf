// Stands in for SQL Server, which cannot be had on these machines: a TDS listener on 127.0.0.1 that
// speaks enough of the protocol for SqlClient (login, SQL batches, sp_executesql RPCs, transaction
// requests) and hands every statement on to one in-memory SQLite database, after translating the
// T-SQL forms that EF6, src/ORM/Schema.sql and src/Report send. Transaction requests are answered
// but not forwarded: each statement commits on its own. Results are SQLite's, from the stored rows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public sealed class TdsServer : IDisposable
    {
        private const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static readonly DateTime Epoch1900 = new DateTime(1900, 1, 1);
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        private const RegexOptions Ignore = RegexOptions.IgnoreCase;

        private readonly TcpListener listener;
        /// <summary>
        /// All connections share this one in-memory SQLite database and the databases attached to
        /// it, so every table and row is lost on Dispose, whereas SQL Server keeps its databases on
        /// disk.
        /// </summary>
        private readonly SqliteConnection db = new SqliteConnection("Data Source=:memory:");
        private readonly HashSet<string> attached = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public TdsServer(int port)
        {
            db.Open();
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Stop();
            db.Dispose();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    byte type;
                    byte[] message;
                    while ((message = ReadMessage(stream, out type)) != null)
                    {
                        var reply = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
                        switch (type)
                        {
                            case 0x12: PreLogin(reply); break;
                            // The login record is not parsed. Any user, password and database name
                            // is accepted with a LOGINACK, whereas SQL Server checks the
                            // credentials and rejects a failed login.
                            case 0x10: Login(reply); break;
                            case 0x01: Execute(reply, Encoding.Unicode.GetString(message, AllHeadersLength(message), message.Length - AllHeadersLength(message)), new Dictionary<string, object>()); break;
                            case 0x03: Rpc(reply, message); break;
                            // An attention gets its acknowledging DONE at once. Each batch here
                            // runs to its end before the next message is read, whereas SQL Server
                            // cancels the request still running.
                            case 0x06: Done(reply, DoneAttention, 0); break;
                            // Transaction requests get a bare DONE, without the ENVCHANGE carrying
                            // a transaction descriptor that SQL Server returns when a transaction
                            // begins, commits or rolls back.
                            default: Done(reply, 0, 0); break; // 0x0E: begin, commit, rollback
                        }
                        Send(stream, ((MemoryStream)reply.BaseStream).ToArray());
                    }
                }
                catch (IOException) { }
            }
        }

        // Joins the packets of one request up to the one with the end-of-message bit.
        private static byte[] ReadMessage(Stream stream, out byte type)
        {
            var body = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            do
            {
                if (!ReadExactly(stream, header)) return null;
                type = header[0];
                byte[] part = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadExactly(stream, part)) return null;
                body.Write(part, 0, part.Length);
            } while ((header[1] & 0x01) == 0);
            return body.ToArray();
        }

        private static bool ReadExactly(Stream stream, byte[] buffer)
        {
            try
            {
                stream.ReadExactly(buffer, 0, buffer.Length);
                return true;
            }
            catch (EndOfStreamException)
            {
                return false;
            }
        }

        private static void Send(Stream stream, byte[] data)
        {
            const int size = 4096 - 8;
            int offset = 0;
            byte packet = 1;
            do
            {
                int length = Math.Min(size, data.Length - offset);
                bool last = offset + length == data.Length;
                stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packet++, 0 }, 0, 8);
                stream.Write(data, offset, length);
                offset += length;
            } while (offset < data.Length);
        }

        private static void PreLogin(BinaryWriter w)
        {
            // VERSION, ENCRYPTION (NOT_SUP), INSTOPT, THREADID, MARS, then the terminator.
            byte[][] options = { new byte[] { 16, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                w.Write(new byte[] { (byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)options[i].Length });
                offset += options[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (byte[] option in options) w.Write(option);
        }

        private static void Login(BinaryWriter w)
        {
            w.Write((byte)0xE3); // ENVCHANGE: SQL collation
            w.Write((ushort)8);
            w.Write((byte)7);
            w.Write((byte)5);
            w.Write(Collation);
            w.Write((byte)0);
            const string name = "SQL Server stand-in";
            w.Write((byte)0xAD); // LOGINACK
            w.Write((ushort)(1 + 4 + 1 + name.Length * 2 + 4));
            w.Write(new byte[] { 1, 0x74, 0x00, 0x00, 0x04 });
            WriteBVarChar(w, name);
            w.Write(new byte[] { 16, 0, 0x07, 0xD0 });
            Done(w, 0, 0);
        }

        private static int AllHeadersLength(byte[] message)
        {
            return BitConverter.ToInt32(message, 0);
        }

        // sp_executesql: the statement, its declarations, then the named parameters.
        private void Rpc(BinaryWriter w, byte[] message)
        {
            var r = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
            r.BaseStream.Position = AllHeadersLength(message);
            ushort nameLength = r.ReadUInt16();
            string proc = nameLength == 0xFFFF ? "#" + r.ReadUInt16() : new string(r.ReadChars(nameLength));
            r.ReadUInt16(); // option flags
            var values = new List<object>();
            var parameters = new Dictionary<string, object>();
            try
            {
                while (r.BaseStream.Position < r.BaseStream.Length)
                {
                    string name = new string(r.ReadChars(r.ReadByte()));
                    r.ReadByte(); // status
                    object value = ReadValue(r);
                    values.Add(value);
                    if (name.Length > 0) parameters[name] = value;
                }
            }
            catch (Exception ex)
            {
                Error(w, ex.Message);
                return;
            }
            // Only sp_executesql, sent by name or as procedure id 10, is run. Any other stored
            // procedure ends with an error here, whereas SQL Server would run it.
            if (proc != "#10" && !proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                Error(w, "Could not find stored procedure '" + proc + "'.");
                return;
            }
            Execute(w, (string)values[0], parameters);
        }

        private static object ReadValue(BinaryReader r)
        {
            byte type = r.ReadByte();
            switch (type)
            {
                case 0x26: // INTN
                case 0x68: // BITN
                case 0x6D: // FLTN
                    {
                        r.ReadByte();
                        int length = r.ReadByte();
                        switch (length)
                        {
                            case 0: return null;
                            case 1: return (long)r.ReadByte();
                            case 2: return (long)r.ReadInt16();
                            case 4: return type == 0x6D ? r.ReadSingle() : (object)(long)r.ReadInt32();
                            default: return type == 0x6D ? r.ReadDouble() : (object)r.ReadInt64();
                        }
                    }
                case 0xE7: // NVARCHAR
                case 0xA7: // VARCHAR
                    {
                        ushort max = r.ReadUInt16();
                        r.ReadBytes(5);
                        byte[] data = max == 0xFFFF ? ReadPlp(r) : ReadUShortBytes(r);
                        return data == null ? null : (type == 0xE7 ? Encoding.Unicode : Encoding.UTF8).GetString(data);
                    }
                case 0x2A: // DATETIME2N
                    {
                        int scale = r.ReadByte();
                        int length = r.ReadByte();
                        if (length == 0) return null;
                        byte[] data = r.ReadBytes(length);
                        long time = 0;
                        for (int i = length - 4; i >= 0; i--) time = (time << 8) | data[i];
                        int days = data[length - 3] | (data[length - 2] << 8) | (data[length - 1] << 16);
                        return Text(new DateTime(1, 1, 1).AddDays(days).AddTicks(time * (long)Math.Pow(10, 7 - scale)));
                    }
                case 0x6F: // DATETIMN
                    {
                        r.ReadByte();
                        int length = r.ReadByte();
                        if (length == 0) return null;
                        if (length == 4) return Text(Epoch1900.AddDays(r.ReadUInt16()).AddMinutes(r.ReadUInt16()));
                        return Text(Epoch1900.AddDays(r.ReadInt32()).AddMilliseconds(Math.Round(r.ReadUInt32() * 10 / 3.0)));
                    }
                default:
                    // Decimal, money, binary, uniqueidentifier, date-only and other parameter
                    // types that SQL Server accepts end the request with an error here.
                    throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported by the stand-in.");
            }
        }

        private static string Text(DateTime value)
        {
            return value.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        private static byte[] ReadUShortBytes(BinaryReader r)
        {
            ushort length = r.ReadUInt16();
            return length == 0xFFFF ? null : r.ReadBytes(length);
        }

        private static byte[] ReadPlp(BinaryReader r)
        {
            if (r.ReadUInt64() == ulong.MaxValue) return null;
            var data = new MemoryStream();
            for (uint chunk = r.ReadUInt32(); chunk != 0; chunk = r.ReadUInt32())
            {
                data.Write(r.ReadBytes((int)chunk), 0, (int)chunk);
            }
            return data.ToArray();
        }

        private void Execute(BinaryWriter w, string sql, Dictionary<string, object> parameters)
        {
            lock (db)
            {
                try
                {
                    List<string> statements = Split(Translate(sql));
                    for (int i = 0; i < statements.Count; i++)
                    {
                        ushort more = i < statements.Count - 1 ? DoneMore : (ushort)0;
                        using (SqliteCommand command = db.CreateCommand())
                        {
                            command.CommandText = Limit(statements[i]);
                            foreach (var p in parameters) command.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
                            using (SqliteDataReader reader = command.ExecuteReader())
                            {
                                if (reader.FieldCount > 0)
                                {
                                    Done(w, (ushort)(DoneCount | more), WriteResult(w, reader));
                                }
                                else
                                {
                                    int count = reader.RecordsAffected;
                                    Done(w, (ushort)((count >= 0 ? DoneCount : 0) | more), Math.Max(count, 0));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Error(w, ex.Message);
                }
            }
        }

        // The T-SQL forms that arrive, in SQLite's words; another database's objects live in an
        // in-memory database attached under its name on first sight.
        private string Translate(string sql)
        {
            foreach (Match m in Regex.Matches(sql, @"\b(\w+)\.\[?dbo\]?\.", Ignore))
            {
                string name = m.Groups[1].Value;
                if (attached.Add(name))
                {
                    using (SqliteCommand attach = db.CreateCommand())
                    {
                        attach.CommandText = "ATTACH DATABASE ':memory:' AS [" + name + "]";
                        attach.ExecuteNonQuery();
                    }
                }
            }
            sql = Regex.Replace(sql, @"(\[dbo\]|\bdbo)\.", "", Ignore);
            sql = Regex.Replace(sql, @"serverproperty\s*\(\s*'EngineEdition'\s*\)", "3", Ignore);
            sql = Regex.Replace(sql, @"\bINSERT\s+(?!INTO\b)", "INSERT INTO ", Ignore);
            sql = Regex.Replace(sql, @"@@ROWCOUNT", "changes()", Ignore);
            sql = Regex.Replace(sql, @"\bscope_identity\s*\(\s*\)", "last_insert_rowid()", Ignore);
            // Only DATEDIFF(SECOND, ...) with arguments holding no comma or parenthesis is
            // rewritten. Any other date part or nested argument reaches SQLite, which has no
            // DATEDIFF function, so the statement fails, whereas SQL Server supports them.
            sql = Regex.Replace(sql, @"\bDATEDIFF\s*\(\s*SECOND\s*,\s*([^,()]+?)\s*,\s*([^,()]+?)\s*\)", "(strftime('%s',$2)-strftime('%s',$1))", Ignore);
            sql = Regex.Replace(sql, @"\bINT\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)", "INTEGER", Ignore);
            return Regex.Replace(sql, @"\(\s*MAX\s*\)", "", Ignore);
        }

        // A batch's statements come without ';': a new one begins on a line that starts with a
        // statement keyword outside any parentheses or quotes.
        private static List<string> Split(string sql)
        {
            var statements = new List<string>();
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'') quoted = !quoted;
                else if (!quoted && c == '(') depth++;
                else if (!quoted && c == ')') depth--;
                else if (!quoted && depth == 0 && c == '\n' && i > start
                    && Regex.IsMatch(sql.Substring(i + 1), @"^\s*(SELECT|INSERT|UPDATE|DELETE|CREATE|DROP|ALTER)\b", Ignore))
                {
                    statements.Add(sql.Substring(start, i - start));
                    start = i + 1;
                }
            }
            statements.Add(sql.Substring(start));
            return statements.Where(s => s.Trim().Length > 0).ToList();
        }

        private static string Limit(string statement)
        {
            // Only the first TOP with a number in parentheses becomes LIMIT. TOP n without
            // parentheses is left as is, which SQL Server accepts but SQLite does not.
            Match top = Regex.Match(statement, @"\bTOP\s*\(\s*(\d+)\s*\)", Ignore);
            return top.Success ? statement.Remove(top.Index, top.Length).TrimEnd() + " LIMIT " + top.Groups[1].Value : statement;
        }

        // Column types: INTN 4 for integers, FLTN 8, DATETIMN for columns declared as dates, else
        // NVARCHAR (as PLP when a value is over 4000 characters).
        private static long WriteResult(BinaryWriter w, SqliteDataReader reader)
        {
            int n = reader.FieldCount;
            var rows = new List<object[]>();
            string[] declared = new string[n];
            for (int i = 0; i < n; i++)
            {
                try { declared[i] = reader.GetDataTypeName(i).ToUpperInvariant(); }
                catch (InvalidOperationException) { declared[i] = ""; }
            }
            while (reader.Read())
            {
                var row = new object[n];
                for (int i = 0; i < n; i++) row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                rows.Add(row);
            }
            char[] kinds = new char[n];
            bool[] plp = new bool[n];
            w.Write((byte)0x81); // COLMETADATA
            w.Write((ushort)n);
            for (int i = 0; i < n; i++)
            {
                var values = rows.Select(row => row[i]).Where(v => v != null).ToList();
                string d = declared[i];
                kinds[i] = d.Contains("DATE") || d.Contains("TIME") ? 'D'
                    : d.Contains("CHAR") || d.Contains("TEXT") || values.Any(v => v is string) ? 'S'
                    : d.Contains("INT") || (values.Count > 0 && values.All(v => v is long)) ? 'I'
                    : values.Count > 0 && values.All(v => v is double || v is long) ? 'F' : 'S';
                plp[i] = values.Any(v => v is string s && s.Length > 4000);
                w.Write(0); // user type
                w.Write((ushort)0x0001); // nullable
                switch (kinds[i])
                {
                    // Every integer column is described as a 4-byte int, whereas SQL Server
                    // describes bigint, smallint, tinyint and bit columns by their own types.
                    case 'I': w.Write(new byte[] { 0x26, 4 }); break;
                    case 'F': w.Write(new byte[] { 0x6D, 8 }); break;
                    // Date columns always go out as DATETIME, whose time is kept in 1/300 seconds,
                    // whereas SQL Server sends datetime2 columns at their declared precision.
                    case 'D': w.Write(new byte[] { 0x6F, 8 }); break;
                    default: w.Write((byte)0xE7); w.Write((ushort)(plp[i] ? 0xFFFF : 8000)); w.Write(Collation); break;
                }
                WriteBVarChar(w, reader.GetName(i));
            }
            foreach (object[] row in rows)
            {
                w.Write((byte)0xD1); // ROW
                for (int i = 0; i < n; i++)
                {
                    object v = row[i];
                    switch (kinds[i])
                    {
                        case 'I':
                            if (v == null) w.Write((byte)0); else { w.Write((byte)4); w.Write(Convert.ToInt32(v, CultureInfo.InvariantCulture)); }
                            break;
                        case 'F':
                            if (v == null) w.Write((byte)0); else { w.Write((byte)8); w.Write(Convert.ToDouble(v, CultureInfo.InvariantCulture)); }
                            break;
                        case 'D':
                            if (v == null) { w.Write((byte)0); break; }
                            DateTime t = DateTime.Parse(Convert.ToString(v, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                            w.Write((byte)8);
                            w.Write((int)(t.Date - Epoch1900).TotalDays);
                            w.Write((uint)Math.Round(t.TimeOfDay.TotalMilliseconds * 3 / 10));
                            break;
                        default:
                            byte[] data = v == null ? null : Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                            if (plp[i])
                            {
                                if (data == null) { w.Write(ulong.MaxValue); break; }
                                w.Write((ulong)data.Length);
                                if (data.Length > 0) { w.Write((uint)data.Length); w.Write(data); }
                                w.Write(0u);
                            }
                            else if (data == null) w.Write((ushort)0xFFFF);
                            else { w.Write((ushort)data.Length); w.Write(data); }
                            break;
                    }
                }
            }
            return rows.Count;
        }

        private static void Done(BinaryWriter w, ushort status, long count)
        {
            w.Write((byte)0xFD);
            w.Write(status);
            w.Write((ushort)0);
            w.Write(count);
        }

        private static void Error(BinaryWriter w, string message)
        {
            const string server = "127.0.0.1";
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
            // Every error carries number 50000, state 1 and class 16, whatever failed, whereas SQL
            // Server gives each error its own number, such as 208 for an invalid object name.
            w.Write(50000);
            w.Write((byte)1); // state
            w.Write((byte)16); // class: an error the client raises
            w.Write((ushort)message.Length);
            w.Write(Encoding.Unicode.GetBytes(message));
            WriteBVarChar(w, server);
            w.Write((byte)0);
            w.Write(1);
            Done(w, DoneError, 0);
        }

        private static void WriteBVarChar(BinaryWriter w, string text)
        {
            w.Write((byte)text.Length);
            w.Write(Encoding.Unicode.GetBytes(text));
        }
    }
}
