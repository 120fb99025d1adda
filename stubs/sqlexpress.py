#!/usr/bin/env python3
"""A stand-in for SQL Server Express (.\\SQLEXPRESS with a user instance), for FormGraf's .mdf data.

Not SQL Server: it speaks only the part of TDS that Mono's System.Data.SqlClient uses for
"Data Source=.\\SQLEXPRESS;AttachDbFilename=...;Integrated Security=True;User Instance=True":
the SQL Browser's answer on UDP 1434, PRELOGIN without encryption, LOGIN7 (no credentials are
checked), the user instance on the Unix socket that the client maps the pipe name to, and SQL
batches. A real .mdf is SQL Server's own page format, which nothing here reads: the attached file
is an SQLite database under the .mdf name (table Data: region, god INTEGER; smertn ... invest
REAL), and each batch runs against it in SQLite.

Run as root (UDP 1434): python3 stubs/sqlexpress.py
"""
import os
import socket
import sqlite3
import struct
import threading

INSTANCE = "SQLEXPRESS"
PIPE = "/tmp/sqlexpress"
# The client lower-cases the pipe name and turns it into the path after "pipe\".
PIPE_NAME = "\\\\.\\pipe\\" + PIPE.replace("/", "\\")


def b_varchar(text):
    data = text.encode("utf-16-le")
    return bytes([len(data) // 2]) + data


def us_varchar(text):
    data = text.encode("utf-16-le")
    return struct.pack("<H", len(data) // 2) + data


def done(status, count=0):
    # DONE: status, current command (SELECT), row count.
    return struct.pack("<BHHQ", 0xFD, status, 0xC1, count)


def error(message, number=50000):
    body = struct.pack("<iBB", number, 1, 16) + us_varchar(message) + b_varchar(INSTANCE) + b_varchar("") + struct.pack("<i", 1)
    return struct.pack("<BH", 0xAA, len(body)) + body + done(0x02)


def envchange(kind, new, old=""):
    body = bytes([kind]) + b_varchar(new) + b_varchar(old)
    return struct.pack("<BH", 0xE3, len(body)) + body


def loginack():
    body = bytes([1]) + bytes([0x74, 0, 0, 4]) + b_varchar("Microsoft SQL Server") + bytes([10, 0, 0, 0])
    return struct.pack("<BH", 0xAD, len(body)) + body


def results(cursor):
    """COLMETADATA, a ROW a row and DONE: INTN(4) for integer columns, FLTN(8) for real ones,
    NVARCHAR for text; NULL is a zero-length value."""
    rows = cursor.fetchall()
    if cursor.description is None:
        return done(0x10, max(cursor.rowcount, 0))
    kinds = []
    for i in range(len(cursor.description)):
        values = [row[i] for row in rows if row[i] is not None]
        kinds.append(str if any(isinstance(v, str) for v in values) else
                     float if any(isinstance(v, float) for v in values) else int)
    meta = struct.pack("<BH", 0x81, len(kinds))
    for (name, *_), kind in zip(cursor.description, kinds):
        meta += struct.pack("<IH", 0, 0x09)  # user type, flags: nullable
        meta += {int: b"\x26\x04", float: b"\x6d\x08", str: b"\xe7\x40\x1f" + b"\x09\x04\xd0\x00\x34"}[kind]
        meta += b_varchar(name)
    out = [meta]
    for row in rows:
        out.append(b"\xd1")
        for value, kind in zip(row, kinds):
            if value is None:
                out.append(b"\xff\xff" if kind is str else b"\x00")
            elif kind is str:
                text = str(value).encode("utf-16-le")
                out.append(struct.pack("<H", len(text)) + text)
            elif kind is int:
                out.append(struct.pack("<Bi", 4, value))
            else:
                out.append(struct.pack("<Bd", 8, float(value)))
    out.append(done(0x10, len(rows)))
    return b"".join(out)


class Session:
    def __init__(self, conn, user_instance_host):
        self.conn = conn
        self.host = user_instance_host
        self.packet_size = 4096
        self.db = None

    def read_message(self):
        kind, data = None, b""
        while True:
            header = self.recv(8)
            if header is None:
                return None, None
            kind, status, length = struct.unpack(">BBH", header[:4])
            data += self.recv(length - 8) or b""
            if status & 0x01:
                return kind, data

    def recv(self, n):
        data = b""
        while len(data) < n:
            chunk = self.conn.recv(n - len(data))
            if not chunk:
                return None
            data += chunk
        return data

    def send(self, kind, payload):
        size = self.packet_size - 8
        chunks = [payload[i:i + size] for i in range(0, len(payload), size)] or [b""]
        for number, chunk in enumerate(chunks, 1):
            last = number == len(chunks)
            self.conn.sendall(struct.pack(">BBHHBB", kind, 1 if last else 0, len(chunk) + 8, 0, number % 256, 0) + chunk)

    def prelogin(self):
        # VERSION and ENCRYPTION = 2 (not supported): no TLS follows.
        options = [(0x00, bytes([10, 0, 0, 0, 0, 0])), (0x01, b"\x02")]
        offset = 5 * len(options) + 1
        head, data = b"", b""
        for token, value in options:
            head += struct.pack(">BHH", token, offset + len(data), len(value))
            data += value
        self.send(0x04, head + b"\xff" + data)

    def login(self, data):
        self.packet_size = struct.unpack("<I", data[8:12])[0] or 4096
        offset, length = struct.unpack("<HH", data[82:86])
        attach = data[offset:offset + 2 * length].decode("utf-16-le")
        if self.host and data[27] & 0x04:
            # The main instance hands the client on to the user instance.
            self.send(0x04, envchange(19, PIPE_NAME) + loginack() + done(0))
            return
        if attach:
            try:
                self.db = sqlite3.connect("file:" + attach + "?mode=rw", uri=True)
                self.db.execute("SELECT count(*) FROM sqlite_master").fetchall()
            except sqlite3.Error as ex:
                self.send(0x04, error("Unable to open the physical file \"%s\": %s" % (attach, ex), 5120))
                return
        self.send(0x04, loginack() + done(0))

    def batch(self, data):
        headers = struct.unpack("<I", data[:4])[0]
        sql = data[headers:].decode("utf-16-le")
        if self.db is None:
            self.send(0x04, error("No database is attached"))
            return
        try:
            reply = results(self.db.execute(sql))
        except sqlite3.Error as ex:
            reply = error(str(ex), 208)
        self.send(0x04, reply)

    def run(self):
        with self.conn:
            while True:
                kind, data = self.read_message()
                if kind is None:
                    break
                if kind == 0x12:
                    self.prelogin()
                elif kind == 0x10:
                    self.login(data)
                elif kind == 0x01:
                    self.batch(data)
        if self.db is not None:
            self.db.close()


def serve(listener, user_instance_host):
    while True:
        conn, _ = listener.accept()
        threading.Thread(target=Session(conn, user_instance_host).run, daemon=True).start()


def browser(udp, port):
    # SSRP: a request for the instance (0x04 and its name) gets 0x05, the length and the answer.
    answer = ("ServerName;localhost;InstanceName;%s;IsClustered;No;Version;10.0.0.0;tcp;%d;;" % (INSTANCE, port)).encode("ascii")
    while True:
        request, address = udp.recvfrom(1024)
        if request[:1] == b"\x04":
            udp.sendto(b"\x05" + struct.pack("<H", len(answer)) + answer, address)


def main():
    tcp = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
    tcp.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    tcp.bind(("127.0.0.1", 0))
    tcp.listen()
    if os.path.exists(PIPE):
        os.remove(PIPE)
    pipe = socket.socket(socket.AF_UNIX, socket.SOCK_STREAM)
    pipe.bind(PIPE)
    os.chmod(PIPE, 0o777)
    pipe.listen()
    udp = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    udp.bind(("127.0.0.1", 1434))
    threading.Thread(target=serve, args=(tcp, True), daemon=True).start()
    threading.Thread(target=serve, args=(pipe, False), daemon=True).start()
    print("SQLEXPRESS stand-in: tcp %d, user instance %s" % (tcp.getsockname()[1], PIPE), flush=True)
    browser(udp, tcp.getsockname()[1])


if __name__ == "__main__":
    main()
