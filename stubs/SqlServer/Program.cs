// Stand-in for Microsoft SQL Server, which cannot be had here: a small TDS 7.4 listener on
// 127.0.0.1 that accepts the login of System.Data.SqlClient (no encryption) and runs each RPC
// (stored-procedure call) on MariaDB as CALL name(@p0, @p1, ...), answering with its result
// sets, row count or error. Usage: SqlServer [port] [mariadb-connection-string]
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using MySqlConnector;

int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
string cs = args.Length > 1 ? args[1] : "Server=127.0.0.1;Port=3306";
byte[] coll = { 9, 4, 0xD0, 0, 0x34 };
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SQL Server stand-in on 127.0.0.1:{port}, MariaDB at {cs}");
while (true)
{
    var c = listener.AcceptTcpClient();
    new Thread(() => Serve(c)) { IsBackground = true }.Start();
}

void Serve(TcpClient c)
{
    MySqlConnection db = null;
    try
    {
        using var s = c.GetStream();
        while (true)
        {
            var m = Read(s, out int type);
            var w = new BinaryWriter(new MemoryStream());
            // The prelogin reply is a fixed byte string that ignores the client's options; a real
            // SQL Server answers from what the client sent and can negotiate encryption, which
            // this one never offers.
            if (type == 0x12) w.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 2 });
            else if (type == 0x10) db = Login(m, w);
            else if (type == 0x03) Rpc(m, w, db);
            else if (type == 0x06) Done(w, 0x20, 0);
            else { Err(w, 50000, 16, "Only RPC requests are supported"); Done(w, 2, 0); }
            Send(s, w);
            if (type == 0x10 && db == null) break;
        }
    }
    catch (Exception) { }
    finally { db?.Dispose(); c.Close(); }
}

MySqlConnection Login(byte[] m, BinaryWriter w)
{
    string F(int at) => Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, at), BitConverter.ToUInt16(m, at + 2) * 2);
    int pw = BitConverter.ToUInt16(m, 44);
    for (int i = pw; i < pw + BitConverter.ToUInt16(m, 46) * 2; i++)
    {
        int x = m[i] ^ 0xA5;
        m[i] = (byte)(x << 4 | x >> 4);
    }
    string name = F(68);
    var db = new MySqlConnection(new MySqlConnectionStringBuilder(cs) { UserID = F(40), Password = F(44), Database = name }.ConnectionString);
    try { db.Open(); }
    catch (Exception e)
    {
        db.Dispose();
        Err(w, 18456, 14, e.Message);
        Done(w, 2, 0);
        return null;
    }
    Tok(w, 0xE3, b => { b.Write((byte)7); b.Write((byte)5); b.Write(coll); b.Write((byte)0); });
    Tok(w, 0xE3, b => { b.Write((byte)1); BV(b, name); BV(b, name); });
    Tok(w, 0xE3, b => { b.Write((byte)4); BV(b, "4096"); BV(b, "4096"); });
    Tok(w, 0xAD, b =>
    {
        b.Write((byte)1);
        b.Write(new[] { m[7], m[6], m[5], m[4] });
        BV(b, "Microsoft SQL Server");
        b.Write(new byte[] { 16, 0, 0, 0 });
    });
    Done(w, 0, 0);
    return db;
}

