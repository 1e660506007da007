// A stand-in for SQL Server for this project's tests and local runs, not SQL Server.
// Speaks just enough of the TDS protocol (as publicly described in [MS-TDS]) for Microsoft.Data.SqlClient
// with Encrypt=false: pre-login without encryption, login, SQL batches, sp_executesql calls, attention,
// results and errors. Each statement runs on a SQLite file after TSql rewrites it.
using System.Collections.Concurrent;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn;

public sealed class TdsServer : IDisposable
{
    readonly TcpListener listener;
    readonly string databasePath;
    readonly HashSet<TcpClient> clients = new();

    /// <summary>Listens on 127.0.0.1:port (0 picks a free port, see Port) and serves the SQLite file databasePath.</summary>
    public TdsServer(int port, string databasePath)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        this.databasePath = databasePath;
    }

    public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

    public TdsServer Start()
    {
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch { return; }
                lock (clients) clients.Add(client);
                Task.Factory.StartNew(() => Serve(client), TaskCreationOptions.LongRunning);
            }
        });
        return this;
    }

    void Serve(TcpClient client)
    {
        try { using (client) new Session(client.GetStream(), databasePath).Run(); }
        catch (Exception) { } // the client went away or sent something this stand-in does not speak
        finally { lock (clients) clients.Remove(client); }
    }

    public void Dispose()
    {
        listener.Stop();
        lock (clients) foreach (var c in clients) c.Dispose();
    }
}

enum Kind { Int, BigInt, Float, Decimal, Bit, DateTime, NVarChar, NVarCharMax }

