# SQL Server stand-in: a small TDS server on SQLite, for running and testing the library where
# SQL Server can't be had. It loads a T-SQL script (tables, rows, stored procedures) and answers
# PRELOGIN, LOGIN7 and RPC (stored procedure) requests as System.Data.SqlClient sends them.
# Usage: python3 stubs/sqlserver.py db/AuditionBuilder.sql [port]
import datetime, re, socketserver, sqlite3, struct, sys, threading

EPOCH = datetime.datetime(1900, 1, 1)
COLLATION = b"\x09\x04\xd0\x00\x34"
sqlite3.register_adapter(datetime.datetime, lambda d: d.isoformat(" "))
sqlite3.register_converter("DATETIME", lambda b: datetime.datetime.fromisoformat(b.decode()))
db = sqlite3.connect(":memory:", detect_types=sqlite3.PARSE_DECLTYPES, check_same_thread=False)
lock = threading.Lock()
procedures = {}


class SqlError(Exception):
    pass


def load(path):
    for batch in re.split(r"(?im)^\s*GO\s*$", open(path, encoding="utf-8").read()):
        proc = re.match(r"\s*CREATE\s+PROC(?:EDURE)?\s+(\w+)(.*?)\bAS\b(.*)", batch, re.I | re.S)
        if proc:
            procedures[proc.group(1).lower()] = proc.group(3).strip()
        elif batch.strip():
            batch = re.sub(r"\bINT\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)", "INTEGER", batch, flags=re.I)
            db.executescript(re.sub(r"\(\s*MAX\s*\)", "", batch, flags=re.I))
    db.commit()


def b_varchar(text):
    return bytes([len(text)]) + text.encode("utf-16-le")


def datetime_bytes(value):
    delta = value - EPOCH
    ticks = round((delta.seconds + delta.microseconds / 1e6) * 300)
    return struct.pack("<iI", delta.days, ticks)


def done(token, status, count=0):
    return struct.pack("<BHHQ", token, status, 0, count)


def error(message):
    body = struct.pack("<iBBH", 50000, 1, 16, len(message)) + message.encode("utf-16-le")
    body += b_varchar("stand-in") + b_varchar("") + struct.pack("<i", 1)
    return b"\xaa" + struct.pack("<H", len(body)) + body + done(0xFE, 0x02)


class Reader:
    def __init__(self, data):
        self.data, self.pos = data, 0

    def take(self, count):
        self.pos += count
        return self.data[self.pos - count:self.pos]

    def unpack(self, fmt):
        return struct.unpack(fmt, self.take(struct.calcsize(fmt)))[0]

    def text(self, chars):
        return self.take(chars * 2).decode("utf-16-le")


def read_param(r):
    name = r.text(r.unpack("<B")).lstrip("@")
    status, kind = r.unpack("<B"), r.unpack("<B")
    if kind in (0x26, 0x6F):  # INTN, DATETIMEN
        r.take(1)
        raw = r.take(r.unpack("<B"))
        if not raw:
            value = None
        elif kind == 0x26:
            value = int.from_bytes(raw, "little", signed=True)
        else:
            days, ticks = struct.unpack("<iI", raw)
            value = EPOCH + datetime.timedelta(days=days, seconds=ticks / 300)
    elif kind == 0xE7:  # NVARCHAR
        size = r.unpack("<H")
        r.take(5)
        if size != 0xFFFF:
            length = r.unpack("<H")
            value = None if length == 0xFFFF else r.take(length).decode("utf-16-le")
        elif r.unpack("<Q") == 0xFFFFFFFFFFFFFFFF:
            value = None
        else:
            chunks = []
            while True:
                length = r.unpack("<I")
                if not length:
                    break
                chunks.append(r.take(length))
            value = b"".join(chunks).decode("utf-16-le")
    else:
        raise SqlError("Parameter type 0x%02X is not supported." % kind)
    return name, status, value