void Rpc(byte[] m, BinaryWriter w, MySqlConnection db)
{
    try
    {
        var r = new BinaryReader(new MemoryStream(m));
        r.ReadBytes(r.ReadInt32() - 4); // ALL_HEADERS
        int n = r.ReadUInt16();
        if (n == 0xFFFF) throw new NotSupportedException("Procedure IDs are not supported");
        string proc = Str(r, n);
        r.ReadUInt16();
        var cmd = new MySqlCommand { Connection = db };
        while (r.BaseStream.Position < m.Length)
        {
            // Parameter names and status flags are skipped, and values bind by position as @p0,
            // @p1 and so on, while SQL Server binds named RPC parameters by name, so arguments
            // must be sent in the procedure's declared order.
            Str(r, r.ReadByte());
            r.ReadByte();
            int t = r.ReadByte();
            cmd.Parameters.AddWithValue("@p" + cmd.Parameters.Count, t switch
            {
                0xE7 => Text(r),
                0x26 or 0x6D => Num(r, t, r.ReadBytes(2)[1]), // max length, then actual length
                _ => throw new NotSupportedException($"Parameter type 0x{t:X2} is not supported")
            });
        }
        cmd.CommandText = $"CALL {proc}({string.Join(",", cmd.Parameters.Select(p => p.ParameterName))})";
        using var rd = cmd.ExecuteReader();
        do
        {
            if (rd.FieldCount == 0) continue;
            var k = new int[rd.FieldCount]; // 0 text, 1 integer, 2 floating
            w.Write((byte)0x81);
            w.Write((ushort)k.Length);
            for (int i = 0; i < k.Length; i++)
            {
                k[i] = Type.GetTypeCode(rd.GetFieldType(i)) switch
                {
                    TypeCode.Boolean or >= TypeCode.SByte and <= TypeCode.UInt64 => 1,
                    >= TypeCode.Single and <= TypeCode.Decimal => 2,
                    _ => 0
                };
                w.Write(0);
                w.Write((ushort)1);
                // Columns go out only as NVARCHAR(4000), 8-byte integer or 8-byte float, and text
                // values are cut to 4000 characters, whereas SQL Server reports each column's
                // declared type and full value.
                if (k[i] == 0) { w.Write((byte)0xE7); w.Write((ushort)8000); w.Write(coll); }
                else { w.Write((byte)(k[i] == 1 ? 0x26 : 0x6D)); w.Write((byte)8); }
                BV(w, rd.GetName(i));
            }
            long rows = 0;
            for (; rd.Read(); rows++)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < k.Length; i++)
                {
                    object v = rd.GetValue(i);
                    if (k[i] == 0 && v is DBNull) w.Write((ushort)0xFFFF);
                    else if (k[i] == 0)
                    {
                        string str = Convert.ToString(v, CultureInfo.InvariantCulture);
                        var b = Encoding.Unicode.GetBytes(str[..Math.Min(str.Length, 4000)]);
                        w.Write((ushort)b.Length);
                        w.Write(b);
                    }
                    else if (v is DBNull) w.Write((byte)0);
                    else
                    {
                        w.Write((byte)8);
                        if (k[i] == 1) w.Write(Convert.ToInt64(v)); else w.Write(Convert.ToDouble(v));
                    }
                }
            }
            Done(w, 0x11, rows, 0xC1);
        } while (rd.NextResult());
        long ra = rd.RecordsAffected;
        Done(w, ra < 0 ? 0 : 0x10, Math.Max(ra, 0));
    }
    catch (Exception e)
    {
        w.BaseStream.SetLength(0);
        Err(w, (e as MySqlException)?.Number ?? 50000, 16, e.Message);
        Done(w, 2, 0);
    }
}

object Text(BinaryReader r)
{
    if (r.ReadUInt16() == 0xFFFF) throw new NotSupportedException("(max) parameters are not supported");
    r.ReadBytes(5);
    int n = r.ReadUInt16();
    return n == 0xFFFF ? DBNull.Value : Encoding.Unicode.GetString(r.ReadBytes(n));
}

object Num(BinaryReader r, int t, int len) => len == 0 ? DBNull.Value : t == 0x6D
    ? (len == 4 ? r.ReadSingle() : r.ReadDouble())
    : len switch { 1 => r.ReadByte(), 2 => r.ReadInt16(), 4 => r.ReadInt32(), _ => r.ReadInt64() };

static string Str(BinaryReader r, int n) => Encoding.Unicode.GetString(r.ReadBytes(n * 2));

static void BV(BinaryWriter w, string s) { w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

static void Tok(BinaryWriter w, byte t, Action<BinaryWriter> f)
{
    var b = new BinaryWriter(new MemoryStream());
    f(b);
    w.Write(t);
    w.Write((ushort)b.BaseStream.Length);
    w.Write(((MemoryStream)b.BaseStream).ToArray());
}

static void Err(BinaryWriter w, int num, byte cls, string msg) => Tok(w, 0xAA, b =>
{
    b.Write(num);
    b.Write((byte)1);
    b.Write(cls);
    b.Write((ushort)msg.Length);
    b.Write(Encoding.Unicode.GetBytes(msg));
    BV(b, "SqlServer");
    BV(b, "");
    b.Write(1);
});

static void Done(BinaryWriter w, int status, long count, int cmd = 0)
{
    w.Write((byte)0xFD);
    w.Write((ushort)status);
    w.Write((ushort)cmd);
    w.Write(count);
}

static byte[] Read(Stream s, out int type)
{
    var m = new MemoryStream();
    var h = new byte[8];
    do
    {
        s.ReadExactly(h);
        var b = new byte[(h[2] << 8 | h[3]) - 8];
        s.ReadExactly(b);
        m.Write(b);
    } while ((h[1] & 1) == 0);
    type = h[0];
    return m.ToArray();
}

static void Send(Stream s, BinaryWriter w)
{
    var d = ((MemoryStream)w.BaseStream).ToArray();
    int i = 0, id = 1;
    do
    {
        int n = Math.Min(4088, d.Length - i);
        var p = new byte[n + 8];
        p[0] = 4;
        p[1] = (byte)(i + n == d.Length ? 1 : 0);
        p[2] = (byte)((n + 8) >> 8);
        p[3] = (byte)(n + 8);
        p[6] = (byte)id++;
        Array.Copy(d, i, p, 8, n);
        s.Write(p);
        i += n;
    } while (i < d.Length);
}