sealed class Session(Stream stream, string databasePath)
{
    static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34]; // Latin1_General, case-insensitive
    static readonly Regex Identifier = new(@"^[A-Za-z_][\w$#@]*$");
    static readonly Regex Dml = new(@"^\s*(INSERT|UPDATE|DELETE)\b", RegexOptions.IgnoreCase);
    int packetSize = 4096;
    bool fmtOnly, parseOnly;
    volatile bool attention;
    SqliteConnection db;

    public void Run()
    {
        using (db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = databasePath, Pooling = false }.ToString()))
        {
            db.Open();
            TSql.Register(db);
            // Requests are read on their own thread so that an attention can interrupt the statement running.
            var inbox = new BlockingCollection<(byte Type, byte[] Data)>();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var message = Read();
                        if (message.Item1 == 0x06) { attention = true; raw.sqlite3_interrupt(db.Handle); }
                        inbox.Add(message);
                    }
                }
                catch (Exception) { inbox.CompleteAdding(); }
            }) { IsBackground = true }.Start();
            foreach (var (type, data) in inbox.GetConsumingEnumerable())
            {
                if (type == 0x06)
                {
                    attention = false;
                    Send(new W().Done(0xFD, 0x20, 0)); // the cancelled request's answer was dropped
                    continue;
                }
                var reply = type switch
                {
                    0x12 => PreLogin(),
                    0x10 => Login(data),
                    0x01 => Execute(Encoding.Unicode.GetString(data, BitConverter.ToInt32(data, 0), data.Length - BitConverter.ToInt32(data, 0)), new(), false),
                    0x03 => Rpc(data),
                    _ => throw new InvalidDataException($"TDS message type {type} is not supported")
                };
                if (!attention) Send(reply);
                if (type == 0x10) packetSize = Math.Max(512, BitConverter.ToInt32(data, 8));
            }
        }
    }

    (byte, byte[]) Read()
    {
        var message = new MemoryStream();
        var header = new byte[8];
        while (true)
        {
            stream.ReadExactly(header);
            var body = new byte[(header[2] << 8 | header[3]) - 8];
            stream.ReadExactly(body);
            message.Write(body);
            if ((header[1] & 1) != 0) return (header[0], message.ToArray());
        }
    }

    // Splits a reply into packets; a packet ends early rather than split a PLP chunk (SqlClient needs them whole).
    void Send(W reply)
    {
        var data = reply.ToArray();
        int max = packetSize - 8, off = 0, span = 0;
        for (byte id = 1; ; id++)
        {
            int end = Math.Min(off + max, data.Length);
            while (span < reply.Chunks.Count && reply.Chunks[span].Start + reply.Chunks[span].Length <= end) span++;
            if (span < reply.Chunks.Count && reply.Chunks[span].Start < end && reply.Chunks[span].Start > off) end = reply.Chunks[span].Start;
            int n = end - off;
            bool last = off + n >= data.Length;
            var packet = new byte[n + 8];
            packet[0] = 4;
            packet[1] = (byte)(last ? 1 : 0);
            packet[2] = (byte)((n + 8) >> 8);
            packet[3] = (byte)(n + 8);
            packet[5] = 51;
            packet[6] = id;
            Array.Copy(data, off, packet, 8, n);
            stream.Write(packet);
            off += n;
            if (last) return;
        }
    }

    // Options VERSION, ENCRYPTION (ENCRYPT_NOT_SUP) and MARS (off); offsets and lengths are big-endian.
    static W PreLogin() => new W().Raw([0, 0, 16, 0, 6, 1, 0, 22, 0, 1, 4, 0, 23, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 2, 0]);

    static W Login(byte[] data)
    {
        // Every requested packet size is granted as sent. It is only raised to at least 512, never
        // capped, and the old size is always reported as 4096. SQL Server caps the packet size at
        // 32767.
        int requested = Math.Max(512, BitConverter.ToInt32(data, 8));
        int dbOffset = BitConverter.ToUInt16(data, 68), dbLength = BitConverter.ToUInt16(data, 70);
        // When the login names no database, this stub always reports master. SQL Server would use
        // the login's default database.
        string database = dbLength > 0 ? Encoding.Unicode.GetString(data, dbOffset, dbLength * 2) : "master";
        var w = new W();
        w.Token(0xE3, t => t.B(1).BStr(database).BStr("master"));
        w.Token(0xE3, t => t.B(7).B(Collation.Length).Raw(Collation).B(0));
        w.Token(0xAD, t => t.B(1).Raw([0x74, 0, 0, 4]).BStr("SQL Server stand-in").Raw([16, 0, 0, 0]));
        return w.Token(0xE3, t => t.B(4).BStr(requested.ToString()).BStr("4096")).Done(0xFD, 0, 0);
    }

    W Rpc(byte[] data)
    {
        var r = new BinaryReader(new MemoryStream(data));
        try
        {
            r.ReadBytes(r.ReadInt32() - 4); // ALL_HEADERS
            int nameLength = r.ReadUInt16();
            string proc = nameLength == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "") : Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2));
            r.ReadUInt16(); // option flags
            var args = new List<(string Name, object Value)>();
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                r.ReadByte(); // status flags
                args.Add((name.TrimStart('@'), ReadValue(r)));
            }
            // Only sp_executesql is run. Every other procedure name gets the not-found error,
            // while SQL Server would run any stored procedure that exists.
            if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || args.Count == 0 || args[0].Value is not string sql)
                throw new TSqlException($"Could not find stored procedure '{proc}'.");
            var parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (var a in args.Skip(2)) parameters[a.Name] = a.Value;
            return Execute(sql, parameters, true);
        }
        catch (Exception e) when (e is TSqlException or InvalidDataException or EndOfStreamException)
        {
            return new W().Error(e.Message).B(0x79).I32(0).Done(0xFE, 2, 0);
        }
    }

    // TYPE_INFO and value of one RPC parameter, for the types SqlClient sends for this project's values.
    static object ReadValue(BinaryReader r)
    {
        byte type = r.ReadByte();
        switch (type)
        {
            case 0x26 or 0x6D or 0x68 or 0x6F: // INTN, FLTN, BITN, DATETIMN
            {
                r.ReadByte();
                int n = r.ReadByte();
                if (n == 0) return null;
                var b = r.ReadBytes(n);
                return type switch
                {
                    0x26 => n switch { 1 => (long)b[0], 2 => BitConverter.ToInt16(b), 4 => BitConverter.ToInt32(b), _ => BitConverter.ToInt64(b) },
                    0x6D => n == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b),
                    0x68 => b[0] != 0 ? 1L : 0L,
                    _ => n == 4
                        ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2))
                        : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) * 10 / 3.0))
                };
            }
            case 0x6A or 0x6C: // DECIMALN, NUMERICN
            {
                r.ReadByte();
                r.ReadByte();
                int scale = r.ReadByte(), n = r.ReadByte();
                if (n == 0) return null;
                int sign = r.ReadByte() == 1 ? 1 : -1;
                return sign * (double)new BigInteger(r.ReadBytes(n - 1), isUnsigned: true) / Math.Pow(10, scale);
            }
            case 0x28 or 0x2A: // DATEN, DATETIME2N
            {
                int scale = type == 0x2A ? r.ReadByte() : 0, n = r.ReadByte();
                if (n == 0) return null;
                var b = r.ReadBytes(n);
                long time = 0;
                for (int i = n - 4; i >= 0 && type == 0x2A; i--) time = time << 8 | b[i];
                int days = b[n - 3] | b[n - 2] << 8 | b[n - 1] << 16;
                return new DateTime(1, 1, 1).AddDays(days).AddTicks(time * (long)Math.Pow(10, 7 - scale));
            }
            case 0xE7 or 0xA7 or 0xEF or 0xAF: // NVARCHAR, VARCHAR, NCHAR, CHAR
            {
                int max = r.ReadUInt16();
                r.ReadBytes(5);
                byte[] bytes;
                if (max == 0xFFFF)
                {
                    if (r.ReadUInt64() == ulong.MaxValue) return null;
                    var ms = new MemoryStream();
                    for (int n; (n = r.ReadInt32()) != 0;) ms.Write(r.ReadBytes(n));
                    bytes = ms.ToArray();
                }
                else
                {
                    int n = r.ReadUInt16();
                    if (n == 0xFFFF) return null;
                    bytes = r.ReadBytes(n);
                }
                return (type is 0xE7 or 0xEF ? Encoding.Unicode : Encoding.Latin1).GetString(bytes);
            }
            case 0x63 or 0x23: // NTEXT, TEXT (SqlClient sends a long statement as ntext)
            {
                r.ReadInt32();
                r.ReadBytes(5);
                int n = r.ReadInt32();
                return n < 0 ? null : (type == 0x63 ? Encoding.Unicode : Encoding.Latin1).GetString(r.ReadBytes(n));
            }
            default:
                throw new TSqlException($"Parameter type 0x{type:X2} is not supported by the SQL Server stand-in.");
        }
    }

    W Execute(string batch, Dictionary<string, object> parameters, bool rpc)
    {
        var w = new W();
        int status = 0;
        try
        {
            foreach (var (option, on, sql) in TSql.Split(batch))
            {
                if (option == "FMTONLY") fmtOnly = on;
                else if (option == "PARSEONLY") parseOnly = on;
                else if (sql != null) Run(w, sql, parameters, rpc ? 0xFF : 0xFD);
            }
        }
        catch (Exception e)
        {
            w.Error(e.Message);
            status = 2;
            fmtOnly = parseOnly = false; // the batch stopped before its SET ... OFF
        }
        if (rpc) w.B(0x79).I32(status == 0 ? 0 : -6);
        return w.Done(rpc ? 0xFE : 0xFD, status, 0);
    }

    void Run(W w, string sql, Dictionary<string, object> parameters, int doneToken)
    {
        var handle = db.Handle;
        while (sql.Trim().Length > 0)
        {
            Check(raw.sqlite3_prepare_v2(handle, sql, out sqlite3_stmt st, out string tail));
            using (st)
            {
                // Under PARSEONLY the statement is still prepared by SQLite after the rewrite, so
                // a missing table fails here. SQL Server only checks syntax and does not resolve
                // object names.
                if (st.IsInvalid || parseOnly) { sql = tail; continue; }
                for (int i = 1; i <= raw.sqlite3_bind_parameter_count(st); i++)
                {
                    string name = raw.sqlite3_bind_parameter_name(st, i).utf8_to_string() ?? "?";
                    if (!parameters.TryGetValue(name.TrimStart('@', ':', '$'), out var v))
                        throw new TSqlException($"Must declare the scalar variable \"{name}\".");
                    Check(v switch
                    {
                        null => raw.sqlite3_bind_null(st, i),
                        long l => raw.sqlite3_bind_int64(st, i, l),
                        double d => raw.sqlite3_bind_double(st, i, d),
                        DateTime t => raw.sqlite3_bind_text(st, i, TSql.Text(t)),
                        _ => raw.sqlite3_bind_text(st, i, v.ToString())
                    });
                }
                int columns = raw.sqlite3_column_count(st);
                // Under FMTONLY this stub still runs read-only queries so their rows can decide
                // the column types. It skips statements that write or return no columns. SQL
                // Server returns metadata without running anything.
                if (fmtOnly && (columns == 0 || raw.sqlite3_stmt_readonly(st) == 0)) { sql = tail; continue; }
                var rows = new List<object[]>();
                int rc;
                while ((rc = raw.sqlite3_step(st)) == raw.SQLITE_ROW)
                {
                    var row = new object[columns];
                    for (int i = 0; i < columns; i++)
                        row[i] = raw.sqlite3_column_type(st, i) switch
                        {
                            raw.SQLITE_INTEGER => raw.sqlite3_column_int64(st, i),
                            raw.SQLITE_FLOAT => raw.sqlite3_column_double(st, i),
                            raw.SQLITE_NULL => null,
                            raw.SQLITE_BLOB => Convert.ToHexString(raw.sqlite3_column_blob(st, i)),
                            _ => raw.sqlite3_column_text(st, i).utf8_to_string()
                        };
                    rows.Add(row);
                }
                if (rc != raw.SQLITE_DONE) Check(rc);
                if (columns == 0)
                {
                    bool dml = Dml.IsMatch(sql);
                    w.Done(doneToken, dml ? 0x11 : 0x01, dml ? raw.sqlite3_changes(handle) : 0);
                }
                else
                {
                    // Column types come from SQLite's declared type and the rows actually
                    // returned. The same query can therefore report different types for different
                    // data, for example nvarchar when no rows come back. SQL Server takes them
                    // from the schema.
                    var meta = Enumerable.Range(0, columns).Select(i => Classify(raw.sqlite3_column_decltype(st, i).utf8_to_string(), rows.Select(row => row[i]).Where(v => v != null).ToList())).ToList();
                    w.B(0x81).U16(columns);
                    for (int i = 0; i < columns; i++)
                    {
                        // Every column is reported as nullable, unlike SQL Server, which reports
                        // each column's real nullability.
                        w.I32(0).U16(0x0001); // nullable
                        _ = meta[i].Kind switch
                        {
                            Kind.Int => w.B(0x26).B(4),
                            Kind.BigInt => w.B(0x26).B(8),
                            Kind.Float => w.B(0x6D).B(8),
                            Kind.Bit => w.B(0x68).B(1),
                            Kind.Decimal => w.B(0x6A).B(17).B(38).B(meta[i].Scale),
                            Kind.DateTime => w.B(0x6F).B(8),
                            Kind.NVarChar => w.B(0xE7).U16(8000).Raw(Collation),
                            _ => w.B(0xE7).U16(0xFFFF).Raw(Collation)
                        };
                        // SQL Server leaves an expression without an alias unnamed; SQLite names it by its text.
                        string name = raw.sqlite3_column_name(st, i).utf8_to_string() ?? "";
                        if (raw.sqlite3_column_decltype(st, i).utf8_to_string() == null && !Identifier.IsMatch(name) && !sql.Contains('"' + name + '"')) name = "";
                        w.BStr(name.Length > 128 ? name[..128] : name);
                    }
                    if (!fmtOnly)
                        foreach (var row in rows)
                        {
                            w.B(0xD1);
                            for (int i = 0; i < columns; i++) WriteValue(w, meta[i].Kind, meta[i].Scale, row[i]);
                        }
                    w.Done(doneToken, fmtOnly ? 0x01 : 0x11, fmtOnly ? 0 : rows.Count);
                }
                sql = tail;
            }
        }
    }

    void Check(int rc)
    {
        if (rc != raw.SQLITE_OK && rc != raw.SQLITE_ROW && rc != raw.SQLITE_DONE)
            throw new TSqlException(raw.sqlite3_errmsg(db.Handle).utf8_to_string());
    }

    // The SQL Server type of a column: from SQLite's declared type when its values fit it, else from the values.
    static (Kind Kind, int Scale) Classify(string declared, List<object> values)
    {
        string d = declared?.ToLowerInvariant() ?? "";
        Kind? kind = d.Contains("bigint") ? Kind.BigInt
            : d.Contains("int") ? Kind.Int
            : d.Contains("bit") || d.Contains("bool") ? Kind.Bit
            : d.Contains("float") || d.Contains("real") || d.Contains("double") ? Kind.Float
            : d.Contains("dec") || d.Contains("numeric") || d.Contains("money") ? Kind.Decimal
            : d.Contains("date") || d.Contains("time") ? Kind.DateTime
            : d.Contains("char") || (d.Contains("text") && d != "text") ? Kind.NVarChar
            : null;
        if (kind == null || !values.All(v => Fits(kind.Value, v)))
            kind = values.Count == 0 ? Kind.NVarChar : values.Select(v => v switch
            {
                long => Kind.Int,
                double => Kind.Float,
                string s when TSql.LooksLikeDate(s) && IsDate(s) => Kind.DateTime,
                _ => Kind.NVarChar
            }).Aggregate((a, b) => a == b ? a : a is Kind.Int or Kind.Float && b is Kind.Int or Kind.Float ? Kind.Float : Kind.NVarChar);
        if (kind == Kind.Int && values.Any(v => (long)v is > int.MaxValue or < int.MinValue)) kind = Kind.BigInt;
        if (kind == Kind.NVarChar && values.Any(v => v is string s && s.Length > 4000)) kind = Kind.NVarCharMax;
        // Decimal columns always claim precision 38, and the scale is the largest among the
        // values, capped at 10. SQL Server reports the declared precision and scale.
        int scale = kind != Kind.Decimal ? 0 : values.Select(v => (decimal.GetBits(System.Convert.ToDecimal(v, CultureInfo.InvariantCulture))[3] >> 16) & 0xFF).DefaultIfEmpty(0).Max();
        return (kind.Value, Math.Min(scale, 10));
    }

    static bool Fits(Kind kind, object v) => kind switch
    {
        Kind.Int or Kind.BigInt or Kind.Bit => v is long,
        Kind.Float or Kind.Decimal => v is long or double,
        Kind.DateTime => v is string s && IsDate(s),
        _ => true
    };

    static bool IsDate(string s) => DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out _);

    void WriteValue(W w, Kind kind, int scale, object v)
    {
        if (v == null)
        {
            if (kind == Kind.NVarCharMax) w.I64(-1);
            else if (kind == Kind.NVarChar) w.U16(0xFFFF);
            else w.B(0);
            return;
        }
        switch (kind)
        {
            case Kind.Int: w.B(4).I32((int)(long)v); break;
            case Kind.BigInt: w.B(8).I64((long)v); break;
            case Kind.Float: w.B(8).Raw(BitConverter.GetBytes(System.Convert.ToDouble(v, CultureInfo.InvariantCulture))); break;
            case Kind.Bit: w.B(1).B((long)v != 0 ? 1 : 0); break;
            case Kind.Decimal:
                var value = System.Convert.ToDecimal(v, CultureInfo.InvariantCulture);
                var magnitude = BigInteger.Abs(new BigInteger(decimal.Round(value * (decimal)Math.Pow(10, scale))));
                var bytes = new byte[16];
                magnitude.TryWriteBytes(bytes, out _, isUnsigned: true);
                w.B(17).B(value < 0 ? 0 : 1).Raw(bytes);
                break;
            case Kind.DateTime:
                var t = TSql.Date(v).Value;
                int days = (t.Date - new DateTime(1900, 1, 1)).Days;
                long ticks = (long)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3);
                if (ticks >= 25920000) { days++; ticks = 0; }
                w.B(8).I32(days).I32((int)ticks);
                break;
            default:
                var text = v is double d ? d.ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(v, CultureInfo.InvariantCulture);
                var data = Encoding.Unicode.GetBytes(text);
                if (kind == Kind.NVarChar) { w.U16(data.Length).Raw(data); break; }
                w.I64(data.Length);
                for (int off = 0, size = (packetSize - 16) & ~1; off < data.Length; off += size)
                    w.Chunk(data.AsSpan(off, Math.Min(size, data.Length - off)).ToArray());
                w.I32(0);
                break;
        }
    }
}

