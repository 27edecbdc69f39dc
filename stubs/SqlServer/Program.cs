// A stand-in for SQL Server, not SQL Server: it replaces the database host on machines that have none.
// It speaks only the part of TDS 7.4 that Mono's System.Data.SqlClient uses with SQL_Class (PRELOGIN
// without encryption, LOGIN7 for any login, SQL batches and sp_executesql), listens on 127.0.0.1 only,
// and hands each statement to SQLite, rewriting just the T-SQL forms that SQL_Class and the schema send.
// Usage: dotnet SqlServer.dll <port> <SQLite database file> <schema file, applied when the file is new>
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

var database = new SqliteConnectionStringBuilder { DataSource = args[1] }.ToString();
if (!File.Exists(args[1]))
{
    using var db = new SqliteConnection(database);
    db.Open();
    using var schema = db.CreateCommand();
    schema.CommandText = Session.ToSqlite(File.ReadAllText(args[2]));
    schema.ExecuteNonQuery();
}
var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
listener.Start();
Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + args[0]);
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(() =>
    {
        try { using var session = new Session(client.GetStream(), database); session.Run(); }
        catch (Exception e) when (e is IOException || e is EndOfStreamException) { }
        finally { client.Close(); }
    }) { IsBackground = true }.Start();
}

class Session : IDisposable
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
    readonly Stream net;
    readonly SqliteConnection db;
    readonly MemoryStream reply = new MemoryStream();

    public Session(Stream net, string database)
    {
        this.net = net;
        db = new SqliteConnection(database);
        db.Open();
    }

    public void Dispose() => db.Dispose();

    public void Run()
    {
        var head = new byte[8];
        while (true)
        {
            // A message is one or more packets; the last one has the end-of-message bit. The
            // reset-connection bit (0x08) of a pooled connection needs nothing here.
            var message = new MemoryStream();
            do
            {
                net.ReadExactly(head);
                var body = new byte[(head[2] << 8 | head[3]) - 8];
                net.ReadExactly(body);
                message.Write(body);
            } while ((head[1] & 1) == 0);
            var data = message.ToArray();
            switch (head[0])
            {
                case 0x12: // PRELOGIN: VERSION 16.0, ENCRYPTION NOT_SUP, INSTOPT 0, MARS off
                    reply.Write(new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF,
                        16, 0, 0, 0, 0, 0, 2, 0, 0 });
                    break;
                case 0x10: // LOGIN7
                    EnvChange(1, Text("ApplyEmail"), Text("master"));
                    EnvChange(7, new byte[] { 5 }.Concat(Collation).ToArray(), new byte[] { 0 });
                    EnvChange(4, Text("4096"), Text("4096"));
                    var name = Text("SQL Server stand-in");
                    reply.WriteByte(0xAD);
                    Short(1 + 4 + name.Length + 4);
                    reply.Write(new byte[] { 1, 0x74, 0, 0, 4 });
                    reply.Write(name);
                    reply.Write(new byte[] { 16, 0, 0, 0 });
                    Done(0, 0);
                    break;
                case 0x01: // SQL batch, after ALL_HEADERS
                    int start = BitConverter.ToInt32(data, 0);
                    Execute(Encoding.Unicode.GetString(data, start, data.Length - start), new List<(string, string)>());
                    break;
                case 0x03:
                    Rpc(data);
                    break;
            }
            Send();
        }
    }

    void Rpc(byte[] data)
    {
        int at = BitConverter.ToInt32(data, 0);
        if (BitConverter.ToUInt16(data, at) != 0xFFFF || BitConverter.ToUInt16(data, at + 2) != 10)
        {
            Error("Only sp_executesql is served.");
            return;
        }
        at += 6;
        // Parameters in order: @stmt, @params, then the values, each NVARCHAR. A parameter whose
        // value is null goes with the default-value bit (0x02) and counts as not sent.
        var values = new List<(string Name, string Value)>();
        while (at < data.Length)
        {
            string name = Encoding.Unicode.GetString(data, at + 1, data[at] * 2);
            at += 1 + data[at] * 2;
            bool unsent = (data[at++] & 2) != 0;
            if (data[at] != 0xE7)
            {
                Error("Only NVARCHAR parameters are served.");
                return;
            }
            bool plp = BitConverter.ToUInt16(data, at + 1) == 0xFFFF;
            at += 3 + Collation.Length;
            var value = new MemoryStream();
            if (plp ? BitConverter.ToInt64(data, at) == -1 : BitConverter.ToUInt16(data, at) == 0xFFFF)
            {
                if (!unsent) values.Add((name, null));
                at += plp ? 8 : 2;
                continue;
            }
            if (!plp)
            {
                value.Write(data, at + 2, BitConverter.ToUInt16(data, at));
                at += 2 + (int)value.Length;
            }
            else for (at += 8; ; )
            {
                int chunk = BitConverter.ToInt32(data, at);
                at += 4;
                if (chunk == 0) break;
                value.Write(data, at, chunk);
                at += chunk;
            }
            if (!unsent) values.Add((name, Encoding.Unicode.GetString(value.ToArray())));
        }
        var sent = values.Skip(2).ToList();
        foreach (Match declared in Regex.Matches(values.Count > 1 ? values[1].Value ?? "" : "", @"@\w+"))
        {
            if (!sent.Any(v => string.Equals(v.Name, declared.Value, StringComparison.OrdinalIgnoreCase)))
            {
                Error($"The parameterized query '({values[1].Value}){values[0].Value}' expects the parameter '{declared.Value}', which was not supplied.");
                return;
            }
        }
        Execute(values[0].Value, sent);
    }

    void Execute(string sql, List<(string Name, string Value)> parameters)
    {
        try
        {
            using var command = db.CreateCommand();
            command.CommandText = ToSqlite(sql);
            foreach (var (name, value) in parameters) command.Parameters.AddWithValue(name, (object)value ?? DBNull.Value);
            using var reader = command.ExecuteReader();
            do
            {
                if (reader.FieldCount == 0) continue;
                // Every column goes as a nullable nvarchar(max).
                reply.WriteByte(0x81);
                Short(reader.FieldCount);
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    reply.Write(new byte[] { 0, 0, 0, 0, 1, 0, 0xE7, 0xFF, 0xFF });
                    reply.Write(Collation);
                    reply.Write(Text(reader.GetName(i)));
                }
                long rows = 0;
                for (; reader.Read(); rows++)
                {
                    reply.WriteByte(0xD1);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        if (reader.IsDBNull(i))
                        {
                            reply.Write(BitConverter.GetBytes(-1L));
                            continue;
                        }
                        var value = Encoding.Unicode.GetBytes(Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture));
                        reply.Write(BitConverter.GetBytes((long)value.Length));
                        if (value.Length > 0) reply.Write(BitConverter.GetBytes(value.Length));
                        reply.Write(value);
                        reply.Write(BitConverter.GetBytes(0));
                    }
                }
                Done(0x11, rows);
            } while (reader.NextResult());
            Done(0x10, Math.Max(reader.RecordsAffected, 0));
        }
        catch (SqliteException e)
        {
            reply.SetLength(0);
            Error(e.Message);
        }
    }

    public static string ToSqlite(string sql)
    {
        sql = Regex.Replace(sql, @"\bN'", "'");
        sql = Regex.Replace(sql, @"\s\+\s", " || ");
        sql = Regex.Replace(sql, @"\bisnull\(", "ifnull(", Options);
        sql = Regex.Replace(sql, @"\bint\s+identity\s*\(\s*1\s*,\s*1\s*\)", "integer", Options);
        sql = Regex.Replace(sql, @"^\s*update\s+top\s*\(\s*1\s*\)\s+(\S+)\s+(set\s.*?)\s+where\s+(.*)$",
            "update $1 $2 where rowid in (select rowid from $1 where $3 limit 1)", Options);
        return Regex.Replace(sql, @"^\s*delete\s+top\s*\(\s*1\s*\)\s+from\s+(\S+)\s+where\s+(.*)$",
            "delete from $1 where rowid in (select rowid from $1 where $2 limit 1)", Options);
    }

    void Error(string message)
    {
        var server = Text("localhost");
        reply.WriteByte(0xAA);
        Short(4 + 1 + 1 + 2 + message.Length * 2 + server.Length + 1 + 4);
        reply.Write(BitConverter.GetBytes(50000));
        reply.Write(new byte[] { 1, 16 });
        Short(message.Length);
        reply.Write(Encoding.Unicode.GetBytes(message));
        reply.Write(server);
        reply.WriteByte(0);
        reply.Write(BitConverter.GetBytes(1));
        Done(0x02, 0);
    }

    void EnvChange(byte type, byte[] now, byte[] old)
    {
        reply.WriteByte(0xE3);
        Short(1 + now.Length + old.Length);
        reply.WriteByte(type);
        reply.Write(now);
        reply.Write(old);
    }

    void Done(int status, long rows)
    {
        reply.WriteByte(0xFD);
        Short(status);
        Short(0);
        reply.Write(BitConverter.GetBytes(rows));
    }

    void Short(int value) => reply.Write(BitConverter.GetBytes((ushort)value));

    static byte[] Text(string text) => new[] { (byte)text.Length }.Concat(Encoding.Unicode.GetBytes(text)).ToArray();

    // Replies go out in packets of at most the 4096 bytes set at login.
    void Send()
    {
        var all = reply.ToArray();
        reply.SetLength(0);
        for (int at = 0; ; at += 4088)
        {
            int length = Math.Min(4088, all.Length - at);
            bool last = at + length == all.Length;
            net.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, 1, 0 });
            net.Write(all, at, length);
            if (last) break;
        }
    }
}
