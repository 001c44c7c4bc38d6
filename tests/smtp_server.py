# A small SMTP server for the mail tests: python3 smtp_server.py PORT CERT KEY. It offers
# STARTTLS with the given certificate (the service sends with SSL on any port but 25), asks no
# login, and prints each message it takes.
import socket, ssl, sys, threading

port, cert, key = int(sys.argv[1]), sys.argv[2], sys.argv[3]
tls = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
tls.minimum_version = ssl.TLSVersion.TLSv1
tls.set_ciphers("DEFAULT:@SECLEVEL=0")
tls.load_cert_chain(cert, key)


def session(conn):
    f = conn.makefile("rwb")

    def say(line):
        f.write(line.encode() + b"\r\n")
        f.flush()

    say("220 127.0.0.1")
    while True:
        cmd = f.readline().decode().strip().upper()
        if not cmd:
            break
        if cmd.startswith("EHLO"):
            say("250-127.0.0.1")
            say("250 STARTTLS")
        elif cmd == "STARTTLS":
            say("220 ready")
            conn = tls.wrap_socket(conn, server_side=True)
            f = conn.makefile("rwb")
        elif cmd == "DATA":
            say("354 end with .")
            body = []
            for data in iter(f.readline, b""):
                if data.rstrip(b"\r\n") == b".":
                    break
                body.append(data.decode().rstrip("\r\n"))
            print("\n".join(body), flush=True)
            say("250 taken")
        elif cmd == "QUIT":
            say("221 bye")
            break
        else:
            say("250 ok")
    conn.close()


server = socket.create_server(("127.0.0.1", port))
while True:
    threading.Thread(target=session, args=(server.accept()[0],), daemon=True).start()
