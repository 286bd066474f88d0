// SqlServerStandIn: a stand-in for SQL Server on this machine, where LocalDB can't run. It listens on
// 127.0.0.1 and speaks the part of SQL Server's wire protocol (TDS 7.4) that the program's
// System.Data.SqlClient uses: prelogin, login, SQL batches, sp_executesql calls, and begin, commit
// and rollback requests. Every statement goes to PostgreSQL with its parameters, inside a real
// PostgreSQL transaction while the client holds one; every result and every error comes from there.
// Usage: dotnet SqlServerStandIn.dll PORT "NPGSQL CONNECTION STRING"
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Npgsql;

class SqlServerStandIn : IDisposable {
    static readonly DateTime Epoch1900 = new DateTime(1900, 1, 1);
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    readonly NetworkStream stream;
    readonly NpgsqlConnection pg;
    NpgsqlTransaction transaction;
    long transactionId;
    MemoryStream reply = new MemoryStream();

    SqlServerStandIn(NetworkStream stream, string pgConnectionString) {
        this.stream = stream;
        pg = new NpgsqlConnection(pgConnectionString);
    }

    static void Main(string[] args) {
        TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("SqlServerStandIn listening on 127.0.0.1:{0}", args[0]);
        while (true) {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => {
                using (client)
                using (SqlServerStandIn session = new SqlServerStandIn(client.GetStream(), args[1]))
                    session.Serve();
            }) { IsBackground = true }.Start();
        }
    }

    public void Dispose() {
        pg.Dispose();
    }

    void Serve() {
        try {
            byte type;
            byte[] message;
            while ((message = ReadMessage(out type)) != null) {
                try {
                    // Only prelogin, login, batch, RPC and transaction messages are served; an
                    // attention (cancel) message falls to the error branch, unlike SQL Server,
                    // which stops the request and acknowledges it with a DONE token.
                    if (type == 0x12) Prelogin();
                    else if (type == 0x10) Login();
                    else if (type == 0x01) Execute(Encoding.Unicode.GetString(message, AllHeadersLength(message), message.Length - AllHeadersLength(message)), new List<NpgsqlParameter>(), false);
                    else if (type == 0x03) Rpc(message);
                    else if (type == 0x0E) TransactionRequest(message);
                    else throw new NotSupportedException("TDS message type " + type + " is not supported");
                }
                catch (Exception except) {
                    // Inside a client transaction PostgreSQL refuses every later statement after
                    // an error until rollback, unlike SQL Server, which by default lets the
                    // transaction go on after most statement errors.
                    PostgresException pgError = except as PostgresException;
                    Error(pgError != null ? pgError.MessageText : except.Message);
                }
                Flush();
            }
        }
        catch (IOException) {
        }
    }

    // one whole message: the packets' payloads up to the one whose status has the last bit; null at the end
    byte[] ReadMessage(out byte type) {
        MemoryStream message = new MemoryStream();
        byte[] header = new byte[8];
        type = 0;
        do {
            if (!ReadExactly(header)) return null;
            type = header[0];
            byte[] payload = new byte[(header[2] << 8 | header[3]) - 8];
            if (!ReadExactly(payload)) return null;
            message.Write(payload, 0, payload.Length);
        } while ((header[1] & 0x01) == 0);
        return message.ToArray();
    }

    bool ReadExactly(byte[] buffer) {
        for (int read = 0, n; read < buffer.Length; read += n)
            if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0) return false;
        return true;
    }

    // sends the reply as type 0x04 packets of at most 4096 bytes
    void Flush() {
        byte[] data = reply.ToArray();
        reply = new MemoryStream();
        int offset = 0;
        byte packetId = 1;
        do {
            int size = Math.Min(4088, data.Length - offset);
            bool last = offset + size == data.Length;
            byte[] packet = new byte[size + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((size + 8) >> 8);
            packet[3] = (byte)(size + 8);
            packet[6] = packetId++;
            Array.Copy(data, offset, packet, 8, size);
            stream.Write(packet, 0, packet.Length);
            offset += size;
        } while (offset < data.Length);
    }

    void Prelogin() {
        // VERSION, ENCRYPTION (0x02: not supported, so nothing is encrypted), INSTOPT and MARS
        byte[] options = { 0x00, 0x01, 0x02, 0x04 };
        byte[] values = { 0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00, 0x02, 0x00, 0x00 };
        int[] offsets = { 0, 6, 7, 8, 9 };
        for (int i = 0; i < options.Length; i++) {
            Put(options[i]);
            PutBigEndian16(options.Length * 5 + 1 + offsets[i]);
            PutBigEndian16(offsets[i + 1] - offsets[i]);
        }
        Put(0xFF);
        Put(values);
    }

    void Login() {
        // The login message is never read: no credentials are checked and the database the client
        // named is ignored, so the session uses its own PostgreSQL connection, where SQL Server
        // authenticates the login and switches to the named database.
        pg.Open();
        EnvChange(1, Name(pg.Database), Name("master"));
        EnvChange(7, Bytes(Collation), new byte[] { 0 });
        MemoryStream ack = new MemoryStream();
        ack.WriteByte(1);
        ack.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }, 0, 4);
        ack.Write(Name("SqlServerStandIn"), 0, Name("SqlServerStandIn").Length);
        ack.Write(new byte[] { 15, 0, 0, 0 }, 0, 4);
        Put(0xAD);
        PutInt16(ack.Length);
        Put(ack.ToArray());
        Done(0xFD, 0x00, 0);
    }

    // sp_executesql: the statement, the declarations, then one value a parameter
    void Rpc(byte[] message) {
        int at = AllHeadersLength(message);
        if (BitConverter.ToUInt16(message, at) != 0xFFFF || BitConverter.ToUInt16(message, at + 2) != 10)
            throw new NotSupportedException("only sp_executesql calls are supported");
        at += 6;
        string statement = null;
        List<NpgsqlParameter> parameters = new List<NpgsqlParameter>();
        for (int index = 0; at < message.Length; index++) {
            string name = Encoding.Unicode.GetString(message, at + 1, message[at] * 2);
            // The status byte is skipped, so output parameters go in as plain inputs and never
            // come back, unlike SQL Server, which returns their values after the call.
            at += 1 + message[at] * 2 + 1;
            object value = ReadValue(message, ref at);
            if (index == 0) statement = (string)value;
            else if (index > 1) parameters.Add(new NpgsqlParameter(name, value));
        }
        Execute(statement, parameters, true);
    }

    // a TYPE_INFO and the value after it
    static object ReadValue(byte[] message, ref int at) {
        byte type = message[at];
        if (type == 0xE7) {             // nvarchar: max length, collation, length in bytes (0xFFFF is NULL), text
            int length = BitConverter.ToUInt16(message, at + 8);
            at += 10;
            if (length == 0xFFFF) return DBNull.Value;
            at += length;
            return Encoding.Unicode.GetString(message, at - length, length);
        }
        if (type != 0x26 && type != 0x6D && type != 0x6F)
            throw new NotSupportedException("parameter type " + type + " is not supported");
        int size = message[at + 2];     // int, float and datetime: max length, then length and value
        at += 3 + size;
        int start = at - size;
        if (size == 0) return DBNull.Value;
        if (type == 0x6D) return size == 8 ? BitConverter.ToDouble(message, start) : BitConverter.ToSingle(message, start);
        if (type == 0x6F)
            return Epoch1900.AddDays(BitConverter.ToInt32(message, start))
                .AddTicks(BitConverter.ToUInt32(message, start + 4) * TimeSpan.TicksPerSecond / 300);
        if (size == 1) return (int)message[start];
        if (size == 2) return (int)BitConverter.ToInt16(message, start);
        if (size == 4) return BitConverter.ToInt32(message, start);
        return BitConverter.ToInt64(message, start);
    }

    void Execute(string sql, List<NpgsqlParameter> parameters, bool rpc) {
        byte done = (byte)(rpc ? 0xFF : 0xFD);
        int affected;
        using (NpgsqlCommand command = new NpgsqlCommand(sql, pg, transaction)) {
            command.Parameters.AddRange(parameters.ToArray());
            using (NpgsqlDataReader reader = command.ExecuteReader()) {
                do {
                    if (reader.FieldCount > 0) Done(done, 0x11, ResultSet(reader));
                } while (reader.NextResult());
                affected = reader.RecordsAffected;
            }
        }
        if (rpc) {
            Put(0x79);
            PutInt32(0);
        }
        Done((byte)(rpc ? 0xFE : 0xFD), affected < 0 ? 0x00 : 0x10, Math.Max(affected, 0));
    }

    // COLMETADATA, then one ROW a row; returns the number of rows
    int ResultSet(NpgsqlDataReader reader) {
        Type[] types = new Type[reader.FieldCount];
        Put(0x81);
        PutInt16(types.Length);
        for (int i = 0; i < types.Length; i++) {
            types[i] = reader.GetFieldType(i);
            PutInt32(0);
            PutInt16(0x0001);           // nullable
            // Column types are narrowed: smallint arrives as int and numeric as float, so
            // SqlDataReader gives int and double where SQL Server would give short and decimal.
            if (types[i] == typeof(int) || types[i] == typeof(short)) Put(new byte[] { 0x26, 4 });
            else if (types[i] == typeof(long)) Put(new byte[] { 0x26, 8 });
            else if (types[i] == typeof(double) || types[i] == typeof(float) || types[i] == typeof(decimal)) Put(new byte[] { 0x6D, 8 });
            else if (types[i] == typeof(DateTime) || types[i] == typeof(DateOnly)) Put(new byte[] { 0x6F, 8 });
            else {
                // Any other type, such as boolean, is sent as nvarchar text, so such a column
                // reads as the string True or False rather than the bool SQL Server sends.
                types[i] = typeof(string);
                Put(0xE7);
                PutInt16(8000);
                Put(Collation);
            }
            Put(Name(reader.GetName(i)));
        }
        int rows = 0;
        for (; reader.Read(); rows++) {
            Put(0xD1);
            for (int i = 0; i < types.Length; i++) {
                object value = reader.GetValue(i);
                if (types[i] == typeof(string)) {
                    if (value == DBNull.Value) {
                        PutInt16(0xFFFF);
                        continue;
                    }
                    byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(value));
                    PutInt16(text.Length);
                    Put(text);
                }
                else if (value == DBNull.Value) Put(0);
                else if (types[i] == typeof(long)) Put(Bytes(BitConverter.GetBytes(Convert.ToInt64(value))));
                else if (types[i] == typeof(int) || types[i] == typeof(short)) Put(Bytes(BitConverter.GetBytes(Convert.ToInt32(value))));
                else if (types[i] == typeof(DateTime) || types[i] == typeof(DateOnly)) {
                    DateTime time = value is DateOnly date ? date.ToDateTime(TimeOnly.MinValue) : (DateTime)value;
                    Put(8);
                    PutInt32((time.Date - Epoch1900).Days);
                    PutInt32((int)Math.Round(time.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond));
                }
                else Put(Bytes(BitConverter.GetBytes(Convert.ToDouble(value))));
            }
        }
        return rows;
    }

    // request 5 begins (with an isolation level), 7 commits, 8 rolls back
    void TransactionRequest(byte[] message) {
        int at = AllHeadersLength(message);
        int request = BitConverter.ToUInt16(message, at);
        if (request == 5) {
            IsolationLevel[] levels = { IsolationLevel.Unspecified, IsolationLevel.ReadUncommitted,
                IsolationLevel.ReadCommitted, IsolationLevel.RepeatableRead, IsolationLevel.Serializable, IsolationLevel.Snapshot };
            transaction = pg.BeginTransaction(levels[message[at + 2]]);
            EnvChange(8, Bytes(BitConverter.GetBytes(++transactionId)), new byte[] { 0 });
        }
        else if (request == 7 || request == 8) {
            NpgsqlTransaction ending = transaction;
            transaction = null;
            if (request == 7) ending.Commit();
            else ending.Rollback();
            EnvChange((byte)(request == 7 ? 9 : 10), new byte[] { 0 }, Bytes(BitConverter.GetBytes(transactionId)));
        }
        else throw new NotSupportedException("transaction request " + request + " is not supported");
        Done(0xFD, 0x00, 0);
    }

    // an ERROR token with PostgreSQL's message, then DONE with the error bit; the client raises SqlException
    void Error(string text) {
        MemoryStream error = new MemoryStream();
        error.Write(BitConverter.GetBytes(50000), 0, 4);
        error.WriteByte(1);
        error.WriteByte(16);
        error.Write(BitConverter.GetBytes((ushort)text.Length), 0, 2);
        error.Write(Encoding.Unicode.GetBytes(text), 0, text.Length * 2);
        error.Write(Name("SqlServerStandIn"), 0, Name("SqlServerStandIn").Length);
        error.WriteByte(0);
        error.Write(BitConverter.GetBytes(1), 0, 4);
        Put(0xAA);
        PutInt16(error.Length);
        Put(error.ToArray());
        Done(0xFD, 0x02, 0);
    }

    void EnvChange(byte type, byte[] newValue, byte[] oldValue) {
        Put(0xE3);
        PutInt16(1 + newValue.Length + oldValue.Length);
        Put(type);
        Put(newValue);
        Put(oldValue);
    }

    void Done(byte token, int status, long rows) {
        Put(token);
        PutInt16(status);
        PutInt16(0);
        Put(BitConverter.GetBytes(rows));
    }

    // ALL_HEADERS opens batches, calls and transaction requests: its first 4 bytes are its whole length
    static int AllHeadersLength(byte[] message) {
        return BitConverter.ToInt32(message, 0);
    }

    // a name with a 1-byte length in characters
    static byte[] Name(string text) {
        byte[] name = new byte[1 + text.Length * 2];
        name[0] = (byte)text.Length;
        Encoding.Unicode.GetBytes(text, 0, text.Length, name, 1);
        return name;
    }

    // bytes with a 1-byte length
    static byte[] Bytes(byte[] value) {
        byte[] bytes = new byte[1 + value.Length];
        bytes[0] = (byte)value.Length;
        value.CopyTo(bytes, 1);
        return bytes;
    }

    void Put(byte value) {
        reply.WriteByte(value);
    }

    void Put(byte[] values) {
        reply.Write(values, 0, values.Length);
    }

    void PutInt16(long value) {
        Put(BitConverter.GetBytes((ushort)value));
    }

    void PutInt32(int value) {
        Put(BitConverter.GetBytes(value));
    }

    void PutBigEndian16(int value) {
        Put((byte)(value >> 8));
        Put((byte)value);
    }
}