/// <summary>Little-endian writer of TDS tokens.</summary>
sealed class W
{
    readonly MemoryStream ms = new();
    public W B(int v) { ms.WriteByte((byte)v); return this; }
    public W U16(int v) => Raw(BitConverter.GetBytes((ushort)v));
    public W I32(int v) => Raw(BitConverter.GetBytes(v));
    public W I64(long v) => Raw(BitConverter.GetBytes(v));
    public W Raw(byte[] b) { ms.Write(b); return this; }
    public W BStr(string s) => B(s.Length).Raw(Encoding.Unicode.GetBytes(s));
    public W UsStr(string s) => U16(s.Length).Raw(Encoding.Unicode.GetBytes(s));
    public byte[] ToArray() => ms.ToArray();
    public readonly List<(int Start, int Length)> Chunks = new();

    public W Chunk(byte[] data)
    {
        Chunks.Add(((int)ms.Length, data.Length + 4));
        return I32(data.Length).Raw(data);
    }

    public W Token(int type, Action<W> body)
    {
        var t = new W();
        body(t);
        return B(type).U16((int)t.ms.Length).Raw(t.ToArray());
    }

    public W Done(int token, int status, long count) => B(token).U16(status).U16(0).I64(count);

    public W Error(string message) =>
        Token(0xAA, t => t.I32(50000).B(1).B(16).UsStr(message).BStr("SqlServerStandIn").BStr("").I32(1));
}
