// Stand-in for SQL Server (see Program.cs): the TDS 7.4 side of one client connection, as far as
// System.Data.SqlClient uses it. PRELOGIN is answered with "encryption not supported" (a client that
// demands encryption then gives up); LOGIN7 is checked against the one SQL login and the requested
// database; SQL batches and RPC requests (stored-procedure calls, sp_executesql) are run by the
// engine and answered with COLMETADATA/ROW, DONE*, RETURNSTATUS and ERROR tokens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace SqlServer
{
    internal sealed class TdsConnection
    {
        private const byte SqlBatch = 0x01, Rpc = 0x03, TabularResult = 0x04, Attention = 0x06, Login7 = 0x10, PreLogin = 0x12;
        internal const string ServerName = "SqlServer stand-in";

        // Latin1_General_CI_AS: LCID 0x0409, case-insensitive, sort id 52.
        internal static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly TcpClient client;
        private readonly Stream stream;
        private readonly Engine engine;
        private readonly short spid;
        private int packetSize = 4096;
        private byte packetId;
        private Session session;
        private string loginDatabase;

        public TdsConnection(TcpClient client, Engine engine, short spid)
        {
            this.client = client;
            this.engine = engine;
            this.spid = spid;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                using (client)
                {
                    while (true)
                    {
                        byte type, status;
                        var message = ReadMessage(out type, out status);
                        if (message == null) return;
                        switch (type)
                        {
                            case PreLogin:
                                Send(PreLoginResponse());
                                break;
                            case Login7:
                                if (!Login(message)) return;
                                break;
                            case SqlBatch:
                            case Rpc:
                                if (session == null) return;
                                if ((status & 0x08) != 0) ResetSession();
                                Send(type == SqlBatch ? RunBatch(message) : RunRpc(message));
                                break;
                            case Attention:
                                var writer = new TokenWriter(false);
                                writer.Done(0xFD, 0x0020, 0, 0);
                                Send(writer.ToArray());
                                break;
                            default:
                                return;
                        }
                    }
                }
            }
            catch (IOException)
            {
                // The client went away.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        // ---- packets ----------------------------------------------------------------------------

        private byte[] ReadMessage(out byte type, out byte status)
        {
            type = status = 0;
            var message = new MemoryStream();
            var header = new byte[8];
            var first = true;
            while (true)
            {
                if (!ReadFully(header, 8)) return null;
                if (first)
                {
                    type = header[0];
                    status = header[1];
                    first = false;
                }
                var length = (header[2] << 8) | header[3];
                if (length < 8) return null;
                var body = new byte[length - 8];
                if (!ReadFully(body, body.Length)) return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        private bool ReadFully(byte[] buffer, int count)
        {
            var read = 0;
            while (read < count)
            {
                var n = stream.Read(buffer, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        private void Send(byte[] payload)
        {
            var offset = 0;
            do
            {
                var chunk = Math.Min(packetSize - 8, payload.Length - offset);
                var last = offset + chunk >= payload.Length;
                var packet = new byte[chunk + 8];
                packet[0] = TabularResult;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                packet[4] = (byte)(spid >> 8);
                packet[5] = (byte)spid;
                packet[6] = ++packetId;
                Buffer.BlockCopy(payload, offset, packet, 8, chunk);
                stream.Write(packet, 0, packet.Length);
                offset += chunk;
            } while (offset < payload.Length);
            stream.Flush();
        }

        // ---- prelogin and login -----------------------------------------------------------------

        private static byte[] PreLoginResponse()
        {
            // Options: VERSION (6 bytes), ENCRYPTION (1 byte: 2 = not supported), INSTOPT (1 byte:
            // 0 = instance name accepted), MARS (1 byte: 0 = off); then the terminator 0xFF.
            var options = new[]
            {
                new KeyValuePair<byte, byte[]>(0x00, new byte[] { 13, 0, 0x07, 0xD0, 0, 0 }),
                new KeyValuePair<byte, byte[]>(0x01, new byte[] { 0x02 }),
                new KeyValuePair<byte, byte[]>(0x02, new byte[] { 0x00 }),
                new KeyValuePair<byte, byte[]>(0x04, new byte[] { 0x00 }),
            };
            var response = new MemoryStream();
            var offset = options.Length * 5 + 1;
            foreach (var option in options)
            {
                response.WriteByte(option.Key);
                response.WriteByte((byte)(offset >> 8));
                response.WriteByte((byte)offset);
                response.WriteByte((byte)(option.Value.Length >> 8));
                response.WriteByte((byte)option.Value.Length);
                offset += option.Value.Length;
            }
            response.WriteByte(0xFF);
            foreach (var option in options) response.Write(option.Value, 0, option.Value.Length);
            return response.ToArray();
        }

        private static string LoginString(byte[] login, int at)
        {
            int offset = BitConverter.ToUInt16(login, at), length = BitConverter.ToUInt16(login, at + 2);
            return length == 0 || offset + length * 2 > login.Length ? "" : Encoding.Unicode.GetString(login, offset, length * 2);
        }

        /// <summary>Checks the login; false when it is refused and the connection ends.</summary>
        private bool Login(byte[] login)
        {
            var writer = new TokenWriter(false);
            var user = LoginString(login, 40);
            // The password is sent with each byte's halves swapped and XORed with 0xA5.
            int passwordOffset = BitConverter.ToUInt16(login, 44), passwordLength = BitConverter.ToUInt16(login, 46) * 2;
            var passwordBytes = new byte[Math.Max(0, Math.Min(passwordLength, login.Length - passwordOffset))];
            for (var i = 0; i < passwordBytes.Length; i++)
            {
                var b = login[passwordOffset + i] ^ 0xA5;
                passwordBytes[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
            }
            var password = Encoding.Unicode.GetString(passwordBytes);
            var database = LoginString(login, 68);
            // An empty database name falls back to master in this stub; SQL Server instead opens
            // the default database set for the login, which need not be master.
            if (database.Length == 0) database = "master";
            var integrated = (login[25] & 0x80) != 0 || BitConverter.ToUInt16(login, 80) > 0;

            // Integrated (Windows) authentication is always refused in this stub, whereas SQL
            // Server can accept it when the server allows Windows logins.
            if (integrated)
                writer.Error(new SqlFault(18452, 14, "Login failed. The login is from an untrusted domain and cannot be used with Integrated authentication."));
            else if (!string.Equals(user, engine.Login, StringComparison.OrdinalIgnoreCase) || password != engine.Password)
                writer.Error(new SqlFault(18456, 14, "Login failed for user '" + user + "'."));
            else if (!engine.HasDatabase(database))
            {
                writer.Error(new SqlFault(4060, 11, "Cannot open database \"" + database + "\" requested by the login. The login failed."));
                writer.Error(new SqlFault(18456, 14, "Login failed for user '" + user + "'."));
            }
            else
            {
                var requested = BitConverter.ToInt32(login, 8);
                var size = requested < 512 ? 4096 : Math.Min(requested, 32767);
                session = new Session { Login = user, Database = database };
                loginDatabase = database;
                writer.EnvChange(1, database, "master");
                writer.EnvChange(7, Collation, new byte[0]);
                writer.EnvChange(2, "us_english", "");
                writer.EnvChange(4, size.ToString(CultureInfo.InvariantCulture), packetSize.ToString(CultureInfo.InvariantCulture));
                writer.LoginAck(ServerName);
                writer.Done(0xFD, 0, 0, 0);
                Send(writer.ToArray());
                packetSize = size;
                return true;
            }
            writer.Done(0xFD, 0x0002, 0, 0);
            Send(writer.ToArray());
            return false;
        }

        /// <summary>A pooled connection handed to a new user starts as after the login.</summary>
        private void ResetSession()
        {
            session = new Session { Login = session.Login, Database = engine.HasDatabase(loginDatabase) ? loginDatabase : "master" };
        }

        // ---- requests ---------------------------------------------------------------------------

        private static int SkipAllHeaders(byte[] message)
        {
            // ALL_HEADERS: a DWORD total length (itself included), then the headers.
            return message.Length >= 4 ? BitConverter.ToInt32(message, 0) : 0;
        }

        private byte[] RunBatch(byte[] message)
        {
            var writer = new TokenWriter(false);
            var start = SkipAllHeaders(message);
            var text = Encoding.Unicode.GetString(message, start, message.Length - start);
            try
            {
                engine.RunBatch(session, text, writer);
                writer.Done(0xFD, 0, 0, 0);
            }
            catch (SqlFault fault)
            {
                writer.Error(fault);
                writer.Done(0xFD, 0x0002, 0, 0);
            }
            return writer.ToArray();
        }

        private byte[] RunRpc(byte[] message)
        {
            var writer = new TokenWriter(true);
            var reader = new RpcReader(message, SkipAllHeaders(message));
            while (true)
            {
                try
                {
                    string name;
                    var arguments = reader.ReadCall(out name);
                    engine.RunProcedure(session, name, arguments, writer);
                    writer.FinishProcedure(false);
                }
                catch (SqlFault fault)
                {
                    writer.Error(fault);
                    writer.FinishProcedure(true);
                    break;
                }
                if (!reader.NextCall()) break;
            }
            return writer.ToArray();
        }
    }

    /// <summary>Reads the stored-procedure calls of an RPC request and their parameter values.</summary>
    internal sealed class RpcReader
    {
        private readonly byte[] data;
        private int position;

        public RpcReader(byte[] data, int position)
        {
            this.data = data;
            this.position = position;
        }

        private byte Byte() => data[position++];

        private ushort UShort()
        {
            var value = BitConverter.ToUInt16(data, position);
            position += 2;
            return value;
        }

        private byte[] Bytes(int count)
        {
            if (position + count > data.Length) throw new SqlFault(8009, 16, "The incoming TDS RPC request is incorrect.");
            var bytes = new byte[count];
            Buffer.BlockCopy(data, position, bytes, 0, count);
            position += count;
            return bytes;
        }

        private bool AtCallEnd => position >= data.Length || data[position] == 0xFF || data[position] == 0x80;

        public bool NextCall()
        {
            if (position >= data.Length) return false;
            position++;
            return position < data.Length;
        }

        // Procedures that clients call by number instead of name.
        private static readonly Dictionary<ushort, string> WellKnown = new Dictionary<ushort, string> { { 10, "sp_executesql" } };

        public List<KeyValuePair<string, object>> ReadCall(out string name)
        {
            var length = UShort();
            if (length == 0xFFFF)
            {
                var id = UShort();
                // Only procedure number 10 is mapped here, so the other numbered system procedures
                // a client may send this way, such as sp_prepare or sp_execute, fail as not
                // supported; SQL Server accepts them.
                if (!WellKnown.TryGetValue(id, out name)) throw SqlFault.NotSupported("the system procedure number " + id);
            }
            else name = Encoding.Unicode.GetString(Bytes(length * 2));
            UShort();   // option flags
            var arguments = new List<KeyValuePair<string, object>>();
            while (!AtCallEnd)
            {
                var parameterName = Encoding.Unicode.GetString(Bytes(Byte() * 2));
                Byte();   // status flags (by reference, default value)
                arguments.Add(new KeyValuePair<string, object>(parameterName.Length == 0 ? null : parameterName, Value()));
            }
            return arguments;
        }

        /// <summary>TYPE_INFO and the value that follows it.</summary>
        private object Value()
        {
            var type = Byte();
            switch (type)
            {
                case 0x30: return (long)Byte();                                  // INT1
                case 0x34: return (long)BitConverter.ToInt16(Bytes(2), 0);       // INT2
                case 0x38: return (long)BitConverter.ToInt32(Bytes(4), 0);       // INT4
                case 0x7F: return BitConverter.ToInt64(Bytes(8), 0);             // INT8
                case 0x32: return Byte() != 0;                                   // BIT
                case 0x3E: return BitConverter.ToDouble(Bytes(8), 0);            // FLT8
                case 0x3B: return (double)BitConverter.ToSingle(Bytes(4), 0);    // FLT4
                case 0x3D: return OldDateTime(Bytes(8));                         // DATETIME
                case 0x26:                                                       // INTN
                case 0x68:                                                       // BITN
                case 0x6D:                                                       // FLTN
                case 0x6F:                                                       // DATETIMN
                {
                    Byte();
                    var value = Bytes(Byte());
                    if (value.Length == 0) return null;
                    if (type == 0x68) return value[0] != 0;
                    if (type == 0x6D) return value.Length == 4 ? BitConverter.ToSingle(value, 0) : BitConverter.ToDouble(value, 0);
                    if (type == 0x6F) return OldDateTime(value);
                    switch (value.Length)
                    {
                        case 1: return (long)value[0];
                        case 2: return (long)BitConverter.ToInt16(value, 0);
                        case 4: return (long)BitConverter.ToInt32(value, 0);
                        default: return BitConverter.ToInt64(value, 0);
                    }
                }
                case 0x2A:                                                       // DATETIME2N
                {
                    var scale = Byte();
                    var value = Bytes(Byte());
                    if (value.Length == 0) return null;
                    long time = 0;
                    for (var i = value.Length - 4; i >= 0; i--) time = (time << 8) | value[i];
                    for (var i = scale; i < 7; i++) time *= 10;
                    var days = value[value.Length - 3] | (value[value.Length - 2] << 8) | (value[value.Length - 1] << 16);
                    return new DateTime(1, 1, 1).AddDays(days).AddTicks(time);
                }
                case 0x28:                                                       // DATEN
                {
                    var value = Bytes(Byte());
                    return value.Length == 0 ? null : (object)new DateTime(1, 1, 1).AddDays(value[0] | (value[1] << 8) | (value[2] << 16));
                }
                case 0x6A:                                                       // DECIMALN
                case 0x6C:                                                       // NUMERICN
                {
                    Byte();
                    Byte();
                    var scale = Byte();
                    var value = Bytes(Byte());
                    if (value.Length == 0) return null;
                    decimal magnitude = 0;
                    for (var i = value.Length - 1; i >= 1; i--) magnitude = magnitude * 256 + value[i];
                    // A DECIMAL or NUMERIC parameter becomes a double in this stub, so digits
                    // beyond what a double holds are lost, while SQL Server keeps such values as
                    // exact decimals.
                    return (double)(magnitude / (decimal)Math.Pow(10, scale)) * (value[0] == 0 ? -1 : 1);
                }
                case 0xE7:                                                       // NVARCHAR
                case 0xEF:                                                       // NCHAR
                case 0xA7:                                                       // VARCHAR
                case 0xAF:                                                       // CHAR
                {
                    var maximum = UShort();
                    var collation = Bytes(5);
                    var bytes = maximum == 0xFFFF ? Plp() : Short();
                    if (bytes == null) return null;
                    if (type == 0xE7 || type == 0xEF) return Encoding.Unicode.GetString(bytes);
                    return CodePage(collation).GetString(bytes);
                }
            }
            // Parameter types not handled above, such as uniqueidentifier, money or varbinary, end
            // the call with an error in this stub; SQL Server accepts them.
            throw SqlFault.NotSupported("the parameter type 0x" + type.ToString("X2"));
        }

        private byte[] Short()
        {
            var length = UShort();
            return length == 0xFFFF ? null : Bytes(length);
        }

        private byte[] Plp()
        {
            var total = BitConverter.ToUInt64(Bytes(8), 0);
            if (total == ulong.MaxValue) return null;
            var value = new MemoryStream();
            while (true)
            {
                var chunk = BitConverter.ToInt32(Bytes(4), 0);
                if (chunk == 0) return value.ToArray();
                value.Write(Bytes(chunk), 0, chunk);
            }
        }

        private static DateTime OldDateTime(byte[] value) =>
            new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(value, 0)).AddMilliseconds(BitConverter.ToUInt32(value, 4) * 10.0 / 3);

        private static Encoding CodePage(byte[] collation)
        {
            try
            {
                var lcid = collation[0] | (collation[1] << 8) | ((collation[2] & 0x0F) << 16);
                return Encoding.GetEncoding(new CultureInfo(lcid).TextInfo.ANSICodePage);
            }
            catch (Exception)
            {
                return Encoding.GetEncoding(28591);
            }
        }
    }

    /// <summary>Writes the tokens of one response.</summary>
    internal sealed class TokenWriter : IResults
    {
        private readonly MemoryStream buffer = new MemoryStream();
        private readonly BinaryWriter writer;
        private readonly bool rpc;
        private int lastDoneProc = -1;

        public TokenWriter(bool rpc)
        {
            this.rpc = rpc;
            writer = new BinaryWriter(buffer, Encoding.Unicode);
        }

        public byte[] ToArray() => buffer.ToArray();

        private void BVarChar(string text)
        {
            writer.Write((byte)text.Length);
            writer.Write(Encoding.Unicode.GetBytes(text));
        }

        /// <summary>A token with a USHORT length before its body.</summary>
        private void Sized(byte token, Action<BinaryWriter> body)
        {
            var content = new MemoryStream();
            body(new BinaryWriter(content, Encoding.Unicode));
            writer.Write(token);
            writer.Write((ushort)content.Length);
            writer.Write(content.ToArray());
        }

        public void EnvChange(byte type, string newValue, string oldValue) => Sized(0xE3, w =>
        {
            w.Write(type);
            w.Write((byte)newValue.Length);
            w.Write(Encoding.Unicode.GetBytes(newValue));
            w.Write((byte)oldValue.Length);
            w.Write(Encoding.Unicode.GetBytes(oldValue));
        });

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue) => Sized(0xE3, w =>
        {
            w.Write(type);
            w.Write((byte)newValue.Length);
            w.Write(newValue);
            w.Write((byte)oldValue.Length);
            w.Write(oldValue);
        });

        public void LoginAck(string program) => Sized(0xAD, w =>
        {
            w.Write((byte)1);                               // SQL interface
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
            w.Write((byte)program.Length);
            w.Write(Encoding.Unicode.GetBytes(program));
            w.Write(new byte[] { 13, 0, 0x07, 0xD0 });      // version 13.0.2000
        });

        public void Error(SqlFault fault) => Sized(0xAA, w =>
        {
            w.Write(fault.Number);
            w.Write((byte)1);                               // state
            w.Write(fault.Severity);
            w.Write((ushort)fault.Message.Length);
            w.Write(Encoding.Unicode.GetBytes(fault.Message));
            w.Write((byte)TdsConnection.ServerName.Length);
            w.Write(Encoding.Unicode.GetBytes(TdsConnection.ServerName));
            var procedure = fault.Procedure ?? "";
            w.Write((byte)procedure.Length);
            w.Write(Encoding.Unicode.GetBytes(procedure));
            w.Write(fault.Line);
        });

        public void Done(byte token, ushort status, ushort command, long count)
        {
            writer.Write(token);
            writer.Write(status);
            writer.Write(command);
            writer.Write(count);
        }

        // DONE status bits: 0x01 more results follow, 0x02 error, 0x10 the count is valid.
        public void Count(byte command, long count, bool inProcedure) =>
            Done(inProcedure ? (byte)0xFF : (byte)0xFD, 0x0011, command, count);

        public void ReturnStatus(int value)
        {
            writer.Write((byte)0x79);
            writer.Write(value);
        }

        public void ProcedureDone(bool error)
        {
            lastDoneProc = (int)buffer.Position;
            Done(0xFE, (ushort)(0x0001 | (error ? 0x0002 : 0)), 0, 0);
        }

        /// <summary>Ends one call of an RPC request: its DONEPROC, if the engine has not written it.</summary>
        public void FinishProcedure(bool error)
        {
            if (error || lastDoneProc < 0 || lastDoneProc + 13 != buffer.Position)
                ProcedureDone(error);
            // The last DONEPROC of the response says that nothing follows.
            var end = buffer.Position;
            buffer.Position = lastDoneProc + 1;
            writer.Write((ushort)(error ? 0x0002 : 0x0000));
            buffer.Position = end;
        }

        public void Rows(IList<ResultColumn> columns, IList<object[]> rows, bool inProcedure, bool count)
        {
            writer.Write((byte)0x81);
            writer.Write((ushort)columns.Count);
            foreach (var column in columns)
            {
                writer.Write(0);                                               // user type
                // Every column is flagged nullable in this stub, whereas SQL Server sets the flag
                // from each column's definition.
                writer.Write((ushort)(0x0001 | (column.Identity ? 0x0010 : 0)));  // nullable, identity
                TypeInfo(column.Type);
                BVarChar(column.Name);
            }
            foreach (var row in rows)
            {
                writer.Write((byte)0xD1);
                for (var i = 0; i < columns.Count; i++) Value(columns[i].Type, row[i]);
            }
            Done(inProcedure ? (byte)0xFF : (byte)0xFD, (ushort)(0x0001 | (count ? 0x0010 : 0)), 0xC1, rows.Count);
        }

        private static int Width(SqlType type)
        {
            switch (type.Name)
            {
                case "BIGINT": return 8;
                case "INT": return 4;
                case "SMALLINT": return 2;
                case "TINYINT": return 1;
                case "REAL": return 4;
                default: return 8;
            }
        }

        // Text columns go out as NVARCHAR/NCHAR (Unicode), MAX or longer than 4000 characters as NVARCHAR(MAX).
        private static bool IsMax(SqlType type) => type.Length < 0 || type.Length > 4000;

        private void TypeInfo(SqlType type)
        {
            switch (type.Name)
            {
                case "BIGINT": case "INT": case "SMALLINT": case "TINYINT":
                    writer.Write((byte)0x26); writer.Write((byte)Width(type)); return;
                case "BIT":
                    writer.Write((byte)0x68); writer.Write((byte)1); return;
                case "FLOAT": case "REAL":
                    writer.Write((byte)0x6D); writer.Write((byte)Width(type)); return;
                case "DATETIME2":
                    writer.Write((byte)0x2A); writer.Write((byte)7); return;
                case "DATETIME":
                    writer.Write((byte)0x6F); writer.Write((byte)8); return;
                case "DATE":
                    writer.Write((byte)0x28); return;
            }
            var fixedLength = type.Name.EndsWith("CHAR", StringComparison.Ordinal) && !type.Name.Contains("VAR");
            // VARCHAR and CHAR columns are also described as NVARCHAR or NCHAR here, whereas SQL
            // Server sends non-Unicode columns with their single-byte types and collation.
            writer.Write(fixedLength && !IsMax(type) ? (byte)0xEF : (byte)0xE7);
            writer.Write(IsMax(type) ? (ushort)0xFFFF : (ushort)(type.Length * 2));
            writer.Write(TdsConnection.Collation);
        }

        private void Value(SqlType type, object value)
        {
            switch (type.Name)
            {
                case "BIGINT": case "INT": case "SMALLINT": case "TINYINT":
                {
                    if (value == null) { writer.Write((byte)0); return; }
                    var width = Width(type);
                    writer.Write((byte)width);
                    writer.Write(BitConverter.GetBytes(Values.ToLong(value)), 0, width);
                    return;
                }
                case "BIT":
                    if (value == null) writer.Write((byte)0);
                    else { writer.Write((byte)1); writer.Write((byte)(Values.ToBool(value) ? 1 : 0)); }
                    return;
                case "FLOAT": case "REAL":
                    if (value == null) { writer.Write((byte)0); return; }
                    writer.Write((byte)Width(type));
                    if (type.Name == "REAL") writer.Write((float)Values.ToDouble(value));
                    else writer.Write(Values.ToDouble(value));
                    return;
                case "DATETIME2":
                {
                    if (value == null) { writer.Write((byte)0); return; }
                    var date = Values.ToDate(value);
                    writer.Write((byte)8);
                    writer.Write(BitConverter.GetBytes(date.TimeOfDay.Ticks), 0, 5);
                    writer.Write(BitConverter.GetBytes((date.Date - DateTime.MinValue).Days), 0, 3);
                    return;
                }
                case "DATETIME":
                {
                    if (value == null) { writer.Write((byte)0); return; }
                    var date = Values.ToDate(value);
                    writer.Write((byte)8);
                    writer.Write((date.Date - new DateTime(1900, 1, 1)).Days);
                    writer.Write((uint)Math.Round(date.TimeOfDay.TotalMilliseconds * 0.3));
                    return;
                }
                case "DATE":
                    if (value == null) { writer.Write((byte)0); return; }
                    writer.Write((byte)3);
                    writer.Write(BitConverter.GetBytes((Values.ToDate(value).Date - DateTime.MinValue).Days), 0, 3);
                    return;
            }
            var bytes = value == null ? null : Encoding.Unicode.GetBytes(Values.ToText(value));
            if (!IsMax(type))
            {
                writer.Write(bytes == null ? (ushort)0xFFFF : (ushort)bytes.Length);
                if (bytes != null) writer.Write(bytes);
                return;
            }
            // PLP: total length, then chunks with their lengths, then a zero length.
            writer.Write(bytes == null ? ulong.MaxValue : (ulong)bytes.Length);
            if (bytes == null) return;
            if (bytes.Length > 0)
            {
                writer.Write(bytes.Length);
                writer.Write(bytes);
            }
            writer.Write(0);
        }
    }
}