def run_rpc(data):
    r = Reader(data)
    r.take(r.unpack("<I") - 4)
    name = r.text(r.unpack("<H"))
    r.take(2)
    params = {}
    while r.pos < len(data):
        key, status, value = read_param(r)
        if not status & 0x02:  # a flagged "use the default" value counts as not supplied
            params[key] = value
    body = procedures.get(name.lower())
    if body is None:
        raise SqlError("Could not find stored procedure '%s'." % name)
    for used in re.findall(r"@(\w+)", body):
        if used not in params:
            raise SqlError("Procedure or function '%s' expects parameter '@%s', which was not supplied." % (name, used))
    with lock:
        try:
            cursor = db.execute(body, params)
            rows = cursor.fetchall()
            db.commit()
        except sqlite3.Error as e:
            db.rollback()
            raise SqlError(str(e))
    if cursor.description is None:
        return done(0xFE, 0x10, cursor.rowcount if cursor.rowcount > 0 else 0)
    return result_set(cursor.description, rows) + done(0xFE, 0x10, len(rows))


def result_set(description, rows):
    kinds = []
    for i in range(len(description)):
        values = [row[i] for row in rows if row[i] is not None]
        if values and all(isinstance(v, int) for v in values):
            kinds.append("int")
        elif values and all(isinstance(v, datetime.datetime) for v in values):
            kinds.append("datetime")
        else:
            kinds.append("max" if any(len(str(v)) > 4000 for v in values) else "nvarchar")
    out = b"\x81" + struct.pack("<H", len(kinds))
    types = {"int": b"\x26\x04", "datetime": b"\x6f\x08",
             "nvarchar": b"\xe7\x40\x1f" + COLLATION, "max": b"\xe7\xff\xff" + COLLATION}
    for kind, column in zip(kinds, description):
        out += struct.pack("<IH", 0, 1) + types[kind] + b_varchar(column[0])
    for row in rows:
        out += b"\xd1"
        for kind, value in zip(kinds, row):
            if value is None:
                out += {"int": b"\x00", "datetime": b"\x00", "nvarchar": b"\xff\xff", "max": b"\xff" * 8}[kind]
            elif kind == "int":
                out += struct.pack("<Bi", 4, value)
            elif kind == "datetime":
                out += b"\x08" + datetime_bytes(value)
            else:
                raw = str(value).encode("utf-16-le")
                if kind == "max":
                    out += struct.pack("<QI", len(raw), len(raw)) + raw + b"\x00" * 4
                else:
                    out += struct.pack("<H", len(raw)) + raw
    return out


def prelogin_reply():
    options = [(0, bytes([11, 0, 0, 0, 0, 0])), (1, b"\x02"), (2, b"\x00"), (4, b"\x00")]
    offset, head, body = 5 * len(options) + 1, b"", b""
    for token, value in options:
        head += struct.pack(">BHH", token, offset + len(body), len(value))
        body += value
    return head + b"\xff" + body


def login_reply():
    env = b"\xe3" + struct.pack("<HBB", 8, 7, 5) + COLLATION + b"\x00"
    ack = struct.pack("<B", 1) + b"\x74\x00\x00\x04" + b_varchar("SQL Server") + bytes([11, 0, 0, 0])
    return env + b"\xad" + struct.pack("<H", len(ack)) + ack + done(0xFD, 0)


class Handler(socketserver.BaseRequestHandler):
    def receive(self, count):
        data = b""
        while len(data) < count:
            part = self.request.recv(count - len(data))
            if not part:
                raise EOFError
            data += part
        return data

    def send(self, data):
        size = 4088
        for i in range(0, max(len(data), 1), size):
            last = i + size >= len(data)
            chunk = data[i:i + size]
            self.request.sendall(struct.pack(">BBHHBB", 4, 1 if last else 0, len(chunk) + 8, 0, 1, 0) + chunk)

    def handle(self):
        try:
            while True:
                message = b""
                while True:
                    kind, status, length = struct.unpack(">BBH", self.receive(8)[:4])
                    message += self.receive(length - 8)
                    if status & 0x01:
                        break
                if kind == 0x12:
                    self.send(prelogin_reply())
                elif kind == 0x10:
                    self.send(login_reply())
                elif kind == 0x03:
                    try:
                        self.send(run_rpc(message))
                    except SqlError as e:
                        self.send(error(str(e)))
                else:
                    self.send(error("Request type 0x%02X is not supported." % kind))
        except (EOFError, ConnectionError):
            pass


if __name__ == "__main__":
    load(sys.argv[1])
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    server = socketserver.ThreadingTCPServer(("127.0.0.1", int(sys.argv[2]) if len(sys.argv) > 2 else 1433), Handler)
    server.daemon_threads = True
    print("listening on 127.0.0.1:%d" % server.server_address[1], flush=True)
    server.serve_forever()
